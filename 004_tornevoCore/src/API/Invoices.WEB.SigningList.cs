using tornevo.Core.API.Utils;
using tornevo.Core.ProviderService;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Provider;
using System.Diagnostics.CodeAnalysis;
using static tornevo.Core.API.Utils.InvoiceStatus;
using PaymentMethodType = tornevo.Core.ORM.Model.myDATA.PaymentMethodType;
using PaymentMethodTypesEnum = tornevo.Core.ORM.Model.PaymentMethodTypesEnum;
using AadeBookInvoiceType = tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType;

#nullable enable

namespace tornevo.Core.API
{
    // GetInvoiceSigningList: called by nothing, and it sends through
    // ISigningResult.RequestInvoiceToSigning, which no signing result has, so this part stays out
    // of the build (README).
    public partial class Invoices
    {
        private static async Task<Result<InvoiceSigning[]>> GetInvoiceSigningList<T>(
                ISigningResult? signres,
                List<T> invorm,
                List<InvoicesDocDataObject> invdoc,
                MyDATAProviders useMydataProvider,
                bool saveData) where T : Invoice, new() {

            #region Show messages and decide what to send
            var res = new Result<InvoiceSigning[]>();
            var res_common = ProcessCommon(invorm, invdoc, InvRequestKind.myDATAProvider_SendInvoices, useMydataProvider);
            // An unfinished check or a cancellation returns before anything is sent. The messages
            // from the check are carried back to the caller.
            if (!res_common.Finished || res_common.UserCancelled) {
                res.MergeItems(res_common);
                res.UserCancelled = res_common.UserCancelled;
                return res;
            }
            #endregion

            #region Send invoices to remote and save data
            // signres is assumed non-null once the common checks pass.
            res = await signres!.RequestInvoiceToSigning(invdoc, saveData: saveData);
            return res;
            #endregion
        }
    }
}
