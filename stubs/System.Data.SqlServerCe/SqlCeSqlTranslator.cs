// Stand-in for System.Data.SqlServerCe (SQL Server Compact 4.0): the SQL it accepts, translated to
// SQLite where the two differ, as far as the program's own statements need it:
//   N'..' literals, TOP (n) / OFFSET .. FETCH, GETDATE(), @@IDENTITY, ISNULL, LEN, DATALENGTH,
//   CHARINDEX, SUBSTRING, REPLICATE, DATEPART, DATEADD, DATEDIFF, CONVERT, string '+' next to a string,
//   dbo. prefixes, CREATE TABLE with IDENTITY(seed, step) columns (INTEGER PRIMARY KEY AUTOINCREMENT)
//   and case-insensitive text columns, ALTER TABLE .. ADD with several columns, SET IDENTITY_INSERT,
//   DROP INDEX table.index, [NON]CLUSTERED. ALTER COLUMN and ADD/DROP CONSTRAINT have no SQLite
//   form; SQLite keeps any value in any column, so they are left out.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeSqlTranslator
    {
        enum K { Space, Comment, Str, Ident, Word, Number, Param, Punct }

        sealed class T
        {
            public K Kind; public string Text;
            public T(K kind, string text) { Kind = kind; Text = text; }
            public bool Is(string word) => (Kind == K.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            public bool P(string punct) => Kind == K.Punct && Text == punct;
            public bool Blank => Kind == K.Space || Kind == K.Comment;
            public override string ToString() => Text;
        }

        public static string Translate(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql)) return sql ?? "";
            var statements = new List<string>();
            foreach (var st in SplitStatements(Tokenize(sql)))
            {
                var t = Statement(st);
                if (t != null && t.Any(x => !x.Blank)) statements.Add(Join(t).Trim());
            }
            return statements.Count == 0 ? "SELECT 0 WHERE 0" : string.Join(";\n", statements);
        }

        #region Tokens
        static List<T> Tokenize(string s)
        {
            var list = new List<T>();
            int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                int start = i;
                if (char.IsWhiteSpace(c)) { while (i < n && char.IsWhiteSpace(s[i])) i++; list.Add(new T(K.Space, s.Substring(start, i - start))); }
                else if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; list.Add(new T(K.Comment, s.Substring(start, i - start))); }
                else if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; list.Add(new T(K.Comment, s.Substring(start, i - start))); }
                else if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'' && (i == 0 || !IsWordChar(s[i - 1]))))
                {
                    if (c != '\'') { i++; start = i; } // N'..' → '..'
                    i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else { i++; break; } } else i++; }
                    list.Add(new T(K.Str, s.Substring(start, i - start)));
                }
                else if (c == '[') { int e = s.IndexOf(']', i); i = e < 0 ? n : e + 1; list.Add(new T(K.Ident, s.Substring(start, i - start))); }
                else if (c == '"') { int e = s.IndexOf('"', i + 1); i = e < 0 ? n : e + 1; list.Add(new T(K.Ident, s.Substring(start, i - start))); }
                else if (c == '@') { i++; while (i < n && (IsWordChar(s[i]) || s[i] == '@')) i++; list.Add(new T(K.Param, s.Substring(start, i - start))); }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))) { while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.')) i++; list.Add(new T(K.Number, s.Substring(start, i - start))); }
                else if (IsWordChar(c)) { while (i < n && IsWordChar(s[i])) i++; list.Add(new T(K.Word, s.Substring(start, i - start))); }
                else
                {
                    int len = i + 1 < n && (s.Substring(i, 2) is "<>" or "<=" or ">=" or "!=" or "||") ? 2 : 1;
                    i += len; list.Add(new T(K.Punct, s.Substring(start, len)));
                }
            }
            return list;
        }

        static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$';

        static IEnumerable<List<T>> SplitStatements(List<T> tokens)
        {
            var cur = new List<T>();
            int depth = 0;
            bool lineStart = true;
            foreach (var t in tokens)
            {
                if (t.P("(")) depth++;
                else if (t.P(")")) depth--;
                if (depth == 0 && (t.P(";") || (t.Is("GO") && lineStart)))
                {
                    yield return cur; cur = new List<T>(); lineStart = false; continue;
                }
                if (t.Kind == K.Space) { if (t.Text.Contains("\n")) lineStart = true; }
                else if (t.Kind != K.Comment) lineStart = false;
                cur.Add(t);
            }
            yield return cur;
        }

        static string Join(IEnumerable<T> tokens)
        {
            var sb = new StringBuilder();
            foreach (var t in tokens) sb.Append(t.Text);
            return sb.ToString();
        }

        static int Next(List<T> t, int i) { i++; while (i < t.Count && t[i].Blank) i++; return i; }
        static int Prev(List<T> t, int i) { i--; while (i >= 0 && t[i].Blank) i--; return i; }

        /// <summary>The index of the parenthesis closing the one at open.</summary>
        static int Close(List<T> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].P("(")) depth++;
                else if (t[i].P(")") && --depth == 0) return i;
            }
            return t.Count - 1;
        }

        /// <summary>The comma-separated parts between the parentheses at open and close.</summary>
        static List<List<T>> Args(List<T> t, int open, int close)
        {
            var args = new List<List<T>> { new List<T>() };
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (t[i].P("(")) depth++;
                else if (t[i].P(")")) depth--;
                if (depth == 0 && t[i].P(",")) { args.Add(new List<T>()); continue; }
                args[args.Count - 1].Add(t[i]);
            }
            return args;
        }

        static List<T> Raw(string text) => new List<T> { new T(K.Word, text) };
        static string Text(List<T> t) => Join(t).Trim();
        #endregion

        #region Statements
        static List<T> Statement(List<T> t)
        {
            int first = Next(t, -1);
            if (first >= t.Count) return t;
            // In SQL Server Compact, an explicit value for an IDENTITY column fails unless
            // IDENTITY_INSERT is ON. Here the statement is simply dropped, and SQLite's INTEGER
            // PRIMARY KEY accepts explicit values whether or not it was set.
            if (t[first].Is("SET") && Next(t, first) < t.Count && t[Next(t, first)].Is("IDENTITY_INSERT")) return null;
            t = Expressions(t);
            first = Next(t, -1);
            if (t[first].Is("CREATE")) return Create(t, first);
            if (t[first].Is("ALTER")) return Alter(t, first);
            if (t[first].Is("DROP") && Next(t, first) < t.Count && t[Next(t, first)].Is("INDEX")) return DropIndex(t, Next(t, first));
            return t;
        }

        /// <summary>Function calls, literals and clauses that differ, at every depth.</summary>
        static List<T> Expressions(List<T> t)
        {
            var o = new List<T>();
            for (int i = 0; i < t.Count; i++)
            {
                var x = t[i];
                // dbo.name → name
                if ((x.Is("dbo") || x.Text.Equals("[dbo]", StringComparison.OrdinalIgnoreCase)) && i + 1 < t.Count && t[i + 1].P(".")) { i++; continue; }
                // last_insert_rowid() gives 0 before any insert on the connection, where SQL
                // Server Compact's @@IDENTITY and SCOPE_IDENTITY() give NULL.
                if (x.Kind == K.Param && x.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { o.Add(new T(K.Word, "last_insert_rowid()")); continue; }
                int open = Next(t, i);
                if (x.Kind == K.Word && open < t.Count && t[open].P("("))
                {
                    int close = Close(t, open);
                    var args = Args(t, open, close).Select(Expressions).ToList();
                    var repl = Function(x.Text.ToUpperInvariant(), args, o);
                    if (repl != null) { o.AddRange(repl); i = close; continue; }
                    o.Add(x);
                    for (int j = i + 1; j < open; j++) o.Add(t[j]);
                    o.Add(t[open]);
                    for (int a = 0; a < args.Count; a++)
                    {
                        if (a > 0) o.Add(new T(K.Punct, ","));
                        o.AddRange(args[a]);
                    }
                    o.Add(t[close]);
                    i = close;
                    continue;
                }
                if (x.P("(") )
                {
                    int close = Close(t, i);
                    o.Add(x);
                    o.AddRange(Expressions(t.GetRange(i + 1, close - i - 1)));
                    if (close > i && close < t.Count && t[close].P(")")) o.Add(t[close]);
                    i = close;
                    continue;
                }
                o.Add(x);
            }
            o = Top(o);
            return Concat(o);
        }

        static string DatePart(string part)
        {
            switch (part.Trim().Trim('\'').ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                default: return part.Trim().ToLowerInvariant();
            }
        }

        /// <summary>A date argument; the number 0 is SQL Server's day zero, 1900-01-01.</summary>
        static string DateArg(List<T> arg) { var s = Text(arg); return s == "0" ? "'1900-01-01'" : s; }

        static List<T> Function(string name, List<List<T>> a, List<T> before)
        {
            switch (name)
            {
                case "GETDATE":
                case "GETUTCDATE":
                case "SYSDATETIME":
                    // SQLite's datetime() yields whole seconds as text, so the milliseconds that
                    // SQL Server Compact keeps in GETDATE() are lost here.
                    var now = name == "GETUTCDATE" ? "datetime('now')" : "datetime('now','localtime')";
                    int p = Prev(before, before.Count);
                    return Raw(p >= 0 && before[p].Is("DEFAULT") ? "(" + now + ")" : now);
                case "SCOPE_IDENTITY": return Raw("last_insert_rowid()");
                case "ISNULL": return Raw($"IFNULL({Text(a[0])}, {Text(a[1])})");
                case "LEN": return Raw($"LENGTH(RTRIM({Text(a[0])}))");
                // This counts the bytes of the text as SQLite stores it, UTF-8 by default, so
                // 'abc' gives 3. SQL Server Compact stores text only as Unicode, so there an
                // nvarchar 'abc' gives 6.
                case "DATALENGTH": return Raw($"LENGTH(CAST({Text(a[0])} AS BLOB))");
                case "CHARINDEX": return a.Count > 2
                    ? Raw($"(CASE WHEN INSTR(SUBSTR({Text(a[1])}, {Text(a[2])}), {Text(a[0])}) > 0 THEN INSTR(SUBSTR({Text(a[1])}, {Text(a[2])}), {Text(a[0])}) + ({Text(a[2])}) - 1 ELSE 0 END)")
                    : Raw($"INSTR({Text(a[1])}, {Text(a[0])})");
                case "SUBSTRING": return Raw($"SUBSTR({string.Join(", ", a.Select(Text))})");
                case "REPLICATE": return Raw($"REPLACE(HEX(ZEROBLOB({Text(a[1])})), '00', {Text(a[0])})");
                case "YEAR": return Raw($"CAST(strftime('%Y', {DateArg(a[0])}) AS INTEGER)");
                case "MONTH": return Raw($"CAST(strftime('%m', {DateArg(a[0])}) AS INTEGER)");
                case "DAY": return Raw($"CAST(strftime('%d', {DateArg(a[0])}) AS INTEGER)");
                case "DATEPART":
                    {
                        string d = DateArg(a[1]);
                        switch (DatePart(Text(a[0])))
                        {
                            case "year": return Raw($"CAST(strftime('%Y', {d}) AS INTEGER)");
                            case "quarter": return Raw($"((CAST(strftime('%m', {d}) AS INTEGER) + 2) / 3)");
                            case "month": return Raw($"CAST(strftime('%m', {d}) AS INTEGER)");
                            case "dayofyear": return Raw($"CAST(strftime('%j', {d}) AS INTEGER)");
                            case "day": return Raw($"CAST(strftime('%d', {d}) AS INTEGER)");
                            // %W numbers weeks from the first Monday of the year, starting at 00.
                            // SQL Server's default starts week 1 on 1 January and each new week on
                            // Sunday. So the two can differ: 2023-01-02, a Monday, gives 2 here
                            // but 1 in SQL Server Compact.
                            case "week": return Raw($"(CAST(strftime('%W', {d}) AS INTEGER) + 1)");
                            case "weekday": return Raw($"(CAST(strftime('%w', {d}) AS INTEGER) + 1)");
                            case "hour": return Raw($"CAST(strftime('%H', {d}) AS INTEGER)");
                            case "minute": return Raw($"CAST(strftime('%M', {d}) AS INTEGER)");
                            case "second": return Raw($"CAST(strftime('%S', {d}) AS INTEGER)");
                            default: return Raw($"CAST(strftime('%f', {d}) * 1000 AS INTEGER) % 1000");
                        }
                    }
                case "DATEADD":
                    {
                        string n = Text(a[1]), d = DateArg(a[2]), part = DatePart(Text(a[0]));
                        if (part == "quarter") { part = "month"; n = $"3 * ({n})"; }
                        if (part == "week") { part = "day"; n = $"7 * ({n})"; }
                        if (part == "dayofyear" || part == "weekday") part = "day";
                        if (part == "millisecond") { part = "second"; n = $"({n}) / 1000.0"; }
                        // SQLite's month and year modifiers roll an overflowing day over, so
                        // DATEADD(month, 1, '2023-01-31') gives 2023-03-03 here, while SQL Server
                        // Compact clamps it to 2023-02-28. datetime() also drops fractions of a
                        // second, so millisecond steps below one second have no effect.
                        return Raw($"datetime({d}, ({n}) || ' {part}s')");
                    }
                case "DATEDIFF":
                    {
                        string x = DateArg(a[1]), y = DateArg(a[2]);
                        switch (DatePart(Text(a[0])))
                        {
                            case "year": return Raw($"(CAST(strftime('%Y', {y}) AS INTEGER) - CAST(strftime('%Y', {x}) AS INTEGER))");
                            case "quarter": return Raw($"((CAST(strftime('%Y', {y}) AS INTEGER) * 4 + (CAST(strftime('%m', {y}) AS INTEGER) + 2) / 3) - (CAST(strftime('%Y', {x}) AS INTEGER) * 4 + (CAST(strftime('%m', {x}) AS INTEGER) + 2) / 3))");
                            case "month": return Raw($"((CAST(strftime('%Y', {y}) AS INTEGER) * 12 + CAST(strftime('%m', {y}) AS INTEGER)) - (CAST(strftime('%Y', {x}) AS INTEGER) * 12 + CAST(strftime('%m', {x}) AS INTEGER)))");
                            case "week": return Raw($"(CAST((julianday(date({y}, '-' || strftime('%w', {y}) || ' days')) - julianday(date({x}, '-' || strftime('%w', {x}) || ' days'))) AS INTEGER) / 7)");
                            case "hour": return Raw($"(CAST(julianday(strftime('%Y-%m-%d %H:00:00', {y})) * 24 + 0.5 AS INTEGER) - CAST(julianday(strftime('%Y-%m-%d %H:00:00', {x})) * 24 + 0.5 AS INTEGER))");
                            case "minute": return Raw($"(CAST(julianday(strftime('%Y-%m-%d %H:%M:00', {y})) * 1440 + 0.5 AS INTEGER) - CAST(julianday(strftime('%Y-%m-%d %H:%M:00', {x})) * 1440 + 0.5 AS INTEGER))");
                            case "second": return Raw($"(CAST(strftime('%s', {y}) AS INTEGER) - CAST(strftime('%s', {x}) AS INTEGER))");
                            // millisecond also reaches this default, so DATEDIFF(ms, ...) counts
                            // days here, not milliseconds as in SQL Server Compact.
                            default: return Raw($"CAST(julianday(date({y})) - julianday(date({x})) AS INTEGER)");
                        }
                    }
                case "CAST":
                    {
                        // CAST(x AS nvarchar(n)) is text: one token, so that '+' next to it joins strings.
                        int depth = 0, asAt = -1;
                        for (int k = 0; k < a[0].Count; k++)
                        {
                            if (a[0][k].P("(")) depth++; else if (a[0][k].P(")")) depth--;
                            else if (depth == 0 && a[0][k].Is("AS")) asAt = k;
                        }
                        if (a.Count != 1 || asAt < 0) return null;
                        string v = Text(a[0].GetRange(0, asAt)), type = Text(a[0].GetRange(asAt + 1, a[0].Count - asAt - 1));
                        string lower = type.Trim('[', ']').ToLowerInvariant();
                        return Raw(lower.Contains("char") || lower.Contains("text") ? $"CAST({v} AS TEXT)" : $"CAST({v} AS {type})");
                    }
                case "CONVERT":
                    {
                        string type = Text(a[0]).ToLowerInvariant(), v = Text(a[1]);
                        string style = a.Count > 2 ? Text(a[2]) : null;
                        if (type.StartsWith("nvarchar") || type.StartsWith("varchar") || type.StartsWith("nchar") || type.StartsWith("char") || type.StartsWith("ntext"))
                        {
                            switch (style)
                            {
                                case "103": return Raw($"strftime('%d/%m/%Y', {v})");
                                case "104": return Raw($"strftime('%d.%m.%Y', {v})");
                                case "112": return Raw($"strftime('%Y%m%d', {v})");
                                case "120": return Raw($"strftime('%Y-%m-%d %H:%M:%S', {v})");
                                case "23": return Raw($"strftime('%Y-%m-%d', {v})");
                                // Any style other than the five above, such as 101, returns the
                                // value's stored text unchanged instead of the format SQL Server
                                // Compact gives for that style.
                                default: return Raw($"CAST({v} AS TEXT)");
                            }
                        }
                        if (type.StartsWith("datetime") || type == "date") return Raw(type == "date" ? $"date({v})" : $"datetime({v})");
                        return Raw($"CAST({v} AS {Text(a[0])})");
                    }
                default: return null;
            }
        }

        /// <summary>SELECT [DISTINCT] TOP (n) ... → SELECT [DISTINCT] ... LIMIT n; OFFSET n ROWS FETCH NEXT m ROWS ONLY → LIMIT m OFFSET n.</summary>
        static List<T> Top(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = Next(t, i);
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j = Next(t, j);
                if (j >= t.Count || !t[j].Is("TOP")) continue;
                int k = Next(t, j), end;
                string n;
                if (k < t.Count && t[k].P("(")) { end = Close(t, k); n = "(" + Join(t.GetRange(k + 1, end - k - 1)).Trim() + ")"; }
                else { end = k; n = t[k].Text; }
                t.RemoveRange(j, end - j + 1);
                // The end of this SELECT: the parenthesis closing its level, or the end of the statement.
                int depth = 0, at = t.Count;
                for (int m = i + 1; m < t.Count; m++)
                {
                    if (t[m].P("(")) depth++;
                    else if (t[m].P(")") && --depth < 0) { at = m; break; }
                }
                while (at > 0 && t[at - 1].Blank) at--;
                t.Insert(at, new T(K.Word, " LIMIT " + n));
            }
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("OFFSET")) continue;
                int a = Next(t, i), rows = Next(t, a);
                if (rows >= t.Count || !(t[rows].Is("ROWS") || t[rows].Is("ROW"))) continue;
                int f = Next(t, rows);
                string offset = t[a].Text, limit = "-1";
                int end = rows;
                if (f < t.Count && t[f].Is("FETCH"))
                {
                    int nx = Next(t, f), cnt = Next(t, nx), r2 = Next(t, cnt), only = Next(t, r2);
                    limit = t[cnt].Text; end = only;
                }
                t.RemoveRange(i, end - i + 1);
                t.Insert(i, new T(K.Word, "LIMIT " + limit + " OFFSET " + offset));
            }
            return t;
        }

        /// <summary>'+' next to a string literal or a text conversion joins strings: '||'.</summary>
        static List<T> Concat(List<T> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].P("+")) continue;
                int p = Prev(t, i), n = Next(t, i);
                // Only literals and these conversions are recognised as text. A '+' between two
                // text columns or parameters therefore stays SQLite's numeric addition, where SQL
                // Server Compact would join the strings.
                bool text(T x) => x != null && (x.Kind == K.Str || x.Text.EndsWith(" AS TEXT)") || x.Text.StartsWith("strftime(", StringComparison.Ordinal) && !x.Text.EndsWith("AS INTEGER)") || x.Text.StartsWith("CAST(") && x.Text.EndsWith(" AS TEXT)"));
                if (text(p >= 0 ? t[p] : null) || text(n < t.Count ? t[n] : null)) t[i] = new T(K.Punct, "||");
            }
            return t;
        }

        static List<T> Create(List<T> t, int first)
        {
            // CREATE [UNIQUE] [NON]CLUSTERED INDEX → no clustering words
            t.RemoveAll(x => x.Is("NONCLUSTERED") || x.Is("CLUSTERED"));
            int i = Next(t, first);
            if (!t[i].Is("TABLE")) return t;
            int name = Next(t, i), open = Next(t, name);
            if (open >= t.Count || !t[open].P("(")) return t;
            string table = Unquote(t[name].Text);
            int close = Close(t, open);
            var defs = Args(t, open, close);
            string seedSql = null;
            // Primary key constraint of the table: [CONSTRAINT name] PRIMARY KEY (col)
            var identity = defs.FirstOrDefault(d => d.Any(x => x.Is("IDENTITY")));
            if (identity != null)
            {
                string idcol = Unquote(identity.First(x => !x.Blank).Text);
                int ix = identity.FindIndex(x => x.Is("IDENTITY"));
                long seed = 1;
                int po = Next(identity, ix);
                if (po < identity.Count && identity[po].P("("))
                {
                    int pc = Close(identity, po);
                    var sa = Args(identity, po, pc);
                    // Only the seed is read, and the step of IDENTITY(seed, step) is discarded.
                    // SQLite's AUTOINCREMENT always adds 1, while SQL Server Compact adds the
                    // declared step.
                    long.TryParse(Text(sa[0]), NumberStyles.Integer, CultureInfo.InvariantCulture, out seed);
                    identity.RemoveRange(po, pc - po + 1);
                }
                identity.RemoveAt(ix);
                string pkName = null;
                for (int d = defs.Count - 1; d >= 0; d--)
                {
                    var def = defs[d];
                    int pk = def.FindIndex(x => x.Is("PRIMARY"));
                    if (pk < 0 || def == identity) continue;
                    int cstart = def.FindIndex(x => !x.Blank);
                    if (!def[cstart].Is("CONSTRAINT") && !def[cstart].Is("PRIMARY")) continue;
                    var cols = def.Where(x => x.Kind == K.Ident || x.Kind == K.Word).Select(x => Unquote(x.Text)).ToList();
                    if (!cols.Any(c => c.Equals(idcol, StringComparison.OrdinalIgnoreCase))) continue;
                    if (def[cstart].Is("CONSTRAINT")) pkName = Text(new List<T> { def[Next(def, cstart)] });
                    defs.RemoveAt(d);
                }
                // name INTEGER [CONSTRAINT x] PRIMARY KEY AUTOINCREMENT, the rest of its column definition kept
                int typeAt = Next(identity, identity.FindIndex(x => !x.Blank));
                identity[typeAt] = new T(K.Word, "INTEGER");
                int tp = Next(identity, typeAt);
                if (tp < identity.Count && identity[tp].P("(")) identity.RemoveRange(tp, Close(identity, tp) - tp + 1);
                int inlinePk = identity.FindIndex(x => x.Is("PRIMARY"));
                if (inlinePk >= 0)
                {
                    int key = Next(identity, inlinePk);
                    identity.Insert(key + 1, new T(K.Word, " AUTOINCREMENT"));
                }
                else identity.Add(new T(K.Word, (pkName != null ? " CONSTRAINT " + pkName : "") + " PRIMARY KEY AUTOINCREMENT"));
                if (seed != 1) seedSql = $"INSERT INTO sqlite_sequence (name, seq) VALUES ('{table.Replace("'", "''")}', {seed - 1})";
            }
            foreach (var def in defs) TextColumn(def);
            var o = t.GetRange(0, open + 1);
            for (int d = 0; d < defs.Count; d++)
            {
                if (d > 0) o.Add(new T(K.Punct, ","));
                o.AddRange(defs[d]);
            }
            o.AddRange(t.GetRange(close, t.Count - close));
            if (seedSql != null) o.Add(new T(K.Word, ";\n" + seedSql));
            return o;
        }

        /// <summary>Text columns compare without regard to case, as in SQL Server Compact.</summary>
        static void TextColumn(List<T> def)
        {
            int n = def.FindIndex(x => !x.Blank);
            if (n < 0 || def[n].Is("CONSTRAINT") || def[n].Is("PRIMARY") || def[n].Is("FOREIGN") || def[n].Is("UNIQUE") || def[n].Is("CHECK")) return;
            int type = Next(def, n);
            if (type >= def.Count) return;
            var tn = def[type].Text.ToLowerInvariant();
            // SQLite's NOCASE folds only ASCII letters, so 'É' and 'é' still compare as different
            // here, unlike under SQL Server Compact's default case-insensitive collation.
            if ((tn.Contains("char") || tn.Contains("text")) && !def.Any(x => x.Is("COLLATE")))
                def.Add(new T(K.Word, " COLLATE NOCASE"));
        }

        static List<T> Alter(List<T> t, int first)
        {
            int tab = Next(t, first);
            if (tab >= t.Count || !t[tab].Is("TABLE")) return t;
            int name = Next(t, tab), verb = Next(t, name);
            if (verb >= t.Count) return t;
            int what = Next(t, verb);
            if (t[verb].Is("ALTER") || (what < t.Count && t[what].Is("CONSTRAINT") && (t[verb].Is("ADD") || t[verb].Is("DROP")))) return null;
            if (t[verb].Is("ADD"))
            {
                // ALTER TABLE t ADD a int, b nvarchar(10) → one ALTER TABLE .. ADD COLUMN each
                var head = Join(t.GetRange(0, verb)).Trim();
                var cols = new List<List<T>> { new List<T>() };
                int depth = 0;
                for (int i = verb + 1; i < t.Count; i++)
                {
                    if (t[i].P("(")) depth++; else if (t[i].P(")")) depth--;
                    if (depth == 0 && t[i].P(",")) { cols.Add(new List<T>()); continue; }
                    cols[cols.Count - 1].Add(t[i]);
                }
                var parts = new List<string>();
                foreach (var c in cols)
                {
                    int f = c.FindIndex(x => !x.Blank);
                    if (f >= 0 && c[f].Is("COLUMN")) c.RemoveAt(f);
                    TextColumn(c);
                    parts.Add(head + " ADD COLUMN " + Join(c).Trim());
                }
                return Raw(string.Join(";\n", parts));
            }
            return t;
        }

        static List<T> DropIndex(List<T> t, int index)
        {
            int a = Next(t, index), dot = Next(t, a), b = Next(t, dot);
            if (b < t.Count && t[dot].P(".")) t.RemoveRange(a, b - a);
            return t;
        }

        static string Unquote(string s) => s.Trim().Trim('[', ']', '"', '`');
        #endregion
    }
}
