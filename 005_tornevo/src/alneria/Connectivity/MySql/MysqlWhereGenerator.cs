/*
 * Turns DevExpress criteria trees into MySQL filter text for the given server version. Constants
 * and binary operators are rendered through MySqlFormatterHelper. Function operators go through up
 * to three formatters: one given the raw operands, one given operands already rendered to text,
 * and then the base generator. Property names come from an optional delegate, with double-quoted
 * identifiers as the fallback.
 */
using System;
using System.Collections.Concurrent;
using System.Data.Common;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Xpo.DB.Helpers;
using DevExpress.Xpo.DB;

namespace alneria.Connectivity.MySql;

public class MysqlWhereGenerator : BaseWhereGenerator, ICriteriaVisitor<string>
{
    private readonly Func<OperandProperty, string> propertyFormatter;

    private readonly MySqlVersion version;

    public MysqlWhereGenerator(MySqlVersion version,
        Func<OperandProperty, string> propertyFormatter = null
        ) : base()
    {
        this.version = version;
        this.propertyFormatter = propertyFormatter;
    }

    #region ICriteriaVisitor<string> Members

    string ICriteriaVisitor<string>.Visit(OperandValue theOperand)
    {
        object value = theOperand.Value;
        // A null constant becomes the bare keyword null and is never sent to the version-aware
        // constant formatter.
        if (ReferenceEquals(null, value))
        {
            return "null";
        }
        return MySqlFormatterHelper.FormatConstant(value,version);
    }

    string ICriteriaVisitor<string>.Visit(BinaryOperator theOperator)
    {
        string leftOperand = Process(theOperator.LeftOperand);
        string rightOperand = Process(theOperator.RightOperand);
        return MySqlFormatterHelper.FormatBinary(theOperator.OperatorType, leftOperand, rightOperand);
    }

    protected override string VisitInternal(FunctionOperator theOperator)
    {
        // This delegate lets the helper render only the operands it needs, through base.Process.
        ProcessParameter processParameter = new ProcessParameter(delegate (object obj)
        {
            return base.Process((CriteriaOperator)obj);
        });
        FunctionOperatorType operatorType = theOperator.OperatorType;
        MySqlVersion mySqlVersion = version;
        object[] operands;
        // First attempt, with raw operands. A null result means the helper has no form for this
        // function at this level.
        string text = MySqlFormatterHelper.FormatFunction(processParameter, operatorType, mySqlVersion, operands = theOperator.Operands.ToArray());
        if (text != null)
        {
            return text;
        }
        // Second attempt: every operand is rendered to text first, in order, so the helper only
        // combines strings.
        string[] array = new string[theOperator.Operands.Count];
        for(int i = 0; i < theOperator.Operands.Count; i++)
        {
            array[i] = base.Process(theOperator.Operands[i]);
        }
        text = MySqlFormatterHelper.FormatFunction(theOperator.OperatorType, version, array);
        if (text != null)
        {
            return text;
        }
        // Reached only when both helper calls return null.
        return base.VisitInternal(theOperator);
    }

    #endregion

    protected override string FormatOperandProperty(OperandProperty operand)
    {
        if (propertyFormatter != null)
        {
            // A null result from the delegate means it does not handle this property, so the
            // default quoting applies.
            string text = propertyFormatter(operand);
            if (text != null)
            {
                return text;
            }
        }
        return DefaultFormatOperandProperty(operand, false);
    }

    public static string DefaultFormatOperandProperty(OperandProperty operand, bool squareBrackets)
    {
        string text = operand.PropertyName ?? string.Empty;
        if (squareBrackets)
        {
            // The closing delimiter is doubled to escape it, so a]b becomes [a]]b]. With quotes,
            // a"b becomes "a""b".
            return "[" + text.Replace("]", "]]") + "]";
        }
        return "\"" + text.Replace("\"", "\"\"") + "\"";
    }
}
