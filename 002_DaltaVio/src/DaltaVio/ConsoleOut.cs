/*
 * Shows a dialog as one console line: the title, the text and the key hints for the choice set.
 * When a console can be read, it then reads one key and maps it to a result. OK-only dialogs
 * return OK without reading any key. Whether a console exists is checked once, and the answer is
 * cached in a nullable field for later calls.
 */
using System;

namespace DaltaVio
{
    class ConsoleOut : OutBase
    {
        public override OutResult ShowDialog(string text, string title, OutChoices choices, bool sanitize = true)
        {

            string desc = null;
            // Only the four listed choice sets are handled; any other value throws before anything
            // is written.
            switch (choices)
            {
                case OutChoices.OK: break;
                case OutChoices.OKCancel: desc = "[O]K, [C]ancel"; break;
                case OutChoices.YesNo: desc = "[Y]es, [N]o"; break;
                case OutChoices.RetryCancel: desc = "[R]etry, [C]ancel"; break;
                default: throw new Exception("Needs user interaction!");
            }

            // With OK there is no hint, so the line ends with an empty string, e.g. "Save: Done ".
            Console.Out.WriteLine(string.Format("{0}: {1} {2}", title, text, desc == null ? "" : "(" + desc + ")"));
            OutResult dr = OutResult.OK;

            if (choices == OutChoices.OK) return dr;
            // Without a readable console no key is awaited, and None stands for no answer.
            if (!console_present) return OutResult.None;

            // ReadKey echoes the key. Only the first letter of the hint counts; any other key
            // picks the second option.
            ConsoleKeyInfo cki = Console.ReadKey();
            if (choices == OutChoices.OKCancel)
            {
                if (cki.Key == ConsoleKey.O) dr = OutResult.OK;
                else dr = OutResult.Cancel;
            }
            else if (choices == OutChoices.YesNo)
            {
                if (cki.Key == ConsoleKey.Y) dr = OutResult.Yes;
                else dr = OutResult.No;
            }
            else if (choices == OutChoices.RetryCancel)
            {
                if (cki.Key == ConsoleKey.R) dr = OutResult.Retry;
                else dr = OutResult.Cancel;
            }
            else
            {
                throw new Exception("Needs user interaction!");
            }
            // Writes the chosen result after the echoed key, ending the line.
            Console.Out.WriteLine(dr);
            return dr;
        }
        private bool? _console_present;
        public bool console_present
        {
            get
            {
                // Probed only on first use: reading WindowHeight throws when no console is
                // available, and that marks it absent.
                if (!_console_present.HasValue)
                {
                    _console_present = true;
                    try
                    {
                        var a = Console.WindowHeight;
                    }
                    catch
                    {
                        _console_present = false;
                    }
                }

                return _console_present.Value;
            }
        }
    }
}
