/*
 * Lifecycle states of a task from Created (0) to Killed (7), with Killing declared just before
 * Killed.
 */
namespace tornevo.Core.Model.Executor;

public enum TaskStateEnum
{
    Created = 0,
    NotStarted,
    Running,
    Completed,
    Failed,
    Disabled,
    Killing,
    Killed
}
