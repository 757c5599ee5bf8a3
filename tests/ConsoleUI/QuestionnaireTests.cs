/*
 * Drives the questionnaire through keys queued on a test console and checks what it prints. One
 * run answers the chosen example from start to end, one uses the free-text rows and several
 * options of a multi-select question, and one cancels. TestConsole writes line breaks as \n, so
 * the expected output is written with \n.
 */
using ConsoleUI.Components;
using Xunit;
using static System.ConsoleKey;

namespace ConsoleUI.Tests;

[Collection("AnsiConsole")]
public class QuestionnaireTests
{
    [Fact] // U1
    public void Program_AsksTheChosenExampleAndPrintsTheAnswers()
    {
        var console = TestKeys.Console(DownArrow, Enter, Enter, // choose "Tech Stack Decision", submit
            Enter, DownArrow, Enter, Spacebar, Enter, Enter,       // OAuth 2.0, MongoDB, Dark Mode, AWS
            Enter, Escape);                                        // submit, any key to exit
        AskUserQuestionsUITest.ExecuteTest();
        // The answers are printed one per line, in the order of the questions, each as its label,
        // a colon and the chosen text.
        Assert.Contains("Auth: OAuth 2.0\nDatabase: MongoDB\nFeatures: Dark Mode\nDeploy: AWS\n", console.Output);
    }

    [Fact]
    public void FinalPrint_ShowsTheSecondFreeTextRowCheckedOptionsAndBrackets()
    {
        // The typed text "AB[" holds an open bracket, so the final print passes only if the answer
        // is written as literal text and not read as markup.
        var console = TestKeys.Console(DownArrow, Enter, Enter,
            DownArrow, DownArrow, DownArrow, DownArrow, DownArrow, "AB[", Enter, Tab, Tab, // Auth: second free-text row
            Spacebar, DownArrow, DownArrow, DownArrow, Spacebar, DownArrow, "C", Enter, // Features: two options and a text
            UpArrow, Enter, Tab, Enter, Escape);
        AskUserQuestionsUITest.ExecuteTest();
        Assert.Contains("Auth: AB[\nFeatures: Dark Mode, Export, C\n", console.Output);
    }

    [Fact]
    public void CancelOnSubmitTabOrEscape_ReturnsNoAnswers()
    {
        // Two ways of cancelling are tried. The first answers the question and then chooses the
        // entry below the first one on the submit tab. The second presses Escape at once. Both
        // must return no answers and Cancel.
        foreach (var keys in new object[][] { new object[] { Enter, DownArrow, Enter }, new object[] { Escape } })
        {
            TestKeys.Console(keys);
            var (answers, result) = new Components.AskUserQuestions.AskUserQuestionsComponent()
                .AddQuestion(new Question("Q", "Pick one").AddOption("A", "")).Ask();
            Assert.Equal((0, InputResult.Cancel), (answers.Count, result));
        }
    }
}
