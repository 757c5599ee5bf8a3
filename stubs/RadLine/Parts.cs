// Stand-in for RadLine (a line editor for the console; served only for net6.0): prompts,
// completion, highlighting, history, key bindings and commands, as the program's editor uses them.
using System.Collections.Generic;
using System.Linq;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace RadLine
{
    /// <summary>What a command asks the editor to do: Default adds a new line, Accept submits the text.</summary>
    public enum SubmitAction
    {
        Default,
        Accept,
        GotoPrevious,
        GotoNext,
    }

    public abstract class LineEditorCommand
    {
        public abstract void Execute(LineEditorContext context);
    }

    public sealed class LineEditorContext
    {
        internal LineEditorContext(LineBuffer buffer) { Buffer = buffer; }
        public LineBuffer Buffer { get; }
        internal SubmitAction? Action { get; private set; }
        public void Submit(SubmitAction action) => Action = action;
    }

    public interface ILineEditorPrompt
    {
        (Markup Markup, int Margin) GetPrompt(ILineEditorState state, int line);
    }

    /// <summary>Numbers the lines (01, 02, ...).</summary>
    public sealed class LineNumberPrompt : ILineEditorPrompt
    {
        readonly Style style;
        public LineNumberPrompt(Style? style = null) { this.style = style ?? new Style(Color.Yellow); }
        public (Markup Markup, int Margin) GetPrompt(ILineEditorState state, int line) => (new Markup((line + 1).ToString("D2"), style), 1);
    }

    public interface ITextCompletion
    {
        IEnumerable<string> GetCompletions(string context, string word, string suffix);
    }

    public interface IHighlighter
    {
        IRenderable BuildHighlightedText(string text);
    }

    /// <summary>Colours the words it is given.</summary>
    public class WordHighlighter : IHighlighter
    {
        readonly Dictionary<string, Style> words = new Dictionary<string, Style>(StringComparer.Ordinal);

        public WordHighlighter AddWord(string word, Style style)
        {
            words[word] = style;
            return this;
        }

        public IRenderable BuildHighlightedText(string text)
        {
            var paragraph = new Paragraph();
            int i = 0;
            while (i < text.Length)
            {
                int start = i;
                bool word = char.IsLetterOrDigit(text[i]) || text[i] == '_';
                while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_') == word) i++;
                var part = text.Substring(start, i - start);
                if (word && words.TryGetValue(part, out var style)) paragraph.Append(part, style);
                else paragraph.Append(part);
            }
            return paragraph;
        }
    }

    /// <summary>JavaScript keywords and literals highlighted.</summary>
    public class JavaScriptHighlighter : WordHighlighter
    {
        public JavaScriptHighlighter()
        {
            foreach (var k in new[] { "var", "let", "const", "function", "return", "if", "else", "for", "while", "do", "switch", "case", "break", "continue", "new", "class", "import", "export", "from", "async", "await", "try", "catch", "finally", "throw", "typeof", "instanceof", "in", "of", "this" })
                AddWord(k, new Style(Color.Blue));
            foreach (var k in new[] { "true", "false", "null", "undefined" })
                AddWord(k, new Style(Color.Green));
        }
    }

    public interface ILineEditorHistory
    {
        void Add(string text);
    }

    /// <summary>The texts entered before, newest last; CurrentAdv is the entry being browsed.</summary>
    public class LineEditorHistory : ILineEditorHistory
    {
        readonly LinkedList<LineBuffer[]> entries = new LinkedList<LineBuffer[]>();

        public IEnumerable<LineBuffer[]> History => entries;
        public LinkedListNode<LineBuffer[]> CurrentAdv { get; private set; }

        public void Add(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            var lines = text.Replace("\r\n", "\n").Split('\n');
            if (entries.Last != null && entries.Last.Value.Select(l => l.Content).SequenceEqual(lines)) return;
            entries.AddLast(lines.Select(l => new LineBuffer(l)).ToArray());
        }

        internal void Reset() => CurrentAdv = null;

        internal string MovePrevious()
        {
            var node = CurrentAdv == null ? entries.Last : CurrentAdv.Previous;
            if (node == null) return null;
            CurrentAdv = node;
            return Text(node);
        }

        /// <summary>The next entry; past the newest, null (and browsing ends).</summary>
        internal string MoveNext()
        {
            CurrentAdv = CurrentAdv?.Next;
            return CurrentAdv == null ? null : Text(CurrentAdv);
        }

        static string Text(LinkedListNode<LineBuffer[]> node) => string.Join("\n", node.Value.Select(l => l.Content));
    }

    public sealed class KeyBindings
    {
        readonly Dictionary<(ConsoleKey, ConsoleModifiers), Func<LineEditorCommand>> bindings = new Dictionary<(ConsoleKey, ConsoleModifiers), Func<LineEditorCommand>>();

        public void Add(ConsoleKey key, ConsoleModifiers modifiers, Func<LineEditorCommand> factory) => bindings[(key, modifiers)] = factory;
        public void Add(ConsoleKey key, Func<LineEditorCommand> factory) => Add(key, 0, factory);
        public void Remove(ConsoleKey key, ConsoleModifiers modifiers = 0) => bindings.Remove((key, modifiers));

        internal LineEditorCommand Find(ConsoleKeyInfo key) => bindings.TryGetValue((key.Key, key.Modifiers), out var factory) ? factory() : null;
    }

    /// <summary>The keys read from the console; QueueAdv holds the latest ones, oldest first.</summary>
    public class InputBuffer
    {
        const int Kept = 32;
        readonly Queue<ConsoleKeyInfo> queue = new Queue<ConsoleKeyInfo>();
        readonly IAnsiConsole console;

        public InputBuffer(IAnsiConsole console) { this.console = console; }

        public IEnumerable<ConsoleKeyInfo> QueueAdv => queue;

        internal async System.Threading.Tasks.Task<ConsoleKeyInfo?> ReadKey(System.Threading.CancellationToken cancellationToken)
        {
            var key = await console.Input.ReadKeyAsync(true, cancellationToken).ConfigureAwait(false);
            if (key is ConsoleKeyInfo k)
            {
                queue.Enqueue(k);
                while (queue.Count > Kept) queue.Dequeue();
            }
            return key;
        }
    }
}
