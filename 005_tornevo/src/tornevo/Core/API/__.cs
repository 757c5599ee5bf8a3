/*
 * Static shortcuts for console output: Out exposes the configured console writer, and LogWeb
 * writes an informational message under the web-request debug area.
 */
using Spectre.Console;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core.API
{
    public static class __
    {
        /// <summary>
        /// Read on every access, so a replaced Configuration.ConsoleOut is picked up at once.
        /// </summary>
        public static AnsiConsoleOut Out => Configuration.ConsoleOut;

        /// <summary>
        /// Returns whatever LogInfo returns.
        /// </summary>
        public static string LogWeb(string message,
                                        string subject, 
                                        DebugLevel? debuglevel = null) => Out.LogInfo(message, subject, DialogType.Information, debuglevel, false, DebugAreas.LOG_WEBREQUESTS);
    }
}
