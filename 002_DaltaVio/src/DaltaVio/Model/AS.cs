/*
 * Defines database-mapped entity classes and read-only report wrappers built over them. Each
 * entity derives from ORMObject and keeps one private field per column, and a ModelAttributes
 * Field tag on each property names that column. The entities have two ways to be created: a
 * parameterless constructor that sets Code to -1, or a constructor that passes a Dict or DataRow
 * to the base class. The report classes hold an Invoice, InvoiceItem, T_TaxCredit or
 * InvoicePayment and expose its values through getters. InvoiceForReport wraps the invoice's child
 * collections when it is constructed and computes the customer's new balance when that property is
 * read.
 */
namespace DaltaVio.Model {
    using System;
    using DaltaVio.ORM;

    /// <summary>
    /// The table is named "Installations" and IsApiProviderReady is turned off for the class.
    /// </summary>
    [ClassAttributes(TableName = "Installations",
        IsApiProviderReady = false)]
    public class Installation : ORMObject {
        /// <summary>
        /// A new, unloaded instance gets Code -1 rather than the int default of 0, which separates
        /// it from a row loaded with code 0.
        /// </summary>
        public Installation() {
            Code = -1;
        }

        /// <summary>
        /// Both row constructors do nothing of their own and hand the row to the ORMObject base.
        /// </summary>
        public Installation(Dict row) : base(row) { }

        public Installation(System.Data.DataRow row) : base(row) { }

        /// <summary>
        /// There are no child collections, so this does nothing whatever the value of ondemand.
        /// </summary>
        public override void LoadChildren(bool ondemand) {
        }
        int inst_Code;

        /// <summary>
        /// Code overrides the base member and is stored in the inst_code column.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "inst_code")]
        public override int Code { get { return inst_Code; } set { inst_Code = value; } }

        System.DateTime _inst_date;

        [DaltaVio.Model.ModelAttributes(Field = "inst_date")]
        public DateTime inst_date { get { return _inst_date; } set { _inst_date = value; } }

        string _inst_version;

        [DaltaVio.Model.ModelAttributes(Field = "inst_version")]
        public string inst_version { get => _inst_version; set => _inst_version = value; }

        bool inst_visible;

        [DaltaVio.Model.ModelAttributes(Field = "inst_visible")]
        public override bool Visible { get => inst_visible; set => inst_visible = value; }

        int _inst_dbversion;

        /// <summary>
        /// The setter is protected, so code outside the class hierarchy can read the database
        /// version but cannot assign it.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "inst_dbversion")]
        public int inst_dbversion { get => _inst_dbversion; protected set => _inst_dbversion = value; }
    }
}

namespace DaltaVio.Model {
    using System;

    /// <summary>
    /// Maps to the "Notifications" table with the API provider flag off; the layout matches
    /// Installation: -1 code, row constructors passed to the base, and an empty LoadChildren.
    /// </summary>
    [ClassAttributes(TableName = "Notifications", IsApiProviderReady = false)]
    public class Notification : DaltaVio.ORM.ORMObject {
        public Notification() {
            Code = -1;
        }
        public Notification(DaltaVio.ORM.Dict row) : base(row) { }
        public Notification(System.Data.DataRow row) : base(row) { }

        public override void LoadChildren(bool ondemand) {

        }

        int noti_Code;
        [ModelAttributes(Field = "noti_code")]
        public override int Code { get { return noti_Code; } set { noti_Code = value; } }

        /// <summary>
        /// Kind and Status are stored as NotificationKindEnum and NotificationStatusEnum values
        /// rather than raw ints.
        /// </summary>
        NotificationKindEnum noti_kind;
        [ModelAttributes(Field = "noti_kind")]
        public NotificationKindEnum Kind { get { return noti_kind; } set { noti_kind = value; } }

        string noti_intcode;
        [ModelAttributes(Field = "noti_intcode")]
        public string IntCode { get { return noti_intcode; } set { noti_intcode = value; } }

        string noti_data;
        [ModelAttributes(Field = "noti_data")]
        public string Data { get { return noti_data; } set { noti_data = value; } }

        System.DateTime noti_date_created;
        [ModelAttributes(Field = "noti_date_created")]
        public DateTime DateCreated { get { return noti_date_created; } set { noti_date_created = value; } }

