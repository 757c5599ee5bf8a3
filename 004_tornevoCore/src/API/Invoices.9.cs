/*
 * Runs an invoice through POS card-payment signing and myDATA submission. step0 finds the payment
 * manager that owns the chosen POS terminal and checks its credentials. step1 asks the
 * orchestrator to prepare the payment request and stamps the invoice's card payments as not yet
 * published. step2 pays through the terminal, or returns a prepared request. step3 finalizes the
 * transaction from the input, session response and token the orchestrator holds. SendInvoice
 * validates the invoice, builds the myDATA document and chooses between a normal issue and
 * submitting pending payments before handing off to SendInvoiceInner.
 */
using tornevo.Core.ORM.Model;
using System.Linq;
using tornevo.Core.ORM;
using System.Collections.Generic;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Reflection;
using tornevo.Core.WebRequests;
using System.Threading.Tasks;
using tornevo.Core.API.mydata;
using System.Xml.Serialization;
using tornevo.Core;
using tornevo.Core.WebRequests.Parochos;
using Tlk.API.Licensing;
using tornevo.Core.External.POS;
using tornevo.Core.API.POS;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.Model.POS;
using tornevo.Core.API.External.POS;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.ORM.Enums;
using tornevo.Core.PersistentData;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API
{
    public partial class Invoices : APIClass
    {
        /// <summary>
        /// Ολοκληρώνει την κλήση της POS συσκευής για ανάκτηση του provider response για την υπογραφή.
        /// Δεν βάζει τις υπογραφές - επιστρέφει το κατάλληλο τελικό provider response object.
        /// </summary>
        public static async Task<ISignProviderResponse> step3_FinalizeTransaction<T>(SynchronousPaymentOrchestrator<T> orcherstrator) where T : class, InvoiceExternalBase
        {
            // The orchestrator supplies the invoice input, session response and payment token
            // itself, so they must already be set on it when this step runs.
            ISignProviderResponse res_step_3 = await orcherstrator.FinalizeTransaction(orcherstrator.InvoiceInput, orcherstrator.SessionResponse, orcherstrator.PaymentToken);
            // A successful result of one of the three known response kinds is returned as it is.
            // Any other kind, or one with errors or a null Object, reaches the final return
            // unchanged, so the caller must still check HasErrors.
            if (res_step_3 is ParochosResultResponse res_step_3_parochos
                && !res_step_3_parochos.HasErrors && res_step_3_parochos.Object != null)
            {
                return res_step_3_parochos;
            }

            if (res_step_3 is EFTPOSResultResponse res_step_3_eftpos
    && !res_step_3_eftpos.HasErrors && res_step_3_eftpos.Object != null)
            {
                return res_step_3_eftpos;
            }

            if (res_step_3 is ProviderServiceResultResponse res_step_3_provserv
                && !res_step_3_provserv.HasErrors && res_step_3_provserv.Object != null)
            {
                return res_step_3_provserv;
            }

            return res_step_3;
        }

        /// <summary>
        /// The request type on the orchestrator decides the path. SubmitPayments contacts the POS
        /// and signs the payments. PreparePOSRequest only builds the request and returns it in
        /// Object. ResumeFromPOSResponse skips both, so it ends with no session and no signatures.
        /// </summary>
        public static async Task<PosResult<T>> step2_ProcessPOSPayment<T>(
            Invoice orminvm,
            SynchronousPaymentOrchestrator<T> orchestrator,
            POSTerminal posTerminal,
            PosTransactionResponseBase posResponse = null
            ) where T : class, InvoiceExternalBase
        {
            PosResult<T> res = new PosResult<T>();
            var requestType = orchestrator.RequestType;
            Utils.SignatureStatus signatureStatus = Utils.SignatureStatus.NotPublished;
            Dictionary<POSPaymentType, InvoiceCardPayment[]> posPaymentsToProcess;
            // A cancellation pays back what the initial invoice charged, so payments are read from
            // InitialOfThis with the flag set to true. Any other invoice uses its own payments
            // with the flag set to false.
            if (orminvm.IsCancel)
            {
                // we need to use the payment amounts of the initial invoice!
                orminvm.InitialOfThis.PrepareForMydata();
                // Signing data is loaded first so that the payment lookup below sees the initial
                // invoice's stored myDATA signatures.
                orminvm.InitialOfThis.LoadAllInvoiceSigningMyData();
                posPaymentsToProcess = orminvm.InitialOfThis?.GetPOSPaymentsByPOSType(true);
                var payments_array = posPaymentsToProcess?.ToValuesArray();
                // The method stops with an error before any POS call if the initial invoice has no
                // card payments to reverse.
                if (payments_array == null || payments_array.Length == 0)
                {
                    res.AddError("No card payments found in the initial invoice");
                    return res;
                }
            }
            else
            {
                posPaymentsToProcess = orminvm.GetPOSPaymentsByPOSType(false);
            }
            ISessionResponse sessionResponse = null;
            switch (requestType)
            {
                case TransmissionTypes.SubmitPayments:
                    {
                        // CALLS TO POS urls made only here!!!
                        PosResult<ISessionResponse> res_step_2 = await orchestrator.ProcessPOSPayment(
                            posPaymentsToProcess,
                            orminvm,
                            null,
                            posTerminal
                        );
                        // If the result's Object is not an ISessionResponse, sessionResponse stays
                        // null and the signing block below is skipped.
                        sessionResponse = res_step_2.Object as ISessionResponse;
                        // Errors and warnings from the POS call are copied into res, and the
                        // checks further down act on them.
                        res.MergeItems(res_step_2);
                    }
                    break;
                case TransmissionTypes.PreparePOSRequest:
                    {
                        var resRequest = orchestrator.GetTransactionRequestParameters(posPaymentsToProcess, orminvm, null, posTerminal);
                        // Check copies any errors into res, so the error path returns without
                        // contacting the payment manager.
                        if (res.Check(resRequest).HasErrors) return res;
                        var request = resRequest.Object;
                        var posManager = orchestrator.PaymentProviderManager;
                        if (posManager != null)
                        {
                            // When the orchestrator has a payment manager, the request is also
                            // shaped for a URI call before it is returned. A failure here returns
                            // the errors instead of the request.
                            var resPrepare = posManager.PrepareTransactionRequestForURICall(request);
                            if (res.Check(resPrepare).HasErrors) return res;
                        }
                        res.Object = request;
                        return res;
                    }
                case TransmissionTypes.ResumeFromPOSResponse:
                    break;
            }
            // Any error or warning, including one merged from the POS call, gives the orchestrator
            // a chance to deal with a pending payment on this terminal. posTerminal is
            // dereferenced here, so it must not be null.
            if (res.HasErrors || res.HasWarnings)
            {
                // check if we need to clear the pending payment
                var res_checktoken = orchestrator.HandleIncompletePayment(posTerminal.TerminalId, null);
            }
            // Signing needs both a finished result and a session response. Without a session
            // response, a finished result simply falls through to the final return.
            if (res.Finished && sessionResponse != null)
            {
                // POS session result - Set the appropriate signature status.
                signatureStatus = Utils.SignatureStatus.SignedOk;
                // add signature and auid
                var posPayments = orminvm.GetPOSPaymentsByPOSType(false).ToValuesArray();
                foreach (var p in posPayments)
                {
                    p.SetSignatures(null, sessionResponse.AadeProviderTransactionId, null, sessionResponse.TransactionDateTime, signatureStatus);
                    p.Voided = orminvm.IsCancel;
                    // Payments are persisted only when the orchestrator is set to save the
                    // invoice. Otherwise the changes stay in memory.
                    if (orchestrator.SaveInvoice) p.SaveChanges(false, false, false, null);
                }
            }
            else
            {
                // With warnings but no errors, only the first warning is shown, and the method
                // returns straight away.
                if (res.HasWarnings && !res.HasErrors)
                {
                    // if we have only warnings, show them to the user
                    Out.ShowError(res.GetFirstWarning.Message);
                    // prevent caller to show warnings
                    res.Handled = true;
                    return res;
                }
                else if (res.HasErrors)
                {
                    // Errors are shown in an OK dialog and the result is flagged Handled, so the
                    // caller does not show them a second time.
                    Out.ShowDialog(res.GetFirst(ResultItemKindEnum.Error), choices: OutChoices.OK);
                    res.Handled = true;
                }
            }
            return res;

        }

        public static async Task<Result<IPosTransactionManagerCore>> step0_ValidatePOSManager(POS.IPOSTerminalBase posTerminal, bool validateIp = false, string bindWithEcrId = null)
        {
            Result<IPosTransactionManagerCore> res = new Result<IPosTransactionManagerCore>();
            var credsStore = Configuration.AppCredentialsStore;
            // The stage follows the testing-endpoint setting, so credentials are checked against
            // the testing or the production environment.
            var stage = Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production;
            // res must have Object to be an IPosTransactionManagerCore, otherwise any f() calling this function will be futile!
            var res_val = res.CheckValue(await ValidatePOSManager(posTerminal, stage, credsStore, validateIp));
            // On failure res is returned with a null Object, so callers must check HasErrors
            // before using the manager.
            if (res_val.HasErrors) return res;
            res.Object = res_val.Object;
            return res;
        }

        /// <summary>
        /// Builds the payment request on the orchestrator and returns the orchestrator in Object.
        /// It fails at once when no POS manager is given.
        /// </summary>
        public static async Task<Result<SynchronousPaymentOrchestrator<T>>> step1_RequestPaymentSignature<T>(Invoice invorm, AadeBookInvoiceType invdoc,
            IPosTransactionManager posManager, POSTerminal pOSTerminal, TransmissionTypes requestType,
            SynchronousPaymentOrchestrator<T> orchestration
            ) where T : InvoiceExternalBase
        {
            var res = new Result<SynchronousPaymentOrchestrator<T>>();
            if (posManager == null)
            {
                res.AddError("Missing POS manager.");
                return res;
            }
            string externalSystemId = invorm.GetExternalSystemId();
            // Publishing defaults to B2B and switches to B2G only when the invoice passes the B2G
            // validity check.
            mydata.Providers.PublishTypeEnum publishType = mydata.Providers.PublishTypeEnum.B2B;
            if (invorm.IsValidForB2G().Finished) publishType = mydata.Providers.PublishTypeEnum.B2G;
            // Object is set before the request is prepared, so the caller gets the orchestrator
            // back even when preparation fails.
            res.Object = orchestration;
            var res_step_1 = await orchestration.PreparePaymentRequest(invorm, invdoc, publishType, requestType, pOSTerminal);
            res.Check(res_step_1);
            // A successful cancel or credit returns here, so its payments keep their current
            // signatures.
            if (res.Finished && invorm.IsCancelOrCredit) return res; // early exit when cancelling
            if (res.HasErrors) return res;
            // Each of the invoice's own card payments gets the orchestrator's payment signature
            // info with status NotPublished. step2 later replaces that status with SignedOk.
            foreach (var p in invorm.GetPOSPaymentsByPOSType(false).ToValuesArray())
            {
                p.SetSignatures(orchestration.PaymentSignatureInfo, Utils.SignatureStatus.NotPublished);
                if (orchestration.SaveInvoice) p.SaveChanges(false, false, false, null);
            }
            return res;
        }

        private static async Task<Result<IPosTransactionManager>> ValidatePOSManager(POS.IPOSTerminalBase posTerminal, StageEnum stage, AppCredentialsStore credsStore, bool validateIp)
        {
            IPosTransactionManager _manager;
            // If there is no payments context, managers is null, and the lookup below then reports
            // a missing manager.
            IEnumerable<IPosTransactionManager> managers = Configuration.PaymentsContext?.GetManagersOfNsp<IPosTransactionManager>();
            IPosTransactionManager manager = null;
            Result<IPosTransactionManager> res = new Result<IPosTransactionManager>();
            // Perform checks
            if (APIClient == null)
                res.AddError("Missing API client.");
            else if (posTerminal == null)
            {
                res.AddError("Δεν έχει γίνει σύνδεση με τερματικό POS.");
            }
            else
            {
                var _posTerminal = posTerminal as POSTerminal;
                // A terminal that is not supported by its provider only warns when the testing
                // endpoint is on. In production it is an error.
                if (_posTerminal != null && !_posTerminal.IsSupported)
                {
                    // the  terminal is not a native one configured to work with a specific NSP  - report it to the user to decide
                    var message = "Το τερματικό POS δεν υποστηρίζεται (" + _posTerminal.ProviderNSPName + ").";
                    if (Configuration.APIClientTestingEndpoint)
                        res.AddWarning(message + " Είναι ενεργοποιημένο το API Testing, γι αυτό η εκτέλεση συνεχίζεται.");
                    else
                        res.AddError(message);
                }
            }
            if (res.HasErrors) return res;
            // The first manager that lists a terminal with the same TerminalId is used. If none
            // matches, the method returns an error naming that terminal id.
            if ((_manager = managers?.FirstOrDefault(x => x.PosTerminals?.FirstOrDefault(a => a.TerminalId == posTerminal.TerminalId) != null)) != null)
            {
                manager = _manager;
            }
            else
                res.AddError("Missing the transaction manager (NSP provider) for the selected POS terminal (" + posTerminal.TerminalId + ").");
            if (res.HasErrors) return res;
            var posManager = manager as IPosTransactionManager;
            res.Object = posManager;
            PaymentsNSPsEnum providerNSP = posManager.PaymentProviderNSP;
            // gotta check the credentials!!
            Result<PaymentsProviderCredentials> res_creds = await PaymentsProviderCredentials.ValidateCredentials(credsStore, posManager, providerNSP, stage);
            if (res.Check(res_creds).HasErrors) return res;
            // The IP address is required only when validateIp is set and the terminal is a
            // POSTerminal.
            if (validateIp && posTerminal is POSTerminal _posterminal && _posterminal.IPAddress == null)
                res.AddError("IP address is required but missing for the POS terminal.");
            return res;
        }

        /// <summary>
        /// Προετοιμάζει και αποστέλλει το παραστατικό στο myData.
        /// Αν υπάρχουν εκκρεμείς πληρωμές POS, ζητά επιβεβαίωση για την υποβολή τους.
        /// </summary>
        public static async Task<Result> SendInvoice<T>(Provider<T> provider, MyDATAProviders useMydataProvider) where T : Invoice, new()
        {
            Result r = new Result();
            // Validation and building of the myDATA document happen first. Any failure returns
            // before a request type is chosen.
            Result<InvoicesDocDataObject> res_mydata_invdoc = PrepareInvoice(provider, useMydataProvider, null);
            r.Merge(res_mydata_invdoc);
            if (!r.Finished) return r;
            TransmissionTypes requestType;
            if (GetProviderAttribute(useMydataProvider).EnablePOSProcessing)
            {
                // check if there are pending pos payments in this invoice- if so, ask the user to confirm and proceed with the pos payments instead
                PaymentPOSSummary possummary;
                // Pending POS payments are offered for submission only when provider processing is
                // enabled, the invoice already has a positive MARK and an amount is still pending.
                // For example, a MARK of 0 or a pending amount of 0 leads to a normal
                // IssueInvoice.
                if (provider.Object != null
                    && ((Invoice)provider.Object).MarkmyDataLong > 0
                    && (possummary = ((Invoice)provider.Object).PaymentsPOSInfo()) != null
                    && possummary.amount_pending > 0)
                {
                    // Exec submission of pending payments
                    List<string> text_ar = new() { String.Format(Translations.S("MyData_SendPayments_" + (possummary.PaymentMethodType == PaymentMethodTypesEnum.PAYMENT_TYPE_POS ? "Card_"
                        : possummary.PaymentMethodType == PaymentMethodTypesEnum.PAYMENT_TYPE_IRIS ? "IRIS_" : "") + "SelectedInvoices"), 1) };
                    // A non-interactive run and a declined confirmation both end as a user
                    // cancellation, and nothing is sent.
                    if (Out.IsInteractive && ShowConfirmation(useMydataProvider, string.Join(CommonAPI.NEWLINE + CommonAPI.NEWLINE, text_ar), OutChoices.OKCancel) == OutResult.OK)
                    {
                        requestType = TransmissionTypes.SubmitPayments;
                    }
                    else
                    {
                        // the user cancelled!
                        r.UserCancelled = true;
                        return r;
                    }
                }
                else
                {
                    // the usual streamlined process
                    requestType = TransmissionTypes.IssueInvoice;
                }
            }
            else
            {
                requestType = TransmissionTypes.IssueInvoice;
            }
            r = await SendInvoiceInner(provider, res_mydata_invdoc, requestType, useMydataProvider); // will exit with its own res.Finished true
            return r;
        }

        /// <summary>
        /// Runs the final myDATA validations on the provider and, only if they finish, builds the
        /// invoice document object for the given provider and stage.
        /// </summary>
        public static Result<InvoicesDocDataObject> PrepareInvoice<T>(Provider<T> provider, MyDATAProviders useMydataProvider, StageEnum? stage) where T : Invoice, new()
        {
            var res = new Result<InvoicesDocDataObject>();

            // validate the provided invoice from this provider
            Result res_val = ValidateFinalMyData(provider, useMydataProvider);
            res.Merge(res_val);
            if (!res.Finished) return res;

            var resdoc = CreateInvoiceDocObject(provider.Object, true, useMydataProvider, stage);
            return resdoc;
        }

        public static CorrelatedInvoiceInfo[] GetmyDATACorrelatedInfo(Invoice orminv, bool needlatestcorrelatedmark, MyDATAProviders? useMydataProvider = MyDATAProviders.Provider_IAPR)
        {
            List<CorrelatedInvoiceInfo> corinfos = new();
            var invoice_serv = orminv as tornevo.Core.ProviderService.Invoice;
            // Whether correlated invoices apply is looked up from the invoice's myDATA type in the
            // rules table.
            var rule = ObjectLists_MyData.GetRule(orminv.InvoiceTypeMyData.Value, EntityEnum.CorrelatedInvoices);
            // For a credit invoice with an initial invoice, the initial's MARK and type are added
            // with relation Credit. Nothing is added when the rule is Empty.
            if (orminv.IsCredit && orminv.InitialOfThis != null)
            {
                if (rule == RuleEnum.Empty)
                {
                }
                else
                {
                    if (needlatestcorrelatedmark)
                    {
                        // When the latest MARK is needed, relatives are reloaded so that
                        // InitialOfThis reflects stored data.
                        orminv.ResetRelatives();
                        orminv.GetRelatives(true, true, true);
                    }
                    // The initial invoice is added only if it has both a MARK and a UID.
                    if (orminv.InitialOfThis.MarkmyDataLong.HasValue && orminv.InitialOfThis.UidmyData != null)
                    {
                        var @this = orminv.InitialOfThis;
                        corinfos.Add(new CorrelatedInvoiceInfo(@this.MarkmyDataLong.Value, @this.InvoiceTypeMyData.Value, RelationInvoiceEnum.Credit));
                    }
                }
            }
            else if ((rule == RuleEnum.Required))
            {
                // For the provider service, a service invoice already carries its correlated
                // invoices, so they are returned without any relation lookup.
                if (useMydataProvider == MyDATAProviders.Provider_Service && invoice_serv != null)
                {
                    // correlated invoices already prepared
                    corinfos.AddRange(invoice_serv.correlatedInvoiceInfo);
                    return corinfos.ToArray();
                }
                // The copy-and-change-type relation supplies the correlated invoice. If it has no
                // initial, relatives are reloaded and the lookup is repeated once.
                var yy = orminv.TransformRelations.FirstOrDefault(x => x.Type == TransformInvoiceEnum.CopyChangeType);
                if (yy.Initial == null)
                {
                    orminv.ResetRelatives();
                    orminv.GetRelatives(true, true, true);
                    yy = orminv.TransformRelations.FirstOrDefault(x => x.Type == TransformInvoiceEnum.CopyChangeType);
                }
                if (yy.Initial != null)
                {
                    if (!yy.Initial.MarkmyDataLong.HasValue)
                    {
                        // When the initial in the relation has no MARK, it is loaded by code from
                        // the database and its MarkmyData is copied across.
                        Invoice invorm = Configuration.conn.ORMObject<Invoice>(yy.Initial.Code, null, false);
                        yy.Initial.MarkmyData = invorm.MarkmyData;
                    }
                    if (yy.Initial.MarkmyDataLong.HasValue)
                    {
                        var @this = yy.Initial;
                        // The relation's Type2 value is used as the correlation kind.
                        corinfos.Add(new CorrelatedInvoiceInfo(@this.MarkmyDataLong.Value, @this.InvoiceTypeMyData.Value, yy.Type2));
                    }
                }
            }
            return corinfos.ToArray();
        }

        // ByRef Result error message
        public static Result ValidateFinalMyData<T>(Provider<T> provider, MyDATAProviders useMydataProvider) where T : Invoice, new()
        {
            Result res = provider.Result;
            var orm = provider.Object;
            if (!res.Check(CheckInvoiceTypeAllowed(orm)))
                return res;

            orm.PrepareForMydata();
            // check if we need to check for sign box
            if (!orm.GetVoucherType().RetailAllowMyDataFromAPI && !res.Check(CheckSignBoxForMyDATA(orm)))
                return res;
            if (!res.Check(CheckDeviationType(provider)))
                return res;

            var uid = orm.CalculateUid(true);
            if (!res.Check(CheckTaxTypeRule(provider)))
                return res;
            if (!res.Check(AllowExtraAmounts(provider)))
                return res;
            if (!res.Check(CheckInvoiceHeader(provider)))
                return res;
            if (!res.Check(CheckCounterPartAddress(provider)))
                return res;
            if (!res.Check(CheckDeliveryNote(provider)))
                return res;
            // The provider service has its own correlated-invoice check. Every other provider uses
            // the standard one.
            if(useMydataProvider == MyDATAProviders.Provider_Service)
            {
                if (!res.Check(Provider_CheckCorrelatedRequired(provider)))
                    return res;
            } else 
            if (!res.Check(CheckCorrelatedRequired(provider)))
                return res;

            // Each item is validated in the Validations phase. The first failing item's own result
            // is returned instead of the provider's result.
            foreach (var item in orm.Items)
            {
                var itemsProvider = new Provider<InvoiceItem>(item, 0) { Phase = ProviderPhase.Validations };
                var resItems = InvoiceItems.ValidateEdit(itemsProvider, orm);
                if (!resItems.Finished) return resItems;
            }

            return res;
        }

        /// <summary>
        /// Builds the issuer party with the given myDATA provider.
        /// </summary>
        static private Result<PartyType> CreateIssuerType((Individual Company, Individual Branch) party, MyDATAProviders mydataProvider)
        => CreatePartyTypeBase(party, true, mydataProvider);

        /// <summary>
        /// This overload takes the invoice and always builds the issuer for Provider_IAPR.
        /// </summary>
        static private Result<PartyType> CreateIssuerType((Individual Company, Individual Branch) party, Invoice orminv)
        => CreatePartyTypeBase(party, orminv, true, mydataProvider: MyDATAProviders.Provider_IAPR);

        static Result<EntityType> CreateOtherEntityType(Individual individual)
        {
            Result<EntityType> res = new();
            // An entity type that is null or None is rejected, because the myDATA type is derived
            // from it below.
            if (individual.EntityType == null ||  individual.EntityType == EntityTypeEnum.None)
            {
                res.AddError("Invalid entity type for other entity");
                return res;
            }
            // The country falls back to 0 when the individual has no country. Document id and
            // supply account are left empty.
            PartyType partyType = new()
            {
                address = individual.GetBillingAddressType(),
                branch = individual.BranchId,
                country = individual.CountryFK?.GetCountryType(true).GetValueOrDefault() ?? 0,
                name = individual.FullName,
                vatNumber = individual.AFM,
                countryDocumentIdSpecified = false,
                documentIdNo = null,
                supplyAccountNo = null,
            };
            EntityType entityType = new()
            {
                type = ToMyDataEntityType(individual.EntityType.Value),
                entityData = partyType
            };
            res.Object = entityType;
            return res;
        }

        /// <summary>
        /// None maps to 0. Any other value is integer-divided by 10, so an enum value of 23 becomes
        /// 2.
        /// </summary>
        static int ToMyDataEntityType(EntityTypeEnum entityType) => entityType == EntityTypeEnum.None ? 0 : (int)((int)(entityType) / 10);

    }
}
