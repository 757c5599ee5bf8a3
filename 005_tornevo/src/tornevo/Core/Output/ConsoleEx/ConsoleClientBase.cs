/*
 * Runs an interactive console client: it reads multi-line input, wraps it in ConsoleMessage
 * objects bound to the registered Commands, and dispatches command words to their handlers. Run
 * builds the EditorConfig that Prompt passes to the line editor, so it must be called first.
 * InitializeStore opens a MessageStoreEngine named after the context's UniqueName and seeds
 * InitialHistory from stored message text; Prompt then adds new lines to the front. The same store
 * backs StoreCommand, ClearHistory and RestoreFromHistory, which rebinds stored messages to
 * Commands and offers saved settings for replay through HandleSpecialCommands.
 */
#region

using System.Collections.Concurrent;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Model;
using tornevo.Core.Model.Executor.Monitor;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output.ConsoleExTerminal;
using Markdig;
using Markdig.Extensions.Tables;
using Markdig.Renderers;
using Markdig.Renderers.Normalize;
using Markdig.Syntax;
using Newtonsoft.Json;
using RadLine;
using Spectre.Console;
using Spectre.Console.Rendering;
using static tornevo.Core.API.Utils.AnsiConsoleExt.AnsiConsoleExt;
using Table = Spectre.Console.Table;
using Tlk.API.AI;


#endregion

namespace tornevo.Core.Output.ConsoleEx;

public abstract class ConsoleClientBase<TContext> : ConsoleViewBase, IConsoleClient
    where TContext : ConsoleContextBase

