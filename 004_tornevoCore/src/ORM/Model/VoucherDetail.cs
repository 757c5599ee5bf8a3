using System.Linq;

using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    ///     Συμπεριφορές ενός παραστατικού
    /// </summary>
    public class VoucherDetail
    {
        /// <summary>
        ///     Δημιουργεί μία νέα περιγραφή παραστατικού με βάση τις τιμές της βάσης.
        /// </summary>
        /// <param name="vt">Ο τύπος του παραστατικού</param>
        public VoucherDetail(VoucherType vt)
        {
            // The row data is shared with the voucher type rather than copied, so a change made
            // through either object is seen by the other.
            DBData = vt.DBData;
        }

        /// <summary>
        ///     Τα εσωτερικά δεδομένα της περιγραφής
        /// </summary>
        public Dict DBData { get; set; }

        /// <summary>
        ///     Ο κωδικός του παραστατικού.
        /// </summary>
        public int Code => (int) DBData["vtyp_code"];

        /// <summary>
        ///     Αν είναι ακυρωτικό ενός παραστατικού, ποιο παραστατικό ακυρώνει.
        /// </summary>
        public VoucherDetail IsCancelVoucherOf { get; set; }

        /// <summary>
        ///     Αν είναι πιστωτικό ενός παραστατικού, ποιο παραστατικό πιστώνει.
        /// </summary>
        public VoucherDetail IsCreditVoucherOf { get; set; }

        /// <summary>
        ///     Αν έχει πιστωτικό, ποιο είναι.
        /// </summary>
        public VoucherDetail HasCreditVoucher { get; set; }

        /// <summary>
        ///     Αν έχει ακυρωτικό, ποιο είναι.
        /// </summary>
        public VoucherDetail HasCancelVoucher { get; set; }

        /// <summary>
        ///     Η αρχικός πίνακας στο οποίο θα εκτελεστούν οι ενέργειες.
        /// </summary>
        public VoucherGrids MainGrid
        {
            get
            {
                // Only a voucher made up solely of payments starts on the payment methods grid;
                // every other setting, including mixed ones, starts on the items grid.
                if (IncludesPayments == IncludesPaymentEnum.OnlyPayments)
                    return VoucherGrids.PaymentMethods;
                return VoucherGrids.Items;
            }
        }

        /// <summary>
        ///     Πληροφορίες αν περιέχει πληρωμές.
        /// </summary>
        public IncludesPaymentEnum IncludesPayments =>
            (IncludesPaymentEnum) int.Parse(DBData["vtyp_incl_payments"].ToString());

        /// <summary>
        ///     Αν κάνει η πράξη κίνηση στον πελάτη.
        /// </summary>
        public bool MakesCustomerTransaction => ShowCustomer && TransactionToCustomer != TransactionTypeEnum.None;

        /// <summary>
        ///     Αν μπορεί να χρησιμοποιηθεί μηχάνημα πάνω στο παραστατικό.
        /// </summary>
        public bool HasMachine => DBData["vtyp_has_machine"].ToString() == "1";

        /// <summary>
        ///     Αν θα εμφανίσει φόρμα επιλογής πελάτη.
        /// </summary>
        public bool ShowCustomer => DBData["vtyp_incl_customer"].ToString() == "1";

        /// <summary>
        ///     Αν θα εμφανίσει φόρμα επιλογής "παραλαβής στο".
        /// </summary>
        public bool ShowShipTo => DBData["vtyp_incl_shipto"].ToString() == "1";

        /// <summary>
        ///     Αν θα εμφανίσει ανάλυση ΦΠΑ.
        /// </summary>
        public bool MakeShowFPAAnalysis => DBData["vtyp_incl_fpa"].ToString() == "1";

        /// <summary>
        ///     Αν χρησιμοποιεί έμμεσους φόρους.
        /// </summary>
        public bool IncludesDTax => (int) DBData["vtyp_incl_dtax"] == 1;

        /// <summary>
        ///     Το όριο χρέωσης ενός πελάτη.
        /// </summary>
        public decimal DebitCustomerLimit => (decimal) System.Convert.ChangeType(DBData["vtyp_debitlimit"], typeof(decimal));

        /// <summary>
        ///     Αν η πίστωση γίνεται χειροκίνητα.
        /// </summary>
        public bool ManualHasCredit => (int) DBData["vtyp_manual_credit"] == 1;

        /// <summary>
        ///     Αν η ακύρωση γίνεται χειροκίνητα.
        /// </summary>
        public bool ManualHasCancel => (int) DBData["vtyp_manual_cancel"] == 1;

        /// <summary>
        ///     Αν είναι πωλήσεις ή αγορά, αν είναι false, είναι αγορές.
        /// </summary>
        public bool IsSales => (bool) DBData["vtyp_issales"];

        /// <summary>
        ///     Αν είναι ενεργό το παραστατικό για χρήσης.
        /// </summary>
        public bool Enabled => (bool) DBData["vtyp_enabled"];

        /// <summary>
        ///     Ενημέρωση τύπου παραστατικού <see cref="InvoiceType" />
        /// </summary>
        public InvoiceType? MyDataInvoiceType
        {
            // A null or DBNull value yields null, since neither is a string. A string that is not
            // an InvoiceType name or number makes Enum.Parse throw, and an empty string throws as
            // well.
            get => (DBData["vtyp_mydata_invoicetype"] as string) != null
                ? System.Enum.Parse(typeof(InvoiceType), DBData["vtyp_mydata_invoicetype"].ToString()) as
                    InvoiceType?
                : null;
        }

        /// <summary>
        ///     Ενημέρωση τύπου παραστατικού <see cref="InvoiceType" /> στην Ευρωπαϊκή Ένωση
        /// </summary>
        public InvoiceType? MyDataInvoiceTypeInEU
        {
            // Same rule as the domestic category: a missing value gives null and an unknown text
            // throws.
            get => (DBData["vtyp_mydata_invoicetype_ineu"] as string) != null
                ? System.Enum.Parse(typeof(InvoiceType), DBData["vtyp_mydata_invoicetype_ineu"].ToString()) as
                    InvoiceType?
                : null;
        }

        /// <summary>
        ///     Ενημέρωση τύπου παραστατικού <see cref="InvoiceType" /> εκτός Ευρωπαϊκής Ένωσης
        /// </summary>
        public InvoiceType? MyDataInvoiceTypeNonEU
        {
            // Same rule again for the category used outside the EU.
            get => (DBData["vtyp_mydata_invoicetype_noneu"] as string) != null
                ? System.Enum.Parse(typeof(InvoiceType), DBData["vtyp_mydata_invoicetype_noneu"].ToString()) as
                    InvoiceType?
                : null;
        }

        /// <summary>
        ///     Πώς επηρεάζει την συναλλαγή με τον πελάτη, δες <see cref="TransactionTypeEnum" />
        /// </summary>
        public TransactionTypeEnum TransactionToCustomer
        {
            get
            {
                // A DBNull transaction type is read as the value 4. Any other value has to be text
                // that int.Parse accepts, otherwise the getter throws.
                return (TransactionTypeEnum) int.Parse(DBData["vtyp_transactiontype"] is System.DBNull
                    ? "4"
                    : DBData["vtyp_transactiontype"].ToString());
            }
        }

        /// <summary>
        ///     Σε περίπτωση που η αξία τους είναι μηδενική,
        ///     τότε πώς επηρεάζει την συναλλαγή με τον πελάτη, δες <see cref="TransactionTypeEnum" />
        /// </summary>
        public TransactionTypeEnum TransactionTaxOnly
        {
            get
            {
                // The transaction used for zero-value documents follows the same rule, with DBNull
                // also mapping to 4.
                return (TransactionTypeEnum) int.Parse(DBData["vtyp_transactiontype_other"] is System.DBNull
                    ? "4"
                    : DBData["vtyp_transactiontype_other"].ToString());
            }
        }

        /// <summary>
        ///     Τι κάνει αν υπάρχει η δεύτερη περίπτωση.
        /// </summary>
        public TransactionTypeEnum TransactionAny =>
            TransactionToCustomer == TransactionTypeEnum.None && TransactionTaxOnly != TransactionTypeEnum.None
                ? TransactionTaxOnly
                : TransactionToCustomer;

        /// <summary>
        ///     Τι επιτέπεται όταν το παραστατικό είναι κενό.
        /// </summary>
        public AllowEmptyValuesEnum AllowEmptyValues => (AllowEmptyValuesEnum) (int) DBData["vtyp_emptyitems"];

        /// <summary>
        ///     Αν το παραστατικό περιλαμβάνει ώρα
        /// </summary>
        public bool IncludesTime
        {
            // The type check keeps a DBNull or non-int value from making the cast throw; such
            // values count as false.
            get { return DBData["vtyp_includestime"] is int && (int) DBData["vtyp_includestime"] == 1; }
        }

        /// <summary>
        ///     Αν το παραστατικό περιλαμβάνει ποσότητες
        /// </summary>
        public bool IncludesQuantities
        {
            // Same guard as above, so a missing value counts as no quantities.
            get { return DBData["vtyp_includesquantities"] is int && (int) DBData["vtyp_includesquantities"] == 1; }
        }

        /// <summary>
        ///     Ο προεπιλεγμένος σκοπός διακίνησης
        /// </summary>
        public string DefaultShippingPurpose
        {
            get { return DBData["vtyp_shippingpurpose"] as string; }
        }

        /// <summary>
        ///     Κωδικοί σειρών GGPS σε array με 0 για κενό στοιχείο.
        /// </summary>
        public int[] GgpsVoucherIds
        {
            get
            {
                // A missing value becomes an empty string, which splits into a single piece and so
                // yields three zeros.
                var ggpsString = DBData["vtyp_ggpsid"] as string ?? "";
                var ggpsIdStrings = ggpsString.Split('-');
                var ggpsids = new int[3];
                // Only a value of exactly three dash-separated parts is used. For example "12-x-7"
                // gives [12, 0, 7], while "12-7" or "1-2-3-4" gives [0, 0, 0].
                if (ggpsIdStrings.Length == 3)
                {
                    for (var i = 0; i < 3; i++)
                    {
                        int intValue;
                        if (!int.TryParse(ggpsIdStrings[i], out intValue))
                            ggpsids[i] = 0;
                        else
                            ggpsids[i] = intValue;
                    }
                }

                return ggpsids;
            }
        }

        /// <summary>
        ///     Αν περιέχεται στο βιβλίο απλογραφικής
        /// </summary>
        public bool IncludedInBook => (int) DBData["vtyp_inbook"] == 1;

        /// <summary>
        ///     Πραγματικό παραστατικό, αλλά σε περίπτωση ακυρωτικού
        ///     ή πιστωτικού, επιστρέφει το αρχικό παραστατικό.
        /// </summary>
        public VoucherDetail InitVoucher
        {
            get
            {
                // A cancel voucher of a credit voucher goes back two steps to the original
                // voucher, so a cancelled credit still points to the first document. The walk
                // stops after at most two steps.
                if (IsCancelVoucherOf != null)
                {
                    if (IsCancelVoucherOf.IsCreditVoucherOf != null)
                        return IsCancelVoucherOf.IsCreditVoucherOf;
                    return IsCancelVoucherOf;
                }

                if (IsCreditVoucherOf != null)
                    return IsCreditVoucherOf;

                return this;
            }
        }

        /// <summary>
        ///     Επιστρέφει το όνομα του τύπου παραστατικού σε γενική πτώση.
        /// </summary>
        /// <returns>Το μεταφρασμένο όνομα</returns>
        public object GetNameGen()
        {
            // The translation key is built as sales flag, underscore, code, then "Gen". For
            // example a sales type with code 5 looks up "1_5Gen", and any '#' in the result is
            // removed.
            return Translations.S((IsSales ? "1" : "0") + "_" + DBData["vtyp_code"] + "Gen")
                .Replace("#", "");
        }

        /// <summary>
        ///     Επιστρέφει μία σύντομη προεπισκόπηση του παραστατικού
        /// </summary>
        /// <param name="row">Δεδομένα του παραστατικού</param>
        /// <returns>Κείμενο</returns>
        public static string GetInvoicePreview(Dict row)
        {
            // A row with no integer voucher type gives an empty string. A type that is not found
            // gives null rather than an empty string.
            if (row["invi_type"] is int invi_type)
            {
                VoucherTypeSeries voucherTypeSeries = null;
                // When the series code is missing or matches no series, the preview is built with
                // a null series name.
                if (row["vtse_code"] is int vtse_code)
                    voucherTypeSeries = ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.Code == vtse_code);
                string vcseName = voucherTypeSeries?.Name;

                return ObjectLists.GetVoucherType(invi_type)?.GetInvoiceShortPreview(row["invi_date"] as System.DateTime?, vcseName, row["invi_intcode"] as string);
            }
            return "";
        }

        /// <summary>
        ///     Επιστρέφει το σύντομο όνομα του τύπου παραστατικού
        /// </summary>
        /// <param name="invi_type">Κωδικός παραστατικού</param>
        /// <returns>Κείμενο</returns>
        public static string GetInvoiceShortName(int invi_type)
        {
            // An unknown type gives an empty string, so the upper-casing never runs on null.
            var txt = ObjectLists.GetVoucherType(invi_type)?.NameShort ?? "";
            return txt.ToUpper();
        }

        /// <summary>
        ///     Αν το παραστατικό έχει τελικά θετικές αξίες ή όχι
        /// </summary>
        /// <returns>True αν προσθέτει αξίες στον πελάτη</returns>
        public bool HasPositiveAmounts()
        {
            // Every transaction type other than the two negative ones counts as positive, and that
            // includes None.
            return TransactionToCustomer != TransactionTypeEnum.NegativeCredit &&
                   TransactionToCustomer != TransactionTypeEnum.NegativeDebit;
        }
    }
}
