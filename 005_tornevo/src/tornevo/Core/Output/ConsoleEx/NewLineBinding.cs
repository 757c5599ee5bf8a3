/*
 * Command for Ctrl+N and Shift+Enter that submits the editor's default action.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

sealed class NewLineBinding : LineEditorCommand
{
    public override void Execute(LineEditorContext context)
    {
        context.Submit(SubmitAction.Default);
    }
}
