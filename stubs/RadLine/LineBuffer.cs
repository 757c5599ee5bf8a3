// Stand-in for RadLine (a line editor for the console; served only for net6.0): the text of one
// line and its cursor position, and the state a prompt sees.
namespace RadLine
{
    public class LineBuffer
    {
        string content;

        public LineBuffer(string content = null)
        {
            this.content = content ?? "";
            Position = this.content.Length;
        }

        public string Content => content;
        public int Length => content.Length;
        public int Position { get; private set; }

        public void Insert(char character) => Insert(character.ToString());

        public void Insert(string text)
        {
            if (string.IsNullOrEmpty(text)) return;
            content = content.Insert(Position, text);
            Position += text.Length;
        }

        /// <summary>Removes count characters from index on; the cursor stays within the text.</summary>
        public void Clear(int index, int count)
        {
            if (index < 0 || index >= content.Length || count <= 0) return;
            count = Math.Min(count, content.Length - index);
            content = content.Remove(index, count);
            if (Position > index) Position = Math.Max(index, Position - count);
        }

        public void Move(int position) => Position = Math.Max(0, Math.Min(content.Length, position));
        public void MoveHome() => Position = 0;
        public void MoveEnd() => Position = content.Length;
        public void MoveLeft() => Move(Position - 1);
        public void MoveRight() => Move(Position + 1);
    }

    public interface ILineEditorState
    {
        int LineIndex { get; }
        int LineCount { get; }
        LineBuffer Buffer { get; }
        string Text { get; }
    }

    public sealed class LineEditorState : ILineEditorState
    {
        internal LineEditorState(System.Collections.Generic.IList<LineBuffer> lines, int lineIndex)
        {
            LineIndex = lineIndex;
            LineCount = lines.Count;
            Buffer = lines[lineIndex];
            Text = string.Join("\n", System.Linq.Enumerable.Select(lines, l => l.Content));
        }

        public int LineIndex { get; }
        public int LineCount { get; }
        public LineBuffer Buffer { get; }
        /// <summary>The whole text being edited, lines joined by "\n".</summary>
        public string Text { get; }
        public bool IsFirstLine => LineIndex == 0;
        public bool IsLastLine => LineIndex == LineCount - 1;
    }
}
