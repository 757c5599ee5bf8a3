/*
 * Defines the abstract customer entity stored in the Customers table, with a versions table for
 * auditing; its attributed properties bind to database columns and API fields. It keeps lazy
 * caches that are filled on first read and reused afterwards: the address object, the logo and
 * signature images decoded from stored bytes, the dispatch country and the last-invoice row.
 * Database reads go through Configuration.conn using the SQL templates in the nested Queries
 * class, formatted with the customer code, so most of these helpers return empty or zero for an
 * unsaved customer whose Code is not positive. Voucher types decide which customer types a form
 * may offer: SetCustomerTypes first computes the disabled types and then picks a default selection
 * that depends on them.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.AADE.B2G;
using tornevo.Core.ORM.Model.Attributes;
using System.Drawing;

namespace tornevo.Core.ORM.Model;

/// <summary>
/// Abstract base for the concrete customer kinds, which DecideCustomer builds from raw rows. Each
/// column-mapped property carries a ModelAttributes variant that names its column and says which
/// side (ORM, server, client or API) provides the value.
/// </summary>
[ClassAttributes(TableName = "Customers", TableVersions = "CustomersVersions", IsApiProviderReady = true)]
public abstract class Customer : ORMObjectCustomFieldsSave, IAuditable, ISupportCustomFields
{
    #region B2G

    /// <summary>
    /// AAHT code used to look up the B2G record. A non-blank value here is the only test
    /// IsValidForB2G applies.
    /// </summary>
    [ModelAttributes(Field = "cust_aahtcode", ApiProvider = APIProviderEnum.ORM)]
    public string B2G_AAHTCode { get; set; }
    /// <summary>
    /// Fixed registration name that is the same for every customer whatever is stored;
    /// IsEOPYYCustomer matches against it.
    /// </summary>
    public string B2G_BT44_RegistrationName
    {
        get
        {
            return "ΕΘΝΙΚΟΣ ΟΡΓΑΝΙΣΜΟΣ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ ΥΓΕΙΑΣ (Ε.Ο.Π.Υ.Υ)";
        }
    }
    /// <summary>
    /// True exactly when B2G_AAHTCode has a non-whitespace character; a null, empty or blank code
    /// returns false.
    /// </summary>
    public bool IsValidForB2G()
    {
        if (!string.IsNullOrWhiteSpace(B2G_AAHTCode))
            return true;
        else
            return false;
    }
    /// <summary>
    /// Searches the shared AAHT list for the first record whose Code equals B2G_AAHTCode, and
    /// returns null when no record matches.
    /// </summary>
    public async Task<External.AAHTRecord> GetAAHTRecord()
    {
        return (await PersistentData.ObjectLists.AAHTList()).FirstOrDefault(x => x.Code == B2G_AAHTCode);
    }

    /// <summary>
    /// Returns every value of B2GInvoiceTypeEnum for a B2G-eligible customer and an empty list
    /// otherwise, never null.
    /// </summary>
    public List<B2GInvoiceTypeEnum> GetAvailableB2GInvoiceTypes()
    {
        List<B2GInvoiceTypeEnum> list = new List<B2GInvoiceTypeEnum>();
        if (IsValidForB2G())
        {
            list.AddRange(Enum.GetValues<B2GInvoiceTypeEnum>());
        }
        return list;
    }
    
    /// <summary>
    /// A null argument yields a Result carrying a single error, and Validate is not called;
    /// otherwise the reference data's own Validate result is returned unchanged.
    /// </summary>
    public Result ValidateB2GReferenceData(AADE.B2G.InvoiceReferenceData referenceData)
    {
        Result res = new Result();

        if (referenceData == null)
        {
            res.AddError("Οι παράμετροι B2G δεν μπορούν να είναι κενές");
            return res;
        }
        else
        {
            return referenceData.Validate();
        }
    }

    /// <summary>
    /// Removes dots from the registration name before matching, so the dotted abbreviation in the
    /// name can match the dotless short form; a match on either the short form or the full name
    /// counts.
    /// </summary>
    public bool IsEOPYYCustomer()
    {
        var tmp = B2G_BT44_RegistrationName?.Replace(".", "");
        return (tmp != null &&
               tmp.ContainsNoCase("ΕΟΠΥΥ", false)) ||
               tmp.ContainsNoCase("ΕΘΝΙΚΟΣ ΟΡΓΑΝΙΣΜΟΣ ΠΑΡΟΧΗΣ ΥΠΗΡΕΣΙΩΝ ΥΓΕΙΑΣ", false);
    }

    #endregion

    /// <summary>
    /// Cache behind AddressObject. It is filled on first read and not reset in this class, so later
    /// edits to the address fields do not change the cached object.
    /// </summary>
    private Address address = null;

    #region === Model Properties ===
    [ModelAttributes(Field = "cust_visible", ApiProvider = APIProviderEnum.Server)]
    public override bool Visible { get; set; } = true;

    /// <summary>
    /// Decoded logo cache. SetLogo clears it so that the next LogoOrNull read decodes the new
    /// bytes.
    /// </summary>
    private Image logoornull = null;
    /// <summary>
    /// Holds the fallback image that Logo returns.
    /// </summary>
    private Image logo = null;

    /// <summary>
    /// Decoded signature cache. Nothing in this class clears it, so assigning SignatureImageBytes
    /// after a read leaves the earlier image in place.
    /// </summary>
    private Image signatureImageOrNull = null;

    public const string DefaultAFM = "000000000";
    /// <summary>
    /// First row of the last-invoice query, filled by LastInvoiceMethod and reused on later calls.
    /// </summary>
    private Dict invoicedata = null;
    /// <summary>
    /// Cache behind DispatchCountryFK. It is dropped when DispatchCountryCode no longer matches its
    /// Code.
    /// </summary>
    private Country dispatchcountryfk = null;
    #endregion

    /// <summary>
    /// Code -1 marks a customer that is not yet stored; methods that query by Code return early for
    /// non-positive codes.
    /// </summary>
    public Customer()
    {
        #region Load/Store
        Code = -1;
        #endregion
    }
    /// <summary>
    /// The row-based constructors pass straight to the base loader; the two-argument forms pass
    /// true for keepinternalcopy.
    /// </summary>
    public Customer(System.Data.DataRow row, Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy)
    {
    }
    public Customer(System.Data.DataRow row, Dict[] custom) : this(row, custom, true)
    {
    }

    public Customer(Dict row, Dict[] custom, bool keepinternalcopy) : base(row, custom, keepinternalcopy)
    {
    }
    public Customer(Dict row, Dict[] custom) : this(row, custom, true)
    {
    }

    /// <summary>
    /// Copy constructor: fills this instance from c through Assign, with false as the second
    /// argument.
    /// </summary>
    public Customer(Customer c)
    {
        Assign(c, false);
    }

    public abstract Customer Clone();

    public abstract string FullName { get; }

    /// <summary>
    /// Every custom field is accepted for customers.
    /// </summary>
    public bool IsAllowedCustomField(CustomField customfield)
    {
        return true;
    }

    /// <summary>
    /// The object's descriptive text is its FullName, which the concrete class supplies.
    /// </summary>
    public string ObjectDesctiption()
    {
        return FullName;
    }

    /// <summary>
    /// Visible associates of this customer. LoadChildren fills this list only for a stored customer
    /// loaded on demand.
    /// </summary>
    public List<Associate> Persons { get; set; }

    /// <summary>
    /// Debit movements from the start of the current year, plus a balance row for earlier
    /// movements, filled by LoadChildren.
    /// </summary>
    public List<CustomerTransaction> Transactions { get; set; }

    #region === ORMObject.OthersSet... Methods ===

    /// <summary>
    /// Only the country is resolved as a foreign key, and only when CountryCode is set; the
    /// ondemand flag is not consulted.
    /// </summary>
    public override void LoadForeignKeyObjects(bool ondemand)
    {
        if (this.CountryCode != null)
        {
            LoadCountry();
        }
    }

    /// <summary>
    /// Children load only when Code is positive and ondemand is true; with two bools, the
    /// non-short-circuit &amp; gives the same result as &amp;&amp;.
    /// </summary>
    public override void LoadChildren(bool ondemand)
    {
        if ((Code > 0) & ondemand)
        {
            // Associates are filtered by visibility and by this customer's code, which is written
            // into the where text.
            Persons = (from assoc in Configuration.conn.ORMListObject<Associate>("sale_visible = 1 and cust_code = " + this.Code.ToString())
                       select assoc).ToList();
            // Runs T_CustomerDebit over the range from 1 January of the current year to the end of
            // today. For example, with Now on 15 March 2024, {1} becomes 2024-01-01 00:00:00 and
            // {2} becomes 2024-03-15 23:59:59. The query's second part adds a row with tcud_code 0
            // that holds the balance before that range.
            Transactions = (from p in Configuration.conn.QueryScriptList(string.Format(
                Queries.T_CustomerDebit, Code,
                $"{Configuration.Now:yyyy}-01-01 00:00:00",
               $"{Configuration.Now:yyyy-MM-dd 23:59:59}"))
                            select new CustomerTransaction(p)).ToList();
        }
    }

    /// <summary>
    /// Defaults a missing or non-positive CountryCode to the owner's country and writes that value
    /// back. It then resolves CountryFK from the shared Data.Countries list. When the country is
    /// not in the list, it loads it from the database and adds it to the list, so later lookups
    /// find it there.
    /// </summary>
    public void LoadCountry()
    {
        if (!CountryCode.HasValue || CountryCode.Value <= 0)
            CountryCode = Configuration.OptionsOwnerCountryCode;
        CountryFK = Data.Countries.FirstOrDefault(x => x.Code == CountryCode);
        if (CountryFK == null)
        {
            CountryFK = Configuration.conn.ORMObject<Country>((int)CountryCode, null);
            if (CountryFK != null)
                Data.Countries.Add(CountryFK);
        }
    }
    #endregion

    /// <summary>
    /// Built once from this customer through AddressUtils.GetAddress and kept in the address field.
    /// </summary>
    public Address AddressObject
    {
        get
        {
            if (address == null)
            {
                address = AddressUtils.GetAddress(this);
            }
            return address;
        }
    }

    /// <summary>
    /// Special class made only for cust_isindividual field to show the resource string instead of the int
    /// </summary>
    /// <param name="isindividual"></param>
    /// <returns></returns>
    public string IsIndividualMethod(object isindividual, string field)
    {
        // Unbound handler for the cust_isindividual column. It casts the raw value to
        // CustomerTypeEnum, so the value must be that enum or its boxed underlying integer type.
        // Private and corporate individuals get their own resource strings; every other value,
        // Corporate included, maps to the company text. The result is also stored in
        // IsIndividualStr.
        if ((CustomerTypeEnum)isindividual == CustomerTypeEnum.Individual_Private)
            IsIndividualStr = Resource1.Customer_isindividual_private;
        else
         if ((CustomerTypeEnum)isindividual == CustomerTypeEnum.Individual_Corporate)
            IsIndividualStr = Resource1.Customer_isindividual_corporate;
        else
            IsIndividualStr = Resource1.Customer_iscompany;

        return IsIndividualStr;
    }

    /// <summary>
    /// Primary key, provided by the API. It is negative for unsaved customers, as set by the
    /// parameterless constructor.
    /// </summary>
    [ModelAttributes(Field = "cust_code", ApiProvider = APIProviderEnum.API, Order = 1)]
    [Common("Record's internal code identifier", "Εσωτερικός κωδικός αναγνώρισης εγγραφής")]
    public override int Code { get; set; }

    /// <summary>
    /// Audit columns filled by the server. The version date and the original code are stored in the
    /// CustomersVersions table named in ExtraTable.
    /// </summary>
    [ModelAttributes(Field = "cust_version_id", ApiProvider = APIProviderEnum.Server)]
    public int Audit_VersionId { get; set; }
    [ModelAttributes(Field = "cust_version_datetime", ApiProvider = APIProviderEnum.Server, ExtraTable = "CustomersVersions")]
    public DateTime? Audit_VersionDateTime { get; set; }
    [ModelAttributes(Field = "cust_code_orig", ApiProvider = APIProviderEnum.Server, ExtraTable = "CustomersVersions")]
    public int Audit_CodeOrig { get; set; }

    [ModelAttributesAPI(null, Field = "cust_favourite_user")]
    [Common("User favourite flag", "Ένδειξη επιλογής χρήστη")]
    public int? UserFavourite { get; set; }

    /// <summary>
    /// Branch number that AFMWithBranchId appends to the AFM; it defaults to 0.
    /// </summary>
    [ModelAttributesAPI(null, Field = "cust_branch_id", Order = 50)]
    [Common("Branch identifier for the entity", "Κωδικός υποκαταστήματος")]
    public int BranchId { get; set; } = 0;

    /// <summary>
    /// Maps the same column as IsIndividualStr: this property holds the enum value, and
    /// IsIndividualStr holds its display text.
    /// </summary>
    [ModelAttributesAPI(null, Field = "cust_isindividual")]
    [Common("Customer type classification", "Τύπος συναλλασσόμενου")]
    public CustomerTypeEnum? CustomerType { get; set; }

    /// <summary>
    /// The queries in Queries leave out owner records by filtering on cust_isowner = 0.
    /// </summary>
    [ModelAttributes(Field = "cust_isowner", ApiProvider = APIProviderEnum.Server, Order = 10)]
    public bool IsOwner { get; set; } = false;

    #region === Strings ===
    // isindividual

    [ModelAttributes(Field = "cust_isindividual", UnboundFunction = "IsIndividualMethod", Order = 10)]
    protected string IsIndividualStr { get; set; }

    /// <summary>
    /// IsIndividualStr passed through Translations.S.
    /// </summary>
    protected string IsIndividualLocalStr
    {
        get
        {
            return Translations.S(IsIndividualStr);
        }
    }


    // issales

    [ModelAttributesOther(null, Field = "cust_issales", ApiDefaultValue = true)]
    public bool? IsSales { get; set; }

    [ModelAttributesAPI(null, Field = "cust_type", ApiDefaultValue = EntityTypeEnum.None)]
    [Common("Entity type classification", "Κατηγοριοποίηση τύπου οντότητας")]
    public EntityTypeEnum? EntityType { get; set; }


    /// <summary>
    /// AFM with BranchId as a suffix. It differs from AFMWithBranchId only in the third argument
    /// passed to FormatTextWithSuffix: null here, AFM there.
    /// </summary>
    public string AFMWithBranchIdOrNull
    {
        get => TextUtils.FormatTextWithSuffix(AFM, BranchId, null);
    }

    public string AFMWithBranchId
    {
        get => TextUtils.FormatTextWithSuffix(AFM, BranchId, AFM);
    }

    [ModelAttributesAPINo(null, Field = "cust_intcode")]
    [Common("Internal code for identification", "Εσωτερικός κωδικός")]
    public string IntCode { get; set; }

    [ModelAttributes(Field = "cust_deactivatedafm", ApiProvider = APIProviderEnum.Client)]
    public bool IsDeactivatedAFM { get; set; }

    [ModelAttributes(Field = "cust_laststatusbygsis", ApiProvider = APIProviderEnum.Client)]
    public DateTime? LastStatusByGsis { get; set; }

    [ModelAttributes(Field = "cust_statusbygsis", ApiProvider = APIProviderEnum.Client)]
    public CustomerStatusEnum StatusByGsis { get; set; }

    [ModelAttributes(Field = "cust_registerstarted", ApiProvider = APIProviderEnum.Client)]
    public DateTime? cust_registerstarted { get; set; }

    [ModelAttributes(Field = "cust_registerstopped", ApiProvider = APIProviderEnum.Client)]
    public DateTime? cust_registerstopped { get; set; }

    /// <summary>
    /// The NotifySendMethod value is stored in the cust_agreedigital column.
    /// </summary>
    [ModelAttributesAPI(null, Field = "cust_agreedigital")]
    public NotifySendMethod SendMethod { get; set; }


    #region === cust_logo ===

    /// <summary>
    /// The bytes of the image of the logo
    /// </summary>
    [ModelAttributes(Field = "cust_logo", ApiProvider = APIProviderEnum.Server)]
    public virtual byte[] LogoBytes { get; set; }

    /// <summary>
    /// The image of the logo in an <see cref="Image"/> object
    /// </summary>
    public Image LogoOrNull
    {
        // Decodes LogoBytes once and caches the image. It stays null while no bytes are stored, so
        // each read tries again until bytes appear.
        get
        {
            if (logoornull == null)
            {
                if (HasLogo)
                {
                    logoornull = Imaging.GetImageFromBytes(LogoBytes);
                }
            }
            return logoornull;
        }
    }

    /// <summary>
    /// Is there a <see cref="LogoBytes"/>, or do we need to inform about the missing logo?
    /// </summary>
    public bool HasLogo => LogoBytes != null && LogoBytes.Length > 0;

    /// <summary>
    /// Set the logo from an array of bytes
    /// </summary>
    /// <param name="p"></param>
    public void SetLogo(byte[] p)
    {
        // Clearing the cache first makes the next LogoOrNull read decode the new bytes instead of
        // returning the old image.
        logoornull = null;
        LogoBytes = p;
    }

    /// <summary>
    /// Get the logo of the contact type
    /// </summary>
    public Image Logo
    {
        // When no decoded logo is cached, stores and returns Configuration.Image_Unknown_user.
        // Once logo has been assigned, that stored image is returned on every read, even if a logo
        // is decoded later.
        get
        {
            if (logo != null)
            {
                return logo;
            }
            if (logoornull == null)
            {
                logo = Configuration.Image_Unknown_user;
            }
            return logo;
        }
    }

    #endregion

    #region === cust_signature_image ===

    /// <summary>
    /// The bytes of the image for signature
    /// </summary>
    [ModelAttributes(Field = "cust_signature_image", ApiProvider = APIProviderEnum.Server)]
    public virtual byte[] SignatureImageBytes { get; set; }


    /// <summary>
    /// The image of the signature in an <see cref="Image"/> object
    /// </summary>
    public Image SignatureImageOrNull
    {
        // Decodes SignatureImageBytes once and caches the image, in the same way LogoOrNull does,
        // but no setter here clears this cache.
        get
        {
            if (signatureImageOrNull == null)
            {
                if (HasSignatureImage)
                    signatureImageOrNull = Imaging.GetImageFromBytes(SignatureImageBytes);
            }
            return signatureImageOrNull;
        }
    }

    /// <summary>
    /// Is there a <see cref="SignatureImageBytes"/>, or do we need to inform about the missing logo?
    /// </summary>
    public bool HasSignatureImage => SignatureImageBytes != null && SignatureImageBytes.Length > 0;

    #endregion

    // cntr_code
    public int cntr_code
    {
        // Column-named alias of CountryCode: reading maps null to 0, and writing always stores a
        // non-null value.
        get
        {
            return CountryCode ?? 0;
        }
        set
        {
            CountryCode = value;
        }
    }

    /// <summary>
    /// ManyToOne reference to Country; CountryFK holds the resolved object once LoadCountry has
    /// run.
    /// </summary>
    [ModelAttributesAPI(null, Field = "cntr_code", ApiDefaultValue = 1, RelationshipType = RelationshipType.ManyToOne, ReferencedEntityType = typeof(Country))]
    [Common("Country code association", "Κωδικός χώρας")]
    public int? CountryCode { get; set; }

    // country_fk

    public Country CountryFK { get; set; }

    [ModelAttributesAPIReadOnly(null)]
    public string Country
    {
        get
        {
            // Empty string, not null, when the country has not been resolved.
            return CountryFK != null ? CountryFK.DefaultTranslatedText : "";
        }
    }

    public myDATA.CountryType? GetCountryISO3166_2
    {
        get
        {
            // Null until CountryFK is loaded; after that, the country type that
            // GetCountryType(true) returns.
            if (CountryFK == null)
                return null;
            else
                return CountryFK.GetCountryType(true);
        }
    }

    [ModelAttributesAPINo(null, Field = "cust_country_text")]
    [Common("Country name in text format", "Όνομα χώρας σε κείμενο")]
    public string CountryText { get; set; }

    [ModelAttributesAPINo(null, Field = "taxa_code")]
    [Common("Tax authority code", "Κωδικός φορολογικής αρχής")]
    public int? TaxAuthCode { get; set; }

    [ModelAttributesAPINo(null, Field = "cust_taxa_text")]
    [Common("Tax authority name", "Όνομα φορολογικής αρχής")]
    public virtual string TaxAuthorityText { get; set; }

    /// <summary>
    /// Setter for DOY Code
    /// </summary>
    public int? taxa_code { get { return TaxAuthCode; } set { TaxAuthCode = value; } }

    /// <summary>
    /// Display text for the tax authority. TaxaStringMethod fills it from the same taxa_code column
    /// that TaxAuthCode holds.
    /// </summary>
    [ModelAttributes(Field = "taxa_code", ApiProvider = APIProviderEnum.ORM, UnboundFunction = "TaxaStringMethod", Order = 55)]
    public string TaxAuthorityCode { get; set; }

    public string TaxaStringMethod(object taxa_code, string field)
    {
        // Reset first, so a missing, non-int, non-positive or unknown code yields an empty string
        // rather than the earlier text.
        TaxAuthorityCode = "";
        if (taxa_code is int && (int)taxa_code > 0)
        {
            // Looks the authority up in the shared Data.TaxAuthorities list, without a database
            // call.
            TaxAuthority val = Data.TaxAuthorities.FirstOrDefault(p => p.Code == (int)taxa_code);
            if (val != null)
            {
                TaxAuthorityCode = (String)Data.GetDOYFullNameFromRow(val);
            }
        }
        return TaxAuthorityCode;
    }

    /// <summary>
    /// Returns an empty string for an unsaved customer. Otherwise it queries the latest invoice
    /// once and caches the row in invoicedata. When the query returns no row, the result is null
    /// and nothing is cached, so the next call queries again.
    /// </summary>
    public string LastInvoiceMethod(object data)
    {
        int invi_type;
        if (this.Code <= 0)
            return "";
        if (invoicedata == null)
        {
            Dict[] arr = Configuration.conn.QueryScriptList(string.Format(Queries.CustomerLastInvoice, Code));
            if (arr.Length > 0)
                invoicedata = arr[0];
            else
            {
                return null;
            }
        }
        // Because of the left joins, a customer without invoices still gets a row, with null
        // invoice columns; the int check skips that row and LastInvoice keeps its previous value.
        // Otherwise the voucher type builds the preview from the date, the series name and the
        // internal code.
        if (invoicedata.Count > 0 && invoicedata["invi_type"] is int)
        {
            invi_type = (int)invoicedata["invi_type"];
            LastInvoice = PersistentData.ObjectLists.GetVoucherType(invi_type).GetInvoiceShortPreview(invoicedata["invi_date"] as DateTime?, invoicedata["vtse_name"] as String, invoicedata["invi_intcode"] as string);
        }
        return LastInvoice;
    }

    /// <summary>
    /// Sums debit minus credit over the customer's visible debit rows, leaving out rows tied to
    /// excludeinvoice. cstring is passed through to the query call. The sum is stored in Amount,
    /// and a non-decimal value such as a null sum sets 0. When the query does not return exactly
    /// one row, Amount keeps its prior value, and an unsaved customer returns 0 without touching
    /// Amount.
    /// </summary>
    public decimal GetCustomerDebit(int excludeinvoice = -99, string cstring = null)
    {
        if (this.Code <= 0)
            return 0;
        Dict[] data = Configuration.conn.QueryScriptList(string.Format(Queries.CustomersDebit, Code, excludeinvoice), null, cstring);
        if (data.Length == 1)
        {
            Amount = (data[0]["tcud_sum"] is decimal) ? (decimal) data[0]["tcud_sum"] : 0;
        }
        return Amount;
    }

    /// <summary>
    /// SQL templates filled with string.Format. Each placeholder such as {0} is replaced by a value
    /// the caller supplies, so literal braces cannot appear in this text.
    /// </summary>
    public static class Queries
    {
        /// <summary>
        /// {0} is the customer code and {1} the invoice code whose rows are left out. Rows with no
        /// invoice are always included.
        /// </summary>
        public static string CustomersDebit =
            @"
select 
sum(tcud_debit - tcud_credit) as tcud_sum
from [T_CustomersDebit]
where cust_code = {0} and tcud_visible = 1 and (invi_code is null or invi_code <> {1})";

        /// <summary>
        /// {0} is the customer code. The latest invoice is any invoice whose date equals the
        /// customer's maximum visible invoice date, so several invoices sharing that date give
        /// several rows; LastInvoiceMethod uses the first one.
        /// </summary>
        public static string CustomerLastInvoice =
            @"
select 
C.cust_code, 
-- C.cust_name, 
-- C.cust_firstname, 
-- C.cust_lastname,
Ilast.invi_code,
Ilast.invi_intcode,
VTS.vtse_name,
L.lval_name,
L.lval_code,
Ilast.invi_type,
Ilast.invi_date

    from [Customers] as C
    left join [Invoices] as Ilast on Ilast.cust_code = C.cust_code and Ilast.invi_date in 
            (select max(invi_date) from [Invoices] as I2 where I2.invi_visible = 1 and I2.cust_code = C.cust_code)
    left join [VoucherTypeSeries] as VTS on VTS.vtse_code = Ilast.vtse_code
    
	left join [ListOfValues] as L on L.lval_code = Ilast.invi_type
    where cust_isowner = 0 and cust_visible = 1 and C.cust_code = {0}";

        /// <summary>
        /// {0} is the customer code, and {1} and {2} are the start and end of the range. The first
        /// part returns each movement in the range with a running balance: T2 collects the same
        /// customer's visible rows that are undated, dated earlier, or on the same date with a code
        /// not greater, and counts each one only when it has no invoice or a visible invoice. The
        /// second part adds a single row with tcud_code 0 that sums everything undated or before
        /// {1}. Movements whose voucher type has transaction type 4 in both type columns are left
        /// out.
        /// </summary>
        public static string T_CustomerDebit =
            @"
SELECT      T1.tcud_code,
            T1.tcud_debit,
            T1.tcud_credit,
            T1.tcud_date,
            T1.invi_code,
            I.invi_intcode,
            VTS.vtse_name,
            I.invi_type,
            RIC.invi_code as invi_code_lastrelative,
            IRIC.invi_type as invi_type_lastrelative,
            I.invi_variationtype,
            I.invi_manual,
            sum(CASE WHEN T2.invi_code IS NULL OR I_T2.invi_code IS NOT NULL
                THEN T2.tcud_debit - T2.tcud_credit ELSE 0 END) as tcud_sum
FROM        [T_CustomersDebit] as T1
LEFT JOIN   [T_CustomersDebit] as T2
ON          T1.cust_code = T2.cust_code
-- AND       (T2.tcud_date <= T1.tcud_date or T2.tcud_date is NULL)
AND         (T2.tcud_date is null or (T2.tcud_date < T1.tcud_date)
  OR          ((T2.tcud_date = T1.tcud_date) and T2.tcud_code <= T1.tcud_code))
AND         T2.tcud_visible = 1
LEFT JOIN   [Invoices] as I_T2
ON          I_T2.invi_code = T2.invi_code
AND         I_T2.invi_visible = 1
JOIN        [Invoices] as I
ON          I.invi_code = T1.invi_code
AND         I.invi_visible = 1
LEFT JOIN   [VoucherTypeSeries] as VTS
ON          VTS.vtse_code = I.vtse_code
LEFT JOIN   [VoucherTypes] as VT
ON          VT.vtyp_code = I.invi_type
LEFT JOIN   [RelativeInvoices] as RIC
            /* the latest cancel or credit */
