/*
 * Turns XPO criteria pieces into MySQL SQL text: constants become literals, binary operators go to
 * XPO's shared formatter, and functions become MySQL expressions built from operands the caller
 * has already rendered. The operand-level FormatFunction overload always returns null, so the
 * string overload is the one that answers. The version argument is taken by all three but read by
 * none. Each method is static and holds no state.
 */
using System;
using System.Globalization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;

namespace alneria.Connectivity.MySql;

/// <summary>
/// MySQL text for criteria constants, binary operators and functions (MysqlWhereGenerator,
/// ConnMySqlServer.FormatFunction). A function it does not know gives null, so the caller falls back.
/// </summary>
public static class MySqlFormatterHelper
{
    /// <summary>
    /// Doubles backslashes, because MySQL treats them as escapes in literals, then doubles single
    /// quotes: O'Brien\x becomes 'O''Brien\\x'.
    /// </summary>
    static string Quote(string s) => "'" + s.Replace("\\", "\\\\").Replace("'", "''") + "'";

    /// <summary>
    /// Arms are tried in order: Enum must come before IFormattable, which enums also implement, or
    /// an enum would print its name instead of its number.
    /// </summary>
    public static string FormatConstant(object value, MySqlVersion version) => value switch
    {
        null => "null",
        string s => Quote(s),
        char c => Quote(c.ToString()),
        bool b => b ? "1" : "0",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "'",
        Guid g => "'" + g + "'",
        Enum e => Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        var v => Quote(v.ToString()),
    };

    public static string FormatBinary(BinaryOperatorType operatorType, string left, string right) =>
        BaseWhereGenerator.FormatBinaryOperator(operatorType, left, right);

    /// <summary>
    /// Functions that need their operands unrendered: none here, the rendered form below serves all.
    /// </summary>
    public static string FormatFunction(ProcessParameter processParameter, FunctionOperatorType operatorType, MySqlVersion version, params object[] operands) => null;

    public static string FormatFunction(FunctionOperatorType operatorType, MySqlVersion version, params string[] operands)
    {
        // A missing operand renders as an empty string rather than throwing, so a short operand
        // list gives malformed SQL text instead of an exception.
        string a(int k) => operands.Length > k ? operands[k] : "";
        switch (operatorType)
        {
            case FunctionOperatorType.ToStr: return "CAST(" + a(0) + " AS CHAR)";
            case FunctionOperatorType.ToInt:
            case FunctionOperatorType.ToLong: return "CAST(" + a(0) + " AS SIGNED)";
            case FunctionOperatorType.ToFloat:
            case FunctionOperatorType.ToDouble: return "CAST(" + a(0) + " AS DOUBLE)";
            case FunctionOperatorType.ToDecimal: return "CAST(" + a(0) + " AS DECIMAL(19,4))";
            case FunctionOperatorType.Len: return "CHAR_LENGTH(" + a(0) + ")";
            case FunctionOperatorType.Trim: return "TRIM(" + a(0) + ")";
            case FunctionOperatorType.Upper: return "UPPER(" + a(0) + ")";
            case FunctionOperatorType.Lower: return "LOWER(" + a(0) + ")";
            // Criteria start positions count from 0 and MySQL's from 1: a start of 2 becomes (2) +
            // 1, the third character.
            case FunctionOperatorType.Substring: return "SUBSTRING(" + a(0) + ", (" + a(1) + ") + 1" + (operands.Length > 2 ? ", " + a(2) : "") + ")";
            case FunctionOperatorType.Concat: return "CONCAT(" + string.Join(", ", operands) + ")";
            case FunctionOperatorType.Replace: return "REPLACE(" + a(0) + ", " + a(1) + ", " + a(2) + ")";
            // LOCATE counts from 1 and gives 0 when not found, so subtracting 1 gives a 0-based
            // index and -1 for not found.
            case FunctionOperatorType.CharIndex: return "(LOCATE(" + a(0) + ", " + a(1) + ") - 1)";
            // With one operand this is a null test; with two it returns the first operand unless
            // null, then the second.
            case FunctionOperatorType.IsNull: return operands.Length == 1 ? "(" + a(0) + " IS NULL)" : "IFNULL(" + a(0) + ", " + a(1) + ")";
            case FunctionOperatorType.IsNullOrEmpty: return "(" + a(0) + " IS NULL OR " + a(0) + " = '')";
            case FunctionOperatorType.StartsWith: return "(" + a(0) + " LIKE CONCAT(" + a(1) + ", '%'))";
            case FunctionOperatorType.EndsWith: return "(" + a(0) + " LIKE CONCAT('%', " + a(1) + "))";
            // Operands are swapped against CharIndex: here a(1) is sought inside a(0).
            case FunctionOperatorType.Contains: return "(LOCATE(" + a(1) + ", " + a(0) + ") > 0)";
            case FunctionOperatorType.Abs: return "ABS(" + a(0) + ")";
            // Without a digits operand the value is rounded to a whole number.
            case FunctionOperatorType.Round: return "ROUND(" + a(0) + ", " + (operands.Length > 1 ? a(1) : "0") + ")";
            case FunctionOperatorType.Floor: return "FLOOR(" + a(0) + ")";
            case FunctionOperatorType.Ceiling: return "CEILING(" + a(0) + ")";
            case FunctionOperatorType.GetYear: return "YEAR(" + a(0) + ")";
            case FunctionOperatorType.GetMonth: return "MONTH(" + a(0) + ")";
            case FunctionOperatorType.GetDay: return "DAY(" + a(0) + ")";
            case FunctionOperatorType.GetHour: return "HOUR(" + a(0) + ")";
            case FunctionOperatorType.GetMinute: return "MINUTE(" + a(0) + ")";
            case FunctionOperatorType.GetSecond: return "SECOND(" + a(0) + ")";
            case FunctionOperatorType.GetDate: return "DATE(" + a(0) + ")";
            case FunctionOperatorType.AddDays: return "DATE_ADD(" + a(0) + ", INTERVAL (" + a(1) + ") DAY)";
            case FunctionOperatorType.AddMonths: return "DATE_ADD(" + a(0) + ", INTERVAL (" + a(1) + ") MONTH)";
            case FunctionOperatorType.AddYears: return "DATE_ADD(" + a(0) + ", INTERVAL (" + a(1) + ") YEAR)";
            // DATEDIFF subtracts its second argument from its first, so the operands are swapped
            // to give a(1) minus a(0) in days.
            case FunctionOperatorType.DateDiffDay: return "DATEDIFF(" + a(1) + ", " + a(0) + ")";
            case FunctionOperatorType.Now: return "NOW()";
            case FunctionOperatorType.UtcNow: return "UTC_TIMESTAMP()";
            case FunctionOperatorType.Today: return "CURDATE()";
            default: return null;
        }
    }
}