        /// <summary>
        /// VersionMin and VersionMax are optional bounds read by IsInVersionRange; null means no
        /// limit on that side.
        /// </summary>
        string noti_version_min;
        [ModelAttributes(Field = "noti_version_min")]
        public string VersionMin { get { return noti_version_min; } set { noti_version_min = value; } }

        string noti_version_max;
        [ModelAttributes(Field = "noti_version_max")]
        public string VersionMax { get { return noti_version_max; } set { noti_version_max = value; } }

        string noti_hash;
        [ModelAttributes(Field = "noti_hash")]
        public string Hash { get { return noti_hash; } set { noti_hash = value; } }

        NotificationStatusEnum noti_status;
        [ModelAttributes(Field = "noti_status")]
        public NotificationStatusEnum Status { get { return noti_status; } set { noti_status = value; } }

        bool noti_visible;
        /// <summary>
        /// Visible has ApiProvider set to No on its column attribute, and the TaxAuthority,
        /// CustomFieldValues and InvoiceItem Visible properties are tagged the same way.
        /// </summary>
        [ModelAttributes(Field = "noti_visible", ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get { return noti_visible; } set { noti_visible = value; } }

        /// <summary>
        /// Both bounds are inclusive and compared as strings with string.CompareTo, not parsed as
        /// numbers. For example, with VersionMin "2.0", VersionMax "2.5" and version "2.3", neither
        /// comparison is below zero, so the result is true. An equal bound compares as 0 and also
        /// passes.
        /// </summary>
        public bool IsInVersionRange (string version) {
            // When VersionMin is set, version must be non-null, because CompareTo is called on
            // version itself.
            if (VersionMin != null && version.CompareTo (VersionMin) < 0) return false;
            // The operands are in the opposite order here, so the call runs on the bound. A null
            // version with only VersionMax set compares as greater than null and passes.
            if (VersionMax != null && VersionMax.CompareTo (version) < 0) return false;
            return true;
        }
    }
}
namespace DaltaVio.Model {
    using System;

    /// <summary>
    /// Maps to the "TaxAuthorities" table. Apart from Code and Visible, every mapped property has a
    /// protected setter.
    /// </summary>
    [ClassAttributes(TableName = "TaxAuthorities",
        IsApiProviderReady = false)]
    public class TaxAuthority : DaltaVio.ORM.ORMObject {
        public TaxAuthority() {
            Code = -1;
        }

        public TaxAuthority(DaltaVio.ORM.Dict row) : base(row) { }

        public TaxAuthority(System.Data.DataRow row) : base(row) { }

        public override void LoadChildren(bool ondemand) {
        }
        int taxa_code;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_code")]
        public override int Code { get { return taxa_code; } set { taxa_code = value; } }

        string taxa_name;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_name")]
        public string Name { get => taxa_name; protected set => taxa_name = value; }

        bool taxa_visible;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_visible", ApiProvider = DaltaVio.Model.APIProviderEnum.No)]
        public override bool Visible { get => taxa_visible; set => taxa_visible = value; }

        string taxa_intcode;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_intcode")]
        public string IntCode { get => taxa_intcode; protected set => taxa_intcode = value; }

        /// <summary>
        /// The column name is used as the property name as it stands, with an underscore-prefixed
        /// backing field.
        /// </summary>
        int _taxa_changed_reason;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_changed_reason")]
        public int taxa_changed_reason { get => _taxa_changed_reason; protected set => _taxa_changed_reason = value; }

        string taxa_area;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_area")]
        public string Area { get => taxa_area; protected set => taxa_area = value; }

        bool taxa_enabled;

        [DaltaVio.Model.ModelAttributes(Field = "taxa_enabled")]
        public bool Enabled { get => taxa_enabled; protected set => taxa_enabled = value; }
        
        /// <summary>
        /// Computed and not mapped to any column: an enabled authority shows a check mark, and a
        /// disabled one shows the localized ObsoleteTaxAuthority text from Resource1.
        /// </summary>
        public string Obsolete { get => Enabled ? "✓" : Resource1.ObsoleteTaxAuthority; }
    }
}
namespace DaltaVio.ORM.Model {
    using System;

