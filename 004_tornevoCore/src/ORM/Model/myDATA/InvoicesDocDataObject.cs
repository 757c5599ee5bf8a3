/*
 * Wraps one myDATA book invoice document (AadeBookInvoiceType) together with its signing records
 * (the submission mark, the cancellation mark and the latest request) and exposes it as row lists
 * and master_* values for a report layout. The constructor picks the document to show. When a
 * usable submission mark exists and no cancellation, it shows the document stored in that mark and
 * builds a twin object from the freshly calculated document, linked back so the twin can borrow
 * the mark. Status is worked out in two steps: GetMyDataStatus reduces marks, cancel code, payment
 * state and errors to a MyDataActionRequired value, and MyDataStatus turns that value into an icon
 * and text. Static helpers build the invoice UID and authentication code by joining fields with
 * "-" and hashing them with SHA-1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using myData = tornevo.Core.ORM.Model.myDATA;
using Invoices = tornevo.Core.API.mydata.Invoices;
using tornevo.Core.API;

namespace tornevo.Core.ORM.Model.myDATA
{
    /// <summary>
    /// Also implements ITimeValue and INotifyPropertyChanged, so it can be sorted by time and bound
    /// to views.
    /// </summary>
    public class InvoicesDocDataObject : ORMObject, ITimeValue, INotifyPropertyChanged
    {
        /// <summary>
        /// Reads the issue date straight from the shown document's header.
        /// </summary>
        public DateTime TimeStamp { get => AadeBookInvoiceType.invoiceHeader.issueDate; }
        /// <summary>
        /// Always zero.
        /// </summary>
        public decimal Value { get => 0.0M; }
        /// <summary>
        /// Stays Invoices unless the ORM object passed to the constructor is an Invoice. It decides
        /// whether rows, tax totals and the summary get built.
        /// </summary>
        private tornevo.Core.ORM.Model.DocumentTypeEnum DocumentType { get; set; } = tornevo.Core.ORM.Model.DocumentTypeEnum.Invoices;

        public string ORMShortDesc { get; set; }
        public string ClassificationMark { get; set; }
        public CorrelatedInvoiceInfo[] CorrelatedInfo { get; set; }

        int? CancelORMCode { get; set; }
        public string CancelORMShortDesc { get; set; }

        public override string AppVersion { get; set; }

        public AadeBookInvoiceType AadeBookInvoiceType { get; set; }

        public ResultItem[] ErrorsAadeBookInvoiceType { get; set; }

        /// <summary>
        /// True only when there is no cancellation record and the mark record has a non-null
        /// RequestText. This is the condition under which the constructor swaps in the document
        /// stored with the mark.
        /// </summary>
        public bool HasSigningMarkAndNoCancel => SigningCancelMark == null && SigningMark != null && SigningMark.RequestText != null;

        /// <summary>
        /// The twin built from the freshly calculated document. It is set only when the mark's
        /// stored document could be read.
        /// </summary>
        public InvoicesDocDataObject InvoicesDocDataObject_CalculatedOnDemand { get; private set; }
        /// <summary>
        /// Back link set on the twin, pointing at the object that owns the mark.
        /// SigningMarkSubmitted follows it.
        /// </summary>
        public InvoicesDocDataObject InvoicesDocDataObject_SubmittedWithMark { get; private set; }  // If no Sign Mark, check for a Submitted document to obtain the sign mark

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<InvoiceHeaderTypeObject> InvoiceHeader { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<PartyTypeObject> Issuer { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<PartyTypeObject> CounterPart { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<InvoiceRowTypeObject> InvoiceRowTypeList { get; set; }

        public List<InvoiceRowTypeObject> InvoiceRowTypeExpensesList { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<TaxTotalsTypeObject> TaxTotalsTypeList { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<PaymentMethodDetailTypeObject> PaymentMethodDetailTypeList { get; set; }

        /// <summary>
        /// Để chứa thông tin từ AadeBookInvoiceType
        /// </summary>
        public List<InvoiceSummaryTypeObject> InvoiceSummaryTypeList { get; set; }

        public myData.InvoiceIncomeClassificationType InvoiceIncomeClassificationType { get; set; }

        public List<IncomeClassificationTypeObject> IncomeClassificationTypeList { get; set; }

        public myData.InvoiceExpensesClassificationType InvoiceExpensesClassificationType { get; set; }
        public List<ExpensesClassificationTypeObject> ExpensesClassificationTypeList { get; set; }

        public List<MyDataRequestObject> MyDataRequestList { get; set; }


        /// <summary>
        /// Makes LoadMyDataRequestList run its query only once unless forced.
        /// </summary>
        bool mydatarequestlistloaded = false;
        public InvoicesDocDataObject()
        {
        }


        public bool IsB2G { get; set; }


        /// <summary>
        /// Builds the view from a calculated document result plus its classifications and signing
        /// records. orminvoice must not be null, because its Code and descriptions are read
        /// unconditionally.
        /// </summary>
        public InvoicesDocDataObject(
            Result<AadeBookInvoiceType> res_aadeBookInvoiceType,
            myData.InvoiceIncomeClassificationType invoiceIncomeClassificationType,
            myData.InvoiceExpensesClassificationType invoiceExpensesClassificationType,
            InvoiceSigning signingmark,
            InvoiceSigning signingcancelmark,
            InvoiceSigning signinglatest,
            ORMObject orminvoice, ORMObject ormcancelinvoice,
            CorrelatedInvoiceInfo[] correlatedinfo,
            string classificationmark
            )
        {
            var aadeBookInvoiceType = res_aadeBookInvoiceType.Object;

            // Error items are copied only when the result carries some, so
            // ErrorsAadeBookInvoiceType stays null for a clean result.
            if (res_aadeBookInvoiceType.Items.Any())
                this.ErrorsAadeBookInvoiceType = res_aadeBookInvoiceType.Items.ToArray();

            if (orminvoice is Invoice invoice)
            {
                DocumentType = invoice.DocumentType;
                CustomerName = invoice.CustomerFK?.FullName;
                // B2G needs both a provider with B2G enabled and a finished B2G validation of the
                // invoice. A missing provider counts as false.
                IsB2G = (invoice.GetActualProvider()?.B2GEnabled ?? false) && invoice.IsValidForB2G().Finished;
            }

            SigningMark = signingmark;
            SigningCancelMark = signingcancelmark;
            SigningLatest = signinglatest;

            if (this.HasSigningMarkAndNoCancel)
            {
                // Reads back the document that was stored with the submission mark.
                var signingmark_result = signingmark.GetAadeBookInvoiceType();
                if (signingmark_result.Finished)
                {
                    // The twin gets a null mark, so its own HasSigningMarkAndNoCancel is false and
                    // the recursion stops after one level. It keeps the calculated document, while
                    // this object goes on with the stored one.
                    this.InvoicesDocDataObject_CalculatedOnDemand = new InvoicesDocDataObject(res_aadeBookInvoiceType, invoiceIncomeClassificationType, invoiceExpensesClassificationType, null, signingcancelmark, signinglatest, orminvoice, ormcancelinvoice, correlatedinfo, classificationmark);
                    aadeBookInvoiceType = signingmark_result.Object;
                }
                else
                {
                    // On failure the stored document is not used. The calculated one stays, and
                    // the read errors replace any earlier ones, so the status becomes
                    // None_CreationFailed.
                    Log.WriteLine(signingmark_result.Items.Select(x => x.ErrorMessage).ToTextLines(), true);
                    ErrorsAadeBookInvoiceType = signingmark_result.Items.ToArray();
                }
            }

            Code = orminvoice.Code;
            ORMShortDesc = orminvoice.ShortDescription;
            AppVersion = orminvoice.AppVersion;
            CancelORMCode = ormcancelinvoice?.Code;
            CancelORMShortDesc = ormcancelinvoice?.ShortDescription;
            ClassificationMark = classificationmark;
            CorrelatedInfo = correlatedinfo;
            AadeBookInvoiceType = aadeBookInvoiceType;

            InvoiceIncomeClassificationType = null;
            InvoiceExpensesClassificationType = invoiceExpensesClassificationType;

            if (invoiceIncomeClassificationType != null)
            {
                IncomeClassificationTypeList = new List<IncomeClassificationTypeObject>(invoiceIncomeClassificationType.invoicesIncomeClassificationDetails
                        .Where(x => x.incomeClassificationDetailData != null)
                        .SelectMany(x => x.incomeClassificationDetailData.Select(y => new IncomeClassificationTypeObject(x.lineNumber, y)))
                        );
            }

            if (invoiceExpensesClassificationType != null)
            {
                // Same flattening for expense classifications.
                ExpensesClassificationTypeList = new List<ExpensesClassificationTypeObject>(invoiceExpensesClassificationType.invoicesExpensesClassificationDetails
                        .Where(x => x.expensesClassificationDetailData != null)
                        .SelectMany(x => x.expensesClassificationDetailData.Select(y => new ExpensesClassificationTypeObject(x.lineNumber, y)))
                        );
            }


            // Without a document, the row, header and party lists stay null. The recalculation
            // handler is not attached and the twin back link is not set.
            if (aadeBookInvoiceType == null)
                return;

            if (this.DocumentType == tornevo.Core.ORM.Model.DocumentTypeEnum.Invoices)
            {
                // Each row re-raises its own property changes through this object, which then
                // fires the recalculation handler attached below.
                this.InvoiceRowTypeList = new List<InvoiceRowTypeObject>(aadeBookInvoiceType.invoiceDetails.Select(x => {
                    InvoiceRowTypeObject invoiceRowTypeObject = new InvoiceRowTypeObject(x);
                    invoiceRowTypeObject.PropertyChanged += (o, e) =>
                    {
                        base.NotifyPropertyChanged(e.PropertyName);
                    };
                    return invoiceRowTypeObject;
                }));

                // Tax totals are left null rather than empty when the document has none.
                if (aadeBookInvoiceType.taxesTotals != null && aadeBookInvoiceType.taxesTotals.Any())
                    this.TaxTotalsTypeList = new List<TaxTotalsTypeObject>(aadeBookInvoiceType.taxesTotals?.Select(x => new TaxTotalsTypeObject(x)));
                this.InvoiceSummaryTypeList = new[] { new InvoiceSummaryTypeObject(aadeBookInvoiceType.invoiceSummary) }.ToList();
            }

            this.InvoiceHeader = new[] { new InvoiceHeaderTypeObject(aadeBookInvoiceType.invoiceHeader) }.ToList();
            this.Issuer = new[] { new PartyTypeObject(aadeBookInvoiceType.issuer) }.ToList();
            // A document without a counterpart gives a null list, not an empty one.
            this.CounterPart = aadeBookInvoiceType.counterpart != null ? new[] { new PartyTypeObject(aadeBookInvoiceType.counterpart) }.ToList() : null;
            this.PaymentMethodDetailTypeList = aadeBookInvoiceType.paymentMethods?.Select(x => new PaymentMethodDetailTypeObject(x))?.ToList();

            // Placeholder holding one request built on a new, empty signing record.
            // LoadMyDataRequestList replaces its contents with the real requests.
            this.MyDataRequestList = new MyDataRequestObject[] { new MyDataRequestObject(new InvoiceSigning()) }.ToList();

            // Any property change, including one forwarded from a row, recalculates the summary
            // classification totals on the current document.
            base.PropertyChanged += (o, e) =>
            {
                var invoice = o as InvoicesDocDataObject;

                Invoices.CalculateInvSumClassification(invoice.AadeBookInvoiceType, null);
            };

            if (InvoicesDocDataObject_CalculatedOnDemand != null)
            {
                // Lets the twin find the submission mark through SigningMarkSubmitted. This also
                // makes its status show the re-send icon.
                InvoicesDocDataObject_CalculatedOnDemand.InvoicesDocDataObject_SubmittedWithMark = this;
            }
        }

        /// <summary>
        /// Taken from the submission mark if there is one, otherwise from the cancellation mark.
        /// Null when neither exists.
        /// </summary>
        private MyDATAProviders? MyDATAProvider
        {
            get
            {
                return (this.SigningMarkSubmitted ?? this.SigningCancelMark)?.GetProvider();
            }
        }

        public string master_providersignature
        {
            get
            {
                // With a provider known only from the cancellation mark, this still returns the
                // submission mark's code, which is null.
                if (MyDATAProvider == null)
                    return null;

                return SigningMarkSubmitted?.AuthenticationCode;
            }
        }
        public string LinkToProviderURL(string caption)
        {
            // A URL is looked for only when a provider is known, and it always comes from the
            // submission mark.
            string url = MyDATAProvider != null ? SigningMarkSubmitted?.GetProviderUrl() : null;

            if (url == null)
                return null;

            // Appends a bold B2G marker after the link for B2G invoices.
            return API.Utils.SimplifiedHTML.SimplifiedHTML.Link(caption, url) + (this.IsB2G ? " <b>(B2G)</b>" : "");
        }

        public string master_provider
        {
            get
            {
                // The provider's enum description is used as the link caption.
                string provider = MyDATAProvider != null ? EnumUtils.Description(MyDATAProvider.Value) : null;

                if (provider == null)
                    return null;

                return LinkToProviderURL(provider);
            }
        }

        public string master_uid
        {
            // Empty string rather than null when no UID is available.
            get =>
                SigningMarkSubmitted?.MyDataResponse?.invoiceUid ?? "";
        }

        public string master_statusicon
        {
            get => _MyDataStatus().icon;
        }
        public string master_status
        {
            get => _MyDataStatus().status;
        }
        public string master_lastrequest
        {
            get => this.RenderMyDataRequestLastError();
        }
        public string master_status_tooltip
        {
            get => this.RenderMyDataRequestStatusTooltip();
        }

        public string master_mark
        {
            // Hidden once a cancellation record exists.
            get => this.SigningCancelMark == null ? SigningMarkSubmitted?.insi_sign : null;
        }
        public DateTime? master_markdate
        {
            // Hidden once a cancellation record exists, like master_mark.
            get => this.SigningCancelMark != null ? null : SigningMarkSubmitted?.EnsureTimestamp();
        }


        public string master_cancelmark
        {
            get => SigningCancelMark?.insi_sign;
        }
        public DateTime? master_cancelmarkdate
        {
            get => SigningCancelMark?.ProcessTimestamp;
        }

        public bool master_transmissionfailure
        {
            // False when there is no document.
            get => AadeBookInvoiceType?.transmissionFailure == 3;
        }

        /// <summary>
        /// Joins ten fields with "-", with the date as yyyy-MM-dd, the invoice type through the
        /// InvoiceTypeCodeName table and amounts through ToDefaultString. It returns both the hash
        /// and the joined text. Null fields become empty segments. With compute_sha1 false, the
        /// code part is an empty string.
        /// </summary>
        public static (string authenticationCode, string computedOn) CalculateAuthenticationCode(
            string issuer_afm, DateTime issue_date, string issuer_branchid, myData.InvoiceType invoicetype, string invoice_series, string invoice_aa, string mark, decimal totalGrossValue, decimal master_totalVatAmount, string recipient_country_afm, bool compute_sha1 = true)
        {
            var dataSource = new string[] {
                                            issuer_afm,
                                            issue_date.ToString("yyyy-MM-dd"),
                                            issuer_branchid,
                                            PersistentData.ObjectLists_MyData.InvoiceTypeCodeName[invoicetype],
                                            invoice_series,
                                            invoice_aa,
                                            mark,
                                            totalGrossValue.ToDefaultString(),
                                            master_totalVatAmount.ToDefaultString(),
                                            recipient_country_afm
                                        };



            var computedOnText = string.Join("-", dataSource);
            var text = "";
            if (compute_sha1) text = ComputeSHA1(computedOnText);
            return (text, computedOnText);
        }

        /// <summary>
        /// Reads the six UID fields from the document. The branch number is turned into text.
        /// </summary>
        public static string CalculateUid(myData.AadeBookInvoiceType invdoc, bool compute_sha1 = true)
        {
            var value = CalculateUid(invdoc.issuer.vatNumber, invdoc.invoiceHeader.issueDate, invdoc.issuer.branch.ToString(), invdoc.invoiceHeader.invoiceType, invdoc.invoiceHeader.series, invdoc.invoiceHeader.aa, compute_sha1);
            Log.WriteLineDebug("(based on AadeBookInvoice values)", true);
            return value;
        }

        /// <summary>
        /// Like CalculateAuthenticationCode but with only the first six fields. With compute_sha1
        /// false, the joined text itself is returned. For example, branch "0", series "A" and
        /// number "7" end the text with "-0-&lt;type code&gt;-A-7".
        /// </summary>
        public static string CalculateUid(string issuer_afm, DateTime issue_date, string issuer_branchid, myData.InvoiceType invoicetype, string invoice_series, string invoice_aa, bool compute_sha1 = true)
        {
            var dataSource = new string[] {
                                            issuer_afm,
                                            issue_date.ToString("yyyy-MM-dd"),
                                            issuer_branchid,
                                            PersistentData.ObjectLists_MyData.InvoiceTypeCodeName[invoicetype],
                                            invoice_series,
                                            invoice_aa
                                        };


            var invoiceUid = string.Join("-", dataSource);
            Log.WriteLineDebug(new[] { "CalculateUid: ", invoiceUid });
            if (compute_sha1) invoiceUid = ComputeSHA1(invoiceUid);
            return invoiceUid;
        }

        public static string ComputeSHA1(string valuestext)
        {
            // The text is encoded with code page 1253 (Windows Greek) before hashing, and the hex
            // result is uppercased.
            var calculateSHA1 = API.Utils.Crypto.CalculateSHA1(valuestext, null, System.Text.Encoding.GetEncoding(1253));

            string invoiceUid = calculateSHA1.ToUpper();

            Log.WriteLineDebug(new[] { "CalculateSHA1: ", valuestext, " => " + invoiceUid });

            return invoiceUid;
        }

        string RenderDateTime(DateTime? datetime, bool time = false)
        {
            // Returns null for a null date. Time is added only when asked.
            return datetime?.ToString("yyyy-MM-dd" + (time ? " HH:mm" : ""));
        }

        static string HtmlStringImage(string name)
        {
            return $"<image={name}>";
        }

        /// <summary>
        /// Maps the four combinations of request kind (send or cancel) and status (completed or
        /// failed) to an icon and a resource text. Anything else gives two empty strings.
        /// </summary>
        public static (string icon, string status) RenderOneInvSign(InvoiceSigning invsign)
        {
            if (invsign.RequestKind == InvRequestKind.myDATA_CancelInvoice && (invsign.MyDataStatus == InvRequestStatus.Completed))
            {
                return (HtmlStringImage("cancelled"), tornevo.Core.API.Resource1.MyData_InvoiceStatus_Cancelled);
            }
            else if (invsign.RequestKind == InvRequestKind.myDATA_CancelInvoice && (invsign.MyDataStatus == InvRequestStatus.Failed))
            {
                return (HtmlStringImage("failed"), tornevo.Core.API.Resource1.MyData_InvoiceStatus_CancelInvoice_Failed);
            }
            else if (invsign.RequestKind == InvRequestKind.myDATA_SendInvoices && (invsign.MyDataStatus == InvRequestStatus.Completed))
            {
                return (HtmlStringImage("submitted"), tornevo.Core.API.Resource1.MyData_InvoiceStatus_SubmittedSuccessfully);
            }
            else if (invsign.RequestKind == InvRequestKind.myDATA_SendInvoices && (invsign.MyDataStatus == InvRequestStatus.Failed))
            {
                return (HtmlStringImage("failed"), tornevo.Core.API.Resource1.MyData_SendInvoices_Failed);
            }

            return ("", "");
        }

        public InvoiceSigning SigningMarkSubmitted
        {
            get
            {
                // Prefers this object's own mark and falls back to the mark of the object linked
                // through InvoicesDocDataObject_SubmittedWithMark.
                var result = SigningMark;
                if (result == null) // In case the document mark request has failed or we havent requested the mark we try to check if the document was submitted from another document
                {
                    if (this.InvoicesDocDataObject_SubmittedWithMark is InvoicesDocDataObject documentsubmitted)
                    {
                        result = documentsubmitted.SigningMark;
                    }
                }
                return result;
            }
        }
        public (string icon, string status) _MyDataStatus()
        {
            // True for a twin: it has no mark of its own but borrows one. It turns the submitted
            // icon into the failed icon.
            var toresend = SigningMark == null && SigningMarkSubmitted is not null; // is valid document with no mark but with a submission from a related doc

            return InvoicesDocDataObject.MyDataStatus(SigningMarkSubmitted, this.SigningCancelMark, toresend, CancelORMCode, CancelORMShortDesc, IsB2G, ErrorsAadeBookInvoiceType);
        }

        public static (string icon, string status) MyDataStatus(InvoiceSigning SigningMark, InvoiceSigning SigningCancelMark, bool toresend, int? CancelORMCode, string CancelORMShortDesc, bool isb2g, ResultItem[] ErrorsAadeBookInvoiceType)
        {
            var invoicemark = SigningMark?.insi_sign;
            var cancellationmark = SigningCancelMark?.insi_sign;
            int? cancelRelativeCode = CancelORMCode;
            bool IsB2G = isb2g;

            // Payment state comes from the first payment signature of the mark record, unlike the
            // instance GetMyDataStatus, which reads POS payment rows.
            var status_ = GetMyDataStatus(invoicemark, cancellationmark, cancelRelativeCode, IsB2G,
                SigningMark?.PaymentSignaturesFK?.FirstOrDefault()?.PaymentStatus,
                ErrorsAadeBookInvoiceType);

            return MyDataStatus(status_, toresend, CancelORMShortDesc);
        }

        public static (string icon, string status) MyDataStatus(tornevo.Core.ORM.Model.myDATA.MyDataActionRequired status, bool toresend = false, string CancelORMShortDesc = null)
        {
            // Both cancelled outcomes show no icon and a text naming the cancelling document.
            if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceNotSentCancelled_OK || status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSentCancelled_OK)
            {
                var t = string.Format(tornevo.Core.API.Resource1.InvoiceDocReport_InvoiceAlreadyCancelled, CancelORMShortDesc);

                return ("", t);
            }
            else if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_CancelPending)
            {
                var t = string.Format(tornevo.Core.API.Resource1.InvoiceDocReport_InvoiceSent_CancelPending, CancelORMShortDesc);

                return (HtmlStringImage("failed"), t);
            }
            else
  if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceCancelled_SendPending)
            {
                return (HtmlStringImage("cancelled"), tornevo.Core.API.Resource1.InvoiceCancelled_SendPending);
            }
            else
            if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_OK)
            {
                // The status text stays "submitted", but a borrowed mark shows the failed icon.
                string submittedmarkimg = toresend ? HtmlStringImage("failed") : HtmlStringImage("submitted");

                return (submittedmarkimg, tornevo.Core.API.Resource1.MyData_InvoiceStatus_SubmittedSuccessfully);
            }
            else if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_SendPending)
            {
                return (HtmlStringImage("failed"), tornevo.Core.API.Resource1.InvoiceDocReport_None_SendPending);
            }
            else
    if (status == tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_CreationFailed)
                return (HtmlStringImage("error"), tornevo.Core.API.Resource1.InvoiceDocReport_None_CreationFailed);

            // Reached for any value not handled above, such as InvoiceSent_PaymentsPending or
            // PaymentSet_PaymentsVerified.
            return ("", "");
        }


        /// <summary>
        /// Priority: creation errors first, then the cancellation record, then the submission mark.
        /// Null when none applies.
        /// </summary>
        private string RenderMyDataRequestStatusTooltip()
        {
            if (this.ErrorsAadeBookInvoiceType != null && this.ErrorsAadeBookInvoiceType.Any())
            {
                return RenderMyDataRequestTooltip(null, ErrorsAadeBookInvoiceType);
            }
            else if (SigningCancelMark != null)
            {
                return RenderMyDataRequestTooltip(SigningCancelMark);
            }
            else if (SigningMarkSubmitted != null)
            {
                return RenderMyDataRequestTooltip(SigningMarkSubmitted);
            }

            return null;
        }

        private string RenderMyDataRequestLastErrorToolip()
        {
            if ((SigningLatest != null) && (SigningLatest.MyDataStatus == InvRequestStatus.Failed))
            {
                return RenderMyDataRequestTooltip(SigningLatest);
            }

            return "";
        }
        static string RenderMyDataRequestTooltip(InvoiceSigning invsign, ResultItem[] errors = null)
        {
            string errorstext,
                   errorstitle;
            // Error branch: a bold title, then each message on its own line.
            if (errors is not null && errors.Any())
            {
                errorstext = errors is null ? null : "<br>" + string.Join("<br>", errors.Select(x => x.Message).ToList());
                errorstitle = errors is null ? "" : tornevo.Core.API.Resource1.InvoiceDocReportSalesmydatarequest_errorsText + ":";

                return $@"
<b>{errorstitle}</b>
{errorstext}
";
            }
            else
            {
                var requestKind = invsign.RequestKind;
                var BatchUserId = invsign.BatchUserId;
                var BatchStartedAt = invsign.BatchStartedAt;
                // Status code falls back to "0" when no response is stored.
                var status = invsign?.MyDataResponse?.statusCode ?? "0";
                var mark = invsign.insi_sign;

                List<string> errors2 = MyDataRequestObject.GetMyDataRequestErrorList(invsign);

                // When the request has no error list, both the title and the text are left out.
                errorstext = errors2 is null ? null : "<br>" + string.Join("<br>", errors2);
                errorstitle = errors2 is null ? "" : tornevo.Core.API.Resource1.InvoiceDocReportSalesmydatarequest_errorsText + ":";

                // The caption is looked up by translation key, built from the request kind's name
                // plus "_Caption".
                var requestTypeText = Translations.S(requestKind + "_Caption");

                return $@"
{requestTypeText}
<b>{tornevo.Core.API.Resource1.InvoiceDocReportSalesmaster_mark}:</b>   {mark}<br>
<b>{tornevo.Core.API.Resource1.InvoiceDocReportSalesmydatarequest_batchUserId}:</b>  {BatchUserId}<br>
<b>{tornevo.Core.API.Resource1.InvoiceDocReportSalesmydatarequest_batchStartedAt}:</b>  {BatchStartedAt}<br>
<b>{tornevo.Core.API.Resource1.InvoiceDocReportSalesmydatarequest_status}:</b> {status}<br>
<b>{errorstitle}</b>
{errorstext}
";
            }

        }
        private string RenderMyDataRequestLastError()
        {
            // Only a failed latest request yields text: its first error message, or null if it has
            // none. Otherwise the result is empty.
            if ((SigningLatest != null) && (SigningLatest.MyDataStatus == InvRequestStatus.Failed))
            {
                return MyDataRequestObject.GetMyDataRequestErrorList(SigningLatest).FirstOrDefault();
            }
            return "";
        }


        #region Libreoffice layout (regex)
        public string master_classificationmark
        {
            get => ClassificationMark;
        }

        public string master_ormshortdesc
        {
            get => ORMShortDesc;
        }

        public string master_aa
        {
            get => this.AadeBookInvoiceType.invoiceHeader.aa;
        }

        public DateTime master_issueDate
        {
            // DateTime.MinValue when the document or its header is missing. The setter writes into
            // the header directly.
            get => this.AadeBookInvoiceType?.invoiceHeader?.issueDate ?? DateTime.MinValue;
            set { this.AadeBookInvoiceType.invoiceHeader.issueDate = value; }
        }

        public string master_invoiceType
        {
            // Taken from the first header row. Null when the header list was never built.
            get => InvoiceHeader?[0].invoiceHeader_invoiceType;
        }

        public string master_counterPart_vatNumber
        {
            // "-" marks a document without a counterpart.
            get => this.AadeBookInvoiceType?.counterpart != null ? this.AadeBookInvoiceType.counterpart.vatNumber : "-";
        }

        /// <summary>
        /// A Greek counterpart is sent without its name (Invoices.CreatePartyTypeBase): the invoice's customer is shown.
        /// </summary>
        public string master_counterPart_name
        {
            // Also "-" when there is no counterpart at all.
            get => this.AadeBookInvoiceType?.counterpart != null ? this.AadeBookInvoiceType.counterpart.name ?? CustomerName : "-";
        }

        /// <summary>The name of the invoice's customer (the ORM invoice the document is made of).</summary>
        public string CustomerName { get; private set; }

        public decimal master_totalNetValue
        {
            // Missing document or summary gives zero. The same holds for the two totals below.
            get => this.AadeBookInvoiceType?.invoiceSummary?.totalNetValue ?? 0M;
        }

        public decimal master_totalVatAmount
        {
            get => this.AadeBookInvoiceType?.invoiceSummary?.totalVatAmount ?? 0M;
        }

        public decimal master_totalGrossValue
        {
            get => this.AadeBookInvoiceType?.invoiceSummary?.totalGrossValue ?? 0M;
        }

        #endregion




        public void LoadMyDataRequestList(bool force)
        {
            // Runs when not yet loaded or when forced. A forced call reloads from storage every
            // time.
            if (!this.mydatarequestlistloaded | force)
            {
                var requestKind = API.Invoices.GetAllOfCommon(InvRequestKind.myDATA_SendInvoices);
                var requestKind2 = API.Invoices.GetAllOfCommon(InvRequestKind.myDATAProvider_SendPayments);

                // Collects this invoice's cancel requests plus every kind grouped with invoice
                // sending and payment sending. Union drops kinds listed twice.
                var invsigns = InvoiceSigning.GetForInvoice(this.Code, new[] { InvRequestKind.myDATA_CancelInvoice }.Union(requestKind).Union(requestKind2).ToArray());

                var requestList = invsigns.Select(x => new MyDataRequestObject(x));

                // The flag is set before the list is filled, so a failure while filling does not
                // cause a retry unless forced.
                mydatarequestlistloaded = true;

                // The existing list is cleared and refilled rather than replaced, so code holding
                // a reference to it sees the new contents.
                if (MyDataRequestList == null)
                    MyDataRequestList = new List<MyDataRequestObject>();
                else
                    MyDataRequestList.Clear();

                MyDataRequestList.AddRange(requestList);
            }
        }
        public static bool AnyPendingAction(tornevo.Core.ORM.Model.myDATA.MyDataActionRequired status)
        {
            // Only the three pending outcomes count as work to do. Every other status, including
            // the payment ones, returns false.
            switch (status)
            {
                case tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_SendPending:
                case tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_CancelPending:
                case tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceCancelled_SendPending:
                    return true;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins, so reordering them changes
        /// results. Creation errors override everything, and "0" or blank marks count as missing.
        /// </summary>
        public static tornevo.Core.ORM.Model.myDATA.MyDataActionRequired GetMyDataStatus(string invoicemark, string cancellationmark, int? cancelRelativeCode = null, bool isb2g = false, SignatureStatus? paymentStatus = null, API.ResultItem[] errors = null)
        {
            paymentStatus ??= SignatureStatus.None;

            if (errors != null && errors.Any()) return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_CreationFailed;

            invoicemark = string.IsNullOrWhiteSpace(invoicemark) || (invoicemark == "0") ? null : invoicemark;
            cancellationmark = string.IsNullOrWhiteSpace(cancellationmark) || (cancellationmark == "0") ? null : cancellationmark;

            // A cancelling document exists while the invoice mark has no cancellation mark yet.
            if ((cancelRelativeCode is not null) && (invoicemark is not null) && (cancellationmark is null))
            {
                return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_CancelPending;
            }
            else
            if ((cancelRelativeCode is not null) && (invoicemark is null) && (cancellationmark is null))
            {
                return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceNotSentCancelled_OK;
            }
            else
            if ((cancelRelativeCode is not null) && (cancellationmark is not null))
            {
                return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSentCancelled_OK;
            }
            else
            if ((cancellationmark is not null) && (invoicemark is not null) && (cancellationmark.CompareTo(invoicemark) > 0))
            { //change the mark, if a new mark is generated, the old one is canceled
                return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_SendPending;
            }
            else
            if ((invoicemark is not null) && paymentStatus is not null)
            {
                if (paymentStatus == SignatureStatus.Pending)
                    return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_PaymentsPending;
                else if (paymentStatus == SignatureStatus.Verified)
                    return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.PaymentSet_PaymentsVerified;
                else return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.InvoiceSent_OK;
            }
            else
            {
                // No usable invoice mark, so the invoice still has to be sent.
                return tornevo.Core.ORM.Model.myDATA.MyDataActionRequired.None_SendPending;
            }
        }

        public bool AnyPendingAction()
        {
            // Uses the instance status, which counts a borrowed mark as sent.
            var status = this.GetMyDataStatus(false);
            return InvoicesDocDataObject.AnyPendingAction(status);
        }

        public InvoiceSigning SigningMark { get; set; }
        public InvoiceSigning SigningCancelMark { get; set; }
        public InvoiceSigning SigningLatest { get; set; }

        public tornevo.Core.ORM.Model.myDATA.MyDataActionRequired GetMyDataStatus(bool? paymentsPOSPending = null) 
        {
            // POS payment rows give the payment state. When there is no payment list,
            // SignatureStatus.None is used.
            var CreditCardpayments = GetPaymentsByType(PaymentMethodTypesEnum.PAYMENT_TYPE_POS);

            return GetMyDataStatus(SigningMarkSubmitted?.insi_sign, this.SigningCancelMark?.insi_sign, this.CancelORMCode, this.IsB2G,
                                                CreditCardpayments?.Select(x => x.PaymentStatus).DistinctBy(x => x).FirstOrDefault() ?? SignatureStatus.None, this.ErrorsAadeBookInvoiceType);
        }

        public PaymentMethodDetailTypeObject[] GetPaymentsByType(PaymentMethodTypesEnum method)
        {
            // Payment types are stored as text, so the enum's integer value is compared as a
            // string. Null when there is no payment list.
            return PaymentMethodDetailTypeList?.Where(x => x.paymentmethoddetail_type == ((int)method).ToString()).ToArray();
        }

        /// <summary>
        /// Routes interface subscriptions to the base event, so binding clients get the same
        /// notifications that NotifyPropertyChanged raises.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }
    }
}
