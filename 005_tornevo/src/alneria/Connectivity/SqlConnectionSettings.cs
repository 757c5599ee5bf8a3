namespace alneria.Connectivity
{
    /// <summary>
    /// Timeout and retry profile of a connection: Default, Balanced, or HighReliability (longer
    /// timeouts for a remote server).
    /// </summary>
    public enum SqlConnectionSettings
    {
        Default,
        Balanced,
        HighReliability,
    }
}
