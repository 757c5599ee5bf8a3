/*
 * Abstract layout component that passes the cancellation source to BaseLayoutComponent and keeps
 * the TaskManager in a read-only field for derived components.
 */
using tornevo.Core.Model.Executor;
using tornevo.Core.Output.ConsoleEx;
using Spectre.Console;
using System.Threading;

namespace tornevo.Core.API.TaskExecutor
{
    public abstract class TaskBaseLayoutComponent : BaseLayoutComponent
    {
        protected readonly TaskManager TaskManager;

        public TaskBaseLayoutComponent(TaskManager taskManager, CancellationTokenSource cancellationSource) : base(cancellationSource)
        {
            TaskManager = taskManager;
        }
    }
}
