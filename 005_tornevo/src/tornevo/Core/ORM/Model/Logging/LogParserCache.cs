using System.Reflection;

namespace tornevo.Core.ORM.Model.Logging
{
    /// <summary>
    /// Helper class to remove the static generic duplication per empty type T in LogRenderInfo<T>
    /// </summary>
    internal static class LogParserCache<T> where T : ILogType
    {
        /// <summary>
        /// Built once per closed type T by the static constructor, one entry per property carrying
        /// LogLinePropertyAttribute, ordered by the attribute's Position.
        /// </summary>
        public static readonly List<PropertyParser<T>> Parsers;


        static LogParserCache()
        {
            Parsers = [];
            // Only the first LogLinePropertyAttribute on each property is used; properties without
            // one are dropped before ordering.
            var props = typeof(T)
                        .GetProperties()
                        .Select(prop => new PropertyAttributePair<PropertyInfo, LogLinePropertyAttribute>(prop, prop.GetCustomAttributes(typeof(LogLinePropertyAttribute), false).FirstOrDefault() as LogLinePropertyAttribute))
                        .Where(x => x.Attribute != null)
                        .OrderBy(x => x.Attribute!.Position);

            foreach (var prop in props)
            {
                Parsers.Add((instance, value) =>
                {
                    // DateTime values that fail to parse leave the property at its current value
                    // instead of throwing; every other type goes through Convert.ChangeType, which
                    // throws on bad input.
                    if (prop.Property.PropertyType == typeof(DateTime))
                    {
                        if (DateTime.TryParse(value, out var dt))
                            prop.Property.SetValue(instance, dt);
                    }
                    else
                    {
                        prop.Property.SetValue(instance, Convert.ChangeType(value, prop.Property.PropertyType));
                    }
                });
            }

            if (Parsers.Any())
            {
                var lastParser = Parsers.Last();

                // The last parser is wrapped so a tab-containing value is re-split and re-joined
                // before being passed on; RemoveEmptyEntries drops empty fields, so "a\t\tb"
                // reaches the parser as "a\tb".
                Parsers[^1] = (instance, value) =>
                {
                    if (value.Contains("\t"))
                    {
                        var parts = value.Split('\t', StringSplitOptions.RemoveEmptyEntries);
                        // Prepending parts[0] to the rest rebuilds the original order, so the net
                        // effect is only the removal of empty tab fields.
                        var newValue = string.Join("\t", parts.Skip(1).Prepend(parts[0]));
                        lastParser(instance, newValue);
                    }
                    else
                    {
                        lastParser(instance, value);
                    }
                };
            }
        }

        /// <summary>
        /// Parses a log line into the specified log type based on the properties marked with the LogLineProperty attribute.
        /// </summary>
        /// <param name="logType">A new instance of the log type to populate</param>
        /// <param name="parts">The already split log line by tabs</param>
        private static void PopulateLogType(ILogType logType, string[] parts)
        {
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
                    // Matches the first part that begins with Key followed by Delimiter; later
                    // parts with the same key are ignored.
                    var kvPart = parts.FirstOrDefault(p => p.StartsWith(attribute.Key + attribute.Delimiter));
                    if (kvPart != null)
                    {
                        // Splitting into at most two pieces keeps any further delimiters inside
                        // the value, e.g. "a=b=c" with "=" gives "b=c".
                        var value = kvPart.Split(new[] { attribute.Delimiter }, 2, StringSplitOptions.None)[1].Trim();
                        prop.SetValue(logType, Convert.ChangeType(value, prop.PropertyType));
                    }
                }
            }
        }

        public delegate void PropertyParser<T1>(T1 instance, string value);
    }
}

/// <summary>A property with the attribute that drives its parsing (null when it has none).</summary>
internal record PropertyAttributePair<TProp, TAttr>(TProp Property, TAttr Attribute);
