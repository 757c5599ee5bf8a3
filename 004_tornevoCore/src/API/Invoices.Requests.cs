/*
 * Sends a batch of invoices over the myDATA route chosen for it and turns the reply into saved
 * signing records. SendInvoices takes two parallel lists, invoice models and document data, and
 * recalculates classification sums. Unless this is a provider-failure resend or a payments
 * request, it then picks a provider, checks the invoices' action statuses and asks the user to
 * confirm, optionally routing payments to a POS terminal. DecideSendInvoices performs the send,
 * and HandleSendInvoicesResult branches on the concrete result type to save it. GetAPIClient logs
 * in a client for the configured default provider and stores it in Configuration.APIClient.
 */
using tornevo.Core.API.mydata;
using tornevo.Core.API.Utils;
using tornevo.Core.Model.POS;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using tornevo.External.API.Parochos;
using Tlk.API.Licensing;

namespace tornevo.Core.API;

public partial class Invoices : APIClass
{
    /// <summary>
    /// invorm and invdoc are read by the same index, so invorm must hold at least as many entries
    /// as invdoc. The result has UserCancelled set when a confirmation is declined. It is returned
    /// early, without sending, when provider choice or status checking does not finish.
    /// </summary>
    public static async Task<Result<InvoiceSigning[]>> SendInvoices<T>(List<T> invorm, List<InvoicesDocDataObject> invdoc,
        TransmissionTypes? requestType, MyDATAProviders? initialMyDATAProvider, bool saveData = true)
        where T : Invoice, new()
    {
        Configuration.Out.LoadingApp();
        // A provider passed by the caller wins. Otherwise the configured default is used, and it
        // may be replaced below by the automatic choice.
        MyDATAProviders useMydataProvider = initialMyDATAProvider ?? _UseMyDATAProvider;

        for (int i = 0; i < invdoc.Count; i++)
        {
            // Only invoice and payment documents get their classification sums recalculated; other
            // document types pass through unchanged.
            if (invorm[i].DocumentType == DocumentTypeEnum.Invoices ||
                invorm[i].DocumentType == DocumentTypeEnum.Payments)
                mydata.Invoices.CalculateInvSumClassification(invdoc[i].AadeBookInvoiceType,
                    null);
        }

        POSTerminal? overridePOSTerminal = null;

        Result<InvoiceSigning[]> res = new();
        // Resends after a provider failure and explicit payment requests skip provider choice,
        // status checks and all confirmations, so overridePOSTerminal stays null for them.
        if ((useMydataProvider == MyDATAProviders.Provider_Welnevex ||
             useMydataProvider == MyDATAProviders.Provider_ParochosGR) &&
            invorm.Any(x => x.IsTransmissionFailed() == ObstructionCauseEnum.Failure_Provider_IARP))
        {
            // documents with a failed provider transmission are sent again without further checks
        }
        else if (requestType == TransmissionTypes.SubmitPayments)
        {
            // payments are sent directly
        }
        else
        {
            SendInvoicesData<T> dataToSend = new(); // Added 2023-0617

            // The provider is chosen automatically only when the caller gave none.
            if (initialMyDATAProvider == null)
            {
                Result<ProviderAttribute> preCheckRes =
                    res.Check(ChooseMyDATAProvider(invorm, true));

                if (!preCheckRes.Finished)
                {
                    return res;
                }
                
                useMydataProvider = preCheckRes.Object!.Provider;
            }

            InvRequestKind common = GetByCommon<WelnevexAttribute>(InvRequestKind.myDATA_SendInvoices);
            // ProcessCommon yields action statuses for the invoices. An unfinished or cancelled
            // check stops the send and passes its items and cancel flag back to the caller.
            Result<ActionStatusDetails[]>? v = ProcessCommon(invorm, invdoc, common, useMydataProvider);

            if (!v.Finished || v.UserCancelled)
            {
                res.MergeItems(v);
                res.UserCancelled = v.UserCancelled;
                return res;
            }

            ActionStatusDetails[] ass = v.Object!;

            dataToSend.invoicecodes = invdoc.Select(o => o.Code);

            // Statuses whose code matches one of the selected documents count as already
            // submitted.
            List<ActionStatusDetails> existing_uid = ass.Where(dataToSend.filterByInvCode)
                .ToList();

            IEnumerable<ActionStatusDetails>
                existing_submitted_pending_payments =
                    ass.Where(x => x.status == MyDataActionRequired.InvoiceSent_PaymentsPending);
            var selectedpaymentrows = existing_submitted_pending_payments.Count();

            var total = invdoc.Count;
            int existing_total = existing_uid.Count;

            var pretendOut = new List<string>();

            // The general confirmation is shown only when no invoice is waiting for payments.
            // Example: 5 selected documents of which 2 are already known give two lines, "5
            // selected" and "2 already submitted", followed by the confirmation question. With 3
            // of 3 known, only the already-submitted line appears.
            if (selectedpaymentrows == 0)
            {
                if (total > existing_total)
                {
                    pretendOut.Add(string.Format(
                        Translations.S("MyData_SendInvoices_SelectedInvoices", numbersuffix: total),
                        total));
                }

                if (existing_total > 0)
                {
                    pretendOut.Add(string.Format(
                        Translations.S("MyData_SendInvoices_AlreadySubmittedTotal", numbersuffix: existing_total),
                        existing_total));
                }

                pretendOut.Add(Resource1.MyData_Common_UserConfirmation);

                // Non-interactive runs skip the question and continue as if confirmed.
                if (Configuration.Out.IsInteractive &&
                    ShowConfirmation(useMydataProvider, pretendOut.ToTextLines()) == OutResult.No)
                {
                    res.UserCancelled = true;
                    return res;
                }
            }

            InvoicePayment[]? paymentrows = null;
            int paymentrowsCount = 0;
            // The && chain short-circuits: when POS processing is off, paymentrows stays null and
            // paymentrowsCount stays 0. Otherwise the payments that need processing are flattened
            // across all invoices and only positive amounts are kept, so a set of zero amounts
            // also counts as nothing to send.
            bool hasPaymentRowsToSendtoPOSorPaid =
                EnabledPOSProcessing(invorm, initialMyDATAProvider ?? useMydataProvider) &&
                (paymentrows = GetPaymentsProcessRequired(invorm).SelectMany(x => x)
                    .WhereToArray(x => x.Amount > 0)) != null &&
                paymentrows != null &&
                (paymentrowsCount = paymentrows.Length) > 0;

            if (hasPaymentRowsToSendtoPOSorPaid)
            {
                List<string> posConfirmTextLines = new();
                string createProviderDelayedSignText = "";

                // With the empty prefix the key resolves to MyData_SendPayments_SelectedInvoices.
                // The plural suffix uses the larger of the payment row count and the
                // pending-payment status count, while the number shown is the pending-payment
                // count.
                posConfirmTextLines.Add(string.Format(
                    Translations.S("MyData_SendPayments_" + createProviderDelayedSignText + "SelectedInvoices",
                        numbersuffix: Math.Max(paymentrowsCount, selectedpaymentrows)),
                    selectedpaymentrows));

                // The POS prompt also appears when an automatic console answer is configured, but
                // it is skipped for Provider_Service.
                if ((Configuration.Out.IsInteractive || tornevo.Core.ConsoleOut.AutoResult != null) &&
                    useMydataProvider != MyDATAProviders.Provider_Service &&
                    posConfirmTextLines != null)
                {
                    var dProvider = ShowPOSConfirmation(useMydataProvider,
                        string.Join($"{CommonAPI.NEWLINE}{CommonAPI.NEWLINE}",
                            posConfirmTextLines.Select(x =>
                                Utils.SimplifiedHTML.SimplifiedHTML.Size(x, 3, true))),
                        OutChoices.YesNoCancel);

                    if (res.Check(dProvider).HasErrors) return res;
                    (POSTerminal? pos, OutResult outResult) = dProvider.Object;
                    // The terminal picked in the dialog is handed to DecideSendInvoices; it stays
                    // null when no dialog is shown.
                    overridePOSTerminal = pos;

                    // Yes sends payments and No issues the invoice for printing; any
                    // other answer cancels the whole send.
                    if (outResult == OutResult.Yes)
                        requestType = TransmissionTypes.SubmitPayments;
                    else if (outResult == OutResult.No)
                        requestType = TransmissionTypes.IssueInvoice;
                    else
                    {
                        res.UserCancelled = true;
                        return res;
                    }
                }

                // When no dialog was shown and no type was given, the enum's default value is
                // used.
                requestType = requestType ?? default(TransmissionTypes);
            }
        }

        Configuration.Out.LoadingApp();
        // GetValueOrDefault covers the skip branches, where requestType may still be null.
        ISigningResult signres = await DecideSendInvoices(invorm, invdoc, requestType.GetValueOrDefault(),
            useMydataProvider, true, overridePOSTerminal);

        res = await HandleSendInvoicesResult(signres, invorm, invdoc, useMydataProvider, true);

        LogMyDATAResult(res);

        return res;
    }

