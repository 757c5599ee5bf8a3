/*
 * Text helpers that inspect and rewrite SQL strings. ExtractTableParts builds FROM and JOIN
 * regexes from the caller's identifier quote characters. The insert and replace helpers edit a
 * StringBuilder at the offsets of a SqlPart's Match, so each edit shifts the offsets of every
 * later match in the same builder. StripComments and RemoveComments drop comments while keeping
 * quoted text. NormalizeQueryForKey uses RemoveComments to turn a query into a lowercase,
 * space-collapsed key.
 */
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using alneria.Connectivity;

namespace tornevo.Core.API.Utils
{
    public static class SqlTextUtils
    {
        public static List<alneria.Connectivity.SQLPartTable> ExtractTableParts(this string query, (char k1, char k2) quoteIdentifier, bool search_whereparts)
        {
            string k1 = quoteIdentifier.k1.ToString(), k2 = quoteIdentifier.k2.ToString();
            // A quoted identifier starting with an underscore, such as [_x] with quotes '[' and
            // ']', makes the method return null instead of a list.
            if (Regex.Matches(query, "\\" + k1 + "_(.*?)\\" + k2).Count > 0)
                return null;

            // Group 1 is FROM, group 2 the lazily captured quoted name, group 3 an optional "as",
            // group 4 the following token, and group 5 WHERE. With search_whereparts, the greedy
            // [\s\S]* reaches the last WHERE in the query. For example, "FROM [Orders] AS o WHERE"
            // gives Orders and o.
            var regfrom = (new[] { "(FROM)\\s*\\" + k1 + "(\\S*?)\\" + k2
                                    , "(\\s*as\\s*)?(\\S*)"
                                    , search_whereparts ? "[\\s\\S]*(WHERE)" : null }).ToText("", true);
            var matchesfrom = Regex.Matches(query, regfrom, RegexOptions.IgnoreCase);

            // Same group layout as the FROM pattern, but the lazy [\s\S]*? stops at the first ON
            // after the join.
            var regjoin = (new[] { "(JOIN)\\s*\\" + k1 + "(\\S*?)\\" + k2
                                    , "(\\s*as\\s*)?(\\S*)"
                                    , search_whereparts ? "[\\s\\S]*" + "?(ON)" : null }).ToText("", true); // *? match minimum, `at first which works`
            var matchesjoin = Regex.Matches(query, regjoin, RegexOptions.IgnoreCase);

            // Union keeps FROM matches before JOIN matches in the resulting order.
            var mergedmatches = matchesfrom.Cast<Match>().Union(matchesjoin.Cast<Match>()).ToList();

            // Groups 2, 4 and 5 are the table name, the token after the optional "as", and the
            // WHERE or ON keyword group.
            var tableparts = mergedmatches.Cast<Match>().Select(x => new SQLPartTable(x.Groups[2], x.Groups[4], x.Groups[5])).ToList();

            return tableparts;
        }

        /// <summary>
        /// Inserts directly after the matched text; a part without a Match leaves the builder
        /// unchanged.
        /// </summary>
        public static void InsertTextAfter(StringBuilder sb, SqlPart sqlpart, string text)
        {
            var m = sqlpart.Match;

            if (m != null)
            {
                int insertPosition = m.Index + m.Length;
                sb.Insert(insertPosition, text);
            }
        }

        public static void InsertTextBefore(StringBuilder sb, SqlPart sqlpart, string text)
        {
            var m = sqlpart.Match;

            if (m != null)
            {
                int insertPosition = m.Index;
                sb.Insert(insertPosition, text);
            }
        }

        /// <summary>
        /// Removes oldtext.Length characters starting at position_start without checking that they
        /// equal oldtext.
        /// </summary>
        public static void ReplaceWith(this StringBuilder sb, int position_start, string oldtext, string newtext)
        {
            sb.Remove(position_start, oldtext.Length);
            sb.Insert(position_start, newtext);
        }

        public static void ReplaceWith(this StringBuilder sb, SqlPart sqlpart, string newtext)
        {
            var m = sqlpart.Match;
            if (m != null)
                sb.ReplaceWith(m.Index, m.Value, newtext);
        }

        /// <summary>
        /// A single alternation lets double-quoted and verbatim strings be matched as whole tokens
        /// and returned unchanged, so comment markers inside them survive. Line comments become a
        /// newline to keep lines apart, and block comments vanish. A line comment with no trailing
        /// newline is not matched.
        /// </summary>
        public static string StripComments(string input)
        {
            var blockComments = @"/\*(.*?)\*/";
            var lineComments = @"(--|//)(.*?)\r?\n";
            var strings = @"\""((\\[^\n]|[^\""\n])*)\""";
            var verbatimStrings = @"@(\""[^\""]*\"")+";

            string noComments = Regex.Replace(input, blockComments + "|" + lineComments + "|" + strings + "|" + verbatimStrings, me =>
            {
                if (me.Value.StartsWith("/*") || me.Value.StartsWith("//") || me.Value.StartsWith("--"))
                    return me.Value.StartsWith("//") || me.Value.StartsWith("--") ? Environment.NewLine : "";

                return me.Value;

            }, RegexOptions.Singleline);

            return noComments;
        }

        /// <summary>
        /// Example: "SELECT  a , b FROM t WHERE x = 1" becomes "select a,b from t where x=1". Null
        /// or empty input gives an empty string.
        /// </summary>
        public static string NormalizeQueryForKey(string query, bool removeComments = true)
        {
            if (string.IsNullOrEmpty(query))
                return string.Empty;

            if (removeComments)
            {
                query = RemoveComments(query);
            }

            // Lowercasing also affects string literal contents, so queries that differ only in
            // literal case produce the same key.
            var normalized = query.ToLower();
            
            normalized = Regex.Replace(normalized, @"\s+", " ");
            
            var operators = new[] { "=", "<", ">", "<=", ">=", "<>", "!=", ",", ".", "(", ")" };
            foreach (var op in operators)
            {
                normalized = normalized.Replace($" {op}", op);
                normalized = normalized.Replace($"{op} ", op);
            }

            return normalized.Trim();
        }

        private static string RemoveComments(string sql)
        {
            var sb = new System.Text.StringBuilder(sql.Length);
            bool inString = false;
            bool inLineComment = false;
            bool inBlockComment = false;
            
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                char? next = i < sql.Length - 1 ? sql[i + 1] : null;
                
                if (c == '\'' && !inLineComment && !inBlockComment)
                {
                    inString = !inString;
                    sb.Append(c);
                    continue;
                }
                
                if (c == '-' && next == '-' && !inString && !inBlockComment)
                {
                    inLineComment = true;
                    // Skips the second character of the two-character marker.
                    i++;
                    continue;
                }
                
                if ((c == '\r' || c == '\n') && inLineComment)
                {
                    inLineComment = false;
                    // The newline ending a line comment is replaced by one space, so words on
                    // either side stay separated.
                    sb.Append(' ');
                    continue;
                }
                
                if (c == '/' && next == '*' && !inString && !inLineComment)
                {
                    inBlockComment = true;
                    i++;
                    continue;
                }
                
                if (c == '*' && next == '/' && inBlockComment)
                {
                    inBlockComment = false;
                    i++;
                    continue;
                }
                
                if (!inLineComment && !inBlockComment)
                {
                    sb.Append(c);
                }
            }
            
            return sb.ToString();
        }
    }
}
