using tornevo.Core.API;
using tornevo.Core.API.External.POS;
using tornevo.Core.API.Networking;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService.Interfaces;

namespace tornevo.Core.ProviderService.NSPs;

/// <summary>
///     Attribute to flag payment acquiring provider usage classes.
/// </summary>
public class
    PaymentsNSPsAttribute : PaymentsProviderAttribute // Payment providers with Point Of Sale integration (NSPs)
{
    public POSProtocolType POSProtocolType { get; }

    public PaymentsNSPsAttribute(string shortDescription, string name, string greekName, int paymentProviderCode,
        POSProtocolType posProtocolType, int providerParochosCode = 0, int expectedProviderParochosCode = 0,
        bool enabled = false, bool supportsISVPartner = false) : base(shortDescription, name, greekName,
        PaymentsProviderTypeEnum.NSPs, paymentProviderCode,
        providerParochosCode, expectedProviderParochosCode, supportsISVPartner)
    {
        POSProtocolType = posProtocolType;
        // This overrides the Disabled value set by the base constructor, so the enabled flag alone
        // decides the starting state.
        Enabled = enabled ? ProviderReasonEnum.None : ProviderReasonEnum.Disabled;
    }

    public override ResultItem? IsEnabled
    {
        // The checks run in a fixed order. A global POS switch-off is reported first, then the
        // base reason, then testing stage. Null means the provider can be used.
        get
        {
            // Check if the Point Of Sale functionality is disabled
            if (!Configuration.EnablePOSProcessing)
                return new ResultItem<ProviderReasonEnum>(
                    ProviderReasonEnum.PaymentProcessingDisabled.Description(false),
                    ProviderReasonEnum.PaymentProcessingDisabled);

            // Check if the provider is enabled
            ResultItem? result1 = base.IsEnabled;
            // A non-null base result is the reason the provider is unavailable, and it is returned
            // as is.
            if (result1 != null) return result1;

            // Check if the provided is in testing stage
            if (InTestingStage)
                return new ResultItem<ProviderReasonEnum>(ProviderReasonEnum.InTestingStage.Description(false),
                    ProviderReasonEnum.InTestingStage);

            return null;
        }
    }
}
