/*
 * Maps between the myDATA list types and the allowance/charge kinds in both directions. The four
 * shared kinds round-trip. Anything else becomes None one way and Deductions the other, so
 * Deductions converts to None and back to Deductions, while None converts to Deductions.
 */
using System;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService;

namespace tornevo.Core.ORM.Model.myDATA;

public static class ChargesUtils
{
    public static AllowanceChargesKind Convert(this MyDataListTypesEnum m)
    {
        return m switch
        {
            MyDataListTypesEnum.Withheld => AllowanceChargesKind.Withheld,
            MyDataListTypesEnum.Fees => AllowanceChargesKind.Fees,
            MyDataListTypesEnum.OtherTaxes => AllowanceChargesKind.OtherTaxes,
            MyDataListTypesEnum.StampDuty => AllowanceChargesKind.StampDuty,
            _ => AllowanceChargesKind.None
        };
    }

    public static MyDataListTypesEnum Convert(this AllowanceChargesKind m)
    {
        // None also lands here and becomes Deductions.
        return m switch
        {
            AllowanceChargesKind.Withheld => MyDataListTypesEnum.Withheld,
            AllowanceChargesKind.Fees => MyDataListTypesEnum.Fees,
            AllowanceChargesKind.OtherTaxes => MyDataListTypesEnum.OtherTaxes,
            AllowanceChargesKind.StampDuty => MyDataListTypesEnum.StampDuty,
            _ => MyDataListTypesEnum.Deductions
        };
    }
}
