namespace tornevo.Core.Services.AADE.DigitalClient;

/// <summary>
/// Summary of synchronization results
/// </summary>
public class SyncSummary
{
    /// <summary>
    /// Number of records successfully synchronized
    /// </summary>
    public int SuccessCount { get; set; }

    /// <summary>
    /// Number of records that failed synchronization
    /// </summary>
    public int FailureCount { get; set; }

    /// <summary>
    /// Total number of records processed
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// Error messages from failed synchronizations
    /// </summary>
    public string[] ErrorMessages { get; set; }

    /// <summary>
    /// Timestamp of the synchronization
    /// </summary>
    public DateTime SyncTimestamp { get; set; }
}
