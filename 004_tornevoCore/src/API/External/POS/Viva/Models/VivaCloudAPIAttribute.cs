/*
 * Attribute that tags Viva cloud models with an API method path and schema kind, naming the
 * provider by the Description attribute of PaymentsProviderAPIs.VivaCloudTerminal. Each
 * construction sets the static NSP and acquirer properties to VivaPaymentServices. These statics
 * belong to this class alone, apart from the demo attribute's, and keep their defaults until
 * reflection first builds one of these attributes.
 */
using tornevo.Core.API.External.POS.Viva;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.Model.POS.External;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.WebRequests;
using System.ComponentModel;

namespace tornevo.Core.API.External.POS.Viva.Models
{
    /// <summary>
    /// Viva Cloud API 1.0
    /// URLs:
    /// PROD: https://www.vivapayments.com/api
    /// TEST: http://demo.vivapayments.com/api
    /// Reference: https://developer.viva.com/
    /// </summary>
    public class VivaCloudAPIAttribute : APIClassAttributes
    {
        const PaymentsProviderAPIs datasource = PaymentsProviderAPIs.VivaCloudTerminal;

        public static PaymentsNSPsEnum paymentsNSPs { get; set; }

        public static POSAcquirersEnum posAcquirers { get; set; }

        public VivaCloudAPIAttribute(string apiMethod, APISchemaKind schemaKind) : base(
            ((DescriptionAttribute)EnumUtils.GetEnumAttrCommon<PaymentsProviderAPIs>(PaymentsProviderAPIs.VivaCloudTerminal)).Description,
                                apiMethod, schemaKind)
        {
            paymentsNSPs = PaymentsNSPsEnum.VivaPaymentServices;
            posAcquirers = POSAcquirersEnum.VivaPaymentServices;
        }
    }
}
