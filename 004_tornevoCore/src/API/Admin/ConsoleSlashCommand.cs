/*
 * Runs an interactive slash-command prompt with Spectre.Console and fills in the input, suggestion
 * and message hooks that SlashCommandBase leaves abstract. ShowPrompt keeps asking until the input
 * is blank or names a registered command exactly. Partial input that starts with "/" has its
 * prefix matches listed, and then the prompt repeats.
 */
using Spectre.Console;

namespace tornevo.Core.API.Admin;

public class ConsoleSlashCommand : SlashCommandBase
{
    public override void ShowPrompt()
    {
        AnsiConsole.MarkupLine("[bold]Enter a slash command:[/]");

        while (true)
        {
            var input = GetInput();

            if (string.IsNullOrWhiteSpace(input))
                return; // User cancelled the prompt

            // Input without a leading slash falls through, and the loop asks again with no output.
            if (input.StartsWith("/"))
            {
                var suggestions = GetSuggestions(input);

                // A command runs only when it is the sole prefix match and equals the input. For
                // example, "/he" matches only "/help" but is not equal to it, so it is listed
                // rather than run.
                if (suggestions.Count == 1 && suggestions[0] == input)
                {
                    ExecuteCommand(input);
                    return; // Exit after executing the command
                }
                else
                {
                    DisplaySuggestions(suggestions);
                }
            }
        }
    }

    protected override string GetInput()
    {
        return AnsiConsole.Ask<string>("> ");
    }

    protected override void DisplaySuggestions(List<string> suggestions)
    {
        // An empty match list prints nothing, so input that matches no command just leads to
        // another prompt.
        if (suggestions.Any())
        {
            AnsiConsole.MarkupLine("[green]Suggestions:[/]");
            foreach (var suggestion in suggestions)
            {
                AnsiConsole.MarkupLine($"  [blue]{suggestion}[/]");
            }
        }
    }

    protected override void ShowMessage(string message)
    {
        AnsiConsole.MarkupLine($"[yellow]{message}[/]");
    }

    public static void Run()
    {
        var consoleSlash = new ConsoleSlashCommand();
        consoleSlash.ShowPrompt();
    }
}
