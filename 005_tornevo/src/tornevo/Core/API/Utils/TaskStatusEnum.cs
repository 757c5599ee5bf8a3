/*
 * Task lifecycle states: not started, running, finished successfully, or stopped.
 */
namespace tornevo.Core.API.Utils
{
    public enum TaskStatusEnum
    {
        NotStarted,
        Running,
        FinishedOK,
        Stopped
    }
}
