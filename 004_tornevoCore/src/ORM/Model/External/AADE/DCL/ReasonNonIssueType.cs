/*
 * Lists three reasons numbered 1 to 3. The English labels repeat the member names without spaces,
 * and a Greek label sits beside each.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.External.AADE.DCL
{
    public enum ReasonNonIssueType : int
    {
        [CommonAttribute("FreeService", "Δωρεάν Υπηρεσία")]
        FreeService = 1,
        [CommonAttribute("OwnUse", "Ιδιόχρηση")]
        OwnUse = 2,
        [CommonAttribute("WarrantyCompensation", "Αποζημίωση Παροχής Εγγύησης")]
        WarrantyCompensation = 3,
    }
}
