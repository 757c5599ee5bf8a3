/*
 * Represents ledger accounts as four optional string segments; GLAccountUnknown is a placeholder
 * whose segments are all question marks, and GLSchemaRow pairs a Dict with an account.
 */
using System;

namespace tornevo.Core.ORM.Model
{
    public class GLSchemaRow : Tuple<Dict, GLAccount>{
        public GLSchemaRow(Dict kvp, GLAccount glaccount) : base(kvp, glaccount) { }
    }
    public class GLAccount : Tuple<string, string, string, string>
    {
        public GLAccount(string? t1 = null, string? t2 = null, string? t3 = null, string? t4 = null) : base(t1, t2, t3, t4) { }
        /// <summary>
        /// A null x yields a new unknown, and an unknown on either side wins; otherwise each
        /// non-null segment of x replaces its match, so (null, null, "30", null) applied to ("10",
        /// "20", null, null) prints as 10.20.30.0000. If nothing changes, this instance is
        /// returned.
        /// </summary>
        internal GLAccount Apply(GLAccount x)
        {
            if (x == null) return new GLAccountUnknown();
            else if (x is GLAccountUnknown) return x;
            else if (this is GLAccountUnknown) return this;
            else
            {
                string item1 = x.Item1 ?? Item1;
                string item2 = x.Item2 ?? Item2;
                string item3 = x.Item3 ?? Item3;
                string item4 = x.Item4 ?? Item4;

                if (item1 != Item1 || item2 != Item2 || item3 != Item3 || item4 != Item4)
                    return new GLAccount(item1, item2, item3, item4);
                else return this;
            }
        }
        public override string ToString()
        {
            // Missing segments print as zeros: two digits for the first three, four for the last.
            return string.Format("{0}.{1}.{2}.{3}", Item1 ?? "00", Item2 ?? "00", Item3 ?? "00", Item4 ?? "0000");
        }
    }
    public class GLAccountUnknown : GLAccount
    {
        public GLAccountUnknown() : base("??", "??", "??", "????") { }
    }
}
