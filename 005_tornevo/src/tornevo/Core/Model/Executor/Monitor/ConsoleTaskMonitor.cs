/*
 * Runs a full-screen Spectre.Console dashboard for an attached TaskManager. The constructor builds
 * a fixed tree of named layout slots: the live area holds status, summary, transitions, task
 * details and logs, and a four-row prompt strip sits below it. Start sizes both areas from the
 * console height and creates one component per slot through LayoutComponentFactory, all bound to
 * the current CancellationTokenSource. It then runs their refresh loops together with the input
 * handler inside a single live display. Stop cancels that token source, which is how the loops are
 * meant to end. Start must be called after a TaskManager is attached and is not re-entrant.
 */
using Spectre.Console;

using tornevo.Core.Output.ConsoleEx;
using tornevo.Core.Model.Executor.Monitor.Layouts;

namespace tornevo.Core.Model.Executor.Monitor;
using Task = System.Threading.Tasks.Task;

public class ConsoleTaskMonitor : TaskMonitorBase, IPanelLayout
{
    private Layout _promptLayout = null!; // prompt bar itself
    /// <summary>
    /// Chains to the parameterless constructor first, so the layout and factory exist before Attach
    /// runs; a null forwardLogs is treated as false, and a null manager leaves the monitor
    /// unattached.
    /// </summary>
    public ConsoleTaskMonitor(TaskManager taskManager, bool? forwardLogs = false) : this() { if (taskManager != null) Attach(taskManager, forwardLogs.GetValueOrDefault()); }
    #region prompt
    private bool _isPromptVisible = true;
    #endregion/* prompt */

    public ConsoleTaskMonitor()
    {
        _cancellationSource = new CancellationTokenSource();
        // TaskManager is still unset when this runs; Attach and Start each replace this factory
        // with one built for the attached manager.
        _factory = new LayoutComponentFactory(_cancellationSource, parameter_list : [TaskManager]);

        InitializeLayout();
    }

    public override void InitializeLayout()
    {
        // The prompt row is kept apart from LiveLayout so Start can size the two separately; every
        // slot takes its name from its component's GetLayout, which is the name GetLayout below
        // searches for.
        _promptLayout = InputLayout.GetLayout();
        // initialize layout data
        LiveLayout = new Layout("Root")
            .SplitRows(
                new Layout("Content")
                    .SplitColumns(
                        new Layout("Left")
                            .SplitRows(
                                StatusLayout.GetLayout(),
                                SummaryLayout.GetLayout()
                            ),
                        new Layout("Right")
                            .SplitRows(
                                TransitionsLayout.GetLayout()
                            )
                    ),
                TaskDetailsLayout.GetLayout(),
                new Layout("Bottom")
                    .SplitColumns(
                        LogsLayout.GetLayout()
                    )
            );

        RootLayout = new Layout("RootLayout")
            .SplitRows(LiveLayout, _promptLayout);
    }

    /// <summary>
    /// Searches below RootLayout when no parent is given, or else below the given parent. Any
    /// lookup exception is stored on the result with internal visibility and logged, and the result
    /// then has no Object.
    /// </summary>
    public Result<Layout> GetLayout(string? layoutName = null, Layout? parent = null)
    {
        Result<Layout> result = new();
        try
        {
            if (parent == null) parent = RootLayout.GetLayout(layoutName);
            else parent = parent.GetLayout(layoutName);

            result.Object = parent;
        }
        catch (Exception ex)
        {
            result.AddException("Error getting layout", ex, API.MessageVisibility.Internal);
            TaskManager.LogException(null, ex, "Error getting layout", LogSourceEnum.TaskMonitor);
        }
        return result;
    }

