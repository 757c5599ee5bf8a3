/*
 * A customer record kept in the CustomersVersions table, declared as the versions table of
 * Customers, reusing every Individual field and overriding only the code mapping.
 */
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "CustomersVersions", IsVersionsTableOf = "Customers", IsApiProviderReady = true)]
    public class CustomersVersions : Individual
    {
        public CustomersVersions() : base() 
        {
            Code = -1;
        }
        public CustomersVersions(Dict row) : base(row) { }
        public CustomersVersions(System.Data.DataRow row) : base(row) { }
        public CustomersVersions(CustomersVersions c)
        {
            Assign(c);
        }

        /// <summary>
        /// The ApiProvider flags keep all providers except PeriodsFromRow by clearing that bit.
        /// </summary>
        [ModelAttributes(Field = "cust_code", ApiProvider = APIProviderEnum.All & (~APIProviderEnum.PeriodsFromRow))]
        public override int Code { get; set; }
        public override string FullName => base.FullName;
        /// <summary>
        /// Copies through the Assign-based constructor, so the clone stays a CustomersVersions
        /// though typed as Customer.
        /// </summary>
        public override Customer Clone()
        {
            return new CustomersVersions(this);
        }
    }
}