    /// <summary>
    /// Maps to the "CustomFieldValues" table. IsApiProviderReady is not set here, unlike the
    /// Model-namespace entities.
    /// </summary>
    [DaltaVio.Model.ClassAttributes(TableName = "CustomFieldValues")]
    public class CustomFieldValues : ORMObject {
        public CustomFieldValues() {
            Code = -1;
        }

        public CustomFieldValues(System.Data.DataRow row) : base(row) { }
        public CustomFieldValues(Dict row) : base(row) { }

        int cufv_code;

        /// <summary>
        /// Only cufv_value, cufv_datetime and cufv_link_1 get positive PreviewOrder values (10, 20,
        /// 30). The key, foreign-key and visibility columns carry -1.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "cufv_code", PreviewOrder = -1)]
        public override int Code { get => cufv_code; set => cufv_code = value; }

        int _cufv_code_entity;

        /// <summary>
        /// cufv_code_entity and cufi_code have protected setters, so callers can change the value
        /// columns but not these link columns.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "cufv_code_entity", PreviewOrder = -1)]
        public int cufv_code_entity { get => _cufv_code_entity; protected set => _cufv_code_entity = value; }

        string _cufv_value;

        [DaltaVio.Model.ModelAttributes(Field = "cufv_value", PreviewOrder = 10)]
        public string cufv_value { get => _cufv_value; set => _cufv_value = value; }

        int _cufi_code;

        [DaltaVio.Model.ModelAttributes(Field = "cufi_code", PreviewOrder = -1)]
        public int cufi_code { get => _cufi_code; protected set => _cufi_code = value; }

        bool cufv_visible;

        [DaltaVio.Model.ModelAttributes(Field = "cufv_visible", ApiProvider = DaltaVio.Model.APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get => cufv_visible; set => cufv_visible = value; }

        /// <summary>
        /// The date is nullable, so a missing date stays null instead of becoming
        /// DateTime.MinValue.
        /// </summary>
        DateTime? _cufv_datetime;

        [DaltaVio.Model.ModelAttributes(Field = "cufv_datetime", PreviewOrder = 20)]
        public DateTime? cufv_datetime { get => _cufv_datetime; set => _cufv_datetime = value; }

        string _cufv_link_1;

        [DaltaVio.Model.ModelAttributes(Field = "cufv_link_1", PreviewOrder = 30)]
        public string cufv_link_1 { get => _cufv_link_1; set => _cufv_link_1 = value; }

        public override void LoadChildren(bool ondemand) { }

    }
}
namespace DaltaVio.Model {
    /// <summary>
    /// Wraps one T_TaxCredit row for reports and forwards its three amounts. A null argument is
    /// accepted here but throws when a property is first read.
    /// </summary>
    public class InvoiceFPAAnalysisForReport {
        T_TaxCredit fpa = null;

        public InvoiceFPAAnalysisForReport(T_TaxCredit fpa) {
            this.fpa = fpa;
        }

        public decimal NetAmount {
            get {
                return fpa.NetAmount;
            }
        }
        public decimal FPAValue {
            get {
                return fpa.FPAValue;
            }
        }
        public decimal FPAAmount {
            get {
                return fpa.FPAAmount;
            }
        }
    }
}
namespace DaltaVio.ORM.Model {
    using System;

    /// <summary>
    /// Has no ClassAttributes tag, unlike the other entities, so no table name is declared here.
    /// Its columns mix tcud_ transaction fields with invi_ invoice fields.
    /// </summary>
    public class CustomerTransaction : ORMObject {
        public CustomerTransaction() {
            Code = -1;
        }
        public CustomerTransaction(Dict row) : base(row) { }
        public CustomerTransaction(System.Data.DataRow row) : base(row) { }

        int tcud_code;

        [DaltaVio.Model.ModelAttributes(Field = "tcud_code")]
        public override int Code { get => tcud_code; set => tcud_code = value; }

        decimal tcud_debit;

        [DaltaVio.Model.ModelAttributes(Field = "tcud_debit")]
        public decimal Debit { get => tcud_debit; set => tcud_debit = value; }

        decimal tcud_credit;

