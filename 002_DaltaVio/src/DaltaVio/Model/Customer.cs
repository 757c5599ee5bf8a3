using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DaltaVio.ORM;
using DaltaVio.ORM.Model;
using DaltaVio.Properties;
using DevExpress.MailClient.Win;
using System.Runtime.Caching;

namespace DaltaVio.Model {
    [ClassAttributes(TableName = "Customers", TableVersions = "CustomersVersions", IsApiProviderReady = true)]
    public abstract class Customer : ORMObject, IAuditable, ICustomFields {

        /// <summary>
        /// The AFM made of nine zeros is the default value for a customer without a tax number.
        /// </summary>
        public const string DefaultAFM = "000000000";

        public abstract Customer Clone();
        public abstract string FullName { get; }
        /// <summary>
        /// Holds the cached logo image that the Logo property loads on first use.
        /// </summary>
        Image logo;
        /// <summary>
        /// Holds the cached last-invoice row that LastInvoiceMethod reads.
        /// </summary>
        Dict invoicedata;


        /// <summary>
        /// A new customer starts with Code -1, so code-guarded loaders skip database queries until
        /// the record is saved.
        /// </summary>
        public Customer() {
            this.Code = -1;
            this.CustomerType = CustomerTypeEnum.None;
        }
        public Customer(DataRow row, Dict[] custom) : base(row, custom) { }
        public Customer(Dict row, Dict[] custom) : base(row, custom) { }
        /// <summary>
        /// This copies through Assign with false. The Persons and Transactions lists are not loaded
        /// here.
        /// </summary>
        public Customer(Customer c) {
            this.Assign(c,false);            
        }

        #region public Methods and Properties

        #region public- sub-tables

        public List<Associate> Persons { get; set; }
        public List<CustomerTransaction> Transactions { get; set; }

        /// <summary>
        /// Το Load του δείκτη <see cref="Customer.Persons"/>
        /// </summary>
        /// <param name="ondemand">Φορτώνεται μόνο όταν είναι <b>true</b> και υπάρχει ο κωδικός</param>
        public override void LoadChildren(bool ondemand) {
            // Both conditions must hold. An unsaved customer or a call that is not on demand
            // leaves Persons and Transactions as they were, which may be null.
            if (this.Code > 0 && ondemand) {
                // Only contacts with sale_visible = 1 are loaded.
                this.Persons = Program.conn.ORMListObject<Associate>("sale_visible = 1 and cust_code = " + this.Code).ToList();
                // The range runs from 1 January of the current MetaData year at midnight up to the
                // end of today. For example, on 15 March 2024 it covers 2024-01-01 00:00:00 to
                // 2024-03-15 23:59:59.
                Transactions = Program.conn.QueryScriptList(
                            String.Format(SqlCeQueries.T_CustomerDebit, 
                                            this.Code, 
                                            new DateTime(MetaData.Now.Year, 1, 1).ToString("yyyy-MM-dd 00:00:00"), 
                                            MetaData.Now.ToString("yyyy-MM-dd 23:59:59"))).
                            Select(            p => new CustomerTransaction(p)).ToList();
            }
        }


        #endregion

        #region custom IsIndividual methods

        public string IsIndividualMethod(object isindividual, string field) {
            // The object is cast directly to the enum. It must be the boxed CustomerTypeEnum or
            // its underlying int type, or the unboxing throws. Any value other than the two
            // individual types is labelled as a company.
            if ((CustomerTypeEnum)isindividual == CustomerTypeEnum.Individual_Private)
                this.IsIndividualStr = Resource1.isindividual_private;
            else if ((CustomerTypeEnum)isindividual == CustomerTypeEnum.Individual_Corporate)
                this.IsIndividualStr = Resource1.isindividual_corporate;
            else
                this.IsIndividualStr = Resource1.iscompany;
            return this.IsIndividualStr;
        }

        #endregion

