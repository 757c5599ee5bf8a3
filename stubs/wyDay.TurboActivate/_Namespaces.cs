namespace wyDay.TurboActivate { internal static class __NsMarker { } }
