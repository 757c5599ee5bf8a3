/*
 * Models an invoice row from the Invoices table as an ORM object, with the saved header values
 * (customer snapshot, totals, voucher type, flow step) plus values worked out from them. Child
 * lists (items, payments, signings, tax analysis), the customer, the notes and the owner are
 * filled only on request, through LoadChildren, LoadForeignKeyObjects and LoadOwner, and only for
 * saved invoices with a positive Code. Voucher-type facts are cached in private fields on first
 * read: the voucher detail from Program.data, the display name, and the cancel and credit flags.
 * The flags are set as a side effect of building the name, so IsCancel and IsCredit read
 * VoucherTypeName first. Related cancel, credit or initial invoices are resolved once by
 * GetRelatives, which tries the invoices tree before querying the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Web.UI;
using System.Web;

using DaltaVio.ORM;
using System.Data.Common;
using DaltaVio.ORM.Model;
using System.Data.SqlServerCe;
using System.Data;

namespace DaltaVio.Model
{
    [ClassAttributes(TableName = "Invoices")]
    public class Invoice : ORMObject, ITimeValue
    {

        public List<InvoiceItem> Items { get; set; }
        /// <summary>
        /// Sums item quantities and gives 0 when Items has not been loaded, so it is safe to read
        /// before LoadChildren.
        /// </summary>
        public decimal TotalQuantity { get { return (Items != null) ? Items.Sum(p => p.invt_quantity_dec) : 0; } }
        public List<InvoicePayment> Payments { get; set; }
        public decimal TotalPaymentsAmount { get { return (Payments != null) ? Payments.Sum(p => p.ipay_amount) : 0; } }
        public List<T_TaxCredit> FPAAnalysis { get; set; }
        public List<InvoicePayment> PaymentAnalysis { get; set; }
        /// <summary>
        /// Signing rows are loaded by LoadChildren, and FirstCopy and Signature read only the first
        /// entry of this list.
        /// </summary>
        public List<InvoiceSigning> Signing = null;

        /// <summary>
        /// Gives the copy kind of the first signing row, or Initial when no signing is loaded.
        /// </summary>
        public VoucherCopiesEnum FirstCopy { get { return (Signing != null && Signing.Count > 0) ? Signing.First().Copy : VoucherCopiesEnum.Initial; } }
        public DateTime TimeStamp { get { return this.Date; } }
        /// <summary>
        /// With TimeStamp, this gives the ITimeValue view: the invoice date and the signed total,
        /// so cancel and credit invoices count as negative amounts.
        /// </summary>
        public decimal Value { get { return this.TotalAfterDTaxWithSign; } }

        [ModelAttributes(Field = "invi_code", PreviewOrder = -1)]
        public override int Code { get; set; }
        [ModelAttributes(Field = "invi_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "invi_intcode")]
        public string InternalCode { get; set; }

        [ModelAttributes(Field = "invi_date")]
        public DateTime Date { get; set; }
        /// <summary>
        /// Fixed formats, so the date shows as day/month/year and the time in 24-hour form,
        /// whatever the current culture.
        /// </summary>
        public string DateString { get { return Date.ToString("dd/MM/yyyy"); } }
        public string TimeString { get { return Date.ToString("HH:mm:ss"); } }

        [ModelAttributes(Field = "invi_dtax")]
        public decimal DtaxPerc { get; set; }

        [ModelAttributes(Field = "invi_issales")]
        public bool IsSales { get; set; }


        [ModelAttributes(Field = "invi_customerdept_prev")]
        public decimal invi_customerdept_prev { get; set; }
        [ModelAttributes(Field = "invi_customerdept_new")]
        public decimal invi_customerdept_new { get; set; }

        [ModelAttributes(Field = "invi_manual")]
        public bool Manual { get; set; }

        public bool IsDraft { get { return !IsFinal; } }
        /// <summary>
        /// An invoice is final once its flow step equals the application's final step, or at once
        /// when it was entered manually. Every other invoice counts as a draft.
        /// </summary>
        public bool IsFinal { get { return this.FlowStep == Program.data.FinalStep || Manual; } }
        /// <summary>
        /// Drafts show an empty internal code, so displayed names such as VoucherTypeNameAndIntCode
        /// carry a number only for final invoices.
        /// </summary>
        public string IntCode { get { return (IsFinal) ? InternalCode : ""; } }

        [ModelAttributes(Field = "invi_type")]
        public int VoucherType { get; set; }
        [ModelAttributes(Field = "vtyp_code")]
        public int vtyp_code { get; set; }
        private VoucherDetail vd = null;
        /// <summary>
        /// Fetches the voucher detail from Program.data on the first call and keeps it in vd. Later
        /// calls return that cached detail without reading the type argument again.
        /// </summary>
        private VoucherDetail VoucherDetail(int type){
            if (vd == null) vd = Program.data.GetVoucherDetail(type);
            return vd;
            
        }
        internal VoucherDetail VDetail { get { return VoucherDetail(VoucherType); } }

        private VoucherGrids? mainGrid = null;
        public VoucherGrids MainGrid
        {
            get
            {

                // The main grid is read from the voucher detail once and then served from the
                // nullable cache.
                if (!mainGrid.HasValue)
                {
                    mainGrid = VoucherDetail(VoucherType).MainGrid;
                }

                return mainGrid.Value;
            }
        }

        private bool? machinesign = null;
        public bool MachineSign
        {
            get
            {
                // Works the same way as MainGrid: whether the voucher type uses a signing machine
                // is read once and then kept.
                if (!machinesign.HasValue)
                {
                    machinesign = VoucherDetail(VoucherType).HasMachine;
                }

                return machinesign.Value;
            }
        }

        public static bool HasPositiveAmounts(VoucherDetail vd)
        {
            bool posamounts = true;
            // A voucher type that is the cancel or credit counterpart of another type carries
            // negative amounts, so it reports false here. All other types report true.
            if (vd.IsCancelVoucherOf != null || vd.IsCreditVoucherOf != null) posamounts = false;
            return posamounts;
        }

        /// <summary>
        /// Calculates VoucherNameWithoutPrefix. Returns VoucherName if no prefix is present
        /// </summary>
        public string VoucherTypeNameWithoutPrefix
        {
            get
            {
                // Cancel and credit names carry a leading word that is cut off here, taking the
                // text from the first space onward.
                if (IsCancel || IsCredit)
                {
                    return VoucherTypeName.Substring( VoucherTypeName.IndexOf(' ') );
                }
                else return VoucherTypeName;
            }
        }

        /// <summary>
        /// Answers from the voucher detail's links, while IsCancel and IsCredit answer from the
        /// suffix of the type-name key, so the two can be read from different sources.
        /// </summary>
        public bool IsCancelOrCredit { get { return VDetail.IsCancelVoucherOf != null || VDetail.IsCreditVoucherOf != null; } }

        /// <summary>
        /// Depending on voucher type, returns the transaction type (buy, refund, etc)
        /// </summary>
        public TransactionTypeEnum TransactionToCustomer { get { return VoucherDetail(VoucherType).TransactionToCustomer; } }

        public DevExpress.MailClient.Win.Currency Currency { get; set; }

        public string VoucherTypeNameAndIntCode
        {
            get
            {
                return GetVoucherTypeName(VoucherType, IsSales, Language, this) + " - " + IntCode;
            }
        }

        public static string GetVoucherTypeName(int voucherType, bool issales, string language = null, Invoice inv = null)
        {
            string voucherTypeName = null;

            // Language matching ignores case, because both the requested language and the stored
            // keys are lowercased before they are compared.
            if(language != null)language = language.ToLower();
            bool iscancel = false;
            bool iscredit = false;
            if (inv != null)
            {
                // Clears the invoice's flags first, so each call leaves them as false or as set
                // below, and IsCancel and IsCredit never see null after this call.
                inv.iscancel = inv.iscredit = false;
            }
            // Entries are keyed by voucher type and language. A matching language wins, otherwise
            // the entry with an empty language key is used.
            var types = Data.VoucherTypeNames.Where(p => p.Key.Item1 == voucherType);
            string tname;
            if (language != null && types.Any(p => p.Key.Item2.ToLower() == language))
            {
                tname = types.First(p => p.Key.Item2.ToLower() == language).Value;
            }
            else
            {
                tname = types.First(p => p.Key.Item2 == "").Value;
            }
            // Names that contain an underscore are internal keys. The _Cancel or _Credit suffix
            // sets the matching flag, and the display text is then built by
            // InvoiceForm.DisplayInvoiceName for sales or buys.
            if (tname.Contains("_"))
            {
                if (tname.EndsWith("_Cancel"))
                {
                    iscancel = true;
                    if (inv != null) inv.iscancel = iscancel;
                }
                else if (tname.EndsWith("_Credit"))
                {
                    iscredit = true;
                    if (inv != null) inv.iscredit = iscredit;
                }

                voucherTypeName = InvoiceForm.DisplayInvoiceName(voucherType, tname, issales ? ActivityEnum.Sales : ActivityEnum.Buys, language);
            }
            else
            {
                // A name without an underscore is already display text and is returned as stored.
                voucherTypeName = tname;
            }
            return voucherTypeName;
        }




        private string voucherTypeName = null;
        public string VoucherTypeName
        {
            get
            {
                // Computed once, with no language and with this invoice passed in, so the first
                // read also fills the iscancel and iscredit fields.
                if (voucherTypeName == null)
                {
                    voucherTypeName = GetVoucherTypeName(VoucherType, IsSales, null, this);
                }
                return voucherTypeName;
            }
        }

        public int VoucherTypeLval
        {
            get
            {
                // Finds the voucher type row whose vtyp_code equals VoucherType and returns its
                // lval_code, both cast from the raw DBData values.
                return (int)Program.data.VoucherTypes.Find(p => (int)p.DBData["vtyp_code"] == VoucherType).DBData["lval_code"];
            }
        }


        /// <summary>
        /// Main constructor. Also sets unique Code to -1, so the system distincts new instances
        /// </summary>
        public Invoice()
            : base()
        {
            // A Code of -1 marks the invoice as unsaved, and the loaders below skip any invoice
            // whose Code is not positive.
            Code = -1;
        }
        /// <summary>
        /// Creates an invoice from a loaded record
        /// </summary>
        /// <param name="row"></param>
        public Invoice(Dict row) : base(row) { }

        /// <summary>
        /// Creates an invoice from a data row
        /// </summary>
        /// <param name="row"></param>
        public Invoice(DataRow row) : base(row) { }

        /// <summary>
        /// Load items, payments, signings and tax analysis for this invoice
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
            // Children load only for a saved invoice and only when ondemand is true. Each list
            // holds just its visible rows for this invoice, and PaymentAnalysis is not filled
            // here.
            if (Code > 0 && ondemand)
            {

                Items = Program.conn.ORMListObject<InvoiceItem>("invt_visible = 1 and invi_code = " + this.Code).ToList();
                Payments = Program.conn.ORMListObject<InvoicePayment>("ipay_visible = 1 and invi_code = " + this.Code).ToList();
                Signing = Program.conn.ORMListObject<InvoiceSigning>("insi_visible = 1 and invi_code = " + this.Code).ToList();
                FPAAnalysis = Program.conn.ORMListObject<T_TaxCredit>("ttac_visible = 1 and invi_code = " + this.Code).ToList();
            }
        }

        public Note NotesFK = null;


        public void LoadNotes()
        {
            if(Code > 0)
            {
                // Looks up the notes record by invn_code, the notes key stored on the invoice,
                // rather than by the invoice's own Code.
                NotesFK = Program.conn.ORMObject<Note>("invn_visible = 1 and invn_code = " + invn_code);
            }
        }

        //Load customer and notes
        public override void LoadForeignKeyObjects(bool ondemand)
        {
            if (Code > 0 && ondemand)
            {
		// The customer record is decided only when a positive customer code is stored. LoadNotes
		// then runs inside the same saved, on-demand check.
		if(CustomerCode > 0) CustomerFK = Customer.DecideCustomer(Program.conn.SelectLocalRecord("Customers", "cust_visible = 1 and cust_code = " + this.CustomerCode));
                LoadNotes();
            }
        }


        [ModelAttributes(Field = "cust_code")]
        public int CustomerCode { get; set; }

        private Customer customerFK = null;
        public Customer CustomerFK
        {
            get
            {
                return customerFK;
            }
            set
            {
                customerFK = value;
            }
        }

        [ModelAttributes(Field = "invi_cust_name")]
        public string customername { get; set; }

        [ModelAttributes(Field = "invi_cust_firstname")]
        public string customerfirstname { get; set; }

        [ModelAttributes(Field = "invi_cust_lastname")]
        public string customerlastname { get; set; }

        public string customerfullname
        {
            get
            {
                return customerfirstname + " " + customerlastname;
            }
        }
        public bool IsRetailCustomer
        {
            get { return CustomerCode == 1; }
        }

        public string CustomerName
        {
            // Customer code 1 is the retail customer and shows the internal customer's full name.
            // Otherwise corporate customers show the stored company name, and all others show the
            // first and last names joined by a space.
            get { return (IsRetailCustomer) ? Data.InternalCustomer.FullName : (CustomerIsIndividual == CustomerTypeEnum.Corporate) ? customername : customerfullname; }
        }


        [ModelAttributes(Field = "sale_code")]
        public int SalesPersonCode { get; set; }
        private Associate associateCached = null;
        public string SalesPerson
        {
            get
            {
                // A code below 1 means no salesperson is assigned. When the lookup finds nothing,
                // the cache stays null and the next read queries again.
                if (SalesPersonCode < 1) return null;
                else
                {
                    if (associateCached == null)
                    {
                        associateCached = Program.conn.ORMObject<Associate>("sale_visible = 1 and sale_code = " + SalesPersonCode);
                    }
                    // Formats the salesperson as "IntCode - Name".
                    return (associateCached != null) ? string.Format("{0} - {1}", associateCached.IntCode, associateCached.Name) : null;
                }
            }
        }

        [ModelAttributes(Field = "flst_code")]
        public int FlowStep { get; set; }

        [ModelAttributes(Field = "invi_totalafterdtax", ModelType = ModelTypes.Currency)]
        public decimal TotalAfterDTax { get; set; }
        /// <summary>
        /// The amount taken off by dtax. For example, TotalBeforeDtax 100 and TotalAfterDTax 90
        /// give 10.
        /// </summary>
        public decimal TotalDtaxAmount { get { return TotalBeforeDtax - TotalAfterDTax; } }

        [ModelAttributes(Field = "invi_total", ModelType = ModelTypes.Currency)]
        public decimal TotalBeforeDtax { get; set; }

        [ModelAttributes(Field = "invi_totaldiscount", ModelType = ModelTypes.Currency)]
        public decimal TotalDiscount { get; set; }

        /// <summary>
        /// Adds the discount back onto the net total. For example, TotalNet 80 with TotalDiscount
        /// 20 gives 100.
        /// </summary>
        public decimal TotalBeforeDiscount { get { return TotalNet + TotalDiscount; } }

        [ModelAttributes(Field = "invi_totaltax", ModelType = ModelTypes.Currency)]
        public decimal TotalTax { get; set; }

        [ModelAttributes(Field = "invi_net", ModelType = ModelTypes.Currency)]
        public decimal TotalNet { get; set; }


        [ModelAttributes( ModelType = ModelTypes.Currency)]
        public decimal TotalAfterDTaxWithSign { get {
            // Cancel and credit invoices report their total with a minus sign. For example, a
            // credit invoice with TotalAfterDTax 120 gives -120, while a primary invoice gives
            // 120.
            if(IsCancel || IsCredit){
                return -TotalAfterDTax; 
            }
            else return TotalAfterDTax; 
        } }

        [ModelAttributes(Field = "invi_billto")]
        public string Billto { get; set; }
        [ModelAttributes(Field = "invi_shipto")]
        public string Shipto { get; set; }

        [ModelAttributes(Field = "invi_cust_address")]
        public string CustomerAddress { get; set; }

        [ModelAttributes(Field = "invi_cust_phone1")]
        public string CustomerPhone1 { get; set; } = null;
        [ModelAttributes(Field = "invi_cust_phone2")]
        public string CustomerPhone2 { get; set; } = null;
        [ModelAttributes(Field = "invi_cust_phone3")]
        public string CustomerPhone3 { get; set; } = null;
        /// <summary>
        /// Joins only the phones that are not blank. For example, "A", null and "C" give "A, C".
        /// </summary>
        public string CustomerPhones { get { return string.Join(", ", (new List<string>(){ CustomerPhone1, CustomerPhone2, CustomerPhone3 }).Where(p => !string.IsNullOrWhiteSpace(p))); } }

        [ModelAttributes(Field = "invi_cust_fax")]
        public string CustomerFax { get; set; }

        [ModelAttributes(Field = "invi_cust_occupation")]
        public string CustomerOccupation { get; set; }
        [ModelAttributes(Field = "invi_cust_area")]
        public string CustomerArea { get; set; }
        [ModelAttributes(Field = "invi_cust_zip")]
        public string CustomerZip { get; set; }
        [ModelAttributes(Field = "invi_cust_afm")]
        public string CustomerAFM { get; set; }

        [ModelAttributes(Field = "invi_cust_isindividual")]
        public CustomerTypeEnum CustomerIsIndividual { get; set; }

        public DevExpress.MailClient.Win.ContactType CustomerContactType {
            get
            {
                DevExpress.MailClient.Win.ContactType type = DevExpress.MailClient.Win.ContactType.Customer;
                // Code 0 is a generic contact and corporate customers are plain customers.
                // Otherwise code 1 is retail, Individual_Corporate is an individual, and every
                // other case is Other.
                if (CustomerCode == 0) type = DevExpress.MailClient.Win.ContactType.Generic;
                else if (CustomerIsIndividual == CustomerTypeEnum.Corporate) type = DevExpress.MailClient.Win.ContactType.Customer; 
                else type = CustomerCode == 1 ? DevExpress.MailClient.Win.ContactType.Retail : CustomerIsIndividual == CustomerTypeEnum.Individual_Corporate ? DevExpress.MailClient.Win.ContactType.Individual : DevExpress.MailClient.Win.ContactType.Other;
                return type;
            } 
        }


        [ModelAttributes(Field = "invi_taxa_name")]
        public string CustomerTaxaName { get; set; }

        [ModelAttributes(Field = "invi_signdate")]
        public DateTime SignDate { get; set; }

        /// <summary>
        /// Signature text comes from the first signing row, or is empty when no signing is loaded.
        /// </summary>
        public string Signature { get { return (Signing != null && Signing.Count > 0) ? Signing.First().insi_sign : ""; } }

        [ModelAttributes(Field = "invi_notes")]
        public string invi_notes { get; set; }
        [ModelAttributes(Field = "invn_code")]
        public int invn_code { get; set; }
        public string Notes { get{
        return NotesFK != null ? NotesFK.invn_notes : "";
        } }

        [ModelAttributes(Field = "invi_email_date")]
        public DateTime? invi_email_date { get; set; }
        [ModelAttributes(Field = "invi_email_address")]
        public string invi_email_address { get; set; }

        [ModelAttributes(Field = "invi_opt_cust_version_id")]
        public int? invi_opt_cust_version_id { get; set; }
        public Individual Owner { get; set; }

        [ModelAttributes(Field = "rel_inv", NonUpdatable = true)]
        public int? rel_inv { get; set; }
        public void LoadOwner(int owner_cust_code, bool useauditversion)
        {
            // A version of -1 is passed unless an audit version is requested and a customer
            // version id is stored on the invoice.
            int version = (useauditversion && invi_opt_cust_version_id.HasValue) ? invi_opt_cust_version_id.Value : -1;
            Owner = new Individual( Program.conn.SelectLocalRecord("Customers", "cust_code = " + owner_cust_code, null, null, false, version, "cust"));
        }


        bool? iscancel = null;
        public bool IsCancel{
            get { 
                // The name getter fills iscancel as a side effect, so the flag has a value when it
                // is read right after.
                if(!iscancel.HasValue){
                    //name getter calculates variable if null
                    string name = VoucherTypeName;
                    return iscancel.Value; 
                } 
                else return iscancel.Value; 
            }
        }
        bool? iscredit = null;
        public bool IsCredit{
            get { 
                // Filled the same way as IsCancel, through the VoucherTypeName getter.
                if(!iscredit.HasValue){
                    //name getter calculates variable if null
                    string name = VoucherTypeName;
                    return iscredit.Value; 
                } 
                else return iscredit.Value; 
            }
        }
        /// <summary>
        /// Whether invoice is primary, meaning not cancel nor credit invoice
        /// </summary>
        public bool IsPrimary{
            get { 
                return !IsCancel && !IsCredit;
            }
        }

        /// <summary>
        /// Type name and internal code of the related cancel, credit or initial invoice
        /// </summary>
        public string RelativeVoucherTypeNameAndIntCode { get {
            // Checks are made in order: cancel relative, then credit relative, then initial
            // invoice, and an empty string when there is none.
            if( CancelRelative != null) return CancelRelative.VoucherTypeNameAndIntCode;
            else if(CreditRelative != null) return CreditRelative.VoucherTypeNameAndIntCode;
            else if(InitialOfThis != null) return InitialOfThis.VoucherTypeNameAndIntCode;
            else return "";
        } }

        /// <summary>
        /// Makes GetRelatives do its lookup once. It is set even when nothing is found, so
        /// relatives are never looked up again for this instance.
        /// </summary>
        bool checkedforrelatives = false;

        Invoice initialOfThis = null;
        public Invoice InitialOfThis{
            get {
                // Each relative getter runs GetRelatives on its first read, so any one of the
                // three resolves all of them.
                if(!checkedforrelatives) GetRelatives();
                return initialOfThis;
            }
        }
        Invoice cancelRelative = null;
        public Invoice CancelRelative { 
            get{
                if(!checkedforrelatives) GetRelatives();
                return cancelRelative;
            } 
        }
        Invoice creditRelative = null;
        public Invoice CreditRelative {
            get{
                if(!checkedforrelatives) GetRelatives();
                return creditRelative; 
            }
        }
        public void GetRelatives(){
            if(!checkedforrelatives){
            if(rel_inv > 0 && rel_inv != null){
                        // First looks for the related invoice, matched on rel_inv, among the
                        // loaded invoices of the sales or buys tree, so no database query is
                        // needed when it is already there.
                        var copy = Program.mainFormNew.ucInvoicesTree.GetRootNode(IsSales);
            Invoice relinv = copy.FirstOrDefault(p => p.Code == rel_inv);
        if(relinv == null){
            // When the tree has no match, runs the initialinvoiceof query with this invoice's Code
            // and builds the invoice from its first returned row.
            Dict[] relinvcode = Program.conn.QueryScriptList(string.Format(SqlCeQueries.initialinvoiceof, Code), new DbParameter[]{});
            if(relinvcode.Length > 0){
            relinv = new Invoice(relinvcode[0]);
            }
        }
        if(relinv != null){
        // The relative's own name suffix decides its role: a cancel invoice, a credit invoice, or
        // otherwise the initial invoice of this one.
        if(relinv.IsCancel) cancelRelative = relinv;
        else if(relinv.IsCredit) creditRelative = relinv;
        else initialOfThis = relinv;
        }
        }
        
        checkedforrelatives = true;
        }
        }
    }
}
