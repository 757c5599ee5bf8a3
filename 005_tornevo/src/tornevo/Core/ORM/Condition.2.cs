/*
 * Defines And/Or joiners, match operators, and ICondition, whose ToSql returns a pair of a string
 * and a Dict.
 */
using System;

namespace tornevo.Core.ORM
{
    public enum ConditionOperatorsEnum
    {
        And = 0, Or = 10
    }

    public interface ICondition
    {
        Tuple<string, Dict> ToSql();
    }

    public enum MatchOperatorsEnum
    {
        Equals = 0,
        DoesNotEqual = 10,
        Contains = 20,
        StartsWith = 25,
        GreaterThan = 30,
        LessThan = 40,
        GreaterThanOrEqualTo = 50,
        LessThanOrEqualTo = 60
    }
}
