/*
 * Enter command used with confirm_stop: the input is accepted only if the user confirms, and
 * declining does nothing.
 */
using RadLine;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx
{
    sealed class TestKeyBinding : LineEditorCommand
    {
        public override void Execute(LineEditorContext context)
        {
            if (AnsiConsole.Confirm("Are you sure?", false))
            {
                context.Submit(SubmitAction.Accept);
            }
        }
    }
}
