using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Model;
using tornevo.Core.Model.POS;
using tornevo.Core.API;
using tornevo.Core.Utils;
using tornevo.Core.ORM.Enums;
using static tornevo.Core.API.Utils.SimplifiedHTML.SimplifiedHTML;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Extensions;


namespace tornevo.Core.ORM.Model
{
    using Dict = tornevo.Core.Dict;
    using CaptionValuePair_string = CaptionValuePair<string>;
    using SignatureStatus = tornevo.Core.API.Utils.SignatureStatus;

    /// <summary>
    /// Η κεραλαιώδης κλάση που περιγράφει το βασικό έγγραφο υποστηριζόμενο από το σύστημα MyData
    /// </summary>
    public partial class Invoice : ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
    { 
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    internal class ExternalSystemIdAttribute : ModelAttributes
    { public ExternalSystemIdAttribute(MyDATAProviders myDATAProviders)
    { }
    }

    




    /// <summary>
    /// Κλάση για πληρωμή με κάρτα
    /// </summary>
    [ClassAttributes(TableName="InvoicePayments")]
    public class InvoiceCardPayment : ORMObjectSave, ICaption, ICaption<int>
    {
        /// <summary>
        /// Τύπος πληρωμής
        /// </summary>
        [ModelAttributes( Field="ipay_type", ApiProvider=APIProviderEnum.aade)]
        public virtual tornevo.Core.ORM.Model.PaymentTypesEnum PaymentMethod { get; set; } = tornevo.Core.ORM.Model.PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD;

        /// <summary>
        /// Δημιουργία νέου αντικειμένου για το ORM
        /// </summary>
        public InvoiceCardPayment() : base()
        { Code = -1;
        }

        /// <summary>
        /// Create a new payment object with dictionary
        /// </summary>
        /// <param name="row"></param>
        public InvoiceCardPayment( Dict row) : base(row)
        {
        }

        /// <summary>
        /// Create a new payment object with datasource
        /// </summary>
        /// <param name="row"></param>
        public InvoiceCardPayment(System.Data.DataRow row) : base(row)
        {
        }

        /// <summary>
        /// POS connector prification for card-chip POS payments
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="terminalId"></param>
        /// <param name="posDateTime"></param>
        /// <param name="status"></param>
        /// <param name="tipAmount"></param>
        /// <param name="posNumInstallments"></param>
        /// <param name="transactionId"></param>
        public InvoiceCardPayment(decimal amount, string terminalId, DateTime? posDateTime, SignatureStatus status = SignatureStatus.None, decimal tipAmount = 0, int posNumInstallments = 0, string transactionId = null)
        {
            Amount = amount;
            UTCPaymentPOSDateTime = posDateTime;
            PaymentPOSStatus = status;
            TipAmount = tipAmount;
            PaymentPOSNumInstallments = posNumInstallments;
            TerminalId = terminalId;
            TransactionId = transactionId;
            // Runs after PaymentPOSNumInstallments is assigned so the derived token type reflects
            // the instalment count. Moving it above that assignment would always see zero
            // instalments and yield Sale.
            SetTransactionType(null);
        }

        /// <summary>
        /// Ρύθμιση του τύπου της εναλλακτικής ένδειξης των αποδεικτικών
        /// </summary>
        public EftTransType_IssueToken? TransactionTypeForToken { get; set; }

        public PaymentTransactionTypeEnum TransactionTypeForPOS { get; set; }

        /// <summary>
        /// Precedence matters here. A delayed provider sign always gives RegReceipt. After that,
        /// any instalment count above zero gives PreInstallment, even when isCredit or isCancel is
        /// set. Credit is checked before cancel, and Sale is the fallback. The property is never
        /// left null by this method.
        /// </summary>
        public EftTransType_IssueToken SetTransactionType(TransmissionTypes? requestType = null, bool isCredit = false, bool isCancel = false) 
        { if (requestType == TransmissionTypes.CreateDelayedProviderSign)
                TransactionTypeForToken = EftTransType_IssueToken.RegReceipt;
            else if (PaymentPOSNumInstallments > 0)
                TransactionTypeForToken = EftTransType_IssueToken.PreInstallment;
            else if (isCredit)
                TransactionTypeForToken = EftTransType_IssueToken.Refund;
            else if (isCancel)
                TransactionTypeForToken = EftTransType_IssueToken.Void;
            else
                TransactionTypeForToken = EftTransType_IssueToken.Sale;
            // Value is safe because every branch above assigns a non-null token type.
            return TransactionTypeForToken.Value; 
        }

