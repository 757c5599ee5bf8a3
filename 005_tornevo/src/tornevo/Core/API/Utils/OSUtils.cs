/*
 * Reports facts about the host: the .NET Framework 4.x release read from the registry and turned
 * into a version label, the OS version string, and a system report. LogEnvironmentInfo turns the
 * report into text lines, optionally filters them by InfoKind, and writes them to the log under a
 * "system details:" header.
 */
using tornevo.Core.API.Admin;
using Microsoft.Win32;
using Spectre.Console;

namespace tornevo.Core.API.Utils
{
    public static class OSUtils
    {
        public static string Get45or451FromRegistry()
        {
            string result;
            // Reads the 32-bit registry view under LocalMachine. If the subkey is absent,
            // registryKey is null, Convert.ToInt32(null) gives 0, and the result is the "No 4.5 or
            // later" message.
            using (RegistryKey registryKey = RegistryKey


                .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                .OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                int releaseKey = Convert.ToInt32(registryKey?.GetValue("Release"));
                result = CheckFor45DotVersion(releaseKey);
            }
            return result;
        }

        public static string GetOS()
        {
            string os = Environment.OSVersion.VersionString;

            return os;
        }

        public static SystemReport GetSystemReport()
        {
            return SystemReport.GetSystemReport(); ;
        }

        /// <summary>
        /// InfoKind.All returns the list unchanged. For other kinds only the Culture flag selects
        /// anything, so a kind without Culture yields an empty list.
        /// </summary>
        private static List<string> LimitInfoByKind(this List<string> list, InfoKind kind)
        {
            if (kind == InfoKind.All) return list;
            List<string> result = new();
            if (kind.HasFlag(InfoKind.Culture))
                result.AddRange(list.Where(x => x.ContainsNoCase("culture")));

            return result.ToList();
        }

        public static void LogEnvironmentInfo(InfoKind? kind = null)
        {
            // A null argument means log every line of the report.
            kind ??= InfoKind.All;
            var items = OSUtils.GetSystemReport().PropertiesToList();
            Log.WriteLine($"system details:");
            foreach (var item in LimitInfoByKind(items, kind.Value))
                Log.WriteLine($"{item}");
        }

        private static string CheckFor45DotVersion(int releaseKey)
        {

            // Thresholds are tested from highest to lowest so that the first match is the newest
            // label that applies. For example, 394802 returns "4.6.2 or later", and 380000 falls
            // through to "4.5.2 or later".
            if (releaseKey >= 461808)
            {
                return "4.7.2 or later";
            }
            if (releaseKey >= 461308)
            {
                return "4.7.1 or later";
            }
            if (releaseKey >= 460798)
            {
                return "4.7 or later";
            }
            if (releaseKey >= 394802)
            {
                return "4.6.2 or later";
            }
            if (releaseKey >= 394254)
            {
                return "4.6.1 or later";
            }
            if (releaseKey >= 393295)
            {
                return "4.6 or later";
            }
            if ((releaseKey >= 393273))
            {
                return "4.6 RC or later";
            }
            if ((releaseKey >= 379893))
            {
                return "4.5.2 or later";
            }
            if ((releaseKey >= 378675))
            {
                return "4.5.1 or later";
            }
            if ((releaseKey >= 378389))
            {
                return "4.5 or later";
            }
            // This line should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "No 4.5 or later version detected";
        }


    }
}
