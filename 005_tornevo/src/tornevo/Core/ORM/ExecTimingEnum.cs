/*
 * When something runs: synchronously, asynchronously or never, valued 0 to 2.
 */
namespace tornevo.Core.ORM;

public enum ExecTimingEnum
{
    Synchronous,
    Asynchronous,
    Never
}
