/*
 * Holds the display settings for one table column: numeric flag, width cap, wrap limit, alignment,
 * format and a value serializer. Each setter method returns the same instance, so calls can be
 * chained. Timestamp is a ready-made preset whose serializer formats DateTime values.
 */
using System;
using System.Linq.Expressions;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using Spectre.Console;

namespace tornevo.Core.Output.ConsoleEx;

public class ColumnConfig
{
    public bool IsNumeric { get; set; }

    public int? MaxWidth { get; set; }

    public string Format { get; set; }

    /// <summary>
    /// NoWrap sets this back to 0.
    /// </summary>
    public int MaxLinesWrap { get; set; } = 0;

    public ColumnConfig NoWrap() => SetMaxLinesWrap(0);

    public ColumnConfig SetMaxLinesWrap(int maxLines)
    {
        MaxLinesWrap = maxLines;
        return this;
    }

    public ColumnConfig Align(Justify alignment)
    {
        Alignment = alignment;
        return this;
    }

    public ColumnConfig SetNumeric()
    {
        IsNumeric = true;
        return this;
    }

    public ColumnConfig SetMaxWidth(int maxWidth)
    {
        MaxWidth = maxWidth;
        return this;
    }

    public Func<object, string> Serialize { get; set; }

    private Func<object, string> DefaultSerialize => (v) => v switch
    {
        DateTime dt => dt.ToDefaultString(),
        _ => v.ToDefaultString()
    };

    public Justify? Alignment { get; set; } = Justify.Left;

    /// <summary>
    /// This is one shared static instance, so any change to it is seen by every column that uses
    /// it.
    /// </summary>
    internal static ColumnConfig Timestamp = new ColumnConfig
    {
        Serialize = (v) =>
        {
            if (v is DateTime i)
            {
                // UTC values are converted to local time first, so both the same-day check and the
                // printed hour are local.
                if (i.Kind == DateTimeKind.Utc)
                {
                    i = i.ToLocalTime();
                }
                string format = "HH:mm:ss";
                // The date is shown only for days other than today. For example, a value from
                // yesterday at 14:05:09 prints as yyyy-MM-dd 14:05:09, while one from today prints
                // as 14:05:09.
                if (i.Date != Configuration.Now.Date)
                {
                    format = $"yyyy-MM-dd {format}";
                }
                return i.ToString(format);
            }
            // Any value that is not a DateTime serializes to null.
            return null;
        }
    };
}
