/*
 * Maps one row of the ItemCategories table to a category that can point to a parent category,
 * found by searching the shared ObjectLists.ItemCategories list. IsService checks the code against
 * three fixed top-level codes and the first child found for each. That child list is worked out on
 * the first read and then kept in the instance. GetDefaultVoucherTypes picks a voucher-type list
 * by checking which category set holds the code. GetIncomeCategory maps three fixed codes to an
 * income classification category.
 */
global using static tornevo.Core.PersistentData.ObjectLists;
using Items = tornevo.Core.API.Items;


namespace tornevo.Core.ORM.Model;


[ClassAttributes(TableName = "ItemCategories")]
public class ItemCategory : ORMObject
{
    public ItemCategory() : base() { Code = -1; }
    public ItemCategory(Dict row) : base(row) { }
    public ItemCategory(DataRow row) : base(row) { }

    [ModelAttributes(Field = "icat_code", ApiProvider = APIProviderEnum.PKey)] public override int Code { get; set; }
    [ModelAttributes(Field = "icat_visible", ApiProvider = APIProviderEnum.manual)] public override bool Visible { get; set; }
    [ModelAttributes(Field = "icat_code_parent")] public int ParentCode { get; protected set; }
    /// <summary>
    /// A ParentCode of 0 gives null without a search. Any other value does a linear search of the
    /// shared list on every access, and gives null if no category has that code.
    /// </summary>
    public ItemCategory Parent => ParentCode == 0 ? null : ObjectLists.ItemCategories.FirstOrDefault(x => x.Code == ParentCode);
    

    #region Utilities

    private int[] CategoryLeve1Services = { 103, 123, 126 };
    /// <summary>
    /// Stays null until IsService is first read and is then reused, so later changes to the shared
    /// list do not reach an instance that has already filled it.
    /// </summary>
    private int[] CategoryLevel2Service = null;
    public bool IsService
    {
        get
        {
            if (CategoryLevel2Service == null)
            {
                // For example, if the first category with ParentCode 103 has code 150 and none
                // have 123 or 126, this becomes {150, 0, 0}.
                CategoryLevel2Service = GetParentsOf(CategoryLeve1Services);
            }
            // Union drops duplicates, so this is true when Code is one of the fixed codes or the
            // first child found for one of them.
            return CategoryLeve1Services.Union(CategoryLevel2Service).Contains(Code);
        }
    }
    /// <summary>
    /// For each code, takes only the first category whose ParentCode matches it, so further
    /// children are not returned. A code without child categories gives 0 (no category).
    /// </summary>
    private int[] GetParentsOf(int[] categories)
    {
        var categories_list = ObjectLists.ItemCategories;
        return categories.Select(x => categories_list.FirstOrDefault(c => c.ParentCode == x)?.Code ?? 0).ToArray();
    }
    
    #endregion

    [ModelAttributes(Field = "icat_level")] public int Level { get; protected set; }
    [ModelAttributes(Field = "icat_desc")] public string Description { get; protected set; }
    [ModelAttributes(Field = "fpa_code")] public int fpa_code { get; protected set; }
    [ModelAttributes(Field = "icat_internal")] public bool IsInternal { get; protected set; }
    [ModelAttributes(Field = "icat_category")] public int Category { get; protected set; }
    [ModelAttributes(Field = "icat_intcode")] public int IntCode { get; protected set; }
    [ModelAttributes(Field = "icat_deductible")] public DeductibleEnum Deductible { get; set; }
    [ModelAttributes(Field = "icat_fpabreakdown")] public bool FPABreakdown { get; protected set; }
    [ModelAttributes(Field = "icat_desc2")] public string Description2 { get; protected set; }
    [ModelAttributes(Field = "icat_typebreakdown")] public bool TypeBreakdown { get; protected set; }
    [ModelAttributes(Field = "icat_order")] public int Order { get; protected set; }
    [ModelAttributes(Field = "icat_onlyfpa")] public bool FPAOnly { get; protected set; }
    [ModelAttributes(Field = "icat_mydata_classcategory")] public int? ClassCategory_myDATA { get; protected set; }
    [ModelAttributes(Field = "icat_mydata_classtype")] public int? ClassType_myDATA { get; protected set; }


    
    /// <summary>
    /// The checks run in order and the first match wins: the sales inventory set, then the
    /// purchases inventory set, then the single default sales category. A code that matches none
    /// gives an empty array.
    /// </summary>
    public int[] GetDefaultVoucherTypes()
    {
        var ret = new List<int>();
        if (InventoryItemPairs.InventoryAllowedCategoryBooksSales.Contains(Code))
            ret.AddRange(Items.DefaultVoucherTypesForSales_ProductsGoods);
        else if (InventoryItemPairs.InventoryAllowedCategoryBooksPurchases.Contains(Code))
            ret.AddRange(Items.DefaultVoucherTypesForPurchases_ProductsGoods);
        else if (Items.DefaultCategoryBooksSales == Code)
            ret.AddRange(Items.DefaultVoucherTypesForSales_Services);

        return ret.ToArray();
    }

    public IncomeClassificationCategoryType? GetIncomeCategory()
    {
        // The third tuple member is null in every entry, and only the type member is read.
        var pairs = new (int cat, IncomeClassificationCategoryType? type, IncomeClassificationValueType? value)[]
        {
            (223, IncomeClassificationCategoryType.category1_3, null),
            (224, IncomeClassificationCategoryType.category1_1, null),
            (245, IncomeClassificationCategoryType.category1_2, null)
        };
        
        // When no code matches, FirstOrDefault returns the default tuple, whose type is null. So
        // 224 gives category1_1 and any unlisted code gives null.
        return pairs.FirstOrDefault(x=>x.cat == Code).type;
    }

   
}
