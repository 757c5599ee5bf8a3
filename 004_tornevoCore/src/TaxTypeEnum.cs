/*
 * Tax rate kinds with English and Greek labels, and the kinds of VAT amount.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core;

public enum TaxTypeEnum
{
    [CommonAttribute("Basic VAT rate", "Κανονικός συντελεστής ΦΠΑ")]
    Basic = 10,

    [CommonAttribute("Reduced VAT rate", "Μειωμένος συντελεστής ΦΠΑ")]
    Reduced = 11,

    /// <summary>
    /// The member None has the label for the zero rate.
    /// </summary>
    [CommonAttribute("Zero VAT rate", "Μηδενικός συντελεστής ΦΠΑ")]
    None = 564,

    [CommonAttribute("Without VAT", "Άνεφ ΦΠΑ")]
    Without = 260,
    /// <summary>
    /// Members with no value count up from Without's 260: Local is 261, and so on to
    /// VatExemptionCat4 at 267.
    /// </summary>
    Local,
    Prepayment,
    TNV_T33,
    ValueAdded_Georgia_Partner,
    ValueAdded_Monaco,
    VatExemption10v2,
    VatExemptionCat4,
}

public enum VatAmountKind
{
    ItemNetAmount = 0,
    ExtraAmountCategory = 1,
    ItemOnlyVatAmount = 2,
    /// <summary>
    /// With no values given, ExtraAmountVAT and VAT take 3 and 4.
    /// </summary>
    ExtraAmountVAT,
    VAT,
}
