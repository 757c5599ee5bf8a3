/*
 * Wraps one log line as render info. The abstract base passes the message to RenderInfo as Logs
 * content, labels it with its first line unless a label is given, and keeps the stream name and
 * ingestion time. The generic subclass parses the line while it is being constructed. It walks
 * AwsLambdaLog.Instance.LineTypes in order and calls each type's public static MatchesCondition
 * through reflection. It then fills a new instance of the first match from the tab-separated
 * fields, guided by LogLineProperty attributes. Data ends up with zero or one entry.
 */
using System.Reflection;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.Logging;

public abstract class LogRenderInfo: RenderInfo
{
    public string LogStream { get; private set; }

    public LogRenderInfo(string message, string logstream, TextFormatEnum format, DateTime? eventTimestamp = null, DateTime? ingestedTimestamp = null
                         , string? label = null)
        : base(message, format, timestamp: eventTimestamp, contenttype: ContentType.Logs
               , label: label ?? TextUtils.GetFirstLine(message))
    {
        LogStream = logstream;
        IngestedTimestamp = ingestedTimestamp;
    }

    public DateTime? IngestedTimestamp { get; set; }

    /// <summary>
    /// The label here is the one resolved in the constructor, which is the message's first line
    /// when none was given.
    /// </summary>
    public override string ToString() => $"{TimeStamp.ToDefaultString()} {Label}";
}

public class LogRenderInfo<T>: LogRenderInfo where T : ILogType, new()
{
    public ILogLineTypeBase[] Data { get; set; } = [];

    public LogRenderInfo(string logLine, string logstream, TextFormatEnum format, DateTime? eventTimestamp = null, DateTime? ingestedTimestamp = null
                         , string? label = null)
        : base(logLine, logstream, format, eventTimestamp: eventTimestamp, ingestedTimestamp: ingestedTimestamp
               , label: label)
    {
        // Runs after the base constructor, so Label already comes from the raw, unmodified line.
        ParseLogLine(logLine);
    }

    private void ParseLogLine(string logLine)
    {
        // The order of LineTypes decides the result, because both passes below stop at the first
        // type that matches.
        var availableTypes = AwsLambdaLog.Instance.LineTypes;
        var results = new List<ILogLineTypeBase>();

        // 1) Find the matched type & its index into availableTypes
        Type? foundType = null;

        // The first pass gives MatchesCondition the whole unsplit line as a one-element array. It
        // only picks the type whose Label prefix may need rewriting.
        foreach (var type in availableTypes)
        {
            var conditionMethod = type.GetMethod("MatchesCondition", BindingFlags.Static | BindingFlags.Public);
            if (conditionMethod == null) continue;

            bool conditionMet = (bool)conditionMethod.Invoke(null, [new[] { logLine }])!;
            if (!conditionMet) continue;

            foundType = type;
            break;
        }

        // 2) If we found that type, check whether it declares a static label prefix
        if (foundType is not null)
        {
            // Does this type have a static Label const/field? (e.g., "Platform.Team=...").
            var labelField = foundType.GetFields(BindingFlags.Static | BindingFlags.Public)
                                      .FirstOrDefault(f => f.Name == "Label");
            if (labelField is not null)
            {
                string? labelValue = (string?)labelField.GetValue(null);
                // e.g. labelValue = "Platform.Team="

                if (!string.IsNullOrEmpty(labelValue) && logLine.StartsWith(labelValue))
                {
                    // 3) Turn the FIRST space after that label into '\t'
                    //    e.g. "Platform.Team=1.26.3 START RequestId=1234" =>
                    //         "Platform.Team=1.26.3\tSTART RequestId=1234"
                    //
                    //    So the rest of the line splits properly into parts[0..n].

                    int labelLength = labelValue.Length;
                    // The rewrite applies only when a space sits exactly at the prefix end.
                    // TrimStart then removes any further spaces, so with label "X=", "X=  a"
                    // becomes "X=\ta".
                    if (logLine.Length > labelLength && logLine[labelLength] == ' ')
                    {
                        // Replace that single space with a '\t'
                        logLine = logLine.Substring(0, labelLength) + "\t" + logLine.Substring(labelLength + 1).TrimStart();
                    }
                }
            }
        }

        // RemoveEmptyEntries drops the empty strings between adjacent tabs, so positional indexes
        // count only non-empty fields.
        var parts = logLine.Split('\t', StringSplitOptions.RemoveEmptyEntries);

        foreach (var type in availableTypes)
        {
            var conditionMethod = type.GetMethod("MatchesCondition", BindingFlags.Static | BindingFlags.Public);
            if (conditionMethod == null) continue;

            // The second pass matches against the split fields, so the type chosen here can differ
            // from the one found in the first pass.
            bool conditionMet = (bool)conditionMethod.Invoke(null, [parts])!;
            if (!conditionMet) continue;

            // Create the derived log type (e.g. MyCustomLogType)
            var logTypeInstance = Activator.CreateInstance(type) as ILogLineTypeBase;
            // The type needs a public parameterless constructor. A type whose instance is not an
            // ILogLineTypeBase is skipped and the next one is tried.
            if (logTypeInstance == null) continue;

            // Receives the rewritten line, not the fields, and splits it again the same way.
            PopulateLogType(logTypeInstance, logLine);

            results.Add(logTypeInstance);
            break; // Only match the first valid type
        }

        // When no type matches, Data becomes an empty array.
        Data = results.ToArray();
    }

    private void PopulateLogType(ILogLineTypeBase logType, string logLine)
    {
        var parts = logLine.Split('\t', StringSplitOptions.RemoveEmptyEntries);
        var typeProps = logType.GetType().GetProperties()
                               .Where(prop => Attribute.IsDefined(prop, typeof(LogLinePropertyAttribute)));

        foreach (var prop in typeProps)
        {
            var attribute = prop.GetCustomAttributes(typeof(LogLinePropertyAttribute), false)
                                .FirstOrDefault() as LogLinePropertyAttribute;
            if (attribute == null)
                continue;

            if (attribute.IsKeyValue)
            {
                // Key-value fields are found anywhere in the line, in any order. Only the first
                // field starting with Key followed by Delimiter counts.
                var kvPart = parts.FirstOrDefault(p => p.StartsWith(attribute.Key + attribute.Delimiter));
                if (kvPart != null)
                {
                    // Splitting into at most two pieces keeps later delimiters in the value. For
                    // example, with key "A" and delimiter "=", the field "A= x=1" yields "x=1".
                    var value = kvPart.Split([attribute.Delimiter], 2, StringSplitOptions.None)[1].Trim();
                    prop.SetValue(logType, Convert.ChangeType(value, prop.PropertyType));
                }
            }
            else
            {
                // A position beyond the field count leaves the property at its default. Text that
                // Convert.ChangeType cannot convert throws, and the exception propagates out of
                // the constructor.
                if (attribute.Position < parts.Length)
                {
                    var value = parts[attribute.Position];
                    prop.SetValue(logType, Convert.ChangeType(value, prop.PropertyType));
                }
            }
        }
    }
}
