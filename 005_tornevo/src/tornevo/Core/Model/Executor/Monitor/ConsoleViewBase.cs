/*
 * Supplies the shared machinery for a console monitoring view: pause and resume state with a
 * change event, a list of key-bound commands, a key-polling input loop, help and command-result
 * rendering, and attaching a log store to the configured console. Subclasses provide the layout
 * through InitializeLayout and can override Start, Detach and the virtual properties.
 * HandleUserInputAsync loops until _cancellationSource is cancelled. Stop detaches the console log
 * store, cancels that source and swaps in a new one. Dispose runs Stop and then Detach only once.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Output;
using tornevo.Core.Output.ConsoleEx;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommandType = tornevo.Core.Output.ConsoleEx.CommandType;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Model.Executor.Monitor;

public abstract class ConsoleViewBase : IDisposable
{
    /// <summary>
    /// Already used commands, for easier autocompletion.
    /// </summary>
    public List<string> InitialHistory { get; private set; } = [];   
    
    /// <summary>
    /// Only Stop assigns a new source in this class, so the source must already be set before
    /// HandleUserInputAsync reads its token.
    /// </summary>
    protected CancellationTokenSource _cancellationSource;
    /// <summary>
    /// Created lazily at the start of HandleUserInputAsync. RegisterFocusablePanel uses it
    /// directly, so it must exist before panels are registered.
    /// </summary>
    protected FocusManager _focusManager;
    protected bool _isPaused = false;
    protected List<FocusablePanel> _focusablePanels = new();
    protected bool IsDisposed { get; set; }

    public event EventHandler<MonitorStateEventArgs> MonitoringStateChanged;
    public event EventHandler<Exception> MonitoringError;

    public virtual DateTime? StartedAt { get; protected set; }
    public virtual DateTime? StoppedAt { get; protected set; }

    public Layout RootLayout { get; protected set; }
    public Layout LiveLayout { get; protected set; }

    protected LayoutComponentFactory _factory;

    /// <summary>
    /// This overload assigns the flag and returns the new value. Unlike Pause and Resume, it raises
    /// no MonitoringStateChanged event.
    /// </summary>
    public bool IsPaused(bool value) => _isPaused = value;
    public bool IsPaused() => _isPaused;

    public List<CommandType> Commands { get; set; }

    public virtual ConsoleContextBase Context { get; set; }

    public virtual bool IsMonitoring { get; protected set; }


    public virtual void Resume()
    {
        // The paused flag is cleared unconditionally. IsMonitoring changes and the event fires
        // only on an actual transition, so repeated Resume calls raise at most one event.
        _isPaused = false;
        // Resume only if not already monitoring
        if (IsMonitoring) return;
        IsMonitoring = true;
        OnMonitoringStateChanged(true);
    }

    public virtual void Pause()
    {
        // Mirrors Resume: the flag is always set, but the event fires only when monitoring was on.
        _isPaused = true;
        // Pause only if monitoring
        if (!IsMonitoring) return;
        IsMonitoring = false;
        OnMonitoringStateChanged(false);
    }

    public void RegisterFocusablePanel(FocusablePanel panel)
    {
        // Null panels are ignored. A panel registered twice is added to _focusablePanels twice.
        if (panel != null)
        {
            _focusablePanels.Add(panel);
            _focusManager.RegisterElement(panel);
        }
    }

    protected virtual void OnMonitoringStateChanged(bool isMonitoring)
    {
        MonitoringStateChanged?.Invoke(this, new MonitorStateEventArgs(isMonitoring));
    }

    protected virtual void OnMonitoringError(Exception error)
    {
        MonitoringError?.Invoke(this, error);
    }

    protected virtual void SetupCommands(List<CommandType> otherCommands)
    {
        // The extra commands are added first. SetupCommands then fills in the defaults only when
        // Commands is still null.
        Commands.AddRange(otherCommands);
        SetupCommands();
    }

    public virtual void SetupCommands()
    {
        // ??= leaves an existing list alone, so calling this again neither duplicates nor restores
        // the four defaults. These are bound to the unmodified keys Tab, D, R and P.
        Commands ??=
            [
                new CommandType<ConsoleClientBase<ConsoleContextBase>, ConsoleContextBase>(
                    "Change focus",
                    "Focus",
                    ":focus",
                    async (args, client) =>
                    {
                        Focus();
                        return await Result.AsSuccessAsync();
                    },
                    null,
                    CommandTypeCategory.Specific,
                    false,
                    new ConsoleKeyInfo('T', ConsoleKey.Tab, shift: false, alt: false, control: false)),
                new CommandType<ConsoleClientBase<ConsoleContextBase>, ConsoleContextBase>(
                    "Detach Monitor",
                    "Detach",
                    ":detach",
                    async (args, client) =>
                    {
                        Detach();
                        return await Result.AsSuccessAsync();
                    },
                    null,
                    CommandTypeCategory.Specific,
                    false,
                    new ConsoleKeyInfo('D', ConsoleKey.D, shift: false, alt: false, control: false)),
                new CommandType<ConsoleClientBase<ConsoleContextBase>, ConsoleContextBase>(
                    "Redraw Console",
                    "Redraw",
                    ":redraw",
                    async (args, client) =>
                    {
                        Redraw();
                        return await Result.AsSuccessAsync();
                    },
                    null,
                    CommandTypeCategory.Specific,
                    false,
                    new ConsoleKeyInfo('R', ConsoleKey.R, shift: false, alt: false, control: false)),
                new CommandType<ConsoleClientBase<ConsoleContextBase>, ConsoleContextBase>(
                    "Pause Monitor",
                    "Pause",
                    ":pause",
                    async (args, client) =>
                    {
                        // The toggle reads _isPaused rather than IsMonitoring, so the next press
                        // follows whichever of Pause or Resume ran last.
                        if (_isPaused) Resume(); else Pause();
                        return await Result.AsSuccessAsync();
                    },
                    null,
                    CommandTypeCategory.Specific,
                    false,
                    new ConsoleKeyInfo('P', ConsoleKey.P, shift: false, alt: false, control: false))
            ];
    }

    public virtual void DisplayHelp()
    {
        var table = new Table()
            .Border(TableBorder.Minimal)
            .Title("[blue]Console Help[/]")
            .Collapse()
            .AddColumns("[green]Command[/]", "[green]Usage[/]", "[green]Description[/]");

        // Markup.Escape keeps brackets in command text from being parsed as Spectre markup.
        foreach (var command in Commands)
        {
            table.AddRow(
                $"[green]{Markup.Escape(command.PromptText)}[/]",
                $"{Markup.Escape(command.UsageArgumentsOnly)}",
                $"{Markup.Escape(command.Description)}");
        }

        AnsiConsole.Write(table);
    }

    protected async Task<Result> HandleSpecialCommandsInner(string args, CommandType commandType)
    {
        var r = new Result();
        // The command parses args against this view, and its result is merged into r. A user
        // cancellation returns at once without printing anything.
        var res_command = await commandType?.HandleArguments(args, this)!;
        r.Check(res_command);
        r.UserCancelled = res_command.UserCancelled;
        if (r.UserCancelled) return r;
        var currentValue = commandType.GetCurrentValue(this);
        var commandDetails = new List<string>();
        // On errors, the first error message is printed in the error colour and the command's
        // usage is queued for the panel below.
        if (r.HasErrors)
        {
            AnsiConsole.MarkupLine(Markup.Escape(res_command.GetFirstError.Message).AnsiColor(DialogType.Error));
            commandDetails.Add(Markup.Escape(commandType.DescribeUsage(false)));
        }
        var after = commandType.GetCurrentValue(this);
        if (after != null && currentValue != after) commandDetails.Add(Markup.Escape(after).AnsiColor(DialogType.Success));
        if (commandDetails.Any())
        {
            // If there are errors show error message; if not show old and, if it changed, new value
            commandDetails.Insert(0, commandType.DescribeBasic());
            var panel = new Panel(commandDetails.ToTextLines(true));
            AnsiConsole.Write(panel);
        }
        return r;
    }

    public virtual void ClearHistory(bool clearLocalStore)
    {
        InitialHistory.Clear();
    }

    void Focus()
    {
        if (_focusManager != null)
        {
            _focusManager.MoveFocus();
        }
    }

    void Redraw()
    {
        // Rebuilds the whole layout through the subclass's InitializeLayout.
        InitializeLayout();
    }

    public virtual void Stop()
    {
        // Clears the console's log store first, then cancels the current source and replaces it
        // with a new, uncancelled one.
        DetachConsole();
        _cancellationSource?.Cancel();
        _cancellationSource = new();
        // Uses Configuration.Now, the same clock as GetClock.
        StoppedAt = Configuration.Now;
    }


    public void AttachConsole(ILogStorageEngine logsengine)
    { // There is a fixed current console only, taken from configuration
        Configuration.ConsoleOut.LogStoreEngine = logsengine;
    }

    public void DetachConsole()
    {// There is a fixed current console only, taken from configuration
        Configuration.ConsoleOut.LogStoreEngine = null;
    }

    public virtual void Detach()
    {
    }

    public abstract void InitializeLayout();

    protected string GetClock() => Configuration.Now.ToDefaultString();

    protected Panel UsePanelResult(Result<Panel> res_panel, string panelName, bool expand)
    {
        var panel = res_panel.Object!;
        // Object is read before the error check. On errors the panel is replaced by one showing
        // the error text in red, and the header and expand flag are applied in either case.
        if (res_panel.HasErrors)
        {
            panel = new Panel(ConsoleUI.Utils.ColorUtils.Red(res_panel.ErrorsToString));
        }
        panel.Header = new PanelHeader(panelName).SetAlignment(Justify.Center);
        panel.Expand = expand;
        return panel;
    }

    protected Result<Panel> CreateCommandsPanel()
    {
        var panel = new Result<Panel>().ExecuteMerge(() =>
        {
            // The listed keys are fixed text and independent of the Commands list, so changing a
            // key binding does not change this panel.
            var table = new Table()
                    .Border(TableBorder.None)
                    .AddColumn("Command").AddColumn("Description")
                    .AddRow("[blue]D[/]", "Detach Monitor")
                    .AddRow("[blue]K[/]", "Kill Running Task")
                    .AddRow("[blue]S[/]", "Start Task")
                    .AddRow("[blue]X[/]", "Disable Task")
                    .AddRow("[blue]P[/]", "Pause/Resume")
                    .AddRow("[blue]Q[/]", "Quit Monitor");

            return new Result<Panel>(new Panel(table).Header("[blue]Available Commands[/]").HeaderAlignment(Justify.Center).BorderStyle(new Style(Color.Blue)).Padding(1, 1).Collapse());
        });
        return panel;
    }

    protected virtual async System.Threading.Tasks.Task HandleUserInputAsync()
    {
        // The focus manager and the command list are created only if absent, so a subclass can
        // supply its own beforehand.
        _focusManager ??= new FocusManager();
        if (Commands is null) SetupCommands();
        while (!_cancellationSource.Token.IsCancellationRequested)
        {
            // An exception from one key press is logged through the console's log store, and the
            // loop then continues.
            try
            {
                // Polling KeyAvailable with a 100 ms delay keeps the loop from blocking inside
                // ReadKey, so the cancellation check runs at least every 100 ms while no key is
                // pressed.
                if (!Console.KeyAvailable)
                {
                    await System.Threading.Tasks.Task.Delay(100);
                    continue;
                }

                // Passing true keeps the pressed key from being echoed to the console.
                var key = Console.ReadKey(true);

                // Handle focus management first
                if (key.Key == ConsoleKey.Tab ||
                    _focusManager.GetCurrentFocus()?.HasNestedFocusables == true)
                {
                    if (_focusManager.HandleInput(key)) continue;
                }

                // Handle other commands
                var command = Commands.FirstOrDefault(x =>
                    x.KeyBinding.HasValue && KeysUtils.AreConsoleKeyInfosEqual(x.KeyBinding.Value, key));

                if (command != null)
                {
                    var res_command = await HandleSpecialCommandsInner(null, command);
                }
            }
            catch (Exception e) { Configuration.ConsoleOut.LogStoreEngine.AddLog(new ResultItem(Log.Exc2String(e), MessageVisibility.User, null, null, null, ResultItemKindEnum.Error)); }
        }
    }

    public virtual System.Threading.Tasks.Task Start()
    {
        // The base Start clears the log store and completes immediately, so awaiting it does not
        // wait for any input loop.
        Configuration.ConsoleOut.LogStoreEngine = null;
        return System.Threading.Tasks.Task.CompletedTask;
    }

    public virtual void Dispose()
    {
        // The IsDisposed guard turns repeated Dispose calls into no-ops. Stop runs before Detach.
        if (!IsDisposed)
        {
            Stop();
            Detach();
            IsDisposed = true;
            GC.SuppressFinalize(this);
        }
    }
}

public class MonitorStateEventArgs : EventArgs
{
    public bool IsMonitoring { get; }
    public DateTime Timestamp { get; }

    public MonitorStateEventArgs(bool isMonitoring)
    {
        IsMonitoring = isMonitoring;
        // Taken from DateTime.Now, not from Configuration.Now as StoppedAt is.
        Timestamp = DateTime.Now;
    }
}
