/*
 * Exposes invoices, their lines and payments to the API as subclasses of the ORM models, and
 * provides request and response models for invoice searches. Most setters do more than store a
 * value: each one also writes the ORM field that the base class persists. Assigning a party fills
 * its foreign key and code. Assigning line or payment lists rebuilds the base Items and Payments
 * lists. Setting the invoice type resolves VoucherType, and myDATA category or purpose codes are
 * looked up in ObjectLists_MyData to fill the matching ORM codes. The search request carries a
 * DynamoDB table, an index and PartiQL conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.ProviderService;

namespace tornevo.Core.ProviderService;

#region Invoice

[ClassAttributes(TableName = "Invoices", IsApiProviderReady = true)]
public class Invoice : ORM.Model.Invoice, DataTypes.Entities.Interfaces.IAPI_RequestBody
{
    #region 1_Fields

    /// <summary>
    /// Backing field for InvoiceType; its setter also recomputes VoucherType, so this field and
    /// VoucherType stay paired.
    /// </summary>
    private InvoiceType? invoiceType;

    /// <summary>
    /// True only when the invoice was built from a database row through the Dict constructor; it
    /// decides whether on-demand loading is allowed and whether the customer must be loaded
    /// eagerly.
    /// </summary>
    private bool isDataLoaded = false;
    private string invoiceNumber;
    private List<InvoiceItem> lines;
    private List<InvoicePayment> paymentLines;
    private Party customer;
    private Party otherEntity;

    #endregion

    #region 2_Constructors

    /// <summary>
    /// Defaults for an invoice created empty, for example from an API request body: it is manual,
    /// signs on manual, counts as a sale, and TaxType starts at 10.
    /// </summary>
    public Invoice()
    {
        Manual = true;
        ShowSignatureOnManual = true;
        IsSales = true;
        TaxType = 10;
    }

    /// <summary>
    /// Marks the object as loaded, so later LoadChildren and LoadForeignKeyObjects calls may pass
    /// ondemand through to the base.
    /// </summary>
    public Invoice(Dict row, Dict[] custom)
        : base(row, custom)
    {
        isDataLoaded = true;
    }

    #endregion

    #region 3_Properties

    /// <summary>
    /// Retail customers, or a blank stored name, fall back to the base name; otherwise the stored
    /// customername wins, so a non-retail invoice with customername "X" returns "X".
    /// </summary>
    public override string CustomerName =>
        IsRetailCustomer || string.IsNullOrWhiteSpace(customername) ? base.CustomerName : customername;

    #endregion

    #region 5_Methods

    public override void LoadChildren(bool ondemand)
    {
        // The non-short-circuit & gives ondemand to the base only for row-loaded invoices; an
        // invoice built in memory always passes false.
        base.LoadChildren(isDataLoaded & ondemand);
    }

    public override void LoadForeignKeyObjects(bool ondemand)
    {
        // An invoice built in memory has only CustomerCode, so the Party is loaded first, before
        // the base resolves the other foreign keys.
        if (!isDataLoaded)
        {
            LoadCustomer();
        }

        base.LoadForeignKeyObjects(isDataLoaded & ondemand);
    }

    public override void LoadCustomer(bool forceReload = false)
    {
        // Only a positive code triggers a load; with a null, zero or negative code, Customer keeps
        // whatever was assigned. customercountry is cleared before the new customer is assigned.
        if (CustomerCode > 0)
        {
            customercountry = null;
            Customer = LoadCustomerInner<Party>(forceReload);
        }
    }

    public override void LoadOtherEntity(bool forceReload = false)
    {
        if (OtherEntityCode > 0)
        {
            // Same lookup as the customer, but keyed explicitly by OtherEntityCode.
            OtherEntity = LoadCustomerInner<Party>(forceReload, OtherEntityCode);
        }
    }

    #endregion

    #region Model Properties

    /// <summary>
    /// Party Details of the Customer
    /// </summary>
    [Common("Customer details", "Στοιχεία πελάτη")]
    [ModelAttributesAPI(ApiProvider = APIProviderEnum.Generic)]
    public Party Customer
    {
        get => customer;
        set
        {
            customer = value;
            // Keeps CustomerFK pointing at the same Party. CustomerCode is adopted from the party
            // only when it is null or negative and the party code is positive: with CustomerCode
            // null and party Code 42 it becomes 42, but a CustomerCode of 0 is left as 0.
            CustomerFK = customer;

            if (CustomerCode is null or < 0 && customer?.Code > 0) CustomerCode = customer.Code;
        }
    }

    /// <summary>
    /// Party Details of the Issuer <br></br>
    /// If the issuer is the current company, the element can be omitted
    /// </summary>
    [Common("Issuer details", "Στοιχεία εκδότη")]
    [ModelAttributesAPI(ApiProvider = APIProviderEnum.Generic)]
    public Party Issuer { get; set; }


    /// <summary>
    /// Party Details of the Other Entity in the voucher
    /// </summary>
    [Common("Other entity details", "Στοιχεία συσχετιζόμενης οντότητας")]
    [ModelAttributesAPI(ApiProvider = APIProviderEnum.Generic)]
    public Party OtherEntity
    {
        get => otherEntity;
        set
        {
            otherEntity = value;
            // Mirrors the Customer setter: OtherEntityFK follows the party, and OtherEntityCode is
            // copied only when it is null or negative and the party code is positive.
            OtherEntityFK = otherEntity;

            if (OtherEntityCode is null or < 0 && otherEntity?.Code > 0) OtherEntityCode = otherEntity.Code;
        }
    }


    /// <summary>
    /// Invoice Line Items
    /// </summary>
    [Common("Invoice line items", "Γραμμές παραστατικού")]
    [ModelAttributesAPI]
    public List<InvoiceItem> Lines
    {
        get => lines;
        set
        {
            // A null list becomes empty. Items is rebuilt as a new list holding the same item
            // objects, so items later added to Lines are not in Items unless Lines is assigned
            // again.
            lines = value ?? new List<InvoiceItem>();
            Items = new List<ORM.Model.InvoiceItem>();
            Items.AddRange(lines);
        }
    }


    /// <summary>
    /// Payment Lines
    /// </summary>
    [Common("Payment lines", "Γραμμές πληρωμής")]
    [ModelAttributesAPI]
    public List<InvoicePayment> PaymentLines
    {
        get => paymentLines;
        set
        {
            // Unlike Lines, a null value stays null here, while Payments still becomes an empty
            // list.
            paymentLines = value;
            Payments = new List<ORM.Model.InvoicePayment>();
            if (paymentLines?.Any() == true) Payments.AddRange(paymentLines);
        }
    }

    public override VoucherType GetVoucherType(int? type = null)
    {
        // The base result wins. When the base returns null, InvoiceType must be set, because
        // InvoiceType.Value throws on a null nullable.
        return base.GetVoucherType(type)
               ?? ORM.Model.VoucherType.GetFromInvoiceType(InvoiceType.Value);
    }


    /// <summary>
    /// Invoice Type.
    /// </summary>
    [Common("Invoice type", "Τύπος παραστατικού")]
    [ModelAttributesAPINo]
    public InvoiceType? InvoiceType
    {
        get => invoiceType;
        set
        {
            invoiceType = value;
            if (invoiceType is not null)
            {
                // The region details refine which voucher type matches the invoice type. When no
                // voucher type matches, or the type is cleared, VoucherType is 0.
                CountryRegionKind? region = ORM.Model.VoucherType.GetInvoiceRegionDetails(invoiceType.Value);
                VoucherType = ORM.Model.VoucherType.GetFromInvoiceType(invoiceType.Value, region)?.Code ?? 0;
            }
            else VoucherType = 0;
        }
    }


    /// <summary>
    /// Numeric Code of the InvoiceType
    /// </summary>
    [Common("Invoice type code", "Κωδικός τύπου παραστατικού")]
    [ModelAttributesAPI]
    public string InvoiceTypeCode
    {
        // Translates through InvoiceTypes.ToName; gives null when no type is set or the type has
        // no name entry.
        get => InvoiceType != null && InvoiceTypes.ToName.ContainsKey(InvoiceType.Value)
            ? InvoiceTypes.ToName[InvoiceType.Value]
            : null;
        set
        {
            // A null or unknown code is ignored, so the current InvoiceType stays as it was rather
            // than being cleared.
            if (value != null && InvoiceTypes.ToInvoiceType.ContainsKey(value))
                InvoiceType = InvoiceTypes.ToInvoiceType[value];
        }
    }

    [Common("Invoice number", "Αριθμός παραστατικού")]
    [ModelAttributesAPIYes]
    public string InvoiceNumber
    {
        get => invoiceNumber;
        set
        {
            // InternalCode is kept equal to the invoice number, so the base model sees the API
            // number.
            invoiceNumber = value;
            InternalCode = value;
        }
    }

    /// <summary>
    /// Unique Invoice Identification
    /// </summary>
    [ProviderUBL("BT-1",
        "Μοναδικός Αριθμός Ηλεκτρονικού Τιμολογίου:\nΑΦΜ ΕΚΔΟΤΗ|ΗΜΕΡΟΜΗΝΙΑ ΕΚΔΟΣΗΣ|Α/Α ΕΓΚΑΤΑΣΤΑΣΗΣ|ΕΙΔΟΣ ΠΑΡΑΣΤΑΤΙΚΟΥ|ΣΕΙΡΑ|ΑΑ")]
    public string InvoiceId => GetInvoiceId(this);

    /// <summary>
    /// Read-only alias: the issue date reported for BT-2 is always SignDate.
    /// </summary>
    [ProviderUBL("BT-2", "Invoice issue date")]
    public DateTime IssueDate => SignDate;

    /// <summary>
    /// ID of the Previous invoice
    /// </summary>
    [ProviderUBL("BT-25", "Preceding Invoices's ID (BT-1)")]
    public string PrecedingInvoiceNumber { get; set; }


    public string DespatchDocument { get; set; }

    /// <summary>
    /// Linked Provider
    /// </summary>
    public Provider<ORM.Model.Invoice> Provider { get; set; }

    public string AuthenticationCode { get; set; }

    #endregion

    #region myDATA

    /// <summary>
    /// Mark Authenticated by MyData
    /// </summary>
    [Common("Correlated invoice's MARK", "ΜΑΡΚ Συσχετιζόμενου παραστατικού")]
    [ModelAttributesAPI]
    public string CorrelatedInvoice { get; set; }


    /// <summary>
    /// Required only if an invoice had is cancelled but it has been corrected and re issued ("mylCorrectedInvoice")
    /// or if an invoice was issued prior to a service (payment, provision of service) ("mylDownPayment"))
    /// </summary>
    [Common("Correlated invoice type", "Τύπος συσχετιζόμενου παραστατικού")]
    [ModelAttributesAPI]
    public InvoiceType? CorrelatedInvoiceType { get; set; }


    /// <summary>
    /// Collection of - Combination of VatExemptionCategories and Correlated invoices 
    /// </summary>
    public CorrelatedInvoiceInfo[] correlatedInvoiceInfo { get; set; }

    [Common("Transmission type", "Τύπος μετάδοσης")]
    [ModelAttributesAPI]
    public TransmissionTypes TransmissionType { get; set; }

    [Common("Invoice language override", "Γλώσσα εκτυπωτικού παραστατικού")]
    [ModelAttributesAPI]
    public CultureNamesEnum? InvoiceTemplateLanguage { get; set; }

    /// <summary>
    /// Backing field; the setter below also pushes the matching country code into two ORM fields.
    /// </summary>
    private CountryType? dispatchCountryISO3166_2;

    /// <summary>
    /// Dispatch/VAT country for OSS scenario (distance sales).
    /// </summary>
    [ModelAttributesAPI]
    [Common("Dispatch/VAT country for OSS scenario (ISO 3166-2)",
        "Χώρα παράδοσης/απόδοσης ΦΠΑ για OSS (ISO 3166-2)")]
    public CountryType? DispatchCountryISO3166_2
    {
        get => dispatchCountryISO3166_2;
        set
        {
            dispatchCountryISO3166_2 = value;
            // A null value, or a value with no matching entry in Data.Countries, is stored but
            // leaves DispatchCountryCode and VATCountryCode unchanged; a match sets both to the
            // same country code.
            if (value != null)
            {
                // Countries are matched by comparing GetCountryType(true) with the value; the
                // first match is used.
                Country country =
                    Data.Countries.FirstOrDefault(x => x.GetCountryType(true) == value);
                if (country != null)
                {
                    DispatchCountryCode = country.Code;
                    VATCountryCode = country.Code;
                }
            }
        }
    }
    
    private string movePurpose;
    
    
    [Common("Move purpose", "Σκοπός μεταφοράς")]
    [ModelAttributesAPI]
    public string MovePurpose
    {
        get => movePurpose;
        set
        {
            movePurpose = value;
            // Free text is matched by name in the ShippingPurpose list. Non-empty text that
            // matches nothing falls back to the entry with myDATA code "19". Null or empty text
            // that matches nothing leaves ShippingPurpose null.
            LOVValue_MyData value2 = ObjectLists_MyData.GetLOVMyDATAFromName(MyDataListTypesEnum.ShippingPurpose, movePurpose);
            ShippingPurpose = value2?.ORMCode;
            if (!ShippingPurpose.HasValue && !string.IsNullOrEmpty(movePurpose))
            {
                LOVValue_MyData value3 = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ShippingPurpose, "19");
                ShippingPurpose = value3?.ORMCode;
            }
        }
    }
    
    [Common("Other move purpose title", "Τίτλος άλλου σκοπού μεταφοράς")]
    [ModelAttributesAPI]
    public string OtherMovePurposeTitle { get; set; }

    public static string GetInvoiceId(Invoice inv)
    {
        // Joins six parts with "|" in the order given in the BT-1 description: issuer AFM, issue
        // date as dd/MM/yyyy, branch number ("0" when none), type code, series and number.
        return TextUtils.ToText(new[]
        {
            inv.Owner?.AFM, //AFM ΕΚΔΟΤΗ
            inv.IssueDate.ToString("dd/MM/yyyy"), //ΗΜΕΡΟΜΗΝΙΑ ΕΚΔΟΣΗΣ
            inv.InvoiceOwnerBranchId?.ToString() ?? "0", //Α/Α ΕΓΚΑΤΑΣΤΑΣΗΣ
            inv.InvoiceTypeCode, //ΕΙΔΟΣ ΠΑΡΑΣΤΑΤΙΚΟΥ
            inv.SeriesNum, //ΣΕΙΡΑ
            inv.InvoiceNumber //ΑΑ
        }, "|");
    }

    public Result SetInitialOfCredit(Invoice initialOfThis)
    {
        // A null argument returns a Result with one error. Otherwise a credit relation to the
        // initial invoice is registered only once: after checkedforrelatives is set, later calls
        // add nothing and return an empty Result.
        Result res = new Result();

        if (initialOfThis == null)
        {
            res.AddError("Initial invoice cannot be null");
        }
        else
        {
            if (!checkedforrelatives)
            {
                transformrelations.Add(new TransformInvoiceRelation(TransformInvoiceEnum.Credit,
                    RelationInvoiceEnum.Credit, null, initialOfThis));
                checkedforrelatives = true;
            }
        }

        return res;
    }

    public override string RelativeVoucherTypeNameAndIntCode()
    {
        // Delegates unchanged to the base implementation.
        return base.RelativeVoucherTypeNameAndIntCode();
    }

    /// <summary>
    /// Cached list entry that the getter reads back; it is set or cleared together with
    /// ReverseDeliveryNotePurpose.
    /// </summary>
    private LOVValue_MyData reverseDeliveryNotePurposeLOVMyData = null;

    /// <summary>
    /// Purpose of Issuing the Reverse Delivery into myDATA
    /// </summary>
    [Common("Reverse delivery note purpose", "Αιτία Έκδοσης Αντίστροφης Διακίνησης (Κωδικός myDATA)")]
    [ModelAttributesAPI]
    public int? ReverseDeliveryNotePurposeMyData
    {
        get
        {
            // Returns the entry's myDATA code parsed as an int; gives null when no entry is cached
            // or the code is not numeric.
            if (reverseDeliveryNotePurposeLOVMyData != null &&
                int.TryParse(reverseDeliveryNotePurposeLOVMyData.MyDataCode, out int code)) return code;

            return null;
        }
        set
        {
            // Only a code found in the ReverseDeliveryNotePurpose list is kept. A null or unknown
            // value, such as 99 with no entry, clears both the cache and
            // ReverseDeliveryNotePurpose, so the getter then returns null.
            if (value.HasValue)
            {
                LOVValue_MyData mydata = ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ReverseDeliveryNotePurpose,
                    value.Value.ToString());
                if (mydata != null)
                {
                    reverseDeliveryNotePurposeLOVMyData = mydata;
                    ReverseDeliveryNotePurpose = mydata.ORMCode;
                    return;
                }
            }

            reverseDeliveryNotePurposeLOVMyData = null;
            ReverseDeliveryNotePurpose = null;
        }
    }

    /// <summary>
    /// Holds either an explicitly assigned ship-to or the address computed by the getter; once
    /// non-null it is returned as is.
    /// </summary>
    private string providerShipTo = null;

    private string baseShipTo => base.Shipto;

    /// <summary>
    /// Lazily computed flag; after the first IsDeliveryNote() call it is never recomputed, even if
    /// the invoice type changes later.
    /// </summary>
    private bool? isDeliveryNote = null;

    public bool IsDeliveryNote()
    {
        // The invoice counts as a delivery note when IsDeliveryNote(true) returns null, and the
        // ??= stores that answer on the first call.
        return isDeliveryNote ??= IsDeliveryNote(true) is null;
    }

    public override string Shipto
    {
        get
        {
            // Resolution order: an assigned or cached value first, then the base value for
            // invoices that are not delivery notes, then the customer's shipping address, then the
            // base value again.
            if (providerShipTo is not null) return providerShipTo;

            if (!IsDeliveryNote()) return baseShipTo;

            AddressType shippingAddress = CustomerFK?.GetShippingAddressType();
            if (shippingAddress is not null)
            {
                // The formatted shipping address is cached, so later customer changes do not alter
                // it unless Shipto is set to null.
                providerShipTo = AddressUtils.ToString(shippingAddress);
                return providerShipTo;
            }

            return base.Shipto;
        }
        // Assigning null drops the cached value, so the next read resolves the address again.
        set => providerShipTo = value;
    }

    #endregion
}

#endregion

#region InvoiceItem

[ClassAttributes(TableName = "InvoiceItems", IsApiProviderReady = true)]
public class InvoiceItem : ORM.Model.InvoiceItem
{
    /// <summary>
    /// Each category field keeps the myDATA number as given, while its setter writes the translated
    /// ORM code into the matching *Code property.
    /// </summary>
    private int? vatExemptionCategory;

    private int? stampDutyPercentCategory;
    private int? withheldPercentCategory;
    private int? otherTaxesPercentCategory;
    private int? feesPercentCategory;
    private string itemCodename;

    public InvoiceItem()
    {
    }

    [ModelAttributesAPI]
    public string ItemCodename
    {
        get => itemCodename;
        set => itemCodename = value;
    }

    /// <summary>
    /// Reason for not implying VAT 
    /// </summary>
    [ModelAttributesAPI]
    public int? VatExemptionCategory
    {
        get => vatExemptionCategory;
        set
        {
            // The number is looked up by its string form; a null value gives an empty string. When
            // nothing matches, VatExemptionCategoryCode keeps its previous value, so clearing the
            // category does not by itself clear the code.
            vatExemptionCategory = value;
            LOVValue_MyData vatexMyData =
                ObjectLists_MyData.GetFromMydata(ORM.Model.myDATA.MyDataListTypesEnum.VatExemption,
                    vatExemptionCategory.ToString());
            if (vatexMyData != null) VatExemptionCategoryCode = vatexMyData.ORMCode;
        }
    }

    [ModelAttributesAPI]
    public bool? UseTaxCategory
    {
        get => base.UseTaxCategory;
        // A null input is stored as false, so reading back after setting null gives false.
        set => base.UseTaxCategory = value ?? false;
    }

    [ModelAttributesAPI]
    public bool? NotVAT195
    {
        // Reports true only when the flag is set and null otherwise; setting null or false clears
        // the flag.
        get => NOT_VAT_195 ? true : null;
        set => NOT_VAT_195 = value ?? false;
    }

    [ModelAttributesAPI]
    public string ClassificationCategory { get; set; }

    [ModelAttributesAPI]
    public string ClassificationType { get; set; }

    /// <summary>
    /// Fees
    /// </summary>
    [ModelAttributesAPI]
    public int? FeesPercentCategory
    {
        get => feesPercentCategory;
        set
        {
            // Same translation pattern as VatExemptionCategory, using the Fees list; an unmatched
            // value leaves FeesPercentCategoryCode unchanged.
            feesPercentCategory = value;
            LOVValue_MyData feesMyData = ObjectLists_MyData.GetFromMydata(ORM.Model.myDATA.MyDataListTypesEnum.Fees,
                feesPercentCategory.ToString());
            if (feesMyData != null) FeesPercentCategoryCode = feesMyData.ORMCode;
        }
    }

    /// <summary>
    /// Other Taxes
    /// </summary>
    [ModelAttributesAPI]
    public int? OtherTaxesPercentCategory
    {
        get => otherTaxesPercentCategory;
        set
        {
            // Same pattern with the OtherTaxes list; an unmatched value leaves
            // OtherTaxesPercentCategoryCode unchanged.
            otherTaxesPercentCategory = value;
            LOVValue_MyData otherTaxesMyData = ObjectLists_MyData.GetFromMydata(
                ORM.Model.myDATA.MyDataListTypesEnum.OtherTaxes,
                otherTaxesPercentCategory.ToString());
            if (otherTaxesMyData != null) OtherTaxesPercentCategoryCode = otherTaxesMyData.ORMCode;
        }
    }

    /// <summary>
    /// Withheld Amount
    /// </summary>
    [ModelAttributesAPI]
    public int? WithheldPercentCategory
    {
        get => withheldPercentCategory;
        set
        {
            // Same pattern with the Withheld list; an unmatched value leaves
            // WithheldPercentCategoryCode unchanged.
            withheldPercentCategory = value;
            LOVValue_MyData withheldMyData = ObjectLists_MyData.GetFromMydata(
                ORM.Model.myDATA.MyDataListTypesEnum.Withheld,
                withheldPercentCategory.ToString());
            if (withheldMyData != null) WithheldPercentCategoryCode = withheldMyData.ORMCode;
        }
    }

    /// <summary>
    /// Tax stamp Duty
    /// </summary>
    [ModelAttributesAPI]
    public int? StampDutyPercentCategory
    {
        get => stampDutyPercentCategory;
        set
        {
            // Same pattern with the StampDuty list; an unmatched value leaves
            // StampDutyPercentCategoryCode unchanged.
            stampDutyPercentCategory = value;
            LOVValue_MyData stampDutyMyData = ObjectLists_MyData.GetFromMydata(tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum.StampDuty,
                stampDutyPercentCategory.ToString());
            if (stampDutyMyData != null) StampDutyPercentCategoryCode = stampDutyMyData.ORMCode;
        }
    }
    
    [ModelAttributesAPI]
    public override string OtherMeasurementUnitTitle{get;set;}
    
    [ModelAttributesAPI]
    public override int? OtherMeasurementUnitQuantity{get;set;}

    internal override bool? IncludeInTotalQuantity()
    {
        // Services, and items with MeasurementUnit 8, are left out of the total quantity. The
        // method returns false for them and true for every other item, and never returns null.
        bool fItem = IsService == true || (MeasurementUnit is int && MeasurementUnit.Value == 8);

        return !fItem;
    }

    public bool IsZeroRate()
    {
        // Exact comparison of the line's Tax with the RateValue of the zero VAT rate.
        return ObjectLists.GetZeroVATRate().RateValue == Tax;
    }
}

#endregion

#region InvoicePayment

public class InvoicePayment : ORM.Model.InvoicePayment
{
    /// <summary>
    /// Single source for both PaymentType and the read-only PaymentMethod override.
    /// </summary>
    private PaymentMethodTypesEnum paymentType;

    public InvoicePayment()
    {
    }

    [ModelAttributesAPIYes]
    public PaymentMethodTypesEnum PaymentType
    {
        get => paymentType;
        set
        {
            paymentType = value;
            // PaymentMethod is also computed from paymentType in its getter, so the two always
            // agree.
            PaymentMethod = Invoices.GetPaymentType(paymentType);
        }
    }


    /// <summary>
    /// Bank Transaction Number (When using PaymentMethodTypesEnum.deposit)
    /// </summary>
    [ModelAttributesAPI] public string Signature { get; set; }


    /// <summary>
    /// Read-only on the API side and bound to the "ipay_type" field; its value always comes from
    /// the current PaymentType.
    /// </summary>
    [ModelAttributesAPIReadOnly(Field = "ipay_type")] public override PaymentTypesEnum PaymentMethod => Invoices.GetPaymentType(paymentType);
    [ModelAttributesAPI] public DateTimeOffset CreationTimestamp { get; set; }
}

#endregion

#region InvoiceSearchAuthCodeRequest

/// <summary>
/// API request model for querying invoices using myDATA Authentication Code
/// </summary>
[ProviderClass(APISchemaKind.RequestModel, "InvoiceSearchAuthCodeRequest",
    "Request model used to query invoice by Authentication Code",
    "Παράμετροι αναζήτησης τιμολογίου μέσω κωδικού αυθεντικοποίησης", IsApiProviderReady = true)]
public class InvoiceSearchAuthCodeRequest : ORM.Model.ORMObject, DataTypes.Entities.Interfaces.IAPI_RequestBody
{
    public InvoiceSearchAuthCodeRequest()
    {
    }

    public InvoiceSearchAuthCodeRequest(string authenticationCode)
    {
        AuthenticationCode = authenticationCode;
    }

    /// <summary>
    /// Provider Authentication Code
    /// </summary>
    [ModelQueryPropertyAttribute(expectedCountMin: 0, expectedCountMax: 1, ApiProvider = APIProviderEnum.Provider, Order = 30)]
    [Common("The unique authentication code assigned to the invoice by myDATA",
        "Η συμβολοσειρά αυθεντικοποίησης παρόχου που έχει εκχωρηθεί στο τιμολόγιο από το myDATA")]
    public string AuthenticationCode { get; set; }
}

#endregion

#region InvoiceSearchRequest

/// <summary>
/// API request model for querying Invoices
/// </summary>
[ProviderClass(APISchemaKind.RequestModel, "InvoiceSearchRequest",
    "Request model used to query invoices by various parameters",
    "Παράμετροι αναζήτησης τιμολογίων μέσω διαφόρων κριτηρίων", IsApiProviderReady = true)]
public class InvoiceSearchRequest : DataTypes.InvoiceSearchRequestBase, DataTypes.Entities.Interfaces.IAPI_RequestBody
{
    public InvoiceSearchRequest()
    {
    }

    /// <summary>
    /// The table name is the stage's default DynamoDB table, so the stage chosen decides which
    /// table the search reads.
    /// </summary>
    public InvoiceSearchRequest(string authenticationCode, StageEnum stageKind) : this()
    {
        AuthenticationCode = authenticationCode;
        TableName = DynamoDB.DynamoDBTables.GetDefaultTable(stageKind).Name;
    }

    /// <summary>
    /// Builds a conditions-based search; nextToken carries the DynamoDB continuation token of a
    /// previous page, and invoiceMark is stored unchanged.
    /// </summary>
    public InvoiceSearchRequest(CondsList conds, string tablename, string indexname = null,
        string nextToken = null, string invoiceMark = null) : this()
    {
        Conditions = conds;
        TableName = tablename;
        IndexName = indexname;
        NextToken = nextToken;
        InvoiceMark = invoiceMark;
    }

    [ModelAttributesAPI]
    [InternalCommon("Used for specifying the target DynamoDB table for the invoice search",
        "Χρησιμοποιείται για τον καθορισμό του πίνακα DynamoDB στον οποίο θα γίνει η αναζήτηση τιμολογίων")]
    public string TableName { get; set; }

    [ModelAttributesAPI]
    [InternalCommon("Used for specifying the target DynamoDB index for the invoice search",
        "Χρησιμοποιείται για τον καθορισμό του ευρετηρίου DynamoDB στο οποίο θα γίνει η αναζήτηση τιμολογίων")]
    public string IndexName { get; set; }

    public string PartiSQLTableFullName(StageEnum stage)
    {
        // Quotes TableName for use in a PartiQL statement.
        return Aws.DynamoDBTable.EnsureQuotedName(TableName);
    }

    public string PartiSQLIndexFullName(StageEnum stageKind)
    {
        // Gives null when no index is set; otherwise the table and index are combined through
        // EnsureTableName.
        return IndexName is null
            ? null
            : Aws.DynamoDBTable.EnsureTableName(TableName, IndexName);
    }


    [ModelAttributesAPI(AdditionalField = "Timestamp", Order = 10)]
    [Common("The starting date for filtering invoices", "Η αρχική ημερομηνία αναζήτησης των τιμολογίων.",
        Example = "yyyy-MM-dd")]
    public override DateTime? InvoiceDateFrom { get; set; }

    [ModelAttributesAPI(AdditionalField = "Timestamp", Order = 11)]
    [Common("The ending date for filtering invoices", "Η τελική ημερομηνία αναζήτησης των τιμολογίων.",
        Example = "yyyy-MM-dd")]
    public override DateTime? InvoiceDateTo { get; set; }

    public override TResultConds GetConditionsForParameter<TResultConds>(string parameterName, ORM.Enums.MatchOp op,
        string value)
    {
        // Wraps the single parameter condition in an And group. The as cast returns null when
        // TResultConds is not compatible with PartiQLConds.
        PartiQLConds partiqlConds = new PartiQLConds(ORM.Enums.CondOp.And, new[]
        {
            new PartiQLCond()
            {
                FieldName = parameterName,
                Op = op,
                Value = value
            }
        });
        return partiqlConds as TResultConds;
    }
}

#endregion

#region InvoiceSearchResponse

[ClassAttributes(IsApiProviderReady = true)]
public class InvoiceSearchResponse
{
    public InvoiceSearchResponse()
    {
    }

    [ModelAttributesAPI]
    public string Content { get; set; }
}

#endregion
