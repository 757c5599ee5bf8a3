/*
 * Holds one recorded database operation: its command text, duration, timestamp, success flag,
 * error message and cached-value flag.
 */
namespace tornevo.Core.Connectivity.Logging
{
    public class OperationDetail
    {
        public string? CommandText { get; set; }
        public TimeSpan Duration { get; set; }
        public DateTime Timestamp { get; set; }
        public bool Success { get; set; }
        public string? ErrorMessage { get; set; }
        public bool UsedCachedValue { get; set; }
    }
}
