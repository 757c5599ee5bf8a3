/*
 * Models console commands as objects that pair a prompt word, a description and usage text with an
 * async handler. The abstract base holds the help text and declares HandleArguments, which
 * receives the argument text and the view the command runs in. The one-parameter generic stores
 * handler and current-value delegates and casts the incoming view to TView before calling them.
 * The two-parameter generic passes its delegates up to that base but overrides HandleArguments
 * again, so its handler gets the view uncast.
 */
#region

using System.Collections.Concurrent;
using System.Threading.Tasks;
using tornevo.Core.API;
using tornevo.Core.API.Storage;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Model;
using tornevo.Core.Model.Executor.Monitor;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output.ConsoleExTerminal;
using Markdig;
using Markdig.Extensions.Tables;
using Markdig.Renderers;
using Markdig.Renderers.Normalize;
using Markdig.Syntax;
using Newtonsoft.Json;
using RadLine;
using Spectre.Console;
using Spectre.Console.Rendering;

#endregion

namespace tornevo.Core.Output.ConsoleEx;

public abstract class CommandType
{
    protected CommandType(string description, string usage, string promptText,
        CommandTypeCategory category = CommandTypeCategory.Specific,
        bool isAdvanced = false, ConsoleKeyInfo? keyBinding = null)
    {
        KeyBinding = keyBinding;
        Description = description;
        PromptText = promptText;
        // These checks run after assignment, so each error message can name the other text to
        // identify the failing command.
        if (PromptText == null)
            throw new Exception("Prompt text cannot be null. (description: " + description);
        if (Description == null)
            throw new Exception("Description text cannot be null. (promptText: " + (PromptText ?? "?"));
        // A null usage falls back to the prompt text, so Usage and DescribeUsage always have at
        // least the command word.
        Usage = usage ?? promptText;
        IsAdvanced = isAdvanced;
        Category = category;
    }

    public CommandTypeCategory Category { get; }
    public bool IsAdvanced { get; }
    public string Description { get; }
    public string PromptText { get; }
    public ConsoleKeyInfo? KeyBinding { get; set; }
    public string Usage { get; }

    public string UsageArgumentsOnly
    {
        get
        {
            var parts = Usage.Split(" ");
            if (parts.Length > 1)
                return parts[1];
            return "";
        }
    }

    /// <summary>
    /// The default is an empty string, not null, so DescribeCurrentValue still prints " (current
    /// value)" for commands that never override this.
    /// </summary>
    public virtual string? GetCurrentValue(ConsoleViewBase client) => String.Empty;

    public string DescribeBasic()
    {
        return PromptText + " - " + Description;
    }

    public string DescribeAll()
    {
        return $"{DescribeBasic()} {DescribeUsage()}";
    }

    public string? DescribeCurrentValue(ConsoleClientBase<ConsoleContextBase> client)
    {
        var value = this.GetCurrentValue(client);
        // Null means the command has no value to show; the caller gets null rather than a label.
        return value is not null ? value.AnsiColor(DialogType.Information) + " (current value)" : null;
    }

    public string DescribeUsage(bool inparenthesis = true)
    {
        var usageText = "Usage: " + Usage;
        if (inparenthesis)
            usageText = "(" + usageText + ")";
        return usageText;
    }

    public abstract Task<Result> HandleArguments(string args, ConsoleViewBase client);
}

/// <summary>
///     Generic version of CommandType that can work with any ConsoleViewBase subtype
/// </summary>
public class CommandType<TView>(string description, string usage, string promptText,
    Func<string, TView, Task<Result>>? handler, Func<TView, string?>? getCurrentValue = null,
    CommandTypeCategory category = CommandTypeCategory.Specific,
    bool isAdvanced = false, ConsoleKeyInfo? keyinfo = null)
    : CommandType(description, usage, promptText, category, isAdvanced, keyinfo)
    where TView : ConsoleViewBase
{
    /// <summary>
    /// A null handler is replaced by one that returns a success result, so HandleArguments never
    /// calls a null delegate.
    /// </summary>
    private readonly Func<string, TView, Task<Result>> _handler =
        handler ?? ((_, _) => Result.AsSuccessAsync(null));

    private readonly Func<TView, string?>? _getCurrentValue = getCurrentValue;

    public override async Task<Result> HandleArguments(string args, ConsoleViewBase client)
    {
        // The cast throws InvalidCastException when the view is not a TView.
        return await _handler(args, (TView)client);
    }

    public override string? GetCurrentValue(ConsoleViewBase client)
    {
        // Without a delegate, the base's empty string is returned.
        return _getCurrentValue != null ? _getCurrentValue((TView)client) : base.GetCurrentValue(client);
    }
}

/// <summary>
/// The delegates take ConsoleViewBase, so one set of delegates can serve any view. Because of
/// contravariance they also fit the base's TClient-typed parameters.
/// </summary>
public class CommandType<TClient, TContext> : CommandType<TClient>
    where TClient : ConsoleClientBase<TContext>
    where TContext : ConsoleContextBase
{
    private readonly Func<string, ConsoleViewBase, Task<Result>> _handler;
    private readonly Func<ConsoleViewBase, string?>? _getCurrentValue;

    public CommandType(string description, string usage, string promptText,
        Func<string, ConsoleViewBase, Task<Result>> handler,
        Func<ConsoleViewBase, string?>? getCurrentValue = null,
        CommandTypeCategory category = CommandTypeCategory.Specific,
        bool isAdvanced = false, ConsoleKeyInfo? keyinfo = null)
        : base(description, usage, promptText, handler, getCurrentValue, category, isAdvanced, keyinfo)
    {
        _handler = handler;
        _getCurrentValue = getCurrentValue;
    }

    /// <summary>
    /// Calls the delegate with the view as given, skipping the TClient cast that the base override
    /// would do.
    /// </summary>
    public override async Task<Result> HandleArguments(string args, ConsoleViewBase client) =>
        await _handler(args, client);
}
