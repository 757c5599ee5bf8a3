/*
 * Turns key presses into readable text such as "Ctrl + Shift + Enter", and converts numeric key
 * codes into ConsoleKey or CustomKey values. A CustomKey is described by its attribute symbol when
 * it has one, otherwise by its enum name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.Output;

/// <summary>
/// Passes a description, short description, ConsoleKey and symbol to
/// CommonAttribute&lt;ConsoleKey&gt;.
/// </summary>
public class KeysAttribute : CommonAttribute<ConsoleKey>
{
	public KeysAttribute(string desc, string shortdesc, ConsoleKey commonObject, string symbol) : base(desc, shortdesc, commonObject, symbol)
	{
	}
}

public static class KeysUtils {

	public static string Describe(ConsoleModifiers modifiers, CustomKey key)
	{
		string text = null;
		if (EnumUtils.GetEnumAttrCommon<CustomKey>(key)?.Symbol is string str)
		{
			text = str;
		}
		// Falls back to the enum name when there is no attribute or it has no symbol.
		text ??= key.ToString();

		return Describe(modifiers, text);
	}

	public static string Describe(ConsoleModifiers modifiers, ConsoleKey key)
	{
		var text = key.ToString();
		return Describe(modifiers, text);
	}
	
	/// <summary>
	/// Modifiers always come in the order Ctrl, Shift, Alt, whatever flags are set. For example,
	/// Shift|Control with "Enter" gives "Ctrl + Shift + Enter".
	/// </summary>
	public static string Describe(ConsoleModifiers modifiers, string keyDescription)
	{
		List<string> components = [];
		if (modifiers.HasFlag(ConsoleModifiers.Control)) components.Add("Ctrl");
		if (modifiers.HasFlag(ConsoleModifiers.Shift)) components.Add("Shift");
		if (modifiers.HasFlag(ConsoleModifiers.Alt)) components.Add("Alt");	
		components.Add(keyDescription);
		return string.Join(" + ", components);
	}

	/// <summary>
	/// Returns null when the code is defined in neither enum.
	/// </summary>
	public static string GetFromKeyCode(ConsoleModifiers consoleModifiers, int keyCode)
	{
		string result = null;

		if (ConvertFromKeyCode<CustomKey>(keyCode) is CustomKey customKey)
		{
			result = Describe(consoleModifiers, customKey);
		}

		// When the code is defined in both enums, this assignment replaces the CustomKey
		// description, so ConsoleKey wins.
		if (ConvertFromKeyCode<ConsoleKey>(keyCode) is ConsoleKey consoleKey)
		{
			result = Describe(consoleModifiers, consoleKey);
		}

		return result;
	}

	/// <summary>
	/// Only values that are defined members count; any other code gives null.
	/// </summary>
	public static T? ConvertFromKeyCode<T>(int keyCode) where T : struct, Enum
	{
		if (Enum.IsDefined(typeof(T), keyCode))
		{
			if (EnumUtils.GetValueOrDefault<T>(keyCode) is T result)
			{
				return result;
			}
		}
		return null;
	}

	internal static CustomKey? GetCustomKey(ConsoleKey key)
	{
		return ConvertFromKeyCode<CustomKey>((int)key);
	}

	internal static ConsoleKey? GetConsoleKey(CustomKey key)
	{
		return ConvertFromKeyCode<ConsoleKey>((int)key);
	}

	static bool IsModifierKey(CustomKey key) => key is CustomKey.Control or CustomKey.Shift or CustomKey.Alt;

	/// <summary>
	/// Two key infos match only when key, character and modifiers all match.
	/// </summary>
	public static bool AreConsoleKeyInfosEqual(ConsoleKeyInfo key1, ConsoleKeyInfo key2)
	{
		return key1.Key == key2.Key && key1.KeyChar == key2.KeyChar && key1.Modifiers == key2.Modifiers;
	}
	
	public static ConsoleKey? CharToConsoleKey(char input)
	{

		// The parse is case-sensitive, so 'A' gives ConsoleKey.A while 'a' gives null.
		return Enum.TryParse(input.ToString(), out ConsoleKey consoleKey) ? consoleKey : null;
	}

	public static char? ConsoleKeyToChar(ConsoleKey input)
	{
		// Returns the first letter of the member name; for example, ConsoleKey.Enter gives 'E' and
		// ConsoleKey.D5 gives 'D'.
		return !Enum.IsDefined(typeof(ConsoleKey), input) ? null : input.ToString()[0];
	}
}
