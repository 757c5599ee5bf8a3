using System.Text.RegularExpressions;

namespace alneria.Connectivity
{
    /// <summary>
    /// A sql table/alias with matching metadata.
    /// </summary>
    public class SQLPartTable
    {
        public SqlPart? AliasPart { get; set; }
        /// <summary>
        /// Null whenever no alias part was set.
        /// </summary>
        public string? Alias { get => AliasPart?.Value; }
        public SqlPart? TablePart { get; set; }
        public string? Table { get => TablePart?.Value; }
        public SqlPart? WherePart { get; set; }

        /// <summary>
        /// Creates a new table without regular expression match data.
        /// </summary>
        public SQLPartTable(string table, string? alias = null)
        {
            // There is no regex group here, so Position reads -1.
            TablePart = new(table, null);

            // A blank or whitespace alias is dropped, which leaves Alias null, so WithAlias adds
            // no prefix.
            if (!string.IsNullOrWhiteSpace(alias))
                AliasPart = new(alias, null);
        }
        /// <summary>
        /// Creates a new table with regular expression match data.
        /// </summary>
        public SQLPartTable(System.Text.RegularExpressions.Group table, System.Text.RegularExpressions.Group? alias = null, System.Text.RegularExpressions.Group? where = null)
        {
            TablePart = new(table.Value, table);

            // An alias group that matched nothing or only whitespace counts as having no alias.
            if (alias != null && !string.IsNullOrWhiteSpace(alias.Value))
                AliasPart = new(alias.Value, alias);

            // An empty where group is still kept, unlike the alias.
            if (where != null)
                WherePart = new(where.Value, where);
        }

        /// <summary>
        /// Returns the name, prefixed with the alias when one is set.
        /// </summary>
        public string WithAlias(string name, string separator = ".") => Alias != null ? Alias + separator + name : name;

    }

    /// <summary>
    /// A piece of SQL text, with the regex group it came from when there is one.
    /// </summary>
    public class SqlPart
    {
        public SqlPart(string value, Group? match)
        {
            Value = value;
            Match = match;
        }

        /// <summary>
        /// The offset in the source text, or -1 when the part was built without a match.
        /// </summary>
        public int Position => Match?.Index ?? -1;
        /// <summary>
        /// Follows Value, so it stops matching the source once Value is changed.
        /// </summary>
        public int Length => Value.Length;
        public string Value { get; set; }
        public Group? Match { get; set; }
    }
}
