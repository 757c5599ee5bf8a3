/*
 * Tests both tab bars. The AskUserQuestions TabComponent marks answered tabs with [✓] and wraps
 * from either end. The older TabComponent shows ☒ for a complete tab and stops at the first and
 * last tabs. A tab colour given as hex plus a style must come out as true-colour ANSI codes.
 */
using ConsoleUI.Components;
using Spectre.Console;
using Xunit;
using static System.ConsoleKey;
using static ConsoleUI.Tests.TestKeys;
using Tabs = ConsoleUI.Components.AskUserQuestions.TabComponent;

namespace ConsoleUI.Tests;

[Collection("AnsiConsole")]
public class TabBarTests
{
    [Fact] // U3
    public void MarksAnsweredTabs_AndWrapsAround()
    {
        var console = Console();
        var tabs = new Tabs().AddContentTab("Auth").AddContentTab("Deploy").AddActionTab("Submit", "✓");
        // The predicate gets each tab's index, and only index 0 counts as answered.
        tabs.UpdateCompletionStates(i => i == 0);
        tabs.Render();
        Assert.StartsWith("[✓] Auth · [ ] Deploy · [ ] Submit ✓", console.Output);
        Assert.Equal(TabNavigationResult.MovedPrevious, tabs.HandleNavigationKey(Key(LeftArrow)));
        // Left from index 0 wraps to index 2, which is the Submit action tab, so IsOnContentTab is
        // false.
        Assert.Equal((2, false), (tabs.CurrentTabIndex, tabs.IsOnContentTab));
    }

    [Fact] // U3, the older tab bar
    public void OlderTabBar_ShowsIndicators_AndStopsAtTheEnds()
    {
        var console = Console();
        var tabs = new TabComponent().AddContentTab("One", isComplete: true).AddActionTab("Done");
        tabs.Render();
        Assert.Contains("☒ One", console.Output);
        Assert.Equal(TabNavigationResult.MovedNext, tabs.HandleNavigationKey(Key(Tab)));
        // On the last tab, Right returns None instead of wrapping round.
        Assert.Equal(TabNavigationResult.None, tabs.HandleNavigationKey(Key(RightArrow)));
        Assert.True(tabs.IsOnActionTab);
    }

    [Fact]
    public void TabColours_TakeUnderlineAndHexColour()
    {
        var console = Console();
        console.EmitAnsiSequences = true;
        console.Profile.Capabilities.ColorSystem = ColorSystem.TrueColor;
        var tabs = new Tabs().AddContentTab("Auth");
        tabs.Colors.SelectedTab = new TabItemColor("#FF8800", "u");
        tabs.Render();
        // "#FF8800" gives 255;136;0 after 38;2 (true-colour foreground), and "u" gives SGR 4,
        // underline. Both only appear because ANSI output and TrueColor were switched on above.
        Assert.Contains("\u001b[4;38;2;255;136;0mAuth", console.Output);
    }
}
