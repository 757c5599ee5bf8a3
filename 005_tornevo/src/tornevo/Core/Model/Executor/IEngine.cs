/*
 * Something started asynchronously that reports whether it is alive and keeps settable start and
 * stop times.
 */
namespace tornevo.Core.Model.Executor;

public interface IEngine
{
    bool IsAlive();
    System.Threading.Tasks.Task Start();
    DateTime Started { get; set; }
    DateTime Stopped { get; set; }
}
