/*
 * Base for key commands that receive the editor's shared LineEditorContextAdv through their
 * constructor.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx
{
    abstract class LineEditorContextCommand : LineEditorCommand
    {
        protected readonly LineEditorContextAdv Context;

        public LineEditorContextCommand(LineEditorContextAdv context)
        {
            this.Context = context;
        }
    }
}
