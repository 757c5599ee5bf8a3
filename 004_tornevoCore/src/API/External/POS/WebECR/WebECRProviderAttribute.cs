/*
 * Marks WebECR API methods. The base attribute receives the Description of the MellonWebECR data
 * source, the method name, the schema kind and true. The NSP and acquirer properties are static,
 * so each constructed attribute resets paymentsNSPs to DefaultPaymentNSP for every reader.
 */
using System.ComponentModel;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.Model.POS.External;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using Org.BouncyCastle.Ocsp;

namespace tornevo.Core.API.External.POS.WebECR
{
    public class WebECRProviderAttribute : APIClassAttributes
    {
        const PaymentsProviderAPIs datasource = PaymentsProviderAPIs.MellonWebECR;
        public static PaymentsNSPsEnum paymentsNSPs{get; set;}
        public static POSAcquirersEnum posAcquirers {get; set;}
        public WebECRProviderAttribute(string apiMethod, APISchemaKind schemaKind) : base(
                ((DescriptionAttribute)datasource.GetEnumAttrCommon()).Description, apiMethod, schemaKind ,true)
        {
            paymentsNSPs = WebECRPaymentsProvider.DefaultPaymentNSP;
        }

    }
}
