/*
 * Checks that the colour and markup helpers give Spectre.Console markup that renders as the plain
 * text alone. Square brackets in the text stay literal, and the link and colour wrappers leave no
 * tags in the output. WithUnderLine puts a row of dashes on a new line, one dash per character.
 * Every console colour, an RGB colour, a missing back colour and no colour at all must also
 * produce markup that parses.
 */
using System;
using ConsoleUI.Colors;
using ConsoleUI.Utils;
using Spectre.Console;
using Xunit;

namespace ConsoleUI.Tests;

[Collection("AnsiConsole")]
public class ColorAndMarkupTests
{
    [Fact] // U4
    public void Helpers_WrapTextInMarkupThatKeepsItsBrackets()
    {
        var console = TestKeys.Console();
        AnsiConsole.MarkupLine("a[1]".Red() + " " + "b".AnsiColor(ConsoleColorPair.Highlight) + " " + ColorUtils.AnsiLink("http://example.com/", "c"));
        Assert.Equal("a[1] b c\n", console.Output);
        Assert.Equal("ab" + Environment.NewLine + "--", "ab".WithUnderLine());
    }

    [Fact]
    public void EveryConsoleColour_AnRgbColourAndNoBackColour_GiveValidMarkup()
    {
        TestKeys.Console();
        foreach (ConsoleColor c in Enum.GetValues(typeof(ConsoleColor)))
            AnsiConsole.Markup("x".AnsiColor(ConsoleColorPair.FromColors(c, c)));
        // This test has no assertion: it passes only if no Markup call throws, because
        // Spectre.Console throws on markup it cannot parse.
        AnsiConsole.Markup("x".AnsiColor(new Color(10, 20, 30)) + "x".AnsiColor((ConsoleColor.Red, null)) + "x".AnsiColor());
    }
}
