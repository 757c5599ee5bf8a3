// Stand-in for UACHelper (Windows User Account Control helper; not served here). Elevation is a
// Windows notion: here the process counts as elevated when it runs as root.
using System.Runtime.InteropServices;

namespace UACHelper
{
    public static class UACHelper
    {
        [DllImport("libc", EntryPoint = "geteuid")]
        static extern uint GetEuid();

        /// <summary>Whether the process runs with administrator (root) rights.</summary>
        public static bool IsElevated
        {
            get
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    return new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent())
                        .IsInRole(System.Security.Principal.WindowsBuiltInRole.Administrator);
                try { return GetEuid() == 0; } catch { return false; }
            }
        }
    }
}
