/*
 * Routes an invoice submission to one of four providers according to `MyDATAProviders` and returns
 * the provider's signing result. For the two client-based providers, payment request types run a
 * staged POS flow through an orchestrator: validate the POS manager, request a payment signature,
 * process the POS payment, then finalize. The signed payment data is then copied back onto the
 * invoice's card and IRIS payment records. `CreateInvoiceDocObject` builds the
 * `InvoicesDocDataObject` whose `AadeBookInvoiceType` the IAPR and Service branches send, and it
 * first fills in missing VAT exemption categories. Both methods work through static shared state:
 * `APIClient`, `Configuration` and the console/log helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Parochos;
using tornevo.Core.API.mydata;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.Model.POS;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.External;

namespace tornevo.Core.API
{
    /// <summary>
    ///  Web API - Class for Invoices
    /// </summary>
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Decides the send invoices.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list_invorm">The list invorm.</param>
        /// <param name="list_invdoc">The list invdoc.</param>
        /// <param name="requestType">Type of the request.</param>
        /// <returns></returns>
        public static async Task<ISigningResult> DecideSendInvoices<T>(List<T> list_invorm, List<InvoicesDocDataObject> list_invdoc, TransmissionTypes requestType, MyDATAProviders useMydataProvider, bool saveData, POSTerminal posTerminal = null, POSTwoStepTransactionData posTransactionData = null) where T : Invoice, new()
        {

            // Typed views of `res`, set only when copying a finalized step 3 response into it.
            ParochosResultResponse parachosRes = default;
            ProviderResultResponse provRes = default;

            // The value returned; it stays null when no branch assigns it, for example on the
            // Service payment path when the first invoice is not a `ProviderService.Invoice` or
            // the payment build did not finish.
            ISigningResult res = null;
            // The same object as `res` seen as `Result`, so `Check`/`CheckValue` can merge step
            // errors into what is returned; it is assigned only on the payment path.
            Result resultResponse = null;

            var useprovider = useMydataProvider;

            if (useprovider == MyDATAProviders.Provider_ParochosGR
                || useprovider == MyDATAProviders.Provider_Welnevex)
            {
                // The provider's client (the provider and credentials Options keeps), logged in before
                // the first call that reads it; a failed login is the answer, and nothing is sent.
                if (APIClient == null && await GetAPIClient() is { HasErrors: true } login)
                {
                    // The failure object matches the provider's response class, so the cast to
                    // `ISigningResult` gives the caller the type it expects for that provider.
                    Result failed = useprovider == MyDATAProviders.Provider_Welnevex ? new ProviderResultResponse() : new ParochosResultResponse();
                    failed.Merge(login);
                    return (ISigningResult)failed;
                }


                // Three request types share the payment path: SubmitPayments runs steps 1 to 3,
                // PreparePOSRequest stops after step 2 and returns POS parameters, and
                // ResumeFromPOSResponse skips steps 1 and 2 and rebuilds the orchestrator from
                // `posTransactionData` before step 3.
                if (requestType == TransmissionTypes.SubmitPayments
                    || requestType == TransmissionTypes.PreparePOSRequest
                    || requestType == TransmissionTypes.ResumeFromPOSResponse)
                {

                    if (useprovider == MyDATAProviders.Provider_Welnevex)
                    {
                        res = new ProviderResultResponse();
                        resultResponse = res as ProviderResultResponse;

                    }
                    else if (useprovider == MyDATAProviders.Provider_ParochosGR)
                    {
                        res = new ParochosResultResponse();
                        resultResponse = res as ParochosResultResponse;

                    }

                    // For payment signature, we expect one invoice to pay for. 
                    T invorm = list_invorm.FirstOrDefault();
                    // Only the first invoice and the first doc object are used; any further list
                    // entries are ignored on this path.
                    InvoicesDocDataObject invdoc = list_invdoc.FirstOrDefault();

                    // When the caller passes no terminal, the first configured POS device is used;
                    // the `as` cast gives null if that device is not a `POSTerminal`.
                    if (posTerminal == null)
                        posTerminal = Configuration.PaymentsContext?.POSDevices?.FirstOrDefault() as POSTerminal;

                    var res_val = await ConsoleOut.RunOne(async () => await step0_ValidatePOSManager(posTerminal, false), $"Synchronous Payment Step 0 - Validate Payment Manager", true);
                    // Step 0 errors are merged into `res`, and `res` is returned before any
                    // signature is requested.
                    if (res_val.HasValue().HasErrors && resultResponse.Check(res_val).HasErrors)
                        return res;

                    // The validated manager comes from step 0's `Object`; it is passed to the
                    // orchestrator and to step 1.
                    IPosTransactionManager posManager = res_val.Object as IPosTransactionManager;

                    string externalSystemId = invorm.GetExternalSystemId();

                    // Initialize orchestrator

                    var orchestrator = new SynchronousPaymentOrchestrator<InvoiceExternalBase>(Utils.ERPHelper.CashRegisterPrefix, externalSystemId, APIClient, posManager, posTerminal, saveData, null, requestType);

                    Log.WriteLine("Synchronous Payment Step 1 - Request Payment Signature: Starting", true);

                    if (requestType == TransmissionTypes.SubmitPayments
                        || requestType == TransmissionTypes.PreparePOSRequest)
                    {


                        // Step 1 returns an updated orchestrator in `Object`, which replaces the
                        // local one, so step 2 and step 3 see the signature state it produced.
                        var res_step_1 = await ConsoleOut.RunOne(() => step1_RequestPaymentSignature(invorm, invdoc.AadeBookInvoiceType, posManager, posTerminal, requestType, orchestrator), $"Synchronous Payment Step 1 - Request Payment Signature", true);
                        if (resultResponse.Check(res_step_1).HasErrors)
                            return res;

                        orchestrator = res_step_1.Object;

                        Log.WriteLine("Synchronous Payment Step 1 - Request Payment Signature: Done", true);
                        Log.WriteLine(orchestrator.Describe(), true);

                        // orchestrator object is used by step2/POS to make the transaction

                        var res_step_2 = await Configuration.ConsoleOut.RunOne(() => step2_ProcessPOSPayment(invorm, orchestrator, posTerminal, null), $"Synchronous Payment Step 2 - Process POS Payment", true);
                        // Step 2 runs with the orchestrator from step 1; its errors end the flow
                        // with them merged into `res`.
                        if (resultResponse.Check(res_step_2).HasErrors)
                            return res;

                        // PreparePOSRequest returns only the request parameters, so the terminal
                        // transaction can happen outside this call; ResumeFromPOSResponse is the
                        // request type that continues from a POS response.
                        if (requestType == TransmissionTypes.PreparePOSRequest)
                        {
                            // do not continue with the PAYG request

                            Log.WriteLine("Synchronous Payment Step 2 - Request Payment Signature Only: Finished", true);

                            POSTransactionRequestParameters resPOSParams = new POSTransactionRequestParameters();

                            // Step 2's `Object` must be a `PosTransactionRequestBase`; anything
                            // else returns the parameters object carrying an error instead.
                            if (res_step_2.Object is PosTransactionRequestBase posRequestParams)
                            {
                                resPOSParams.Object = posRequestParams;
                                // The invoice's `UidmyData` is preferred, and the doc object's
                                // `master_uid` is the fallback.
                                resPOSParams.UID = invorm.UidmyData.IfNotEmpty(true) ?? invdoc.master_uid;
                                resPOSParams.PaymentsNSP = posTerminal.ProviderNSP;
                                resPOSParams.InvoiceGuid = invorm.InvoiceGUID;
                                resPOSParams.InvoiceCode = invorm.Code;
                            }
                            else
                            {
                                resPOSParams.AddError("Invalid POS Request Parameters");
                            }

                            return resPOSParams;
                        }

                    }
                    else if (requestType == TransmissionTypes.ResumeFromPOSResponse)
                    {
                        // create the object from the params received 
                        // we can use the existing ProviderInvoicingClient, since we will stop and proceed to the payment step only
                        var res_input = await APIClient.CreateInvoiceInput<InvoiceExternalBase>(invorm, invdoc.AadeBookInvoiceType, PublishTypeEnum.B2B);
                        // The rebuilt invoice input replaces what step 1 would normally have
                        // placed on the orchestrator.
                        InvoiceExternalBase invoice = res_input.Object;

                        if (invoice == null)
                        {
                            // A null input adds an error and returns it merged into the response,
                            // so step 3 never runs without an invoice input.
                            res_input.AddError("Μη αναμενόμενος τύπος παραστατικού (InvoiceSource)");
                            if (resultResponse.Check(res_input).HasErrors)
                                return resultResponse as ISigningResult;
                        }

                        // we already have a response
                        // we need to reload the invoice's input and reconstrct the POSObject wit the correct values from the initial response of provider

                        orchestrator.SessionResponse = posTransactionData.POSResponse;
                        // Session response, invoice input and payment token are restored from the
                        // stored POS data; `posTransactionData`, its `POSResponse` and
                        // `TransactionDateTime` must be present, or the `.Value` read below
                        // throws.
                        orchestrator.InvoiceInput = invoice;

                        orchestrator.PaymentToken = new PaymentToken( ProvidersInvoicingEnum.ParohosLyseonPliroforikisAE,
                                posTransactionData.POSData.AadeProviderSignature, 
                                posTransactionData.POSData.AadeProviderSignatureData, posTransactionData.POSResponse.TransactionDateTime.Value,  posTransactionData.POSResponse.AuthorizedAmount );


                    }

                    Log.WriteLine("Synchronous Payment Step 3 - Finalize Transaction: Starting", true);

                    // Step 3's result type decides how `res` is filled: a Parochos result or a
                    // provider-service result, while null returns `res` as it stands.
                    var res_step_3 = await ConsoleOut.RunOne(() => step3_FinalizeTransaction(orchestrator), $"Synchronous Payment Step 3 - Finalize Transaction", true);

                    if (res_step_3 is ParochosResultResponse res_step_3_parochos)
                    {
                        ParochosResponse parachosObj = res_step_3_parochos.Object;
                        // The Parochos response is copied only when both it exists and `res` is a
                        // `ParochosResultResponse`; otherwise step 3's errors, if any, are merged
                        // and returned.
                        if (parachosObj is not null && (parachosRes = res as ParochosResultResponse) is not null)
                            parachosRes.Object = parachosObj;
                        else
                        {
                            if (resultResponse.CheckValue(res_step_3_parochos).HasErrors)
                                return res;
                        }
                    }
                    else if (res_step_3 is ProviderServiceResultResponse res_step_3_provserv)
                    {
                        // Errors are merged before the object is used, so a failed finalize
                        // returns without touching the payment records.
                        if (resultResponse.CheckValue(res_step_3_provserv).HasErrors)
                            return res;

                        if (res_step_3_provserv.Object is not null && (provRes = res as ProviderResultResponse) is not null)
                        {
                            var provRespType = res_step_3_provserv.Object;
                            // An index of 0 becomes 1 before the single item is wrapped; for
                            // example, an item with index 0 ends up as the only element of the
                            // `ProviderResponse`, with index 1.
                            if (provRespType.index == 0)
                                provRespType.index = 1;
                            provRes.Object = new ProviderResponse(new[] { provRespType });
                        }
                    }
                    else if (res_step_3 == null)
                    {
                        // With no step 3 result, `res` is returned carrying only what earlier
                        // steps merged, and the payment records stay unchanged.
                        return res;
                    }

                    Log.WriteLine("Synchronous Payment Step 3 - Finalize Transaction: Done", true);

                    // update the payment records of the invoice

                    foreach (var (source, signed) in invorm.Payments
                                .Where(x => x.IsCardPOSMethod || x.IsIRISPOSMethod)
                                .Zip(orchestrator.InvoiceInput.paymentMethods, (item1, item2) => (item1, item2)))
                    {
                        // update
                        source.Voided = invorm?.IsCancel ?? false;
                        // Card and IRIS POS payments are paired in order with the signed payment
                        // methods; `Zip` stops at the shorter list, so 2 POS payments and 1 signed
                        // method update only the first. `Voided` follows the invoice's cancel
                        // flag.
                        source.TipAmount = signed.tipAmount.GetValueOrDefault();
                        source.TransactionId = signed.transactionId;
                        source.TerminalId = signed.terminalId;
                        source.ProviderSignature = signed.signature;
                        source.Amount = signed.amount;
                        // Every updated record gets the same application label, taken from the one
                        // POS session response.
                        source.PaymentPOSNumBankId = orchestrator.SessionResponse.ApplicationLabel;

                    }

                    Log.WriteLine("Synchronous Payment Step 3 - Invoice's payment records updated", true);

                    // Only the resume path saves here; on SubmitPayments the updated records are
                    // left unsaved by this method.
                    if (requestType == TransmissionTypes.ResumeFromPOSResponse)
                    {
                        Log.WriteLine("Synchronous Payment Step 3: [ResumeFromPOSResponse] Saving invoice payments data...", true);

                        // Every payment of the invoice is saved, not just the POS ones updated
                        // above.
                        foreach(var ipay in invorm.Payments)
                        {
                            ipay.SaveChanges();
                        }

                        Log.WriteLine("Synchronous Payment Step 3: [ResumeFromPOSResponse] Invoice payments data saved.", true);
                    }

                }
                else
                {

                    if (useprovider == MyDATAProviders.Provider_Welnevex)
                    {
                        // Outside the payment types, Welnevex sends the whole lists through
                        // `SendInvoicesProvider`.
                        res = await SendInvoicesProvider(list_invorm, list_invdoc, requestType);
                    }
                    else
                    {
                        SendInvoiceRequest<T> sendInvoiceRequest = new SendInvoiceRequest<T>(list_invorm, list_invdoc, requestType);
                        // ParochosGR sends all invoices and doc objects in one
                        // `SendInvoiceRequest` through the shared `APIClient`.
                        res = await ConsoleOut.RunOne(() => APIClient.SendInvoice<ParochosResultResponse, ParochosResponse, SendInvoiceRequest<T>>(sendInvoiceRequest), "Send Invoice to ParochosGR", true);
                    }
                }
            }
            else if (useprovider == MyDATAProviders.Provider_IAPR)
            {
                // All doc objects' invoice types go in one batch.
                InvoicesDoc invoicedoc = new InvoicesDoc { invoice = list_invdoc.Select(x => x.AadeBookInvoiceType).ToArray() };
                // On the testing endpoint, each issuer VAT number is replaced by the debug owner
                // AFM when that value is non-empty.
                if (Configuration.APIClientTestingEndpoint)
                {
                    foreach (AadeBookInvoiceType inv in invoicedoc.invoice)
                    {
                        string test_afm = GetAdminDebugOwnerAFM(false, useMydataProvider);
                        if (!string.IsNullOrEmpty(test_afm))
                            inv.issuer.vatNumber = test_afm;
                    }
                }

                res = await APIClass.ConsoleOut.RunOne(() => mydata.Invoices.Send(invoicedoc, InvRequestKind.myDATA_SendInvoices), "myDATA_SendInvoices.Invoices.Send", true);
            }
            else if (useprovider == MyDATAProviders.Provider_Service)
            {
                // Built for both request types, but only the invoice-sending branch uses it.
                InvoicesDoc invoicedoc = new InvoicesDoc { invoice = list_invdoc.Select(x => x.AadeBookInvoiceType).ToArray() };

                if (requestType == TransmissionTypes.SubmitPayments)
                {

                    // Payments are sent for the first invoice only, and only when it is a
                    // `ProviderService.Invoice`.
                    T ir = (list_invorm.FirstOrDefault());
                    if (ir is ProviderService.Invoice oninv)
                    {

                        // Built from the owner's AFM and the invoice's payment lines; if the build
                        // is not finished, nothing is sent and `res` stays null.
                        var res_mydata_payments = CreateMyDataPayment(oninv.Owner.AFM, oninv.PaymentLines);

                        if (res_mydata_payments.Finished)
                        {
                            res = await APIClass.ConsoleOut.RunOne(() => API.mydata.Invoices.SendPayments(res_mydata_payments.Object, InvRequestKind.myDATAProvider_SendPayments), "mydata.Invoices.SendPayments", true);
                        }

                    }
                }
                else
                {

                    // Every other request type sends the whole batch as invoices through the
                    // Service kind.
                    res = await APIClass.ConsoleOut.RunOne(() => API.mydata.Invoices.Send(invoicedoc, InvRequestKind.myDATAProvider_SendInvoices), "myDATAProvider_SendInvoices.Invoices.Send", true);

                }

            }

            return res;
        }

        /// <summary>
        /// Creates the InvoicesDocDataObject for an invoice.
        /// </summary>
        /// <param name="inv">The invocie record object</param>
        /// <param name="returnonerror">if set to <c>true</c> [return on error].</param>
        /// <returns></returns>
        public static Result<InvoicesDocDataObject> CreateInvoiceDocObject(Invoice inv, bool returnonerror, MyDATAProviders useMydataProvider, StageEnum? stage)
        {
            // The result holds either the data object or the errors that stopped the build.
            Result<InvoicesDocDataObject> result = new Result<InvoicesDocDataObject>();

            // invoice prepare
            inv.PrepareForMydata();

            // If preparation leaves no myDATA invoice type, an error is returned before any item
            // is touched.
            if (!inv.InvoiceTypeMyData.HasValue)
            {
                result.AddError(Resource1.myDATA_InvoiceTypeNotSupported);
                return result;
            }

            // `saved` is never reset, so once one item is saved, the items reload after every
            // later loop pass as well.
            bool saved = false;
            // Check if Vat Exemption Category is valid for items (mandatory)
            foreach (InvoiceItem ii in inv.Items.Where(x => InvoiceItems.CheckIfVatExemptionIsRequired(x, inv) && !x.VatExemptionCategoryCode.HasValue))
            {
                // Foreign keys are loaded so that `ItemFK` is available for the item's default
                // exemption code.
                ii.LoadForeignKeyObjects(true);

                // The item master's code is tried first, then the configured default; if both are
                // empty, the item stays without a category.
                int? useVatExemptionCode = ii.ItemFK.VatExemptionCode;

                if (!useVatExemptionCode.HasValue)
                    useVatExemptionCode = Configuration.options.GetItemValueInt(OptItems.InvoiceItemsVatExemptionCategory);

                if (useVatExemptionCode.HasValue)
                {
                    ii.VatExemptionCategoryCode = useVatExemptionCode;
                    Log.WriteLine("Update empty Vat Exemption Category value for invoice " + inv.GetInvoiceShortName() + " invoice item:  " + ii.Code, true);
                    // Each filled item is saved on its own before the invoice is built.
                    ii.Save();
                    saved = true;
                }

                if (saved)
                {
                    // reload items to make new changes effective
                    inv.LoadItems(true);
                }

            }

            AadeBookInvoiceType aadeBookInvoiceType = null;
            InvoiceHeaderConfig invHeadConfig = new InvoiceHeaderConfig(false);
            InvoiceRowConfig rowConfig = new InvoiceRowConfig(false, 300);

            // The invoice type is built from the prepared invoice, using header and row
            // configurations with their default flags.
            var inv_type = CreateAadeBookInvoiceType(inv, invHeadConfig, rowConfig, useMydataProvider);

            // The non-short-circuit `&` evaluates both sides. With `returnonerror` false, an
            // unfinished build continues, and its messages stay on `inv_type`, which is passed
            // into the data object rather than merged into `result`.
            if (!inv_type.Finished & returnonerror)
            {
                result.MergeItems(inv_type);
                return result;
            }

            // A download URL is set only when the invoice has a GUID and a stage is given; it is
            // built from the stage, the issuer VAT number and the GUID.
            if (!inv.InvoiceGUID.IsNullOrEmpty() && stage.HasValue)
                inv_type.Object.downloadingInvoiceUrl = InvoiceSigning.GetProviderUrlForWelnevex(stage.Value, inv_type.Object.issuer.vatNumber, inv.InvoiceGUID);

            aadeBookInvoiceType = inv_type.Object;

            // Bundles the built type with the invoice's signing marks, cancel relation, correlated
            // myDATA info and classification mark; both classification types are left null.
            var res = new InvoicesDocDataObject(inv_type, invoiceIncomeClassificationType: null, invoiceExpensesClassificationType: null, inv.SigningMyDataMark, inv.SigningMyDataCancel, inv.SigningMyDataLatest, inv, inv.CancelRelative, GetmyDATACorrelatedInfo(inv, false, useMydataProvider), inv.ClassificationMarkmyData);
            result.Object = res;

            return result;
        }

    }
}
