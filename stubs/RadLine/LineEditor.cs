// Stand-in for RadLine (a line editor for the console; served only for net6.0): the editor. It
// reads keys through Spectre.Console, edits one or more lines, runs the key bindings, completes
// with Tab, browses the history and redraws its lines with their prompts and highlighting. When
// the input is not a terminal it reads plain lines instead.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace RadLine
{
    public class LineEditor
    {
        readonly IAnsiConsole console;
        protected InputBuffer _input;
        List<LineBuffer> lines;
        int current;
        int drawnLines, drawnCursorLine;
        (string word, List<string> completions, int index) completing;

        public LineEditor(IAnsiConsole terminal = null)
        {
            console = terminal ?? AnsiConsole.Console;
            _input = new InputBuffer(console);
        }

        public bool MultiLine { get; set; }
        public string Text { get; set; }
        public ILineEditorPrompt Prompt { get; set; } = new LineNumberPrompt();
        public ITextCompletion Completion { get; set; }
        public IHighlighter Highlighter { get; set; }
        public ILineEditorHistory History { get; set; } = new LineEditorHistory();
        public KeyBindings KeyBindings { get; } = new KeyBindings();

        public static bool IsSupported(IAnsiConsole console) =>
            console.Profile.Capabilities.Ansi && console.Profile.Capabilities.Interactive;

        /// <summary>Reads the text; null when the input ends or the read is cancelled.</summary>
        public async Task<string> ReadLine(CancellationToken cancellationToken)
        {
            if (!IsSupported(console))
                return await Task.Run(() => Console.In.ReadLine(), cancellationToken).ConfigureAwait(false);

            lines = (Text ?? "").Replace("\r\n", "\n").Split('\n').Select(l => new LineBuffer(l)).ToList();
            current = lines.Count - 1;
            drawnLines = 0;
            (History as LineEditorHistory)?.Reset();
            Render();
            while (true)
            {
                ConsoleKeyInfo? read;
                try { read = await _input.ReadKey(cancellationToken).ConfigureAwait(false); }
                catch (OperationCanceledException) { return null; }
                if (read is not ConsoleKeyInfo key) return null;

                var context = new LineEditorContext(lines[current]);
                var command = KeyBindings.Find(key);
                if (command != null) command.Execute(context);
                else Edit(key, context);
                if (key.Key != ConsoleKey.Tab) completing = default;

                switch (context.Action)
                {
                    case SubmitAction.Accept:
                        Render(finished: true);
                        var text = string.Join("\n", lines.Select(l => l.Content));
                        History?.Add(text);
                        return text;
                    case SubmitAction.Default:
                        if (MultiLine) NewLine(); else goto case SubmitAction.Accept;
                        break;
                    case SubmitAction.GotoPrevious:
                        if (current > 0) current--;
                        else if (History is LineEditorHistory h && h.MovePrevious() is string previous) Load(previous);
                        break;
                    case SubmitAction.GotoNext:
                        if (current < lines.Count - 1) current++;
                        else if (History is LineEditorHistory h2 && h2.CurrentAdv != null) Load(h2.MoveNext() ?? "");
                        break;
                }
                Render();
            }
        }

        void Edit(ConsoleKeyInfo key, LineEditorContext context)
        {
            var buffer = lines[current];
            switch (key.Key)
            {
                case ConsoleKey.Enter:
                    context.Submit(key.Modifiers.HasFlag(ConsoleModifiers.Shift) && MultiLine ? SubmitAction.Default : SubmitAction.Accept);
                    break;
                case ConsoleKey.Backspace:
                    if (buffer.Position > 0) buffer.Clear(buffer.Position - 1, 1);
                    else if (current > 0) Join(current - 1);
                    break;
                case ConsoleKey.Delete:
                    if (buffer.Position < buffer.Length) buffer.Clear(buffer.Position, 1);
                    else if (current < lines.Count - 1) Join(current);
                    break;
                case ConsoleKey.LeftArrow: buffer.MoveLeft(); break;
                case ConsoleKey.RightArrow: buffer.MoveRight(); break;
                case ConsoleKey.Home: buffer.MoveHome(); break;
                case ConsoleKey.End: buffer.MoveEnd(); break;
                case ConsoleKey.UpArrow: context.Submit(SubmitAction.GotoPrevious); break;
                case ConsoleKey.DownArrow: context.Submit(SubmitAction.GotoNext); break;
                case ConsoleKey.Tab: Complete(buffer); break;
                default:
                    if (!char.IsControl(key.KeyChar)) buffer.Insert(key.KeyChar);
                    break;
            }
        }

        /// <summary>Tab: the word before the cursor becomes the first completion; Tab again takes the next one.</summary>
        void Complete(LineBuffer buffer)
        {
            if (Completion == null) return;
            var content = buffer.Content;
            int start = content.LastIndexOf(' ', Math.Max(0, buffer.Position - 1)) + 1;
            if (start > buffer.Position) start = buffer.Position;
            string word = content.Substring(start, buffer.Position - start);
            if (completing.completions == null)
            {
                var found = Completion.GetCompletions(content.Substring(0, start), word, content.Substring(buffer.Position))?.Where(c => !string.IsNullOrEmpty(c)).ToList();
                if (found == null || found.Count == 0) return;
                completing = (word, found, 0);
            }
            else completing.index = (completing.index + 1) % completing.completions.Count;
            buffer.Clear(start, buffer.Position - start);
            buffer.Move(start);
            buffer.Insert(completing.completions[completing.index]);
        }

        void NewLine()
        {
            var buffer = lines[current];
            var rest = buffer.Content.Substring(buffer.Position);
            buffer.Clear(buffer.Position, rest.Length);
            var next = new LineBuffer(rest);
            next.MoveHome();
            lines.Insert(++current, next);
        }

        void Join(int index)
        {
            var first = lines[index];
            int at = first.Length;
            first.MoveEnd();
            first.Insert(lines[index + 1].Content);
            first.Move(at);
            lines.RemoveAt(index + 1);
            current = index;
        }

        void Load(string text)
        {
            lines = text.Split('\n').Select(l => new LineBuffer(l)).ToList();
            current = lines.Count - 1;
        }

        /// <summary>Draws every line again over the ones drawn before, then puts the cursor where the text cursor is.</summary>
        void Render(bool finished = false)
        {
            if (drawnCursorLine > 0) console.Cursor.Move(CursorDirection.Up, drawnCursorLine);
            int cursorColumn = 0;
            for (int i = 0; i < Math.Max(lines.Count, drawnLines); i++)
            {
                console.WriteAnsi("\r\u001b[2K");
                if (i < lines.Count)
                {
                    var (markup, margin) = Prompt?.GetPrompt(new LineEditorState(lines, i), i) ?? (null, 0);
                    int width = 0;
                    if (markup != null)
                    {
                        console.Write(markup);
                        width = Segment.CellCount(((IRenderable)markup).GetSegments(console));
                    }
                    console.Write(new string(' ', margin));
                    width += margin;
                    var text = lines[i].Content;
                    console.Write(Highlighter?.BuildHighlightedText(text) ?? new Text(text));
                    if (i == current) cursorColumn = width + Segment.CellCount(new Text(text.Substring(0, lines[i].Position)).GetSegments(console));
                }
                if (i < Math.Max(lines.Count, drawnLines) - 1) console.WriteAnsi("\n");
            }
            int last = Math.Max(lines.Count, drawnLines) - 1;
            drawnLines = lines.Count;
            if (finished)
            {
                if (last >= lines.Count) console.Cursor.Move(CursorDirection.Up, last - (lines.Count - 1));
                console.WriteLine();
                drawnCursorLine = 0;
                drawnLines = 0;
                return;
            }
            if (last > current) console.Cursor.Move(CursorDirection.Up, last - current);
            console.WriteAnsi("\r");
            if (cursorColumn > 0) console.Cursor.Move(CursorDirection.Right, cursorColumn);
            drawnCursorLine = current;
        }
    }
}
