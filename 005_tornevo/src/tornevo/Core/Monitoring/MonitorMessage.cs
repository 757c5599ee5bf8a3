/*
 * Generic monitoring message holding a type label, a timestamp and a typed payload.
 */
namespace tornevo.Core.Monitoring
{
    public class MonitorMessage<T> : IMonitorMessage
    {
        public string? Type { get; set; }
        public DateTime Timestamp { get; set; }
        public T? Data { get; set; }
    }
}
