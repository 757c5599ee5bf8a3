using System;
using System.Collections.Generic;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// A terminal feature that handles keys typed on the input line.
    /// </summary>
    public interface IInputKey
    {
        /// <summary>
        /// Object is true when the key was handled.
        /// </summary>
        Result<bool> HandleInputKey(ConsoleKeyInfo keyInfo);
    }
}
