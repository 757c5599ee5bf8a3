/*
 * Hooks the monitor's handlers onto the task manager's engines and unhooks them again.
 * SubscribeToEvents attaches OnTaskStateChanged to the executor's three task events and
 * OnTransitionAdded to the store's ItemAdded. UnsubscribeFromEvents removes exactly those
 * handlers, so the two methods must change together.
 */
namespace tornevo.Core.Model.Executor.Monitor;

public partial class TaskWebSocketMonitor
{
    /// <summary>
    /// Forwards the executor's task events and every new transition of the attached task manager
    /// to the connected clients.
    /// </summary>
    private void SubscribeToEvents()
    {
        if (_taskManager == null) return;
        if (_taskManager.ExecutorEngine != null)
        {
            _taskManager.ExecutorEngine.TaskStarted += OnTaskStateChanged;
            _taskManager.ExecutorEngine.TaskCompleted += OnTaskStateChanged;
            _taskManager.ExecutorEngine.TaskFailed += OnTaskStateChanged;
        }
        if (_taskManager.StoreEngine != null)
            _taskManager.StoreEngine.ItemAdded += OnTransitionAdded;
    }

    private void UnsubscribeFromEvents()
    {
        // This reads the current _taskManager, so it has to run before that field is replaced, or
        // the earlier engines keep their handlers.
        if (_taskManager == null) return;
        if (_taskManager.ExecutorEngine != null)
        {
            _taskManager.ExecutorEngine.TaskStarted -= OnTaskStateChanged;
            _taskManager.ExecutorEngine.TaskCompleted -= OnTaskStateChanged;
            _taskManager.ExecutorEngine.TaskFailed -= OnTaskStateChanged;
        }
        if (_taskManager.StoreEngine != null)
            _taskManager.StoreEngine.ItemAdded -= OnTransitionAdded;
    }
}
