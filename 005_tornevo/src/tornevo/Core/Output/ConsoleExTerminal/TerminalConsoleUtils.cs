using Spectre.Console;
using Spectre.Console.Rendering;
using System;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API;
using tornevo.Core.Fluent;
using tornevo.Core.ORM.Model;


namespace tornevo.Core.Output.ConsoleExTerminal
{


    /// <summary>
    /// Represents a utility class for interacting with the console.
    /// </summary>
    public class TerminalConsoleUtils
    {
        /// <summary>
        /// Gets a value indicating whether the cursor is visible in the terminal console.
        /// </summary>
        public bool CursorIsVisible { get; private set; }

        /// <summary>
        /// Gets the current position of the cursor in the console.
        /// When you access the CursorPosition in a loop or continuously, the _CursorPosition value 
        /// remains unchanged. Hence this peculiar way of doing next statement:
        /// return _CursorPosition.Set(CursorLeft, CursorTop);
        /// </summary>
        public Position CursorPosition => _CursorPosition.Set(CursorLeft, CursorTop);


        /// <summary>
        /// You need to use System.Console to get the CursorTop/CursorLeft because Spectre.Console does have no such functionality
        /// and InteropServices.
        /// Also, you need a buffer for System.Console to calculate this correctly:
        /// e.g. Console.BufferHeight = Console.WindowHeight + 50;
        /// </summary>
        private bool lastCursorVisibility = true;
        /// <summary>
        /// One Position instance reused for every CursorPosition read.
        /// </summary>
        private Position _CursorPosition = default;

        public int WindowHeight => Console.WindowHeight;
        public int WindowWidth => Console.WindowWidth;

        [ModelAttributesOther(null)]
        internal int ConsoleHeight
        { get => AnsiConsole.Profile.Height; }

  

        [ModelAttributesOther(null)]
        private int CursorLeft
        {
            get => Console.CursorLeft;
            set => Console.CursorLeft = value;
        }

        [ModelAttributesOther(null)]
        private int CursorTop
        {
            get => Console.CursorTop;
            set => Console.CursorTop = value;
        }



        public void Write(IRenderable renderable, Position? absolute)
        {
            // A null position writes at the current cursor position.
            if (absolute != null) MoveAt(absolute.Value);
            var r = renderable.ExportText();
            AnsiConsole.Write(r);
        }

        internal void Write(string text, Position? position = null)
        {

            // BUG FIX: Moving at the end of a text write is needed so that the cursor in next write
            // will not be set at the start but at the end of the text write
            var currentPosition = CursorPosition;
            // When the target is already the cursor position, the write happens in place and the
            // cursor stays after the text.
            if (position != null && position.Value.Equals(currentPosition))
                position = null;
            // The cursor is hidden while moving and shown again before writing.
            if (position != null) MoveAt(position.Value, true);
            AnsiConsole.Write(text);
            // The cursor then goes back to where it was before the write, kept hidden.
            if (position != null) MoveAt(currentPosition, false);




        }

        /// <summary>
        /// Writes the specified text at a relative position and optionally clears a range of characters
        /// from current cursor position towards left/right.
        /// </summary>
        /// <param name="text">The text to write.</param>
        /// <param name="relativePos">The relative position to write the text.</param>
        /// <param name="clearrange">The range of characters to clear before or after the relative position.</param>
        public void Write(string text, int relativePos, ClearRange clearrange)
        {
            var clearPosStart = clearrange == ClearRange.All ? 0 : relativePos;
            var writeText = clearPosStart > text.Length ? "" : text.Substring(clearPosStart);
            int clearCount = 0;

            // In this overload the padding count is always zero, so nothing after the text is
            // cleared.
            if (clearrange == ClearRange.AfterPosition)
                clearCount = 0;
            else if (clearrange == ClearRange.BeforePosition)
            {

            }
            // Writes on row zero at column relativePos, and only when the source text is
            // non-empty.
            if (text.Length > 0)
                Write(writeText + TextUtils.RepeatString(" ", clearCount), new Position(relativePos, 0));

        }


