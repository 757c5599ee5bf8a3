/*
 * Prints success and error messages in the theme's SuccessStyle or ErrorStyle through
 * Spectre.Console. The Markup methods build the markup string, and the Write methods print it
 * between two blank lines.
 */
using Spectre.Console;

namespace tornevo.Core.Output.Components;

/// <summary>
/// Writes success and error messages to the console using the styles of a theme
/// </summary>
public static class ThemedConsole
{
    public static void WriteSuccess(string message, IAnsiConsoleStyles theme)
    {
        AnsiConsole.WriteLine();
        AnsiConsole.Write(new Markup(MarkupSuccess(message, theme)));
        AnsiConsole.WriteLine();
    }

    public static string MarkupSuccess(string message, IAnsiConsoleStyles theme)
    {
        var style = GetSuccessStyle(theme);
        // EscapeMarkup keeps brackets in the message from being read as markup tags. The message
        // gets a leading space inside the styled span.
        return $"[{style.ToMarkup()}] {message.EscapeMarkup()}[/]";
    }

    public static void WriteError(string message, IAnsiConsoleStyles theme)
    {
        AnsiConsole.WriteLine();
        AnsiConsole.Write(new Markup(MarkupError(message, theme)));
        AnsiConsole.WriteLine();
    }

    public static string MarkupError(string message, IAnsiConsoleStyles theme)
    {
        var style = GetErrorStyle(theme);
        return $"[{style.ToMarkup()}] {message.EscapeMarkup()}[/]";
    }

    private static Style GetSuccessStyle(IAnsiConsoleStyles theme) => theme.SuccessStyle;

    private static Style GetErrorStyle(IAnsiConsoleStyles theme) => theme.ErrorStyle;
}