        [DaltaVio.Model.ModelAttributes(Field = "tcud_credit")]
        public decimal Credit { get => tcud_credit; set => tcud_credit = value; }

        DateTime? tcud_date;

        [DaltaVio.Model.ModelAttributes(Field = "tcud_date")]
        public DateTime? Date { get => tcud_date; set => tcud_date = value; }

        int invi_code;

        [DaltaVio.Model.ModelAttributes(Field = "invi_code")]
        public int InvoiceCode { get => invi_code; set => invi_code = value; }

        int invi_type;

        [DaltaVio.Model.ModelAttributes(Field = "invi_type")]
        public int InvoiceType { get => invi_type; set => invi_type = value; }

        bool invi_manual;

        [DaltaVio.Model.ModelAttributes(Field = "invi_manual")]
        public bool IsManual { get => invi_manual; set => invi_manual = value; }

        /// <summary>
        /// Amount is stored in the tcud_sum column, separate from the Debit and Credit columns.
        /// </summary>
        decimal tcud_sum;

        [DaltaVio.Model.ModelAttributes(Field = "tcud_sum")]
        public decimal Amount { get => tcud_sum; set => tcud_sum = value; }

        public override void LoadChildren(bool ondemand) {
        }
    }
}
namespace DaltaVio.Model {
    /// <summary>
    /// Holds the InvoicePayment it is given; InvoiceForReport creates one for each entry in the
    /// invoice's PaymentAnalysis.
    /// </summary>
    public class InvoicePaymentForReport {
        DaltaVio.ORM.Model.InvoicePayment payment = null;

        public InvoicePaymentForReport(DaltaVio.ORM.Model.InvoicePayment payment) {
            this.payment = payment;
        }
    }
}
namespace DaltaVio.Model {
    using System.Collections.Generic;
    using System.Linq;
    using DaltaVio.ORM.Model;

    /// <summary>
    /// Report view of one InvoiceItem, mostly forwarding its columns under report-friendly names.
    /// </summary>
    public class InvoiceItemForReport {
        DaltaVio.ORM.Model.InvoiceItem item = null;

        public InvoiceItemForReport(DaltaVio.ORM.Model.InvoiceItem item) {
            this.item = item;
        }

        public decimal Quantity {
            get {
                // Quantity comes from the decimal quantity column invt_quantity_dec.
                return item.invt_quantity_dec;
            }
        }

        public int ItemCode {
            get {
                return item.item_code;
            }
        }

        public string Description {
            get {
                return item.invt_desc;
            }
        }

        public decimal UnitValue {
            get {
                return item.invt_uvalue;
            }
        }

        public decimal Discount {
            get {
                // The stored discount is a percentage and the report gets a fraction:
                // invt_discount 15 returns 0.15. The division is decimal, so no integer truncation
                // occurs.
                return item.invt_discount / 100;
            }
        }

        public decimal Net {
            get {
                return item.invt_net;
            }
        }

        public decimal Tax {
            get {
                return item.invt_tax;
            }
        }

        public decimal Total {
            get {
                return item.invt_total;
            }
        }
    }

    /// <summary>
    /// Report view of an Invoice. The three lists are built once in the constructor and can only be
    /// replaced from inside the class.
    /// </summary>
    public class InvoiceForReport {
        public List<InvoiceItemForReport> Items { get; private set; }
        public List<InvoiceFPAAnalysisForReport> FPAAnalysis { get; private set; }
        public List<InvoicePaymentForReport> Payments { get; private set; }

        Invoice invoice = null;

        /// <summary>
        /// The three wrapper lists are always created, even when the invoice's source collection is
        /// null, so report code gets an empty list instead of null. A null invoice throws at the
        /// first Items check.
        /// </summary>
        public InvoiceForReport(Invoice invoice) {
            this.invoice = invoice;
            Items = new List<InvoiceItemForReport>();
            if (invoice.Items != null) {
                Items.AddRange(invoice.Items.Select(i => new InvoiceItemForReport(i)).ToList());
            }
            FPAAnalysis = new List<InvoiceFPAAnalysisForReport>();
            if (invoice.FPAAnalysis != null) {
                FPAAnalysis.AddRange(FPAAnalysis = invoice.FPAAnalysis.Select(i => new InvoiceFPAAnalysisForReport(i)).ToList());
            }
            Payments = new List<InvoicePaymentForReport>();
            if (invoice.PaymentAnalysis != null) {
                Payments.AddRange(invoice.PaymentAnalysis.Select(i => new InvoicePaymentForReport(i)).ToList());
            }
        }

