/*
 * Drives the program's console components against a Spectre.Console test console. Keystrokes are
 * queued before each call, the components read them as if they were typed, and the rendered output
 * is checked as text. Every test that reads input or renders begins with NewConsole, which
 * replaces the global AnsiConsole and the configured console output. That is shared global state,
 * which is why the tests run in the AnsiConsole collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Spectre.Console;
using Spectre.Console.Testing;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.DataTypes.Infrastructure.Database.DataMigration;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output.ConsoleEx;
using Xunit;
using Report = tornevo.Core.API.Utils.AnsiConsoleExt.Report;

namespace Core.Tests.ConsoleComponents;

[Collection("AnsiConsole")]
public class ConsoleComponentsTests
{
    /// <summary>
    /// Installs a 100-column interactive test console holding the given keys and makes a new
    /// console output that uses it; later prompts consume the keys in order.
    /// </summary>
    static TestConsole NewConsole(params ConsoleKeyInfo[] keys)
    {
        var console = new TestConsole().Width(100);
        console.Interactive();
        foreach (var k in keys) console.Input.PushKey(k);
        AnsiConsole.Console = console;
        Configuration.ConsoleOut = new AnsiConsoleOut();
        return console;
    }

    /// <summary>
    /// Builds a key press with Shift and Alt off; Control is set only when asked, as for Ctrl+N.
    /// </summary>
    static ConsoleKeyInfo Key(ConsoleKey key, char ch = '\0', bool control = false) => new(ch, key, false, false, control);
    /// <summary>
    /// Turns text into key presses that carry only the character, with no console key code.
    /// </summary>
    static IEnumerable<ConsoleKeyInfo> Text(string text) => text.Select(ch => Key(0, ch));

    [Fact] // C67: a yes/no question, a lookup picked with the arrows, an input box
    public void ConsoleOut_AsksAQuestionALookupAndAText()
    {
        // The keys answer the three prompts in turn: n and Enter answer the dialog, Down and Enter
        // answer the lookup, and the typed name with Enter answers the input box.
        var console = NewConsole(new[] { Key(ConsoleKey.N, 'n'), Key(ConsoleKey.Enter), Key(ConsoleKey.DownArrow), Key(ConsoleKey.Enter) }
            .Concat(Text("Maria")).Append(Key(ConsoleKey.Enter)).ToArray());
        var @out = Configuration.ConsoleOut;

        Assert.Equal(OutResult.No, @out.ShowDialog("Delete the invoice?", "Invoices", OutChoices.YesNo, DialogType.Question));
        var (picked, result) = @out.ShowLookup("Payment method", new[] { "Cash", "Card", "Transfer" }.ToCodeCaptionPairs(), "Payment");
        Assert.Equal((2, OutResult.OK), (picked.Code, result));
        Assert.Equal("Maria", @out.ShowInputBox("First name", "Customer").Result);
        Assert.Contains("Delete the invoice?", console.Output);
        Assert.Contains("Transfer", console.Output);
    }

    [Fact] // C68: the viewer's text component pages a file and goes to a line
    public void TextViewerContent_ShowsPagesOfTheFileAndMovesToALine()
    {
        var console = NewConsole();
        var file = Path.GetTempFileName();
        File.WriteAllLines(file, Enumerable.Range(1, 30).Select(i => "line " + i));
        var box = new BoundingBox(new Dimension(80, 12), new Position(1, 1), new Padding_(3, 1, 3, 1));
        using var text = (TextFileLayoutComponent)new LayoutComponentFactory(new CancellationTokenSource(), file, box).Create<TextFileLayoutComponent>();

        string Render() { console.Clear(); console.Write(text.GetPanel("Log")); return console.Output; }
        var first = Render();
        Assert.Contains("(Page 1/3)", first);
        Assert.Contains("line 12", first);
        Assert.DoesNotContain("line 13", first);
        text.MoveVisibleContent(Direction.Bottom);
        Assert.Contains("line 30", Render());
        text.GoToLine(14);
        var middle = Render();
        Assert.Contains("(Page 2/3)", middle);
        Assert.Contains("line 13", middle);
        File.Delete(file);
    }

    [Fact] // C69: the multi-line input: Up brings back the last command, Ctrl+N adds a line, Enter gives the text
    public void LineEditor_RecallsHistoryAddsALineAndSubmits()
    {
        // Up recalls "SELECT 1", as the expected result shows, and " x" is typed after it. Ctrl+N
        // (character 0x0E) starts a new line holding "y", and Enter submits the lines joined by a
        // newline.
        NewConsole(new[] { Key(ConsoleKey.UpArrow) }.Concat(Text(" x")).Append(Key(ConsoleKey.N, '\x0e', true))
            .Concat(Text("y")).Append(Key(ConsoleKey.Enter)).ToArray());
        var @out = Configuration.ConsoleOut;
        @out.UserHistory = new List<string> { "SELECT 1", "SELECT 2" };

        Assert.Equal("SELECT 1 x\ny", @out.ControleOut_ReadLine(null, "SQL", false, new LineEditorConfig(true)).Result);
    }

    [Fact] // C70: Tab focuses the panel; its table takes the arrows and pages
    public void FocusablePanel_PassesArrowsToItsPagedTableOnceFocused()
    {
        var console = NewConsole();
        var config = new TableConfig(60);
        config.ColumnConfigs.Add("LineNumber", new ColumnConfig().SetNumeric());
        config.ColumnConfigs.Add("Content", new ColumnConfig());
        var rows = Enumerable.Range(1, 25).Select(i => new TextLine(i, "row " + i)).ToList();
        TableAdv<TextLine> paged = null;
        // The render callback uses paged itself, so the variable is declared null first and the
        // lambda captures it.
        paged = new TableAdv<TextLine>(10, (t, items) => paged.RenderTableContent(t, items), config);
        var table = paged.GetTable();
        paged.UpdateTable(table, rows, "Rows");
        var layout = new Layout("Rows");
        var panel = new FocusablePanel("rows", layout);
        panel.SetTableKeyHandler(paged.HandlePagingInput);
        panel.UpdateContent(table);
        var focus = new FocusManager();
        focus.RegisterElement(panel);

        // Before focus, the panel does not take the arrow. Tab focuses it, and then Right moves
        // the table of 25 rows, 10 per page, to page 2.
        Assert.False(focus.HandleInput(Key(ConsoleKey.RightArrow)));
        Assert.True(focus.HandleInput(Key(ConsoleKey.Tab, '\t')));
        Assert.True(focus.HandleInput(Key(ConsoleKey.RightArrow)));
        Assert.Equal(2, paged.CurrentPage);
        // Rebuilds the table so that the next render shows page 2, rows 11 to 20.
        paged.UpdateTable(table, rows, "Rows");
        console.Write(layout);
        Assert.Contains("(Page 2/3)", console.Output);
        Assert.Contains("row 11", console.Output);
        Assert.DoesNotContain("row 10 ", console.Output);
    }

    [Fact] // C72: the data-migration report as it is written to its file: text, rules and the table dictionary
    public void CompositeReport_RendersTheTablesDictionaryAsText()
    {
        NewConsole();
        // The assertion below reads Customers as 3 visible and 5 in all, so the constructor takes
        // the total before the visible count.
        var stats = new Dictionary<string, DataTableStats> { ["Customers"] = new("Customers", 5, 3), ["Invoices"] = new("Invoices", 12, 12) };
        var tables = Report.ForDictionary(stats).WithTitle("Database Tables").WithKeyColumnName("Table").WithProperties("VisibleRecords", "AllRecords");

        // The pattern removes escape sequences such as ESC[0m or ESC[1;32m.
        var text = System.Text.RegularExpressions.Regex.Replace(Report.CreateCompositeReport().AddText("Export data for E1").AddRule()
            .AddDictionary(tables).WithOutputMode(ReportOutput.Text).Render(), "\u001b\\[[0-9;]*m", ""); // the text buffer keeps colours

        Assert.StartsWith("Export data for E1", text);
        Assert.Contains("Database Tables", text);
        Assert.Matches(@"Table\W+VisibleRecords\W+AllRecords", text);
        Assert.Matches(@"Customers\W+3\W+5", text);
    }

    [Fact] // C73: the command line's flow progress: each step's start and end, a failed step's message, the flow's end
    public void FlowProgressConsole_ReportsStepsAndTheFailure()
    {
        // A two-step flow built in place: the first step returns its object and the second adds an
        // error, so step 2 fails with that message and the flow fails with it.
        var flow = new FlowProcess<TLK_DataMigration>
        {
            FlowSteps = new FlowStepProcess<TLK_DataMigration>[]
            {
                new(FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_EXPORTSQL, (step, m) => new FlowResult<TLK_DataMigration> { Object = m }),
                new(FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_NOTIFY, (step, m) => { var r = new FlowResult<TLK_DataMigration>(); r.AddError("support unreachable"); return r; }),
            }
        };
        var view = FlowProgressConsole<TLK_DataMigration>.CreateSimpleConsole(false);
        var done = new ManualResetEventSlim();
        view.FlowCompleted += (o, e) => done.Set();
        view.SetFlow(flow, new TLK_DataMigration());
        // The simple progress view writes to System.Console, so the writer is swapped for a
        // StringWriter and restored even if the wait fails.
        var (saved, written) = (System.Console.Out, new StringWriter());
        System.Console.SetOut(written);
        try
        {
            view.InitFlow();
            view.StartFlow();
            Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
        }
        finally { System.Console.SetOut(saved); }

        Assert.False(view.IsFlowRunning);
        Assert.Contains("✓ Completed Step 1", written.ToString());
        Assert.Contains("✗ Failed Step 2: support unreachable", written.ToString());
        Assert.EndsWith("Flow execution failed: support unreachable" + Environment.NewLine, written.ToString());
    }
}
