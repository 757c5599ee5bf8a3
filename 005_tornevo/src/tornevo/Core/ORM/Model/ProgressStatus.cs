/*
 * Progress states. Stopped is 0 and NotStarted is 3, so an unset value of this type reads as
 * Stopped.
 */
namespace tornevo.Core.ORM.Model;

public enum ProgressStatus
{
    Stopped,
    Completed,
    InProgress,
    NotStarted
}
