using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.Output;

/// <summary>
/// Key codes that ConsoleKey has no name for (modifier keys) or names only by position (Oem2 is
/// the ?/ key); the values are the virtual key codes, so KeysUtils converts them to ConsoleKey.
/// </summary>
public enum CustomKey
{
	[Common("Shift", "Shift", "Shift")]
	Shift = 16,
	[Common("Control", "Ctrl", "Ctrl")]
	Control = 17,
	[Common("Alt", "Alt", "Alt")]
	Alt = 18,
	[Common("Question mark", "?", "?")]
	OemQuestion = 191,
}