ON          I.invi_code = RIC.invi_code2
AND         RIC.invr_type <= 3
AND         RIC.invr_visible = 1
AND         RIC.invr_islatestfinal = 1
LEFT JOIN   [Invoices] as IRIC
ON          IRIC.invi_code = RIC.invi_code
WHERE       T1.cust_code = {0}
AND         T1.tcud_visible = 1
AND         T1.tcud_date >= '{1}'
AND         T1.tcud_date < '{2}'
AND         (VT.vtyp_transactiontype not in (4) OR VT.vtyp_transactiontype_other not in (4))
GROUP BY    T1.tcud_code,
            T1.tcud_debit,
            T1.tcud_credit,
            T1.tcud_date,
            T1.invi_code,
            I.invi_intcode,
            VTS.vtse_name,
            I.invi_type,
            RIC.invi_code,
            IRIC.invi_type,
            I.invi_variationtype,
            I.invi_manual
UNION
SELECT      0 as tcud_code,
            null as tcud_debit,
            null as tcud_credit,
	    null as tcud_date,
            0 as invi_code,
            null as invi_intcode,
            null as vtse_name,
            null as invi_type,
            null as invi_code_lastrelative,
            null as invi_type_lastrelative,
            0 as invi_variationtype,
            NULL as invi_manual,
            sum(T1.tcud_debit - T1.tcud_credit) as tcud_sum