    /// <summary>
    /// Wraps the signing result in the result type of its transport: provider, direct myDATA or
    /// Parochos. Each branch merges status and items, returns early without saving when the user
    /// cancelled, and otherwise stores the outcome through SaveMyDataResult. The saved signing
    /// records become the result object. signres must carry a RequestKind.
    /// </summary>
    static async Task<Result<InvoiceSigning[]>> HandleSendInvoicesResult<T>(ISigningResult? signres,
        List<T> invorm,
        List<InvoicesDocDataObject> invdoc, MyDATAProviders useMydataProvider, bool saveData)
        where T : Invoice, new()
    {
        List<InvoiceSigning> saveOnSuccessList = null;

        InvRequestKind invRequestKind = signres.RequestKind.Value;

        MyDataResultCommon<InvoiceSigning[]>? res = null;

        switch (signres)
        {
            case ProviderResultResponse p_result:
                // This branch reports under myDATAtornevo_SendInvoices rather than the request
                // kind from signres, which is still used for saving.
                res = new ProviderResult<InvoiceSigning[]>(InvRequestKind.myDATAtornevo_SendInvoices);
                res.Merge(p_result);
                res.MergeItems(p_result);

                if (p_result.UserCancelled)
                {
                    return res;
                }

                saveOnSuccessList =
                    SaveMyDataResult<ProviderResponse, ProviderResponseType>(invRequestKind, p_result,
                        invorm.ToArray(),
                        invdoc.ToArray(), useMydataProvider, saveData);
                break;
            case MyDataResult<ResponseDoc> response_result:

                res = new MyDataResult<InvoiceSigning[]>(invRequestKind);
                res.Merge(response_result);
                res.MergeItems(response_result);

                if (response_result.UserCancelled)
                {
                    return res;
                }

                T? invm = invorm.FirstOrDefault();

                // On a failed transmission the real response is replaced by a built one, so every
                // invoice is still saved, each marked TechnicalError. Example: three invoices get
                // entries with index 1, 2 and 3, each with its existing myDATA uid or a newly
                // calculated one.
                if (invm is not null &&
                    TransmissionFailed(invm, res, useMydataProvider, default))
                {
                    ResultItem? item = res.Items.FirstOrDefault(x =>
                        MyDataRequest.IsTransmissionError(x) != null);

                    // Only the first invoice gets code 1. It also gets the obstruction cause, but
                    // only when the first transmission-error item is a MyDataErrorResultItem.
                    if (item is MyDataErrorResultItem errItem)
                        invm.ObstructionCause = errItem.TransmissionFailure;
                    invm.Code = 1;
                    response_result.Object = new ResponseDoc
                    {
                        // CreateFakeResponse :
                        response = invorm.Select((inv, idx) => new ResponseType
                        {
                            index = idx + 1,
                            statusCode = ResponseTypeStatusCodeEnum.TechnicalError.ToString(),
                            invoiceUid = inv.UidmyData ?? inv.CalculateUid(),
                        }).ToArray(),
                    };
                }

                saveOnSuccessList =
                    SaveMyDataResult<ResponseDoc, ResponseType>(invRequestKind, response_result,
                        invorm.ToArray(),
                        invdoc.ToArray(), useMydataProvider, saveData);

                break;
            case ParochosResultResponse parochosResultResponse:
                res = new ParochosResult<InvoiceSigning[]>();

                res.Merge(parochosResultResponse);
                res.MergeItems(parochosResultResponse);
                // ProcessResponse runs before the cancel check, so the response is processed even
                // when the user cancelled.
                parochosResultResponse.Object?.ProcessResponse();

                if (parochosResultResponse.UserCancelled)
                {
                    return res;
                }

                // A technical error in the Parochos reply returns before anything is saved or any
                // PDF is created.
                if (!res.Check(ParochosRequestDoc.GetTechnicalError(parochosResultResponse)))
                {
                    return res;
                }

                saveOnSuccessList =
                    SaveMyDataResult<ParochosResponse, ParochosResponseType>(invRequestKind,
                        parochosResultResponse, invorm.ToArray(),
                        invdoc.ToArray(), useMydataProvider, saveData);

                // Sending pdf documents to provider
                T? invoice = invorm.FirstOrDefault();
                if (invoice is not null)
                {
                    // PDF creation runs after saving and only for the first invoice. Its outcome
                    // is merged into the result but does not undo the save.
                    Result? pdfRes = await ParochosInvoicingClient.CreatePDF(
                        invoice, invoice.GetExternalSystemId(), useMydataProvider);

                    res.Merge(pdfRes);
                }


                break;
        }

        res.Object = saveOnSuccessList.ToArray();

        return res;
    }