        /// <summary>
        /// isCredit forces Refund whatever the token type is. MailOrder is only reached when
        /// TransactionTypeForToken was set elsewhere, because SetTransactionType never produces it.
        /// Any other token type maps to Sale.
        /// </summary>
        internal PaymentTransactionTypeEnum SetEFTPOSTransactionType(bool isCredit=false)
        { var Value = (TransactionTypeForToken != null) ? TransactionTypeForToken.Value : SetTransactionType();
            if (isCredit)
                TransactionTypeForPOS = PaymentTransactionTypeEnum.Refund;
            else if (Value == EftTransType_IssueToken.MailOrder)
                TransactionTypeForPOS = PaymentTransactionTypeEnum.MailOrderTelephoneOrder;
            else
                TransactionTypeForPOS = PaymentTransactionTypeEnum.Sale;
            return TransactionTypeForPOS;
        }
       





        /// <summary>
        /// Εκλατώ των πληρωμών
        /// </summary>
        /// <param name="payments"></param>
        /// <returns></returns>
        public static InvoiceCardPayment[] GetCardPayments(IEnumerable<InvoicePayment> payments)
        { var collect = payments.Where(x => x.IsCardPOSMethod).Cast<InvoiceCardPayment>();
            // Cast throws InvalidCastException if a payment reports IsCardPOSMethod but is not an
            // InvoiceCardPayment. The query is lazy, so it is enumerated once here and again by
            // ToArray.
            foreach (var card in collect)
            { card.SetPOSDuplicateValues();
            }
            var result = collect.ToArray();
            return result;
        }

        /// <summary>
        /// Κλωνοποίηση ορισμένων τιμών για POS και ανάποδα
        /// </summary>
        internal void SetPOSDuplicateValues()
        { var invoice_payment = this as InvoicePayment;
            // Only InvoicePayment instances carry AnyIstalments and AnyBankId. For them, the POS
            // instalment count and bank id are overwritten on every call; for other types both
            // stay unchanged.
            if (invoice_payment != null) 
            { PaymentPOSNumInstallments = invoice_payment.AnyIstalments;
                PaymentPOSNumBankId = invoice_payment.AnyBankId;
            }
        }

        /// <summary>
        /// Εκλατώ των πληροφοριών πληρωμής
        /// </summary>
        public override string ShortDescription
        { get => GetShortDescription();
        }

