/*
 * Holds a list of PartiQL condition groups that are joined with And.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.ORM
{
    public class PartiQLCondsList : CondsList
    {

        public PartiQLCondsList() : base(CondOp.And, new Cond[] { })
        {
        }
        /// <summary>
        /// Each call appends one new group that joins the given items with And. Cast throws if any
        /// item is not a PartiQLCond.
        /// </summary>
        public override void AddItems<T>(params T[] newItems)
        {
            var l = this.List.ToList();

            l.Add(new PartiQLConds(newItems.Cast<PartiQLCond>().ToArray()));

            List = l.ToArray();
        }
        /// <summary>
        /// Copies the field name, operator and values into new PartiQLCond objects. The copies are
        /// created lazily on enumeration.
        /// </summary>
        public static IEnumerable<PartiQLCond> ToPartiQLCond(IEnumerable<Cond> items)
        {
            return items.Select(i => new PartiQLCond(i.FieldName, i.Op, i.Value, i.Value2));
        }
    }

}
