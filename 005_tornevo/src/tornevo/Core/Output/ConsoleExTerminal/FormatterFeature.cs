/*
 * Base for input features that rewrite the whole input through a supplied formatter function. When
 * E is pressed with Shift or Control held, HandleInputKey reads the current input and runs the
 * formatter. It merges the formatter's result into its own and re-renders the input with the
 * formatted text.
 */
using tornevo.Core.API;
using Spectre.Console;
using System;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    internal abstract class FormatterFeature : TerminalFeature
    {
        protected FormatterFeature(IConsoleTerminal terminal,
            Func<string, Result<string>> formatter)
        {
            Terminal = terminal;
            Formatter = formatter;
        }
        protected Func<string, Result<string>> Formatter { set; get; }

        public virtual Result<bool> HandleInputKey(ConsoleKeyInfo keyInfo)
        {
            var result = new Result<bool>();

            result.Object = true;
            // With Shift or Control held, any key other than E gives Object false.
            if ((keyInfo.Modifiers & (ConsoleModifiers.Shift | ConsoleModifiers.Control)) != 0)
            {
                if (keyInfo.Key == ConsoleKey.E)
                {
                    var currentsentence = this.Terminal.GetInputContent();
                    var formatted = Format(currentsentence);
                    result.Merge(formatted);
                    this.Terminal.RenderInput(false, formatted.Object);
                    result.Object = true;
                }
                else
                    result.Object = false;
            }
            return result;
        }
        protected Result<string> Format(string text)
        {
            return Formatter(text);
        }

        /// <summary>
        /// A formatter adds no panel content.
        /// </summary>
        internal override string Update(IComponent component)
        {
            return "";
        }
    }
}
