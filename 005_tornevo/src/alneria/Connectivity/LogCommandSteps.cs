namespace alneria.Connectivity
{
    /// <summary>
    /// The timed steps of one database command (LogCommandContext.Durations).
    /// </summary>
    public enum LogCommandSteps
    {
        QueryExecution,
        ProcessResults,
        DataLoad,
        ORMLoad,
        TotalProcess,
    }
}
