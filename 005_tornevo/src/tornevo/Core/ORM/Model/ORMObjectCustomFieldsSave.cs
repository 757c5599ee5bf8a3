/*
 * Makes the custom-field base concrete and able to save. Its row-based constructors forward to
 * ORMObjectCustomFields with keepinternalcopy defaulting to true, and SaveChanges hands the work
 * to SaveInner.
 */
using System.Data;

namespace tornevo.Core.ORM.Model
{
    public class ORMObjectCustomFieldsSave : ORMObjectCustomFields, ISaveOnlyChanged
    {
        public ORMObjectCustomFieldsSave() : base()
        {
            // Only a new, empty object gets Code -1 here; the row-based constructors leave Code to
            // the base classes.
            Code = -1;
        }

        public ORMObjectCustomFieldsSave(Dict row, Dict[] customfields, bool keepinternalcopy = true)
            : base(row, customfields, keepinternalcopy)
        {
        }

        public ORMObjectCustomFieldsSave(Dict row, CustomFieldValues[] customfields, bool keepinternalcopy = true)
            : base(row, customfields, keepinternalcopy)
        {
        }

        public ORMObjectCustomFieldsSave(DataRow row, Dict[] customfields, bool keepinternalcopy = true)
            : base(row, customfields, keepinternalcopy)
        {
        }

        /// <summary>
        /// Virtual, so subclasses can override it. It passes true as SaveInner's first argument,
        /// ahead of the caller's four options, which are forwarded unchanged.
        /// </summary>
        public virtual DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, string? cstring = null)
        {
            return this.SaveInner(true, customfieldsonly, donttouch, forceInsert, cstring);
        }
    }
}
