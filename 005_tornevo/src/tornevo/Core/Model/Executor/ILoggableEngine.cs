/*
 * Internal contract for an engine that exposes a TaskLogStorageEngine as its LogService.
 */
namespace tornevo.Core.Model.Executor;
using API;

internal interface ILoggableEngine
{
    TaskLogStorageEngine LogService { get; }
}
