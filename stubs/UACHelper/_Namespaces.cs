namespace UACHelper { internal static class __NsMarker { } }
