/*
 * Holds an empty setup class and the Ctrl+L command, which copies the text of the last assistant
 * message in the console history to the clipboard.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    public class LineEditorCommands
    {
        public void SetupCommon()
        {
        }
    }


    sealed class CopyLastAssistantMessageCommand : LineEditorCommand
    {
        public override void Execute(LineEditorContext context)
        {
            var ms = Configuration.ConsoleOut.History.LastOrDefault(x => x.Author.UserRole.Role == Tlk.API.AI.RoleType.Assistant)?.TextContent;
            if (ms != null)
            {
                TextCopy.ClipboardService.SetText(ms);
            }
        }
    }
}