FROM        [T_CustomersDebit] as T1
LEFT JOIN   [Invoices] as I       -- left because we have invi_code = null for ypoloipo pelath
ON          I.invi_code = T1.invi_code
AND         I.invi_visible = 1 
LEFT JOIN   [VoucherTypes] as VT
ON          VT.vtyp_code = I.invi_type
WHERE       T1.cust_code = {0}
AND         T1.tcud_visible = 1
AND         (T1.tcud_date < '{1}'
AND           (VT.vtyp_transactiontype not in (4) OR VT.vtyp_transactiontype_other not in (4))
OR          T1.tcud_date is null)

ORDER BY    tcud_date desc
";

        /// <summary>
        /// Customer list with balance columns. The placeholders {0}, {1}, {2}, {5} and {6} each sit
        /// at the start of a line or condition, so the text the caller supplies decides how those
        /// parts read. {3} splits the balance into a previous and a current amount at a date, and
        /// {4} is an upper date bound on the joined debit rows. Amounts count only rows without an
        /// invoice or with a visible one, and the lastinvoice column comes back as an empty string.
        /// </summary>
        public static string CustomersList =
            @" 
    select 
 C.cust_code, 
C.cust_visible,
C.cust_name, 
C.cust_firstname, 
C.cust_lastname,
C.cust_taxtype,
C.cust_internal,
C.cust_intcode,
sum(case when T.invi_code is null or IT.invi_code is not null then (T.tcud_debit - T.tcud_credit) else 0 end) as tcud_amount,
{2}sum(case when (tcud_date is null or tcud_date < '{3}') and (T.invi_code is null or IT.invi_code is not null) then (T.tcud_debit - T.tcud_credit) else 0 end) as tcud_amount_previous,
{2}sum(case when tcud_date >= '{3}' and (T.invi_code is null or IT.invi_code is not null) then (T.tcud_debit - T.tcud_credit) else 0 end) as tcud_amount_current,
C.cust_isindividual,
cust_issales,
cust_address,
cust_area,
cust_zip,
cust_phone1,
cust_phone2,
cust_phone3,
cust_email,
cust_amka,
cust_afm,
{6}C.cntr_code,
cntr_name,
cntr_vatin_prefix,
cntr_inEU,
taxa_code,
cust_occupation,
cust_website,
cust_fax,
-- prof_code,
-- cust_reducedtax_area,
-- acti_code,
cust_activitycode,
cust_atnumber,
cust_commercialTitle,
cust_registerstarted,
cust_registerstopped,
cust_deactivatedafm,
cust_statusbygsis,
cust_title,
cust_agreedigital,
cust_comments,
cust_shippaddress,
cust_shipparea,
cust_shippzip,
cust_shippcountry,
C.cntr_code_dispatch,
cust_aahtcode,
'' as lastinvoice

    from [Customers] as C
    left join [T_CustomersDebit] as T on T.cust_code = C.cust_code and T.tcud_visible = 1
      {2}and (tcud_date is NULL or tcud_date < '{4}')
    left join [Invoices] as IT on IT.invi_code = T.invi_code and IT.invi_visible = 1
    left join [Countries] as CNTR on C.cntr_code = CNTR.cntr_code and CNTR.cntr_visible = 1
    where cust_isowner = 0 and cust_visible = 1
      {5}and cust_intcode > 0
      {0}and C.cust_issales = 1
      {1}and C.cust_issales = 0

    group by
