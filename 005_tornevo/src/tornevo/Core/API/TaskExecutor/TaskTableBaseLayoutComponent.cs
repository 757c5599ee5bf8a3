/*
 * Generic table form of TaskBaseLayoutComponent: it forwards the cancellation source to
 * BaseTableLayoutComponent and exposes the TaskManager through a get-only property set in the
 * constructor.
 */
using tornevo.Core.Model.Executor;
using tornevo.Core.Output.ConsoleEx;
using Spectre.Console;
using System.Collections.Concurrent;
using System.Threading;

namespace tornevo.Core.API.TaskExecutor
{
    public abstract class TaskTableBaseLayoutComponent<T> : BaseTableLayoutComponent<T> where T : class
    {
        public TaskTableBaseLayoutComponent(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(cancellationSource)
        {
            TaskManager = taskManager;
        }

        public TaskManager TaskManager { get; }
    }
}