        internal void Cursor_Hide() => Cursor_Show(false);

        /// <summary>
        /// These take a nullable step but read Value, so passing null throws.
        /// </summary>
        internal void Cursor_MoveDown(int? step = 1) => AnsiConsole.Cursor.MoveDown(step.Value);

        internal void Cursor_MoveLeft(int? step = 1) => AnsiConsole.Cursor.MoveLeft(step.Value);
        internal void Cursor_MoveRight(int? step = 1) => AnsiConsole.Cursor.MoveRight(step.Value);
        internal void Cursor_MoveUp(int? step = 1) => AnsiConsole.Cursor.MoveUp(step.Value);


        internal void Cursor_Show(bool show = true)
        {
            AnsiConsole.Cursor.Show(show);
            // The visibility flag is kept here because the cursor state is not read back from the
            // console.
            CursorIsVisible = show;
        }
        internal Dimension Dimension() => new Dimension(WindowWidth, WindowHeight);

        internal Position MoveAt(Position newposition, bool? cursorvisible = null)
        {

            // Returns early when the cursor is already there, which also leaves its visibility
            // unchanged.
            if (CursorPosition.Equals(newposition)) return newposition;
            // Only when a visibility is requested is the cursor hidden during the move, and it is
            // shown again afterwards only if true was requested.
            if (cursorvisible != null && CursorIsVisible) Cursor_Hide();
            SetPosition(newposition);
            if (cursorvisible != null && cursorvisible.Value) Cursor_Show();

            return newposition;

        }

        /// <summary>
        /// Reads the next console key
        /// </summary>
        /// <param name="intercept"></param>
        /// <returns></returns>
        [MethodAttributes()]
        internal ConsoleKeyInfo? ReadKey(bool intercept)
        {
            return AnsiConsole.Console.Input.ReadKey(intercept);
        }


        internal void SetPosition(Position pos)
        {
            SetCursorPosition(left: pos.Left, top: pos.Top);
        }


        /// <summary>
        /// Changes the console cursor position,
        /// if left and /or Top is provided, move to the Cursor position with position of that,
        /// if not provided move to the cursor position with position of current cursor positon
        /// </summary>
        internal void SetCursorPosition(int? left = null, int? top = null)
        {
            // A null coordinate keeps the current value on that axis.
            if (left != null)
                CursorLeft = left.Value;
            if (top != null)
                CursorTop = top.Value;
        }
        internal void SetViewportPosition(int left, int top) => Console.SetWindowPosition(left, top);

        internal void SetViewportPosition(Position pos) => SetViewportPosition(pos.Left, pos.Top);
        internal void Viewport_MoveDown(int step)
        {
            // Scrolls only while the window is not yet at the bottom of the buffer; the step is
            // not clamped, so a large step can go past the end.
            if (Console.WindowTop < Console.BufferHeight - Console.WindowHeight)
                SetViewportPosition(Console.WindowLeft, Console.WindowTop + step);
        }

        internal void Viewport_MoveLeft(int step = 1)
        {
            // The left scroll checks only that the window is not already at column zero, and then
            // shifts it by the full step.
            if (Console.WindowLeft > 0)
                SetViewportPosition(Console.WindowLeft - step, Console.WindowTop);
        }

        internal void Viewport_MoveRight(int step)
        {
            if (Console.WindowLeft < Console.BufferWidth - Console.WindowWidth)
                SetViewportPosition(Console.WindowLeft + step, Console.WindowTop);
        }

        internal void Viewport_MoveUp(int step)
        {
            if (Console.WindowTop > 0)
                SetViewportPosition(Console.WindowLeft, Console.WindowTop - step);
        }



        internal void ClearText(Position from, Position end)
        {
            // A negative length results when end lies left of from.
            var length = end.Left - from.Left;
            Write(TextUtils.RepeatString(" ", length), from);
        }


    }







}
