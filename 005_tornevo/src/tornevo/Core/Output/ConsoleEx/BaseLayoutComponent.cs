using System;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Rendering;
using tornevo.Core.API;
using tornevo.Core.Model.Executor.Monitor;

namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// One part of a live console view: it builds a panel and, while the view runs, puts it into the
/// view's layout of the same name (Name) on every tick. While the view is paused the panel is not
/// built again (unless AlwaysForceUpdate), but the display is still refreshed, so changes made in
/// place (a moved page or line) show.
/// </summary>
public abstract class BaseLayoutComponent
{
    protected readonly CancellationTokenSource _cancellationSource;

    protected BaseLayoutComponent(CancellationTokenSource cancellationSource)
    {
        _cancellationSource = cancellationSource ?? new CancellationTokenSource();
    }

    /// <summary>
    /// The name of the layout the panel is drawn into.
    /// </summary>
    public abstract string Name { get; }

    public virtual string Description => Name;

    /// <summary>
    /// Redraw on every tick even while the view is paused.
    /// </summary>
    protected bool AlwaysForceUpdate { get; set; }

    protected ConsoleViewBase View { get; private set; }

    protected bool IsPaused => View?.IsPaused() ?? false;

    protected abstract Result<(Panel panel, bool hasData)> CreatePanel(string? title = null, int? pageSize = null);

    /// <summary>
    /// The panel as it is now, for a layout that is not redrawn by StartDisplayAsync.
    /// </summary>
    public IRenderable GetPanel(string? title = null)
    {
        var res = CreatePanel(title);
        return res.HasErrors || res.Object.panel == null
            ? new Panel(new Text(res.ErrorsToString ?? "")).Header(title ?? Description)
            : res.Object.panel;
    }

    /// <summary>
    /// Redraws the panel every refreshIntervalSeconds until the view's token is cancelled.
    /// </summary>
    public virtual async Task<Result> StartDisplayAsync(LiveDisplayContext ctx, ConsoleViewBase view, bool expand,
        string? header = null, decimal refreshIntervalSeconds = 1)
    {
        var result = new Result();
        View = view;
        var delay = TimeSpan.FromSeconds((double)Math.Max(0.1m, refreshIntervalSeconds));
        var first = true;
        try
        {
            while (!_cancellationSource.IsCancellationRequested)
            {
                if (first || AlwaysForceUpdate || !IsPaused)
                {
                    var res_panel = CreatePanel(header ?? Description);
                    var panel = res_panel.HasErrors || res_panel.Object.panel == null
                        ? new Panel(new Text(res_panel.ErrorsToString ?? ""))
                        : res_panel.Object.panel;
                    if (first || res_panel.HasErrors || res_panel.Object.hasData)
                    {
                        panel.Header ??= new PanelHeader(header ?? Description);
                        panel.Expand = expand;
                        (view.RootLayout ?? view.LiveLayout)[Name].Update(panel);
                    }
                    first = false;
                }
                ctx.Refresh();
                await Task.Delay(delay, _cancellationSource.Token);
            }
        }
        catch (OperationCanceledException) { }
        catch (Exception ex)
        {
            result.AddException("Error displaying " + Name, ex, MessageVisibility.Internal);
        }
        return result;
    }
}