    /// <summary>
    /// Order matters: the manager check and the re-entry guard come before any state changes, and
    /// the console is hooked to the log engine before IsMonitoring is set.
    /// </summary>
    public override async Task Start()
    {
        EnsureTaskManager();
        bool expand = true;

        if (IsMonitoring)
            throw new InvalidOperationException("Monitor is already running");

        AttachConsole(TaskManager.TaskLogsEngine);

        IsMonitoring = true;
        StartedAt = Configuration.Now;
        _cancellationSource = new CancellationTokenSource();
        // The parts are made with this run's token source, so Stop ends their display loops too.
        _factory = new LayoutComponentFactory(_cancellationSource, TaskManager);
        _isPaused = false;

        try
        {
            AnsiConsole.Clear();
            var _out = AnsiConsole.Profile.Out;
            // The prompt strip always gets 4 rows and the live area the rest, so a 40-row window
            // gives the live area 36 rows.
            int console_height = Console.WindowHeight;

            int prompt_height = 4;   // fixed
            int live_height = console_height - prompt_height; // remaining space
                                                               // Allocate layout space
            LiveLayout.Size(live_height);      // Live area
            _promptLayout.Size(prompt_height); // Prompt after Live

            // The input component renders its panel once here; it is not in the list below, so it
            // gets no refresh loop.
            var comp = _factory.Create<InputLayout>();
            _promptLayout.Update(comp.GetPanel());
                                                               // Initial render
            AnsiConsole.Write(RootLayout);
            // Start live display
            var live = AnsiConsole.Live(RootLayout);

            await live.StartAsync(async ctx =>
            {
                // Each component refreshes every 0.5 seconds with expand set; the input handler is
                // started first so it runs alongside them.
                var components = new List<BaseLayoutComponent>
                    {
                        _factory.Create<StatusLayout>(),
                        _factory.Create<TransitionsLayout>(),
                        _factory.Create<TaskDetailsLayout>(),
                        _factory.Create<LogsLayout>(),
                        _factory.Create<SummaryLayout>()
                    };
                _isPromptVisible = true;
                List<Task> displayTasks = new();
                displayTasks.Add(HandleUserInputAsync());
                foreach (var component in components)
                {
                    Task<Result> res_start = component.StartDisplayAsync(ctx, this, expand, null, 0.5m);
                    displayTasks.Add(res_start);
                }
                // Wait for all displays to complete
                bool lockAcquired = false;
                try
                {
                    // The display tasks are awaited only if the LiveLayout monitor is entered
                    // within 5 seconds; otherwise a red line is printed and the callback returns
                    // without waiting for them, which ends the live display.
                    if (System.Threading.Monitor.TryEnter(LiveLayout, TimeSpan.FromSeconds(5)))
                    {
                        lockAcquired = true;
                        await Task.WhenAll(displayTasks);
                    }
                    else
                    {
                        AnsiConsole.MarkupLine("[red]Failed to acquire lock on layout.[/]");
                    }
                }
                catch (OperationCanceledException) { }
                catch (Exception ex)
                {
                    OnMonitoringError(ex);
                }
                finally
                {
                    if (lockAcquired)
                    {
                        // Releases the entry taken by TryEnter; the lock statement's own entry is
                        // released when its body ends.
                        lock (LiveLayout)
                            System.Threading.Monitor.Exit(LiveLayout);
                    }
                }
            });
        }
        finally
        {
            // Runs however the live display ends, including after cancellation or an error, so
            // IsMonitoring is cleared and listeners are told.
            IsMonitoring = false;
            StoppedAt = DateTime.Now;
            OnMonitoringStateChanged(false);
        }
    }

    /// <summary>
    /// A no-op when not monitoring. Cancelling ends every component loop created with this run's
    /// token, and a fresh source is set so later Attach or Start calls do not receive one that is
    /// already cancelled. base.Stop then clears IsMonitoring and restores log routing.
    /// </summary>
    public override void Stop()
    {
        if (!IsMonitoring) return;
        DetachConsole();

        _cancellationSource?.Cancel();
        _cancellationSource = new CancellationTokenSource();
        StoppedAt = DateTime.Now;
        base.Stop();
    }

    public override void Pause()
    {
        _isPaused = true;
        base.Pause();
    }

    public override void Resume()
    {
        _isPaused = false;
        base.Resume();
    }
}
