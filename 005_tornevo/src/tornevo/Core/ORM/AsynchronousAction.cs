/*
 * Action requested on an asynchronous operation. Each value from 1 to 3 matches the same-numbered
 * AsynchronousStatus: Initiated, Invoked or Completed.
 */
namespace tornevo.Core.ORM;

public enum AsynchronousAction
{
    None = 0,
    InitOnly = 1,
    Invoke = 2,
    Complete = 3
}
