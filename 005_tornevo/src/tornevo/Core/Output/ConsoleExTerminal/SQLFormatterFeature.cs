/*
 * Formatter feature whose formatting step is the connectivity layer's Prettify, run by Shift or
 * Control with E; its key handler only delegates to the base.
 */
using Spectre.Console;
using System;
using System.Text;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    internal class SQLFormatterFeature : FormatterFeature, IInputKey
    {
        public SQLFormatterFeature(IConsoleTerminal terminal)
            : base(terminal, alneria.Connectivity.ConnBase.Prettify)
        {
        }

        public StringBuilder CurrentLine => this.Terminal.CurrentLine;

        public override API.Result<bool> HandleInputKey(ConsoleKeyInfo keyInfo)
        {
            return base.HandleInputKey(keyInfo);
        }
    }
}
