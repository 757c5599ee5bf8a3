/*
 * Whether a task runs once (OneTime, 0) or repeatedly (Recurring, 1).
 */
namespace tornevo.Core.Model.Executor;

public enum ScheduleType
{
    OneTime,
    Recurring
}
