namespace Amazon.Lambda.Core { internal static class __NsMarker { } }
