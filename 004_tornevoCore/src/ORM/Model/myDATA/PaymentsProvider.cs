/*
 * Describes payment providers through attributes. The abstract base stores the display texts,
 * provider type and codes, and starts every provider as Disabled. The acquirer subclass fixes the
 * type to Acquirers for providers without point-of-sale integration.
 */
using tornevo.Core.ORM.Enums;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.ORM.Model.myDATA;

/// <summary>
///     Payment provider attribute
/// </summary>
public class
    PaymentsAcquirersAttribute : PaymentsProviderAttribute // Payment providers with no Point Of Sale integration
{
    /// <summary>
    /// alterCode is passed in the providerParochosCode position, so it ends up in
    /// ProviderParochosCode; the expected code and ISV partner support keep their defaults of null
    /// and false.
    /// </summary>
    public PaymentsAcquirersAttribute(string shortDescription, string name, string greekName, int providerCode,
        int alterCode = 0) : base(shortDescription, name, greekName, PaymentsProviderTypeEnum.Acquirers, providerCode,
        alterCode)
    {
    }
}

/// <summary>
///     Payment provider attribute
/// </summary>
public abstract class PaymentsProviderAttribute : ProviderAttribute
{
    public PaymentsProviderTypeEnum PaymentProviderType { get; }
    public int PaymentProviderCode { get; }
    public int? ProviderParochosCode { get; }
    public int? ExpectedProviderParochosCode { get; set; }
    public bool InTestingStage { get; set; }
    public bool SupportsISVPartner { get; set; }

    public PaymentsProviderAttribute(string shortDescription, string name, string greekName,
        PaymentsProviderTypeEnum paymentProviderType, int paymentProviderCode, int? providerParochosCode = null,
        int? expectedProviderParochosCode = null, bool supportsISVPartner = false) : base()
    {
        // Derived constructors may set Enabled afterwards; InTestingStage is not set here and
        // stays false.
        Enabled = ProviderReasonEnum.Disabled;

        DescriptionValue = name;
        ShortDescription = shortDescription;
        OtherDescription = greekName;

        PaymentProviderType = paymentProviderType;
        PaymentProviderCode = paymentProviderCode;
        ProviderParochosCode = providerParochosCode;
        ExpectedProviderParochosCode = expectedProviderParochosCode;
        SupportsISVPartner = supportsISVPartner;
    }
}
