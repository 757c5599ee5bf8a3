/*
 * Chainable extension methods for TerminalConsoleUtils, each running one call and returning the
 * same instance, plus a Position setter that updates its coordinates and returns the position.
 */
using tornevo.Core.Output.ConsoleExTerminal;

namespace tornevo.Core.Fluent
{
    public static class F_TerminalConsoleUtils
    {
        #region TerminalConsoleUtils

        public static TerminalConsoleUtils _MoveAt(this TerminalConsoleUtils o, Position position) { o.MoveAt(position); return o; }

        public static TerminalConsoleUtils _Write(this TerminalConsoleUtils o, string text) { o.Write(text); return o; }

        #endregion

        /// <summary>
        /// Left is always assigned, while Top changes only when a value is passed, so Set(5) moves
        /// left and keeps the current top.
        /// </summary>
        public static Position Set(this Position position, int left, int? top = null) {
            position.Left = left;
            if (top.HasValue)
                position.Top = top.Value;

            return position;
        }
    }
}
