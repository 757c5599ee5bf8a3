namespace ErikEJ.SqlCeScripting { internal static class __NsMarker { } }
