/*
 * Holds static lookup tables for myDATA classification lists and resolves classification defaults
 * from them. InvoiceTypeCodeName and the tuple and array tables are built once at type
 * initialisation. GetClassificationItemsFromPair reads entityrules, which has to be non-null by
 * the time it is called, and pulls income or expense category/value pairs for one invoice type.
 * GetDefaultPairExpenses picks the first default expense pair that matches an item, with nulls
 * acting as wildcards.
 */
using System.Xml.Serialization;
using tornevo.Core.API.Utils;
using System.Data;

using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.PersistentData;

public partial class ObjectLists_MyData
{
    /// <summary>
    /// A default expense classification for an item. In GetDefaultPairExpenses a null ItemCode,
    /// ItemCategory or InvoiceType matches any value. The constructor leaves ItemIntCode unset.
    /// </summary>
    public class PairForItem{
        public string ItemIntCode{get;set;}
        public int? ItemCode{get;set;}
        public int? ItemCategory{get;set;} 
        public InvoiceType? InvoiceType{get;set;} 
        public ExpensesClassificationCategoryType CategoryExpenses {get;set;}
        public ExpensesClassificationTypeClassificationType? TypeExpenses {get;set;} 

        public PairForItem(int? itemcode, int? itemcategory,  InvoiceType invoicetype, ExpensesClassificationCategoryType category, ExpensesClassificationTypeClassificationType type){
            ItemCode = itemcode;
            ItemCategory = itemcategory;
            InvoiceType = invoicetype;
            CategoryExpenses = category;
            TypeExpenses = type;
        }
    }
    /// <summary>
    /// Maps every InvoiceType value to the Name of its XmlEnumAttribute, which is the form it takes
    /// in serialized XML. The map is built once, when the class is first used.
    /// </summary>
    public static Dictionary<InvoiceType,string> InvoiceTypeCodeName =  EnumUtils.GetAllValues<InvoiceType>().Select(inv=>(inv, EnumUtils.GetEnumAttr<XmlEnumAttribute,InvoiceType>(inv,false).Name)).ToDictionary(x=>x.inv,x=>x.Name);
    private static List<LOVValue_MyData> listofvalues = null; 
    /// <summary>
    /// Associates each list type with its string key. Types that are not listed here, such as
    /// MeasurementUnit and ShippingPurpose, have no entry.
    /// </summary>
    public static Dictionary<MyDataListTypesEnum,string> MyDataListDict = new(){
        {MyDataListTypesEnum.IncomeClassType,"incomeclass_mydata"},
        {MyDataListTypesEnum.IncomeClassCategory,"incomeclasscateg_mydata"},

        {MyDataListTypesEnum.Fees,"fees_mydata"},
        {MyDataListTypesEnum.InvoiceDetailType,"invoicedetailtype_mydata"},
        {MyDataListTypesEnum.OtherTaxes,"otherTaxes_mydata"},
        {MyDataListTypesEnum.StampDuty,"stampDuty_mydata"},
        {MyDataListTypesEnum.VatExemption,"vatexemption_mydata"},
        {MyDataListTypesEnum.Withheld,"withheld_mydata"},
        {MyDataListTypesEnum.ExpensesClassCategory,"expensesclasscateg_mydata"},
        {MyDataListTypesEnum.ExpensesClassType,"expensesclass_mydata"},
        {MyDataListTypesEnum.ReverseDeliveryNotePurpose,"reversedeliverynote_purpose" },
    };
    /// <summary>
    /// Withheld tags 8, 9 and 10 mark amounts that are booked for a third party.
    /// </summary>
    static (MyDataListTypesEnum listtype, string myDATA_Tag, ExtraAmountEntity extraAmounEntity)[] myDataCategoryForEntityList = [
        (MyDataListTypesEnum.Withheld,"8",ExtraAmountEntity.ForThirdParty),
        (MyDataListTypesEnum.Withheld,"9",ExtraAmountEntity.ForThirdParty),
        (MyDataListTypesEnum.Withheld,"10",ExtraAmountEntity.ForThirdParty)
    ];
    /// <summary>
    /// A tag alone is not unique across lists: "onlyamount1" appears under both OtherTaxes and
    /// Fees. Lookups therefore have to match on list type and tag together.
    /// </summary>
    public static (MyDataListTypesEnum listtype, string myDATA_Tag, ExtraAmountBehaviour extraAmountBehaviour)[] myDataCategoryKindList = [
        (MyDataListTypesEnum.OtherTaxes,"12", ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.OtherTaxes,"13",ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"1",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"2",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"3",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"4",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"5",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"6",   ExtraAmountBehaviour.IncludesVAT),
        (MyDataListTypesEnum.Fees,"7",   ExtraAmountBehaviour.IncludesVAT), 
        (MyDataListTypesEnum.OtherTaxes,"onlyamount1",ExtraAmountBehaviour.AsInvoiceItem),
        (MyDataListTypesEnum.OtherTaxes,"onlyamount2",ExtraAmountBehaviour.AsInvoiceItem),
        (MyDataListTypesEnum.OtherTaxes,"onlyamount3",ExtraAmountBehaviour.AsInvoiceItem),
        (MyDataListTypesEnum.OtherTaxes,"onlyamount4",ExtraAmountBehaviour.AsInvoiceItem),
        (MyDataListTypesEnum.OtherTaxes,"onlyamount5",ExtraAmountBehaviour.AsInvoiceItem),
        (MyDataListTypesEnum.Fees,"onlyamount1",   ExtraAmountBehaviour.AsInvoiceItem),
    ];   
    static List<MyDataListTypesEnum> MyDataListWithUserValues = [
        MyDataListTypesEnum.MeasurementUnit,
        MyDataListTypesEnum.ShippingPurpose
    ]; 
    private static List<EntityRule> entityrules = null;


