/*
 * Keeps an array of correction functions that each map ArgumentsAsString to
 * Result<ArgumentsAsString>, and indexes them by their Description attribute text when
 * constructed. It also gathers free-text log entries grouped by name.
 */
using System.ComponentModel ;
using tornevo.Core.API.Reports ;
using tornevo.Core.API.Utils.Reflection ;

namespace tornevo.Core.API ;

public class CorrectionsContext {
    public Func<ArgumentsAsString, Result<ArgumentsAsString>>[] Corrections { get ; set ; }
    public Dictionary<string, List<string>>? Logs { get ; set ; }
    public Dictionary<string, Func<ArgumentsAsString, Result<ArgumentsAsString>>>? NamedCorrections { get ; set ; }

    public CorrectionsContext(Func<ArgumentsAsString, Result<ArgumentsAsString>>[] corrections) {
        Corrections = corrections ;
        SetupCorrections() ;
    }

    public void LogAttempt(string name, string text) {
        // Logs stays null until the first attempt is logged.
        Logs ??= new Dictionary<string, List<string>>() ;
        if ( ! Logs.ContainsKey(name))
            Logs.Add(name, new List<string>()) ;
        Logs[name].Add(text) ;
    }

    /// <summary>
    /// A function without a Description attribute stays in Corrections but is left out of
    /// NamedCorrections. Two functions with the same description make Add throw, so the constructor
    /// fails.
    /// </summary>
    private void SetupCorrections() {
        if (Corrections == null)
            return ;
        NamedCorrections = new Dictionary<string, Func<ArgumentsAsString, Result<ArgumentsAsString>>>() ;
        foreach (var f in Corrections) {
            var attr = ReflectionUtils.GetFuncDescription<ArgumentsAsString, Result<ArgumentsAsString>, 
                DescriptionAttribute>(f) ;
            if (attr?.Description is { } description) {
                NamedCorrections.Add(description, f) ;
            }
        }
    }
}
