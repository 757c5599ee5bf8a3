/*
 * Wraps one error or warning from the Parochos service as a ResultItem, mapping its severity onto
 * the item kind and keeping category, code and request status. The numeric code can be resolved to
 * a ParochosError, cached once found, and the category string to an ErrorCategory through enum
 * attributes. Describe turns a known error into simplified-HTML lines: a translated headline, the
 * message reflowed at its colon and parentheses, and a closing category and code line.
 */
using tornevo.Core.API;
using tornevo.Core.API.External.Parochos;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace tornevo.Core.WebRequests.Parochos;

public class ParochosResultItem : ResultItem
{
    // Properties

    public ParochosResultItem(string? message, string? code, string? category, ErrorSeverity? severity, RequestStatusEnum status)
    {
        Message = message;
        Category = category;
        Severity = severity;
        Status = status;
        // Any other severity, or none, leaves Kind at its base value.
        if (severity == ErrorSeverity.Warning)
            Kind = ResultItemKindEnum.Information;
        else if (severity == ErrorSeverity.Critical)
            Kind = ResultItemKindEnum.Error;
        Code = code;
        // Tag repeats the category so generic result handling can group items by it.
        Tag = category;
    }

    public ErrorCategory? GetErrorCategory() => Category == null ? null : EnumUtils.ParseByEnumAttribute<ErrorCategory>(Category);

    public string? Category { get; }

    public RequestStatusEnum Status { get; }


    private ParochosError? error = null;
    public ParochosError? GetError()
    {
        // Leading zeros are dropped before parsing, e.g. "0042" becomes 42 and then the enum value
        // 42; "000" trims to an empty string and fails. Only a success is cached, so a failed
        // parse is retried on the next call.
        if ((this.error == null)
            && (int.TryParse(Code?.TrimStart('0'), out var code))
            && (Enum.TryParse($"{code}", out ParochosError error)))
        {
            this.error = error;
        }

        return this.error;
    }

    public ErrorSeverity? Severity { get; }

    // Methods

    public override string ToString(params string[] args)
    {
        var result = $"{Message} ({Category}:{Code})";
        return result;
    }

    public string? Describe()
    {
        // Null is returned when the code gives no error or gives zero.
        if ((GetError() is var error)
            && (error.HasValue)
            && (error.GetValueOrDefault() != 0)
            && (EnumUtils.GetEnumAttr<ErrorMessagesAttribute, ParochosError>(error.GetValueOrDefault(), false) is { } attr)
            && ((attr?.Message ?? $"{error}") is { } sdesc)
            && ((attr?.MessageTranslated ?? $"{error}") is { } ldesc))
        {
            var lines = new List<string>();
            lines.Add(SimplifiedHTML.Critical(SimplifiedHTML.Bold(ldesc)));

            if (!string.IsNullOrWhiteSpace(Message))
            {
                var text = HTMLUtils.StripTags(Message);
                var text2 = FormatText(text);
                var list = text2?.Split(CommonAPI.NEWLINE)?.ToList();
                // When the reflowed text has several lines, the second is bolded and a blank line
                // put before it so the first line stands as a heading.
                if (list is { Count: > 1 })
                {
                    list[1] = SimplifiedHTML.Bold(list[1]);
                    list.Insert(1, "");
                }

                lines.AddRange(list);
            }

            lines.Add("");
            if (!string.IsNullOrWhiteSpace(Code) && !string.IsNullOrWhiteSpace(Category))
                lines.Add(SimplifiedHTML.Bold(Category) + " - " + Code);

            return lines.ToTextLines();
        }

        return null;
    }

    private static string FormatText(string text)
    {
        // E.g. "Invalid VAT: number (AB12)" becomes "Invalid VAT:", " number ", "AB12" and an
        // empty last line, split by newlines.
        int num = text.IndexOf(':');
        if (num != -1)
        {
            text = text.Substring(0, num + 1) + CommonAPI.NEWLINE + text.Substring(num + 1);
        }

        text = Regex.Replace(text, "\\(", CommonAPI.NEWLINE);
        text = Regex.Replace(text, "\\)", CommonAPI.NEWLINE);
        return text;
    }

    public static ParochosResultItem? GetByCategory(IEnumerable<ParochosResultItem> errors, ErrorCategory category)
    {
        // Yields the first item whose category parses to the given value, or null when none does.
        return errors.FirstOrDefault(x => x.GetErrorCategory() == category);
    }
}
