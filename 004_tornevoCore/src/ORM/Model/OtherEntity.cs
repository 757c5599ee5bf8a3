/*
 * A customer kind that inherits the full behaviour of Individual and maps to the same "Customers"
 * table; it only adds its own constructors and clone.
 */
using tornevo.Core.ORM.Model.Attributes;
using System.Data;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "Customers", TableVersions = "CustomersVersions", IsApiProviderReady = true)]
    public class OtherEntity : Individual
    {
        /// <summary>
        /// The clone stays an OtherEntity, rather than becoming the base Individual.
        /// </summary>
        public override Customer Clone()
        {
            return new OtherEntity((ORM.Model.Customer)this);
        }

        public OtherEntity(ORM.Model.Customer c) : base()
        {
            Assign(c, false, false, false);           
        }

        public OtherEntity() : base() { }
        public OtherEntity(DataRow row, tornevo.Core.Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy) { }
        /// <summary>
        /// Unlike Individual, these overloads require the custom array, with no default value.
        /// </summary>
        public OtherEntity(DataRow row, tornevo.Core.Dict[] custom) : this(row, custom, true) { }
        public OtherEntity(tornevo.Core.Dict row, tornevo.Core.Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy) { }
        public OtherEntity(tornevo.Core.Dict row, tornevo.Core.Dict[] custom) : this(row, custom, true) { }
    }
}
