using System;
using System.Collections.Generic;
using tornevo.Core.API;

namespace tornevo.Core.Output.ConsoleExTerminal
{
    /// <summary>
    /// The fluent set-up of a console terminal: history, pager and autocomplete.
    /// </summary>
    public interface ITerminal
    {
        ITerminal History(List<string>? value = null);

        ITerminal Pager();

        ITerminal Autocomplete(Func<string, Result<AutocompleteResults>> callback, AutocompleteMode defaultmode = AutocompleteMode.Inline);
    }
}
