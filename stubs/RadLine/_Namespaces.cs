namespace RadLine { internal static class __NsMarker { } }