{
    /// <summary>
    /// Falls back to OutputFormat.Default while Context is still null.
    /// </summary>
    protected OutputFormat _outputFormat => Context?.OutputFormat ?? OutputFormat.Default;
    protected AnsiConsoleOut _out = new();

    protected AnsiConsoleOut Out => Configuration.ConsoleOut;

    protected LineEditorConfig config = new(false)
    {
        MultiLine = true,
        Prompt = new LineNumberPrompt(Style.Parse("blue"))
    };

    public ConsoleClientBase()
    {
        // Registers code-page encodings for the whole process; the constructor runs this once for
        // each client created (not on Mono, which has them and where the provider calls Windows).
        if (Type.GetType("Mono.Runtime") == null)
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    protected MessageStoreEngine _messageStore { get; set; }
    
    public override void InitializeLayout() { }
    public LineEditorAdv LineEditor { get; set; }

    protected string ResultsCacheDir { get; set; }

    public TContext Context { get; set; }
    /// <summary>
    /// The explicit interface member exposes the typed context as its base type for code that only
    /// knows IConsoleClient.
    /// </summary>
    ConsoleContextBase IConsoleClient.Context => (ConsoleContextBase)this.Context;

    protected LineEditorConfig EditorConfig { get; private set; }

    /// <summary>
    /// Initializes the command client and prepares it for interactive use.
    /// </summary>
    /// <returns>The task that can be awaited.</returns>
    /// <remarks>
    /// This method must be called after the client is created and before any other method is called.
    /// </remarks>
    public virtual async Task Run()
    {
        // Each Run call builds a fresh editor configuration with history-based completion; this
        // replaces any earlier one.
        EditorConfig = new LineEditorConfig(true, new FunctionalPrompt<CommonLineNumberPrompt>(null));
        EditorConfig.Completion = new HistoryCompletion();
        await Task.FromResult(0);
    }

    protected async Task<Result> InitializeStore(string? name = null)
    {
        var res = new Result();
        // An explicit name overrides Context.UniqueName; a null or empty result is reported as an
        // error before any store is created.
        var dirName = name ?? Context.UniqueName;
        if (string.IsNullOrEmpty(dirName))
        {
            res.AddError("Client name not set. Set a unique name in Context.UniqueName");
            return res;
        }

        _messageStore = new MessageStoreEngine(dirName);
        var res_load = await (_messageStore?.Load()!);
        // Load errors are merged into res and returned before the store is read, so InitialHistory
        // stays unchanged on failure.
        if (res.Check(res_load).HasErrors)
            return res;
        var history = _messageStore?.GetAll(name: dirName).ToList();
        // Only the text of stored messages goes into the history, passed through
        // RemoveConsecutiveDuplicates and appended after any existing entries.
        var tmp = history.SelectToList(x => x.TextContent).RemoveConsecutiveDuplicates();
        InitialHistory.AddRange(tmp);
        return res;
    }


    /// <summary>
    ///     Gets a message with commands from the user.
    /// </summary>
    /// <returns> A message with commands. </returns>
    public async Task<Result<ConsoleMessage>> Prompt()
    {
        var result = new Result<ConsoleMessage>();
        try
        {
            CommonMessages? commonMessage = null;
            var input = string.Empty;
            // The editor is reopened until the input has a non-whitespace character, so blank
            // input never reaches history or dispatch.
            while (true)
            {
                (input, _) = await InputMultipleLines.MultilePrompt(LineEditor, EditorConfig, InitialHistory);
                if (!string.IsNullOrWhiteSpace(input))
                    break;
            }

            // Newest input goes to index 0, so the latest line is first in the history the editor
            // receives next time.
            InitialHistory.Insert(0, input);

            // ".exit" matches after trimming and ignoring case; HandleSpecialCommands then treats
            // the message as handled without running a command.
            if (input.Trim().EqNoCase(".exit"))
                commonMessage = CommonMessages.Exit;

            var message = new ConsoleMessage(Context.BaseUrl, input)
            {
                CommonMessage = commonMessage
            };
            // SetCommandType binds by the first word of the input and throws when Commands is null
            // or empty; the catch below turns that into an error result.
            message.SetCommandType(this.Commands, input);
            result.Object = message;
        }
        catch (Exception ex)
        {
            result.AddException("Error in Prompt", ex);
        }

        return result;
    }

    public void EnsureCacheDir()
    {
        FileSystem.EnsureCreateDirPath(ResultsCacheDir);
    }

    public override void ClearHistory(bool clearLocalStore)
    {
        base.ClearHistory(clearLocalStore);
        // The in-memory history is always cleared; the persisted store is deleted only when the
        // flag is set.
        if (clearLocalStore)
            _messageStore?.DeleteAll();
    }

    protected async void StoreCommand(ConsoleMessage message)
    {
        // The message is added to the store's collection first and then written with SaveOne.
        _messageStore?.Add(message: message);
        await _messageStore.SaveOne(message);
    }

    protected virtual async Task RestoreLatestSettings()
    {
        var settings = _messageStore?.GetLatestSettings();
        if(settings != null)
        {
            // Each saved setting is offered one at a time, in the order GetLatestSettings returns
            // them, waiting for each replay before the next.
            foreach (var setting in settings)
            {
                await OnRestoreSetting(setting.Value);
            }
        }

    }
    protected virtual async Task OnRestoreSetting(ConsoleMessage message)
    {

        // The user is asked per setting, and only a yes replays it through HandleSpecialCommands.
        // The replay's result is not used here.
        if(AnsiConsole.Confirm("Restore settings: " + message.TextContent + "?"))
        {
            var res_auth = await HandleSpecialCommands(message);
        }
    }

    public void HandleUnknownCommand(string input, List<CommandType>? commands = null, bool showDetailed = false)
    {
        // Try to get suggestions
        var suggestions = TextUtils.FindSimilarCommands(input, commands!.Select(x => x.PromptText), 0.65, 1);

        AnsiConsole.MarkupLine($"[red]Unknown command:[/] {Markup.Escape(input)}");

        // If we had suggestions, show them
        if (suggestions.Any())
        {
            // A simpler approach - just one best suggestion
            if (!showDetailed)
            {
                // In brief mode only the first suggestion is printed, and the help hint below is
                // skipped.
                AnsiConsole.MarkupLine($"[yellow]Did you mean[/] {Markup.Escape(suggestions.FirstOrDefault().Item1)} [yellow]?[/]");
            }
            else
            {
                AnsiConsole.MarkupLine("[yellow]Did you mean:[/]");

                var table = new Table()
                    .Border(TableBorder.Rounded)
                    .AddColumn(new TableColumn("Suggested Command").Centered())
                    .AddColumn(new TableColumn("Description").Centered());

                table.Columns[0].LeftAligned();
                table.Columns[1].LeftAligned();

                // Rows are added only for suggested names that exactly match a command's
                // PromptText; other suggestions are left out of the table.
                foreach (var (name, b) in suggestions)
                {
                    // Find the command type
                    var cmd = commands.Find(c => c.PromptText == name);
                    if (cmd != null)
                    {
                        table.AddRow(
                            $"[green]{Markup.Escape(name)}[/]",
                            $"{Markup.Escape(cmd.Description)}"
                        );
                    }
                }

                AnsiConsole.Write(table);
            }
        }

        // Add the helper message with appropriate formatting
        if (showDetailed)
        {
            // The "No similar commands found" prefix appears only when there were no suggestions;
            // the help hint shows only in detailed mode.
            AnsiConsole.MarkupLine(new[] {
                !suggestions.Any() ? "[yellow]No similar commands found. " : "",
                "Type ':help' to see available commands.[/]"
            }.ToTextLines());
        }
    }

    /// <summary>
    ///     Handles special commands prefixed with ':'.
    /// </summary>
    /// <param name="message">The message with the command.</param>
    /// <returns>True if the command was handled; false if it's a regular message.</returns>
    public virtual async Task<bool> HandleSpecialCommands(ConsoleMessage message)
    {
        var commandText = message.TextContent.Trim();
        
        // Splitting at the first space keeps the arguments whole: ":model gpt 4" gives cmd
        // ":model" and args "gpt 4". The command word is lower-cased before the exact PromptText
        // compare.
        var parts = commandText.Split(' ', 2);
        var cmd = parts[0].ToLowerInvariant();
        var args = parts.Length > 1 ? parts[1] : string.Empty;
        // Messages flagged as common messages, such as exit, count as handled without looking up a
        // command.
        if (message.CommonMessage.HasValue)
        {
            return true;
        }
        if (string.IsNullOrEmpty(message.TextContent)) return false;
        var commandType = Commands.FirstOrDefault(x => x.PromptText == cmd);
        // An unmatched command word prints suggestions and reports the message as not handled,
        // leaving its Status untouched.
        if (commandType == null)
        {
            bool useSuggestions = true;
            if (useSuggestions)
            {
                HandleUnknownCommand(cmd, this.Commands);
            }
            return false;
        }

        var res_inner = await HandleSpecialCommandsInner(args, commandType);

        // A null inner result also returns false without changing Status.
        if(res_inner != null)
        {
            // Cancellation is checked before errors, so a cancelled result with errors is marked
            // Cancelled, not Failed.
            if (res_inner.UserCancelled)
            {
                message.Status = CommandStatus.Cancelled;
                return false;
            }
            else if (res_inner.HasErrors)
            {
                message.Status = CommandStatus.Failed;
                return false;
            }
            else
            {
                message.Status =  CommandStatus.Completed;
                return true;
            }
            
        }

        return false;
    }

    protected async Task<Result> RestoreFromHistory()
    {
        var r = new Result();
        try
        {
            // Every stored message with a command name is rebound to the current Commands;
            // SetCommandType clears the binding for names no longer registered.
            _messageStore.GetAll(x => x.CommandTypeName != null)
                .Where(x => x.CommandTypeName != null)
                .ToList()
                .ForEach(x => x.SetCommandType(Commands));
            await RestoreLatestSettings();
        }
        catch(Exception e)
        {
            // Any exception from rebinding or restoring is recorded in the result instead of
            // propagating, so startup can continue.
            r.AddException("Error restoring from history", e);
        }
        return r;
    }
}
