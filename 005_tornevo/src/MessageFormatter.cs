/*
 * Builds a text message by filling brace placeholders in a template from the public properties of
 * an object, and runs one example with an amount command. PrepareMessage gets the placeholder list
 * from ExtractPlaceholders, finds each name among the properties of the declared type and replaces
 * that placeholder in the template. Conditional sections call PrepareMessage again with the same
 * object. FormatAttribute on a property gives a format string, used with the invariant culture
 * when the value is IFormattable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

/// <summary>
/// Gives a property a format string for PrepareMessage; it has no effect when the property's value
/// does not implement IFormattable.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public class FormatAttribute : Attribute
{
    public string Format { get; }

    public FormatAttribute(string format)
    {
        Format = format;
    }
}

public static class MessageFormatter
{
    /// <summary>
    /// Replaces each {Name} in the template with the public instance property Name of obj, using
    /// the declared type T rather than the runtime type. A section {Name:text} is written only
    /// when Name has a value, as text with its own placeholders replaced ({Mac:/Q{Mac}} gives
    /// "/Q" and the Mac, or nothing without a Mac).
    /// </summary>
    public static string PrepareMessage<T>(string template, T obj)
    {
        var properties = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
        // Lookup is by exact, case-sensitive name, so a placeholder that differs from a property
        // only in letter case is not found and throws below.
        var propertyMap = properties.ToDictionary(p => p.Name, p => p);

        foreach (var placeholder in ExtractPlaceholders(template))
        {
            // Only the first colon splits, and the rest is the section body, which may hold more
            // colons or nested braces; for example, "Mac:/Q{Mac}" gives the name "Mac" and the
            // body "/Q{Mac}".
            var separator = placeholder.IndexOf(':');
            var name = separator < 0 ? placeholder : placeholder.Substring(0, separator);

            if (!propertyMap.TryGetValue(name, out var property))
                throw new ArgumentException($"Property '{name}' not found on type {typeof(T).Name}.");

            var value = property.GetValue(obj);
            if (separator >= 0)
            {
                // An empty string counts as missing just like null, so an empty Mac drops the
                // whole "/Q" section; otherwise the body is formatted recursively against the same
                // object.
                var section = value == null || value as string == "" ? "" : PrepareMessage(placeholder.Substring(separator + 1), obj);
                // Replace changes every occurrence of this placeholder at once, so if the same
                // placeholder comes up again later in the list it finds nothing left to replace.
                template = template.Replace("{" + placeholder + "}", section);
                continue;
            }
            // Plain placeholders need a value; an empty string is accepted here and simply inserts
            // nothing.
            if (value == null)
                throw new ArgumentException("Property '" + placeholder + "' cannot be null.");

            var formatAttribute = property.GetCustomAttribute<FormatAttribute>();
            string text;

            // A format attribute takes precedence over the enum rule; enums without one are
            // written as their integer value rather than their name.
            if (formatAttribute != null && value is IFormattable formattable)
                text = formattable.ToString(formatAttribute.Format, CultureInfo.InvariantCulture);
            else if (value is Enum enumValue)
                text = Convert.ToInt32(enumValue).ToString();
            else
                text = value.ToString();

            // For example, Amount 2500L gives "2500", and TransactionDatetime is written with its
            // yyyyMMddHHmmss format as 14 digits.
            template = template.Replace("{" + placeholder + "}", text);
        }

        return template;
    }

    /// <summary>
    /// Scans left to right and takes the text between each '{' and its matching '}'; a section
    /// holds nested placeholders, so "{A:{B}}" yields "A:{B}".
    /// </summary>
    private static List<string> ExtractPlaceholders(string template)
    {
        var placeholders = new List<string>();
        int start;

        // After each placeholder the template is cut just past its closing brace, so the search
        // restarts on the remaining text; a '}' that comes before any '{' is left as literal text.
        while ((start = template.IndexOf('{')) >= 0)
        {
            var end = start;
            // Depth counts from the opening brace itself; for "{A:{B}}" it goes 1, 2, 1, 0 and
            // stops at index 6.
            for (int depth = 0; end < template.Length; end++)
            {
                if (template[end] == '{') depth++;
                else if (template[end] == '}' && --depth == 0) break;
            }
            // The scan ran to the end without depth returning to zero, meaning an opening brace
            // was never closed.
            if (end >= template.Length)
                throw new FormatException("Mismatched braces in template.");

            // Placeholders nested inside a section are not listed separately; the recursive
            // PrepareMessage call on the section body handles them.
            placeholders.Add(template.Substring(start + 1, end - start - 1));
            template = template.Substring(end + 1);
        }

        return placeholders;
    }
}

/// <summary>
/// Property set for the sample template; CommandType and CustomData have defaults, so the template
/// fills them even when the caller does not set them.
/// </summary>
public class AmountCommand
{
    public string SessionNumber { get; set; }
    public long Amount { get; set; }
    public int CurrencyCode { get; set; }
    public int CurrencyExponent { get; set; }

    [Format("yyyyMMddHHmmss")]
    public DateTime TransactionDatetime { get; set; }

    public string EcrId { get; set; }
    public string OperatorNumber { get; set; }
    public string ReceiptNumber { get; set; }
    public string Mac { get; set; }
    public string CommandType { get; set; } = "A";
    public string CustomData { get; set; } = "M0";
}

public class MessageFormatterExample
{
    public static void Main(string[] args)
    {
        var command = new AmountCommand
        {
            SessionNumber = "001008",
            Amount = 2500L,
            CurrencyCode = 978,
            CurrencyExponent = 2,
            TransactionDatetime = DateTime.Now,
            EcrId = "ABC00111222",
            OperatorNumber = "121",
            ReceiptNumber = "1020",
            Mac = "59D19E7F"
        };

        // Because Mac is set, the trailing section adds "/Q" followed by the Mac; the amount part
        // comes out as "/F2500:978:2".
        var template = "{CommandType}/S{SessionNumber}/F{Amount}:{CurrencyCode}:{CurrencyExponent}/D{TransactionDatetime}/R{EcrId}/H{OperatorNumber}/T{ReceiptNumber}/M{CustomData}{Mac:/Q{Mac}}";
        var message = MessageFormatter.PrepareMessage(template, command);

        Console.WriteLine("Generated Message:");
        Console.WriteLine(message);
    }
}
