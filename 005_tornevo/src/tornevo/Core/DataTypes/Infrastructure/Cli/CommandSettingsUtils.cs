/*
 * Turns a Spectre.Console.Cli settings object back into a command-line string by reflection.
 * ToCommandLineString walks the public instance properties and skips values that are null or equal
 * to their default. It renders CommandArgument properties as positional values and CommandOption
 * properties as bare flags or "name value" pairs, then joins everything in the requested order.
 * Option names come from GetTemplateNames followed by ParseOptionNames. Command words come from
 * the ShortDescription of the class's Common attribute.
 */
using System.ComponentModel;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using Spectre.Console.Cli;
using System.Reflection;


namespace tornevo.Core.DataTypes.Infrastructure.Cli;

public static class CommandSettingsUtils
{
    /// <summary>
    /// Prefers the long names, so LongNames ["userid"] gives "--userid". It falls back to the short
    /// names only when LongNames is null, and returns null when both are null.
    /// </summary>
    public static string GetTemplateNames(this CommandOptionAttribute option)
    {
        List<string> names = [];
        var longnames = option.LongNames?.Select(x => $"--{x}").ToText(",");
        if (longnames is not null) names.Add(longnames);
        var shortnames = option.ShortNames?.Select(x => $"-{x}").ToText(",");
        if (shortnames is not null) names.Add(shortnames);
        return names.FirstOrDefault();
    }

    public static string ToCommandLineString(this CommandSettings settings, 
        CommandLineOrdering ordering = CommandLineOrdering.OptionsThenArguments, bool includeCommandName = false, 
        string commandName = null)
    {
        // A null settings object yields an empty string rather than an exception.
        if (settings == null)
            return string.Empty;

        var parts = new List<string>();
        if (includeCommandName)
        {
            // With no name supplied, the name is read from the settings type's Common attribute.
            if (commandName == null)
                commandName = GetCommandName(settings);
            parts.Add(commandName);
        }
        var settingsType = settings.GetType();
        var properties = settingsType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
        var arguments = new List<(int Position, string Value)>();
        var options = new List<string>();
        
        foreach (var property in properties)
        {
            var value = property.GetValue(settings);
            // Defaults are never emitted; for example, an int option holding 0, or an enum equal
            // to its DefaultValue attribute, is left out.
            if (value == null || IsDefaultValue(property, value))
                continue;

            var argumentAttribute = property.GetCustomAttribute<CommandArgumentAttribute>();
            if (argumentAttribute != null)
            {
                var stringValue = FormatPropertyValue(value);
                if (string.IsNullOrEmpty(stringValue))
                    continue;
                // String-typed positional values are quoted before their position is recorded for
                // sorting.
                EnsureAddQuotes(property, ref stringValue);
                arguments.Add((argumentAttribute.Position, stringValue));
                continue;
            }

            var optionAttribute = property.GetCustomAttribute<CommandOptionAttribute>();
            if (optionAttribute != null)
            {
                // Only the first parsed name is used, for example "--owner".
                var templates = ParseOptionNames(optionAttribute.GetTemplateNames());
                if (templates.Any())
                {
                    var template = templates.First();
                    var stringValue = FormatPropertyValue(value);
                    
                    // Bool options are bare flags, written only when true. A nullable bool holding
                    // false passes the default check but is still dropped here.
                    if (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?))
                    {
                        if (Convert.ToBoolean(value))
                            options.Add(template);
                    }
                    else if (!string.IsNullOrEmpty(stringValue))
                    {
                        EnsureAddQuotes(property, ref stringValue);
                        // This gives, for example, --owner "X".
                        options.Add($"{template} {EscapeValue(stringValue)}");
                    }
                }
                continue;
            }
        }

