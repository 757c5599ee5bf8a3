using System.Collections.Generic;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// Shows a titled list (markup lines) on the terminal's alternate screen until a key is pressed,
/// then returns to the editor; a terminal without an alternate screen gets the panel inline.
/// </summary>
public class AlternateScreenPanel
{
    private readonly string _title;
    private readonly List<string> _items;

    public AlternateScreenPanel(string title, List<string> items)
    {
        _title = title;
        _items = items ?? new List<string>();
    }

    public void Show()
    {
        var panel = new Panel(new Markup(string.Join("\n", _items)))
            .Header(Markup.Escape(_title ?? ""))
            .Expand();
        if (!AnsiConsole.Profile.Capabilities.AlternateBuffer)
        {
            AnsiConsole.Write(panel);
            return;
        }
        AnsiConsole.AlternateScreen(() =>
        {
            AnsiConsole.Write(panel);
            AnsiConsole.MarkupLine("[grey]Press any key to return[/]");
            AnsiConsole.Console.Input.ReadKey(true);
        });
    }
}