    /// <summary>
    /// The six VAT expense classification types, VAT_361 through VAT_366.
    /// </summary>
    public static ExpensesClassificationTypeClassificationType[] VATClassifications = [
        ExpensesClassificationTypeClassificationType.VAT_361,
        ExpensesClassificationTypeClassificationType.VAT_362,
        ExpensesClassificationTypeClassificationType.VAT_363,
        ExpensesClassificationTypeClassificationType.VAT_364,
        ExpensesClassificationTypeClassificationType.VAT_365,
        ExpensesClassificationTypeClassificationType.VAT_366
    ];

    /// <summary>
    /// Two rules for XI, related to GB. Outside the EU the ALS voucher type is Required. Inside the
    /// EU except Greece the rule is Empty and the voucher type is left at its default.
    /// </summary>
    static CountryVoucherTypeDetails[] CountryVoucherType =
     [
        new CountryVoucherTypeDetails(){
            CountryTypeExtra = CountryTypeExtra.XI,  //  Northern Ireland, as UK
            RelatedCountryType = CountryType.GB,
            VoucherTypeCommon = VoucherTypeCommon.ALS,
            Allow = RuleEnum.Required,
            Region = CountryRegionKind.NotInEuropeanUnion
        },
        new CountryVoucherTypeDetails(){
            CountryTypeExtra = CountryTypeExtra.XI,  //  Northern Ireland, as UK
            RelatedCountryType = CountryType.GB,
            VoucherTypeCommon = default,
            Allow = RuleEnum.Empty,
            Region = CountryRegionKind.InEuropeanUnionExceptGreece
        },
    ];

    private static List<PairForItem> defaultpairforitem = null;

    /// <summary>
    /// Returns either the distinct categories or the distinct values from the classification pairs
    /// in entityrules, depending on which of the four enum types T is.
    /// </summary>
    private static T[] GetClassificationItemsFromPair<T>(InvoiceType invoicetype, RuleEnum? rule = null) where T : struct
    { 
        if (typeof(T) == typeof(IncomeClassificationCategoryType) || typeof(T) == typeof(IncomeClassificationValueType))
        {  
            // A null rule skips the Condition filter. Each matching EntityValue is unboxed as a
            // (category, nullable value) tuple, so it has to hold exactly that tuple type.
            var listoftuples = entityrules.Where(x=>x.InvoiceType == invoicetype && x.Entity ==EntityEnum.IncomeClassificationPair && (!rule.HasValue || x.Condition == rule.Value)).Select(x=>((IncomeClassificationCategoryType,IncomeClassificationValueType?))x.EntityValue);          
            var cat = (T[])listoftuples.Select(x=>x.Item1).Where(x=>true).Distinct().Cast<T>().ToArray();
            // Pairs with a null value are dropped here, though their category still counts. For
            // example, rules (C1,V1), (C1,V2) and (C2,null) give categories [C1,C2] and values
            // [V1,V2].
            var val = (T[])listoftuples.Select(x=>x.Item2).Where(x=>x.HasValue).Distinct().Cast<T>().ToArray();
            return typeof(T) == typeof(IncomeClassificationCategoryType)? cat : val;
        }
        if (typeof(T) == typeof(ExpensesClassificationCategoryType) || typeof(T) == typeof(ExpensesClassificationTypeClassificationType))
        {  
            var listoftuples = entityrules.Where(x=>x.InvoiceType == invoicetype && x.Entity ==EntityEnum.ExpensesClassificationPair && (!rule.HasValue || x.Condition == rule.Value)).Select(x=>((ExpensesClassificationCategoryType,ExpensesClassificationTypeClassificationType?))x.EntityValue);          
            var cat = (T[])listoftuples.Select(x=>x.Item1).Where(x=>true).Distinct().Cast<T>().ToArray();
            var val = (T[])listoftuples.Select(x=>x.Item2).Where(x=>x.HasValue).Distinct().Cast<T>().ToArray();
            return typeof(T) == typeof(ExpensesClassificationCategoryType)? cat : val;
        }
        // Any T other than the four classification enums gets null, not an empty array.
        return null;
    }

    /// <summary>
    /// Finds the default expense pair for an item and invoice type. It returns null when nothing
    /// matches.
    /// </summary>
    public static PairForItem GetDefaultPairExpenses(int? itemCode, int? itemCategory ,InvoiceType invoicetype)
    {
        // The first match wins, so specific entries must come before generic ones in
        // DefaultPairForItem. For example, with itemCode 5 and itemCategory null, a pair with
        // ItemCode 7 is skipped. A pair with ItemCode null or 5 matches whatever its category is.
        var pair = DefaultPairForItem.FirstOrDefault(x=> (x.InvoiceType == null || x.InvoiceType == invoicetype) && (itemCode == null || x.ItemCode == null|| x.ItemCode == itemCode) && (x.ItemCategory==null|| itemCategory == null || itemCategory == x.ItemCategory));
        return pair;        
    } 
}
