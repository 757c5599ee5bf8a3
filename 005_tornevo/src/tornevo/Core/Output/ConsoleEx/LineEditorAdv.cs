/*
 * RadLine editor subclass that owns a LineEditorContextAdv. At construction it wires the base
 * history and input buffer into that context, so commands, prompts and completions can reach them.
 * CreateCommandWithContext builds a command by passing that context to the command type's
 * constructor.
 */
using RadLine;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

public class LineEditorAdv : LineEditor
{
    public LineEditorAdv() : base()
    {
        this.Context = new LineEditorContextAdv();
        this.Context.History = base.History as LineEditorHistory;

        this.Context.InputAdv = this.InputAdv;
    }

    public InputBuffer InputAdv => _input;

    public LineEditorContextAdv Context { get; set; }

    internal List<LineEditorCommand> SetupKeyBindingWithContext(List<KeyBindingInfo> keyBindingInfos)
    {
        return keyBindingInfos.Select(k =>
        {
            return CreateCommandWithContext(k);
        }).ToList();
    }

    public LineEditorCommand CreateCommandWithContext(KeyBindingInfo k)
    {
        LineEditorCommand command = default;
        if(k.NeedContext)
            command = (LineEditorCommand)Activator.CreateInstance(k.CommandType, this.Context);
        return command;
    }
}
