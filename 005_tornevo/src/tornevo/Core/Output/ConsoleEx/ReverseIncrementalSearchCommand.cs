/*
 * Ctrl+R command that switches the shared editor context into Search mode unless it is already in
 * that mode.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

class ReverseIncrementalSearchCommand : LineEditorContextCommand
{
    public ReverseIncrementalSearchCommand(LineEditorContextAdv states) : base(states)
    {
    }

    public override void Execute(LineEditorContext context)
    {
        if (this.Context.Mode != LineEditorModeEnum.Search)
            this.Context.ChangeMode(LineEditorModeEnum.Search);
    }
}
