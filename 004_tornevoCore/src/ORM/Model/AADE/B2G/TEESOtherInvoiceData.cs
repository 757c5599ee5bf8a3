/*
 * Reference data for the KMESOther B2G invoice type, built on ContractBasedInvoiceData. The
 * subtype, the inherited contract number (aliased as PharmacyContractNumber) and a year are joined
 * into a hyphenated reference. Validate collects an error for a missing subtype or year plus any
 * contract error from the base.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Data structure for "ΚΜΕΣ Λοιπά τιμολόγια" invoice type
/// </summary>
public class TEESOtherInvoiceData : ContractBasedInvoiceData
{
    public TEESOtherInvoiceData()
    {
        InvoiceSystemType = B2GInvoiceTypeEnum.KMESOther;
    }
    
    /// <summary>
    /// Αριθμός σύμβασης φαρμακείου (Απαιτείται για ορισμένους υποτύπους)
    /// </summary>
    public string? PharmacyContractNumber 
    { 
        // Alias of the base ContractNumber; setting either name changes both.
        get => ContractNumber;
        set => ContractNumber = value;
    }
    
    /// <summary>
    /// Υποτύπος τιμολογίου
    /// </summary>
    public TEESOtherInvoiceTypeEnum? OtherInvoiceType { get; set; }
    
    /// <summary>
    /// Έτος (Απαιτείται)
    /// </summary>
    public int? Year { get; set; }
    
    /// <inheritdoc />
    public override string GetReferencePrefix() => "TEES-OTHER";
    
    /// <inheritdoc />
    public override string BuildReferenceString()
    {
        // Order is prefix, subtype number, contract, year: a subtype with underlying value 1,
        // contract "2012000352" and year 2024 give "TEES-OTHER-1-2012000352-2024", and absent
        // parts are dropped.
        var parts = new List<string> { GetReferencePrefix() };
        
        if (OtherInvoiceType.HasValue)
            parts.Add(((int)OtherInvoiceType.Value).ToString());
        if (!string.IsNullOrWhiteSpace(PharmacyContractNumber))
            parts.Add(PharmacyContractNumber.Trim());
        if (Year.HasValue)
            parts.Add(Year.Value.ToString());
            
        return string.Join("-", parts);
    }
    
    /// <inheritdoc />
    public override Result Validate()
    {
        // All three checks run without stopping early, so one call can report up to three errors.
        var result = new Result();
        
        // OtherInvoiceType is required
        if (!OtherInvoiceType.HasValue)
        {
            result.AddErrorItem(InvoiceSystemType, "Τύπος τιμολογίου είναι υποχρεωτικός", null, nameof(OtherInvoiceType));
        }
        
        // Contract number validation
        var contractError = ValidateContractNumber("Αριθμός σύμβασης φαρμακείου");
        if (contractError != null)
            result.Items.Add(contractError);
        
        // Year is required
        if (!Year.HasValue)
        {
            result.AddErrorItem(InvoiceSystemType, "Έτος είναι υποχρεωτικό", null, nameof(Year));
        }
        
        return result;
    }
    
    /// <inheritdoc />
    public override List<string> GetExamples()
    {
        return new List<string>
        {
            "TEES-OTHER-1-2012000352-2024"
        };
    }
}
