/*
 * Key command bound to Down and Ctrl+PageDown that submits GotoNext, so the editor moves to the
 * next history entry.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    class HistoryKeyNextBinding : LineEditorContextCommand
    {
        public HistoryKeyNextBinding(LineEditorContextAdv states) : base(states)
        { }

        public override void Execute(LineEditorContext context)
        {
            if (this.Context.History.CurrentAdv?.Next == null)
            {
            }

            context.Submit(SubmitAction.GotoNext);
        }
    }
}
