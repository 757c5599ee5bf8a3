namespace tornevo.Core.API;

/// <summary>
/// LogByDebugLevel is 0, so HasFlag(LogByDebugLevel) is always true; compare with == instead.
/// </summary>
[Flags]
public enum LogStrategies
{
	LogByDebugLevel = 0B000, //default
	LogDefault = 0B0000_0001, //use strategy based on logErrorsStrategy and vb.logLevel and debug loglevel
	LogAtShow = 0B0000_0010, //log item at Show errors
	Ignore = 0B0000_0100,

	IgnoreLoggedFlag = 0B0001_0000, //log no matter if IsLogged flag has been set
	IgnoreForNormalErrors = 0B0010_0000, // log even if DebugLevel is low, but not for Debug Items
	IgnoreSameMessage = 0x1,
}
