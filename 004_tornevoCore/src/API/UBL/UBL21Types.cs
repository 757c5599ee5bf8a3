/*
 * Turns an invoice model into UBL XML through attributes alone. Basic components wrap one value as
 * element text, plus optional attributes such as currencyID, schemeID, unitCode or name.
 * Aggregates nest them under the InvoiceType root, and each property picks the cac or cbc
 * namespace. A null member or null array writes no element, which is how the constructors drop
 * optional parts. Amount text depends on static state in Assign: the default currency is read when
 * an amount is built, and the amount format when it is serialized. The XmlIgnore members only
 * supply tax-category keys for grouping and are never written.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.myDATA.UBL;

namespace tornevo.Core.API.UBL
{
    /// <summary>
    /// The UBL 2.1 invoice (EN 16931) elements UBLBuilder fills, as XmlSerializer classes in the
    /// order of the UBL schema. The constructors take the values in the order UBLBuilder hands them
    /// to Assign.New (which builds the elements through Activator).
    /// </summary>
    public static class UBLNamespaces
    {
        /// <summary>
        /// Default namespace of the root element: InvoiceType's XmlRoot uses it, so the document
        /// element is Invoice in this namespace.
        /// </summary>
        public const string Invoice = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
        /// <summary>
        /// Every element property below takes either this aggregate namespace or the basic one
        /// through its XmlElement attribute, so a component's qualified name depends only on that
        /// attribute.
        /// </summary>
        public const string Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
        public const string Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        public const string StandardBusinessDocumentHeader = "http://www.unece.org/cefact/namespaces/StandardBusinessDocumentHeader";
    }

    #region Basic components (cbc)

    /// <summary>
    /// Identifier text with an optional schemeID. XmlSerializer writes no attribute for a null
    /// schemeID, so an identifier built from a value alone comes out as plain text.
    /// </summary>
    public class IdentifierType
    {
        public IdentifierType() { }
        public IdentifierType(string value, string schemeID = null) { Value = value; this.schemeID = schemeID; }
        [XmlAttribute] public string schemeID { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Single text value. The subclasses below differ only in type, because the element name comes
    /// from the property that holds them.
    /// </summary>
    public class TextType
    {
        public TextType() { }
        public TextType(string value) { Value = value; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Code text with an optional name attribute. Among the constructors here only
    /// PaymentMeansCodeType's sets name, and a null name is not written.
    /// </summary>
    public class CodeType
    {
        public CodeType() { }
        public CodeType(string value) { Value = value; }
        [XmlAttribute] public string name { get; set; }
        [XmlText] public string Value { get; set; }
    }

    /// <summary>
    /// Amount with its currency. The text is written with the metadata's amount format (two
    /// decimals by default).
    /// </summary>
    public class AmountType
    {
        public AmountType() { }
        /// <summary>
        /// A null currencyID is replaced by Assign.DefaultCurrencyID at construction time, so that
        /// default must be set before amounts are built; changing it later does not touch amounts
        /// already made.
        /// </summary>
        public AmountType(decimal value, string currencyID) { ValueDecimal = value; this.currencyID = currencyID ?? Assign.DefaultCurrencyID; }
        [XmlAttribute] public string currencyID { get; set; }
        /// <summary>
        /// The decimal itself is not written; only the formatted Value text below reaches the XML.
        /// </summary>
        [XmlIgnore] public decimal ValueDecimal { get; set; }
        [XmlText]
        public string Value
        {
            // Formatted at serialization time. With Assign.UBLMetadata set, its AmountToString
            // decides the text; without it the fallback keeps two decimals with a dot, e.g. 12.5
            // becomes "12.50" and 3.456 becomes "3.46".
            get => Assign.UBLMetadata?.AmountToString(ValueDecimal) ?? ValueDecimal.ToString("0.00", CultureInfo.InvariantCulture);
            // Used when XML is read back. It parses with the invariant culture, so "12.50" gives
            // 12.50m whatever the machine's locale; null text throws ArgumentNullException and
            // non-numeric text throws FormatException.
            set => ValueDecimal = decimal.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// These amount subclasses add nothing but a distinct type per element. They serialize as
    /// AmountType does and pass both arguments straight to its constructor, currency fallback
    /// included.
    /// </summary>
    public class AmountType2 : AmountType { public AmountType2() { } public AmountType2(decimal value, string currencyID) : base(value, currencyID) { } }
    public class LineExtensionAmountType : AmountType { public LineExtensionAmountType() { } public LineExtensionAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class AllowanceTotalAmountType : AmountType { public AllowanceTotalAmountType() { } public AllowanceTotalAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class ChargeTotalAmountType : AmountType { public ChargeTotalAmountType() { } public ChargeTotalAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class TaxExclusiveAmountType : AmountType { public TaxExclusiveAmountType() { } public TaxExclusiveAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class TaxInclusiveAmountType : AmountType { public TaxInclusiveAmountType() { } public TaxInclusiveAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class PrepaidAmountType : AmountType { public PrepaidAmountType() { } public PrepaidAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class PayableRoundingAmountType : AmountType { public PayableRoundingAmountType() { } public PayableRoundingAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class PayableAmountType : AmountType { public PayableAmountType() { } public PayableAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class TaxAmountType : AmountType { public TaxAmountType() { } public TaxAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class TaxableAmountType : AmountType { public TaxableAmountType() { } public TaxableAmountType(decimal value, string currencyID) : base(value, currencyID) { } }
    public class PriceAmountType : AmountType { public PriceAmountType() { } public PriceAmountType(decimal value, string currencyID) : base(value, currencyID) { } }

    /// <summary>
    /// Of these identifier subclasses only EndpointIDType's constructor takes a schemeID. The
    /// others' constructors leave it null, so those identifiers are written without the attribute.
    /// </summary>
    public class IDType : IdentifierType { public IDType() { } public IDType(string value) : base(value) { } }
    public class CustomizationIDType : IdentifierType { public CustomizationIDType() { } public CustomizationIDType(string value) : base(value) { } }
    public class CompanyIDType : IdentifierType { public CompanyIDType() { } public CompanyIDType(string value) : base(value) { } }
    public class EndpointIDType : IdentifierType { public EndpointIDType() { } public EndpointIDType(string value, string schemeID) : base(value, schemeID) { } }

    /// <summary>
    /// DataType "date" makes XmlSerializer write only the date part, as yyyy-MM-dd; any time of day
    /// in Value is dropped from the XML.
    /// </summary>
    public class IssueDateType
    {
        public IssueDateType() { }
        public IssueDateType(DateTime value) { Value = value; }
        [XmlText(DataType = "date")] public DateTime Value { get; set; }
    }

    /// <summary>
    /// Same date-only output as IssueDateType, for the delivery date.
    /// </summary>
    public class ActualDeliveryDateType
    {
        public ActualDeliveryDateType() { }
        public ActualDeliveryDateType(DateTime value) { Value = value; }
        [XmlText(DataType = "date")] public DateTime Value { get; set; }
    }

    /// <summary>
    /// Each code subclass passes its text unchanged to CodeType and leaves name unset.
    /// </summary>
    public class InvoiceTypeCodeType : CodeType { public InvoiceTypeCodeType() { } public InvoiceTypeCodeType(string value) : base(value) { } }
    /// <summary>
    /// The code text is the CurrencyType member's name as ToString gives it, so the written
    /// currency code is exactly that enum name.
    /// </summary>
    public class DocumentCurrencyCodeType : CodeType { public DocumentCurrencyCodeType() { } public DocumentCurrencyCodeType(CurrencyType currency) : base(currency.ToString()) { } }
    public class DocumentTypeCodeType : CodeType { public DocumentTypeCodeType() { } public DocumentTypeCodeType(string value) : base(value) { } }
    public class IdentificationCodeType : CodeType { public IdentificationCodeType() { } public IdentificationCodeType(string value) : base(value) { } }

    /// <summary>
    /// Payment means code (UNCL 4461) with its name.
    /// </summary>
    public class PaymentMeansCodeType : CodeType { public PaymentMeansCodeType() { } public PaymentMeansCodeType(string value, string name) : base(value) { this.name = name; } }

    /// <summary>
    /// Each text subclass stores its string as is. A null string still gives an element, just with
    /// no text, so a caller that wants no element must pass a null object instead.
    /// </summary>
    public class NoteType : TextType { public NoteType() { } public NoteType(string value) : base(value) { } }
    public class NameType : TextType { public NameType() { } public NameType(string value) : base(value) { } }
    public class DescriptionType : TextType { public DescriptionType() { } public DescriptionType(string value) : base(value) { } }
    public class RegistrationNameType : TextType { public RegistrationNameType() { } public RegistrationNameType(string value) : base(value) { } }
    public class StreetNameType : TextType { public StreetNameType() { } public StreetNameType(string value) : base(value) { } }
    public class AdditionalStreetNameType : TextType { public AdditionalStreetNameType() { } public AdditionalStreetNameType(string value) : base(value) { } }
    public class CityNameType : TextType { public CityNameType() { } public CityNameType(string value) : base(value) { } }
    public class PostalZoneType : TextType { public PostalZoneType() { } public PostalZoneType(string value) : base(value) { } }
    public class CountrySubentityType : TextType { public CountrySubentityType() { } public CountrySubentityType(string value) : base(value) { } }
    public class TelephoneType : TextType { public TelephoneType() { } public TelephoneType(string value) : base(value) { } }
    public class ElectronicMailType : TextType { public ElectronicMailType() { } public ElectronicMailType(string value) : base(value) { } }
    public class AllowanceChargeReasonType : TextType { public AllowanceChargeReasonType() { } public AllowanceChargeReasonType(string value) : base(value) { } }
    public class TaxExemptionReasonType : TextType { public TaxExemptionReasonType() { } public TaxExemptionReasonType(string value) : base(value) { } }
    public class URIType : TextType { public URIType() { } public URIType(string value) : base(value) { } }

    /// <summary>
    /// Written by XmlSerializer's own invariant decimal formatting, not through the metadata format
    /// that amounts use.
    /// </summary>
    public class PercentType
    {
        public PercentType() { }
        public PercentType(decimal value) { Value = value; }
        [XmlText] public decimal Value { get; set; }
    }

    /// <summary>
    /// Quantity with its unit code as an attribute; a null unitCode writes no attribute.
    /// </summary>
    public class InvoicedQuantityType
    {
        public InvoicedQuantityType() { }
        public InvoicedQuantityType(decimal value, string unitCode) { Value = value; this.unitCode = unitCode; }
        [XmlAttribute] public string unitCode { get; set; }
        [XmlText] public decimal Value { get; set; }
    }

    #endregion

    #region Aggregate components (cac)

    /// <summary>
    /// XmlSerializer writes elements in property declaration order, so this order is the output
    /// order and moving a property reorders the XML. Null properties are skipped.
    /// </summary>
    [XmlRoot("Invoice", Namespace = UBLNamespaces.Invoice)]
    public class InvoiceType
    {
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public CustomizationIDType CustomizationID { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IDType ID { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IssueDateType IssueDate { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public InvoiceTypeCodeType InvoiceTypeCode { get; set; }
        /// <summary>
        /// An array with XmlElement is flattened: each NoteType becomes its own sibling cbc:Note
        /// with no wrapper element, and a null or empty array writes none. The same holds for every
        /// array property below.
        /// </summary>
        [XmlElement("Note", Namespace = UBLNamespaces.Cbc)] public NoteType[] Note { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public DocumentCurrencyCodeType DocumentCurrencyCode { get; set; }
        [XmlElement("BillingReference", Namespace = UBLNamespaces.Cac)] public BillingReferenceType[] BillingReference { get; set; }
        [XmlElement("DespatchDocumentReference", Namespace = UBLNamespaces.Cac)] public DocumentReferenceType[] DespatchDocumentReference { get; set; }
        [XmlElement("AdditionalDocumentReference", Namespace = UBLNamespaces.Cac)] public DocumentReferenceType[] AdditionalDocumentReference { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public SupplierPartyType AccountingSupplierParty { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public CustomerPartyType AccountingCustomerParty { get; set; }
        [XmlElement("Delivery", Namespace = UBLNamespaces.Cac)] public DeliveryType[] Delivery { get; set; }
        [XmlElement("PaymentMeans", Namespace = UBLNamespaces.Cac)] public PaymentMeansType[] PaymentMeans { get; set; }
        [XmlElement("PaymentTerms", Namespace = UBLNamespaces.Cac)] public PaymentTermsType[] PaymentTerms { get; set; }
        [XmlElement("AllowanceCharge", Namespace = UBLNamespaces.Cac)] public AllowanceChargeType[] AllowanceCharge { get; set; }
        [XmlElement("TaxTotal", Namespace = UBLNamespaces.Cac)] public TaxTotalType[] TaxTotal { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public MonetaryTotalType LegalMonetaryTotal { get; set; }
        [XmlElement("InvoiceLine", Namespace = UBLNamespaces.Cac)] public InvoiceLineType[] InvoiceLine { get; set; }
    }

    /// <summary>
    /// A document reference: its ID, type code and, when given, the URI of the document.
    /// </summary>
    public class DocumentReferenceType
    {
        /// <summary>
        /// The constructors chain from ID to type code to URI, each adding one optional part. A
        /// null type code or URI leaves that part out, e.g. (id, null, uri) gives an ID and an
        /// attachment but no DocumentTypeCode.
        /// </summary>
        public DocumentReferenceType() { }
        public DocumentReferenceType(string id) { ID = new IDType(id); }
        public DocumentReferenceType(string id, string typeCode) : this(id) { DocumentTypeCode = typeCode == null ? null : new DocumentTypeCodeType(typeCode); }
        public DocumentReferenceType(string id, string typeCode, string uri) : this(id, typeCode)
        {
            // The URI is nested as Attachment/ExternalReference/URI, and both wrapper objects are
            // built here.
            if (uri != null)
                Attachment = new AttachmentType { ExternalReference = new ExternalReferenceType { URI = new URIType(uri) } };
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IDType ID { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public DocumentTypeCodeType DocumentTypeCode { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public AttachmentType Attachment { get; set; }
    }

    /// <summary>
    /// Exists only to place the external reference under cac:Attachment.
    /// </summary>
    public class AttachmentType
    {
        [XmlElement(Namespace = UBLNamespaces.Cac)] public ExternalReferenceType ExternalReference { get; set; }
    }

    public class ExternalReferenceType
    {
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public URIType URI { get; set; }
    }

    /// <summary>
    /// Reference to a preceding invoice, holding one document reference.
    /// </summary>
    public class BillingReferenceType
    {
        public BillingReferenceType() { }
        public BillingReferenceType(DocumentReferenceType invoiceDocumentReference) { InvoiceDocumentReference = invoiceDocumentReference; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public DocumentReferenceType InvoiceDocumentReference { get; set; }
    }

    /// <summary>
    /// XmlRoot applies only when this type is serialized as the document root. Inside InvoiceType,
    /// the element name and namespace come from the property's XmlElement, as they do for
    /// CustomerPartyType below.
    /// </summary>
    [XmlRoot("AccountingSupplierParty", Namespace = UBLNamespaces.Cac)]
    public class SupplierPartyType
    {
        public SupplierPartyType() { }
        public SupplierPartyType(PartyType party) { Party = party; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public PartyType Party { get; set; }
    }

    [XmlRoot("AccountingCustomerParty", Namespace = UBLNamespaces.Cac)]
    public class CustomerPartyType
    {
        public CustomerPartyType() { }
        public CustomerPartyType(PartyType party) { Party = party; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public PartyType Party { get; set; }
    }

    public class PartyType
    {
        public PartyType() { }
        /// <summary>
        /// A party known by its name only (the delivery party).
        /// </summary>
        public PartyType(string name) { PartyName = new[] { new PartyNameType(name) }; }
        /// <summary>
        /// Party elements in output order are endpoint, names, postal address, tax schemes, legal
        /// entities and contact. Each one left null is omitted, so the name-only constructor writes
        /// only PartyName.
        /// </summary>
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public EndpointIDType EndpointID { get; set; }
        [XmlElement("PartyName", Namespace = UBLNamespaces.Cac)] public PartyNameType[] PartyName { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public AddressType PostalAddress { get; set; }
        [XmlElement("PartyTaxScheme", Namespace = UBLNamespaces.Cac)] public PartyTaxSchemeType[] PartyTaxScheme { get; set; }
        [XmlElement("PartyLegalEntity", Namespace = UBLNamespaces.Cac)] public PartyLegalEntityType[] PartyLegalEntity { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public ContactType Contact { get; set; }
    }

    /// <summary>
    /// Wraps the name string so it is written as cbc:Name inside cac:PartyName.
    /// </summary>
    public class PartyNameType
    {
        public PartyNameType() { }
        public PartyNameType(string name) { Name = new NameType(name); }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public NameType Name { get; set; }
    }

    /// <summary>
    /// The party's VAT identifier under the VAT tax scheme.
    /// </summary>
    public class PartyTaxSchemeType
    {
        public PartyTaxSchemeType() { }
        /// <summary>
        /// This constructor always sets the VAT tax scheme, so every party tax scheme built through
        /// it carries the VAT scheme ID.
        /// </summary>
        public PartyTaxSchemeType(CompanyIDType companyID) { CompanyID = companyID; TaxScheme = TaxSchemeType.VAT; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public CompanyIDType CompanyID { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public TaxSchemeType TaxScheme { get; set; }
    }

    public class PartyLegalEntityType
    {
        public PartyLegalEntityType() { }
        public PartyLegalEntityType(RegistrationNameType registrationName, CompanyIDType companyID) { RegistrationName = registrationName; CompanyID = companyID; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public RegistrationNameType RegistrationName { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public CompanyIDType CompanyID { get; set; }
    }

    public class TaxSchemeType
    {
        /// <summary>
        /// Returns a new object on every read, so each tax category and party tax scheme gets its
        /// own instance, and changing one's ID does not change the others.
        /// </summary>
        public static TaxSchemeType VAT => new TaxSchemeType { ID = new IDType("VAT") };
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IDType ID { get; set; }
    }

    public class AddressType
    {
        public AddressType() { }
        /// <summary>
        /// The parameters follow the element order and all are optional. Only Country is an
        /// aggregate (cac), with its code nested inside; the rest are basic components.
        /// </summary>
        public AddressType(StreetNameType streetName, AdditionalStreetNameType additionalStreetName, CityNameType cityName, PostalZoneType postalZone, CountrySubentityType countrySubentity, CountryType country)
        {
            StreetName = streetName;
            AdditionalStreetName = additionalStreetName;
            CityName = cityName;
            PostalZone = postalZone;
            CountrySubentity = countrySubentity;
            Country = country;
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public StreetNameType StreetName { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public AdditionalStreetNameType AdditionalStreetName { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public CityNameType CityName { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PostalZoneType PostalZone { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public CountrySubentityType CountrySubentity { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public CountryType Country { get; set; }
    }

    /// <summary>
    /// The country code is nested as cbc:IdentificationCode under cac:Country.
    /// </summary>
    public class CountryType
    {
        public CountryType() { }
        public CountryType(string identificationCode) { IdentificationCode = new IdentificationCodeType(identificationCode); }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IdentificationCodeType IdentificationCode { get; set; }
    }

    public class ContactType
    {
        public ContactType() { }
        public ContactType(string name, TelephoneType telephone, ElectronicMailType electronicMail)
        {
            // Only the name is taken as a string and wrapped, with null meaning no Name element.
            // Telephone and e-mail arrive already wrapped, so null for them also writes nothing.
            Name = name == null ? null : new NameType(name);
            Telephone = telephone;
            ElectronicMail = electronicMail;
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public NameType Name { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TelephoneType Telephone { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public ElectronicMailType ElectronicMail { get; set; }
    }

    /// <summary>
    /// Has only the parameterless constructor, so its three optional parts are set by property
    /// assignment; each one left null is omitted.
    /// </summary>
    public class DeliveryType
    {
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public ActualDeliveryDateType ActualDeliveryDate { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public LocationType1 DeliveryLocation { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public PartyType DeliveryParty { get; set; }
    }

    /// <summary>
    /// Wraps the delivery address in cac:DeliveryLocation.
    /// </summary>
    public class LocationType1
    {
        public LocationType1() { }
        public LocationType1(AddressType address) { Address = address; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public AddressType Address { get; set; }
    }

    public class PaymentMeansType
    {
        public PaymentMeansType() { }
        /// <summary>
        /// Holds only the payment means code; its name attribute comes from the code object.
        /// </summary>
        public PaymentMeansType(PaymentMeansCodeType paymentMeansCode) { PaymentMeansCode = paymentMeansCode; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PaymentMeansCodeType PaymentMeansCode { get; set; }
    }

    public class PaymentTermsType
    {
        public PaymentTermsType() { }
        /// <summary>
        /// Writes the note string as a single cbc:Note.
        /// </summary>
        public PaymentTermsType(string note) { Note = new[] { new NoteType(note) }; }
        [XmlElement("Note", Namespace = UBLNamespaces.Cbc)] public NoteType[] Note { get; set; }
    }

    /// <summary>
    /// Allowance (ChargeIndicator false) or charge. A percentage is written as the multiplier
    /// factor (EN 16931 BT-94/BT-101); UBL 2.1 has no place for line items here.
    /// </summary>
    public class AllowanceChargeType
    {
        public AllowanceChargeType() { }
        /// <summary>
        /// Only the first entry of the percent array and of the tax-total array is kept, e.g.
        /// percents [10, 20] give a multiplier factor of 10. A null or empty percent array leaves
        /// the factor null, so it is not written.
        /// </summary>
        public AllowanceChargeType(bool chargeIndicator, AmountType2 amount, PercentType[] percent, TaxCategoryType[] taxCategory, TaxTotalType[] taxTotal, AllowanceChargeReasonType[] allowanceChargeReason, LineItemType[] lineItem)
        {
            ChargeIndicator = chargeIndicator;
            Amount = amount;
            MultiplierFactorNumeric = percent?.FirstOrDefault()?.Value;
            TaxCategory = taxCategory;
            TaxTotal = taxTotal?.FirstOrDefault();
            AllowanceChargeReason = allowanceChargeReason;
        }
        /// <summary>
        /// Written as "true" for a charge and "false" for an allowance, using XmlSerializer's
        /// boolean text.
        /// </summary>
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public bool ChargeIndicator { get; set; }
        [XmlElement("AllowanceChargeReason", Namespace = UBLNamespaces.Cbc)] public AllowanceChargeReasonType[] AllowanceChargeReason { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public decimal? MultiplierFactorNumeric { get; set; }
        /// <summary>
        /// XmlSerializer calls this method by its name and writes MultiplierFactorNumeric only when
        /// it returns true, so a null factor produces no element. Renaming either member breaks
        /// that pairing.
        /// </summary>
        public bool ShouldSerializeMultiplierFactorNumeric() => MultiplierFactorNumeric.HasValue;
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public AmountType2 Amount { get; set; }
        [XmlElement("TaxCategory", Namespace = UBLNamespaces.Cac)] public TaxCategoryType[] TaxCategory { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public TaxTotalType TaxTotal { get; set; }

        /// <summary>
        /// XmlIgnore helpers for grouping by the first tax category's key; a missing category gives
        /// a null key.
        /// </summary>
        [XmlIgnore] public bool IsCharges => ChargeIndicator;
        [XmlIgnore] public TaxCategoryType FirstTaxCategory => TaxCategory?.FirstOrDefault();
        [XmlIgnore] public string TaxCategoryKey => FirstTaxCategory?.Key;
    }

    /// <summary>
    /// Has no members; it serves only as the element type of AllowanceChargeType's lineItem
    /// parameter.
    /// </summary>
    public class LineItemType { }

    /// <summary>
    /// VAT category (UNCL 5305 code) and rate; an exemption reason when the category needs one.
    /// </summary>
    public class TaxCategoryType
    {
        public TaxCategoryType() { }
        /// <summary>
        /// The category ID is the VATCategoryCode member's name via ToString, and a null percent
        /// writes no Percent element. This constructor sets no exemption reason.
        /// </summary>
        public TaxCategoryType(VATCategoryCode id, decimal? percent)
        {
            ID = new IDType(id.ToString());
            Percent = percent == null ? null : new PercentType(percent.Value);
            TaxScheme = TaxSchemeType.VAT;
        }
        /// <summary>
        /// String-coded variant that can also carry one exemption reason; a null reason writes no
        /// TaxExemptionReason.
        /// </summary>
        public TaxCategoryType(string id, decimal? percent, string taxExemptionReason)
        {
            ID = new IDType(id);
            Percent = percent == null ? null : new PercentType(percent.Value);
            TaxExemptionReason = taxExemptionReason == null ? null : new[] { new TaxExemptionReasonType(taxExemptionReason) };
            TaxScheme = TaxSchemeType.VAT;
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IDType ID { get; set; }
        /// <summary>
        /// A missing Percent counts as 0 in Key, e.g. category Z without a rate gives "Z:0.00", the
        /// same key as Z at 0%.
        /// </summary>
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PercentType Percent { get; set; }
        [XmlElement("TaxExemptionReason", Namespace = UBLNamespaces.Cbc)] public TaxExemptionReasonType[] TaxExemptionReason { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public TaxSchemeType TaxScheme { get; set; }

        /// <summary>
        /// Category and rate, e.g. "S:24.00": the VAT breakdown groups amounts by it.
        /// </summary>
        [XmlIgnore] public string Key => ID?.Value + ":" + (Percent?.Value ?? 0).ToString("0.00", CultureInfo.InvariantCulture);
    }

    public class TaxTotalType
    {
        public TaxTotalType() { }
        /// <summary>
        /// The tax amount plus its per-category subtotals, stored as given.
        /// </summary>
        public TaxTotalType(TaxAmountType taxAmount, TaxSubtotalType[] taxSubtotal) { TaxAmount = taxAmount; TaxSubtotal = taxSubtotal; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TaxAmountType TaxAmount { get; set; }
        [XmlElement("TaxSubtotal", Namespace = UBLNamespaces.Cac)] public TaxSubtotalType[] TaxSubtotal { get; set; }
    }

    public class TaxSubtotalType
    {
        public TaxSubtotalType() { }
        /// <summary>
        /// Both amounts get a null currency, so each takes Assign.DefaultCurrencyID at
        /// construction.
        /// </summary>
        public TaxSubtotalType(decimal taxableAmount, decimal taxAmount, TaxCategoryType taxCategory)
        {
            TaxableAmount = new TaxableAmountType(taxableAmount, null);
            TaxAmount = new TaxAmountType(taxAmount, null);
            TaxCategory = taxCategory;
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TaxableAmountType TaxableAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TaxAmountType TaxAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public TaxCategoryType TaxCategory { get; set; }
    }

    public class MonetaryTotalType
    {
        public MonetaryTotalType() { }
        /// <summary>
        /// The parameters come in a different order from the properties below: here the allowance
        /// and charge totals come before the tax-exclusive and tax-inclusive amounts, while the XML
        /// follows the declaration order.
        /// </summary>
        public MonetaryTotalType(LineExtensionAmountType lineExtensionAmount, AllowanceTotalAmountType allowanceTotalAmount, ChargeTotalAmountType chargeTotalAmount,
            TaxExclusiveAmountType taxExclusiveAmount, TaxInclusiveAmountType taxInclusiveAmount, PrepaidAmountType prepaidAmount,
            PayableRoundingAmountType payableRoundingAmount, PayableAmountType payableAmount)
        {
            LineExtensionAmount = lineExtensionAmount;
            AllowanceTotalAmount = allowanceTotalAmount;
            ChargeTotalAmount = chargeTotalAmount;
            TaxExclusiveAmount = taxExclusiveAmount;
            TaxInclusiveAmount = taxInclusiveAmount;
            PrepaidAmount = prepaidAmount;
            PayableRoundingAmount = payableRoundingAmount;
            PayableAmount = payableAmount;
        }
        /// <summary>
        /// Declaration order is the written order: LineExtension, TaxExclusive, TaxInclusive,
        /// AllowanceTotal, ChargeTotal, Prepaid, PayableRounding, Payable. Reordering these
        /// properties reorders the XML.
        /// </summary>
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public LineExtensionAmountType LineExtensionAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TaxExclusiveAmountType TaxExclusiveAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public TaxInclusiveAmountType TaxInclusiveAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public AllowanceTotalAmountType AllowanceTotalAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public ChargeTotalAmountType ChargeTotalAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PrepaidAmountType PrepaidAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PayableRoundingAmountType PayableRoundingAmount { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PayableAmountType PayableAmount { get; set; }
    }

    public class InvoiceLineType
    {
        public InvoiceLineType() { }
        /// <summary>
        /// Allowances and charges of the line go into one list, allowances first.
        /// </summary>
        public InvoiceLineType(string id, InvoicedQuantityType invoicedQuantity, LineExtensionAmountType lineExtensionAmount,
            AllowanceChargeType[] allowances, AllowanceChargeType[] charges, ItemType item, PriceType price)
        {
            ID = new IDType(id);
            InvoicedQuantity = invoicedQuantity;
            LineExtensionAmount = lineExtensionAmount;
            // Allowances come first, then charges, e.g. one allowance and two charges give three
            // entries with the allowance at index 0. A null list counts as empty.
            var allowancecharges = (allowances ?? new AllowanceChargeType[0]).Concat(charges ?? new AllowanceChargeType[0]).ToArray();
            // An empty combined list is stored as null, so the line writes no AllowanceCharge
            // element at all.
            AllowanceCharge = allowancecharges.Length > 0 ? allowancecharges : null;
            Item = item;
            Price = price;
        }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public IDType ID { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public InvoicedQuantityType InvoicedQuantity { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public LineExtensionAmountType LineExtensionAmount { get; set; }
        [XmlElement("AllowanceCharge", Namespace = UBLNamespaces.Cac)] public AllowanceChargeType[] AllowanceCharge { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public ItemType Item { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cac)] public PriceType Price { get; set; }

        /// <summary>
        /// XmlIgnore helpers: the line's category is the item's first classified tax category, and
        /// its key follows TaxCategoryType.Key (e.g. "S:24.00"). No item or no category gives null.
        /// </summary>
        [XmlIgnore] public TaxCategoryType TaxCategory => Item?.ClassifiedTaxCategory?.FirstOrDefault();
        [XmlIgnore] public string TaxCategoryKey => TaxCategory?.Key;
    }

    /// <summary>
    /// The item: its description (BT-154), name (BT-153) and VAT category.
    /// </summary>
    public class ItemType
    {
        public ItemType() { }
        /// <summary>
        /// The name and description strings are wrapped, with null meaning no element; the
        /// description becomes a one-entry array.
        /// </summary>
        public ItemType(TaxCategoryType[] classifiedTaxCategory, string name, string description)
        {
            ClassifiedTaxCategory = classifiedTaxCategory;
            Name = name == null ? null : new NameType(name);
            Description = description == null ? null : new[] { new DescriptionType(description) };
        }
        /// <summary>
        /// Description is declared before Name, so it is written first, unlike the constructor's
        /// order; keep this order.
        /// </summary>
        [XmlElement("Description", Namespace = UBLNamespaces.Cbc)] public DescriptionType[] Description { get; set; }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public NameType Name { get; set; }
        [XmlElement("ClassifiedTaxCategory", Namespace = UBLNamespaces.Cac)] public TaxCategoryType[] ClassifiedTaxCategory { get; set; }
    }

    public class PriceType
    {
        public PriceType() { }
        /// <summary>
        /// The unit price as a PriceAmount; a null currency takes the default, as for every amount.
        /// </summary>
        public PriceType(decimal priceAmount, string currencyID) { PriceAmount = new PriceAmountType(priceAmount, currencyID); }
        [XmlElement(Namespace = UBLNamespaces.Cbc)] public PriceAmountType PriceAmount { get; set; }
    }

    #endregion
}
