namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// Process-wide settings of the web requests (GenericWebRequest reads them).
    /// </summary>
    public class AppConfiguration
    {
        public static AppConfiguration Current { get; } = new AppConfiguration();

        /// <summary>
        /// When set, string request bodies pass through ModifyContentForDebugging before they are sent.
        /// </summary>
        public bool RemoveWhitespacesAndNewlinesInStringContent { get; set; }
    }
}
