/*
 * Renders DevExpress criteria pieces as SQLite SQL text. Constants become literals. Bitwise XOR is
 * spelled out, because SQLite has no XOR operator. Each known function operator maps to a SQLite
 * expression built around operands that the caller has already rendered as SQL.
 */
using System;
using System.Globalization;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;

namespace tornevo.Core.Connectivity.Sqlite;

/// <summary>
/// SQLite text for criteria constants, binary operators and functions (SqliteWhereGenerator,
/// ConnSqlite.FormatFunction). A function it does not know gives null, so the caller falls back.
/// </summary>
public static class SqliteFormatterHelper
{
    /// <summary>
    /// Arm order matters: Enum, DateTime and Guid also implement IFormattable, so they must match
    /// before that arm. Numbers then use invariant digits, so 1.5 stays "1.5" in any culture.
    /// Single quotes in text are doubled, so O'Neil becomes 'O''Neil'.
    /// </summary>
    public static string FormatConstant(object value, SqliteVersion version) => value switch
    {
        null => "null",
        string s => "'" + s.Replace("'", "''") + "'",
        char c => "'" + (c == '\'' ? "''" : c.ToString()) + "'",
        bool b => b ? "1" : "0",
        DateTime d => "'" + d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'",
        Guid g => "'" + g + "'",
        Enum e => Convert.ToInt64(e).ToString(CultureInfo.InvariantCulture),
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        var v => "'" + v.ToString().Replace("'", "''") + "'",
    };

    /// <summary>
    /// XOR is written as (a|b) - (a&amp;b). For 6 and 3 that is 7 - 2 = 5, which equals 6 xor 3.
    /// Every other operator goes to the base generator.
    /// </summary>
    public static string FormatBinary(BinaryOperatorType operatorType, string left, string right) =>
        operatorType == BinaryOperatorType.BitwiseXor
            ? "((" + left + " | " + right + ") - (" + left + " & " + right + "))"
            : BaseWhereGenerator.FormatBinaryOperator(operatorType, left, right);

    /// <summary>
    /// Functions that need their operands unrendered: none here, the rendered form below serves all.
    /// </summary>
    public static string FormatFunction(ProcessParameter processParameter, FunctionOperatorType operatorType, SqliteVersion version, params object[] operands) => null;

    public static string FormatFunction(FunctionOperatorType operatorType, SqliteVersion version, params string[] operands)
    {
        // An absent operand becomes empty text rather than an index error.
        string a(int k) => operands.Length > k ? operands[k] : "";
        switch (operatorType)
        {
            case FunctionOperatorType.ToStr: return "CAST(" + a(0) + " AS TEXT)";
            case FunctionOperatorType.ToInt:
            case FunctionOperatorType.ToLong: return "CAST(" + a(0) + " AS INTEGER)";
            case FunctionOperatorType.ToFloat:
            case FunctionOperatorType.ToDouble:
            case FunctionOperatorType.ToDecimal: return "CAST(" + a(0) + " AS REAL)";
            case FunctionOperatorType.Len: return "LENGTH(" + a(0) + ")";
            case FunctionOperatorType.Trim: return "TRIM(" + a(0) + ")";
            case FunctionOperatorType.Upper: return "UPPER(" + a(0) + ")";
            case FunctionOperatorType.Lower: return "LOWER(" + a(0) + ")";
            // Criteria substring starts count from 0 and SUBSTR counts from 1, hence the + 1:
            // start 0 reads from the first character. The length is passed only when it is given.
            case FunctionOperatorType.Substring: return "SUBSTR(" + a(0) + ", (" + a(1) + ") + 1" + (operands.Length > 2 ? ", " + a(2) : "") + ")";
            case FunctionOperatorType.Concat: return "(" + string.Join(" || ", operands) + ")";
            case FunctionOperatorType.Replace: return "REPLACE(" + a(0) + ", " + a(1) + ", " + a(2) + ")";
            // Searches for operand 0 within operand 1. INSTR is 1-based and returns 0 when nothing
            // is found, so subtracting 1 gives a 0-based index or -1. For example, 'c' in 'abc'
            // gives 3 - 1 = 2.
            case FunctionOperatorType.CharIndex: return "(INSTR(" + a(1) + ", " + a(0) + ") - 1)";
            // With one operand this tests for null. With two, the second is the fallback value.
            case FunctionOperatorType.IsNull: return operands.Length == 1 ? "(" + a(0) + " IS NULL)" : "IFNULL(" + a(0) + ", " + a(1) + ")";
            case FunctionOperatorType.IsNullOrEmpty: return "(" + a(0) + " IS NULL OR " + a(0) + " = '')";
            // SQLite's LIKE ignores ASCII case by default. Contains uses INSTR, which does not.
            case FunctionOperatorType.StartsWith: return "(" + a(0) + " LIKE " + a(1) + " || '%')";
            case FunctionOperatorType.EndsWith: return "(" + a(0) + " LIKE '%' || " + a(1) + ")";
            case FunctionOperatorType.Contains: return "(INSTR(" + a(0) + ", " + a(1) + ") > 0)";
            case FunctionOperatorType.Abs: return "ABS(" + a(0) + ")";
            // With no digits operand, rounds to 0 decimal places.
            case FunctionOperatorType.Round: return "ROUND(" + a(0) + ", " + (operands.Length > 1 ? a(1) : "0") + ")";
            // STRFTIME returns text such as '05', and the cast turns it into the number 5. The
            // same holds for each date part below.
            case FunctionOperatorType.GetYear: return "CAST(STRFTIME('%Y', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetMonth: return "CAST(STRFTIME('%m', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetDay: return "CAST(STRFTIME('%d', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetHour: return "CAST(STRFTIME('%H', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetMinute: return "CAST(STRFTIME('%M', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetSecond: return "CAST(STRFTIME('%S', " + a(0) + ") AS INTEGER)";
            case FunctionOperatorType.GetDate: return "DATE(" + a(0) + ")";
            // Builds a modifier from the amount: 3 gives '3 days' and -2 gives '-2 days'. DATETIME
            // returns text to the whole second.
            case FunctionOperatorType.AddDays: return "DATETIME(" + a(0) + ", (" + a(1) + ") || ' days')";
            case FunctionOperatorType.AddMonths: return "DATETIME(" + a(0) + ", (" + a(1) + ") || ' months')";
            case FunctionOperatorType.AddYears: return "DATETIME(" + a(0) + ", (" + a(1) + ") || ' years')";
            // Compares dates only, end minus start: a start late on one day and an end early the
            // next count as 1 day, though they are hours apart.
            case FunctionOperatorType.DateDiffDay: return "CAST(JULIANDAY(DATE(" + a(1) + ")) - JULIANDAY(DATE(" + a(0) + ")) AS INTEGER)";
            // Now and Today use local time, while UtcNow uses the UTC clock.
            case FunctionOperatorType.Now: return "DATETIME('now', 'localtime')";
            case FunctionOperatorType.UtcNow: return "DATETIME('now')";
            case FunctionOperatorType.Today: return "DATE('now', 'localtime')";
            default: return null;
        }
    }
}
