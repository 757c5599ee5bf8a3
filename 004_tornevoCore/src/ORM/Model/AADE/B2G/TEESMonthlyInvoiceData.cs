/*
 * Reference data for the KMESMonthly B2G invoice type, built on DateBasedSubmissionData, which
 * holds the contract number and the reference and submission months that this class formats and
 * validates through inherited helpers. PharmacyContractNumber is only an alias of the inherited
 * ContractNumber. BuildReferenceString joins the prefix, contract, both months and the numeric
 * submission type with hyphens, and Validate gathers contract, date and submission-type errors
 * into one Result.
 */
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.AADE.B2G;

/// <summary>
/// Data structure for "ΚΜΕΣ Μηνιαίο τιμολόγιο" invoice type
/// </summary>
public class TEESMonthlyInvoiceData : DateBasedSubmissionData
{
    public TEESMonthlyInvoiceData()
    {
        InvoiceSystemType = B2GInvoiceTypeEnum.KMESMonthly;
    }
    
    /// <summary>
    /// Αριθμός σύμβασης φαρμακείου (Απαιτείται)
    /// Παράδειγμα: "2012000352"
    /// </summary>
    public string? PharmacyContractNumber 
    { 
        // Reads and writes the base ContractNumber, so both names always show the same value.
        get => ContractNumber;
        set => ContractNumber = value;
    }
    
    /// <summary>
    /// Τύπος υποβολής (Απαιτείται για αυτό το τύπο)
    /// </summary>
    public TEESSubmissionTypeEnum? SubmissionType { get; set; }
    
    /// <inheritdoc />
    public override string GetReferencePrefix() => "TEES-MONTHLY";
    
    /// <inheritdoc />
    public override string BuildReferenceString()
    {
        // Missing parts are skipped rather than left empty, so later parts shift left and the
        // string alone cannot tell which one is absent.
        var parts = new List<string> { GetReferencePrefix() };
        
        if (!string.IsNullOrWhiteSpace(PharmacyContractNumber))
            parts.Add(PharmacyContractNumber.Trim());
        if (ReferenceMonth.HasValue)
            parts.Add(FormatDateForReference(ReferenceMonth));
        if (SubmissionMonth.HasValue)
            parts.Add(FormatDateForReference(SubmissionMonth));
        if (SubmissionType.HasValue)
            parts.Add(((int)SubmissionType.Value).ToString());
            
        return string.Join("-", parts);
    }
    
    /// <inheritdoc />
    public override Result Validate()
    {
        var result = new Result();
        
        // Contract number validation
        var contractError = ValidateContractNumber("Αριθμός σύμβασης φαρμακείου");
        // A null return from the base helper means the contract number passed.
        if (contractError != null)
            result.Items.Add(contractError);
        
        // Date validation
        result.Check(ValidateDateFields());
        
        // SubmissionType is required for this type
        if (!SubmissionType.HasValue)
        {
            result.AddErrorItem(InvoiceSystemType, "Τύπος υποβολής είναι υποχρεωτικός", null, nameof(SubmissionType));
        }
        
        return result;
    }
    
    /// <inheritdoc />
    public override List<string> GetExamples()
    {
        return new List<string>
        {
            "TEES-MONTHLY-2012000352-202408-202409-2"
        };
    }
}
