/*
 * A disposable monitor with asynchronous Start, synchronous Stop, Pause and Resume, and nullable
 * start and stop times.
 */
namespace tornevo.Core.Monitoring;

public interface IMonitor : IDisposable
{
    bool IsMonitoring { get; }
    DateTime? StartedAt { get; }
    DateTime? StoppedAt { get; }

    Task Start();
    void Stop();
    void Pause();
    void Resume();
}