C.cust_code,
C.cust_visible,
C.cust_name, 
C.cust_firstname, 
C.cust_lastname,
C.cust_intcode,
C.cust_taxtype,
C.cust_internal,
C.cust_isindividual,
cust_issales,
cust_address,
cust_area,
cust_zip,
cust_phone1,
cust_phone2,
cust_phone3,
cust_email,
cust_amka,
cust_afm,
{6}C.cntr_code,
cntr_name,
cntr_vatin_prefix,
cntr_inEU,
taxa_code,
cust_occupation,
cust_website,
cust_fax,
-- prof_code,
-- cust_reducedtax_area,
-- acti_code,
cust_activitycode,
cust_atnumber,
cust_commercialTitle,
cust_registerstarted,
cust_registerstopped,
cust_deactivatedafm,
cust_statusbygsis,
cust_title,
cust_agreedigital,
cust_comments,
cust_shippaddress,
cust_shipparea,
cust_shippzip,
cust_shippcountry,
C.cntr_code_dispatch,
cust_aahtcode";
    }

    /// <summary>
    /// Display text for the phones, computed by PhonesMethod for the cust_phone1 column.
    /// </summary>
    [ModelAttributes(Field = "cust_phone1", UnboundFunction = "PhonesMethod", Order = 140)]
    public string Phones { get; set; }

    /// <param name="data"></param>
    /// <returns></returns>
    public string PhonesMethod(object data, string field)
    {
        // Joins the non-empty phones with " / ": for example, Phone1 "210" and Phone3 "699" with
        // Phone2 empty give "210 / 699", and all three empty give an empty string. The arguments
        // are ignored, and the result is also stored in Phones.
        Phones = String.Join(" / ", new List<string>()
        {
            Phone1,
            Phone2,
            Phone3,
        }.Where(x => !String.IsNullOrEmpty(x)).ToArray());
        return Phones;
    }

    #region === ORM properties ===

    [ModelAttributes(Field = "cust_internal", ApiProvider = APIProviderEnum.Client)]
    public bool Internal { get; set; }

    [ModelAttributesAPI(null, Field = "cust_address")]
    [Common("Primary address", "Κύρια διεύθυνση")]
    public virtual string Address { get; set; }
    /// <summary>
    /// Built from the address, the area, the postal code and the resolved country name, which stays
    /// empty until CountryFK is loaded.
    /// </summary>
    [ModelAttributesAPIReadOnly(null, _Widget = 1, Order = 150, InvokingOrder = 10)]
    public string FullAddress { get => AddressUtils.ConcatFullAddress(Address, Area, PostalCode, Country); }
    public string FullShippingAddress
    {
        get
        {
            // Uses the dispatch country's name only when that country resolves and is not Greek;
            // otherwise it falls back to the free-text ShippingCountry. For example, a Greek
            // dispatch country yields the ShippingCountry text, which may itself be empty.
            var country = (DispatchCountryCode != null && DispatchCountryFK != null && !DispatchCountryFK.IsGreek) ? DispatchCountry : "";
            if (country == "") country = ShippingCountry;
            return AddressUtils.ConcatFullAddress(ShippingAddress, ShippingArea, ShippingPostalCode, country);
        }
    }
    public bool HasPhoto { get; set; }

    [ModelAttributesAPINo(null, Field = "cust_gencommregistry")]
    [Common("General commercial registry", "Γενικό εμπορικό μητρώο")]
    public virtual string GenCommRegistry { get; set; }


    [ModelAttributesAPI(null, Field = "cust_phone1")]
    [Common("Primary phone number", "Κύριος αριθμός τηλεφώνου")]
    public virtual string Phone1 { get; set; }

    [ModelAttributesAPI(null, Field = "cust_phone2")]
    [Common("Secondary phone number", "Δευτερεύων αριθμός τηλεφώνου")]
    public string Phone2 { get; set; }

    [ModelAttributesAPI(null, Field = "cust_phone3")]
    [Common("Tertiary phone number", "Τρίτος αριθμός τηλεφώνου")]
    public string Phone3 { get; set; }

    [ModelAttributesAPI(null, Field = "cust_area")]
    [Common("Area or city location", "Περιοχή ή πόλη")]
    public virtual string Area { get; set; }

    [ModelAttributesAPI(null, Field = "cust_zip")]
    [Common("Postal code", "Ταχυδρομικός κώδικας")]
    public virtual string PostalCode { get; set; }

    /// <summary>
    /// Tax number, combined with BranchId by the two AFMWithBranchId properties.
    /// </summary>
    [ModelAttributes(Field = "cust_afm", Order = 50)]
    public virtual string AFM { get; set; }

    [ModelAttributesAPI(null, Field = "cust_occupation", Order = 40)]
    [Common("The occupation of the entity.")]
    public virtual string Occupation { get; set; }


    [ModelAttributesAPI(null, Field = "cust_email", Order = 60)]
    [Common("Email address", "Διεύθυνση email")]
    public virtual string Email { get; set; }

    [ModelAttributesAPI(null, Field = "cust_website", Order = 60)]
    [Common("Website URL", "URL ιστοσελίδας")]
    public virtual string Website { get; set; }

    [ModelAttributesAPI(null, Field = "cust_fax", Order = 60)]
    [Common("Fax number", "Αριθμός φαξ")]
    public virtual string Fax { get; set; }

    [ModelAttributesAPI(null, Field = "cust_shippaddress")]
    [Common("Shipping address", "Διεύθυνση αποστολής")]
    public string ShippingAddress { get; set; }

    [ModelAttributesAPI(null, Field = "cust_shipparea")]
    [Common("Shipping area", "Περιοχή αποστολής")]
    public string ShippingArea { get; set; }

    [ModelAttributesAPI(null, Field = "cust_shippzip")]
    [Common("Shipping postal code", "Ταχυδρομικός κώδικας αποστολής")]
    public string ShippingPostalCode { get; set; }

    [ModelAttributesAPI(null, Field = "cust_shippcountry")]
    [Common("Shipping country", "Χώρα αποστολής")]
    public string ShippingCountry { get; set; }

    /// <summary>
    /// Resolves the dispatch country only from the shared Data.Countries list, never from the
    /// database. The cache is dropped when DispatchCountryCode changes to a different code. When
    /// DispatchCountryCode becomes null, the country cached earlier is still returned.
    /// </summary>
    public Country DispatchCountryFK
    {
        get
        {
            if (dispatchcountryfk != null && DispatchCountryCode != null &&
                dispatchcountryfk.Code != DispatchCountryCode)
                dispatchcountryfk = null;
            if (DispatchCountryCode != null && dispatchcountryfk == null)
            {
                dispatchcountryfk = Data.Countries.FirstOrDefault(x => x.Code == DispatchCountryCode);
            }
            return dispatchcountryfk;
        }
    }

    [ModelAttributesAPI(null, Field = "cntr_code_dispatch")]
    [Common("Dispatch country code", "Κωδικός χώρας αποστολής")]
    public int? DispatchCountryCode { get; set; }

    [ModelAttributesAPIReadOnly(null)]
    public string DispatchCountry
    {
        get
        {
            // Empty string when the dispatch country cannot be resolved.
            return DispatchCountryFK != null ? DispatchCountryFK.DefaultTranslatedText : "";
        }
    }
    

    [ModelAttributesAPI(null, Field = "cust_activitycode")]
    [Common("Activity code", "Κωδικός δραστηριότητας")]
    public string Activity { get; set; }


    [ModelAttributesAPI(null, Field = "cust_taxtype", ApiDefaultValue = TaxTypeEnum.Basic)]
    [Common("Tax type classification", "Κατηγοριοποίηση φορολογικού τύπου")]
    public TaxTypeEnum TaxType { get; set; }
    
    public virtual String Name { get; set; }

    [ModelAttributesAPI(null, Field = "cust_comments", Order = 350, _Widget = 1)]
    [Common("Notes and comments", "Σημειώσεις και σχόλια")]
    public string Notes { get; set; }

    /// <summary>
    /// Balance loaded from the tcud_amount column of the list query and overwritten by
    /// GetCustomerDebit.
    /// </summary>
    [ModelAttributes(Field = "tcud_amount", ApiProvider = APIProviderEnum.Client, NonUpdatable = true, Order = 420)]
    public decimal Amount { get; set; }

    public int invi_type { get; set; }

    public string invi_intcode { get; set; }

    public DateTime invi_date { get; set; }

    /// <summary>
    /// Preview text set by LastInvoiceMethod.
    /// </summary>
    [ModelAttributes(Field = "lastinvoice", ApiProvider = APIProviderEnum.Client, NonUpdatable = true, _Widget = 2, Order = 430)]
    public string LastInvoice { get; set; }

    #endregion

    #endregion

    public virtual ContactType ContactType { get; set; }

    /// <summary>
    /// Parses cust_isindividual from its string form, so a null or non-numeric value throws. Every
    /// branch builds an Individual; only the private case sets CustomerType after construction,
    /// which replaces whatever value the row loader set.
    /// </summary>
    public static Customer DecideCustomer(Dict customerCurrent, Dict[] custom = null)
    {
        Customer customerCurrentVarCastTo = null;
        var customerType = (CustomerTypeEnum)int.Parse(customerCurrent["cust_isindividual"].ToString());

        if (customerType == CustomerTypeEnum.Individual_Private)
            customerCurrentVarCastTo = new Individual(customerCurrent, custom) { CustomerType = CustomerTypeEnum.Individual_Private };
        else
        if (customerType == CustomerTypeEnum.Individual_Corporate)
            customerCurrentVarCastTo = new Individual(customerCurrent, custom);
        else
            customerCurrentVarCastTo = new Individual(customerCurrent, custom);
        return customerCurrentVarCastTo;
    }

    /// <summary>
    /// Same decision as the Dict overload, taking a DataRow as the source.
    /// </summary>
    public static Customer DecideCustomer(System.Data.DataRow customerCurrent, Dict[] custom)
    {
        Customer customerCurrentVarCastTo = null;
        var customerType = (CustomerTypeEnum)int.Parse(customerCurrent["cust_isindividual"].ToString());

        if (customerType == CustomerTypeEnum.Individual_Private)
            customerCurrentVarCastTo = new Individual(customerCurrent, custom) { CustomerType = CustomerTypeEnum.Individual_Private };
        else
        if (customerType == CustomerTypeEnum.Individual_Corporate)
            customerCurrentVarCastTo = new Individual(customerCurrent, custom);
        else
            customerCurrentVarCastTo = new Individual(customerCurrent, custom);
        return customerCurrentVarCastTo;
    }

    /// <summary>
    /// The order matters: SetSelectedCustomerType reads DisableCustomerTypes, which
    /// SetDisabledCustomerTypes fills first.
    /// </summary>
    public void SetCustomerTypes(VoucherType voucherType)
    {
        SetDisabledCustomerTypes(voucherType);
        SetSelectedCustomerType(voucherType);
    }

    /// <summary>
    /// Βασικό ορισμένο type που θα έχει selected το combo.
    /// </summary>
    public CustomerTypeEnum SelectedCustomerType { get; set; } 



    private void SetSelectedCustomerType(VoucherType voucherType)
    {
        // Default
        var selectedType = CustomerTypeEnum.Corporate;
        // The rules come from the voucher type that GetFirstInitialOrThis returns: its initial
        // type, or the voucher type itself.
        voucherType = voucherType.GetFirstInitialOrThis();
        // A null disabled list is treated as empty, so this method still works without a prior
        // SetDisabledCustomerTypes call.
        var disabled = DisableCustomerTypes ?? new List<CustomerTypeEnum>();
        var allowed = voucherType.AllowedCustomerTypes;

        // First rule: the three listed voucher kinds select Individual_Private when it is allowed
        // and not disabled. Second rule: TIM or TPY keep Corporate when Corporate is not disabled.
        // Otherwise, when any type is disabled, the first still-enabled type in the order
        // Corporate, Individual_Corporate, Individual_Private is chosen. When all three are
        // disabled, or none is disabled and no rule matches, Corporate remains.
        if (allowed.Contains(CustomerTypeEnum.Individual_Private) && !disabled.Contains(CustomerTypeEnum.Individual_Private) &&
            (voucherType.IsCommon(VoucherTypeCommon.ALS) || voucherType.IsCommon(VoucherTypeCommon.APY) ||
            voucherType.IsCommon(VoucherTypeCommon.TitlosKtisisMiYpoxreos)))
            selectedType = CustomerTypeEnum.Individual_Private;
        else 
        if (!disabled.Contains(CustomerTypeEnum.Corporate) &&
            (voucherType.IsCommon(VoucherTypeCommon.TIM) || voucherType.IsCommon(VoucherTypeCommon.TPY)))                
            selectedType = CustomerTypeEnum.Corporate;
        // else αν υπάρχει stop one one type then choose the other.
        else if (disabled.Any())
        {
            var r = new CustomerTypeEnum[] { CustomerTypeEnum.Corporate, CustomerTypeEnum.Individual_Corporate, CustomerTypeEnum.Individual_Private };
            foreach (var type in r)
                if (!disabled.Contains(type))
                {
                    selectedType = type;
                    break;
                }
        }        

        SelectedCustomerType = selectedType;
    }

    /// <summary>
    /// Απαγορευμένοι τύποι πελάτη με βάση το είδους
    /// </summary>
    public List<CustomerTypeEnum> DisableCustomerTypes { get; set; }

    /// <summary>
    /// Starts from all three types and removes each allowed one, so the disabled list is the
    /// complement of AllowedCustomerTypes. Duplicates in the allowed list do no harm, because
    /// Remove returns false for an item that is already gone. For example, allowing only Corporate
    /// leaves Individual_Corporate and Individual_Private disabled.
    /// </summary>
    private void SetDisabledCustomerTypes(VoucherType voucherType)
    {
        var all = new List<CustomerTypeEnum>() {
            CustomerTypeEnum.Corporate,
            CustomerTypeEnum.Individual_Corporate,
            CustomerTypeEnum.Individual_Private
        };

        var allowed = voucherType.GetFirstInitialOrThis().AllowedCustomerTypes;
        foreach (var item in allowed)
            all.Remove(item);
        DisableCustomerTypes = all;
    }
}
