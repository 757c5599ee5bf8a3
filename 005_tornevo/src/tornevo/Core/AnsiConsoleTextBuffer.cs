using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Spectre.Console;

namespace tornevo.Core
{
    /// <summary>
    /// A console that writes into a text buffer instead of the terminal (AnsiConsoleOut's
    /// OutWriterEnum.TextBuffer). Enabling starts a new buffer; disabling stops writing to it and
    /// keeps its text.
    /// </summary>
    public class AnsiConsoleTextBuffer
    {
        public StringBuilder TextBuffer { get; private set; } = new StringBuilder();

        public IAnsiConsole? Console { get; private set; }

        public void Enable(bool enable)
        {
            if (enable)
            {
                TextBuffer = new StringBuilder();
                Console = AnsiConsole.Create(new AnsiConsoleSettings
                {
                    Ansi = AnsiSupport.Yes,
                    ColorSystem = ColorSystemSupport.Detect,
                    Out = new AnsiConsoleOutput(new StringWriter(TextBuffer)),
                });
                // A text line is as wide as its content needs. With the writer's default 80 columns a wide
                // table (the task measurements' comparison, a column per run: the reports' reload after a
                // dozen openings) squeezed its columns below a 2-cell glyph, where the paragraph's line
                // splitting never ends and the program hung.
                Console.Profile.Width = 1000;
            }
            else
                Console = null;
        }

        /// <summary>
        /// The length of the buffered text without its ANSI escape sequences.
        /// </summary>
        public int GetVisibleBufferLength() => Regex.Replace(TextBuffer.ToString(), @"\x1b\[[0-9;?]*[A-Za-z]", "").Length;
    }

    /// <summary>
    /// Where a helper text (such as a countdown) goes relative to a prompt.
    /// </summary>
    public enum RelativePosition
    {
        Right,
        Down,
    }
}
