/*
 * Describes one key binding: its key, modifiers and help text, and how to build its command. The
 * command is built either from a type, optionally given the editor context, or from a factory. The
 * factory constructor leaves NeedContext false and CommandType null.
 */
using RadLine;

namespace tornevo.Core.Output.ConsoleEx;

public class KeyBindingInfo
{
    public ConsoleKey Key { get; set; }

    public CustomKey? CustomKey => KeysUtils.GetCustomKey(this.Key);
    
    public ConsoleModifiers Modifiers { get; set; }
    
    public Type CommandType { get; set; }

    public bool NeedContext { get; set; }

    public Func<LineEditorCommand> CommandFactory { get; set; }

    public string Description { get; set; }

    public KeyBindingInfo(ConsoleKey key, ConsoleModifiers modifiers, Type commandType, string description, bool? needContext = false)
    {
        Key = key;
        Modifiers = modifiers;
        CommandType = commandType;
        Description = description;
        // A null needContext counts as false.
        NeedContext = needContext.GetValueOrDefault();
    }

    public KeyBindingInfo(ConsoleKey key, ConsoleModifiers modifiers, Func<LineEditorCommand> commandFactory, string description)
    {
        Key = key;
        Modifiers = modifiers;
        CommandFactory = commandFactory;
        Description = description;
    }
}
