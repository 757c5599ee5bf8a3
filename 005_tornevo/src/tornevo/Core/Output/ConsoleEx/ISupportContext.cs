namespace tornevo.Core.Output.ConsoleEx;

/// <summary>
/// A prompt or completion that shares the line editor's context (mode, last keys, history).
/// </summary>
public interface ISupportContext
{
    LineEditorContextAdv ContextAdv { get; set; }
}
