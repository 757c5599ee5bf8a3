/*
 * Maps one row of T_ItemsInventory, which records a change in an item's quantity. Each row holds
 * the date, a sales flag, the reason, an optional period resolution, and optional links to a
 * customer, an invoice and an invoice line. The class only maps columns to properties and has no
 * logic of its own.
 */
namespace tornevo.Core.ORM.Model;


[ClassAttributes(TableName = "T_ItemsInventory")]
public class ItemsInventory : ORMObject
{
    public ItemsInventory() : base() { Code = -1; }
    /// <summary>
    /// Calling this one directly defaults keepinternalcopy to false, while the shorter Dict
    /// constructors below chain to it with true.
    /// </summary>
    public ItemsInventory(Dict row, Dict[] custom, bool keepinternalcopy = false) : base(row, custom, keepinternalcopy) { }
    public ItemsInventory(Dict row, Dict[] custom) : this(row, custom, true) { }
    public ItemsInventory(Dict row) : this(row, null, true) { }
    public ItemsInventory(DataRow row, Dict[] custom) : base(row, custom) { }

    [ModelAttributes(Field = "itin_code", ApiProvider = APIProviderEnum.PKey)] public override int Code { get; set; }
    [ModelAttributes(Field = "itin_visible", ApiProvider = APIProviderEnum.manual)] public override bool Visible { get; set; }
    [ModelAttributes(Field = "item_code")] public int ItemCode { get; set; }
    [ModelAttributes(Field = "itin_issales")] public bool IsSales { get; set; }
    [ModelAttributes(Field = "itin_date")] public DateTime Date { get; set; }
    /// <summary>
    /// The customer, invoice and invoice line codes are nullable, so a quantity change can be
    /// stored without these links.
    /// </summary>
    [ModelAttributes(Field = "cust_code")] public int? CustomerCode { get; set; }
    [ModelAttributes(Field = "invi_code")] public int? InvoiceCode { get; set; }
    [ModelAttributes(Field = "invt_code")] public int? InvoiceItemCode { get; set; }
    [ModelAttributes(Field = "itin_quantity")] public decimal QuantityChange { get; set; }
    /// <summary>
    /// This is read from an invt_ column, separate from the itin_ quantity change above, so the two
    /// values can differ.
    /// </summary>
    [ModelAttributes(Field = "invt_quantity")] public decimal InvoiceItemQuantity { get; set; }
    [ModelAttributes(Field = "itin_uvalue")] public decimal ItemUnitValue { get; set; }
    [ModelAttributes(Field = "itin_type")] public InventoryChangeReasonEnum QuantityChangeReason { get; set; }
    [ModelAttributes(Field = "itin_resolution")] public InventoryPeriodResolution? PeriodResolution{ get; set; }
    [ModelAttributes(Field = "item_code_sales")] public int? item_code_sales { get; set; }
    [ModelAttributes(Field = "item_code_purchases")] public int? item_code_purchases { get; set; }
    
}
