/*
 * Does the same as ORMObjectCustomFieldsSave but directly on ORMObject, with no custom-field
 * slots. Here customfields also defaults to null, so a row alone is enough to construct one.
 */
using System.Data;

namespace tornevo.Core.ORM.Model
{
    public class ORMObjectSave : ORMObject, ISaveOnlyChanged
    {
        public ORMObjectSave() : base()
        {
            // Empty objects start with Code -1; the row-based constructors leave Code to
            // ORMObject.
            Code = -1;
        }

        public ORMObjectSave(Dict row, Dict[] customfields = null, bool keepinternalcopy = true)
            : base(row, customfields, keepinternalcopy)
        {
        }

        public ORMObjectSave(DataRow row, Dict[] customfields = null, bool keepinternalcopy = true)
            : base(row, customfields, keepinternalcopy)
        {
        }

        public virtual DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, string? cstring = null)
        {
            return this.SaveInner(true, customfieldsonly, donttouch, forceInsert, cstring);
        }
    }
}
