using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Reports
{
    public static class InvoiceCustomFields
    {
        /// <summary>
        /// The invoice's custom fields of the entity that hold a value, as (name, value) pairs in
        /// the fields' order. Hidden fields and fields of another voucher type are left out.
        /// </summary>
        public static IEnumerable<(string, string)> GetNonEmptyCustomFieldValues(this Invoice invoice, string entity)
        {
            var fields = ORMObject.GetSortedcustomfields_ForEntity(entity) ?? new CustomField[0];
            return fields.Where(cf => cf.ShouldBeVisible && CustomField.IsValidForVoucherType(cf, invoice.VoucherType))
                         .Select(cf => (cf.cufi_name, invoice.GetCustomFieldValue(cf.cufi_name)?.ToDefaultString()))
                         .Where(x => !string.IsNullOrWhiteSpace(x.Item2))
                         .ToList();
        }
    }
}
