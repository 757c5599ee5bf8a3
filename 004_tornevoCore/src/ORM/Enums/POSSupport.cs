/*
 * Provides a fixed table that pairs numeric table codes with payment providers and the POS
 * protocol used for each, along with data classes for those pairings and for POS capabilities. It
 * also has enum extensions that read a provider's declared attributes. `GetMappings` builds a new
 * list on every call. `GetPOSProtocolType` returns the protocol from a provider's attribute, or
 * `Unknown`.
 */
using tornevo.Core.API.Utils;
using System.Collections.Generic;
using Type = System.Type;
using tornevo.Core.ProviderService.NSPs;

namespace tornevo.Core.ORM.Enums
{
    public static class ParochosProvider_POScolMappings
    {
        public static List<NSPProtocolMapping> GetMappings()
        {
            // A fresh list is built per call, so a caller can change its copy without affecting
            // others. `TableCode` isn't unique: 204 is listed for both `NexiGreece` and
            // `NexiFintechIQ`, so a lookup by code alone can match two entries. One provider can
            // also appear under several codes with different protocols; for example, Cardlink uses
            // 1 for the DLL socket protocol and 201 for WebECR.
            return new()
            {
                // Parochos mapping for col (POS)
                new(){TableCode=1,NSP=PaymentsNSPsEnum.Cardlink,Protocol=POSProtocolType.Cardlink_TCP_Socket_DLL},
                new(){TableCode=2,NSP=PaymentsNSPsEnum.Euronet,Protocol=POSProtocolType.Common_TCP_Socket},
                new(){TableCode=3,NSP=PaymentsNSPsEnum.MellonTechnologies,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=5,NSP=PaymentsNSPsEnum.EDPS,Protocol=POSProtocolType.EDPS_Json_Protocol},
                new(){TableCode=6,NSP=PaymentsNSPsEnum.VivaPaymentServices,Protocol=POSProtocolType.Viva_Cloud},
                new(){TableCode=7,NSP=PaymentsNSPsEnum.Adyen,Protocol=POSProtocolType.Terminal_API},
                new(){TableCode=8,NSP=PaymentsNSPsEnum.Epay,Protocol=POSProtocolType.Unknown},
                new(){TableCode=201,NSP=PaymentsNSPsEnum.Cardlink,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=202,NSP=PaymentsNSPsEnum.Euronet,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=204,NSP=PaymentsNSPsEnum.NexiGreece,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=204,NSP=PaymentsNSPsEnum.NexiFintechIQ,Protocol=POSProtocolType.Nexi_FintechIQ},
                new(){TableCode=210,NSP=PaymentsNSPsEnum.AtticaBank,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=211,NSP=PaymentsNSPsEnum.PancretanBank,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=212,NSP=PaymentsNSPsEnum.JCC,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=213,NSP=PaymentsNSPsEnum.PBT,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=214,NSP=PaymentsNSPsEnum.MyPOSTechnologies,Protocol=POSProtocolType.Common_WebECR},
                new(){TableCode=10,NSP=PaymentsNSPsEnum.AtticaBank,Protocol=POSProtocolType.Common_TCP_Socket},
                new(){TableCode=11,NSP=PaymentsNSPsEnum.PancretanBank,Protocol=POSProtocolType.Common_TCP_Socket},
                new(){TableCode=12,NSP=PaymentsNSPsEnum.JCC,Protocol=POSProtocolType.Common_TCP_Socket},
                new(){TableCode=13,NSP=PaymentsNSPsEnum.PBT,Protocol=POSProtocolType.Common_TCP_Socket},
            };
        }
    }
    /// <summary>
    /// One row of the code-to-provider table: the numeric code, the provider and the protocol used
    /// with it.
    /// </summary>
    public class NSPProtocolMapping
    {
        public int TableCode { get; set; }
        public PaymentsNSPsEnum NSP { get; set; }
        public POSProtocolType Protocol { get; set; }
    }

    /// <summary>
    /// Describes one supported combination of provider, terminal model, connection type and
    /// protocol, with free-text API version and phase.
    /// </summary>
    public class POSSupport
    {
        public PaymentsNSPsEnum NSP { get; set; }
        public POSTerminalModel Terminal { get; set; }
        public POSConnectionType ConnectionType { get; set; }
        public POSProtocolType Protocol { get; set; }
        public string ApiVersion { get; set; }
        public string Phase { get; set; }
    }


    public static class PaymentsProviderExtensions
    {
        /// <summary>
        /// Reads the `PaymentsNSPsAttribute` declared on the enum member through `EnumUtils`.
        /// `GetPOSProtocolType` checks the result for null.
        /// </summary>
        public static PaymentsNSPsAttribute GetAttributes(this PaymentsNSPsEnum nsp)
        {
            var attr = EnumUtils.GetEnumAttr<PaymentsNSPsAttribute, PaymentsNSPsEnum>(nsp);
            return attr;
        }
        public static POSProtocolType GetPOSProtocolType(this PaymentsNSPsEnum nsp)
        {
            var attr = nsp.GetAttributes();
            // The attribute's protocol is returned only when the attribute exists and `IsEnabled`
            // is null. Any set `IsEnabled` value, including true, gives `Unknown`, as does a
            // missing attribute.
            if (attr != null && attr.IsEnabled == null)
                return attr.POSProtocolType;
            else
                return POSProtocolType.Unknown;
        }
    }
}
