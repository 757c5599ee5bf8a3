/*
 * Defines the models exchanged with an invoicing provider, plus helpers that get an Invoice ready
 * to send. UserInfo and Owner map login and identity-claim fields onto the shared credential and
 * Party types. Owner downloads its logo and signature images from URLs the first time they are
 * read. ProviderInvoiceUtils.Prepare stamps an Invoice, resolves its provider and voucher type,
 * and fills dispatch country, correlated-invoice and line data. It then runs the invoice
 * calculator and collects all errors in one Result. PrepareLinesForClassification separately
 * copies a line's classification strings into typed classification objects, and
 * SendResponse/Content hold the fields of a transmission response.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using Octokit;
using CsvHelper.Configuration.Attributes;
using Message = tornevo.Core.ORM.Model.Message;
using static tornevo.Core.ORM.Model.ORMObject;
using Amazon.Runtime.Internal;
using Amazon.Runtime.Internal.Util;
using tornevo.Core.PersistentData;
using tornevo.Core.ORM.Model.Attributes;

using static tornevo.Core.PersistentData.ObjectLists;
using System.Security.Claims;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.API.InvoiceCalculations;

namespace tornevo.Core.ProviderService
{
    /// <summary>
    /// Two-way lookup between InvoiceType members and the Name of each member's XmlEnumAttribute,
    /// built once when the class is first used.
    /// </summary>
    public static class InvoiceTypes
    {
        public static Dictionary<InvoiceType, string> ToName = API.Utils.EnumUtils.GetAllEnumAttrs<InvoiceType, System.Xml.Serialization.XmlEnumAttribute>().ToDictionary(x => x.Item1, x => x.Item2.Name);
        /// <summary>
        /// Static field initializers run in textual order, so this line must stay below ToName or
        /// it would read a null dictionary; ToDictionary throws if two members share the same XML
        /// name.
        /// </summary>
        public static Dictionary<string, InvoiceType> ToInvoiceType = ToName.ToDictionary(x => x.Value, x => x.Key);
    }

    [ClassAttributes(IsApiProviderReady = true)]
    public class UserInfo : Tlk.API.Licensing.AppCredentials, IAPI_RequestBody
    {
        private string username;
        private string password;

        /// <summary>
        /// Leaves every credential field unset so the object can be filled through its setters,
        /// each of which also updates the base credential fields.
        /// </summary>
        public UserInfo() : base(null, null, null) { }
        public UserInfo(string userid, string secretkey = null, string tokenid = null, DateTime? expires = null, Dict userattributes = null, string baseurl = null)
            : base(userid, secretkey, baseurl, expires)
        {
            // The base constructor has already stored userid and secretkey; assigning through
            // Username and Password also fills this class's backing fields, so both views agree.
            Username = userid;
            Password = secretkey;
            TokenId = tokenid;
            UserAttributes = userattributes;
            ExpiresAt = expires;
        }

        [ModelAttributesAPI]
        public Dict UserAttributes { get; set; }
        [ModelAttributesAPI]
        public string TokenId { get; set; }
        [ModelAttributesAPI]
        public DateTime? ExpiresAt { get; set; }

        [ModelAttributesAPIYes]
        public string Username
        {
            get => username;
            // Every write is mirrored into the base UserId. Writing UserId directly does not
            // update username, so set credentials through this property.
            set
            {
                username = value;
                UserId = username;
            }
        }

        [ModelAttributesAPI]
        public string Password
        {
            get => password;
            // Keeps the base SecretKey equal to Password on every write.
            set
            {
                password = value;
                SecretKey = password;
            }
        }

        [ModelAttributesAPI]
        public string PublicKey { get; set; }

        /// <summary>
        /// After the base call, copies whatever SecretKey now holds into the backing field, so
        /// Password reads the same value as SecretKey.
        /// </summary>
        public override void ReplaceSensitiveValues()
        {
            base.ReplaceSensitiveValues();
            password = SecretKey;
        }
    }

    /// <summary>
    /// Wraps the UserInfo returned by a login call under a Content property.
    /// </summary>
    [ClassAttributes(IsApiProviderReady = true)]
    public class LoginResponse
    {
        [ModelAttributesAPI]
        public UserInfo Content { get; set; }
    }

    /// <summary>
    /// Account owner whose properties are mapped to identity-claim names such as sub, email and
    /// given_name, and to names with a custom: prefix. Most properties pass straight through to
    /// Party, and only the attributes differ.
    /// </summary>
    [ClassAttributes(IsApiProviderReady = true)]
    public class Owner : Party
    {
        private byte[] logoBytes;
        private byte[] signatureImageBytes;

        public Owner() { }
        public Owner(Dict row, Dict[] custom) : base(row, custom) { }

        [ModelAttributesAPI(Field = "sub")]
        public override string UserId { get; set; }

        [ModelAttributes]
        public string Username => Email;

        [ModelAttributes(Field = "address")]
        public string AddressText { get; set; }

        /// <summary>
        /// AddressText may hold either a JSON address claim or plain text. For example, the
        /// non-JSON value "Main St 1" becomes an AddressClaim whose formatted field is that text,
        /// and it is returned unchanged.
        /// </summary>
        [ModelAttributesAPI]
        public override string Address => AddressText != null ? AddressClaim.FromJson(AddressText)?.GetFullAddress() : null;

        [ModelAttributesAPI(Field = "email")]
        public override string Email { get; set; }

        [ModelAttributesAPI(Field = "family_name")]
        public override string LastName { get; set; }

        [ModelAttributesAPI(Field = "given_name")]
        public override string FirstName { get; set; }

        [ModelAttributesAPI(Field = "phone_number")]
        public override string Phone1 { get; set; }

        [ModelAttributesAPI(Field = "custom:CountryISO3166_2")]
        public override CountryType CountryISO3166_2 { get => base.CountryISO3166_2; set => base.CountryISO3166_2 = value; }

        [ModelAttributesAPIYes(Field = "custom:VATNumber")]
        public override string VatNumber 
        {
            get => base.VatNumber;
            // Party's setter already fills AFM when it is null. This line repeats that rule, so an
            // AFM set earlier is never overwritten by a new VAT number.
            set
            {
                base.VatNumber = value;
                AFM = AFM ?? VatNumber;
            }
        }

        public override string AFM { get => base.AFM; set => base.AFM = value; }

        [ModelAttributesAPIYes(Field = "custom:CommercialTitle")]
        public override string CommercialTitle { get => base.CommercialTitle; set => base.CommercialTitle = value; }

        [ModelAttributesAPI(Field = "custom:Gemi")]
        public override string GenCommRegistry { get => base.GenCommRegistry; set => base.GenCommRegistry = value; }

        [ModelAttributesAPIYes(Field = "name")]
        public override string Name { get => base.Name; set => base.Name = value; }

        [ModelAttributesAPIYes(Field = "custom:Occupation")]
        public override string Occupation { get => base.Occupation; set => base.Occupation = value; }

        [ModelAttributesAPIYes(Field = "custom:TaxAuthorityName")]
        public override string TaxAuthorityText { get => base.TaxAuthorityText; set => base.TaxAuthorityText = value; }

        [ModelAttributesAPI(Field = "custom:Fax")]
        public override string Fax { get => base.Fax; set => base.Fax = value; }

        [ModelAttributesAPI(Field = "custom:ZipCode")]
        public override string PostalCode { get => base.PostalCode; set => base.PostalCode = value; }

        [ModelAttributesAPI(Field = "custom:AddressArea")]
        public override string Area { get => base.Area; set => base.Area = value; }

        [ModelAttributesAPI(Field = "website")]
        public override string Website { get => base.Website; set => base.Website = value; }

        /// <summary>
        /// URL of the logo image, linked by the attribute to the picture claim as a png file.
        /// </summary>
        [ModelURIValue("picture", FileExt.png)]
        public string LogoUrl { get; set; }

        [ModelAttributesAPINo]
        public override byte[] LogoBytes
        {
            get
            {
                // Downloads once and caches the bytes. An empty URL gives null without a download,
                // and a download that returns null is retried on the next read.
                if (logoBytes == null && LogoUrl.IsNotEmpty())
                    logoBytes = API.Utils.HTMLUtils.DownloadImage(LogoUrl);
                return logoBytes;
            }
        }

        /// <summary>
        /// URL of the signature image, linked to the custom:Signature claim as a png file.
        /// </summary>
        [ModelURIValue("custom:Signature", FileExt.png)]
        public string SignatureUrl { get; set; }

        [ModelAttributesAPINo]
        public override byte[] SignatureImageBytes 
        {
            get
            {
                // Uses the same lazy, cached download as LogoBytes.
                if (signatureImageBytes == null && SignatureUrl.IsNotEmpty())
                    signatureImageBytes = API.Utils.HTMLUtils.DownloadImage(SignatureUrl);
                return signatureImageBytes;
            }
        }
    }

    /// <summary>
    /// Property names are lowercase with underscores so they match the keys of a JSON address claim
    /// during parsing.
    /// </summary>
    public class AddressClaim
    {
        public string formatted { get; set; }
        public string street_address { get; set; }
        public string locality { get; set; }
        public string region { get; set; }
        public string postal_code { get; set; }
        public string country { get; set; }

        internal static AddressClaim FromJson(string jsontext)
        {
            AddressClaim addressClaim;
            // Text that does not parse as JSON is wrapped as the formatted value, so callers
            // always get an AddressClaim back, never null.
            if (!jsontext.TryParseJson(out addressClaim))
                addressClaim = new AddressClaim { formatted = jsontext };
            return addressClaim;
        }

        /// <summary>
        /// The formatted value wins when present. Otherwise the parts are passed to ToText in
        /// street, locality, region, postal code, country order.
        /// </summary>
        internal string GetFullAddress() => formatted ?? new string?[] { street_address, locality, region, postal_code, country }.ToText();
    }

    /// <summary>
    /// Party type stored in the Customers table. isDataLoaded is true only when the object was
    /// built from a database row.
    /// </summary>
    [ClassAttributes(IsApiProviderReady = true, TableName = "Customers")]
    public class Party : Individual, IAPI_ORMObject
    {
        private string vatNumber;
        private bool isDataLoaded;

        public Party() { }
        public Party(Dict row, Dict[] custom) : base(row, custom, true) 
        {
            isDataLoaded = true;
        }
        /// <summary>
        /// Both load overrides ignore the ondemand argument and pass isDataLoaded in its place, so
        /// only row-built parties get on-demand loading.
        /// </summary>
        public override void LoadForeignKeyObjects(bool ondemand) => base.LoadForeignKeyObjects(isDataLoaded);
        public override void LoadChildren(bool ondemand) => base.LoadChildren(isDataLoaded);
        /// <summary>
        /// Empty hook that subclasses can override to load API-side children.
        /// </summary>
        public virtual void LoadChildren_API(bool ondemand) { }

        [ModelAttributesAPIYes]
        [Common("VAT number", "Αριθμός ΦΠΑ")]
        public override string VatNumber
        {
            // Falls back to AFM and caches it. If vatNumber is null and AFM is "123", the getter
            // returns "123" and stores it, so later changes to AFM no longer affect VatNumber.
            get => vatNumber ?? (vatNumber = AFM);
            set
            {
                vatNumber = value;
                // Fills AFM only when it is null, so an existing AFM is kept.
                AFM ??= vatNumber;
            }
        }
    }
    public class ProviderClassAttribute : APIClassAttributes
    {
        public ProviderClassAttribute(APISchemaKind schemaKind, string apiMethod, string description, string shortDescription) : base(schemaKind, apiMethod)
        {
            DescriptionValue = description;
            ShortDescription = shortDescription;
        }

        /// <summary>
        /// The title joins the attribute Name with the description of SchemaKind, separated by a
        /// space.
        /// </summary>
        public override string Title => Name + " " + API.Utils.EnumUtils.Description(SchemaKind, false);
    }

    public static class ProviderInvoiceUtils
    {

        /// <summary>
        /// Mutates the invoice in place, in a fixed order: provider and voucher type first, then
        /// countries, correlated invoices and lines, then calculation. It returns at the first
        /// error group, leaving the invoice partly prepared.
        /// </summary>
        public static Result Prepare(Invoice inv, InvoiceStatus? invoiceStatus, API.InvoiceCalculations.InvoiceCalculationsUse invCalcUse = API.InvoiceCalculations.InvoiceCalculationsUse.ApplyIfNoError)
        {
            var result = new Result();
            inv.AppVersion = Configuration.PublishVersion;
            // The type pattern is true only when invoiceStatus is null. A null status sets
            // CustomerCode to -1, and any real status clears Manual instead.
            if (invoiceStatus is not InvoiceStatus)
            {
                inv.CustomerCode = -1;
            }
            else
            { 
                inv.Manual = false;
            }

            // Draft maps to flow step 1 and Final to 2. Any other status leaves FlowStep
            // unchanged.
            if (invoiceStatus == InvoiceStatus.Draft)
                inv.FlowStep = 1;
            else if (invoiceStatus == InvoiceStatus.Final)
                inv.FlowStep = 2;

            // The provider is built from the invoice itself. Every later step needs its Object, so
            // a null Object stops preparation here.
            inv.Provider = new(inv);
            if (inv.Provider.Object == null)
            {
                result.AddError("Invalid provider (inv.Provider.Object == null)");
                return result;
            }

            // SignDate keeps only the date part of Date, so a Date of 14:30 on a given day gives
            // midnight of that day.
            inv.SignDate = inv.Date.Date;
            inv.PrepareForMydata();
            var invtype = inv.Provider.Object.GetVoucherType();
            if (invtype != null)
            {
                // Only voucher types that show a customer load the customer record and copy its
                // full address into Billto.
                if (invtype.ShowCustomer)
                {
                    inv.CustomerFK.LoadForeignKeyObjects(true);
                    inv.Billto = inv.CustomerFK.FullAddress;
                }
            }
            else
            { 
                result.AddError("Invalid invoice voucher type");
                return result;
            }

            // Runs only when no dispatch country is set at all. For invoice types whose region is
            // EU-except-Greece or outside the EU, the customer's country code is copied in.
            if (inv.DispatchCountryISO3166_2 == null && inv.DispatchCountryCode == null)
            {
                var regiontype = inv.InvoiceType.HasValue ? VoucherType.GetInvoiceRegionDetails(inv.InvoiceType.Value) : null;
                if (regiontype is CountryRegionKind.InEuropeanUnionExceptGreece or CountryRegionKind.NotInEuropeanUnion)
                {
                    var country = inv.CustomerCountry;
                    if (country != null)
                        inv.DispatchCountryCode = country.Code;
                }
            }

            // For Item111 and Item112 without an ISO dispatch country, both country codes are
            // cleared, overriding any code copied just above.
            if (inv.InvoiceType == InvoiceType.Item111 || inv.InvoiceType == InvoiceType.Item112)
            {
                if (inv.DispatchCountryISO3166_2 == null)
                {
                    inv.DispatchCountryCode = null;
                    inv.VATCountryCode = null;
                }
            }

            Invoices.SetRequiredTaxType(inv);

            // Check merges the correlated-invoice errors into result. The info is attached to the
            // invoice only when there were none.
            var checkCorrelatedInvoice = HandleCorrelatedInfo(inv);
            if (result.Check(checkCorrelatedInvoice).HasErrors)
                return result;

            inv.correlatedInvoiceInfo = checkCorrelatedInvoice.Object;

            if (inv.Lines?.Any() == true)
            {
                foreach (var line in inv.Lines)
                {
                    // Each line is made visible, then its item is resolved by codename. A found
                    // item overwrites both the code and the foreign key.
                    line.Visible = true;
                    var orm_item = ObjectLists.GetItemByCodename(line.ItemCodename);
                    if (orm_item != null)
                    {
                        line.ItemCode = orm_item.Code;
                        line.ItemFK = orm_item;
                    }

                    // An unresolved line with no existing code gets -1. A line that already had a
                    // code keeps it.
                    if (line.ItemCode == null)
                    {
                        int v = -1;
                        line.ItemCode = v;
                    }

                    // Gives the line a placeholder Item carrying only the codename, so later steps
                    // always find a non-null ItemFK.
                    if (line.ItemFK == null)
                        line.ItemFK = new Item { CodeName = line.ItemCodename };
                }
            }

            inv.Payments?.ForEach(x => x.Visible = true);

            if (inv.Provider.Object.GetVoucherType().ShowCustomer)
                Invoices.FillCustomerDetails(inv.Provider.Object);

            // The calculator is created before the totals are updated. Its exported results are
            // then checked, and their errors are merged into result.
            var calculator = inv.GetCalculatorService(invCalcUse, true);
            Invoices.UpdateTotalAmount(inv, invCalcUse);
            var exportResult = calculator.ExportResults(true, false);
            if (result.Check(exportResult).HasErrors)
                return result;

            return result;
        }
        /// <summary>
        /// Builds at most one correlation, and only when CorrelatedInvoice parses as a long greater
        /// than zero. "0", "abc" or null leave Object null. This method never adds errors.
        /// </summary>
        public static Result<CorrelatedInvoiceInfo[]> HandleCorrelatedInfo(Invoice inv)
        {
            var result = new Result<CorrelatedInvoiceInfo[]>();
            long correlatedNumber = 0;
            if (inv.CorrelatedInvoice != null && long.TryParse(inv.CorrelatedInvoice, out correlatedNumber) && correlatedNumber > 0)
            {
                InvoiceType? invType = null;
                RelationInvoiceEnum? relationType = null;
                // Item82 and Item24 relate to Item21, Item16 relates to Item11, and Item51 takes
                // the type stored in CorrelatedInvoiceType. For any other type, both the related
                // type and the relation type stay null.
                if (inv.InvoiceType == InvoiceType.Item82)
                {
                    relationType = RelationInvoiceEnum.APYTPY_ESAETA;
                    invType = InvoiceType.Item21;
                }
                if (inv.InvoiceType == InvoiceType.Item16)
                {
                    relationType = RelationInvoiceEnum.SUPP_SALE;
                    invType = InvoiceType.Item11;
                }
                if (inv.InvoiceType == InvoiceType.Item24)
                {
                    relationType = RelationInvoiceEnum.SUPP_SERV;
                    invType = InvoiceType.Item21;
                }
                if (inv.InvoiceType == InvoiceType.Item51)
                {
                    relationType = RelationInvoiceEnum.Credit;
                    invType = inv.CorrelatedInvoiceType;
                }
                // A null related type becomes the enum's default value through GetValueOrDefault.
                result.Object = new CorrelatedInvoiceInfo[] { new CorrelatedInvoiceInfo(correlatedNumber, invType.GetValueOrDefault(), relationType) };
            }
            return result;
        }

        /// <summary>
        /// Fills the income or the expenses classification object, depending on the invoice
        /// direction, from the line's category and type strings. Object is true only for Item84
        /// invoices, and false after a normal fill or on any error.
        /// </summary>
        internal static Result<bool> PrepareLinesForClassification(IncomeClassificationType incomeclass, ExpensesClassificationType expensesclass, ORM.Model.InvoiceItem ormitem, ORM.Model.Invoice orminv)
        {
            Result<bool> result = new();
            var isIncome = orminv.IsIncome;
            // The classification instance for the invoice's direction is required. The other one
            // may be null.
            if (isIncome && incomeclass == null)
                result.AddError("Income classification instance is null");
            else if (!isIncome && expensesclass == null)
                result.AddError("Expenses classification instance is null");
            else
            {
                if (orminv.InvoiceTypeMyData == InvoiceType.Item84)
                    result.Object = true;
                else
                {
                    // Fields are filled only when both pattern matches succeed. If the line has
                    // neither a category nor a type, nothing is assigned and Object ends false.
                    if (ormitem is InvoiceItem item && orminv is Invoice inv)
                    {
                        var classcateg = item.ClassificationCategory;
                        var classtype = item.ClassificationType;
                        if (classcateg != null || classtype != null)
                        {
                            if (classcateg.IsEmpty())
                                result.AddError((isIncome ? "Income" : "Expenses") + " classification category is required");
                            else if (classcateg.IsEmpty())
                                result.AddError((isIncome ? "Income" : "Expenses") + " classification type is required");
                            // Any error added above stops the method before parsing, so the enums
                            // are never set from an empty category.
                            if (result.HasErrors)
                                return result;
                            if (isIncome)
                            {
                                IncomeClassificationCategoryType incomeClassCategoryType;
                                // Enum.TryParse accepts member names or numeric strings and is
                                // case-sensitive in this overload. A failure returns with the
                                // error and leaves the classification unchanged.
                                if (Enum.TryParse(classcateg, out incomeClassCategoryType))
                                    incomeclass.classificationCategory = incomeClassCategoryType;
                                else
                                {
                                    result.AddError("Invalid income classification category value: `" + classcateg + "`");
                                    return result;
                                }
                                // A null type clears any classificationType set earlier, so only
                                // the category remains.
                                if (classtype == null)
                                    incomeclass.classificationType = null;
                                else
                                {
                                    IncomeClassificationValueType incomeClassificationValueType;
                                    if (Enum.TryParse(classtype, out incomeClassificationValueType))
                                        incomeclass.classificationType = incomeClassificationValueType;
                                    else
                                    {
                                        result.AddError("Invalid income classification type value: `" + classtype + "`");
                                        return result;
                                    }
                                }
                            }
                            else
                            {
                                // The expenses branch mirrors the income branch, using the
                                // expenses enum types.
                                ExpensesClassificationCategoryType expensesClassificationCategoryType;
                                if (Enum.TryParse(classcateg, out expensesClassificationCategoryType))
                                    expensesclass.classificationCategory = expensesClassificationCategoryType;
                                else
                                {
                                    result.AddError("Invalid expenses classification category value: `" + classcateg + "`");
                                    return result;
                                }
                                if (classtype == null)
                                    expensesclass.classificationType = null;
                                else
                                {
                                    ExpensesClassificationTypeClassificationType expensesClassificationTypeClassificationType;
                                    if (Enum.TryParse(classtype, out expensesClassificationTypeClassificationType))
                                        expensesclass.classificationType = expensesClassificationTypeClassificationType;
                                    else
                                    {
                                        result.AddError("Invalid expenses classification type value: `" + classtype + "`");
                                        return result;
                                    }
                                }
                            }
                        }
                    }
                    result.Object = false;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Attribute that tags a member with a business term and optional free-text comments.
    /// </summary>
    internal class ProviderUBLAttribute : Attribute
    {
        public ProviderUBLAttribute(string busterm, string comments = null)
        {
            BusTerm = busterm;
            Comments = comments;
        }

        public string BusTerm { get; }
        public string Comments { get; }
    }

    /// <summary>
    /// Response envelope whose payload is under Content.
    /// </summary>
    public class SendResponse
    {
        public Content Content { get; set; }
    }

    /// <summary>
    /// Transmission result fields. Inside the nullable region, the reference properties marked with
    /// ? may be null, while the enum and DateTime properties always hold a value, defaulting when
    /// absent.
    /// </summary>
    public class Content
    {
#nullable enable
        public TransmissionTypes TransmissionType { get; set; }
        public PaymentSignatureInfo[]? ProviderSignature { get; set; }
        public string? AuthenticationCode { get; set; }
        public string? BatchUserId { get; set; }
        public DateTime InvoiceIssueDate { get; set; }
        public string? InvoiceMark { get; set; }
        public string? MyDataRequestTextSignature { get; set; }
        public string? MyDataRequestText { get; set; }
        public string? MyDataResponseText { get; set; }
        public string? MyDataStatus { get; set; }
        public string? MyDataUid { get; set; }
        public string? PermanentURL { get; set; }
        public DateTime ProcessTimestamp { get; set; }
        public string? RequestKind { get; set; }
        public string? Request { get; set; }
        public string? InvoiceData { get; set; }
        public string? InvoiceDataSignature { get; set; }
        public string? RequestSchemaVersion { get; set; }
        public string? ResponseSchemaVersion { get; set; }
#nullable restore
    }
}
