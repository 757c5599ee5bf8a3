/*
 * Reference data for the other-expenses B2G invoice type. It holds one PEDI code, which
 * BuildReferenceString appends to a fixed prefix and Validate checks as required and three
 * characters long after trimming.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Data structure for "Έξοδα Λοιπές" invoice type
/// </summary>
public class OtherExpensesInvoiceData : InvoiceReferenceData
{
    public OtherExpensesInvoiceData()
    {
        InvoiceSystemType = B2GInvoiceTypeEnum.OtherExpenses;
    }
    
    /// <summary>
    /// Κωδικός ΠΕΔΙ - Φορέας λήψης υπηρεσίας/παρόχου (3 ψηφία)
    /// Παράδειγμα: "001"
    /// </summary>
    public string? PEDICode { get; set; }
    
    /// <inheritdoc />
    public override string GetReferencePrefix() => "ACCT-OTHEREXP";
    
    /// <inheritdoc />
    public override string BuildReferenceString()
    {
        var parts = new List<string> { GetReferencePrefix() };
        
        // A blank code is left out, giving just "ACCT-OTHEREXP"; " 001 " gives
        // "ACCT-OTHEREXP-001".
        if (!string.IsNullOrWhiteSpace(PEDICode))
            parts.Add(PEDICode.Trim());
            
        return string.Join("-", parts);
    }
    
    /// <inheritdoc />
    public override Result Validate()
    {
        var result = new Result();
        
        // Validate PEDICode (required)
        if (string.IsNullOrWhiteSpace(PEDICode))
        {
            result.AddErrorItem(InvoiceSystemType, "Κωδικός ΠΕΔΙ είναι υποχρεωτικός", nameof(PEDICode));
        }
        else if (PEDICode.Trim().Length != 3)
        {
            // Reached only for a non-blank code; the check uses the trimmed length, so " 01 "
            // fails with length 2.
            result.AddErrorItem(InvoiceSystemType, "Κωδικός ΠΕΔΙ πρέπει να είναι 3 ψηφία", null, nameof(PEDICode));
        }
        
        return result;
    }
    
    /// <inheritdoc />
    public override List<string> GetExamples()
    {
        return new List<string>
        {
            "ACCT-OTHEREXP-001 (συγκεκριμένη ΠΕΔΙ)",
            "ACCT-OTHEREXP-000 (συνολικά ΕΟΠΥΥ)"
        };
    }
}
