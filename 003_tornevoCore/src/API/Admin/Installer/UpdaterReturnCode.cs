using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API.Admin.Installer
{
    /// <summary>
    /// Values are the updater's raw process exit codes, so they must stay unchanged; the 0xE...
    /// codes exceed int.MaxValue and need unchecked casts to become negative ints, for example
    /// 0xE0000011 becomes -536870895. Each CommonAttribute holds a long description, a short title
    /// and the hex code text, which must match the member's value. Success and NoUpdatesAvailable
    /// both mean the check itself ran; only the codes from 0xE0000001 to 0xE0000007, 0xE000000E,
    /// 0xE0000014, 0xE0000018, 0xE0000027 and 0xE0000029 report failures, and callers that test
    /// only for zero will treat "no updates" as an error. Codes 0xE0000019 and 0xE000001A arise
    /// only with the silent command line options and mean the updater skipped the check rather than
    /// failed. Code 0xE0000028 arises only with /justcheck when updates exist beyond the license
    /// plan. A code not listed here will not map to any member, so conversions from an exit code
    /// should allow for unnamed values.
    /// </summary>
    public enum UpdaterReturnCode
    {
        /// <summary>
        /// 0x00000000  Success. Updates found or /justcheck filters are matching with Success result
        /// </summary>
        [CommonAttribute("Found updates for the application or the updates match /justcheck filters like -installready or -critical", "Updates found", "0x00000000")]
        Success = 0,

        /// <summary>
        /// 0xE0000011 No update available for the application or updates are not matching with the /justcheck filters
        /// </summary>
        [CommonAttribute("No updates are available for the application or there are no updates matching /justcheck filters", "No updates available", "0xE0000011")]
        NoUpdatesAvailable = unchecked((int)0xE0000011),

        /// <summary>
        /// 0xE0000019  The Updater is called with /silent, /silentall or /silentcritical commandline options and Automatic updates are disabled.
        /// </summary>
        [CommonAttribute("Updater was called with /silent, /silentall or /silentcritical command line options and automatic updates are disabled", "Silent mode - auto updates disabled", "0xE0000019")]
        SilentModeAutoUpdatesDisabled = unchecked((int)0xE0000019),

        /// <summary>
        /// 0xE000001A   The Updater is called with /silent, /silentall or /silentcritical commandline options, and according
        ///     with frequency check interval time until next update check has not elpased.
        /// </summary>
        [CommonAttribute("Updater was called with /silent, /silentall or /silentcritical command line options and according with frequency check interval, time until next update check was not elapsed", "Silent mode - frequency not elapsed", "0xE000001A")]
        FrequencyCheckNotElapsed = unchecked((int)0xE000001A),

        /// <summary>
        /// 0xE0000028 The Updater is called with /justcheck and updates are available but they are not contained within the license maintenance plan
        /// </summary>
        [CommonAttribute("Updater was called with /justcheck and updates were found but are outside the license maintenance plan", "Updates outside license plan", "0xE0000028")]
        UpdatesOutsideLicensePlan = unchecked((int)0xE0000028),

        /// <summary>
        /// 0xE0000001  Unable to expand a dynamic path
        /// </summary>
        [CommonAttribute("Unable to expand a dynamic path", "Path expand error", "0xE0000001")]
        PathExpandError = unchecked((int)0xE0000001),

        /// <summary>
        ///   0xE0000002  Unable to find the Updater configuration file
        /// </summary>
        [CommonAttribute("Unable to find the Updater configuration file", "Config file not found", "0xE0000002")]
        ConfigFileNotFound = unchecked((int)0xE0000002),

        /// <summary>
        /// 0xE0000003  The Updates Configuration File format is invalid
        /// </summary>
        [CommonAttribute("The updates configuration file format is invalid", "Invalid config file format", "0xE0000003")]
        UndefinedConfigFileFormat = unchecked((int)0xE0000003),

        /// <summary>
        /// 0xE0000004 Unable to extract a file version. This is an error in packaging the files with the manifest entries. 
        ///     Please verify the Files section in the manifest and verify the files that they contain correct version information. 
        ///     Try to use read-only version in the Properties entry and check if the file to contain an internal version.
        /// </summary>
        [CommonAttribute("The Updater is unable to extract a file version", "Unable to extract file version", "0xE0000004")]
        UndefinedFileVersion = unchecked((int)0xE0000004),

        /// <summary>
        /// 0xE0000005  The updater is unable to save a file, so make sure that the current user has 
        /// write permissions in the save location. Try using the default path for updates by setting 
        /// the "Download updates in this folder" field to [CommonAppDataFolder][Manufacturer][ProductName]\updates\ 
        /// if the issue persists.
        /// </summary>
        [CommonAttribute("The Updater is unable to save a file, so make sure that the current user has write permissions in the save location. Try using the default path for updates by setting the \"Download updates in this folder\" field to [CommonAppDataFolder][Manufacturer][ProductName]\\updates\\ if the issue persists", "Unable to save file", "0xE0000005")]
        UnableToSaveFile = unchecked((int)0xE0000005),

        /// <summary>
        /// 0xE0000006 The command line is not recognized.
        /// </summary>
        [CommonAttribute("The command line is not recognized", "Invalid command line", "0xE0000006")]
        InvalidCommandLine = unchecked((int)0xE0000006),

        /// <summary>
        /// 0xE0000007 The updater configuration file is invalid. It is required that certain entries maybe not be
        /// empty. Please verify these sections in the manifest: General, Application, Filter, CheckOptions, 
        /// DownloadOptions, BannedVersions, Files.
        /// </summary>
        [CommonAttribute("The Updater configuration file is invalid. It is required that certain entries must not be empty", "Invalid client config", "0xE0000007")]
        InvalidClientConfig = unchecked((int)0xE0000007),

        /// <summary>
        /// 0xE000000E The updates configuration file doesn't have a signature or its signature is invalid.
        /// Is possible that the signature key component within updater is not the right key to sign your
        /// server file.
        /// </summary>
        [CommonAttribute("The signature of the updates configuration file is missing or is invalid", "Invalid server config", "0xE000000E")]
        InvalidServerConfig = unchecked((int)0xE000000E),

        /// <summary>
        /// 0xE0000014 The updates configuration file is invalid. It is required that certain entries maybe 
        /// not be empty. Please verify these sections in the manifest: BuildingInfo, AppInfo, Files, FileDownloading
        /// </summary>
        [CommonAttribute("The updates configuration file is invalid. It is required that certain entries must not be empty", "Invalid update entry", "0xE0000014")]
        InvalidUpdateEntry = unchecked((int)0xE0000014),

        /// <summary>
        /// 0xE0000018 The updates configuration file or an update file may be missing from the Web server.
        /// Please verify the web server by using the URL path to see if the said file may be missing using the 
        /// GotoFileLocation in updater Debug menu. This command point the browser to the updates configuration file.
        /// </summary>
        [CommonAttribute("The updates configuration file or an update file may be missing from the web server", "URL not found", "0xE0000018")]
        UrlNotFound = unchecked((int)0xE0000018),

        /// <summary>
        /// 0xE0000027 An instance of the Updater is currently running.
        /// </summary>
        [CommonAttribute("An instance of the Updater is already running", "Already running", "0xE0000027")]
        AlreadyRunning = unchecked((int)0xE0000027),

        /// <summary>
        /// 0xE0000029  This error code is returned when an update install is not
        /// allowed by the license check script. Please check the script and the returned result code.
        /// </summary>
        [CommonAttribute("This error code is returned when updates install is not allowed by the license check script", "License check install deny", "0xE0000029")]
        LicenseCheckInstallDeny = unchecked((int)0xE0000029)
    }
}