        /// <summary>
        /// The getters from here down read the invoice on each access rather than copying its
        /// values at construction, so they reflect its current state.
        /// </summary>
        public string VoucherTypeName {
            get {
                return invoice.VoucherTypeName;
            }
        }

        public string CustomerName {
            get {
                return invoice.CustomerName;
            }
        }

        public string InternalCode {
            get {
                return invoice.InternalCode;
            }
        }

        public string DateString {
            get {
                return invoice.DateString;
            }
        }

        public string CustomerOccupation {
            get {
                return invoice.CustomerOccupation;
            }
        }

        public string RelativeVoucherTypeNameAndIntCode {
            get {
                return invoice.RelativeVoucherTypeNameAndIntCode;
            }
        }

        public string Billto {
            get {
                return invoice.Billto;
            }
        }

        public string CustomerPhones {
            get {
                return invoice.CustomerPhones;
            }
        }

        public string CustomerAFM {
            get {
                return invoice.CustomerAFM;
            }
        }

        public string CustomerTaxaName {
            get {
                return invoice.CustomerTaxaName;
            }
        }

        public decimal? CustomerPreviousBalance {
            get {
                return invoice.invi_customerdept_prev;
            }
        }

        /// <summary>
        /// Starts from the stored previous balance. When TransactionToCustomer is None, that value
        /// is returned unchanged, including null. A null previous balance also stays null through
        /// the decimal? arithmetic.
        /// </summary>
        public decimal? CustomerNewBalance {
            get {
                var newBalance = invoice.invi_customerdept_prev;
                if (invoice.TransactionToCustomer != TransactionTypeEnum.None) {
                    // t is true for every transaction type except Credit and NegativeDebit, and a
                    // cancel or credit invoice reverses it. The sign derived from t (+1 or -1) is
                    // applied both to the whole change and to the payments term.
                    bool t = true;
                    if (invoice.TransactionToCustomer == TransactionTypeEnum.Credit ||
                        invoice.TransactionToCustomer == TransactionTypeEnum.NegativeDebit)
                        t = false;
                    if (invoice.IsCancelOrCredit)
                        t = !t;
                    // Example: previous 100, a Debit sales invoice that is not a cancel,
                    // TotalAfterDTax 50, payments 20, and the grid is not PaymentMethods. Then t
                    // is true and the payments term is 20, so the balance is 100 + (50 - 20) =
                    // 130. As a Credit, the sign is -1 and the balance is 100 - (50 + 20) = 30.
                    newBalance = newBalance
                        + (t ? 1 : -1) * (invoice.TotalAfterDTax
                            - (invoice.IsSales ? 1 : -1) * ((t ? 1 : -1) * (invoice.MainGrid == VoucherGrids.PaymentMethods ?
                                0
                                : invoice.TotalPaymentsAmount * (invoice.IsCancelOrCredit ? -1 : 1)))
                    );
                }
                return newBalance;
            }
        }

        public string Shipto {
            get {
                return invoice.Shipto;
            }
        }

