/*
 * Kinds of result item; Error is zero, so a default value reads as Error.
 */
namespace tornevo.Core.API;

public enum ResultItemKindEnum
{
	Error = 0,
	Warning = 3,
	DataChanged = 5,
	Information = 6,
	Debug = 10,
}
