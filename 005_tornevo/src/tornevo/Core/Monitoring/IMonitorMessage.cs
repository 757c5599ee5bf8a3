/*
 * Minimal message handled by a monitor: a type string and a timestamp, both read-only.
 */
namespace tornevo.Core.Monitoring;

public interface IMonitorMessage
{
    string Type { get; }
    DateTime Timestamp { get; }
}
