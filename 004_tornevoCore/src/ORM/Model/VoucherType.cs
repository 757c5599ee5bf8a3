/*
 * Models one voucher type row and works out from its flags how vouchers of that type are named,
 * numbered, signed, grouped and reported to myDATA. Instances are usually built from a database
 * row. LoadForeignKeyObjects(true) then links each type to the type it cancels or credits and to
 * its own cancel and credit types, and LoadChildren attaches its series and speciality details
 * from the global lists in PersistentData. Most derived values, such as IsCancel, IsCredit,
 * GetFirstInitialOrThis, NameShort, signing and quantity direction, read those links, so they only
 * mean something once the links are loaded. Extra per-type settings live in a VoucherTypeExtra
 * object that is found by code, cached once found and saved with the type. Static members map
 * myDATA invoice types and transmission-by-recipient rules back to voucher type codes.
 */
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.myDATA;
using System.Data;
using System.Xml.Serialization;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "VoucherTypes")]
    public class VoucherType : ORMObjectSave, ITimeValue, IUserFavourite, ICaption, ICaption<int>, ITranslatedCaption
    {
        /// <summary>
        /// A new, unsaved type starts with Code -1, and StartNumberInitSeries ignores writes while
        /// Code is not positive.
        /// </summary>
        public VoucherType()
        {
            Code = -1;
        }
        
        /// <summary>
        /// Both row constructors leave all loading to the ORM base; related types, series and
        /// details are attached later by LoadForeignKeyObjects and LoadChildren.
        /// </summary>
        public VoucherType(Dict row) : base(row, null, true)
        {           
        }

        public VoucherType(DataRow row) : base(row, null, true)
        {            
        }

        private myDATA.InvoiceTypeExternal _InvoiceTypeExternal = null;

        public myDATA.InvoiceTypeExternal InvoiceTypeExternal
        {
            get
            {
                // Resolved on the first read from MyDataInvoiceType and IsCancel, falling back to
                // the Unknown entry when the lookup finds nothing. The result is cached, so
                // reading it before LoadForeignKeyObjects(true) has set the cancel link keeps
                // IsCancel as false in the result for the life of the instance, and later changes
                // to MyDataInvoiceType are not seen either.
                if (_InvoiceTypeExternal == null)
                    _InvoiceTypeExternal = PersistentData.DocumentListInfo.GetByInvoiceType(MyDataInvoiceType, IsCancel) ?? PersistentData.DocumentListInfo.Unknown;

                return _InvoiceTypeExternal;
            }
        }

        /// <summary>
        /// Reads the shared list again on every access, unlike AllInitialNotIssuesByOwner and
        /// TransmittedByRecipientRules below, which are computed once when the static fields are
        /// initialised.
        /// </summary>
        private static List<VoucherType> vouchertypes { get => PersistentData.ObjectLists.VoucherTypes; }

        /// <summary>
        /// The four underscore-prefixed links hold whole VoucherType objects and are filled only by
        /// LoadForeignKeyObjects(true). _IsCancelVoucherOf and _IsCreditVoucherOf point from a
        /// cancel or credit type back to the type it belongs to, and _HasCancelVoucher and
        /// _HasCreditVoucher point forward to it.
        /// </summary>
        [JsonIgnore]
        public VoucherType _IsCancelVoucherOf { get; set; }

        [JsonIgnore]
        public VoucherType _IsCreditVoucherOf { get; set; }

        [JsonIgnore]
        public VoucherType _HasCreditVoucher { get; set; }

        [JsonIgnore]
        public VoucherType _HasCancelVoucher { get; set; }

        /// <summary>
        /// These VoucherDetail-typed links are separate from the underscore VoucherType links
        /// above. Nothing in this class assigns them; MyDataSupported and IsCancelOfCredit read
        /// them behind null checks.
        /// </summary>
        [JsonIgnore]
        public VoucherDetail IsCancelVoucherOf { get; set; }

        [JsonIgnore]
        public VoucherDetail IsCreditVoucherOf { get; set; }

        [JsonIgnore]
        public VoucherDetail HasCreditVoucher { get; set; }

        [JsonIgnore]
        public VoucherDetail HasCancelVoucher { get; set; }

        private VoucherDetail voucherdetail = null;
        public VoucherDetail VoucherDetail
        {
            get {
                // Created around this instance on the first read and kept, so every caller shares
                // one VoucherDetail.
                if (voucherdetail == null)
                    voucherdetail = new VoucherDetail(this);
                return voucherdetail;
            }
        }

        public Dict DBData { get { return row_dict; } }

        public override void LoadChildren(bool ondemand)
        {
            base.LoadChildren(ondemand);

            // Each list is filled only while it is still null, so repeated calls keep the existing
            // lists and any edits made to them. Both are filtered from the global PersistentData
            // lists by this type's Code.
            if (Series == null)
                Series = PersistentData.ObjectLists.VoucherTypeSeries.Where(x => x.VoucherTypeCode == Code).ToList();

            if (SpecialityDetails == null)
                SpecialityDetails = PersistentData.ObjectLists.VoucherTypesSpecialityDetails.Where(x => x.VoucherTypeCode == Code).ToList();
        }

        public override void LoadForeignKeyObjects(bool ondemand)
        {
            base.LoadForeignKeyObjects(ondemand);
            // Links are resolved only on demand. vtyp_relative holds the code of the type this one
            // derives from. Whether this type is that type's cancel or its credit depends on which
            // of the relative's two codes equals this Code, with cancel checked first, so at most
            // one of _IsCancelVoucherOf and _IsCreditVoucherOf is set.
            if (ondemand)
            {
                if (vtyp_relative != null)
                {
                    var vo = PersistentData.ObjectLists.GetVoucherType(vtyp_relative.Value);
                    if (vo.vtyp_cancel_voucher == Code)
                        _IsCancelVoucherOf = vo;
                    else if (vo.vtyp_credit_voucher == Code)
                        _IsCreditVoucherOf = vo;
                }

                if (vtyp_cancel_voucher != null)
                    _HasCancelVoucher = PersistentData.ObjectLists.GetVoucherType(vtyp_cancel_voucher.Value);

                if (vtyp_credit_voucher != null)
                    _HasCreditVoucher = PersistentData.ObjectLists.GetVoucherType(vtyp_credit_voucher.Value);

                // The relatives' start numbers are copied here, so StartNumberCreditInitSeries and
                // StartNumberCancelInitSeries stay empty until this runs and do not follow later
                // edits to the relatives.
                StartNumberCreditInitSeries = _HasCreditVoucher != null ? _HasCreditVoucher.StartNumberInitSeries : "";

                StartNumberCancelInitSeries = _HasCancelVoucher != null ? _HasCancelVoucher.StartNumberInitSeries : "";
            }
        }

        public string GetStartNumber(int? vtse_code)
        {
            // Returns the start number of the series in Series whose code is vtse_code. With a
            // null code, or a code that matches no series, the type's own StartNumberInitSeries is
            // returned. Series must already be loaded by LoadChildren when a code is passed.
            if (vtse_code != null)
            {
                var series = Series.FirstOrDefault(x => x.Code == vtse_code.Value);
                if (series != null)
                    return series.StartNumber;
                else
                    new Exception("Series not found.");
            }

            return StartNumberInitSeries;
        }

        /// <summary>
        /// Cache for DefaultSeriesCode; null means it has not been computed yet or was cleared by
        /// the setter.
        /// </summary>
        private int? defaultserriescode = null;

        [ModelAttributes(Field = "vtyp_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "lval_code")]
        public int lval_code { get; set; }

        public string StartNumberInitSeries
        {
            // Kept in the VoucherTypeExtra row rather than in this table. A read gives "" when
            // there is no extra, and a write is dropped while Code is not positive.
            get => GetExtra()?.StartNumberInitSeries ?? ""; 
            set { if (Code > 0) GetExtra().StartNumberInitSeries = value; }
        }

        public string StartNumberCancelInitSeries { get; set; }

        public string StartNumberCreditInitSeries { get; set; }

        /// <summary>
        /// Always three entries in a fixed order (own, credit, cancel), with "" for a missing
        /// relative. The relatives come from the links set by LoadForeignKeyObjects.
        /// </summary>
        public string[] RelativesStartNumberInitSeries
        {
            get
            {
                return new[]
                {
                    StartNumberInitSeries,
                    _HasCreditVoucher != null ? _HasCreditVoucher.StartNumberInitSeries : "",
                    _HasCancelVoucher != null ? _HasCancelVoucher.StartNumberInitSeries : ""
                };
            }
        }

        public string RelativesStartNumberInitSeriesFlat
        {
            get
            {
                // Example: own "A", no credit type and cancel "C" give "A--C".
                return string.Join("-", RelativesStartNumberInitSeries);
            }
        }

        public List<VoucherTypeSeries> Series { get; set; }

        public VoucherTypeSeries DefaultSeries
        {
            get
            {
                // The first series flagged IsDefault, or null when Series is not loaded or no
                // series is flagged.
                if (Series != null)
                    return Series.FirstOrDefault(x => x.IsDefault);
                else
                    return null;
            }            
        }

        public int? DefaultSeriesCode {
            get
            {
                // Caches the code of the first default series. When there is none, the null result
                // is computed again on the next read.
                if(defaultserriescode == null)
                    defaultserriescode = DefaultSeries?.Code;
                return defaultserriescode;
            }
            set
            {                
                // A code that names a series in Series clears every flag and then marks only that
                // series as default. A null value clears every flag without setting one. A code
                // that matches no series changes nothing. The cache is reset, so the next read
                // works again from the flags. Series must be loaded before the setter is used.
                var series = Series.FirstOrDefault(x => x.Code == value);                
                if(series != null || value == null)
                {                    
                    Series.ToList().ForEach(x => x.IsDefault = false);
                    defaultserriescode = null;
                }                

                if(series != null)
                {
                    series.IsDefault = true;                    
                }
            }
        }

        public List<SpecialityDetail> SpecialityDetails { get; set; }

        [ModelAttributes(Field = "vtyp_pattern")]
        public string vtyp_pattern { get; set; }

        [ModelAttributes(Field = "vtyp_visible", ApiProvider = APIProviderEnum.eSales_API)]
        public override bool Visible { get; set; }

        /// <summary>
        /// True only after LoadForeignKeyObjects(true) has found that the relative names this type
        /// as its cancel voucher; IsCredit works the same way for the credit link.
        /// </summary>
        public bool IsCancel => _IsCancelVoucherOf != null;

        public bool IsCredit => _IsCreditVoucherOf != null;

        public bool IsmyDATA()
        {
            return MyDataSupported() == tornevo.Core.ORM.Model.myDATA.MyDataSupported.Ready;
        }

        public MyDataSupported MyDataSupported()
        {
            // The checks run in order and the first match wins. A type without a myDATA invoice
            // type, any cancel type, and a credit type whose source VoucherDetail has its own
            // invoice type are all NotSupportedVoucherType; everything else is Ready. IsmyDATA
            // only tests for Ready.
            if (MyDataInvoiceType == null)
                return tornevo.Core.ORM.Model.myDATA.MyDataSupported.NotSupportedVoucherType;
            if (IsCancel)
                return tornevo.Core.ORM.Model.myDATA.MyDataSupported.NotSupportedVoucherType;
            if (IsCredit && IsCreditVoucherOf != null && IsCreditVoucherOf.MyDataInvoiceType != null)
                return tornevo.Core.ORM.Model.myDATA.MyDataSupported.NotSupportedVoucherType;

            return tornevo.Core.ORM.Model.myDATA.MyDataSupported.Ready;
        }

        public bool MakesCustomerTransaction
        {
            get
            {
                // Both properties need the customer to be shown and a transaction type other than
                // None. An unset code reads as enum value 4 through TransactionToCustomer and
                // TransactionToTaxOnly.
                return ShowCustomer && TransactionToCustomer != TransactionTypeEnum.None;
            }
        }

        public bool MakesCustomerTransactionTaxOnly
        {
            get
            {
                return ShowCustomer && TransactionToTaxOnly != TransactionTypeEnum.None;
            }
        }

        /// <summary>
        /// Computed once, when the static fields are initialised, from the myDATA entity rules
        /// whose condition is not Empty. Each rule of the four transmission-by-recipient entities
        /// becomes (kind, year, invoice type) tuples: one year for the Deviation kinds and two
        /// years for the Omission kinds. Union drops duplicate tuples. The rule list must be loaded
        /// by then, and rules added later are not seen.
        /// </summary>
        private static List<System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>> TransmittedByRecipientRules = new List<System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>>(
            PersistentData.ObjectLists_MyData.EntityRules.Where(x => x.Entity == tornevo.Core.ORM.Model.myDATA.EntityEnum.Omission_TransmissionByRecipient && x.Condition != RuleEnum.Empty).SelectMany<EntityRule, System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>>(x => new[]{
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Omission_TransmissionByRecipient, 2022, x.InvoiceType),
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Omission_TransmissionByRecipient, 2021, x.InvoiceType),
            })
            .Union(PersistentData.ObjectLists_MyData.EntityRules.Where(x => x.Entity == tornevo.Core.ORM.Model.myDATA.EntityEnum.Deviation_TransmissionByRecipient && x.Condition != RuleEnum.Empty).SelectMany<EntityRule, System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>>(x => new[]{
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Deviation_TransmissionByRecipient, 2021, x.InvoiceType),
            }))
            .Union(PersistentData.ObjectLists_MyData.EntityRules.Where(x => x.Entity == tornevo.Core.ORM.Model.myDATA.EntityEnum.Omission_SelfPricingTransmissionByRecipient && x.Condition != RuleEnum.Empty).SelectMany<EntityRule, System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>>(x => new[]{
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Omission_SelfPricing_TransmissionByRecipient, 2022, x.InvoiceType),
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Omission_SelfPricing_TransmissionByRecipient, 2021, x.InvoiceType),
            }))
            .Union(PersistentData.ObjectLists_MyData.EntityRules.Where(x => x.Entity == tornevo.Core.ORM.Model.myDATA.EntityEnum.Deviation_SelfPricingTransmissionByRecipient && x.Condition != RuleEnum.Empty).SelectMany<EntityRule, System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>>(x => new[]{
                new System.ValueTuple<TransmittedByRecipient, int, tornevo.Core.ORM.Model.myDATA.InvoiceType>(TransmittedByRecipient.Deviation_SelfPricing_TransmissionByRecipient, 2021, x.InvoiceType),
            }))            
        );

        /// <summary>
        /// A snapshot, taken with the other static fields, of the initial leaf types (those with no
        /// relative) that are not issued by the owner. Types added to the global list later are not
        /// included.
        /// </summary>
        private static List<VoucherType> AllInitialNotIssuesByOwner = vouchertypes.Where(x => x.IsInitial == true && x.IsLeaf == true && x.IssuedByOwner == false).ToList();
        private static List<System.ValueTuple<TransmittedByRecipient, int, int>> byrecipientrulesvouchertypes = null;
        private static List<System.ValueTuple<TransmittedByRecipient, int, int>> ByRecipientRulesVoucherTypes
        {
            get {
                // Built on the first read. Each rule is matched to those initial types whose
                // self-pricing flag equals ForSelfPricing of the rule's kind and whose base, EU or
                // non-EU invoice type equals the rule's invoice type, and each match gives (kind,
                // year, code). Example: an Omission rule for invoice type X, with two types
                // listing X, adds four tuples (two years times two codes).
                if(byrecipientrulesvouchertypes == null)
                {
                    byrecipientrulesvouchertypes = new List<System.ValueTuple<TransmittedByRecipient, int, int>>();
                    foreach (var rule in TransmittedByRecipientRules)
                    {
                        //find the vtyp_code for invoicetype
                        byrecipientrulesvouchertypes.AddRange(AllInitialNotIssuesByOwner.Where(v => ForSelfPricing(rule.Item1) == v.IsSelfPricing && v.AllInvoiceTypes.Contains(rule.Item3))
                            .Select(v => new System.ValueTuple<TransmittedByRecipient, int, int>(rule.Item1, rule.Item2, v.Code)));
                    }
                }
                return byrecipientrulesvouchertypes;
            }
        }
        
        /// <summary>
        /// True when the enum member carries IsSelfpricingAttribute.
        /// </summary>
        public static bool ForSelfPricing(TransmittedByRecipient devtype)
        {
            return EnumUtils.GetEnumAttr<IsSelfpricingAttribute, TransmittedByRecipient>(devtype, false) != null;
        }

        public static IEnumerable<System.ValueTuple<TransmittedByRecipient, int>> GetTransmittedByRecipientRules(int vtyp_code, DateTime? datetime = null)
        {            
            // Keeps the tuples for vtyp_code whose year equals the given date's year or is 0, or
            // all of them when no date is given, and drops the code from each. The query is
            // deferred, so it runs each time the result is enumerated.
            var rules = ByRecipientRulesVoucherTypes.Where(x => (datetime == null || datetime.Value.Year == x.Item2 || x.Item2 == 0) && x.Item3 == vtyp_code).Select(x => new System.ValueTuple<TransmittedByRecipient, int>(x.Item1, x.Item2));
            return rules;
        }

        private IEnumerable<System.ValueTuple<TransmittedByRecipient, int>> allowtransmittedbyrecipient = null;
        public IEnumerable<System.ValueTuple<TransmittedByRecipient, int>> AllowedToBeTransmittedOnBehalfOfTheOtherPart (DateTime? datetime = null)
        {
            // The per-instance cache holds this type's rules for all years, because no date is
            // passed. Each call then filters by the requested year. Nothing in this class
            // refreshes the cache.
            if(allowtransmittedbyrecipient == null)            
                allowtransmittedbyrecipient = GetTransmittedByRecipientRules(Code).ToList();
            var rules = allowtransmittedbyrecipient.Where(x => (datetime == null || datetime.Value.Year == x.Item2 || x.Item2 == 0));
            return rules;
        }

        public bool AllowedToBeTransmittedOnBehalfOfTheOtherPart(TransmittedByRecipient devtype, DateTime? datetime = null)
        {
            // True when any rule allowed for the date's year, or for any year when no date is
            // given, has the requested kind.
            return AllowedToBeTransmittedOnBehalfOfTheOtherPart(datetime).Any(x => x.Item1 == devtype);
        }

        public bool IsIncome => IsSales;

        /// <summary>
        /// Allowed when the base myDATA type has a SelfPricing entity rule whose condition is not
        /// Empty; a missing rule counts as Empty. The EU and non-EU variants below test their
        /// regional invoice types against the same entity rule.
        /// </summary>
        public bool AllowsSelfPricing => MyDataInvoiceType != null && (PersistentData.ObjectLists_MyData.GetEntityRule(MyDataInvoiceType.Value, EntityEnum.SelfPricing)?.Condition ?? RuleEnum.Empty) != RuleEnum.Empty;

        public bool AllowsSelfPricingInEu => MyDataInvoiceTypeInEU != null && PersistentData.ObjectLists_MyData.GetEntityRule(MyDataInvoiceTypeInEU.Value, EntityEnum.SelfPricing).Condition != RuleEnum.Empty;

        public bool AllowsSelfPricingNonEu => MyDataInvoiceTypeNonEU != null && PersistentData.ObjectLists_MyData.GetEntityRule(MyDataInvoiceTypeNonEU.Value, EntityEnum.SelfPricing).Condition != RuleEnum.Empty;

        /// <summary>
        /// Same rule test, using the AllowsNegativeValuesInLines entity. A true result also puts
        /// the type in AdjustmentEntriesGroup through CommonCategory when no earlier group applies.
        /// </summary>
        public bool AllowsNegativeValuesInLines => MyDataInvoiceType != null && (PersistentData.ObjectLists_MyData.GetEntityRule(MyDataInvoiceType.Value, EntityEnum.AllowsNegativeValuesInLines)?.Condition ?? RuleEnum.Empty) != RuleEnum.Empty;
        
        public RuleEnum MyDataRule_PaymentMethods()
        {
            var inittype = GetFirstInitialOrThis();

            // Decided on the initial type, so a cancel or credit follows its source. The result is
            // Required when the customer is shown and either negative line values are allowed or
            // the type is not exempt. Exempt means (a purchase or Item93) and not Item81, Item31
            // or Item32, and no self-pricing. Example: a sales type that shows the customer and
            // whose base type is not Item93 is never exempt, so it gets Required.
            if (inittype.ShowCustomer == true && (!((inittype.IsSales == false || inittype.MyDataInvoiceType == InvoiceType.Item93) && inittype.MyDataInvoiceType != InvoiceType.Item81 && inittype.MyDataInvoiceType != InvoiceType.Item31 && inittype.MyDataInvoiceType != InvoiceType.Item32 && inittype.AllowsSelfPricing == false) || inittype.AllowsNegativeValuesInLines == true))
                return RuleEnum.Required;
            else
                return RuleEnum.Empty;
        }

        [ModelAttributes(Field = "vtyp_order")]
        public int vtyp_order { get; set; }

        [ModelAttributes(Field = "vtyp_metadata")]
        public string vtyp_metadata { get; set; }

        [ModelAttributes(Field = "vtyp_relative")]
        public int? vtyp_relative { get; set; }

        /// <summary>
        /// A type is initial only when it is a leaf with no relative; cancel and credit types are
        /// linked to their source through vtyp_relative.
        /// </summary>
        public bool IsInitial => IsLeaf && vtyp_relative == null;

        [ModelAttributes(Field = "vtyp_issales")]
        public bool IsSales { get; set; }
        
        [ModelAttributes(Field = "vtyp_issuedby_owner")]
        public bool IssuedByOwner { get; set; }

        [ModelAttributes(Field = "vtyp_selfpricing")]
        public bool IsSelfPricing { get; set; }

        [ModelAttributes(Field = "vtyp_incl_customer")]
        public int vtyp_incl_customer { get; private set; }

        /// <summary>
        /// The database holds these flags as integers. The paired bool property reads any non-zero
        /// value as true and writes back 1 or 0. The same pattern is used for the other integer
        /// flags below, except IsLeaf.
        /// </summary>
        [ModelAttributes]
        public bool ShowCustomer {
            get { return vtyp_incl_customer != 0; }
            set { vtyp_incl_customer = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_has_manual")]
        public int vtyp_has_manual { get; private set; }

        [ModelAttributes]
        public bool HasManual
        {
            get { return vtyp_has_manual != 0; }
            set { vtyp_has_manual = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_has_machine")]
        public int vtyp_has_machine { get; private set; }

        [ModelAttributes]
        public bool HasMachine
        {
            get { return vtyp_has_machine != 0; }
            set { vtyp_has_machine = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_machine_sign")]
        public MachineSignOptionEnum vtyp_machine_sign { get; set; } 

        [ModelAttributes(Field = "vtyp_incl_salesperson")]
        public int vtyp_incl_salesperson { get; private set; }

        [ModelAttributes]
        public bool ShowSalesPerson
        {
            get { return vtyp_incl_salesperson != 0; }
            set { vtyp_incl_salesperson = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_incl_shipto")]
        public int vtyp_incl_shipto { get; private set; }

        [ModelAttributes]
        public bool ShowShipTo
        {
            get { return vtyp_incl_shipto != 0; }
            set { vtyp_incl_shipto = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_manual_cancel")]
        private int vtyp_manual_cancel { get; set; }

        [ModelAttributes(Field = "vtyp_manual_credit")]
        public int vtyp_manual_credit { get; set; }

        [ModelAttributes]
        public bool ManualHasCredit
        {
            get { return vtyp_manual_credit != 0; }
            set { vtyp_manual_credit = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_cancel_voucher")]
        public int? vtyp_cancel_voucher { get; set; }

        [ModelAttributes]
        public bool MachineHasCancel
        {
            get
            {
                // A machine cancel type exists only when the code is set and positive;
                // MachineHasCredit applies the same test to the credit code.
                return vtyp_cancel_voucher != null && vtyp_cancel_voucher.Value > 0;
            }
        }        

        [ModelAttributes(Field = "vtyp_credit_voucher")]
        public int? vtyp_credit_voucher { get; set; }

        [ModelAttributes]
        public bool MachineHasCredit
        {
            get
            {
                return vtyp_credit_voucher != null && vtyp_credit_voucher.Value > 0;
            }
        }

        [ModelAttributes(Field = "vtyp_incl_fpa")]
        public int vtyp_incl_fpa { get; private set; }

        [ModelAttributes]
        public bool MakeShowFPAAnalysis
        {
            get { return vtyp_incl_fpa != 0; }
            set { vtyp_incl_fpa = value ? 1 : 0; }
        }

        private bool IsDeltioApostolisOrRelevant
        {
            get
            {
                // True only for three fixed voucher type codes. UseFPAButDontMakeFPAAnalysis
                // combines it with a zero vtyp_incl_fpa.
                return new[] { 506, 538, 539 }.Contains(Code);
            }
        }

        private VoucherTypeCommon[] TransactionQuantityOnly = new[] { VoucherTypeCommon.DA, VoucherTypeCommon.DeltioPosParalavis, VoucherTypeCommon.DeltioPosParalavisAgorwn };

        /// <summary>
        /// Compares each member's integer value with Code, so the result is true when Code equals
        /// any of the given members and false when none are passed.
        /// </summary>
        public bool IsCommon(params VoucherTypeCommon[] common) => common.Any(x => (int)x == Code);

        public VoucherTypeCommon? VTCommon {
            get
            {
                // Converts Code with ToEnum and reports a None result as null.
                var common = Code.ToEnum<VoucherTypeCommon>();
                if(common == VoucherTypeCommon.None)
                    return null;

                return common;
            }
        }

        public bool UseFPAButDontMakeFPAAnalysis 
        {
            get
            {
                return vtyp_incl_fpa == 0 && IsDeltioApostolisOrRelevant;
            }
        }

        [ModelAttributes(Field = "vtyp_incl_payments")]
        public IncludesPaymentEnum IncludesPayments { get; set; }

        [ModelAttributes(Field = "vtyp_incl_dtax")]
        public int vtyp_incl_dtax { get; private set; }

        [ModelAttributes]
        public bool IncludesDTax
        {
            get { return vtyp_incl_dtax != 0; }
            set { vtyp_incl_dtax = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_debitcustomer")]
        public int vtyp_debitcustomer { get; private set; }

        [ModelAttributes]
        public bool DebitCustomer
        {
            get { return vtyp_debitcustomer != 0; }
            set { vtyp_debitcustomer = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_lval_code_parent")]
        public int? vtyp_lval_code_parent { get; set; }

        [ModelAttributes(Field = "vtyp_transactiontype")]
        public int? TransactionToCustomerCode { get; set; }

        /// <summary>
        /// A null stored code reads as enum value 4, and setting the enum stores its integer.
        /// TransactionToTaxOnly below does the same with its own column.
        /// </summary>
        public TransactionTypeEnum TransactionToCustomer { get => (TransactionTypeEnum)(TransactionToCustomerCode ?? 4); set => TransactionToCustomerCode = (int)value; }

        public QuantityTransaction InvoiceQuantityTransaction
        {
            get
            {
                // When neither this type nor its initial type makes a customer transaction, the
                // direction comes from which common type the initial type is. Otherwise it comes
                // from the sign and side of this type's own transaction type.
                QuantityTransaction qtrans = QuantityTransaction.None;
                var sourcevoucher = GetFirstInitialOrThis();
                if (TransactionToCustomer == TransactionTypeEnum.None && sourcevoucher.TransactionToCustomer == TransactionTypeEnum.None)
                {
                    if (sourcevoucher.IsCommon(VoucherTypeCommon.DA))
                        qtrans = QuantityTransaction.Send;
                    else if (sourcevoucher.IsCommon(VoucherTypeCommon.DeltioPosParalavis))
                        qtrans = QuantityTransaction.Receive;
                    else if (sourcevoucher.IsCommon(VoucherTypeCommon.DeltioPosParalavisAgorwn))
                        qtrans = QuantityTransaction.Receive;
                    else if (sourcevoucher.IsCommon(VoucherTypeCommon.StAytoparadosis))
                        qtrans = QuantityTransaction.Send;
                    else if (sourcevoucher.IsCommon(VoucherTypeCommon.StIdioxrisimopoiisis))
                        qtrans = QuantityTransaction.Send;

                    // The enum's integer is negated once for a cancel or credit and again for a
                    // cancel of a credit. So a credit of a DA-based type gives the negated Send
                    // value, while a cancel of that credit gives Send again.
                    qtrans = (QuantityTransaction)((int)qtrans * (IsCancelOrCredit ? -1 : 1) * (IsCancelOfCredit ? -1 : 1));
                    return qtrans;
                }
                else
                {
                    // The goods go the way of the amounts: out with a debit (a sale), in with a credit
                    // (a purchase, a credit to the supplier), and back with a negative one (a sale's
                    // cancel or credit, NegativeDebit, takes them in; a purchase's, NegativeCredit,
                    // sends them back).
                    var totalsub = TransactionToCustomer == TransactionTypeEnum.Credit || TransactionToCustomer == TransactionTypeEnum.NegativeCredit;
                    // Trace: Debit is positive and not a credit side, 1 == 1, so Send; Credit
                    // gives 1 against 0, so Receive; NegativeDebit gives 0 against 1, so Receive;
                    // NegativeCredit gives 0 against 0, so Send. Any other positive type takes the
                    // Debit path.
                    if ((HasPositiveAmounts() ? 1 : 0) == (totalsub ? 0 : 1))
                        return QuantityTransaction.Send;
                    else
                        return QuantityTransaction.Receive;
                }
            }
        }
        

        public bool IsCancelOrCredit => IsCancel || IsCredit;

        /// <summary>
        /// True when this is a cancel whose source VoucherDetail is itself a credit. It reads the
        /// VoucherDetail links, not the underscore links.
        /// </summary>
        public bool IsCancelOfCredit => IsCancelVoucherOf?.IsCreditVoucherOf != null;

        public bool HasPositiveAmounts()
        {
            // Only the two Negative transaction types count as negative; every other value, None
            // included, counts as positive.
            return !(TransactionToCustomer == TransactionTypeEnum.NegativeCredit || TransactionToCustomer == TransactionTypeEnum.NegativeDebit);
        }

        [ModelAttributes(Field = "vtyp_transactiontype_other")]
        public int? TransactionToTaxOnlyCode { get; set; }

        public TransactionTypeEnum TransactionToTaxOnly { get => (TransactionTypeEnum)(TransactionToTaxOnlyCode ?? 4); set => TransactionToTaxOnlyCode = (int)value; }

        [ModelAttributes(Field = "vtyp_includestime")]
        public int vtyp_includestime { get; private set; }

        [ModelAttributes]
        public bool IncludesTime
        {
            get { return vtyp_includestime != 0; }
            set { vtyp_includestime = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_kepyolimit")]
        public double? vtyp_kepyolimit { get; set; }

        [ModelAttributes(Field = "vtyp_isleaf")]
        public int vtyp_isleaf { get; set; }
        /// <summary>
        /// Unlike the other integer flags, only exactly 1 counts as a leaf, so a stored 2 reads as
        /// false.
        /// </summary>
        public bool IsLeaf { get => vtyp_isleaf == 1; }

        [ModelAttributes(Field = "vtyp_includesquantities")]
        public int vtyp_includesquantities { get; private set; }

        [ModelAttributes]
        public bool IncludesQuantities
        {
            get { return vtyp_includesquantities != 0; }
            set { vtyp_includesquantities = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_emptyitems")]
        public AllowEmptyValuesEnum AllowEmptyItems { get; set; }

        [ModelAttributes(Field = "vtyp_unitmeas")]
        public int vtyp_unitmeas { get; set; }

        public string vtyp_ggpsid
        {
            // Kept in the extra row; a read gives null when there is no extra. GgpsVoucherIds
            // parses this value.
            get => GetExtra()?.vtxt_ggpsid;
            set => GetExtra().vtxt_ggpsid = value;
        }

        [ModelAttributes(Field = "vtyp_inbook")]
        public int vtyp_inbook { get; private set; }

        [ModelAttributes]
        public bool IncludedInBook
        {
            get { return vtyp_inbook != 0; }
            set { vtyp_inbook = value ? 1 : 0; }
        }

        [ModelAttributes(Field = "vtyp_individualprivate")]
        public CustomerTypesCondEnum AllowIndividualPrivate { get; set; }

        public static CustomerTypeEnum[] GetCustomerTypes(VoucherType vt)
        {
            // All gives three kinds, All_Individual gives the two individual kinds,
            // Not_IndividualPrivate leaves out Individual_Private, and Only_IndividualPrivate
            // gives only that kind. Any other value gives an empty array.
            var types = new List<CustomerTypeEnum>();

            if (vt.AllowIndividualPrivate == CustomerTypesCondEnum.All)
                types.AddRange(new[] { CustomerTypeEnum.Individual_Corporate, CustomerTypeEnum.Individual_Private, CustomerTypeEnum.Corporate });
            else if (vt.AllowIndividualPrivate == CustomerTypesCondEnum.All_Individual)
                types.AddRange(new[] { CustomerTypeEnum.Individual_Corporate, CustomerTypeEnum.Individual_Private });
            else if (vt.AllowIndividualPrivate == CustomerTypesCondEnum.Not_IndividualPrivate)
                types.AddRange(new[] { CustomerTypeEnum.Individual_Corporate, CustomerTypeEnum.Corporate });
            else if (vt.AllowIndividualPrivate == CustomerTypesCondEnum.Only_IndividualPrivate)
                types.AddRange(new[] { CustomerTypeEnum.Individual_Private });

            return types.ToArray();
        }

        private CustomerTypeEnum[] allowedcustomertypes = null;
        public CustomerTypeEnum[] AllowedCustomerTypes
        {
            get
            {
                // Computed once per instance, so a later change to AllowIndividualPrivate is not
                // reflected here.
                if(allowedcustomertypes == null)
                {
                    allowedcustomertypes = GetCustomerTypes(this);
                }
                return allowedcustomertypes;
            }
        }

        public bool vtyp_machine_sign_user
        {
            // Kept in the extra row; false when there is no extra.
            get => GetExtra()?.MachineSign_User ?? false;
            set => GetExtra().MachineSign_User = value;
        }

        public MachineSignOptionEnum MachineSignUser
        {
            get
            {
                // Casts false to enum value 0 and true to 1; VoucherRequiresSigning compares the
                // result with SignRequired.
                return (MachineSignOptionEnum)(vtyp_machine_sign_user ? 1 : 0);
            }
        }

        public bool _vtyp_notactive_user { get; set; }

        public bool IsNotActiveByUser
        {
            get => UserFavourite < 0;            
        }

        public int UserFavourite
        {
            // Kept in the extra row. It reads 0 when there is no extra, and the setter drops the
            // value in that case. A positive value puts the type in the favourites group and a
            // negative one hides it, through CommonCategory and IsNotActiveByUser.
            get => GetExtra()?.UserFavourite ?? 0;
            set
            {
                var extra = GetExtra();
                if (extra != null)
                    extra.UserFavourite = value;
            }
        }

        [ModelAttributes(Field = "vtyp_enabled")]
        public bool Enabled { get; set; }

        [ModelAttributes(Field = "vtyp_retailtype")]
        public int vtyp_retailtype { get; set; }

        [ModelAttributes(Field = "vtyp_myfcategory")]
        public MYFCategoryEnum vtyp_myfcategory { get; set; }

        [ModelAttributes(Field = "vtyp_shippingpurpose")]
        public string DefaultShippingPurpose { get; set; }        

        public bool RetailAllowMyDataFromAPI = true;

        /// <summary>
        /// Any of the three invoice types may be null. GetInvoiceTypeMyDataCode uses a regional one
        /// for dispatches to that region, and GetFromInvoiceType searches the column that matches
        /// the region it is asked for.
        /// </summary>
        [ModelAttributes(Field = "vtyp_mydata_invoicetype", SaveEnumAsString = true)]
        public InvoiceType? MyDataInvoiceType { get; set; }

        [ModelAttributes(Field = "vtyp_mydata_invoicetype_ineu", SaveEnumAsString = true)]
        public InvoiceType? MyDataInvoiceTypeInEU { get; set; }

        [ModelAttributes(Field = "vtyp_mydata_invoicetype_noneu", SaveEnumAsString = true)]
        public InvoiceType? MyDataInvoiceTypeNonEU { get; set; }
        public bool SameInvoiceTypeForAllRegions()
        {
            // True only when the base type is set and the EU or non-EU type is set to a different
            // value; unset regional types never count. Example: base X with EU X and no non-EU
            // type gives false; base X with non-EU Y gives true.
            return MyDataInvoiceType != null && ((MyDataInvoiceTypeInEU != null && MyDataInvoiceType.Value != MyDataInvoiceTypeInEU.Value) || (MyDataInvoiceTypeNonEU != null && MyDataInvoiceType.Value != MyDataInvoiceTypeNonEU.Value));
        }

        /// <summary>
        /// Lists the set invoice types in the order base, EU, non-EU and keeps duplicates.
        /// AllInvoiceTypeCodeNames removes duplicates with Distinct, looks up each code name and
        /// joins the names with " | ".
        /// </summary>
        public InvoiceType[] AllInvoiceTypes => new InvoiceType?[] { MyDataInvoiceType, MyDataInvoiceTypeInEU, MyDataInvoiceTypeNonEU }.Where(x=>x != null).Cast<InvoiceType>().ToArray();
        public string AllInvoiceTypeCodeNames => string.Join(" | ", AllInvoiceTypes.Distinct().Select(x=> PersistentData.ObjectLists_MyData.InvoiceTypeCodeName[x]));

        /// <summary>
        /// Inline image markup put in front of captions as a warning. Caption adds it when the
        /// module is unavailable, SpecialmyDATANotice adds it for deviation types, and
        /// NameWithAttention always adds it.
        /// </summary>
        public static string attentionimage = "<image=warning/>";

        /// <summary>
        /// The six myDATA invoice types that AdjustmentEntriesoup_Caption checks against.
        /// </summary>
        private static tornevo.Core.ORM.Model.myDATA.InvoiceType[] AdjustmentEntries = new[]
        {
                InvoiceType.Item171,
                InvoiceType.Item172,
                InvoiceType.Item173,
                InvoiceType.Item174,
                InvoiceType.Item175,
                InvoiceType.Item176,
            };

        public string SpecialmyDATANotice => CommonCategory == CustomVoucherTypesGroup.DeviationTypeGroup ? attentionimage + " " : "";

        List<VoucherType> allparentsandthis = null;

        public IEnumerable<VoucherType> AllParentsAndThis
        {
            get
            {
                // Built once by walking vtyp_lval_code_parent upward through the global list and
                // inserting each parent at the front, so the list runs from the root down to this
                // type. The walk stops at the first parent code that is not found. Example: T with
                // parent P, whose parent is R, gives R, P, T.
                if (allparentsandthis == null)
                {
                    allparentsandthis = new List<VoucherType>() { this };
                    var parent_code = vtyp_lval_code_parent;
                    while (parent_code != null)
                    {
                        var parent = vouchertypes.FirstOrDefault(x => x.Code == parent_code);
                        if (parent != null)
                        {
                            allparentsandthis.Insert(0, parent);
                            parent_code = parent.vtyp_lval_code_parent;
                        }
                        else
                        {
                            break;
                        }                        
                    }
                }
                return allparentsandthis;
            }
        }

        public string GetAllHierarchyNames(string separ = " > ", bool parents_only = false, bool include_root = true)
        {            
            if(!AllParentsAndThis.Any())
                return "";            
            // Skips the root when include_root is false and skips this type when parents_only is
            // true, then joins the names. With R, P, T, the defaults give "R > P > T" and
            // ParentsHierarchyNamesExceptRoot gives "P".
            return string.Join(separ, AllParentsAndThis.Skip(include_root ? 0 : 1).Where(x => !parents_only || !(x.Code == Code)).Select(x => x.Name));
        }

        public string AllHierarchyNames => GetAllHierarchyNames();

        /// <summary>
        /// Only types in a custom group get the root name and " / " in front; all others get an
        /// empty string.
        /// </summary>
        public string RootHierarchyNameIfNeeded => IsCustomGroupCategory ? RootHierarchyName + " / " : "";

        public string ParentsHierarchyNamesExceptRoot => GetAllHierarchyNames(" > ", true, false);

        public string RootHierarchyName => AllParentsAndThis?.FirstOrDefault()?.Name;

        public int CommonCategoryOrder
        {
            get
            {
                // Starts from the group's enum value. In a custom group it subtracts 8 for a
                // self-pricing type and 5 for any other non-sales type; outside a custom group it
                // subtracts 5 for a non-sales type. Example: a self-pricing purchase in a custom
                // group gets the group value minus 8, not minus 13.
                var c = (int)CommonCategory;

                if(IsCustomGroupCategory)
                {
                    if (IsSelfPricing)
                        c -= 8;
                    else if (IsCustomGroupCategory && !IsSales)
                        c -= 5;
                }                
                else
                {
                    if (!IsSales)
                        c -= 5;
                }                

                return c;
            }
        }

        public bool IsCustomGroupCategory => CommonCategory != CustomVoucherTypesGroup.None;

        public CustomVoucherTypesGroup CommonCategory
        {
            get
            {
                // The first match wins: user favourite, then user hidden, then any by-recipient
                // transmission rule for any year, then negative line values. So a favourite
                // deviation type appears in the favourites group, not the deviation group.
                if (UserFavourite > 0)
                    return CustomVoucherTypesGroup.UserFavouriteGroup;

                if (UserFavourite < 0)
                    return CustomVoucherTypesGroup.UserHiddenGroup;

                if (AllowedToBeTransmittedOnBehalfOfTheOtherPart().Any())
                   return CustomVoucherTypesGroup.DeviationTypeGroup;

                if (AllowsNegativeValuesInLines)
                    return CustomVoucherTypesGroup.AdjustmentEntriesGroup;

                return CustomVoucherTypesGroup.None;
            }
        }

        /// <summary>
        /// The captions are read from the resources once, when the static fields are initialised.
        /// None has no entry, so CommonCategoryName handles it before the lookup.
        /// </summary>
        static Dictionary<CustomVoucherTypesGroup, string> customcaterogycaptions = new()
        {
            { CustomVoucherTypesGroup.UserFavouriteGroup , Resource1.Common_UserFavouriteGroup_Caption },
            { CustomVoucherTypesGroup.UserHiddenGroup, Resource1.Common_UserHiddenGroup_Caption },
            { CustomVoucherTypesGroup.DeviationTypeGroup, Resource1.Common_DeviationTypeGroup_Caption },
            { CustomVoucherTypesGroup.AdjustmentEntriesGroup, Resource1.Common_AdjustmentEntriesGroup_Caption },
        };

        public string CommonCategoryName
        {
            get
            {
                if(CommonCategory == CustomVoucherTypesGroup.None)
                {
                    return AllParentsAndThis?.FirstOrDefault()?.Name;
                }
                else
                    return customcaterogycaptions[CommonCategory];
            }
        }

        public int[] GgpsVoucherIds
        {
            get
            {
                // Parses vtyp_ggpsid as three dash-separated integers. "12-5-7" gives [12,5,7]. A
                // value without exactly three parts, including null or "", gives [0,0,0]. Three
                // parts where any part fails to parse give an empty array.
                var arr = (vtyp_ggpsid ?? "").Split('-');
                var ret = new int[3];
                if(arr.Length == 3)
                {
                    for(var i = 0; i < 3; i++)
                    {
                        var id = 0;
                        if(!int.TryParse(arr[i], out id))
                            return new int[]{};
                        else
                            ret[i] = id;
                    }
                }                
                return ret;
            }

        }
        

        public bool VoucherRequiresSigning()
        {
            // Uses the sign option of the type that started the chain. A cancel of a credit looks
            // through the credit to its initial type, a plain cancel or credit uses its source,
            // and an initial type uses its own. The underscore links must be loaded on this type
            // and on the credit type.
            if(_IsCancelVoucherOf != null && _IsCancelVoucherOf._IsCreditVoucherOf != null)
                return _IsCancelVoucherOf._IsCreditVoucherOf.MachineSignUser == MachineSignOptionEnum.SignRequired;
            
            if (_IsCancelVoucherOf != null)
                return _IsCancelVoucherOf.MachineSignUser == MachineSignOptionEnum.SignRequired;
            
            if (_IsCreditVoucherOf != null)
                return _IsCreditVoucherOf.MachineSignUser == MachineSignOptionEnum.SignRequired;

            return MachineSignUser == MachineSignOptionEnum.SignRequired;
        }

        public Note GetDefaultTemplateNote()
        {
            return GetDefaultTemplateNote(Code);
        }        

        VoucherTypeExtra voucherTypeExtra = null;

        public VoucherTypeExtra GetExtra()
        {
            // Caches the extra once it is found. A null lookup is not cached, so a type without an
            // extra repeats the search on every call and picks up an extra added later.
            if (voucherTypeExtra == null)
            {
                voucherTypeExtra = GetExtra(Code);               
            }
            return voucherTypeExtra;
        }

        public TransmissionChannelEnum[] TransmissionChannels => GetExtra()?.TransmissionChannel;
        public string TransmissionChannelValue
        {
            get => GetExtra()?.TransmissionChannelValue;
            // Calling GetExtra first makes sure the cached field is filled before the write; with
            // no extra the value is dropped. TransmissionChannel further down reads and writes the
            // same value.
            set { if (GetExtra() != null) voucherTypeExtra.TransmissionChannelValue = value; }
        }         

        /// <summary>
        /// Returns the first extra in the global list whose VoucherTypeCode matches, or null when
        /// there is none.
        /// </summary>
        public static VoucherTypeExtra GetExtra(int invoicetype) => PersistentData.ObjectLists.VoucherTypeExtras.FirstOrDefault(x => x.VoucherTypeCode == invoicetype);            
    
        public static Note GetDefaultTemplateNote(int invoicetype)
        {
            Note note = GetExtra(invoicetype)?.Note;

            // Falls back to the first template note in the global list when the type has no extra
            // or its extra has no note. The result is null if there are no template notes at all.
            if (note == null)
                note = PersistentData.ObjectLists.TemplateNotes.FirstOrDefault();

            return note;
        }
        
        /// <summary>
        /// True when IsInitialOf finds a relative-voucher row whose lval_code, as text, equals this
        /// Code.
        /// </summary>
        public bool IsGen() => IsInitialOf(Code, null) != null;

        public bool IsDeliveryNote 
        { 
            get 
            {
                return true;
            } 
        }

        // returns the initial voucher type and the relation name if value is a cancel or credit voucher
        public static (VoucherType, string)? IsInitialOf(object value, string displaytext = null)
        {
            // The search runs only when displaytext is null or contains an underscore. A
            // relative-voucher row whose lval_code, compared as text, equals value gives both the
            // related code (vtyp_code) and the source type (vtyp_relative).
            if(displaytext == null || displaytext.Contains("_"))
            {
                var r = Configuration2.data.AllRelativeVouchers.Find(p => p["lval_code"].ToString() == value.ToString());

                if (r != null)
                {                    
                    var vt = PersistentData.ObjectLists.VoucherTypes.Find(p => p.Code == (int)r["vtyp_relative"]);
                    var initialtype = "";
                    // The relation is "CancelVoucher" or "CreditVoucher", depending on which of
                    // the source's codes equals the row's vtyp_code, checked in that order. With
                    // neither, the source is still returned, with a null name.
                    if (vt.vtyp_cancel_voucher == (int)r["vtyp_code"])
                        initialtype = "CancelVoucher";
                    else if (vt.vtyp_credit_voucher == (int)r["vtyp_code"])
                        initialtype = "CreditVoucher";
                    else
                        initialtype = null;      // must be cancel or credit
                    return (vt, initialtype);
                }
            }
            return null;
        }

        static private string DisplayInvoiceName(object value, string displaytext, ActivityEnum activity = ActivityEnum.None, bool withDeliveryNote = false, string language = null)
        {
            (VoucherType vt, string initialtype) = IsInitialOf(value, displaytext) ?? (null, null);

            // Rewrites the text only when IsInitialOf found a relation name; otherwise displaytext
            // comes back unchanged.
            if (initialtype != null)
            {
                // With no activity given, text that starts with "0" is treated as purchases and
                // any other text as sales.
                if (activity == ActivityEnum.None)
                {
                    if (displaytext.StartsWith("0"))
                        activity = ActivityEnum.Purchases;
                    else
                        activity = ActivityEnum.Sales;
                }

                // Reads the source type's Gen text under "1_{code}Gen" for sales or "0_{code}Gen"
                // for purchases, then keeps what follows the first '#', or the whole text when
                // there is no '#'. Example: a sales source with code 100 reads "1_100Gen".
                var sales = Translations.S(((activity == ActivityEnum.Sales) ? "1" : "0") + "_" + vt.Code + "Gen", language);
                sales = sales.Substring(sales.IndexOf("#") + 1);
                if(withDeliveryNote)
                    sales = GetDeliveryNotePrefix(language, true) + " - " + sales;

                // The result is the translated relation name, a space, and the source's Gen text,
                // with the delivery-note Gen prefix in front of the Gen text when it was
                // requested.
                displaytext = Translations.S(initialtype, language) + " " + sales;                
            }

            return displaytext;
        }

        public static string GetInvoiceTypeCodeName(InvoiceType? invoiceType)
        {
            // Returns the member's XmlEnum name, the text used when the enum is XML-serialised. It
            // is null for a null type or for a member without the attribute.
            return invoiceType != null ? EnumUtils.GetEnumAttr<XmlEnumAttribute, InvoiceType>(invoiceType.Value, false)?.Name : null;
        }

        internal (InvoiceType Type, string CodeName)? GetMyDataInvoiceType()
        {
            // Pairs the base invoice type with its code name, or returns null when the type is
            // unset; the EU and non-EU versions below do the same for their own columns.
            if(MyDataInvoiceType != null)
                return (MyDataInvoiceType.Value, GetInvoiceTypeCodeName(MyDataInvoiceType));
            return null;
        }

        internal (InvoiceType Type, string CodeName)? GetMyDataInvoiceTypeInEU()
        {
            if (MyDataInvoiceTypeInEU != null)
                return (MyDataInvoiceTypeInEU.Value, GetInvoiceTypeCodeName(MyDataInvoiceTypeInEU));
            return null;
        }

        internal (InvoiceType Type, string CodeName)? GetMyDataInvoiceTypeNonEU()
        {
            if (MyDataInvoiceTypeNonEU != null)
                return (MyDataInvoiceTypeNonEU.Value, GetInvoiceTypeCodeName(MyDataInvoiceTypeNonEU));
            return null;
        }

        public (InvoiceType Type, string CodeName)? GetInvoiceTypeMyDataCode(Country dispatchcountry)
        {
            var region = CountryRegionKind.Greece;
            // A null or Greek country counts as Greece. Otherwise the country's settings for this
            // type decide the region, and without them EU membership chooses between the EU and
            // non-EU regions.
            if (dispatchcountry == null || dispatchcountry.IsGreek)
            {
                region = CountryRegionKind.Greece;
            }
            else
            {
                var countryvouchertypedetails = dispatchcountry.GetCountryVoucherTypeDetails(this);
                if (countryvouchertypedetails != null)
                {
                    region = countryvouchertypedetails.Region;
                }
                else
                {
                    region = dispatchcountry.InEuropeanUnion ? CountryRegionKind.InEuropeanUnionExceptGreece : CountryRegionKind.NotInEuropeanUnion;
                }
            }

            // A regional invoice type is used only when the region matches and that type is set.
            // Every other case, Greece included, falls back to the base type, which may be null.
            if (MyDataInvoiceTypeInEU != null && region == CountryRegionKind.InEuropeanUnionExceptGreece)
                return (MyDataInvoiceTypeInEU.Value, GetInvoiceTypeCodeName(MyDataInvoiceTypeInEU));
            else if (MyDataInvoiceTypeNonEU != null && region == CountryRegionKind.NotInEuropeanUnion)
                return (MyDataInvoiceTypeNonEU.Value, GetInvoiceTypeCodeName(MyDataInvoiceTypeNonEU));

            return GetMyDataInvoiceType();
        }

        public bool IsDA() => IsCommon(VoucherTypeCommon.DA);

        public static string GetDeliveryNotePrefix(string language, bool isGen)
        {
            var resname = !isGen ? "Invoices_DeliveryNote_PrefixName" : "Invoices_DeliveryNote_PrefixNameGen"; 
            return Translations.S(resname, language);
        }
      
        public static string GetDisplayName(int vtyp_code, bool withDeliveryNote = false, string language = null)
        {
            // Looks the type up by code in the global list and hands the work to the instance
            // method.
            return PersistentData.ObjectLists.GetVoucherType(vtyp_code).GetDisplayName(language, withDeliveryNote);
        }

        public string GetDisplayName(string language, bool withDeliveryNote = false)
        {
            string displaytext = "";
            // A leaf uses the translation "1_{Code}" for sales or "0_{Code}" for purchases, with
            // every '#' removed. A leaf that has a relative is passed to DisplayInvoiceName and
            // returned from there, so the outer delivery-note prefix is not added to it. A
            // non-leaf uses the translated ListOfValues name for its Code, or "" when there is
            // none.
            if (IsLeaf)
            {
                displaytext = Translations.S((IsSales ? "1" : "0") + "_" + Code, language)?.Replace("#","");
                
                if (!IsInitial)
                {
                    displaytext = DisplayInvoiceName(Code, displaytext, IsSales ? ActivityEnum.Sales : ActivityEnum.Purchases, withDeliveryNote, language);
                    return displaytext;
                }
            }
            else
            {
                var v = PersistentData.ObjectLists.ListOfValues.FirstOrDefault(x => x.Code == Code);
                if (v != null && !string.IsNullOrEmpty(v.Name))
                    displaytext = Translations.S(v.Name, language);
            }

            // IsDeliveryNote is true for every type, so the prefix depends only on
            // withDeliveryNote and on the type not being a DA.
            if (withDeliveryNote && IsDeliveryNote && !IsDA())
                displaytext = GetDeliveryNotePrefix(language, false) + " - " + displaytext;

            return displaytext;
        }

        string name = null;
        public string Name
        {
            get
            {
                // Name and NameEnglish are cached on the first read, for the default language and
                // for "en". The delivery-note variants are built again on each read.
                if (name == null)
                    name = GetDisplayName(null);
                return name;
            }
        }
        public string NameWithDeliveryNote => GetDisplayName(null, true);

        string nameenglish = null;
        public string NameEnglish
        {
            get
            {
                if (nameenglish == null)
                    nameenglish = GetDisplayName("en");
                return nameenglish;
            }
        }
        public string NameWithDeliveryNoteEnglish => GetDisplayName("en", true);

        string namegen = null;
        public string NameGen
        {
            get
            {
                // Uses this type's Gen translation key with '#' removed, in the default language
                // only.
                if (namegen == null)
                    namegen = Translations.S((IsSales ? "1" : "0") + "_" + Code + "Gen").Replace("#", "");
                return namegen;
            }
        }

        string nameshort = null;
        public string NameShort
        {
            get
            {
                // The field is reset first, so the short name is built again on every read. A
                // cancel or credit gets the short cancel or credit word plus its source's short
                // name, recursively; a non-initial type that is neither stays null. An initial
                // type uses its "Short" translation key, with the deviation group's short caption
                // added after a dot.
                nameshort = null;
                if (nameshort == null)
                {
                    if (!IsInitial)
                    {
                        if(IsCancel)
                            nameshort = Resource1.Invoices_ShortCancel + " " + _IsCancelVoucherOf.NameShort;
                        if(IsCredit)
                            nameshort = Resource1.Invoices_ShortCredit + " " + _IsCreditVoucherOf.NameShort;
                    }
                    else
                    {
                        nameshort = Translations.S((IsSales ? "1" : "0") + "_" + Code + "Short").Replace("#", "");                        
                        if(CommonCategory == CustomVoucherTypesGroup.DeviationTypeGroup)
                        {
                            nameshort += "." + Resource1.Common_DeviationTypeGroup_ShortCaption;
                        }
                    }

                }
                return nameshort;
            }
        }

        public string Caption
        {
            // Shows the warning image whenever the Sales or Purchases module check has not
            // finished. Assignments are ignored.
            get => (AvailableInModule != true ? attentionimage + "  " : "") + Name;
            set
            {

            }
        }

        public string NameWithoutBrackets => TextUtils.RemoveTextInBrackets(Name).Trim();

        /// <summary>
        /// Column of the voucher type list whose cell the list view fills from its HTML pattern.
        /// </summary>
        public string NameUnbound => null;

        public VoucherGrids MainGrid
        {
            get
            {
                // Only-payments types open on the payment methods grid; every other
                // IncludesPayments value opens on the items grid.
                if (IncludesPayments == IncludesPaymentEnum.OnlyPayments)
                    return VoucherGrids.PaymentMethods;
                return VoucherGrids.Items;
            }
        }

        public string GetInvoiceShortPreview(DateTime? date, string seriesname, string intcode, bool useasfilename = false, bool includeMyDataCode = false, Country dispatchCountry = null, bool includeTime = false)
        {
            // Builds a one-line label from the upper-cased short name, the optional myDATA code
            // name, the series, the internal code and the date. Example with short name "INV",
            // series "A", code "15" and a date without time: display mode gives "INV, A-15,
            // dd/MM/yyyy" and file mode gives "yyyy-MM-dd_INVA-15", each with the date in that
            // format.
            string longpreview = NameShort.ToUpper();

            // The myDATA code is added only when it is requested, a dispatch country is given and
            // that country resolves to a set invoice type.
            var myData = includeMyDataCode && dispatchCountry != null ? GetInvoiceTypeMyDataCode(dispatchCountry) : null;
            if (myData.HasValue)
            {
                TextUtils.AppendText(ref longpreview, myData.Value.CodeName, null, " ");
            }

            // The time is included when the type includes time or the caller asks for it. Display
            // mode puts ", " before the date, and file mode uses year-first formats followed by
            // "_". A null date gives no date text.
            var datestr = date != null ? (((IncludesTime || includeTime) ? (!useasfilename ? ", " : "") + date.Value.ToString(useasfilename ? "yyyy-MM-dd HH:mm:ss" : TextUtils.AppendText("dd/MM/yyyy", "HH:mm:ss", In.None, " ")) : (!useasfilename ? ", " : "") + date.Value.ToString(useasfilename ? "yyyy-MM-dd" : "dd/MM/yyyy")) + (useasfilename ? "_" : "")) : "";
            // A series of "0", empty or whitespace is left out; any other series is trimmed and
            // followed by "-".
            var seriestxt = seriesname != "0" && !string.IsNullOrWhiteSpace(seriesname) ? $"{seriesname.Trim()}-" : "";

            var previewres = GetInvoiceShortPreviewInner(useasfilename, longpreview, intcode, datestr, seriestxt);

            // Asterisks are removed only for file names.
            if (useasfilename)
                previewres = previewres.Replace("*", "");

            return previewres;
        }

        public static string GetInvoiceShortPreviewInner(bool useasfilename, string shortVoucherName, string intcode, string datetxt, string seriestxt)
        {
            // Display order is name, series, code, date; file-name order is date, name, series,
            // code.
            var result = string.Format(useasfilename ? "{2}{0}{3}{1}" : "{0}, {3}{1}{2}", shortVoucherName, intcode, datetxt, seriestxt);
            return result;
        }

        public static string GetInvoiceShortName(AadeBookInvoiceType invdoc, VoucherType vt)
        {
            string series;
            // The series counts only when it is a string other than "0". The issue date and the
            // trimmed aa become the date and internal code, and the other options keep their
            // defaults.
            series = (invdoc.invoiceHeader.series is string series1 && series1 != "0") ? series1 : "";
            var intcode = invdoc.invoiceHeader.aa?.Trim();
            return vt.GetInvoiceShortPreview(invdoc.invoiceHeader.issueDate, series, intcode);
        }

        /// <summary>
        /// Types without a creation time report DateTime.MinValue. Value exposes Code as a decimal.
        /// </summary>
        public DateTime TimeStamp => CreatedAt ?? DateTime.MinValue;
        public decimal Value
        {
            get
            {
                return Code;
            }            
        }

        public bool AdjustmentEntriesoup_Caption()
        {
            // True when the base myDATA invoice type is one of the six AdjustmentEntries types;
            // the regional types are not checked.
            return MyDataInvoiceType != null && AdjustmentEntries.Contains(MyDataInvoiceType.Value);
        }

        public VoucherType GetFirstInitialOrThis()
        {
            var retval = this;
            // A credit resolves to its source, a cancel of a credit to the credit's source, and a
            // plain cancel to its source. Anything else resolves to itself, including a type whose
            // links are not loaded.
            if (_IsCreditVoucherOf != null)
                retval = _IsCreditVoucherOf;
            else if (_IsCancelVoucherOf != null)
            {
                if(_IsCancelVoucherOf._IsCreditVoucherOf != null)
                    retval = _IsCancelVoucherOf._IsCreditVoucherOf;
                else
                    retval = _IsCancelVoucherOf;
            }
            return retval;
        }

        public static CountryRegionKind? GetInvoiceRegionDetails(InvoiceType invtype)
        {
            // Four invoice types have a fixed region, two inside the EU and two outside; any other
            // type returns null.
            if (invtype == InvoiceType.Item12)
                return CountryRegionKind.InEuropeanUnionExceptGreece;
            else if (invtype == InvoiceType.Item13)
                return CountryRegionKind.NotInEuropeanUnion;
            else if (invtype == InvoiceType.Item22)
                return CountryRegionKind.InEuropeanUnionExceptGreece;
            else if (invtype == InvoiceType.Item23)
                return CountryRegionKind.NotInEuropeanUnion;

            return null;
        }

        public static VoucherType GetFromInvoiceType(AadeBookInvoiceType invdoc, CountryRegionKind? region = null)
        {
            // A null region means Greece; a document without a header gives null.
            region = region ?? CountryRegionKind.Greece;
            var header = invdoc.invoiceHeader;
            if (header != null)
                return GetFromInvoiceType(header.invoiceType, region);
            return null;
        }

        public static VoucherType GetFromInvoiceType(InvoiceType invtype, CountryRegionKind? region = null)
        {
            region = region ?? CountryRegionKind.Greece;

            // Returns the first type in the global list whose invoice type for that region equals
            // invtype, so the list order decides when several match. A type that is set only for
            // another region is not found.
            var vt = vouchertypes.FirstOrDefault(x =>
            {
                if (region == CountryRegionKind.Greece && x.MyDataInvoiceType == invtype)
                    return true;

                if (region == CountryRegionKind.InEuropeanUnionExceptGreece && x.MyDataInvoiceTypeInEU == invtype)
                    return true;

                if (region == CountryRegionKind.NotInEuropeanUnion && x.MyDataInvoiceTypeNonEU == invtype)
                    return true;

                return false;
            });

            return vt;
        }

        public Result AllowUserFavourite()
        {
            // Returns the same cached Result as AvailableInModuleResult, so favouriting follows
            // module access.
            return AvailableInModuleResult;
        }

        public string GetCaption<T>(T context) => Caption;

        public override DataChange SaveChanges(bool customfieldsonly = false, bool donttouch = false, bool forceInsert = false, string cstring = null)
        {
            // The extra is saved together with the type, and its change record is merged into the
            // base one.
            var res = base.SaveChanges(customfieldsonly, donttouch, forceInsert, cstring);            
            var res2 = GetExtra()?.SaveChanges(customfieldsonly, donttouch, forceInsert, cstring);
            res.Merge(res2);
            return res;
        }

        public override DataChange Save(bool customfieldsonly = false, bool donttouch = false, bool forceinsert = false, string cstring = null, ConnBase conn = null)
        {
            var res = base.Save(customfieldsonly, donttouch, forceinsert, cstring, conn);            
            // Only Save skips the extra on a server connection; SaveChanges above always includes
            // it.
            if (!Configuration.conn.IsConnServer)
            {
                var res2 = GetExtra()?.Save(customfieldsonly, donttouch, forceinsert, cstring, conn);
                res.Merge(res2);
            }
            return res;
        }

        public SeriesSourceTypeEnum GetAllowedSeriesType()
        {
            // Owner series are chosen when VoucherTypeSeriesAPI returns null for the initial type;
            // any non-null answer selects third-party series.
            if (VoucherTypeSeriesAPI.VoucherTypeSupportsSeries(SeriesSourceTypeEnum.Owners, GetFirstInitialOrThis()) == null)
                return SeriesSourceTypeEnum.Owners;
            else
                return SeriesSourceTypeEnum.ThirdParty;
        }

        public string TransmissionChannel {
            // Reads and writes the same extra value as TransmissionChannelValue.
            get => GetExtra()?.TransmissionChannelValue;
            set { if (GetExtra() != null) voucherTypeExtra.TransmissionChannelValue = value; }
        }

        /// <summary>
        /// True if voucher type allows to use provider, false if invoices of this type shoudl not be sent using provider
        /// </summary>
        public bool AllowMyDATAProviderForVoucher(MyDATAProviders? provider)
        {
            // A credit type uses its source's extra when the source has one, so it follows the
            // source's provider setting. Otherwise, and for every non-credit type, the type's own
            // extra decides. A null provider means Invoices._UseMyDATAProvider, and with no extra
            // at all the answer is true.
            var vtypecredit = IsCredit ? GetFirstInitialOrThis() : null;
            VoucherTypeExtra extra;
            if (vtypecredit == null || (extra = vtypecredit.GetExtra()) == null)
                extra = GetExtra();
            return extra?.UseServiceProvider(provider ?? Invoices._UseMyDATAProvider) ?? true;            
        }

        Result availableinmodule = null;
        private bool AvailableInModule => AvailableInModuleResult != null && AvailableInModuleResult.Finished;
        public Result AvailableInModuleResult
        {
            get
            {
                if (availableinmodule == null)
                {
                    // Created once per instance. Sales types check access to the Sales module and
                    // all others to Purchases. AvailableInModule, used by Caption, also needs the
                    // result to be finished.
                    availableinmodule = new Result();

                    ModulesEnum? module = ModulesEnum.Sales;
                    if (IsSales == false)
                        module = ModulesEnum.Purchases;

                    availableinmodule.Check(ModulesAccess.CheckModuleAccess(module.Value));
                }                    
                return availableinmodule;
            }
        }

        public bool CounterPartIsSales
        {
            get
            {
                // Returns IsSales unchanged, except that self-pricing types get it inverted.
                if (!IsSelfPricing)
                    return IsSales;

                return !IsSales;
            }
        }

        public string NameWithAttention => attentionimage + "  " + Name;

        public string TranslatedCaption => GetDisplayName(null);

        public string CaptionFormat { get; set; }

        public static class Queries
        {
            /// <summary>
            /// Placeholder {0} is the vtyp_visible value that is excluded both for the listed types
            /// and in the parent join. The text formatted into {1} and {2} stands at the start of
            /// the two vtyp_issales filter lines. Descriptions prefer the Messages text with no
            /// language over the ListOfValues name. vtyp_notactive_user is 1 when
            /// vtyp_favourite_user is -1. Rows come sales first, then by vtyp_order.
            /// </summary>
            public static string vouchertypesintree = "select V.vtyp_code, \n   CASE \n      WHEN M.mess_descr is null THEN L.lval_name\n      WHEN M.mess_descr is not null THEN M.mess_descr\n   END as descr,\nL.lval_name as name1, L2.lval_name as name2,\nV.vtyp_lval_code_parent, \n-- l.lval_name, \nV.vtyp_order,  L.lval_code,\n-- , l2.lval_code,  \nV.vtyp_relative, V.vtyp_issales\n-- ,l2.lval_name,\n, V.vtyp_visible\n, CASE WHEN V.vtyp_favourite_user = -1 THEN 1 ELSE 0 END as vtyp_notactive_user\n, V.vtyp_enabled\nfrom      [VoucherTypes] as V\njoin      [ListOfValues] as L on L.lval_code =  V.lval_code\nleft join [VoucherTypeExtra] as VE on VE.vtyp_code = V.vtyp_code\nAND       vtxt_visible = 1\nleft join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null\nleft join [VoucherTypes] as V2 on V.vtyp_lval_code_parent = v2.vtyp_code and V2.vtyp_visible <> {0}\nleft join [ListOfValues] as L2 on L2.lval_code =  V2.lval_code\nleft join [Messages] as M2 on M2.mess_name = L2.lval_name and M2.mess_lang is null\nwhere     V.vtyp_visible <> {0}\n{1} and V.vtyp_issales <> 1\n{2} and V.vtyp_issales <> 0\norder by  V.vtyp_issales desc, V.vtyp_order asc\n";
        }
    }
}
