using tornevo.Core.ORM.Model.Attributes;
using System;

namespace tornevo.Core.API.Admin.Installer
{
    /// <summary>
    /// Request to check for update
    /// </summary>
    [Flags]
    public enum CheckForUpdate_Request
    {
        /// <summary>
        /// No request
        /// </summary>
        None = 0,
        /// <summary>
        /// Request to search for update
        /// </summary>
        Download = 1,
        /// <summary>
        /// Request to update immediately
        /// </summary>
        UpdateInteractively = 2,
        /// <summary>
        /// Useful if you want to install the latest update you have downloaded
        /// </summary>
        UseLocalUpdateFile = 4,
        /// <summary>
        /// Definition of request for silently installation
        /// </summary>
        InstallSilently = 1
    }

    /// <summary>
    /// Result of update check
    /// </summary>
    public enum CheckForUpdate_Result
    {
        /// <summary>
        /// Result is empty
        /// </summary>
        NotStarted = 0,
        /// <summary>
        /// No update is available
        /// </summary>
        NoUpdateAvailable = 3,
        /// <summary>
        /// Update is available
        /// </summary>
        UpdateAvailable = 4,
        /// <summary>
        /// Latest updated file has been downloaded silently 
        /// </summary>
        UpdateDownloadedSilently = 5,
        /// <summary>
        /// Checking for update interactively
        /// </summary>
        UpdateInteractiveExecution = 6
    }

    /// <summary>
    /// Kind of error (related to to CheckForUpdate_Result)
    /// </summary>
    public enum CheckForUpdate_Errors
    {
        /// <summary>
        /// No error occurred while checking for updates.
        /// </summary>
        None = 0,
        /// <summary>
        /// Each error carries English and Greek text through CommonAttribute, in that order; a new
        /// member needs both strings to be shown in either language.
        /// </summary>
        [CommonAttribute("Timeout while waiting for updater process to finish", "Σφάλμα αναμονής για την ολοκλήρωση της διαδικασίας του updater")]
        UpdaterTimeout = 1,
        [CommonAttribute("Updater process returned an error", "Σφάλμα κατά την εκτέλεση της διαδικασίας του updater")]
        UpdaterException = 2,
        [CommonAttribute("Error while logging updater exit code", "Σφάλμα κατά την καταγραφή του exit code του updater")]
        UpdaterExceptionErrorCode = 3,
        /// <summary>
        /// This value is only meaningful when the updater has been run a second time and its exit
        /// code differs from the first run.
        /// </summary>
        [CommonAttribute("Updater process returned an inconsistent exit code the second time", "Μη αναμενόμενο αποτέλεσμα κατά τη δεύτερη εκτέλεση του updater")]
        UpdaterInconsistentExitCode = 4,
        [CommonAttribute("Failed to create download path for update", "Σφάλμα κατά τη δημιουργία του φακέλου λήψης του updater")]
        FailedToCreateDownloadPath = 5,
        [CommonAttribute("Request type is unknown", "Άγνωστος τύπος αιτήματος")]
        UnkownRequest = 6,

        /// <summary>
        /// Catch-all for any updater outcome that fits none of the other members.
        /// </summary>
        [CommonAttribute("Unexpected situation during updater execution", "Μη αναμενόμενη κατάσταση κατά την εκτέλεση του updater")]
        Unexpected = 7,

        /// <summary>
        /// Its texts describe a wait error although the member is named for interactive install;
        /// the name and the strings do not match.
        /// </summary>
        [CommonAttribute("Error while waiting for updater process to finish", "Σφάλμα αναμονής για την ολοκλήρωση της διαδικασίας του updater")]
        UpdateInteractiveInstall = 8
    }
}
