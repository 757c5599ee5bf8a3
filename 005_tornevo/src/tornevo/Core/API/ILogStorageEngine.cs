/*
 * Sink that stores one ResultItem log entry per AddLog call.
 */
namespace tornevo.Core.API;

public interface ILogStorageEngine
{
	void AddLog(ResultItem resultItem);
}
