/*
 * Reference data for the pharmacy invoice type: BuildReferenceString joins the "PHARM" prefix with
 * the trimmed pharmacy code and order number using hyphens, and Validate requires only the
 * pharmacy code.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Data structure for "Τιμολόγιο Φαρμακείων ΕΟΠΥΥ" invoice type
/// </summary>
public class PharmacyInvoiceData : InvoiceReferenceData
{
    public PharmacyInvoiceData()
    {
        InvoiceSystemType = B2GInvoiceTypeEnum.EOPYYPharmacies;
    }
    
    /// <summary>
    /// Κωδικός φαρμακείου (Απαιτείται μόνο για τιμολόγιο φαρμακείου)
    /// </summary>
    public string? PharmacyCode { get; set; }
    
    /// <summary>
    /// Αριθμός παραγγελίας (Προαιρετικό)
    /// Παράδειγμα: "123"
    /// </summary>
    public string? OrderNumber { get; set; }
    
    /// <inheritdoc />
    public override string GetReferencePrefix() => "PHARM";
    
    /// <inheritdoc />
    public override string BuildReferenceString()
    {
        var parts = new List<string> { GetReferencePrefix() };
        
        // Blank parts are skipped: code "P1" with no order gives "PHARM-P1", adding order " 123 "
        // gives "PHARM-P1-123", and a blank code with order 123 gives "PHARM-123", which Validate
        // rejects by requiring the code.
        if (!string.IsNullOrWhiteSpace(PharmacyCode))
            parts.Add(PharmacyCode.Trim());
        if (!string.IsNullOrWhiteSpace(OrderNumber))
            parts.Add(OrderNumber.Trim());
            
        return string.Join("-", parts);
    }
    
    /// <inheritdoc />
    public override Result Validate()
    {
        var result = new Result();
        
        // OrderNumber is optional and never checked.
        if (string.IsNullOrWhiteSpace(PharmacyCode))
        {
            result.AddErrorItem(InvoiceSystemType,$"Κωδικός φαρμακείου είναι υποχρεωτικός", null, nameof(PharmacyCode));
        }
        
        return result;
    }
    
    /// <inheritdoc />
    public override List<string> GetExamples()
    {
        return new List<string>
        {
            "PHARM-PHARM001-ORDER123",
            "PHARM-PHARM002 (χωρίς παραγγελία)"
        };
    }
}