        /// <summary>
        /// Εσωτερικός Κωδικός <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_code", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override int Code { get; set; }
        /// <summary>
        /// Για Audit του <see cref="Customer"/> Αρίθμηση εκδόσεων εγγραφής
        /// </summary>
        [ModelAttributes(Field = "cust_version_id", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public int Audit_VersionId { get; set; }
        /// <summary>
        /// Για Audit του <see cref="Customer"/> Χρόνος Έκδοσης εγγραφής
        /// </summary>
        [ModelAttributes(Field = "cust_version_datetime", ApiProvider = APIProviderEnum.No, ExtraTable = "CustomersVersions", PreviewOrder = -1)]
        public DateTime? Audit_VersionDateTime { get; set; }
        /// <summary>
        /// Για Audit του <see cref="Customer"/> Αρχικός Κωδικός πελάτη
        /// </summary>
        [ModelAttributes(Field = "cust_code_orig", ApiProvider = APIProviderEnum.No, ExtraTable = "CustomersVersions", PreviewOrder = -1)]
        public int Audit_CodeOrig { get; set; }
        /// <summary>
        /// Ορατή <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get; set; }



        // Fields
        /// <summary>
        /// Ο τύπος του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_isindividual", ApiProvider = APIProviderEnum.Yes, PreviewOrder = -1)]
        public CustomerTypeEnum CustomerType { get; set; }
        /// <summary>
        /// Αν ο <see cref="Customer"/> είναι Ιδιοκτήτης.
        /// </summary>
        [ModelAttributes(Field = "cust_isowner", ApiProvider = APIProviderEnum.No, PreviewOrder = 10)]
        public bool IsOwner { get; set; }
        /// <summary>
        /// Το κείμενο του τύπου του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_isindividual", UnboundFunction = "IsIndividualMethod", PreviewOrder = 10)]
        public string IsIndividualStr { get; protected set; }
        public string IsIndividualLocalStr {
            get {
                // MetaData.S is applied to IsIndividualStr, which stays null until
                // IsIndividualMethod has run.
                return MetaData.S(this.IsIndividualStr);
            }
        }
        /// <summary>
        /// Έκδοση παραστατικών πώλησης για τον <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_issales", ApiProvider = APIProviderEnum.Yes, PreviewOrder = -1)]
        public bool? IsSales { get; set; }


        // Fields
        /// <summary>
        /// Εσωτερικό πεδίο για ότι χρειαστεί…
        /// </summary>
        [ModelAttributes(Field = "cust_intcode", PreviewOrder = -1)]
        public string IntCode { get; set; }
        /// <summary>
        /// Αν το ΑΦΜ του <see cref="Customer"/> είναι απενεργοποιημένο.
        /// </summary>
        [ModelAttributes(Field = "cust_deactivatedafm", PreviewOrder = -1)]
        public bool IsDeactivatedAFM { get; set; }
        /// <summary>
        /// Η τελευταία φορά που έγινε έλεγχος στοιχείων<see cref="Customer"/> από την ΑΑΔΕ.
        /// </summary>
        [ModelAttributes(Field = "cust_laststatusbygsis", PreviewOrder = -1)]
        public DateTime? LastStatusByGsis { get; set; }
        /// <summary>
        /// Η Απάντηση του <see cref="Customer"/> όσον αφορά στο αν είναι δεκτός στο μητρώο της ΑΑΔΕ.
        /// </summary>
        [ModelAttributes(Field = "cust_statusbygsis", PreviewOrder = -1)]
        public CustomerStatusEnum StatusByGsis { get; set; }
        /// <summary>
        /// Η Ημερομηνία Έναρξης της Δραστηριότητας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_registerstarted")]
        public DateTime? cust_registerstarted { get; set; }
        /// <summary>
        /// Η ημερομηνία Διακοπής της Δραστηριότητας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_registerstopped")]
        public DateTime? cust_registerstopped { get; set; }


        // Fields
        /// <summary>
        /// Έγκριση <see cref="Customer"/> για ψηφιακές υπογραφές.
        /// </summary>
        [ModelAttributes(Field = "cust_agreedigital", PreviewOrder = -1)]
        public DigitalAgreementTypes DigitalAgree { get; set; }


        /// <summary>
        /// Ο λογότυπος του <see cref="Customer"/>
        /// </summary>
        public Image Logo {
            get {
                // The logo is loaded at most once per instance and is then cached in the field.
                // When the database holds no bytes, the built-in Unknown_user image is cached, so
                // later reads never query again, even after a logo is saved.
                if (logo == null) {
                    Dict customer = Conn.SelectRecord(Conn.GetCS(), "Customers", "cust_code = " + this.Code);
                    // Only a non-empty byte array counts as a logo. DBNull, null and zero-length
                    // values all fall through to the default image.
                    if (customer["cust_logo"] is byte[] && ((byte[])customer["cust_logo"]).Length > 0) {
                        logo = Utils.GetImageFromBytes(customer["cust_logo"] as byte[]);
                    }
                    else {
                        logo = Resources.Unknown_user;
                    }
                }
                return logo;
            }
        }

        /// <summary>
        /// Για αριθμητική χρήση
        /// </summary>
        public int cntr_code {
            // A null CountryCode reads as 0, so code that works with numbers never sees null.
            get { return CountryCode ?? 0; }
            set { CountryCode = value; }
        }

        /// <summary>
        /// Ο κωδικός της χώρας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cntr_code", ApiProvider = APIProviderEnum.Yes, ApiDefaultValue = 1)]
        public int? CountryCode { get; set; }

        /// <summary>
        /// Το όνομα της χώρας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cntr_code", UnboundFunction = "CountryString")]
        public string Country { get; set; }

        public List<CustomerTypeEnum> DisableCustomerTypes { get; set; }

        /// <summary>
        /// Unbound <see cref="Country"/> από το κείμενο του <see cref="CountryCode"/>
        /// </summary>
        public string CountryString(object cntr_code, string field) {
            Country = "";
            if (cntr_code is int) {
                // When Data.Countries is null, the Add below is still reached. A code that is
                // missing from the local Countries table also reaches Add, and the row it reads
                // there is the one SelectLocalRecord returned.
                if (Data.Countries == null || !Data.Countries.ContainsKey((int)cntr_code)) {
                    var row = Program.conn.SelectLocalRecord("Countries", "cntr_code = " + (int)cntr_code);
                    // The cache is keyed by the code the row returns, and the lookup on the next
                    // line uses the code that was asked for. The two must match, or the indexer
                    // throws.
                    Data.Countries.Add((int)row["cntr_code"], row["cntr_name"].ToString());
                }
                // A cntr_code that is not boxed as an int, such as a null, DBNull or long value,
                // skips this lookup and leaves Country as "".
                Country = Data.Countries[(int)cntr_code];
            }
            return Country;
        }

        /// <summary>
        /// Ο κωδικός της αρμόδιας Εφορείας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field ="taxa_code", ApiProvider=APIProviderEnum.No)]
        public int? TaxAuthCode { get; set; }
        /// <summary>
        /// Alias of TaxAuthCode. Both names read and write the same value.
        /// </summary>
        public int? taxa_code { get { return TaxAuthCode; } set { TaxAuthCode = value; } }

        /// <summary>
        /// Το όνομα της αρμόδιας Εφορείας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "taxa_code", ApiProvider = APIProviderEnum.No, UnboundFunction = "TaxaStringMethod", PreviewOrder=55)]
        public string TaxAuthorityCode { get; set; }

        public string TaxaStringMethod(object taxa_code, string field) {
            TaxAuthority tax;
            this.TaxAuthorityCode = "";
            // Codes of zero or below, and values that are not ints, give an empty tax office name.
            if (taxa_code is int && (int)taxa_code > 0) {
                // The name is looked up in the in-memory Data.TaxAuthorities list. An unknown code
                // leaves the name as "".
                tax = Data.TaxAuthorities.FirstOrDefault(p => p.Code == (int)taxa_code);
                if (tax != null) {
                    this.TaxAuthorityCode = (string)Data.GetDOYFullNameFromRow(tax);
                }
            }
            return this.TaxAuthorityCode;
        }

        /// <summary>
        /// Η τελευταία έντυπη <see cref="InvoiceIssued"/> του <see cref="Customer"/>
        /// </summary>
        public string LastInvoiceMethod(object data) {
            // An unsaved customer (Code -1 from the default constructor) or a code of zero has no
            // invoices, so no query is run.
            if (this.Code <= 0) return "";
            // The result row is cached after the first query. When the query returns no rows,
            // nothing is cached, so every call queries again and returns null rather than "".
            if (invoicedata == null) {
                Dict[] r = Program.conn.QueryScriptList(String.Format(SqlCeQueries.CustomerLastInvoice, this.Code));

                if (r.Length > 0)
                    invoicedata = r[0];
                else {
                    return null;
                }
            }
            // An empty cached row leaves LastInvoice as it was. The method then returns the
            // earlier value, or null if none was ever set.
            if (invoicedata.Count > 0)
                this.LastInvoice = Program.data.GetInvoiceShortPreview(invoicedata);
            return this.LastInvoice;
        }

        /// <summary>
        /// Συνολικό ποσό χρέωσης του <see cref="Customer"/>
        /// </summary>
        /// <returns>Συνολικό ποσό χρέωσης του <see cref="Customer"/></returns>
        public decimal GetCustomerDebit() {
            // Unsaved customers (Code of zero or below) report zero debit and leave Amount as it
            // is.
            if (this.Code <= 0) return 0;
            Dict[] r = Program.conn.QueryScriptList(String.Format(SqlCeQueries.CustomersDebit, this.Code, -99));

            // Amount is updated only when exactly one summary row comes back. For zero rows or
            // several rows, the previous Amount is returned.
            if (r.Length == 1) {
                // A non-decimal sum, such as DBNull when there are no transactions, is stored as
                // 0.
                this.Amount = r[0]["tcud_sum"] is decimal ? (decimal)r[0]["tcud_sum"] : 0;
            }
            return this.Amount;
        }

        #region unbound fields

        /// <summary>
        /// Η εφαρμογη του <see cref="FullAddress"/>. Ταχυδρομική Διεύθυνση του <see cref="Customer"/> 
        /// </summary>
        public string FullAddressMethod(object address, string field) {
            // Counts carriage returns in Address: an address of three lines ("a\r\nb\r\nc") splits
            // into 3 parts, so newLineCount is 2. When that count is above 1, the postal code is
            // followed by a plain space, with no line break.
            int newLineCount = (this.Address ?? "").Split(new char[] { '\r' }).Length - 1;
            // Each part is added only when it is non-empty, so null or empty fields leave no stray
            // separators. Country must be set before this runs, because it comes from the
            // CountryString unbound function and not from a column.
            FullAddress = (!String.IsNullOrEmpty(Address) ? Address + " " + Environment.NewLine : "") +
                (!String.IsNullOrEmpty(Area) ? Area + " " : "") +
                (!String.IsNullOrEmpty(PostalCode) ? PostalCode + (newLineCount > 1 ? " " : " " + Environment.NewLine) : "") +
                (!String.IsNullOrEmpty(Country) ? Country : "");
            return this.FullAddress;
        }

        /// <summary>
        /// Ορισμός του Ως Εσωτερικού <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_internal", PreviewOrder = -1)]
        public bool Internal { get; set; }

        #region Address fields

        /// <summary>
        /// Η Διεύθυνση του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_address", PreviewOrder=-1)]
        public string Address { get; set; }

        /// <summary>
        /// Ταχυδρομική Διεύθυνση του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_address", UnboundFunction = "FullAddressMethod", Widget = ModelWidgets.Memoedit, PreviewOrder = 150, InvokingOrder=10)]
        public string FullAddress { get; set; }

        /// <summary>
        /// Αν ο <see cref="Customer"/> έχει μια φωτογραφία
        /// </summary>
        public bool HasPhoto { get; set; }

        /// <summary>
        /// Η εφαρμογή του <see cref="Phones"/>. Τηλέφωνα επικοινωνίας του <see cref="Customer"/> 
        /// </summary>
        public string PhonesMethod(object data, string field) {
            string seperator = " / ";
            List<string> phones = new List<string>() { Phone1, Phone2, Phone3 };
            // Empty or null numbers are skipped, so one phone gives "123" and three give "1 / 2 /
            // 3". If all three are empty, the result is "".
            this.Phones = String.Join(seperator, phones.Where(x => !String.IsNullOrEmpty(x)).ToArray());
            return Phones;
        }

        /// <summary>
        /// Το 1ο Τηλέφωνο του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field= "cust_phone1", PreviewOrder = -1)]
        public string Phone1 { get; set; }

        /// <summary>
        /// Το 2ο Τηλέφωνο του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_phone2", PreviewOrder = -1)]
        public string Phone2 { get; set; }

        /// <summary>
        /// Το 3ο Τηλέφωνο του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_phone3", PreviewOrder = -1)]
        public string Phone3 { get; set; }

        /// <summary>
        /// Τα Τηλέφωνα επικοινωνίας του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_phone1", UnboundFunction = "PhonesMethod", PreviewOrder = 140)]
        public string Phones { get; set; }

        /// <summary>
        /// Η Περιοχή του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_area", PreviewOrder=-1)]
        public string Area { get; set; }

        /// <summary>
        /// Ο Ταχυδρομικός Κώδικας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field="cust_zip", PreviewOrder=-1)]
        public string PostalCode { get; set; }

        #endregion

        /// <summary>
        /// Το ΑΦΜ του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_afm", PreviewOrder=50)]
        public virtual string AFM { get; set; }

        /// <summary>
        /// Το Επάγγελμα του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_occupation", PreviewOrder=40)]
        public string Occupation { get; set; }

        /// <summary>
        /// Το Email του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_email", PreviewOrder=60)]
        public string Email { get; set; }
        /// <summary>
        /// Το <see cref="Website"/> του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_website", PreviewOrder = 60)]
        public string Website { get; set; }
        /// <summary>
        /// Το <see cref="Fax"/> του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field="cust_fax", PreviewOrder=60)]
        public string Fax { get; set; }

        /// <summary>
        /// Η διεύθυνση αποστολής παραστατικού του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_shippaddress", PreviewOrder = -1)]
        public string ShippingAddress { get; protected set; }
        
        /// <summary>
        /// Η Περιοχή Αποστολής του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_shipparea", PreviewOrder = -1)]
        public string ShippingArea { get; protected set; }
        
        /// <summary>
        /// Ο Ταχυδρομικός κώδικας διεύθυνσης αποστολής του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_shippzip", PreviewOrder = -1)]
        public string ShippingPostCode { get; protected set; }

        /// <summary>
        /// Η Χώρα διεύθυνσης αποστολής του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_shippcountry", PreviewOrder = -1)]
        public string ShippingCountry { get; protected set; }

        /// <summary>
        /// Ο τρέχον Κωδικός Δραστηριότητας του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_activitycode", PreviewOrder = -1)]
        public string Activity { get; set; }

        /// <summary>
        /// Μέθοδος που υλοποιεί το <see cref="TaxTypeStr"/> Ο τύπος Χαρακτηριμού του <see cref="Customer"/> <see cref="TaxTypeEnum"/>.
        /// </summary>
        public string TaxTypeMethod(object taxtype, string field) {
            // The enum name is passed through MetaData.S, so the stored text follows the current
            // value of TaxType and not the raw field argument.
            this.TaxTypeStr = MetaData.S(this.TaxType.ToString());
            return this.TaxTypeStr;
        }

        /// <summary>
        /// Ο τύπος Χαρακτηριμού του <see cref="Customer"/>
        /// </summary>
        [ModelAttributes(Field = "cust_taxtype", ApiDefaultValue = TaxTypeEnum.Basic, ApiProvider = APIProviderEnum.Yes, PreviewOrder = -1)]
        public TaxTypeEnum TaxType { get; set; }
        
        /// <summary>
        /// Ο τύπος Χαρακτηριμού του <see cref="Customer"/> 
        /// </summary>
        [ModelAttributes(Field = "cust_taxtype", UnboundFunction = "TaxTypeMethod", PreviewOrder = 20)]
        public string TaxTypeStr { get; set; }

        public virtual string Name { get; set; }

        /// <summary>
        /// Τα σχόλια του <see cref="Customer"/> 
        /// </summary>

        [ModelAttributes(Field = "cust_comments", PreviewOrder = 350, Widget = ModelWidgets.Memoedit)]
        public string Notes { get; set; }

        /// <summary>
        /// Συνολικό ποσό του πελάτη.
        /// </summary>
        [ModelAttributes(Field = "tcud_amount", NonUpdatable = true, ModelType = ModelTypes.Currency, PreviewOrder = 420)]
        public decimal Amount { get; set; }

        public int invi_type { get; set; }
        public string invi_intcode { get; set; }
        public DateTime invi_date { get; set; }
        /// <summary>
        /// This is filled by LastInvoiceMethod and is not updated back to the table.
        /// </summary>
        [ModelAttributes(Field="lastinvoice", NonUpdatable=true, Widget=ModelWidgets.LinkEdit, PreviewOrder=430)]
        public string LastInvoice { get; set; }

        /// <summary>
        /// Για <see cref="DevExpress.MailClient.Win.ContactType"/>
        /// </summary>
        public virtual ContactType ContactType { get; set; }
        #endregion

        #endregion

        internal static Customer DecideCustomer(Dict customerCurrent, Dict[] custom) {
            Customer cust = null;
            // cust_isindividual must be present and must parse as an int. A null or non-numeric
            // value throws here.
            CustomerTypeEnum isindividual = (CustomerTypeEnum)int.Parse(customerCurrent["cust_isindividual"].ToString());
            // Every customer type becomes an Individual. Only the private type sets CustomerType
            // explicitly after the base row constructor runs.
            if (isindividual == CustomerTypeEnum.Individual_Private) {
                cust = new Individual(customerCurrent, custom) {
                    CustomerType = CustomerTypeEnum.Individual_Private
                };
            }
            else if (isindividual == CustomerTypeEnum.Individual_Corporate) {
                cust = new Individual(customerCurrent, custom);
            }
            else {
                cust = new Individual(customerCurrent, custom);
            }
            return cust;
        }

        internal static Customer DecideCustomer(DataRow customerCurrent, Dict[] custom) {
            Customer cust = null;
            // Same decision as the Dict overload, but for a DataRow. Keep the two in step.
            CustomerTypeEnum isindividual = (CustomerTypeEnum)int.Parse(customerCurrent["cust_isindividual"].ToString());
            if (isindividual == CustomerTypeEnum.Individual_Private) {
                cust = new Individual(customerCurrent, custom) {
                    CustomerType = CustomerTypeEnum.Individual_Private
                };
            }
            else if (isindividual == CustomerTypeEnum.Individual_Corporate) {
                cust = new Individual(customerCurrent, custom);
            }
            else {
                cust = new Individual(customerCurrent, custom);
            }
            return cust;
        }
    }


}
