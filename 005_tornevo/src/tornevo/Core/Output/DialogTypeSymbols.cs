/*
 * Maps each DialogType to a display symbol, from a Unicode set or a basic set. The extension
 * methods forward to the static lookups.
 */
using System.Collections.Generic;
using tornevo.Core.API.Utils.AnsiConsoleExt;

namespace tornevo.Core.Output;

public static class DialogTypeSymbols
{
    static public readonly Dictionary<DialogType, string> Symbols = new()
    {
            { DialogType.None, "" },
            { DialogType.Error, "✗" },
            { DialogType.Warning, "⚠" },
            { DialogType.Information, "ℹ" },
            { DialogType.Question, "?" },
            { DialogType.Success, "✓" }
    };

    static public readonly Dictionary<DialogType, string> BasicSymbols = new()
    {
            { DialogType.None, "" },
            { DialogType.Error, "X" },
            { DialogType.Warning, "!" },
            { DialogType.Information, "i" },
            { DialogType.Question, "?" },
            { DialogType.Success, "√" }
    };
 
    public static string GetSymbol(DialogType dialogType, bool useBasic = false)
    {
        var symbols = useBasic ? BasicSymbols : Symbols;
        // Any dialog type missing from the chosen map gives an empty string rather than throwing.
        return symbols.TryGetValue(dialogType, out var symbol) ? symbol : "";
    }

    /// <summary>
    /// Always uses the Unicode set, then colors the symbol by dialog type through AnsiColor.
    /// </summary>
    public static string GetColoredSymbol(DialogType dialogType)
    {
        return DialogTypeSymbols.GetSymbol(dialogType).AnsiColor(dialogType);
    }
}

public static class DialogTypeExtensions
{
    public static string ToSymbol(this DialogType dialogType, bool useBasic = false)
    {
        return DialogTypeSymbols.GetSymbol(dialogType, useBasic);
    }

    public static string ToColoredSymbol(this DialogType dialogType)
    {
        return DialogTypeSymbols.GetColoredSymbol(dialogType);
    }

}
