/*
 * Builds and runs a RadLine editor for multi-line input. MultilePrompt reuses a given editor or
 * builds a new one, awaits a single ReadLine, and returns the text together with the editor so the
 * caller can pass it back next time. SetupLineEditor fills the unset config parts with defaults
 * and hands the editor's shared LineEditorContextAdv to a completion or prompt that supports it.
 * It then registers the key bindings and loads the history. Any exception during setup is logged,
 * and whatever editor exists at that point is returned.
 */
using tornevo.Core.ORM.Model;
using RadLine;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx
{
    public class InputMultipleLines
    {
        public static async Task<(string, LineEditor)> MultilePrompt(LineEditor? lineEditor, LineEditorConfig? config = null, List<string>? userhistory = null, bool confirm_stop = false, string? bodytext = null, List<FilesInfo>? files = null)
        {
            // The setup arguments only matter when no editor is passed in; an existing editor
            // keeps its own configuration and history.
            lineEditor ??= SetupLineEditor(confirm_stop, bodytext, userhistory?.ToArray(), config, files);
            var result = await lineEditor.ReadLine(CancellationToken.None);
            return (result, lineEditor);
        }

        private static LineEditor SetupLineEditor(bool confirm_stop, string? text = null, string[]? history = null, LineEditorConfig? config = null, List<FilesInfo>? files = null)
        {
            LineEditorAdv lineEditor = null;
            try
            {

                // An unsupported terminal only produces a warning, and setup continues regardless.
                if (!LineEditor.IsSupported(AnsiConsole.Console))
                {
                    AnsiConsole.MarkupLine("The terminal does not support ANSI codes, or it isn't a terminal.");
                }

                // Each config value overrides its default; the defaults below are used only where
                // the config leaves a value null.
                lineEditor = new LineEditorAdv()
                {
                    MultiLine = config.MultiLine ?? true,
                    Text = config.Text ?? text,
                    Prompt = config.Prompt ?? new LineNumberPrompt(new Style(Color.Grey, Color.Black)),
                    Completion = config.Completion ?? new TestCompletion(),
                    Highlighter = config.Highlighter ?? new JavaScriptHighlighter(),
                };

                #region set up related state

                // Completion and prompt objects implementing ISupportContext share the editor's
                // context, which is how FunctionalPrompt and HistoryCompletion see the mode, last
                // key and history.
                if (lineEditor.Completion is ISupportContext completionContext)
                {
                    completionContext.ContextAdv = lineEditor.Context;
                }

                if (lineEditor.Prompt is ISupportContext promptContext)
                {
                    promptContext.ContextAdv = lineEditor.Context;
                }
                #endregion

               
                // Bindings marked needContext receive the shared context through their
                // constructor; the others are created without arguments or from a factory.
                var keyBindings = new List<KeyBindingInfo>
                {
                    new KeyBindingInfo(ConsoleKey.Escape, (ConsoleModifiers)0, typeof(CloseModeCommand), "Exit the commands mode", needContext: true),
                    new KeyBindingInfo(ConsoleKey.R, ConsoleModifiers.Control, typeof(ReverseIncrementalSearchCommand), "Use Reverse incremental search", needContext: true),
                    new KeyBindingInfo(ConsoleKey.UpArrow, (ConsoleModifiers)0, typeof(HistoryKeyPreviousBinding), "Go to the previous command in the history", needContext: true),
                    new KeyBindingInfo(ConsoleKey.PageUp, ConsoleModifiers.Control, typeof(HistoryKeyPreviousBinding), "Go to the previous command in the history", needContext: true),
                    new KeyBindingInfo(ConsoleKey.DownArrow, (ConsoleModifiers)0, typeof(HistoryKeyNextBinding), "Go to the next command in the history", needContext: true),
                    new KeyBindingInfo(ConsoleKey.PageDown, ConsoleModifiers.Control, typeof(HistoryKeyNextBinding), "Go to the next command in the history", needContext: true),
                    
                    new KeyBindingInfo(ConsoleKey.N, ConsoleModifiers.Control, typeof(NewLineBinding), "Insert a new line"),
                    new KeyBindingInfo(ConsoleKey.Enter, ConsoleModifiers.Shift, typeof(NewLineBinding), "Insert a new line"),
                    new KeyBindingInfo(ConsoleKey.H, ConsoleModifiers.Control, typeof(PrintHistoryBinding), "Print the command history"),
                    new KeyBindingInfo(ConsoleKey.L, ConsoleModifiers.Control, typeof(CopyLastAssistantMessageCommand), "Copy the last message from the Assistant to the clipboard"),
                };

                // Adding the binding to the list puts it in the help output; its factory returns
                // the same InvokeFileBrowser on every press.
                if (config.EnableFileBrowser)
                {
                    var invokeFileBrowserCommand = new InvokeFileBrowser(files);
                    keyBindings.Add(new KeyBindingInfo(ConsoleKey.O, ConsoleModifiers.Control,
                        () => invokeFileBrowserCommand
                        , "Open the file browser"));
                }
                    

                // With confirm_stop set, plain Enter asks for confirmation before the input is
                // accepted.
                if (confirm_stop)
                {
                    keyBindings.Add(new KeyBindingInfo(ConsoleKey.Enter, (ConsoleModifiers)0, typeof(TestKeyBinding), "Confirm stop"));
                }

                var contextBindings = keyBindings.Where(x => x.NeedContext).ToList();

                // Each command is built once here, and the registered factory returns that same
                // instance on every press. Context bindings are built first, then bindings with a
                // factory, and the rest through a parameterless constructor via reflection.
                foreach (var k in keyBindings)
                {

                    LineEditorCommand? command = null;
                    if(k.NeedContext)
                        command = lineEditor.CreateCommandWithContext(k);
                    else if (k.CommandFactory != null)
                        command = k.CommandFactory();
                    else
                        command = (LineEditorCommand)Activator.CreateInstance(k.CommandType);

                    lineEditor.KeyBindings.Add(k.Key, k.Modifiers, () => command);
                }

                // The help command keeps this list by reference, so entries appended afterwards,
                // such as Ctrl+F, also appear in its output.
                lineEditor.KeyBindings.Add(KeysUtils.GetConsoleKey(CustomKey.OemQuestion)!.Value, ConsoleModifiers.Control, () => new PrintKeyBindingsCommand(keyBindings));

                keyBindings.Add(new KeyBindingInfo(ConsoleKey.F, ConsoleModifiers.Control, typeof(PrintFilesCommand), "Print the files"));
                if (config.EnableFileBrowser)
                {
                    var invokeFileBrowserCommand = new InvokeFileBrowser(files);
                    lineEditor.KeyBindings.Add(ConsoleKey.O, ConsoleModifiers.Control, () => invokeFileBrowserCommand);
                }
                
                //configure history
                #region Setup history
                if (history != null && config.UseHistory)
                {
                    // The array is added in reverse, so its first item is added to the editor
                    // history last.
                    foreach (var item in history.Reverse())
                    {
                        lineEditor.History.Add(item);
                    }
                }
                #endregion
            }
            catch (Exception exc)
            {
                // Setup failures are logged, not rethrown; the editor built so far, or null if
                // construction never ran, is returned.
                Log.Exc(exc);
            }

            return lineEditor;
        }
    }
}
