/*
 * Groups PartiQL conditions under one logical operator and defers all formatting to the base
 * condition group.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.ORM
{
    public partial class PartiQLConds : Conds
    {
        /// <summary>
        /// An empty group uses NoOp.
        /// </summary>
        public PartiQLConds() : this(ORM.Enums.CondOp.NoOp, new PartiQLCond[] { })
        {
        }
        /// <summary>
        /// Conditions passed without an operator are joined with And.
        /// </summary>
        public PartiQLConds(params PartiQLCond[] cond_list) : this(ORM.Enums.CondOp.And, cond_list) { }
        public PartiQLConds(ORM.Enums.CondOp cond_oper, params PartiQLCond[] cond_list) : base(cond_oper, cond_list) { }
        /// <summary>
        /// The language argument is not passed on, so the base default is used.
        /// </summary>
        public override Result<QueryRepresentation> ToQueryFormat(QueryConfig? Config = null, string language = null)
        {
            return base.ToQueryFormat(Config);
        }
        public override Result<string> OperatorFormat<T>(T op)
        {
            return base.OperatorFormat(op);
        }

    }
}
