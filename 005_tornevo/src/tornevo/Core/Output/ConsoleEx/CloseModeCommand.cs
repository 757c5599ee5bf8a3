/*
 * Key command that returns the shared editor context to Default mode and does nothing when the
 * context is already in Default.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

class CloseModeCommand : LineEditorContextCommand
{
    public CloseModeCommand(LineEditorContextAdv states) : base(states)
    {
    }

    public override void Execute(LineEditorContext context)
    {
        if (this.Context.Mode != LineEditorModeEnum.Default)
            this.Context.ChangeMode(LineEditorModeEnum.Default);
    }
}
