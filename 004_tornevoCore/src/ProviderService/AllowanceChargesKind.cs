/*
 * Allowance and charge kinds; numeric values do not follow declaration order.
 */
namespace tornevo.Core.ProviderService {
    public enum AllowanceChargesKind
    {
        None = 0,
        Withheld = 1,
        Deductions = 5,
        OtherTaxes = 3,
        Fees = 2,
        StampDuty = 4,
    }
}
