using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Country VoucherType Details
    /// </summary>
    public class CountryVoucherTypeDetails : _CountryVoucherTypeDetails
    {
        /// <summary>
        /// myDATA country type related with CountryTypeExtra
        /// </summary>
        public CountryType RelatedCountryType { get; set; }
        /// <summary>
        /// myDATA vouchertype related with VoucherTypeCommon
        /// </summary>
        public VoucherTypeCommon? VoucherTypeCommon { get; set; }
        /// <summary>
        /// myDATA allow
        /// </summary>
        public RuleEnum Allow { get; set; }
    }

}
