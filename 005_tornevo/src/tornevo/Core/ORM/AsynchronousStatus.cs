/*
 * Progress of an asynchronous operation from NotStarted (0) to Completed (3), numbered to match
 * AsynchronousAction.
 */
namespace tornevo.Core.ORM;

public enum AsynchronousStatus
{
    NotStarted = 0,
    Initiated = 1,
    Invoked = 2,
    Completed = 3
}