        /// <summary>
        /// Ποσό πληρωμής με κάρτα
        /// </summary>
        [ModelAttributesAPIYes( Field="ipay_amount")]
        [CommonAttribute("Amount", "Ποσό")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Ημερομηνία πληρωμής με κάρτα
        /// </summary>
        [DateTimeUtcModelAttribute( "ipay_pos_datetime", APIProviderEnum.diavgeia)]
        public DateTime? UTCPaymentPOSDateTime { get; set; }

        /// <summary>
        /// Κατάσταση πληρωμής με κάρτα
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_status")]
        public SignatureStatus PaymentPOSStatus { get; set; }

        /// <summary>
        /// Αριθμός συναλλαγής στο POS
        /// </summary>
        [ModelAttributesAPI( Field="ipay_pos_refnum")]
        [CommonAttribute("Transaction Id", "Αριθμός Συναλλαγής")]
        public string TransactionId { get; set; }

        /// <summary>
        /// Πάροχος πληρμωής
        /// </summary>
        [ModelAttributesAPI()]
        [Common("Payment NSP", "Πάροχος Πληρωμής")]
        public PaymentsNSPsEnum? PaymentNSP { get; set; }

        /// <summary>
        /// Έγκριση της συναλλαγής από τον προμηθευτή
        /// </summary>
        [ModelAttributesAPI( Field="ipay_pos_authcode")]
        [CommonAttribute("Provider's Signature", "Υπογραφή Πάροχου")]
        public string ProviderSignature { get; set; }

        /// <summary>
        /// Υπάρχει υπογραφή παρόχου στην πληρωμή
        /// </summary>
        public bool ProviderSignatureExists
        { get => ProviderSignature != null && ProviderSignature.Length > 0;
        }

        /// <summary>
        /// Κωδικός EAD POS συναλλαγής
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_batchnum")]
        public string PaymentPOSBatchNum { get; set; }

        /// <summary>
        /// Ποσό πουρμπουάρ
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_amount")]
        public decimal TipAmount { get; set; }

        /// <summary>
        /// Αριθμός δόσεων
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_numinstallments")]
        public int PaymentPOSNumInstallments { get; set; }

        /// <summary>
        /// Κωδικός τράπεζας του POS
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_bankid")]
        public string PaymentPOSNumBankId { get; set; }

        /// <summary>
        /// Κωδικός το τερματικού POS που χρησιμοποιήθηκε
        /// </summary>
        [ModelAttributesAPI( Field="ipay_pos_acquirername")]
        [CommonAttribute("Terminal Id", "Αριθμός Τερματικού")]
        public string TerminalId { get; set; }

        /// <summary>
        /// Κωδικός τύπου της κάρατς που χρησιμοποιήθηκε
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_cardtype")]
        public string PaymentPOSCardType { get; set; }

        /// <summary>
        /// Δηλώνει εάν είναι πληρωμένο το POS payment record
        /// </summary>
        public bool Paid
        { get => IsCardPOSMethod ? TransactionId?.Length > 0 : true;
        }

        /// <summary>
        /// Pending duplicate aster created
        /// </summary>
        public bool PendingPOS
        { get => IsCardPOSMethod && ProviderSignatureExists && !Paid;
        }

        /// <summary>
        /// Έχει ακυρωθεί η πληρωμή
        /// </summary>
        [ModelAttributesAPINo( Field="ipay_pos_voided")]
        public bool Voided { get; set; }

        /// <summary>
        /// Κωδωκός ΜΑΡΚ δοσοστικού του προμηθευτή
        /// </summary>
        [ModelAttributesAPI()]
        [CommonAttribute("Invoice Mark", "ΜΑΡΚ Παραστατικού")]
        public string InvoiceMARK { get; set; }

        /// <summary>
        /// Μετατρέπει το InvoiceMARK σε ακέραιο
        /// </summary>
        public long InvoiceMARKLong
        { get 
            { long result = 0;
                // A null, empty or non-numeric MARK leaves result at 0, so 0 means "no usable
                // MARK" rather than a real value.
                long.TryParse(InvoiceMARK, out result);
                return result;
            }
        }

        /// <summary>
        /// Σημειώσεις της πληρωμής
        /// </summary>
        [ModelAttributesAPI()]
        [CommonAttribute("Notes", "Σημειώσεις")]
        public string Notes { get; set; }

        /// <summary>
        /// Είναι τραπεζική κάρτα πληρωμών
        /// </summary>
        public virtual bool IsCardPOSMethod
        { get => true;
        }

        /// <summary>
        /// Είναι τύπος πληρωμής μέσω υπερρυθμισμένου τερματικού POS
        /// </summary>
        public virtual bool IsIRISPOSMethod
        { get => false;
        }

        /// <summary>
        /// Δημιουργεί το κείμενο τιμή/περιγραφή της πληρωμής
        /// </summary>
        public string Caption
        { get => this.GetCaption(CultureName);
        }

        /// <summary>
        /// The name of the payment method in the given language (a CultureNamesEnum), from the translations.
        /// </summary>
        public string GetCaption<T>(T context)
        { return PaymentMethod.ToString().S(context is CultureNamesEnum c && c != CultureNamesEnum._default ? c.ToString() : null);
        }

        /// <summary>
        /// Αντικείμενο πληροφοριών πληρωμας POS μηχανήματος για αντικατάσταση από το ISignature::SignatureInfo
        /// </summary>
        public PaymentSignatureInfo SignatureInfo { get; set; }

        /// <summary>
        /// Δημιουργεί το κείμενο της πληρωμής
        /// </summary>
        /// <returns></returns>
        public string GetShortDescription(CultureNamesEnum? language = null, bool style = false)
        { var descr = this.GetCaption(language ?? CultureName);
            // Amount is formatted with the default money format, so the text follows the shared
            // formatting helpers rather than the current culture.
            var amount = Amount.ToDefaultMoney();
            string status = "";
            if (IsCardPOSMethod) status = "[ ΑΝΑΜΟΝΗ ΠΛΗΡΩΜΗΣ ]".Bold();
            return new string[] { status, descr, amount }.ToText(" ", true);
        }




        /// <summary>
        /// Παρέχει μια λίστα με αντικείμενα CaptionValuePair με τιμές
        /// του παρακαταθηκακού POS payment receipt όταν χρησιμοποιείται
        /// payment sains
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="removeEmpty"></param>
        /// <param name="ellipsisTrim"></param>
        /// <returns></returns>
        public static ListCaptionValuePair<string> GetPOSValues(InvoicePayment payment, bool removeEmpty = true, bool ellipsisTrim = false)
        {
            // When there is no provider signature, the first entry is captioned ECRToken instead
            // of ProvidersSignature. Either way it holds the ProviderSignature value.
            var no_signature = !payment.ProviderSignatureExists;
            var sign = ellipsisTrim ? payment.ProviderSignature.EllipsisTrim(14, 14) : payment.ProviderSignature;

            // Captions are built from the "InvoiceReport_{0}" pattern with each key below. The
            // keys must stay in step with compactKeys.
            var result = new ListCaptionValuePair<string>("InvoiceReport_{0}")
                { new CaptionValuePair_string(no_signature ? "ECRToken" : "ProvidersSignature", sign)
                , new CaptionValuePair_string("TerminalId", payment.TerminalId)
                , new CaptionValuePair_string(payment.Voided ? "VoidedTransactionId" : "TransactionId", payment.TransactionId) 
                , new CaptionValuePair_string("PaymentMark", payment.PaymentMethodMark) 
                , new CaptionValuePair_string("PaymentDate", payment.UTCPaymentPOSDateTime?.ToLocalTime().ToDefaultString()) 
                , new CaptionValuePair_string("TipAmount", payment.TipAmount.ToDefaultMoney()) 
                };
            
            // Entries are hidden, not removed, so the list keeps all six entries. A zero TipAmount
            // still shows here because the formatted string is not empty.
            if (removeEmpty)
                result.ToList().ForEach(x => x.Visible = !ReflectionUtils.IsNullOrDefault(x.Value));

            return result;
        }

        /// <summary>
        /// Δημιουργεί ένα κείμενο με τις πληροφορίες πληρωμής ενός payment record από το POS
        /// </summary>
        /// <param name="payment"></param>
        /// <param name="format"></param>
        /// <param name="compact"></param>
        /// <param name="removeempty"></param>
        /// <param name="defaultText"></param>
        /// <param name="ellipsisTrim"></param>
        /// <param name="maxWidth"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string[] GetPOSInfo(InvoicePayment payment, string format = "<b>{0}: </b> {1}", bool compact = false
            , bool removeempty = true, string defaultText = "-", bool ellipsisTrim = false, int maxWidth = 0, CultureNamesEnum? language = default(CultureNamesEnum))
        { var cvp_list = GetPOSValues(payment, removeempty, ellipsisTrim).Where(x => x.Visible);
            // In compact mode the fixed compactKeys grouping decides line layout. Otherwise each
            // visible entry becomes its own single-term line.
            var kv_list = compact ? compactKeys : cvp_list.Select(x => new List<string> { ((CodeCaptionPair)x).Caption }).ToList();

            string line_text = null;
            // Terms on one line are joined with a space. In compact mode, for example, PaymentMark
            // and PaymentDate print together on one line. A key with no visible entry yields null
            // and does not add text.
            var RC = kv_list.Select(line => line.Select(term =>
            {
                // Matching is by caption text, so a key only prints when an entry with exactly
                // that caption is visible.
                var item = cvp_list.FirstOrDefault(x => ((CodeCaptionPair)x).Caption == term);
                if (item != null)
                {
                    // This changes Value on the entry object itself, keeping 14 characters at each
                    // end. For example, a 40-character token becomes its first 14 and last 14
                    // characters around an ellipsis.
                    if (ellipsisTrim)
                        item.Value = item.Value.EllipsisTrim(14, 14);
                    line_text = item.GetText(format);
                    // Wrapping is applied to the whole formatted "caption: value" text, so the
                    // bold markup counts toward its length.
                    if (maxWidth > 0)
                        line_text = line_text.BreakLongLines(maxWidth);
                    return line_text;
                }
                return null;
            }).ToText(" ", false)).ToArray();
            return RC;
        }

