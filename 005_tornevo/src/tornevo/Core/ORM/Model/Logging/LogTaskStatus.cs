namespace tornevo.Core.ORM.Model.Logging
{
    /// <summary>
    /// The steps of a logged task. LogAttribute gives each its severity, whether it ends the task,
    /// and the caption written after the message.
    /// </summary>
    public enum LogTaskStatus
    {
        [Log(DialogType.Information, false, "not started")]
        NotStarted,
        [Log(DialogType.Information, false, "starting...")]
        Starting,
        [Log(DialogType.Information, false, "started")]
        Started,
        [Log(DialogType.Information, false, "running...")]
        Running,
        [Log(DialogType.Success, true, "completed")]
        Completed,
        [Log(DialogType.Success, true, "finished")]
        Finished,
        [Log(DialogType.Error, true, "failed")]
        Failed,
        [Log(DialogType.Error, true, "aborted with errors")]
        AbortedWithErrors,
    }

    /// <summary>
    /// Log areas that can be switched on one by one (Configuration.CustomDebugLogging).
    /// </summary>
    public enum DebugAreas
    {
        LOG_FHMAS,
        LOG_EFTPOS,
        LOG_PROVIDERINVOICING,
        LOG_WEBREQUESTS,
        LOG_TASKMANAGER,
        LOG_USEROPTIONS,
        SignBox,
    }
}
