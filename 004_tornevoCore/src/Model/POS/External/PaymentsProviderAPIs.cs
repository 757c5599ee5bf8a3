/*
 * Names three payment-provider APIs, each tagged with a Common attribute holding its caption.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.Model.POS.External;

public enum PaymentsProviderAPIs
{
    [Common("DemoProvider API")]
    DemoProvider,

    [Common("Viva Cloud Terminal API")]
    VivaCloudTerminal,

    [Common("Mellon WebECR API")]
    MellonWebECR
}
