namespace tornevo.Core.API.Utils
{
    using System;

    /// <summary>
    /// Specifies the execution options for asynchronous methods.
    /// </summary>
    [Flags]
    public enum AsyncExecutionOptions
    {
        /// <summary>
        /// Represents no execution options.
        /// </summary>
        None = 0,

        /// <summary>
        /// Indicates that the method should wait for all initialization tasks to complete before proceeding.
        /// </summary>
        WaitForCompletion = 1 << 0,

        /// <summary>
        /// Indicates that the method should run the initialization tasks in the background without waiting for completion.
        /// </summary>
        RunInBackground = 1 << 1,

        /// <summary>
        /// Indicates that the method should force reinitialization of tasks, even if they have already been initialized.
        /// </summary>
        ForceReinitialize = 1 << 2,

        /// <summary>
        /// Indicates that the method should update the UI after initialization tasks are completed.
        /// </summary>
        UpdateUI = 1 << 3,

        /// <summary>
        /// Indicates that a loading indicator should be displayed while initialization tasks are running.
        /// </summary>
        ShowLoadingIndicator = 1 << 4,

        /// <summary>
        /// Indicates that an overlay form should be shown during the execution of initialization tasks.
        /// </summary>
        ShowOverlayForm = 1 << 5,

        /// <summary>
        /// Indicates that the UI update should be performed on the UI thread.
        /// </summary>
        RunOnUIThread = 1 << 6,

        /// <summary>
        /// Indicates that the caller keeps the result of the operation (the UI helpers' AsyncHelperUI).
        /// </summary>
        CaptureResult = 1 << 7,

        // The names the UI helpers (AsyncHelperUI) use for the same flags.
        Blocking = WaitForCompletion,
        NonBlocking = RunInBackground,
        ShowProgressDialog = ShowLoadingIndicator,
        ExecuteOnControlUIThread = RunOnUIThread
    }
}
