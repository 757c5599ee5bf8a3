using System;

namespace tornevo.Core.API.Admin.Installer
{
    /// <summary>
    /// Event arguments for installation progress updates (DevExpress version)
    /// </summary>
    public class InstallProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Progress percentage (0-100)
        /// </summary>
        public int ProgressPercentage { get; }

        /// <summary>
        /// Current status message
        /// </summary>
        public string StatusMessage { get; }

        /// <summary>
        /// Whether the current operation was successful
        /// </summary>
        public bool Success { get; }

        /// <summary>
        /// Values are stored as given: the percentage is not clamped and the message may be null;
        /// the dialog clamps and substitutes later.
        /// </summary>
        public InstallProgressEventArgs(int progressPercentage, string statusMessage, bool success)
        {
            ProgressPercentage = progressPercentage;
            StatusMessage = statusMessage;
            Success = success;
        }
    }
}
