using Spectre.Console;

namespace ConsoleUI.Components.AskUserQuestions;

/// <summary>
/// Turns the parts of a <see cref="TabItemColor"/> into the Spectre style words the tab bar prints:
/// the style word "u" into "underline", a colour name such as "orange1" or "#RRGGBB" into its colour markup.
/// </summary>
public static class TabColorCodeParser
{
    public static string GetUnderlineCode(string underline) => underline == "u" ? "underline" : underline;

    public static string GetColorCode(string color) => Style.Parse(color).Foreground.ToMarkup();
}