        public decimal TotalQuantity {
            get {
                return invoice.TotalQuantity;
            }
        }
        public decimal TotalBeforeDiscount {
            get {
                return invoice.TotalBeforeDiscount;
            }
        }
        public decimal TotalDiscount {
            get {
                return invoice.TotalDiscount;
            }
        }
        public decimal TotalNet {
            get {
                return invoice.TotalNet;
            }
        }
        public decimal TotalTax {
            get {
                return invoice.TotalTax;
            }
        }
        public decimal TotalBeforeDtax {
            get {
                return invoice.TotalBeforeDtax;
            }
        }
        public decimal TotalDtaxAmount {
            get {
                return invoice.TotalDtaxAmount;
            }
        }
        public decimal TotalAfterDTax {
            get {
                return invoice.TotalAfterDTax;
            }
        }
        public decimal TotalPaymentsAmount {
            get {
                return invoice.TotalPaymentsAmount;
            }
        }
        public decimal DtaxPerc {
            get {
                return invoice.DtaxPerc;
            }
        }
        public string Notes {
            get {
                return invoice.Notes;
            }
        }
        public string Signature {
            get {
                return invoice.Signature;
            }
        }
        public bool CustomerIsRetail {
            get {
                return invoice.IsRetailCustomer;
            }
        }
        public bool ShowCustomer {
            get {
                // Reads through VDetail, which must be non-null when ShowCustomer or ShowBalances
                // is read.
                return invoice.VDetail.ShowCustomer;
            }
        }
        public bool ShowBalances {
            get {
                // Balances are shown only when the customer is shown and is not a retail customer.
                return ShowCustomer && !CustomerIsRetail;
            }
        }
    }
}
namespace DaltaVio.ORM.Model {
    /// <summary>
    /// Maps to the "InvoiceItems" table. Every mapped column has PreviewOrder -1, and all of them
    /// except Code and Visible have protected setters.
    /// </summary>
    [DaltaVio.Model.ClassAttributes(TableName = "InvoiceItems")]
    public class InvoiceItem : ORMObject {
        public InvoiceItem() {
            Code = -1;
        }

        public InvoiceItem(Dict row) : base(row) { }
        public InvoiceItem(System.Data.DataRow row) : base(row) { }

        int invt_code;

        [DaltaVio.Model.ModelAttributes(Field = "invt_code", PreviewOrder = -1)]
        public override int Code { get => invt_code; set => invt_code = value; }

        int _invi_code;

        /// <summary>
        /// invi_code links the item to its invoice, and item_code is the value that
        /// InvoiceItemForReport exposes as ItemCode.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "invi_code", PreviewOrder = -1)]
        public int invi_code { get => _invi_code; protected set => _invi_code = value; }

        int _item_code;

        [DaltaVio.Model.ModelAttributes(Field = "item_code", PreviewOrder = -1)]
        public int item_code { get => _item_code; protected set => _item_code = value; }

        string _invt_desc;

        [DaltaVio.Model.ModelAttributes(Field = "invt_desc", PreviewOrder = -1)]
        public string invt_desc { get => _invt_desc; protected set => _invt_desc = value; }

        decimal _invt_uvalue;

        [DaltaVio.Model.ModelAttributes(Field = "invt_uvalue", PreviewOrder = -1)]
        public decimal invt_uvalue { get => _invt_uvalue; protected set => _invt_uvalue = value; }

        decimal _invt_tax;

        [DaltaVio.Model.ModelAttributes(Field = "invt_tax", PreviewOrder = -1)]
        public decimal invt_tax { get => _invt_tax; protected set => _invt_tax = value; }

        decimal _invt_total;

        [DaltaVio.Model.ModelAttributes(Field = "invt_total", PreviewOrder = -1)]
        public decimal invt_total { get => _invt_total; protected set => _invt_total = value; }

        decimal _invt_discount;

        /// <summary>
        /// Stored as a percentage; InvoiceItemForReport.Discount divides it by 100.
        /// </summary>
        [DaltaVio.Model.ModelAttributes(Field = "invt_discount", PreviewOrder = -1)]
        public decimal invt_discount { get => _invt_discount; protected set => _invt_discount = value; }

        decimal _invt_net;

        [DaltaVio.Model.ModelAttributes(Field = "invt_net", PreviewOrder = -1)]
        public decimal invt_net { get => _invt_net; protected set => _invt_net = value; }

        bool invt_visible;

        [DaltaVio.Model.ModelAttributes(Field = "invt_visible", ApiProvider = DaltaVio.Model.APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get => invt_visible; set => invt_visible = value; }

        decimal _invt_quantity_dec;

        [DaltaVio.Model.ModelAttributes(Field = "invt_quantity_dec", PreviewOrder = -1)]
        public decimal invt_quantity_dec { get => _invt_quantity_dec; protected set => _invt_quantity_dec = value; }

        /// <summary>
        /// There are no child objects to load, so this is empty for both on-demand and eager calls.
        /// </summary>
        public override void LoadChildren(bool ondemand) { }
    }
}
