/*
 * Attribute that tags demo models with an API method path and schema kind, naming the provider by
 * the Description of PaymentsProviderAPIs.DemoProvider. Each construction writes the static NSP
 * and acquirer properties, which keep their defaults until reflection first builds one of these
 * attributes.
 */
using tornevo.Core.API.External.POS.Demo;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS.External;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System.ComponentModel;

namespace tornevo.Core.API.External.POS.Demo
{
    public class DemoProviderAttribute : APIClassAttributes
    {
        const PaymentsProviderAPIs datasource = PaymentsProviderAPIs.DemoProvider;

        public static PaymentsNSPsEnum paymentsNSPs { get; set; }

        public static POSAcquirersEnum posAcquirers { get; set; }

        public DemoProviderAttribute(string apiMethod, APISchemaKind schemaKind) : base(
            ((DescriptionAttribute)EnumUtils.GetEnumAttrCommon<PaymentsProviderAPIs>(PaymentsProviderAPIs.DemoProvider)).Description,
                                apiMethod, schemaKind)
        {
            paymentsNSPs = PaymentsNSPsEnum.DemoBase64;
            posAcquirers = POSAcquirersEnum.Demo;
        }
    }
}