    static async Task<Result<ProviderInvoicingClient>> GetAPIClient()
    {
        Result<ProviderInvoicingClient> res = new();

        // This uses the configured default provider, not the provider chosen for a particular
        // send.
        MyDATAProviders provider = _UseMyDATAProvider;

        if (provider == MyDATAProviders.Provider_Welnevex)
        {
            ProviderServiceAPIClient useClient = new();
            // The client is stored in Configuration.APIClient before login; the Parochos login
            // below is called through that property.
            Configuration.APIClient = useClient;
            ProviderResult<CredentialsToken> login = await useClient.Login<ProviderResult<CredentialsToken>,
                CredentialsToken>();

            res.Check(login);
            // The client is returned even when login failed, so callers need to check the result's
            // errors.
            res.Object = useClient;
        }
        else if (provider == MyDATAProviders.Provider_ParochosGR)
        {
            ParochosInvoicingClient useClient = new();
            useClient.Logrequests = true;
            Configuration.APIClient = useClient;
            ParochosResult<LoginResponse> login =
                await Configuration.APIClient.Login<ParochosResult<LoginResponse>, LoginResponse>();

            res.Check(login);
            res.Object = useClient;
        }
        else
        {
            res.AddError("No provider selected");
        }

        return res;
    }
}

/// <summary>
/// The invoices of one send request, by code (SendInvoices keeps the action statuses of these).
/// </summary>
public class SendInvoicesData<T> where T : Invoice
{
    /// <summary>
    /// Codes of the documents in the current send.
    /// </summary>
    public IEnumerable<int> invoicecodes { get; set; }

    /// <summary>
    /// True only when the list is set and contains the status code; a null list matches nothing.
    /// </summary>
    public bool filterByInvCode(ActionStatusDetails x) => invoicecodes?.Contains(x.code) == true;
}
