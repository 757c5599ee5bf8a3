/*
 * Tests SelectionListComponent by feeding HandleInput with ConsoleKeyInfo values built by hand,
 * then calling SaveToBoundData or Render and reading the bound QuestionAnswer. The cases cover
 * wrap-around, numeric shortcuts, multi-select toggles that reach the answer without Enter, the
 * free-text row, and an empty list.
 */
using ConsoleUI.Components;
using ConsoleUI.Components.SelectionList;
using Xunit;
using static System.ConsoleKey;
using static ConsoleUI.Tests.TestKeys;

namespace ConsoleUI.Tests;

[Collection("AnsiConsole")]
public class SelectionListTests
{
    [Fact] // U2
    public void PicksByArrowsOrNumber_AndMarksTheAnswer()
    {
        var console = Console();
        var answer = new QuestionAnswer();
        var list = new SelectionListComponent { BoundData = answer, Options = { EnableNumericShortcuts = true } }
            .AddItem("A").AddItem("B").AddItem("C");
        Assert.Equal(SelectionInputResult.Continue, list.HandleInput(Key(UpArrow))); // wraps to C
        Assert.Equal(SelectionInputResult.Confirmed, list.HandleInput(Key(Enter)));
        list.SaveToBoundData();
        // Enter only confirms the choice; the bound answer holds C only after SaveToBoundData.
        Assert.Equal(new[] { "C" }, answer.SelectedOptions);
        // With EnableNumericShortcuts set, the key D2 picks the second item, B, and confirms it in
        // a single step.
        Assert.Equal(SelectionInputResult.Confirmed, list.HandleInput(Key(D2)));
        list.SaveToBoundData();
        list.Render();
        Assert.Equal(new[] { "B" }, answer.SelectedOptions);
        // The rendered row for the saved answer shows the "> " cursor, its number and a check
        // mark.
        Assert.Contains("> 2. B ✓", console.Output);
    }

    [Fact]
    public void MultiSelect_ToggleIsSavedWithoutEnter()
    {
        Console();
        var answer = new QuestionAnswer();
        var list = new SelectionListComponent { BoundData = answer, Options = { MultiSelect = true } }.AddItem("A").AddItem("B");
        // Trace: Space turns A on, Down moves to B, Space turns B on, Up moves back, and Space
        // turns A off. Only B is left, and no Enter or SaveToBoundData is needed.
        foreach (var key in new[] { Spacebar, DownArrow, Spacebar, UpArrow, Spacebar })
            list.HandleInput(Key(key));
        Assert.Equal(new[] { "B" }, answer.SelectedOptions);
    }

    [Fact]
    public void FreeText_BackspaceErasesTheFirstCharacter_AndAnEmptyEntryKeepsTheAnswer()
    {
        // These queued keys are read by PromptCustomInput, not by HandleInput. The X that opens
        // the prompt starts the text, Backspace erases it, and then B and Enter give "B". The
        // second Enter is the whole of the second prompt.
        Console(Backspace, "B", Enter, Enter);
        var answer = new QuestionAnswer();
        var list = new SelectionListComponent { BoundData = answer }.AddItem("A").AddCustomInput("Other...");
        list.HandleInput(Key(DownArrow));
        list.Render();
        Assert.Equal(SelectionInputResult.CustomInput, list.HandleInput(Key('X')));
        Assert.Equal("B", list.PromptCustomInput());
        list.Render();
        Assert.Equal(SelectionInputResult.CustomInput, list.HandleInput(Key(Enter)));
        // A prompt left empty returns null and leaves the saved text "B" in place.
        Assert.Null(list.PromptCustomInput());
        Assert.Equal(new[] { "B" }, answer.CustomTexts);
    }

    [Fact]
    public void EmptyList_UpAndDownDoNothing()
    {
        var list = new SelectionListComponent();
        Assert.Equal(SelectionInputResult.Continue, list.HandleInput(Key(UpArrow)));
        Assert.Equal(SelectionInputResult.Continue, list.HandleInput(Key(DownArrow)));
        // With no items, the arrow keys have nothing to move over, so nothing is highlighted.
        Assert.Null(list.GetHighlightedItem());
    }
}
