/*
 * Extends the invoice model with myDATA relation codes, customer columns and B2G fields, plus
 * read-only properties that classify the invoice and build display text. Most derived values are
 * cached in private fields the first time they are read: voucher detail and type, main grid,
 * machine sign, series, names, cancel and credit flags, and the related invoices loaded through
 * GetRelatives. ResetVoucherType, ResetTranslations and ResetRelatives clear parts of that state
 * so later reads rebuild it. Validation methods collect reasons in Result or ResultItem objects,
 * and a null ResultItem means the check passed. Owner data comes from the configured owner or from
 * the Customers table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using alneria.Connectivity;
using System.Xml.Serialization;
using System.ComponentModel;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.PersistentData;
using tornevo.Core.ORM;
using tornevo.Core;
using tornevo.Core.API.mydata.Providers;

namespace tornevo.Core.ORM.Model
{
    public partial class Invoice : ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
    {
        /// <summary>
        /// The rel_inv_* properties are NonUpdatable and tied to the myDATA provider.
        /// ResetRelatives nulls the related-invoice codes among them, but it leaves the type and
        /// has-more values unchanged.
        /// </summary>
        [CommonAttribute("Related invoice has more", "Σχετικό παραστατικό έχει περισσότερα")]
        [ModelAttributes(Field = "rel_inv_hasmore", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public bool rel_inv_hasmore { get; set; }
        [CommonAttribute("Related invoice other", "Άλλο σχετικό παραστατικό")]
        [ModelAttributes(Field = "rel_inv_other", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public int? rel_inv_other { get; set; }
        [CommonAttribute("Related invoice type other", "Τύπος άλλου σχετικού παραστατικού")]
        [ModelAttributes(Field = "rel_inv_type_other", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public TransformInvoiceEnum rel_inv_type_other { get; set; }
        [CommonAttribute("Related invoice has more other", "Άλλο σχετικό παραστατικό έχει περισσότερα")]
        [ModelAttributes(Field = "rel_inv_hasmore_other", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public bool rel_inv_hasmore_other { get; set; }
        [CommonAttribute("Related invoice initial", "Αρχικό σχετικό παραστατικό")]
        [ModelAttributes(Field = "rel_inv_init", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public int? rel_inv_init { get; set; }
        [CommonAttribute("Related invoice initial type", "Τύπος αρχικού σχετικού παραστατικού")]
        [ModelAttributes(Field = "rel_inv_init_type", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public TransformInvoiceEnum rel_inv_init_type { get; set; }
        [CommonAttribute("Related invoice 2", "Σχετικό παραστατικό 2")]
        [ModelAttributes(Field = "rel_inv_2", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public int? rel_inv_2 { get; set; }
        [CommonAttribute("Related invoice initial 2", "Αρχικό σχετικό παραστατικό 2")]
        [ModelAttributes(Field = "rel_inv_init_2", NonUpdatable = true, ApiProvider = APIProviderEnum.myDATA)]
        public int? rel_inv_init_2 { get; set; }
        /// <summary>
        /// Maps to invi_rel_multiple through ModelAttributesAPINo. HasMultipleInit treats this flag
        /// as enough on its own to report multiple initial invoices.
        /// </summary>
        [CommonAttribute("Has multiple relation", "Έχει πολλαπλή σχέση")]
        [ModelAttributesAPINo(Field = "invi_rel_multiple")]
        public bool HasMultipleRelation { get; set; }
        /// <summary>
        /// Has no mapping attributes, unlike the relation fields above. ResetRelatives sets it back
        /// to null together with the other relation codes.
        /// </summary>
        public int[] rel_inv_init_2_all { get; set; }

        #region customer

        /// <summary>
        /// Each customer property maps to its own invi_ column, with a provider set per field.
        /// CustomerName, CustomerNameAFM, CustomerPhones and CustomerContactType below are built
        /// from these values.
        /// </summary>
        [CommonAttribute("Customer name", "Όνομα πελάτη")]
        [ModelAttributes(Field = "invi_cust_name", ApiProvider = APIProviderEnum.WebServices)]
        public string customername { get; set; }

        [CommonAttribute("Customer first name", "Όνομα πελάτη")]
        [ModelAttributes(Field = "invi_cust_firstname", ApiProvider = APIProviderEnum.WebServices)]
        public string customerfirstname { get; set; }

        [CommonAttribute("Customer last name", "Επώνυμο πελάτη")]
        [ModelAttributes(Field = "invi_cust_lastname", ApiProvider = APIProviderEnum.WebServices)]
        public string customerlastname { get; set; }

        [CommonAttribute("Customer address", "Διεύθυνση πελάτη")]
        [ModelAttributes(Field = "invi_cust_address", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerAddress { get; set; }

        [CommonAttribute("Customer branch ID", "ID υποκαταστήματος πελάτη")]
        [ModelAttributesAPINo(Field = "invi_cust_branch_id")]
        public int CustomerBranchId { get; set; }

        [CommonAttribute("Customer tax authority name", "Όνομα φορολογικής αρχής πελάτη")]
        [ModelAttributes(Field = "invi_taxa_name", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerTaxaName { get; set; }

        [CommonAttribute("Customer phone 1", "Τηλέφωνο πελάτη 1")]
        [ModelAttributes(Field = "invi_cust_phone1", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerPhone1 { get; set; }

        [CommonAttribute("Customer phone 2", "Τηλέφωνο πελάτη 2")]
        [ModelAttributes(Field = "invi_cust_phone2", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerPhone2 { get; set; }

        [CommonAttribute("Customer phone 3", "Τηλέφωνο πελάτη 3")]
        [ModelAttributes(Field = "invi_cust_phone3", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerPhone3 { get; set; }

        [CommonAttribute("Customer fax", "Φαξ πελάτη")]
        [ModelAttributes(Field = "invi_cust_fax", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerFax { get; set; }

        [CommonAttribute("Customer occupation", "Επάγγελμα πελάτη")]
        [ModelAttributes(Field = "invi_cust_occupation", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerOccupation { get; set; }

        [CommonAttribute("Customer internal code", "Εσωτερικός κωδικός πελάτη")]
        [ModelAttributes(Field = "invi_cust_intcode", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerIntCode { get; set; }

        [CommonAttribute("Customer area", "Περιοχή πελάτη")]
        [ModelAttributes(Field = "invi_cust_area", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerArea { get; set; }

        [CommonAttribute("Customer postal code", "Ταχυδρομικός κώδικας πελάτη")]
        [ModelAttributes(Field = "invi_cust_zip", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerPostalCode { get; set; }

        [CommonAttribute("Customer email", "Email πελάτη")]
        [ModelAttributes(Field = "invi_cust_email", ApiProvider = APIProviderEnum.myDATA)]
        public string CustomerEmail { get; set; }

        [CommonAttribute("Customer AFM", "ΑΦΜ πελάτη")]
        [ModelAttributes(Field = "invi_cust_afm", ApiProvider = APIProviderEnum.WebServices)]
        public string CustomerAFM { get; set; }

        /// <summary>
        /// Chooses which name property CustomerName returns, and it drives the Company or Private
        /// choice in CustomerContactType.
        /// </summary>
        [CommonAttribute("Customer type individual", "Τύπος πελάτη ατομικός")]
        [ModelAttributes(Field = "invi_cust_isindividual", ApiProvider = APIProviderEnum.WebServices)]
        public CustomerTypeEnum CustomerIsIndividual { get; set; }

        [CommonAttribute("Country name", "Όνομα χώρας")]
        [ModelAttributes(Field = "invi_cntr_name", ApiProvider = APIProviderEnum.myDATA)]
        public string CountryName { get; set; }

        [CommonAttribute("Country ISO 3166-2", "Χώρα ISO 3166-2")]
        [ModelAttributes(Field = "invi_cntr_iso3166_2", ApiProvider = APIProviderEnum.myDATA)]
        public string CountryISO3166_2 { get; set; }
        #endregion

        /// <summary>
        /// Is null when no customer foreign object is attached.
        /// </summary>
        public string B2G_RegistrationName => CustomerFK?.B2G_BT44_RegistrationName;

        /// <summary>
        /// Reports an error when the customer is missing or is not an EOPYY customer. The provider
        /// check is added only when checkProvider is true, so by default prov is ignored.
        /// </summary>
        public Result IsValidForEOPYYSettings(MyDATAProviders? prov, bool checkProvider = false)
        {
            var r = new Result(LogStrategies.Ignore | LogStrategies.Ignore);

            var c = GetCustomerFK();
            if (c == null || !c.IsEOPYYCustomer())
                r.AddError("Customer is not valid for EOPYY B2G settings");

            if (checkProvider)
                r.Check(IsValidProviderForB2G(prov));

            return r;
        }

        /// <summary>
        /// Unlike the EOPYY check, this one always adds the provider check. With prov null it falls
        /// back to the invoice's own myDATA provider.
        /// </summary>
        public Result IsValidForB2G(MyDATAProviders? prov = null)
        {
            var r = new Result(LogStrategies.Ignore | LogStrategies.Ignore);

            var c = GetCustomerFK();
            if (c == null || !c.IsValidForB2G())
                r.AddError("Customer is not valid for B2G");

            r.Check(IsValidProviderForB2G(prov));

            return r;
        }

        /// <summary>
        /// Returns a ResultItem only when the provider info exists and says B2G is disabled. If
        /// GetInfo yields null, the comparison null == false is false, so no error is returned. The
        /// message names the provider by its Description, or by the enum name when Description is
        /// null.
        /// </summary>
        ResultItem IsValidProviderForB2G(MyDATAProviders? prov)
        {
            var used_prov = prov ?? _GetMyDATAProviders();
            var provinfo = myDATA.ProviderAttribute.GetInfo(used_prov);
            if (provinfo?.B2GEnabled == false)
                return new ResultItem(TextUtils.F("Provider '{0}' is not valid for B2G", provinfo.Description ?? used_prov.ToString()));
            else
                return null;
        }

        /// <summary>
        /// Assigns all four B2G fields on every call, so any argument left out clears its field to
        /// null.
        /// </summary>
        public void SetB2GFields(string contractIdentifier = null, BudgetType? budgetType = null, string budgetIdentifier = null, string buyerReference = null)
        {
            B2G_ContractIdentifier = contractIdentifier;
            B2G_BudgetType = budgetType;
            B2G_BudgetIdentifier = budgetIdentifier;
            B2G_BuyerReference = buyerReference;
        }

        #region VoucherDetail

        /// <summary>
        /// The type argument matters only while vd is empty. Once cached, vd is returned whatever
        /// type is passed, until ResetVoucherType clears it.
        /// </summary>
        private VoucherDetail GetVoucherDetail(int? type = null)
        {
            if (type == null)
                type = VoucherType;

            if (vd == null)
                vd = ObjectLists.GetVoucherDetail(type.Value);

            return vd;
        }

        /// <summary>
        /// Caches in the same way as GetVoucherDetail: later calls ignore type and return vt until
        /// ResetVoucherType runs.
        /// </summary>
        public virtual VoucherType GetVoucherType(int? type = null)
        {
            if (type == null)
                type = VoucherType;

            if (vt == null)
                vt = ObjectLists.GetVoucherType(type.Value);

            return vt;
        }

        /// <summary>
        /// Walks from this invoice's voucher type to the type of its first initial, or keeps this
        /// type if there is no initial.
        /// </summary>
        public VoucherType GetVoucherTypeOfFirstInitial() => GetVoucherType().GetFirstInitialOrThis();

        /// <summary>
        /// Clears only vd and vt. The values already derived from them (mainGrid, machinesign,
        /// iscancel, iscredit and the cached names) stay as they were.
        /// </summary>
        internal void ResetVoucherType()
        {
            vd = null;
            vt = null;
        }

        public VoucherDetail VDetail => GetVoucherDetail(VoucherType);
        public VoucherType VType => GetVoucherType();

        /// <summary>
        /// An invoice whose main grid is PaymentMethods counts as a payment document, and every
        /// other grid counts as an invoice.
        /// </summary>
        public DocumentTypeEnum DocumentType => MainGrid == VoucherGrids.PaymentMethods ? DocumentTypeEnum.Payments : DocumentTypeEnum.Invoices;

        /// <summary>
        /// Read once from the voucher detail and kept in the nullable mainGrid field, so later
        /// changes to VoucherType do not affect it.
        /// </summary>
        public VoucherGrids MainGrid
        {
            get
            {
                if (mainGrid == null)
                    mainGrid = GetVoucherDetail(VoucherType).MainGrid;

                return mainGrid.Value;
            }
        }

        /// <summary>
        /// Cached in machinesign the same way as MainGrid.
        /// </summary>
        public bool MachineSign
        {
            get
            {
                if (machinesign == null)
                    machinesign = GetVoucherDetail(VoucherType).HasMachine;

                return machinesign.Value;
            }
        }

        /// <summary>
        /// Returns true unless the detail's TransactionAny is NegativeCredit or NegativeDebit.
        /// </summary>
        public static bool HasPositiveAmountsAny(VoucherDetail vd)
        {
            return vd.TransactionAny != TransactionTypeEnum.NegativeCredit
                   && vd.TransactionAny != TransactionTypeEnum.NegativeDebit;
        }

        /// <summary>
        /// Based on the voucher detail's IsCancelVoucherOf link, whereas IsCancel below reads the
        /// voucher type's own flag.
        /// </summary>
        public bool IsCancelVoucher => VDetail.IsCancelVoucherOf != null;

        public bool IsCancelOrCredit => IsCancelVoucher || VDetail.IsCreditVoucherOf != null;

        public TransactionTypeEnum TransactionNetToCustomer => GetVoucherDetail(VoucherType).TransactionToCustomer;

        public TransactionTypeEnum TransactionAnyToCustomer => GetVoucherDetail(VoucherType).TransactionAny;
        #endregion

        public int? CurrencyCode { get; set; }

        public Currency Currency { get; set; }

        [CommonAttribute("Series number", "Αριθμός σειράς")]
        [ModelAttributesAPIYes()]
        public string SeriesNum { get; set; }

        /// <summary>
        /// SeriesNum wins when set. Otherwise the name is looked up from VoucherTypeSeries by
        /// VoucherTypeSeriesCode. If neither gives a value, series stays null and the lookup runs
        /// again on the next read. A value found once is kept even if SeriesNum changes later.
        /// </summary>
        public string Series
        {
            get
            {
                if (series == null)
                {
                    if (SeriesNum != null)
                        series = SeriesNum;
                    else if (VoucherTypeSeriesCode != null)
                    {
                        var s = ObjectLists.VoucherTypeSeries.FirstOrDefault(x => x.Code == VoucherTypeSeriesCode.Value);
                        if (s != null)
                            series = s.Name;
                    }
                }

                return series;
            }
        }

        [CommonAttribute("Self pricing", "Αυτοτιμολόγηση")]
        [ModelAttributesAPI()]
        public bool SelfPricing { get; set; }

        /// <summary>
        /// Gives "&lt;type name&gt; - &lt;IntCode&gt;", and the type name includes any deviation
        /// suffix.
        /// </summary>
        public string VoucherTypeNameAndIntCode => VoucherTypeName + " - " + IntCode;

        /// <summary>
        /// Call this after Language, DeviationType or the delivery-note status changes, so both
        /// cached names are rebuilt on the next read.
        /// </summary>
        public void ResetTranslations()
        {
            voucherTypeName = null;
            voucherTypeNameWithoutSuffix = null;
        }

        /// <summary>
        /// Built from the unsuffixed name plus the deviation suffix. For example, with
        /// DeviationType None the result equals VoucherTypeNameWithoutSuffix.
        /// </summary>
        public string VoucherTypeName
        {
            get
            {
                if (voucherTypeName == null)
                    voucherTypeName = VoucherTypeNameWithoutSuffix + GetDeviationTypeForName(DeviationType, Language);

                return voucherTypeName;
            }
        }

        /// <summary>
        /// Is true exactly when IsDeliveryNote finds no reason against, that is, when it returns
        /// null.
        /// </summary>
        public bool IsValidForDeliveryNote(bool firstInitialOfThis = true) => IsDeliveryNote(firstInitialOfThis) == null;

        /// <summary>
        /// A null result means the invoice is a delivery note, and any other result carries the
        /// first reason it is not. The checks run in order: voucher and invoice type, then a
        /// non-None quantity transaction, then the IsNotDeliveryNote flag (skipped for DA common
        /// types), then retail customer.
        /// </summary>
        public ResultItem IsDeliveryNote(bool initialOfThis = true)
        {
            var fromtype = IsDeliveryNoteFromInvoiceType(initialOfThis);
            if (fromtype != null)
                return fromtype;

            var isBasedOnQty = Invoices.QuantityTransaction(this) != QuantityTransaction.None;
            if (!isBasedOnQty)
                return new ResultItem("Not a delivery note, based on quantity change");

            if (!IsCommon(VoucherTypeCommon.DA) && IsNotDeliveryNote)
                return new ResultItem("Not a delivery note, based on IsNotDeliveryNote field");

            if (IsRetailCustomer)
                return new ResultItem("Not a delivery note, based on retail customer");

            return null;
        }

        /// <summary>
        /// By default it checks the type of the first initial invoice rather than this invoice's
        /// own type. The myDATA invoice type is always taken from the first initial, and a null
        /// invoice type counts as not a delivery note.
        /// </summary>
        public ResultItem IsDeliveryNoteFromInvoiceType(bool initialOfThis = true)
        {
            var type = initialOfThis ? GetVoucherTypeOfFirstInitial() : GetVoucherType();
            var isBasedOnType = type.IsDeliveryNote;
            if (!isBasedOnType)
                return new ResultItem("Not a delivery note, based on voucher type");

            var invt = GetInvTypeMyDataOfFirstInitial();
            var invtranbasedondelnote = invt != null && API.VoucherTypes.InvoiceTypesWithDeliveryNote.Contains(invt.Value);
            if (!invtranbasedondelnote)
                return new ResultItem("Not a delivery note, based on invoice type");

            return null;
        }

        string GetDeliveryNotePrefixForName(string language, bool isGen) => tornevo.Core.ORM.Model.VoucherType.GetDeliveryNotePrefix(language, isGen);

        /// <summary>
        /// Returns an empty string for None and SelfPricing. Any other value returns " (" plus the
        /// translated enum name plus ")", which is appended straight after the base name.
        /// </summary>
        public static string GetDeviationTypeForName(TransmittedByRecipient deviationType, string language = null) =>
            deviationType == TransmittedByRecipient.None || deviationType == TransmittedByRecipient.SelfPricing ?
                "" :
                " (" + tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(deviationType, language) + ")";

        /// <summary>
        /// Passes the display-name lookup whether IsDeliveryNote currently succeeds. The result is
        /// cached until ResetTranslations runs.
        /// </summary>
        public string VoucherTypeNameWithoutSuffix
        {
            get
            {
                if (voucherTypeNameWithoutSuffix == null)
                    voucherTypeNameWithoutSuffix = GetVoucherType().GetDisplayName(Language, IsDeliveryNote() == null);

                return voucherTypeNameWithoutSuffix;
            }
        }

        public int VoucherTypeLval => ObjectLists.VoucherTypes.Find(p => p.Code == VoucherType).Code;

        /// <summary>
        /// Puts the last name first. For example, last "Last" and first "First" give "Last First",
        /// and two nulls give a single space.
        /// </summary>
        public string customerfullname => string.Format("{0} {1}", customerlastname, customerfirstname);

        /// <summary>
        /// A positive CustomerCode is used first, and the foreign customer's code only when
        /// CustomerCode is missing or not positive. Only code 1 counts as retail. For example, with
        /// CustomerCode 5 and a foreign customer with code 1, the result is false.
        /// </summary>
        public bool IsRetailCustomer
        {
            get
            {
                var custcode = -1;
                if (CustomerCode > 0)
                    custcode = CustomerCode.Value;
                else if (CustomerFK?.Code > 0)
                    custcode = CustomerFK.Code;

                return custcode == 1;
            }
        }

        /// <summary>
        /// Appends the AFM in parentheses unless it is exactly "000000000".
        /// </summary>
        public string CustomerNameAFM =>
            CustomerName + (CustomerAFM != "000000000" ? " (" + CustomerAFM + ")" : "");

        /// <summary>
        /// Retail customers get InternalCustomer.FullName. Individual_Private customers get
        /// customername, and every other type gets the last-then-first customerfullname.
        /// </summary>
        public virtual string CustomerName
        {
            get
            {
                var custname = IsRetailCustomer ?
                                tornevo.Core.Data.InternalCustomer.FullName :
                                (CustomerIsIndividual == CustomerTypeEnum.Individual_Private ? customername : customerfullname);

                return custname;
            }
        }

        public string SalesPerson => SalesPersonFK != null ?
                                    string.Format("{0} - {1}", SalesPersonFK.IntCode, SalesPersonFK.Name) : null;

        /// <summary>
        /// Skips null or whitespace-only numbers and joins the rest with ", ". It returns an empty
        /// string when all three are blank.
        /// </summary>
        public string CustomerPhones
        {
            get
            {
                var phones = new[] { CustomerPhone1, CustomerPhone2, CustomerPhone3 }.Where(p => !string.IsNullOrWhiteSpace(p));
                return string.Join(", ", phones);
            }
        }

        /// <summary>
        /// The checks go in order: a missing or zero code gives Internal, Corporate gives Company,
        /// code 1 gives Private, and then Individual_Corporate gives Company and anything else
        /// Private. Unlike IsRetailCustomer, this looks only at CustomerCode and not at the foreign
        /// customer.
        /// </summary>
        public ContactType CustomerContactType
        {
            get
            {
                if (CustomerCode == null || CustomerCode == 0)
                    return ContactType.Internal;

                else if (CustomerIsIndividual == CustomerTypeEnum.Corporate)
                    return ContactType.Company;

                else
                {
                    if (CustomerCode == 1) // InternalCustomer
                        return ContactType.Private;

                    return CustomerIsIndividual == CustomerTypeEnum.Individual_Corporate ?
                                ContactType.Company : ContactType.Private;
                }
            }
        }

        /// <summary>
        /// Loads the owner only while Owner is null, using the configured customer code and the
        /// current version, not the audit version.
        /// </summary>
        private Individual GetOwner()
        {
            if (Owner == null)
                LoadOwner(Configuration.opt_cust_code, useauditversion: false);

            return Owner;
        }

        /// <summary>
        /// Reloads when there is no owner, when the code differs, or when audit or force is
        /// requested. Without force or audit, it reuses the configured owner if that owner is an
        /// Individual whose code matches, or if owner_cust_code is 0. Otherwise it selects the row
        /// from Customers. That select uses invi_opt_cust_version_id only when useauditversion is
        /// set and the id is present, and passes -1 in all other cases.
        /// </summary>
        public void LoadOwner(int owner_cust_code, bool useauditversion = false, bool forcereload = false)
        {
            if ((Owner == null || Owner.Code != owner_cust_code) || useauditversion || forcereload)
            {
                if (!forcereload && !useauditversion && Configuration2.options?.Owner as Individual is Individual owner &&
                    (Configuration2.options?.Owner?.Code == owner_cust_code || owner_cust_code == 0))
                {
                    Owner = Configuration2.options.Owner as Individual;
                }
                else
                {
                    //no cache
                    Owner = new Individual(Conn.SelectLocalRecord("Customers", string.Format("cust_code = {0}", owner_cust_code),
                        null, null, null, false,
                        useauditversion && invi_opt_cust_version_id != null ? invi_opt_cust_version_id.Value : -1, "cust"));
                }

            }
        }

        /// <summary>
        /// Cached from the voucher type on first read. ResetVoucherType does not clear this field.
        /// </summary>
        public bool IsCancel
        {
            get
            {
                if (!iscancel.HasValue)
                    iscancel = GetVoucherType().IsCancel;

                return iscancel.Value;
            }
        }

        public bool IsCredit
        {
            get
            {
                if (!iscredit.HasValue)
                    iscredit = GetVoucherType().IsCredit;

                return iscredit.Value;
            }
        }

        /// <summary>
        /// Is true only when the voucher type is neither a cancel nor a credit.
        /// </summary>
        public bool IsPrimary
        {
            get
            {
                return !IsCancel && !IsCredit;
            }
        }

        /// <summary>
        /// Relations that have an Initial are listed first, because OrderByDescending puts true
        /// before false. Contract relations are skipped. Each remaining relation adds its Initial's
        /// short name, or else its Relative's. Duplicates are removed and the names are joined with
        /// " / ", or "-" is returned when none remain.
        /// </summary>
        public virtual string RelativeVoucherTypeNameAndIntCode()
        {
            var list = new List<string>();

            foreach (var r in TransformRelations.OrderByDescending(x => x.Initial != null))
            {
                if (r.Type2 == RelationInvoiceEnum.Contract)
                    continue;
                else
                {
                    if (r.Initial != null)
                        list.Add(r.Initial.GetInvoiceShortName());
                    else if (r.Relative != null)
                        list.Add(r.Relative.GetInvoiceShortName());
                }
            }

            var str = list.Distinct().Count() > 0 ? String.Join(" / ", list.Distinct()) : "-";
            return str;
        }

        [CommonAttribute("Initial of this code", "Κωδικός αρχικού αυτού")]
        [ModelAttributes(ApiProvider = APIProviderEnum.WebServices)]
        public int? InitialOfThisCode { get { if (InitialOfThis != null) return InitialOfThis.Code; else return null; } }

        /// <summary>
        /// Calls GetRelatives with default arguments the first time any relation getter finds
        /// checkedforrelatives unset. ResetRelatives is what sets that flag back to false.
        /// </summary>
        public Invoice InitialOfThis
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                return initialOfThis;
            }
        }

        /// <summary>
        /// Returns the initial of this invoice's initial, two levels up, or null when this invoice
        /// has no initial. When the direct initial is a credit, its relations are reset and
        /// reloaded with all three flags false before its own initial is read.
        /// </summary>
        public Invoice FirstInitialOfThis
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                if (initialOfThis?.IsCredit == true)
                {
                    initialOfThis.ResetRelatives();
                    initialOfThis.GetRelatives(false, false, false);
                }

                return initialOfThis?.InitialOfThis;
            }
        }

        public Invoice[] InitialOfThis_2
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                return initialOfThis_2;
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when the flag is set, or when
        /// more than one second-level initial exists.
        /// </summary>
        public bool HasMultipleInit => HasMultipleRelation || InitialOfThis_2 != null && InitialOfThis_2.Length > 1;

        [CommonAttribute("Cancel relative code", "Κωδικός σχετικού ακύρωσης")]
        [ModelAttributes(ApiProvider = APIProviderEnum.WebServices)]
        public int? CancelRelativeCode { get { if (CancelRelative != null) return CancelRelative.Code; else return null; } }
        /// <summary>
        /// Uses GetRelatives(false, true, false) instead of the defaults. Whichever relation getter
        /// runs first while the flag is unset decides which load happens.
        /// </summary>
        public Invoice CancelRelative
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives(false, true, false);

                return cancelRelative;
            }
        }

        [CommonAttribute("Credit relative code", "Κωδικός σχετικού πίστωσης")]
        [ModelAttributes(ApiProvider = APIProviderEnum.WebServices)]
        public int? CreditRelativeCode { get { if (CreditRelative != null) return CreditRelative.Code; else return null; } }
        public Invoice CreditRelative
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                return creditRelative;
            }
        }

        public Invoice[] AllRelatives
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                return allrelatives;
            }
        }

        /// <summary>
        /// Cached separately from the relation load. It lists the initial first, then all
        /// relatives, and is an empty array when there are neither. It is rebuilt only after
        /// ResetRelatives clears it.
        /// </summary>
        public Invoice[] AllRelativesAndInitial
        {
            get
            {
                if (allrelativesandinitial == null)
                {
                    var l = new List<Invoice>();
                    if (InitialOfThis != null)
                        l.Add(InitialOfThis);

                    if (AllRelatives != null && AllRelatives.Length > 0)
                        l.AddRange(AllRelatives);

                    allrelativesandinitial = l.ToArray();
                }

                return allrelativesandinitial;
            }
        }

        /// <summary>
        /// Clears the loaded flag, the related-invoice codes and the cached arrays, so the next
        /// getter that checks the flag calls GetRelatives again.
        /// </summary>
        public void ResetRelatives()
        {
            checkedforrelatives = false;
            rel_inv_init_2 = rel_inv_init = rel_inv_other = rel_inv = null;
            rel_inv_init_2_all = null;
            allrelatives = null;
            allrelativesandinitial = null;
            allrelatives_2 = null;
            initialOfThis_2 = null;
        }

        /// <summary>
        /// ToArray returns a new array on every read, so callers can change the result without
        /// touching the stored relation list.
        /// </summary>
        public API.TransformInvoiceRelation[] TransformRelations
        {
            get
            {
                if (!checkedforrelatives)
                    GetRelatives();

                return transformrelations.ToArray();
            }
        }
    }
}