        // Positional arguments are sorted by ascending Position in both orderings; only where the
        // options go changes.
        switch (ordering)
        {
            case CommandLineOrdering.ArgumentsThenOptions:
                foreach (var arg in arguments.OrderBy(a => a.Position))
                    parts.Add(EscapeValue(arg.Value));
                parts.AddRange(options);
                break;

            case CommandLineOrdering.OptionsThenArguments:
                parts.AddRange(options);
                foreach (var arg in arguments.OrderBy(a => a.Position))
                    parts.Add(EscapeValue(arg.Value));
                break;
        }

        return parts.ToText(" ");
    }
    
    /// <summary>
    /// Splits on spaces and drops empty entries, so "tools-maint cloud import" becomes three
    /// command words.
    /// </summary>
    public static string[] GetCommands(CommandSettings settings) =>
        GetCommandName(settings).Split(" ", StringSplitOptions.RemoveEmptyEntries);

    public static string GetCommandName(CommandSettings settings) => 
        settings.GetType().GetClassCommonAttribute().ShortDescription;

    /// <summary>
    /// Wraps string-typed values in double quotes, so abc becomes "abc"; values of other types pass
    /// through unchanged.
    /// </summary>
    private static void EnsureAddQuotes(PropertyInfo property, ref string? stringValue)
    {
        if (property.PropertyType == typeof(string) && (stringValue.Trim('"')) is { } a)
            stringValue = "\"" + stringValue + "\"";
    }
    
    /// <summary>
    /// A DefaultValue attribute takes precedence. Without one, value types are compared with their
    /// zero value, while reference types are never treated as default, so only null skips them.
    /// </summary>
    private static bool IsDefaultValue(PropertyInfo property, object? value)
    {
        var defaultValueAttr = property.GetCustomAttribute<DefaultValueAttribute>();
        if (defaultValueAttr != null)
            return Equals(value, defaultValueAttr.Value);

        if (property.PropertyType.IsValueType)
            return Equals(value, Activator.CreateInstance(property.PropertyType));

        return false;
    }

    /// <summary>
    /// Arrays and other sequences are joined with spaces, so [1, 2] becomes "1 2". Strings are
    /// excluded from this branch even though they are sequences of characters.
    /// </summary>
    private static string? FormatPropertyValue(object value)
    {
        if (value == null) return null;

        if (value is Array array)
            return string.Join(" ", array.Cast<object>().Select(v => v?.ToString()));

        if (value is System.Collections.IEnumerable enumerable && !(value is string))
            return string.Join(" ", enumerable.Cast<object>().Select(v => v?.ToString()));

        return value.ToString();
    }

    /// <summary>
    /// Splits the template on '|', keeps only parts starting with '-', and cuts each at the first
    /// space or '&lt;'. For example, "-u|--userid &lt;ID&gt;" gives ["-u", "--userid"].
    /// </summary>
    private static string[] ParseOptionNames(string template)
    {
        if (string.IsNullOrEmpty(template))
            return Array.Empty<string>();

        var parts = template.Split('|', StringSplitOptions.RemoveEmptyEntries);
        var result = new List<string>();

        foreach (var part in parts)
        {
            var cleaned = part.Trim();
            if (!cleaned.StartsWith("-"))
                continue;

            var endIdx = cleaned.IndexOf(' ');
            var valueEndIdx = cleaned.IndexOf('<');
            var currentEndIdx = cleaned.Length;

            if (endIdx > 0) currentEndIdx = Math.Min(currentEndIdx, endIdx);
            if (valueEndIdx > 0) currentEndIdx = Math.Min(currentEndIdx, valueEndIdx);

            result.Add(cleaned.Substring(0, currentEndIdx));
        }

        return result.ToArray();
    }

    /// <summary>
    /// Quotes only values that contain a space and neither start nor end with a quote. A joined
    /// array such as 1 2 becomes "1 2", while values that are already quoted are left alone.
    /// </summary>
    private static string EscapeValue(string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;

        if (value.Contains(' ') && !value.StartsWith("\"") && !value.EndsWith("\""))
        {
            return $"\"{value}\"";
        }

        return value;
    }
}
