/*
 * Models an invoice as an ORM entity that holds its identity, date and related row collections,
 * namely items, payments, VAT analysis, signing records and attachments, and loads each of these
 * from the shared database connection or from rows already fetched. LoadChildren and
 * LoadForeignKeyObjects fill the child lists and the linked customer, other entity, sales person,
 * notes and currency, but only when the on-demand flag is set, and LoadChildren also requires a
 * positive Code. PrepareForMydata loads only what is still missing. Signing records are merged by
 * comparer into SigningMyData, while payment signing records are fetched lazily into a private
 * list and then linked to the sent-invoice records. Totals are computed from visible rows only.
 */
using tornevo.Core.API;
using tornevo.Core.Monitoring;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.ProviderService;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace tornevo.Core.ORM.Model
{
    #region INVOICE

    /// <summary>
    /// Class that represents a Invoice
    /// </summary>
    [ClassAttributes(TableName = "Invoices", IsApiProviderReady = false)]
    public partial class Invoice : ORMObjectCustomFieldsSave, tornevo.Core.ORM.Model.ISupportCustomFields, tornevo.Core.ORM.Model.ITimeValue
    {
        private string invoiceEN_HTML;
        private string invoiceEN_XML;
        private string invoiceEN_PDF;

        [Common("Global unique identifier", "Καθολικό μοναδικό αναγνωριστικό")]
        [ModelAttributesAPINo(null, Field = "invi_guid")]
        public string InvoiceGUID {
            get; private set;
        } = NewGuid();

        /// <summary>
        /// Guid.ToString() without a format gives the "D" form: 32 hex digits grouped by hyphens,
        /// 36 characters in all. The property initializer calls this once per instance, so each new
        /// Invoice starts with its own value.
        /// </summary>
        private static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// A Code of -1 keeps LoadChildren from querying, because it only runs for a positive Code.
        /// </summary>
        public Invoice()
        {
            this.Code = -1;
        }

        public Invoice(tornevo.Core.Dict row, tornevo.Core.Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy)
        {
        }

        public Invoice(tornevo.Core.Dict row, CustomFieldValues[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy)
        {
        }

        /// <summary>
        /// Forwards to the Dict overload with keepinternalcopy set to true, and custom defaults to
        /// null.
        /// </summary>
        public Invoice(tornevo.Core.Dict row, tornevo.Core.Dict[] custom = null) : this(row, custom, true)
        {
        }

        public Invoice(DataRow row, tornevo.Core.Dict[] custom, bool keepinternalcopy = true) : base(row, custom, keepinternalcopy)
        {
        }


#pragma warning disable IDE0060 // Αφαίρεση μη χρησιμοποιούμενης παραμέτρου
        /// <summary>
        /// The null-conditional call yields null when no latest signing record is loaded, which is
        /// why the tuple is nullable.
        /// </summary>
        public virtual System.Nullable<(string mark, bool testing)> GetMyDataResponseQRUrl()
#pragma warning restore IDE0060 // Αφαίρεση μη χρησιμοποιούμενης παραμέτρου
        {
            return this.SigningMyDataLatest?.GetMyDataResponseQRUrl();
        }

        /// <summary>
        /// Three-state result: null when no QR tuple is available, otherwise the testing flag from
        /// the latest signing record.
        /// </summary>
        public System.Nullable<bool> IsTesting()
        {
            System.Nullable<(string mark, bool testing)> url = this.GetMyDataResponseQRUrl();
            if (url != null)
            {
                return url.Value.testing;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Both keys are always present, even when a payment type has no matching lines. In that
        /// case the value is whatever GetPaymentsByType returns after filtering, turned into an
        /// array.
        /// </summary>
        public Dictionary<POSPaymentType, InvoiceCardPayment[]> GetPOSPaymentsByPOSType(bool acceptedStatusOnly)
        {
            return new Dictionary<POSPaymentType, InvoiceCardPayment[]>()
            {
                { POSPaymentType.Card, this.GetPOSPayments(acceptedStatusOnly, POSPaymentType.Card) },
                { POSPaymentType.IRIS, this.GetPOSPayments(acceptedStatusOnly, POSPaymentType.IRIS) }
            };
        }

        /// <summary>
        /// IRIS maps to PAYMENT_TYPE_IRIS, and every other value, Card included, maps to
        /// PAYMENT_TYPE_POS.
        /// </summary>
        private InvoiceCardPayment[] GetPOSPayments(bool acceptedStatusOnly, POSPaymentType posPaymentType = POSPaymentType.Card)
        {
            IEnumerable<InvoiceCardPayment> payments = API.Invoices.GetPaymentsByType(this.Payments,
                                                                                      posPaymentType == POSPaymentType.IRIS ?
                                                                                          PaymentMethodTypesEnum.PAYMENT_TYPE_IRIS :
                                                                                          PaymentMethodTypesEnum.PAYMENT_TYPE_POS,
                                                                                      true);
            // With acceptedStatusOnly set, a payment is kept only if its POS status is Accepted
            // and it carries a transaction id. For example, an accepted payment with a null
            // TransactionId is dropped.
            if (acceptedStatusOnly)
                payments = payments.Where(x => x.PaymentPOSStatus == API.Utils.SignatureStatus.Accepted && x.TransactionId != null);
            return payments.ToArray();
        }

        /// <summary>
        /// Attachments associated with the invoice
        /// </summary>
        [Common("Attachments associated with the invoice",
                "Συνημμένα που σχετίζονται με το παραστατικό")]
        [ModelAttributes(RelTable = "FilesInfo", ApiProvider = APIProviderEnum.all_SalesProvider)]
        public List<FilesInfo> Attachments
        {
            set; get;
        }

        /// <summary>
        /// Invoice line items
        /// </summary>
        [Common("Invoice line items",
                "Γραμμές παραστατικού")]
        [ModelAttributesAPINo(null, RelTable = "InvoiceItems")]
        public List<InvoiceItem> Items
        {
            set; get;
        }

        public List<ItemsInventory> InventoryItems
        {
            set; get;
        }

        /// <summary>
        /// Calls LoadItems with force false, so items already in memory are reused and are fetched
        /// only when Items is null.
        /// </summary>
        public bool HasNotVat195()
        {
            this.LoadItems(false);
            return this.Items.Any(x => x.NOT_VAT_195);
        }

        public bool HasCPVCode()
        {
            LoadItems(false);
            return this.Items.Any(x => !string.IsNullOrEmpty(x.B2G_CpvCode));
        }

        /// <summary>
        /// Sums Quantity over visible, non-service lines, and does not load items itself, so the
        /// total is 0 while Items is null. For example, goods lines of 3 and 1.5 plus a service
        /// line of 4 give 4.5.
        /// </summary>
        public decimal TotalQuantity
        {
            get
            {
                return this.Items != null ? this.Items.Where(p => p.Visible)
                                                      .Where(p => p.ItemFK.IsService == false)
                                                      .Sum(p => p.Quantity) : 0;
            }
        }

        /// <summary>
        /// Keeps visible lines, and when excludeServices is set also drops lines whose
        /// IncludeInTotalQuantity returns false. A null answer counts as included.
        /// </summary>
        public List<System.Tuple<LOVValue, decimal>> TotalQuantityByUnitMeasurement(
            bool excludeServices = false)
        {
            List<InvoiceItem> items = this.Items != null ? this.Items.Where(p => p.Visible)
                                                                     .Where(x => !excludeServices ||
                                                                                 (x.IncludeInTotalQuantity() ?? true))
                                                                     .ToList() : null;
            // Returns null both when Items is not loaded and when the filter leaves no lines, so
            // callers must handle null rather than an empty list.
            if (items != null ? items.Any() : false)
            {
                // Groups the remaining lines by UnitMeasurement and sums each group. For example,
                // kg 2, kg 3 and pcs 1 give (kg, 5) and (pcs, 1).
                List<Tuple<LOVValue, decimal>> list = items
                    .GroupBy(x => x.UnitMeasurement)
                    .Select(x => new Tuple<LOVValue, decimal>
                    (
                        x.Key,
                        x.Sum(p => p.Quantity)
                    ))
                    .ToList()
                ;
                return list;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Payment lines for the invoice
        /// </summary>
        [Common("Payment lines for the invoice", "Γραμμές πληρωμής παραστατικού")]
        [AmountWithCurrency(RelTable = "InvoicePayments", ApiProvider = APIProviderEnum.all_SalesProvider)]
        public List<InvoicePayment> Payments
        {
            set; get;
        }

        /// <summary>
        /// Total payments amount
        /// </summary>
        [Common("Total payments amount",
                "Συνολικό ποσό πληρωμών")]
        [AmountWithCurrency(ApiProvider = APIProviderEnum.no_SalesProvider)]
        public decimal TotalPaymentsAmount
        {
            get
            {
                // Payments are loaded on demand only when the voucher detail's main grid is Items,
                // it includes payments, and nothing is loaded yet. In every other case, unloaded
                // payments count as 0.
                if (this.VDetail?.MainGrid == VoucherGrids.Items &&
                    this.VDetail?.IncludesPayments == IncludesPaymentEnum.Yes &&
                    this.Payments == null)
                    this.LoadPayments();
                return this.Payments != null ? this.Payments
                                                   .Where(p => p.Visible)
                                                   .Sum(p => p.Amount) : 0;
            }
        }

        public decimal TotalPayableAmountDue
        {
            get
            {
                // The amount still owed is the payable total minus visible payments, passed
                // through AmountRounding. For example, 124.00 minus 100.00 gives 24.00.
                return this.AmountRounding(this.TotalAmountForPayment - this.TotalPaymentsAmount);
            }
        }

        /// <summary>
        /// VAT analysis breakdown
        /// </summary>
        [Common("VAT analysis breakdown", "Ανάλυση ΦΠΑ")]
        [ModelAttributes(RelTable = "T_TaxCredit", ApiProvider = APIProviderEnum.no_SalesProvider)]
        public List<T_TaxCredit> FPAAnalysis
        {
            set; get;
        }

        /// <summary>
        /// Extra VAT analysis
        /// </summary>
        [Common("Extra VAT analysis", "Πρόσθετη ανάλυση ΦΠΑ")]
        [ModelAttributes(RelTable = "T_TaxCredit", ApiProvider = APIProviderEnum.no_SalesProvider)]
        public List<T_TaxCredit> FPAAnalysisExtra
        {
            set; get;
        }

        /// <summary>
        /// MyData signing records
        /// </summary>
        [Common("MyData signing records", "Εγγραφές υπογραφής MyData")]
        [ModelAttributes(RelTable = "InvoiceSigning", ApiProvider = APIProviderEnum.no_SalesProvider)]
        public List<InvoiceSigning> SigningMyData
        {
            set; get;
        }

        private List<InvoiceSigning> signPaymentMyData
        {
            set; get;
        }

        /// <summary>
        /// The setter stores the list without loading anything. Assigning null makes the next read
        /// fetch the payment signing records again.
        /// </summary>
        public List<InvoiceSigning> SigningPayments
        {
            set
            {
                this.signPaymentMyData = value;
            }
            get
            {
                // Loads the records lazily on the first read when nothing has been set or loaded
                // yet.
                if (this.signPaymentMyData == null)
                {
                    this.LoadInvoiceSigningPaymentMethod(false);
                }
                return this.signPaymentMyData;
            }
        }

        /// <summary>
        /// Invoice signing records
        /// </summary>
        [Common("Invoice signing records", "Εγγραφές υπογραφής παραστατικού")]
        [ModelAttributes(RelTable = "InvoiceSigning", ApiProvider = APIProviderEnum.no_SalesProvider)]
        public List<InvoiceSigning> Signing = null;

        public VoucherCopiesEnum FirstCopy
        {
            get
            {
                // Takes the Copy of the first Signing record, or OriginalCopy when Signing is null
                // or empty.
                return this.Signing != null && this.Signing.Count > 0 ? this.Signing.First().Copy : VoucherCopiesEnum.OriginalCopy;
            }
        }
        protected Country customercountry = null;

        /// <summary>
        /// Invoice unique identifier
        /// </summary>
        [Common("Invoice unique identifier", "Μοναδικός κωδικός παραστατικού")]
        [ModelAttributes(Field = "invi_code", ApiProvider = APIProviderEnum.no_LastInsertProvider)]
        public override int Code
        {
            get;
            set;
        }

        /// <summary>
        /// Supplies the ITimeValue pair: the invoice date as the timestamp and the signed total
        /// after taxes as the value.
        /// </summary>
        public DateTime TimeStamp { get => this.Date; }

        public decimal Value { get => this.TotalAfterDTaxWithSign; }


        /// <summary>
        /// Visibility flag
        /// </summary>
        [Common("Visibility flag", "Ένδειξη ενεργής εγγραφής")]
        [ModelAttributes(Field = "invi_visible", ApiProvider = APIProviderEnum.all_SalesProvider)]
        public override bool Visible
        {
            get;
            set;
        }

        /// <summary>
        /// Creation timestamp
        /// </summary>
        [Common("Creation timestamp", "Χρονική σήμανση δημιουργίας")]
        [ModelAttributes(Field = "invi_created", ApiProvider = APIProviderEnum.all_SalesProvider)]
        public override DateTime? CreatedAt
        {
            get;
            set;
        }

        /// <summary>
        /// Last update timestamp
        /// </summary>
        [Common("Last update timestamp", "Χρονική σήμανση τελευταίας ενημέρωσης")]
        [ModelAttributes(Field = "invi_updated", ApiProvider = APIProviderEnum.all_SalesProvider)]
        public override DateTime? UpdatedAt
        {
            protected set;
            get;
        }

        /// <summary>
        /// Internal code
        /// </summary>
        [Common("Internal code", "Εσωτερικός κωδικός")]
        [ModelAttributesAPINo(null, Field = "invi_intcode")]
        public string InternalCode
        {
            get; set;
        }

        /// <summary>
        /// The external system id is the invoice short name, built with the flag set passed here.
        /// </summary>
        [ExternalSystemId(MyDATAProviders.Provider_ParochosGR)]
        public string GetExternalSystemId()
        {
            return this.GetInvoiceShortName(true, true, true, null, false, true);
        }

        /// <summary>
        /// Voucher type series code
        /// </summary>
        [Common("Voucher type series code", "Κωδικός σειράς τύπου παραστατικού")]
        [ModelAttributesAPI(null, Field = "vtse_code", ApiProvider = APIProviderEnum.UpdateGroupProvider,
            ReferencedEntityType = typeof(VoucherTypeSeries), RelationshipType = RelationshipType.belongsTo)]
        public System.Nullable<int> VoucherTypeSeriesCode
        {
            get; set;
        }

        /// <summary>
        /// Invoice date
        /// </summary>
        [Common("Invoice date", "Ημερομηνία παραστατικού")]
        [ModelAttributesAPIYes(null, Field = "invi_date")]
        public DateTime Date
        {
            get; set;
        }

        public DateTimeISO InvoiceDateOffset
        {
            get
            {
                // Interprets Date as local time in the zone named by InvoiceTimeZoneId.
                return System.DateTimeISO.FromLocalTime(this.Date, this.InvoiceTimeZoneId);
            }
        }

        public string InvoiceTimeZoneId { get; set; }

        private tornevo.Core.ORM.Model.myDATA.CountryType? dispatchCountryType = null;
        private Country dispatchcountry = null;

        /// <summary>
        /// Filled by LoadNotes, and stays unchanged when NotesCode is not positive.
        /// </summary>
        public Note NotesFK = null;

        public override void LoadChildren(bool ondemand = true)
        {
            // Runs only for a positive Code with ondemand set. Because ondemand is passed as
            // LoadItems' force flag, items are always reloaded here.
            if (this.Code > 0 && ondemand)
            {
                this.LoadItems(ondemand);
                this.LoadPayments();
                // Signing holds only visible records of the SignBox kind. The myDATA records are
                // kept apart in SigningMyData.
                this.Signing = tornevo.Core.Configuration.conn
                    .ORMListObject<InvoiceSigning>($"insi_visible = 1 and insi_kind = {(int)InvRequestKind.SignBox} and invi_code = {this.Code}")
                    .ToList();
                // The main VAT analysis combines the net-amount and VAT-only kinds. Extra amounts
                // are kept apart in FPAAnalysisExtra.
                IEnumerable<string> values = new int[] { (int)VatAmountKind.ItemNetAmount,
                                                                             (int)VatAmountKind.ItemOnlyVatAmount }
                                                                                .Select(x => x.ToString());
                this.FPAAnalysis = tornevo.Core.Configuration.conn
                    .ORMListObject<T_TaxCredit>($"ttac_vatamountkind in ({string.Join(",", values)}) and invi_code = {this.Code}")
                .ToList();
                this.FPAAnalysisExtra = tornevo.Core.Configuration.conn
                    .ORMListObject<T_TaxCredit>($"ttac_vatamountkind = {(int)VatAmountKind.ExtraAmountCategory} and invi_code = {this.Code}")
                .ToList();
            }
        }

        public void LoadAllInvoiceSigningMyData()
        {
            // Each missing entry pairs a request kind with the mark text used to look up a record
            // that is not loaded yet.
            List<(InvRequestKind kind, string mark)> missing = new List<(InvRequestKind, string)>();
            List<int> insi_codes = new List<int>();
            // A mark or cancellation mark that exists on the invoice but has no loaded record adds
            // one pair. For example, MarkmyDataLong set with SigningMyDataMark null adds
            // (myDATA_SendInvoices, mark).
            if ((this.MarkmyDataLong != null) && this.SigningMyDataMark == null)
            {
                missing.Add((InvRequestKind.myDATA_SendInvoices, this.MarkmyDataLong.Value.ToString()));
            }
            if ((this.CancellationMarkLong != null) && this.SigningMyDataCancel == null)
            {
                missing.Add((InvRequestKind.myDATA_CancelInvoice, this.CancellationMarkLong.Value.ToString()));
            }
            // The latest record is looked up by its code only when no mark-based lookup is
            // pending.
            if (!missing.Any() && this.SigningMyDataCodeLatest != null && this.SigningMyDataLatest == null)
            {
                insi_codes.Add(this.SigningMyDataCodeLatest.Value);
            }
            // Returns without querying when everything needed is already loaded.
            if (!missing.Any() && !insi_codes.Any())
            {
                return;
            }
            this.LoadInvoiceSigningMyData(insi_codes.ToArray(), missing.ToArray());
        }

        private void LoadInvoiceSigningPaymentMethod(bool force_reload)
        {
            // The query runs when no list exists yet or a reload is forced. Even when forced,
            // existing entries are neither removed nor refreshed.
            if (this.signPaymentMyData == null || force_reload)
            {
                // The request kind is expanded to every kind that shares the common kind of
                // myDATAProvider_SendPayments.
                IEnumerable<InvoiceSigning> list = InvoiceSigning.GetForInvoice(Code, kind: API.Invoices.GetAllOfCommon(InvRequestKind.myDATAProvider_SendPayments));
                if (this.signPaymentMyData == null)
                    this.signPaymentMyData = new List<InvoiceSigning>();

                // Get the existing codes in this.signPaymentMyData
                List<int> existingCodes = this.SigningPayments.Select(x => x.Code).ToList();

                // Get the codes in the list
                List<int> newCodes = list.Select(x => x.Code).ToList();

                // Identify missing codes by comparing
                List<int> missingCodes = newCodes.Except(existingCodes).ToList();

                // Add new elements that have missing codes
                List<InvoiceSigning> newElements = list
                    .Where(x => missingCodes.Contains(x.Code))
                    .ToList();

                this.signPaymentMyData.AddRange(newElements);
            }
        }

        protected void LoadInvoiceSigningMyData(int[] insi_codes = null, params (InvRequestKind kind, string mark)[] missing)
        {
            // Each missing kind is widened to all kinds sharing its common kind, and the kind and
            // mark arrays are de-duplicated. When missing is null, both arrays are passed as null.
            IEnumerable<InvoiceSigning> list = InvoiceSigning.GetForInvoice(Code, missing?.SelectMany(x => tornevo.Core.API.Invoices.GetAllOfCommon(x.kind)).Distinct().ToArray(), missing?.Select(x => x.mark).Distinct().ToArray(), insi_codes);

            this.MergeToSigningMyData(list);

            // Reading SigningPayments may itself load the payment signing records before this
            // check.
            if (this.SigningPayments?.Count > 0)
            {
                // Only records whose common request kind matches myDATA_SendInvoices are linked to
                // the payment signing records. When SigningMyData is null, the sequence is empty.
                IEnumerable<InvoiceSigning> inv_InvoicesSigned = this.SigningMyData?
                                                                     .Where(x => x.CommonRequestKind ==
                                                                                 API.Invoices
                                                                                    .GetCommon(InvRequestKind.myDATA_SendInvoices))
                                                                 ?? Enumerable.Empty<InvoiceSigning>();
                foreach (InvoiceSigning inv_InvoicesSigned_i in inv_InvoicesSigned)
                {
                    inv_InvoicesSigned_i.UpdateRelativePaymentSigning(this.SigningPayments);
                }
            }
        }

        private void MergeToSigningMyData(IEnumerable<InvoiceSigning> list)
        {
            // A null or empty list leaves SigningMyData untouched, so it can stay null.
            if (list != null && list.Any())
            {
                if (this.SigningMyData == null)
                    this.SigningMyData = new List<InvoiceSigning>();
                // Union keeps existing entries first and drops incoming ones that
                // ORMObjectComparer judges equal to an entry already in the list.
                this.SigningMyData = this.SigningMyData.Union(list, new ORMObjectComparer<InvoiceSigning>()).ToList();
            }
        }

        /// <summary>
        /// Loads invoice items and transforms them into Data Access Layer (DAL) objects.
        /// </summary>
        /// <param name="force">if is force, force reload items</param>
        public void LoadItems(bool force = true, List<tornevo.Core.Dict> itemsDict = null)
        {
            // Reloads when Items is null or when force is set. Since force defaults to true, a
            // call without arguments always reloads.
            if (this.Items == null | force)
            {
                // Attempt to retrieve items from cache first
                if (itemsDict != null)
                {
                    // Supplied rows take priority over the database, and both paths order the
                    // lines by Code so their order is stable.
                    this.Items = itemsDict.Select(x => new InvoiceItem(x)).OrderBy(x => x.Code).ToList();

                    // Log cache hit
                    taskmeas?.LogIncrementCachedUsed(nameof(InvoiceItem) + "s", this.Code);
                }
                else
                {
                    // Start custom timer for cache miss duration
                    taskmeas?.StartCustomTimer(nameof(InvoiceItem) + "s" + "-CachedMissedExecution");

                    // Fetch from database
                    this.Items = this.Conn.ORMListObject<InvoiceItem>("invt_visible = 1 and invi_code = " + this.Code).OrderBy(x => x.Code).ToList();

                    // Log cache miss
                    taskmeas?.LogIncrementCachedMissed(nameof(InvoiceItem) + "s", this.Code);
                }
            }
        }

        /// <summary>
        /// Loads invoice payments into the Payments property.
        /// </summary>
        /// <param name="paymentsDict">Already fetched payment rows; when null, the payments are read from the database.</param>
        public void LoadPayments(List<Dict> paymentsDict = null)
        {
            // Always replaces Payments: from the supplied rows when given, otherwise from the
            // visible database rows for this invoice.
            if (paymentsDict != null)
            {
                this.Payments = paymentsDict.SelectToList(x => new InvoicePayment(x));
                // Log cache hit
                taskmeas?.LogIncrementCachedUsed(nameof(InvoicePayment) + "s", this.Code);
            }
            else
            {
                // Start custom timer for cache miss duration
                taskmeas?.StartCustomTimer(nameof(InvoicePayment) + "s" + "-CachedMissedExecution");
                this.Payments = tornevo.Core.Configuration.conn
                    .ORMListObject<InvoicePayment>("ipay_visible = 1 and invi_code = " + this.Code)
                    .ToList();
                // Log cache miss
                taskmeas?.LogIncrementCachedMissed(nameof(InvoicePayment) + "s", this.Code);
            }
            // Every loaded payment is flagged Voided when the invoice is a cancellation, and is
            // left unflagged otherwise.
            this.Payments?.ForEach(x => x.Voided = this.IsCancel);
        }

        public void LoadInventoryItems(bool forcereload)
        {
            // Reads every inventory row with this invoice code, only when forced or when nothing
            // is loaded yet.
            if (forcereload || this.InventoryItems == null)
                this.InventoryItems = tornevo.Core.Configuration.conn.ORMListObject<ItemsInventory>("invi_code = " + this.Code).ToList();
        }

        /// <summary>
        /// Loads attachments related to the invoice from a database.
        /// </summary>
        public void LoadAttachments()
        {
            // Always reloads: visible files whose entity is 'invoices' and whose entity code
            // equals this invoice's Code.
            this.Attachments = tornevo.Core.Configuration.conn.ORMListObject<FilesInfo>("file_visible = 1 and file_entity = 'invoices' and file_code_entity = " + this.Code).ToList();
        }

        public void LoadNotes()
        {
            if (this.NotesCode > 0)
                this.NotesFK = this.Conn.ORMObject<Note>("invn_visible = 1 and invn_code = " + this.NotesCode);
        }

        public T LoadCustomerInner<T>(bool forceReload = false, int? customerCode = null) where T : Individual, new()
        {
            // Unless forced, tries the in-memory customer list first, matching customerCode or
            // CustomerCode when it is null. The "as T" cast yields null for an entry of another
            // type, which sends the lookup to the database.
            T cfk = !forceReload ? PersistentData.ObjectLists.Customers.FirstOrDefault(x => x.Code == (customerCode == null ? CustomerCode : customerCode)) as T : null;
            // The fallback query returns only a visible customer with the chosen code.
            return cfk ?? Conn.ORMObject<T>("cust_visible = 1 and cust_code = " + (customerCode == null ? CustomerCode : customerCode));
        }

        /// <summary>
        /// Loads the customer details into the CustomerFK property if the CustomerCode is valid.
        /// </summary>
        /// <param name="forceReload">If set to true, forces reloading the customer details from the database; otherwise, it first checks the availability of data in the ObjectLists.</param>
        public virtual void LoadCustomer(bool forceReload = false)
        {
            // Check if the customer code is valid (greater than 0) before proceeding with the operation.
            if (CustomerCode > 0)
            {
                // Invokes LoadCustomerInner, passing the value of forceReload.
                // Assigns the result to CustomerFK.
                CustomerFK = LoadCustomerInner<Individual>(forceReload);
                // Cleared whenever a customer is loaded, so a country value from the previous
                // customer is not kept.
                customercountry = null;
            }
        }

        public virtual void LoadOtherEntity(bool forceReload = false)
        {
            // Check if the other entity code is valid (greater than 0) before proceeding with the operation.
            if (OtherEntityCode > 0)
            {
                // Invokes LoadCustomerInner, passing the value of forceReload and the other entity code.
                // Assigns the result to OtherEntityFK.
                OtherEntityFK = LoadCustomerInner<Individual>(forceReload, OtherEntityCode);
            }
        }

        public void LoadCurrency()
        {
            // Always assigns the euro currency object from the persistent lists, whatever currency
            // was set before.
            this.Currency = PersistentData.ObjectLists.Currency_Euro;
        }

        public override void LoadForeignKeyObjects(bool ondemand = true)
        {
            // Does nothing unless ondemand is set. The customer and other entity may come from the
            // in-memory list rather than the database.
            if (ondemand)
            {
                this.LoadCustomer();
                this.LoadOtherEntity();
                // The sales person is queried only for a positive code, and only if visible.
                if (this.SalesPersonCode > 0)
                    this.SalesPersonFK = this.Conn.ORMObject<Associate>("sale_visible = 1 and sale_code = " + this.SalesPersonCode);
                this.LoadNotes();
                if (this.Currency == null)
                    this.LoadCurrency();
                // GetRelatives is called only while checkedforrelatives is false.
                if (!this.checkedforrelatives)
                    this.GetRelatives(true, true, true);
            }
        }

        public void PrepareForMydata()
        {
            // The owner is reloaded for opt_cust_code unless Owner is already a ProviderService
            // Owner, or it is non-null and already has that code.
            if (!(this.Owner is tornevo.Core.ProviderService.Owner) && (this.Owner == null || this.Owner.Code != Configuration.opt_cust_code))
                this.LoadOwner(Configuration.opt_cust_code);

            // Make sure that we have the owner's vat number
            if (this.CustomerFK == null)
                this.LoadCustomer();

            if (this.Currency == null)
                this.LoadCurrency();

            // Items are loaded without forcing, and payments only when none are present, so data
            // already in memory is kept.
            if (this.Items == null)
                this.LoadItems(false);
            if (this.Payments == null)
                this.LoadPayments();
        }

        private VoucherDetail vd = null;
        private Invoice initialOfThis = null;
        private VoucherType vt = null;
        private VoucherGrids? mainGrid = null;
        private bool? machinesign = null;
        private string series = null;
        private string voucherTypeName = null;
        private string voucherTypeNameWithoutSuffix = null;
        private Invoice cancelRelative = null;
        private Invoice creditRelative = null;
        private Invoice[] allrelatives = null;
        private List<Tuple<TransformInvoiceEnum, Invoice>> allrelatives_2 = null;
        private Invoice[] initialOfThis_2 = null;
        private Invoice[] allrelativesandinitial = null;
        private bool? iscancel = null;
        private bool? iscredit = null;
        /// <summary>
        /// Guards the GetRelatives call in LoadForeignKeyObjects, and can be read by derived types.
        /// </summary>
        protected bool checkedforrelatives = false;

        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        protected List<TransformInvoiceRelation> transformrelations = new List<TransformInvoiceRelation>();

        private (string wax_symbol, string informative) mydatastatus = default;
    }

    #endregion INVOICE
}
