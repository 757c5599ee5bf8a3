/*
 * Produces Spectre.Console layouts. GetLayout wraps its result in Result, and both of its
 * arguments are optional with null defaults.
 */
namespace tornevo.Core.Model.Executor.Monitor.Layouts;
using API;
using Spectre.Console;

public interface IPanelLayout
{
    Result<Layout> GetLayout(string layoutName = null, Layout parent = null);
    void InitializeLayout();
}