        /// <summary>
        /// Retrieve bank Id from acquirer name
        /// </summary>
        /// <param name="acquirername"></param>
        /// <returns></returns>
        public int? GetBankFromAcquirerName(string acquirername)
        { int? result = null;
		    // Matching is exact and case-sensitive; a name must equal one of these strings to get
		    // a code, e.g. "ALPHABANK" gives 1 and "PIRAEUS" gives 14. Any other name, including
		    // null, returns null.
		    switch (acquirername)
			{
		    case "ALPHABANK"		: result = 1; break;
			case "EUROBANK"	: result = 3; break;
			case "ΕΘΝΙΚΗ ΤΡΑΠΕΖΑ"		: result = 10; break;
			case "PIRAEUS"	: result = 14; break;
			case "ATTICA BANK"		: result = 16; break;
			};
            return result;
        }

        internal void SetSignatures(string providerSignature = null, string transactionId = null, string invoiceMark = null
            , DateTime? timestamp = null, SignatureStatus? signatureStatus = null)
        { // Προαιρετικοί παράμετροι
            // Each value is applied only when supplied. A null argument keeps the current value,
            // so this cannot be used to clear a field.
            if (signatureStatus != null) PaymentPOSStatus = signatureStatus.Value;
            if (providerSignature != null) ProviderSignature = providerSignature;
            if (transactionId != null) TransactionId = transactionId;
            if (invoiceMark != null) InvoiceMARK = invoiceMark;
            if (timestamp != null)
            { UTCPaymentPOSDateTime = timestamp.Value;
            }
        }

