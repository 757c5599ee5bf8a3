// Stand-in for DevExpress (v24.2 API): the criteria language (DevExpress.Data.Filtering) that turns filters into
// SQL WHERE text and evaluates them over rows, with the where-generator base of DevExpress.Xpo.DB.Helpers
// and the SQL Server formatter of DevExpress.Data.Db.
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;
using System.Text;

namespace DevExpress.Data.Filtering
{
    public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Like, BitwiseAnd, BitwiseOr, BitwiseXor, Divide, Modulo, Multiply, Plus, Minus }
    public enum UnaryOperatorType { BitwiseNot, Plus, Minus, Not, IsNull }
    public enum GroupOperatorType { And, Or }
    public enum FunctionOperatorType
    {
        None, Custom, CustomNonDeterministic, Iif, IsNull, IsNullOrEmpty, Trim, Len, Substring, Upper, Lower, Concat, Ascii, Char, ToStr, Replace,
        Reverse, Insert, CharIndex, Remove, Abs, Sqr, Cos, Sin, Atn, Exp, Log, Rnd, Tan, Power, Sign, Round, Ceiling, Floor, Max, Min,
        Acos, Asin, Atn2, BigMul, Cosh, Log10, Sinh, Tanh, PadLeft, PadRight, StartsWith, EndsWith, Contains, ToInt, ToLong, ToFloat,
        ToDouble, ToDecimal, LocalDateTimeThisYear, LocalDateTimeThisMonth, LocalDateTimeLastWeek, LocalDateTimeThisWeek,
        LocalDateTimeYesterday, LocalDateTimeToday, LocalDateTimeNow, LocalDateTimeTomorrow, LocalDateTimeDayAfterTomorrow,
        LocalDateTimeNextWeek, LocalDateTimeTwoWeeksAway, LocalDateTimeNextMonth, LocalDateTimeNextYear, IsOutlookIntervalBeyondThisYear,
        IsOutlookIntervalLaterThisYear, IsOutlookIntervalLaterThisMonth, IsOutlookIntervalNextWeek, IsOutlookIntervalLaterThisWeek,
        IsOutlookIntervalTomorrow, IsOutlookIntervalToday, IsOutlookIntervalYesterday, IsOutlookIntervalEarlierThisWeek,
        IsOutlookIntervalLastWeek, IsOutlookIntervalEarlierThisMonth, IsOutlookIntervalEarlierThisYear, IsOutlookIntervalPriorThisYear,
        DateDiffTick, DateDiffSecond, DateDiffMilliSecond, DateDiffMinute, DateDiffHour, DateDiffDay, DateDiffMonth, DateDiffYear,
        GetDate, GetMilliSecond, GetSecond, GetMinute, GetHour, GetDay, GetMonth, GetYear, GetDayOfWeek, GetDayOfYear, GetTimeOfDay,
        Now, UtcNow, Today, AddTimeSpan, AddTicks, AddMilliSeconds, AddSeconds, AddMinutes, AddHours, AddDays, AddMonths, AddYears
    }

    /// <summary>The visitor every criteria node hands itself to.</summary>
    public interface ICriteriaVisitor<T>
    {
        T Visit(BetweenOperator theOperator);
        T Visit(BinaryOperator theOperator);
        T Visit(UnaryOperator theOperator);
        T Visit(InOperator theOperator);
        T Visit(GroupOperator theOperator);
        T Visit(OperandValue theOperand);
        T Visit(FunctionOperator theOperator);
        /// <summary>
        /// OperandProperty is visited through this interface here. In DevExpress it belongs to
        /// IClientCriteriaVisitor, which also visits the aggregate and join operands that this stub
        /// has no types for.
        /// </summary>
        T Visit(OperandProperty theOperand);
    }

    public class CriteriaOperatorCollection : List<CriteriaOperator>
    {
        public CriteriaOperatorCollection() { }
        public CriteriaOperatorCollection(IEnumerable<CriteriaOperator> items) : base(items) { }
    }

    public abstract class CriteriaOperator
    {
        public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
        public static CriteriaOperator Parse(string criteria, params object[] parameters) =>
            string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaParser(criteria, parameters).ParseAll();
        public static CriteriaOperator TryParse(string criteria, params object[] parameters)
        {
            try { return Parse(criteria, parameters); } catch { return null; }
        }
        public static CriteriaOperator FromLambda<T>(Expression<Func<T, bool>> lambda) => LambdaCriteriaConverter.Convert(lambda.Body);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => GroupOperator.And(operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => GroupOperator.Or(operands);
        public static string ToString(CriteriaOperator criteria) => criteria?.ToString() ?? string.Empty;
        public static bool CriterionEquals(CriteriaOperator a, CriteriaOperator b) => ToString(a) == ToString(b);
        public override string ToString() => Accept(new CriteriaToStringVisitor());
        public override bool Equals(object obj) => obj is CriteriaOperator c && c.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
        public static CriteriaOperator operator &(CriteriaOperator a, CriteriaOperator b) => GroupOperator.And(a, b);
        public static CriteriaOperator operator |(CriteriaOperator a, CriteriaOperator b) => GroupOperator.Or(a, b);
        public static CriteriaOperator operator !(CriteriaOperator a) => new UnaryOperator(UnaryOperatorType.Not, a);
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty() { }
        public OperandProperty(string propertyName) { PropertyName = propertyName; }
        public string PropertyName { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue() { }
        public OperandValue(object value) { Value = value; }
        public virtual object Value { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class ConstantValue : OperandValue
    {
        public ConstantValue() { }
        public ConstantValue(object value) : base(value) { }
    }

    public class OperandParameter : OperandValue
    {
        public OperandParameter() { }
        public OperandParameter(string parameterName, object value = null) : base(value) { ParameterName = parameterName; }
        public string ParameterName { get; set; }
    }

    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator() { }
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType type) { LeftOperand = left; RightOperand = right; OperatorType = type; }
        public BinaryOperator(string propertyName, object value, BinaryOperatorType type = BinaryOperatorType.Equal)
            : this(new OperandProperty(propertyName), value as CriteriaOperator ?? new OperandValue(value), type) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperator RightOperand { get; set; }
        public BinaryOperatorType OperatorType { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class UnaryOperator : CriteriaOperator
    {
        public UnaryOperator() { }
        public UnaryOperator(UnaryOperatorType type, CriteriaOperator operand) { OperatorType = type; Operand = operand; }
        public UnaryOperator(UnaryOperatorType type, string propertyName) : this(type, new OperandProperty(propertyName)) { }
        public CriteriaOperator Operand { get; set; }
        public UnaryOperatorType OperatorType { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class NotOperator : UnaryOperator
    {
        public NotOperator() : base(UnaryOperatorType.Not, (CriteriaOperator)null) { }
        public NotOperator(CriteriaOperator operand) : base(UnaryOperatorType.Not, operand) { }
    }

    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator() { }
        public GroupOperator(GroupOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public GroupOperator(GroupOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; Operands.AddRange(operands.Where(o => o is not null)); }
        public GroupOperator(params CriteriaOperator[] operands) : this(GroupOperatorType.And, operands) { }
        public GroupOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
        public static CriteriaOperator And(params CriteriaOperator[] operands) => Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.And, operands);
        public static CriteriaOperator Or(params CriteriaOperator[] operands) => Combine(GroupOperatorType.Or, operands);
        public static CriteriaOperator Or(IEnumerable<CriteriaOperator> operands) => Combine(GroupOperatorType.Or, operands);
        public static CriteriaOperator Combine(GroupOperatorType type, IEnumerable<CriteriaOperator> operands)
        {
            var list = new List<CriteriaOperator>();
            foreach (var o in operands ?? Enumerable.Empty<CriteriaOperator>())
            {
                if (o is null) continue;
                if (o is GroupOperator g && g.OperatorType == type) list.AddRange(g.Operands); else list.Add(o);
            }
            return list.Count == 0 ? null : list.Count == 1 ? list[0] : new GroupOperator(type, list);
        }
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands) => Combine(type, (IEnumerable<CriteriaOperator>)operands);
    }

    public class InOperator : CriteriaOperator
    {
        public InOperator() { }
        public InOperator(CriteriaOperator left, IEnumerable<CriteriaOperator> operands) { LeftOperand = left; Operands.AddRange(operands); }
        public InOperator(string propertyName, IEnumerable values)
            : this(new OperandProperty(propertyName), values.Cast<object>().Select(v => v as CriteriaOperator ?? new OperandValue(v))) { }
        public CriteriaOperator LeftOperand { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class BetweenOperator : CriteriaOperator
    {
        public BetweenOperator() { }
        public BetweenOperator(CriteriaOperator test, CriteriaOperator begin, CriteriaOperator end) { TestExpression = test; BeginExpression = begin; EndExpression = end; }
        public BetweenOperator(string propertyName, object begin, object end)
            : this(new OperandProperty(propertyName), begin as CriteriaOperator ?? new OperandValue(begin), end as CriteriaOperator ?? new OperandValue(end)) { }
        public CriteriaOperator TestExpression { get; set; }
        public CriteriaOperator BeginExpression { get; set; }
        public CriteriaOperator EndExpression { get; set; }
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator() { }
        public FunctionOperator(FunctionOperatorType type, params CriteriaOperator[] operands) : this(type, (IEnumerable<CriteriaOperator>)operands) { }
        public FunctionOperator(FunctionOperatorType type, IEnumerable<CriteriaOperator> operands) { OperatorType = type; Operands.AddRange(operands); }
        public FunctionOperator(string customFunctionName, params CriteriaOperator[] operands)
        {
            OperatorType = FunctionOperatorType.Custom;
            Operands.Add(new OperandValue(customFunctionName));
            Operands.AddRange(operands);
        }
        public FunctionOperatorType OperatorType { get; set; }
        public CriteriaOperatorCollection Operands { get; } = new CriteriaOperatorCollection();
        public override T Accept<T>(ICriteriaVisitor<T> visitor) => visitor.Visit(this);
    }

    /// <summary>Writes criteria in the criteria language, e.g. <c>[Visible] = True And [Date] &gt;= #2024-01-01#</c>.</summary>
    public class CriteriaToStringVisitor : ICriteriaVisitor<string>
    {
        static readonly Dictionary<BinaryOperatorType, string> ops = new()
        {
            [BinaryOperatorType.Equal] = "=", [BinaryOperatorType.NotEqual] = "<>", [BinaryOperatorType.Greater] = ">",
            [BinaryOperatorType.Less] = "<", [BinaryOperatorType.LessOrEqual] = "<=", [BinaryOperatorType.GreaterOrEqual] = ">=",
            [BinaryOperatorType.Like] = "Like", [BinaryOperatorType.BitwiseAnd] = "&", [BinaryOperatorType.BitwiseOr] = "|",
            [BinaryOperatorType.BitwiseXor] = "^", [BinaryOperatorType.Divide] = "/", [BinaryOperatorType.Modulo] = "%",
            [BinaryOperatorType.Multiply] = "*", [BinaryOperatorType.Plus] = "+", [BinaryOperatorType.Minus] = "-",
        };
        public static string OperatorText(BinaryOperatorType t) => ops[t];
        string P(CriteriaOperator c) => c is null ? "?" : c is GroupOperator or BinaryOperator or BetweenOperator ? "(" + c.Accept(this) + ")" : c.Accept(this);
        string G(CriteriaOperator c) => c is GroupOperator ? "(" + c.Accept(this) + ")" : c is null ? "?" : c.Accept(this);
        public string Visit(BetweenOperator o) => $"{P(o.TestExpression)} Between({o.BeginExpression?.Accept(this)}, {o.EndExpression?.Accept(this)})";
        public string Visit(BinaryOperator o) => $"{P(o.LeftOperand)} {ops[o.OperatorType]} {P(o.RightOperand)}";
        public string Visit(UnaryOperator o) => o.OperatorType switch
        {
            UnaryOperatorType.IsNull => $"{P(o.Operand)} Is Null",
            UnaryOperatorType.Not => $"Not {P(o.Operand)}",
            UnaryOperatorType.Minus => $"-{P(o.Operand)}",
            UnaryOperatorType.BitwiseNot => $"~{P(o.Operand)}",
            _ => $"+{P(o.Operand)}",
        };
        public string Visit(InOperator o) => $"{P(o.LeftOperand)} In ({string.Join(", ", o.Operands.Select(x => x.Accept(this)))})";
        public string Visit(GroupOperator o) => string.Join(o.OperatorType == GroupOperatorType.And ? " And " : " Or ", o.Operands.Select(G));
        public string Visit(OperandProperty o) => "[" + o.PropertyName + "]";
        public string Visit(FunctionOperator o)
        {
            if (o.OperatorType == FunctionOperatorType.Custom && o.Operands.Count > 0 && o.Operands[0] is OperandValue name)
                return $"{name.Value}({string.Join(", ", o.Operands.Skip(1).Select(x => x.Accept(this)))})";
            return $"{o.OperatorType}({string.Join(", ", o.Operands.Select(x => x.Accept(this)))})";
        }
        public string Visit(OperandValue o)
        {
            if (o is OperandParameter p && p.Value == null && p.ParameterName != null) return "?" + p.ParameterName;
            return o.Value switch
            {
                null => "null",
                string s => "'" + s.Replace("'", "''") + "'",
                char c => "'" + (c == '\'' ? "''" : c.ToString()) + "'c",
                bool b => b ? "True" : "False",
                DateTime d => "#" + d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) + "#",
                Guid g => "{" + g + "}",
                Enum e => Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture),
                decimal m => m.ToString(CultureInfo.InvariantCulture) + "m",
                double f => f.ToString("R", CultureInfo.InvariantCulture),
                float f => f.ToString("R", CultureInfo.InvariantCulture) + "f",
                long l => l.ToString(CultureInfo.InvariantCulture) + "L",
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                var v => "'" + v.ToString().Replace("'", "''") + "'",
            };
        }
    }

    /// <summary>Reads the criteria language that <see cref="CriteriaToStringVisitor"/> writes.</summary>
    internal class CriteriaParser
    {
        readonly string s; int i; readonly object[] prms; int prm;
        public CriteriaParser(string text, object[] parameters) { s = text; prms = parameters ?? new object[0]; }
        public CriteriaOperator ParseAll()
        {
            var r = Or();
            Ws();
            if (i < s.Length) throw new FormatException("Unexpected '" + s.Substring(i) + "' in criteria: " + s);
            return r;
        }
        void Ws() { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }
        bool Word(string w)
        {
            Ws();
            if (string.Compare(s, i, w, 0, w.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            int e = i + w.Length;
            if (char.IsLetter(w[w.Length - 1]) && e < s.Length && (char.IsLetterOrDigit(s[e]) || s[e] == '_')) return false;
            i = e; return true;
        }
        bool Sym(string w) { Ws(); if (string.CompareOrdinal(s, i, w, 0, w.Length) != 0) return false; i += w.Length; return true; }
        void Expect(string w) { if (!Sym(w)) throw new FormatException($"'{w}' expected at {i} in criteria: {s}"); }
        /// <summary>
        /// No precedence level reads the bitwise &amp;, | or ^ operators, so text such as "[Flags]
        /// &amp; 4" throws FormatException here; the DevExpress criteria parser accepts them.
        /// </summary>
        CriteriaOperator Or()
        {
            var l = And();
            while (Word("Or") || Sym("||")) l = GroupOperator.Or(l, And());
            return l;
        }
        CriteriaOperator And()
        {
            var l = Not();
            while (Word("And") || Sym("&&")) l = GroupOperator.And(l, Not());
            return l;
        }
        CriteriaOperator Not() => Word("Not") || Sym("!") ? new UnaryOperator(UnaryOperatorType.Not, Not()) : Compare();
        CriteriaOperator Compare()
        {
            var l = Add();
            Ws();
            foreach (var (t, k) in new[] { ("<>", BinaryOperatorType.NotEqual), ("!=", BinaryOperatorType.NotEqual), (">=", BinaryOperatorType.GreaterOrEqual),
                ("<=", BinaryOperatorType.LessOrEqual), ("==", BinaryOperatorType.Equal), ("=", BinaryOperatorType.Equal), (">", BinaryOperatorType.Greater), ("<", BinaryOperatorType.Less) })
                if (Sym(t)) return new BinaryOperator(l, Add(), k);
            if (Word("Like")) return new BinaryOperator(l, Add(), BinaryOperatorType.Like);
            if (Word("Is"))
            {
                bool not = Word("Not");
                if (!Word("Null")) throw new FormatException("Null expected in criteria: " + s);
                var isnull = new UnaryOperator(UnaryOperatorType.IsNull, l);
                return not ? new UnaryOperator(UnaryOperatorType.Not, isnull) : isnull;
            }
            int save = i;
            if (Word("Not") && Word("In")) return new UnaryOperator(UnaryOperatorType.Not, InList(l));
            i = save;
            if (Word("In")) return InList(l);
            if (Word("Between"))
            {
                Expect("("); var b = Or(); Expect(","); var e = Or(); Expect(")");
                return new BetweenOperator(l, b, e);
            }
            return l;
        }
        CriteriaOperator InList(CriteriaOperator l)
        {
            Expect("(");
            var items = new List<CriteriaOperator>();
            if (!Sym(")")) { do items.Add(Or()); while (Sym(",")); Expect(")"); }
            return new InOperator(l, items);
        }
        CriteriaOperator Add()
        {
            var l = Mul();
            while (true)
            {
                if (Sym("+")) l = new BinaryOperator(l, Mul(), BinaryOperatorType.Plus);
                else if (Sym("-")) l = new BinaryOperator(l, Mul(), BinaryOperatorType.Minus);
                else return l;
            }
        }
        CriteriaOperator Mul()
        {
            var l = Unary();
            while (true)
            {
                if (Sym("*")) l = new BinaryOperator(l, Unary(), BinaryOperatorType.Multiply);
                else if (Sym("/")) l = new BinaryOperator(l, Unary(), BinaryOperatorType.Divide);
                else if (Sym("%")) l = new BinaryOperator(l, Unary(), BinaryOperatorType.Modulo);
                else return l;
            }
        }
        CriteriaOperator Unary()
        {
            if (Sym("-")) { var o = Unary(); return o is OperandValue v && v.Value is IConvertible ? Negate(v) : new UnaryOperator(UnaryOperatorType.Minus, o); }
            if (Sym("~")) return new UnaryOperator(UnaryOperatorType.BitwiseNot, Unary());
            return Primary();
        }
        static CriteriaOperator Negate(OperandValue v) => v.Value switch
        {
            int n => new OperandValue(-n), long n => new OperandValue(-n), decimal n => new OperandValue(-n),
            double n => new OperandValue(-n), float n => new OperandValue(-n), _ => new UnaryOperator(UnaryOperatorType.Minus, v),
        };
        CriteriaOperator Primary()
        {
            Ws();
            if (i >= s.Length) throw new FormatException("Unexpected end of criteria: " + s);
            char c = s[i];
            if (c == '(') { i++; var r = Or(); Expect(")"); return r; }
            // A bracketed name ends at the first ']' and is taken whole as one property path.
            // DevExpress also parses collection aggregates after it, such as [Orders][[Price] >
            // 10] or [Orders].Count(), which this parser has no nodes for.
            if (c == '[')
            {
                int e = s.IndexOf(']', i);
                var name = s.Substring(i + 1, e - i - 1); i = e + 1;
                return new OperandProperty(name);
            }
            if (c == '\'')
            {
                var sb = new StringBuilder(); i++;
                while (true)
                {
                    if (i >= s.Length) throw new FormatException("Unclosed string in criteria: " + s);
                    if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                    sb.Append(s[i++]);
                }
                if (i < s.Length && s[i] == 'c' && sb.Length == 1) { i++; return new OperandValue(sb[0]); }
                return new OperandValue(sb.ToString());
            }
            if (c == '#')
            {
                int e = s.IndexOf('#', i + 1);
                var d = DateTime.Parse(s.Substring(i + 1, e - i - 1), CultureInfo.InvariantCulture); i = e + 1;
                return new OperandValue(d);
            }
            if (c == '{')
            {
                int e = s.IndexOf('}', i);
                var g = Guid.Parse(s.Substring(i + 1, e - i - 1)); i = e + 1;
                return new OperandValue(g);
            }
            if (c == '?')
            {
                i++; int st = i;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                if (i > st) return new OperandParameter(s.Substring(st, i - st));
                return new OperandValue(prm < prms.Length ? prms[prm++] : null);
            }
            if (char.IsDigit(c) || c == '.')
            {
                int st = i;
                while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' || s[i] == 'e' || s[i] == 'E')) i++;
                var num = s.Substring(st, i - st);
                char suffix = i < s.Length ? char.ToLowerInvariant(s[i]) : ' ';
                if (suffix == 'm') { i++; return new OperandValue(decimal.Parse(num, CultureInfo.InvariantCulture)); }
                if (suffix == 'f') { i++; return new OperandValue(float.Parse(num, CultureInfo.InvariantCulture)); }
                if (suffix == 'l') { i++; return new OperandValue(long.Parse(num, CultureInfo.InvariantCulture)); }
                if (num.IndexOfAny(new[] { '.', 'e', 'E' }) >= 0) return new OperandValue(double.Parse(num, CultureInfo.InvariantCulture));
                return long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) && n <= int.MaxValue ? new OperandValue((int)n) : new OperandValue(long.Parse(num, CultureInfo.InvariantCulture));
            }
            if (char.IsLetter(c) || c == '_')
            {
                int st = i;
                while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '.')) i++;
                var id = s.Substring(st, i - st);
                if (id.Equals("True", StringComparison.OrdinalIgnoreCase)) return new OperandValue(true);
                if (id.Equals("False", StringComparison.OrdinalIgnoreCase)) return new OperandValue(false);
                if (id.Equals("Null", StringComparison.OrdinalIgnoreCase)) return new OperandValue(null);
                if (Sym("("))
                {
                    var args = new List<CriteriaOperator>();
                    if (!Sym(")")) { do args.Add(Or()); while (Sym(",")); Expect(")"); }
                    if (Enum.TryParse<FunctionOperatorType>(id, true, out var ft) && ft != FunctionOperatorType.Custom && ft != FunctionOperatorType.None)
                        return new FunctionOperator(ft, args);
                    return new FunctionOperator(id, args.ToArray());
                }
                return new OperandProperty(id);
            }
            throw new FormatException($"Unexpected '{c}' at {i} in criteria: {s}");
        }
    }

    /// <summary>Turns a filter lambda (x => x.Date >= d &amp;&amp; x.Name == "a") into criteria.</summary>
    internal static class LambdaCriteriaConverter
    {
        /// <summary>
        /// This converts only logical, comparison, arithmetic and bitwise operators, Not, negation,
        /// conversions, member paths on the lambda parameter and six string methods; DevExpress's
        /// FromLambda converts a wider set of expressions.
        /// </summary>
        public static CriteriaOperator Convert(Expression e)
        {
            switch (e)
            {
                case BinaryExpression b when b.NodeType == ExpressionType.AndAlso || b.NodeType == ExpressionType.And && b.Type == typeof(bool):
                    return GroupOperator.And(Convert(b.Left), Convert(b.Right));
                case BinaryExpression b when b.NodeType == ExpressionType.OrElse || b.NodeType == ExpressionType.Or && b.Type == typeof(bool):
                    return GroupOperator.Or(Convert(b.Left), Convert(b.Right));
                case BinaryExpression b:
                    var l = Convert(b.Left); var r = Convert(b.Right);
                    if (b.NodeType == ExpressionType.Equal && r is OperandValue { Value: null }) return new UnaryOperator(UnaryOperatorType.IsNull, l);
                    if (b.NodeType == ExpressionType.NotEqual && r is OperandValue { Value: null }) return new UnaryOperator(UnaryOperatorType.Not, new UnaryOperator(UnaryOperatorType.IsNull, l));
                    return new BinaryOperator(l, r, b.NodeType switch
                    {
                        ExpressionType.Equal => BinaryOperatorType.Equal, ExpressionType.NotEqual => BinaryOperatorType.NotEqual,
                        ExpressionType.GreaterThan => BinaryOperatorType.Greater, ExpressionType.GreaterThanOrEqual => BinaryOperatorType.GreaterOrEqual,
                        ExpressionType.LessThan => BinaryOperatorType.Less, ExpressionType.LessThanOrEqual => BinaryOperatorType.LessOrEqual,
                        ExpressionType.Add => BinaryOperatorType.Plus, ExpressionType.Subtract => BinaryOperatorType.Minus,
                        ExpressionType.Multiply => BinaryOperatorType.Multiply, ExpressionType.Divide => BinaryOperatorType.Divide,
                        ExpressionType.Modulo => BinaryOperatorType.Modulo, ExpressionType.And => BinaryOperatorType.BitwiseAnd,
                        ExpressionType.Or => BinaryOperatorType.BitwiseOr, ExpressionType.ExclusiveOr => BinaryOperatorType.BitwiseXor,
                        _ => throw new NotSupportedException(b.NodeType.ToString()),
                    });
                case UnaryExpression u when u.NodeType == ExpressionType.Not:
                    return new UnaryOperator(UnaryOperatorType.Not, Convert(u.Operand));
                case UnaryExpression u when u.NodeType == ExpressionType.Negate:
                    return new UnaryOperator(UnaryOperatorType.Minus, Convert(u.Operand));
                case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                    return IsParameterPath(u.Operand) ? Convert(u.Operand) : new OperandValue(Eval(u));
                case MemberExpression m when IsParameterPath(m):
                    return new OperandProperty(Path(m));
                case MethodCallExpression c when c.Object != null && IsParameterPath(c.Object) && c.Method.DeclaringType == typeof(string):
                    var args = new[] { Convert(c.Object) }.Concat(c.Arguments.Select(Convert)).ToArray();
                    return c.Method.Name switch
                    {
                        "Contains" => new FunctionOperator(FunctionOperatorType.Contains, args),
                        "StartsWith" => new FunctionOperator(FunctionOperatorType.StartsWith, args),
                        "EndsWith" => new FunctionOperator(FunctionOperatorType.EndsWith, args),
                        "ToUpper" => new FunctionOperator(FunctionOperatorType.Upper, args),
                        "ToLower" => new FunctionOperator(FunctionOperatorType.Lower, args),
                        "Trim" => new FunctionOperator(FunctionOperatorType.Trim, args),
                        _ => throw new NotSupportedException(c.Method.Name),
                    };
                case ParameterExpression:
                    throw new NotSupportedException(e.ToString());
                default:
                    return new OperandValue(Eval(e));
            }
        }
        static bool IsParameterPath(Expression e)
        {
            while (e is MemberExpression m) e = m.Expression;
            while (e is UnaryExpression u && u.NodeType == ExpressionType.Convert) e = u.Operand;
            return e is ParameterExpression;
        }
        static string Path(Expression e)
        {
            var parts = new List<string>();
            while (e is MemberExpression m) { parts.Insert(0, m.Member.Name); e = m.Expression; }
            return string.Join(".", parts);
        }
        static object Eval(Expression e) => Expression.Lambda(e).Compile().DynamicInvoke();
    }

    /// <summary>Evaluates criteria over an object, reading its properties by name.</summary>
    public class ExpressionEvaluator
    {
        readonly PropertyDescriptorCollection props;
        readonly CriteriaOperator criteria;
        public ExpressionEvaluator(PropertyDescriptorCollection properties, CriteriaOperator criteria) { props = properties; this.criteria = criteria; }
        public ExpressionEvaluator(PropertyDescriptorCollection properties, string criteria) : this(properties, CriteriaOperator.Parse(criteria)) { }
        public object Evaluate(object row) => criteria is null ? null : criteria.Accept(new EvalVisitor(row, props));
        public bool Fit(object row) => criteria is null || Equals(Evaluate(row), true);
    }

    internal class EvalVisitor : ICriteriaVisitor<object>
    {
        readonly object row; readonly PropertyDescriptorCollection props;
        public EvalVisitor(object row, PropertyDescriptorCollection props) { this.row = row; this.props = props; }
        public static int Compare(object a, object b)
        {
            if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
            if (b == null || b is DBNull) return 1;
            if (a is string || b is string) return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
            if (a is Enum) a = System.Convert.ToInt64(a);
            if (b is Enum) b = System.Convert.ToInt64(b);
            if (a is IConvertible && b is IConvertible && !(a is DateTime) && !(b is DateTime) && !(a is bool) && !(b is bool))
                return System.Convert.ToDecimal(a).CompareTo(System.Convert.ToDecimal(b));
            if (a is IComparable c && a.GetType() == b.GetType()) return c.CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
        static decimal D(object o) => o == null || o is DBNull ? 0m : System.Convert.ToDecimal(o);
        public object Visit(BetweenOperator o) { var v = o.TestExpression.Accept(this); return Compare(v, o.BeginExpression.Accept(this)) >= 0 && Compare(v, o.EndExpression.Accept(this)) <= 0; }
        public object Visit(BinaryOperator o)
        {
            var a = o.LeftOperand?.Accept(this); var b = o.RightOperand?.Accept(this);
            switch (o.OperatorType)
            {
                case BinaryOperatorType.Equal: return Compare(a, b) == 0;
                case BinaryOperatorType.NotEqual: return Compare(a, b) != 0;
                case BinaryOperatorType.Greater: return Compare(a, b) > 0;
                case BinaryOperatorType.Less: return Compare(a, b) < 0;
                case BinaryOperatorType.LessOrEqual: return Compare(a, b) <= 0;
                case BinaryOperatorType.GreaterOrEqual: return Compare(a, b) >= 0;
                case BinaryOperatorType.Like:
                    var pattern = "^" + System.Text.RegularExpressions.Regex.Escape(b?.ToString() ?? "").Replace("%", ".*").Replace("_", ".") + "$";
                    return a != null && System.Text.RegularExpressions.Regex.IsMatch(a.ToString(), pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                // Arithmetic here always goes through decimal, so 2 + 3 over two int columns gives
                // 5m, whereas the DevExpress evaluator keeps the operands' numeric type by the
                // usual promotion, giving the int 5.
                case BinaryOperatorType.Plus: return a is string || b is string ? (object)(a + "" + b) : D(a) + D(b);
                case BinaryOperatorType.Minus: return D(a) - D(b);
                case BinaryOperatorType.Multiply: return D(a) * D(b);
                case BinaryOperatorType.Divide: return D(b) == 0 ? null : (object)(D(a) / D(b));
                case BinaryOperatorType.Modulo: return D(b) == 0 ? null : (object)(D(a) % D(b));
                case BinaryOperatorType.BitwiseAnd: return System.Convert.ToInt64(a) & System.Convert.ToInt64(b);
                case BinaryOperatorType.BitwiseOr: return System.Convert.ToInt64(a) | System.Convert.ToInt64(b);
                default: return System.Convert.ToInt64(a) ^ System.Convert.ToInt64(b);
            }
        }
        public object Visit(UnaryOperator o)
        {
            var v = o.Operand?.Accept(this);
            return o.OperatorType switch
            {
                UnaryOperatorType.Not => !Equals(v, true),
                UnaryOperatorType.IsNull => v == null || v is DBNull,
                UnaryOperatorType.Minus => -D(v),
                UnaryOperatorType.BitwiseNot => ~System.Convert.ToInt64(v),
                _ => v,
            };
        }
        public object Visit(InOperator o) { var v = o.LeftOperand.Accept(this); return o.Operands.Any(x => Compare(v, x.Accept(this)) == 0); }
        public object Visit(GroupOperator o) => o.OperatorType == GroupOperatorType.And ? o.Operands.All(x => Equals(x.Accept(this), true)) : o.Operands.Any(x => Equals(x.Accept(this), true));
        public object Visit(OperandValue o) => o.Value;
        public object Visit(OperandProperty o)
        {
            if (row == null || o.PropertyName == null) return null;
            object cur = row;
            foreach (var part in o.PropertyName.Split('.'))
            {
                if (cur == null) return null;
                var pd = (cur == row ? props : null)?.Find(part, true) ?? TypeDescriptor.GetProperties(cur).Find(part, true);
                if (pd == null) return null;
                cur = pd.GetValue(cur);
            }
            return cur is DBNull ? null : cur;
        }
        public object Visit(FunctionOperator o)
        {
            var a = o.Operands.Select(x => x.Accept(this)).ToArray();
            string S(int k) => a.Length > k ? a[k]?.ToString() ?? "" : "";
            switch (o.OperatorType)
            {
                case FunctionOperatorType.Iif:
                    for (int k = 0; k + 1 < a.Length; k += 2) if (Equals(a[k], true)) return a[k + 1];
                    return a.Length % 2 == 1 ? a[a.Length - 1] : null;
                case FunctionOperatorType.IsNull: return a.Length == 1 ? a[0] == null : a[0] ?? a[1];
                case FunctionOperatorType.IsNullOrEmpty: return string.IsNullOrEmpty(a[0]?.ToString());
                case FunctionOperatorType.Contains: return S(0).IndexOf(S(1), StringComparison.CurrentCultureIgnoreCase) >= 0;
                case FunctionOperatorType.StartsWith: return S(0).StartsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.EndsWith: return S(0).EndsWith(S(1), StringComparison.CurrentCultureIgnoreCase);
                case FunctionOperatorType.Upper: return S(0).ToUpper();
                case FunctionOperatorType.Lower: return S(0).ToLower();
                case FunctionOperatorType.Trim: return S(0).Trim();
                case FunctionOperatorType.Len: return S(0).Length;
                case FunctionOperatorType.Concat: return string.Concat(a);
                case FunctionOperatorType.ToStr: return S(0);
                case FunctionOperatorType.GetDate: return (a[0] as DateTime?)?.Date;
                case FunctionOperatorType.GetYear: return (a[0] as DateTime?)?.Year;
                case FunctionOperatorType.GetMonth: return (a[0] as DateTime?)?.Month;
                case FunctionOperatorType.GetDay: return (a[0] as DateTime?)?.Day;
                case FunctionOperatorType.Now: case FunctionOperatorType.LocalDateTimeNow: return DateTime.Now;
                case FunctionOperatorType.Today: case FunctionOperatorType.LocalDateTimeToday: return DateTime.Today;
                case FunctionOperatorType.LocalDateTimeTomorrow: return DateTime.Today.AddDays(1);
                case FunctionOperatorType.LocalDateTimeYesterday: return DateTime.Today.AddDays(-1);
                case FunctionOperatorType.LocalDateTimeThisMonth: return new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                case FunctionOperatorType.LocalDateTimeThisYear: return new DateTime(DateTime.Today.Year, 1, 1);
                case FunctionOperatorType.AddDays: return (a[0] as DateTime?)?.AddDays(System.Convert.ToDouble(a[1]));
                case FunctionOperatorType.AddMonths: return (a[0] as DateTime?)?.AddMonths(System.Convert.ToInt32(a[1]));
                case FunctionOperatorType.AddYears: return (a[0] as DateTime?)?.AddYears(System.Convert.ToInt32(a[1]));
                case FunctionOperatorType.Abs: return Math.Abs(D(a[0]));
                case FunctionOperatorType.Round: return Math.Round(D(a[0]), a.Length > 1 ? System.Convert.ToInt32(a[1]) : 0);
                // Only the functions above are evaluated here; any other, custom ones included,
                // throws NotSupportedException. The DevExpress evaluator implements the whole
                // function set and calls custom functions registered through
                // CriteriaOperator.RegisterCustomFunction.
                default: throw new NotSupportedException("Function " + o.OperatorType);
            }
        }
    }

    public static class CriteriaToWhereClauseHelper
    {
        public static string GetMsSqlWhere(CriteriaOperator criteria) => new DevExpress.Data.Db.MsSqlWhereGenerator().Process(criteria);
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    public enum ClauseType { Equals, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual, Between, NotBetween, Contains, DoesNotContain, BeginsWith, EndsWith, Like, NotLike, IsNull, IsNotNull, AnyOf, NoneOf, IsNullOrEmpty, IsNotNullOrEmpty }
}

namespace DevExpress.Xpo.DB
{
    /// <summary>Renders an operand (a criteria node) to SQL text for a formatter helper.</summary>
    public delegate string ProcessParameter(object operand);
}

namespace DevExpress.Xpo.DB.Helpers
{
    using DevExpress.Data.Filtering;

    /// <summary>
    /// Renders criteria as the text of a WHERE clause. Dialects override the constants, the binary operators,
    /// the functions and the quoting of property names.
    /// </summary>
    public class BaseWhereGenerator : ICriteriaVisitor<string>
    {
        public string Process(CriteriaOperator operand) => operand is null ? string.Empty : operand.Accept(this);     // (no criteria: an empty clause, as the callers take it)
        protected virtual string FormatOperandProperty(OperandProperty operand) => "[" + (operand.PropertyName ?? "").Replace("]", "]]") + "]";
        protected virtual string FormatConstant(object value) => value switch
        {
            null => "null",
            string s => "N'" + s.Replace("'", "''") + "'",
            char c => "N'" + (c == '\'' ? "''" : c.ToString()) + "'",
            bool b => b ? "1" : "0",
            DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'",
            Guid g => "'" + g + "'",
            Enum e => Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            var v => "N'" + v.ToString().Replace("'", "''") + "'",
        };
        public static string FormatBinaryOperator(BinaryOperatorType type, string left, string right)
        {
            string op = type switch
            {
                BinaryOperatorType.Equal => "=", BinaryOperatorType.NotEqual => "<>", BinaryOperatorType.Greater => ">",
                BinaryOperatorType.Less => "<", BinaryOperatorType.LessOrEqual => "<=", BinaryOperatorType.GreaterOrEqual => ">=",
                BinaryOperatorType.Like => "like", BinaryOperatorType.BitwiseAnd => "&", BinaryOperatorType.BitwiseOr => "|",
                BinaryOperatorType.BitwiseXor => "^", BinaryOperatorType.Divide => "/", BinaryOperatorType.Modulo => "%",
                BinaryOperatorType.Multiply => "*", BinaryOperatorType.Plus => "+", _ => "-",
            };
            return "(" + left + " " + op + " " + right + ")";
        }
        public virtual string Visit(OperandValue theOperand) => FormatConstant(theOperand.Value);
        public virtual string Visit(BinaryOperator theOperator)
        {
            var l = Process(theOperator.LeftOperand); var r = Process(theOperator.RightOperand);
            if (theOperator.RightOperand is OperandValue { Value: null })
            {
                if (theOperator.OperatorType == BinaryOperatorType.Equal) return "(" + l + " is null)";
                if (theOperator.OperatorType == BinaryOperatorType.NotEqual) return "(" + l + " is not null)";
            }
            return FormatBinaryOperator(theOperator.OperatorType, l, r);
        }
        public virtual string Visit(OperandProperty theOperand) => FormatOperandProperty(theOperand);
        public virtual string Visit(UnaryOperator theOperator)
        {
            var v = Process(theOperator.Operand);
            return theOperator.OperatorType switch
            {
                UnaryOperatorType.Not => "not (" + v + ")",
                UnaryOperatorType.IsNull => v + " is null",
                UnaryOperatorType.Minus => "-" + v,
                UnaryOperatorType.BitwiseNot => "~" + v,
                _ => v,
            };
        }
        public virtual string Visit(GroupOperator theOperator)
        {
            var parts = theOperator.Operands.Select(Process).Where(p => !string.IsNullOrEmpty(p)).ToList();
            if (parts.Count == 0) return null;
            return "(" + string.Join(theOperator.OperatorType == GroupOperatorType.And ? " and " : " or ", parts) + ")";
        }
        public virtual string Visit(InOperator theOperator)
        {
            if (theOperator.Operands.Count == 0) return "(1=0)";
            return Process(theOperator.LeftOperand) + " in (" + string.Join(",", theOperator.Operands.Select(Process)) + ")";
        }
        public virtual string Visit(BetweenOperator theOperator)
        {
            var t = Process(theOperator.TestExpression);
            return "(" + t + " >= " + Process(theOperator.BeginExpression) + " and " + t + " <= " + Process(theOperator.EndExpression) + ")";
        }
        public string Visit(FunctionOperator theOperator) => VisitInternal(theOperator);
        protected virtual string VisitInternal(FunctionOperator theOperator)
        {
            var a = theOperator.Operands.Select(Process).ToArray();
            string Like(string pattern) => "(" + a[0] + " like " + pattern + ")";
            string Inner(int k) => theOperator.Operands[k] is OperandValue v && v.Value is string s ? s.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") : null;
            switch (theOperator.OperatorType)
            {
                case FunctionOperatorType.Iif:
                    var sb = new StringBuilder("(case");
                    int k = 0;
                    for (; k + 1 < a.Length; k += 2) sb.Append(" when ").Append(a[k]).Append(" then ").Append(a[k + 1]);
                    if (k < a.Length) sb.Append(" else ").Append(a[k]);
                    return sb.Append(" end)").ToString();
                case FunctionOperatorType.IsNull:
                    return a.Length == 1 ? "(" + a[0] + " is null)" : "coalesce(" + a[0] + ", " + a[1] + ")";
                case FunctionOperatorType.IsNullOrEmpty: return "(" + a[0] + " is null or " + a[0] + " = '')";
                case FunctionOperatorType.Contains: return Inner(1) is string c ? Like("N'%" + c + "%'") : Like("('%' + " + a[1] + " + '%')");
                case FunctionOperatorType.StartsWith: return Inner(1) is string b ? Like("N'" + b + "%'") : Like("(" + a[1] + " + '%')");
                case FunctionOperatorType.EndsWith: return Inner(1) is string e ? Like("N'%" + e + "'") : Like("('%' + " + a[1] + ")");
                case FunctionOperatorType.Upper: return "upper(" + a[0] + ")";
                case FunctionOperatorType.Lower: return "lower(" + a[0] + ")";
                case FunctionOperatorType.Trim: return "ltrim(rtrim(" + a[0] + "))";
                case FunctionOperatorType.Len: return "len(" + a[0] + ")";
                case FunctionOperatorType.Concat: return "(" + string.Join(" + ", a) + ")";
                case FunctionOperatorType.Abs: return "abs(" + a[0] + ")";
                case FunctionOperatorType.Round: return "round(" + a[0] + ", " + (a.Length > 1 ? a[1] : "0") + ")";
                case FunctionOperatorType.Custom:
                    return (theOperator.Operands[0] as OperandValue)?.Value + "(" + string.Join(", ", a.Skip(1)) + ")";
                default:
                    return theOperator.OperatorType.ToString().ToLowerInvariant() + "(" + string.Join(", ", a) + ")";
            }
        }
    }
}

namespace DevExpress.Data.Db
{
    using DevExpress.Data.Filtering;

    /// <summary>SQL Server text for criteria functions.</summary>
    public static class MsSqlFormatterHelper
    {
        public class MSSqlServerVersion
        {
            public MSSqlServerVersion(bool is2000, bool is2005, bool? isAzure = null) { Is2000 = is2000; Is2005 = is2005; IsAzure = isAzure; }
            public bool Is2000 { get; }
            public bool Is2005 { get; }
            public bool? IsAzure { get; }
        }

        /// <summary>
        /// Only the functions listed are formatted, any other gives null, and the version argument
        /// is ignored. The DevExpress helper formats more functions and uses the server version to
        /// choose its text for some of them.
        /// </summary>
        public static string FormatFunction(FunctionOperatorType operatorType, MSSqlServerVersion version, params string[] operands)
        {
            string a(int k) => operands.Length > k ? operands[k] : "";
            switch (operatorType)
            {
                case FunctionOperatorType.ToStr: return "CONVERT(NVARCHAR(4000), " + a(0) + ")";
                case FunctionOperatorType.ToInt: return "CONVERT(INT, " + a(0) + ")";
                case FunctionOperatorType.ToLong: return "CONVERT(BIGINT, " + a(0) + ")";
                case FunctionOperatorType.ToFloat: return "CONVERT(REAL, " + a(0) + ")";
                case FunctionOperatorType.ToDouble: return "CONVERT(FLOAT, " + a(0) + ")";
                case FunctionOperatorType.ToDecimal: return "CONVERT(MONEY, " + a(0) + ")";
                case FunctionOperatorType.Len: return "LEN(" + a(0) + ")";
                case FunctionOperatorType.Trim: return "LTRIM(RTRIM(" + a(0) + "))";
                case FunctionOperatorType.Upper: return "UPPER(" + a(0) + ")";
                case FunctionOperatorType.Lower: return "LOWER(" + a(0) + ")";
                case FunctionOperatorType.Substring: return "SUBSTRING(" + a(0) + ", (" + a(1) + ") + 1, " + (operands.Length > 2 ? a(2) : "LEN(" + a(0) + ")") + ")";
                case FunctionOperatorType.Concat: return "(" + string.Join(" + ", operands) + ")";
                case FunctionOperatorType.Replace: return "REPLACE(" + a(0) + ", " + a(1) + ", " + a(2) + ")";
                case FunctionOperatorType.CharIndex: return "(CHARINDEX(" + a(0) + ", " + a(1) + ") - 1)";
                case FunctionOperatorType.IsNull: return operands.Length == 1 ? "(" + a(0) + " IS NULL)" : "ISNULL(" + a(0) + ", " + a(1) + ")";
                case FunctionOperatorType.Abs: return "ABS(" + a(0) + ")";
                case FunctionOperatorType.Round: return "ROUND(" + a(0) + ", " + (operands.Length > 1 ? a(1) : "0") + ")";
                case FunctionOperatorType.Floor: return "FLOOR(" + a(0) + ")";
                case FunctionOperatorType.Ceiling: return "CEILING(" + a(0) + ")";
                case FunctionOperatorType.GetYear: return "DATEPART(year, " + a(0) + ")";
                case FunctionOperatorType.GetMonth: return "DATEPART(month, " + a(0) + ")";
                case FunctionOperatorType.GetDay: return "DATEPART(day, " + a(0) + ")";
                case FunctionOperatorType.GetHour: return "DATEPART(hour, " + a(0) + ")";
                case FunctionOperatorType.GetMinute: return "DATEPART(minute, " + a(0) + ")";
                case FunctionOperatorType.GetSecond: return "DATEPART(second, " + a(0) + ")";
                case FunctionOperatorType.GetDate: return "CONVERT(DATE, " + a(0) + ")";
                case FunctionOperatorType.AddDays: return "DATEADD(day, " + a(1) + ", " + a(0) + ")";
                case FunctionOperatorType.AddMonths: return "DATEADD(month, " + a(1) + ", " + a(0) + ")";
                case FunctionOperatorType.AddYears: return "DATEADD(year, " + a(1) + ", " + a(0) + ")";
                case FunctionOperatorType.DateDiffDay: return "DATEDIFF(day, " + a(0) + ", " + a(1) + ")";
                case FunctionOperatorType.Now: return "GETDATE()";
                case FunctionOperatorType.UtcNow: return "GETUTCDATE()";
                case FunctionOperatorType.Today: return "CONVERT(DATE, GETDATE())";
                default: return null;
            }
        }
    }

    internal class MsSqlWhereGenerator : DevExpress.Xpo.DB.Helpers.BaseWhereGenerator
    {
        protected override string VisitInternal(FunctionOperator theOperator) =>
            MsSqlFormatterHelper.FormatFunction(theOperator.OperatorType, null, theOperator.Operands.Select(Process).ToArray()) ?? base.VisitInternal(theOperator);
    }
}
