/*
 * Results of running a check: pass, fail, or an instruction to set the task completed or disabled.
 */
namespace tornevo.Core.Model.Executor;

public enum CheckExecutionOutcome
{
    Pass,
    Fail,
    SetCompleted,
    SetDisabled
}
