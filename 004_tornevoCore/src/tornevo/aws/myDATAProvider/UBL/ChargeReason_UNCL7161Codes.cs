/*
 * Charge reason codes from the UNCL7161 list; each CommonAttribute pairs a description with a code
 * equal to the member name. Values are implicit, running 0 to 7 in declaration order, so
 * reordering members changes them.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.aws.myDATAProvider.UBL 
{
 
    public enum ChargeReason_UNCL7161Codes
    {
        [CommonAttribute("Telecommunication", "AAA")]
        AAA,

        [CommonAttribute("Environmental protection service", "AEV")]
        AEV,

        [CommonAttribute("Miscellaneous treatment", "ACF")]
        ACF,

        [CommonAttribute("Miscellaneous", "ABK")]
        ABK,

        [CommonAttribute("Insurance brokerage service", "CAP")]
        CAP,

        [CommonAttribute("Rents and leases", "AEF")]
        AEF,

        [CommonAttribute("Advertising", "AA")]
        AA,

        [CommonAttribute("Stamping", "SAE")]
        SAE
    }
}
