using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Factory for creating appropriate InvoiceReferenceData instances based on B2G invoice type
/// </summary>
public static class InvoiceReferenceDataFactory
{
    /// <summary>
    /// Create appropriate InvoiceReferenceData instance for given B2G invoice type
    /// </summary>
    /// <param name="invoiceType">B2G invoice type</param>
    /// <returns>Specific InvoiceReferenceData implementation</returns>
    public static InvoiceReferenceData Create(B2GInvoiceTypeEnum invoiceType)
    {
        // Every enum value must have an arm here, because GetAvailableTypes calls this for each
        // value and any unmapped value throws. None maps to CustomInvoiceData rather than failing.
        return invoiceType switch
        {
            B2GInvoiceTypeEnum.EOPYYPharmacies => new PharmacyInvoiceData(),
            B2GInvoiceTypeEnum.EDAPY => new EDAPayInvoiceData(),
            B2GInvoiceTypeEnum.KMESMonthly => new TEESMonthlyInvoiceData(),
            B2GInvoiceTypeEnum.KMESOther => new TEESOtherInvoiceData(),
            B2GInvoiceTypeEnum.RebateClawback => new ClawbackInvoiceData(),
            B2GInvoiceTypeEnum.OtherExpenses => new OtherExpensesInvoiceData(),
            B2GInvoiceTypeEnum.None => new CustomInvoiceData(),
            _ => throw new ArgumentException($"Unsupported invoice type: {invoiceType}")
        };
    }
    
    /// <summary>
    /// Get available invoice types for UI dropdowns
    /// </summary>
    /// <returns>List of (enumValue, displayName, prefix) tuples</returns>
    public static List<(B2GInvoiceTypeEnum Type, string DisplayName, string Prefix)> GetAvailableTypes()
    {
        var result = new List<(B2GInvoiceTypeEnum, string, string)>();
        
        // Lists every declared enum value, None included, in enum declaration order. Adding a
        // value without a Create arm makes this whole list throw.
        foreach (B2GInvoiceTypeEnum type in Enum.GetValues<B2GInvoiceTypeEnum>())
        {
            // An instance is built only to read its prefix, so constructors must stay cheap and
            // free of side effects.
            var instance = Create(type);
            result.Add((type, type.GetAttrDesc(), instance.GetReferencePrefix()));
        }
        
        return result;
    }
}
