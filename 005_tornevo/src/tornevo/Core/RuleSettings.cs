using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model;
using Spectre.Console;

namespace tornevo.Core;

/// <summary>
///     Represents a configurable rule setting with a description, a qualifying condition, a current value
///     and the values it can be set to.
/// </summary>
public class RuleSettings<T> : IRuleSettings
{
    /// <summary>
    /// The description is a format string; {0} is replaced with the current value.
    /// </summary>
    public RuleSettings(string desc, Func<IAMUser, object?, bool> expression, T value, IEnumerable<T> selections)
    {
        description = desc;
        Expression  = expression;
        Value       = value;
        Selections2 = selections;
    }

    public string Description => string.Format(description, Value);
    private string description { get; }

    /// <summary>
    ///     Represents the qualifying logical condition.
    ///     This condition has the user and an object as parameters and returns true/false.
    /// </summary>
    public Func<IAMUser, object?, bool> Expression { get; }

    public object value
    {
        get => Value;
    }

    public T Value { get; set; }
    public IEnumerable<T> Selections2 { get; }

    public List<CodeCaptionPair> GetCaptions()
    {
        // Captions come from the default string form of each selection, in the order they are
        // listed.
        return Selections2.Select(x => new CodeCaptionPair(x.ToDefaultString())).ToList();
    }

    public void Ask()
    {
        // Shows the current value as the default answer, so pressing Enter keeps it.
        Value =
            AnsiConsole.Ask<T>(Description.EnsureMarkup(true), Value);
    }

    IEnumerable<object> IRuleSettings.Selections => Selections2.Cast<object>();
}
