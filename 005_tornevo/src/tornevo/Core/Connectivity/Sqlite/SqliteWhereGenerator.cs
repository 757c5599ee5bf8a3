/*
 * Turns DevExpress criteria operators into SQLite WHERE-clause text by visiting the criteria tree.
 * Constants, binary operators and functions are rendered by SqliteFormatterHelper using the SQLite
 * version passed in, and operands are rendered recursively through Process before they are
 * combined. Property references go first to an optional caller-supplied formatter and otherwise
 * become double-quoted identifiers.
 */
using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.DB.Helpers;

namespace tornevo.Core.Connectivity.Sqlite;

public class SqliteWhereGenerator : BaseWhereGenerator, ICriteriaVisitor<string>
{
    private readonly Func<OperandProperty, string> propertyFormatter;
    private readonly SqliteVersion version;

    public SqliteWhereGenerator(SqliteVersion version, Func<OperandProperty, string> propertyFormatter = null)
    {
        this.version = version;
        this.propertyFormatter = propertyFormatter;
    }

    string ICriteriaVisitor<string>.Visit(OperandValue theOperand)
    {
        var obj = theOperand.Value;
        // A null constant becomes the SQL literal null instead of going to the formatter helper.
        if (obj == null)
            return "null";
        return SqliteFormatterHelper.FormatConstant(obj, version);
    }

    string ICriteriaVisitor<string>.Visit(BinaryOperator theOperator)
    {
        var left = Process(theOperator.LeftOperand);
        var right = Process(theOperator.RightOperand);
        return SqliteFormatterHelper.FormatBinary(theOperator.OperatorType, left, right);
    }

    /// <summary>
    /// Makes two attempts. The first passes a callback so the helper can render operands itself,
    /// and the second passes every operand already rendered to a string. If both return null, the
    /// base generator handles the function.
    /// </summary>
    protected override string VisitInternal(FunctionOperator theOperator)
    {
        var processParameter = new ProcessParameter(obj => Process((CriteriaOperator)obj));
        var operatorType = theOperator.OperatorType;
        var version = this.version;
        object[] array;
        var result = SqliteFormatterHelper.FormatFunction(processParameter, operatorType, version, array = ((theOperator.Operands as List<CriteriaOperator>)!).ToArray());
        if (result != null)
            return result;

        var arguments = new string[(theOperator.Operands as List<CriteriaOperator>)!.Count];
        for (var i = 0; i < (theOperator.Operands as List<CriteriaOperator>)!.Count; i++)
            arguments[i] = Process((theOperator.Operands as List<CriteriaOperator>)![i]);
        result = SqliteFormatterHelper.FormatFunction(theOperator.OperatorType, version, arguments);
        return result ?? base.VisitInternal(theOperator);
    }

    protected override string FormatOperandProperty(OperandProperty operand)
    {
        // A formatter that returns null falls back to the default, so it can override just some
        // properties.
        if (propertyFormatter != null)
        {
            var res = propertyFormatter(operand);
            if (res != null)
                return res;
        }

        return DefaultFormatOperandProperty(operand, false);
    }

    /// <summary>
    /// Escapes the chosen delimiter by doubling it: a]b becomes [a]]b] and a"b becomes "a""b". A
    /// null name yields an empty quoted identifier.
    /// </summary>
    public static string DefaultFormatOperandProperty(OperandProperty operand, bool squareBrackets)
    {
        var name = operand.PropertyName ?? string.Empty;
        var result = squareBrackets
            ? $"[{name.Replace("]", "]]")}]"
            : $"\"{name.Replace("\"", "\"\"")}\"";
        return result;
    }
}
