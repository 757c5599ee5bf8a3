/*
 * Ctrl+H command that shows the console message history in an alternate-screen panel. Each line
 * holds the time, the author in their role colour, and the text; null entries show as blank lines.
 */
using tornevo.Core.API.Utils.AnsiConsoleExt;
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

sealed class PrintHistoryBinding : LineEditorCommand
{
    public override void Execute(LineEditorContext context)
    {
        var items = Configuration.ConsoleOut.History.Select(x => x == null ? "" : $"[grey]{x.CreatedAt?.ToString("HH:mm:ss")}[/] [{x.Author.UserRole.Color}]{x.Author.Name}[/]: " + x.TextContent.EnsureMarkup(true)).ToList();

        var pz = new AlternateScreenPanel("History", items);
        pz.Show();
    }
}
