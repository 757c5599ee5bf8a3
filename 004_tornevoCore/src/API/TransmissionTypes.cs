/*
 * Transmission kinds grouped in bands: 0 to 5, then 99 and 100, then 900, 901 and 903. No member
 * uses 902.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API
{
    public enum TransmissionTypes
    {

        IssueInvoice = 0,

        CreateProviderSign = 1,

        CreateDelayedProviderSign = 2,

        SubmitPayments = 3,

        PreparePOSRequest = 4,

        ResumeFromPOSResponse = 5,

        DisablePOSPayments = 99,

        DelayedDueFailureToIARP = 100,

        Maint_Initialize = 900,
        RecreateDocs = 901,
        IssueInvoiceWithoutPOS = 903
    }
}
