/*
 * Adapts a condition for PartiQL, where a Contains match becomes a call to the contains() function
 * instead of an infix operator.
 */
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class PartiQLCond : Cond
    {
        public PartiQLCond() : base() { }
        public PartiQLCond(string fieldname, MatchOp matchoperator, object value, object value2=null) : base(fieldname, matchoperator, value, value2) { }
        /// <summary>
        /// PartiQL has no LIKE: Contains is the contains() function.
        /// </summary>
        public override API.Result<string> OperatorFormat<T>(T op)
        {
            if (op is MatchOp.Contains)
                return new API.Result<string> { Object = "contains" };
            return base.OperatorFormat(op);
        }
        protected override string WhereFormat()
        {
            // For Contains, the parts are arranged as Comparator(Comparand, Comparatum), and every
            // other operator keeps the base format.
            if (Op == MatchOp.Contains)
                return $"{Comparator}({Comparand}, {Comparatum})";

            return base.WhereFormat();
        }

    }
}
