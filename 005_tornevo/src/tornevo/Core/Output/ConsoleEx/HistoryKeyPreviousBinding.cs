/*
 * Key command bound to Up and Ctrl+PageUp that submits GotoPrevious, so the editor moves to the
 * previous history entry.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class HistoryKeyPreviousBinding : LineEditorContextCommand
    {
        public HistoryKeyPreviousBinding(LineEditorContextAdv context) : base(context)
        {
           
        }

        public override void Execute(LineEditorContext context)
        {
            context.Submit(SubmitAction.GotoPrevious);
        }
    }
}