        internal void SetSignatures(PaymentSignatureInfo signature, SignatureStatus? signatureStatus = null)
        { if (signature != null)
            { SignatureInfo = signature;
                // A missing or default creation timestamp falls back to the configured current
                // time converted to UTC. An explicit status argument takes priority over the
                // status carried in the signature.
                SetSignatures(signature.Signature, signature.TransactionId, signature.InvoiceMark
                , (signature?.CreationTimestamp.DateTime ?? null).GetValueOrDefault().IsNullOrDefault() ? Core.Configuration.Now.ToUniversalTime() : (signature?.CreationTimestamp.DateTime ?? null).GetValueOrDefault().ToUniversalTime()
                , signatureStatus ?? signature.PaymentStatus);
            }
        }

        /// <summary>
        /// Οι κωδικοί των γραμμών για το compact τρόπο εμφάνισης των πληροφοριών για το POS
        /// </summary>
        public static List<List<string>> compactKeys = new List<List<string>>()
        { new List<string> { "TerminalId" }
        , new List<string> { "ProvidersSignature" }
        , new List<string> { "ECRToken" }
        , new List<string> { "TransactionId" }
        , new List<string> { "VoidedTransactionId" }
        , new List<string> { "PaymentMark", "PaymentDate" }
        , new List<string> { "TipAmount" }
        };
    }

    /// <summary>
    /// Τροφοδότης δεδομένων για αναφορές
    /// </summary>
    [DevExpress.DataAccess.ObjectBinding.HighlightedClassAttribute]
    public class InvoiceDatasource : List<InvoiceForReport>, IObjectDataSourceForReport
    {
        /// <summary>
        /// Δημιουργία ενός τροφοδότη δεδομένων για αναφορές
        /// </summary>
        [DevExpress.DataAccess.ObjectBinding.HighlightedMemberAttribute]
        public InvoiceDatasource() : base() { }

        /// <summary>
        /// Δημιουργία ενός τροφοδότη δεδομένων για αναφορές
        /// </summary>
        /// <param name="invoice_for_report"></param>
        public InvoiceDatasource(InvoiceForReport invoice_for_report) : this()
        { Add(invoice_for_report);
        }
        /// <summary>
        /// Δημιουργία ενός τροφοδότη δεδομένων για αναφορές
        /// </summary>
        /// <param name="invoice"></param>
        public InvoiceDatasource(Invoice invoice) : this(new InvoiceForReport(invoice)) { }

        /// <summary>
        /// Ορισμός μιας γλώσσας για όλα τα αντικείμενα και φίλους
        /// </summary>
        /// <param name="lang"></param>
        public void SetLanguage(CultureNamesEnum lang)
        { ForEach(p => 
            { p.Language = lang;
              // Items and PaymentsAnalysis may be null, so each is checked before its entries get
              // the same language as the parent report row.
              if (p.Items != null)
                p.Items.ForEach(x => x.Language = lang);
                if (p.PaymentsAnalysis != null)
                    p.PaymentsAnalysis.ForEach(x => x.Language = lang);
            });
        }
    }
}
