/*
 * Works out stock quantity and value for an item from previous-period and current-period sales and
 * purchase figures read from the row. Unit cost is the average cost of previous purchases, plus
 * all previous adjustments while the static switch is on. Value reports the current quantity, not
 * an amount.
 */
using tornevo.Core;

namespace tornevo.Core.ORM.Model;

public class ItemsIntentoryConsDataObject : ItemsInventoryDataObject
{
    public ItemsIntentoryConsDataObject() { }
    public ItemsIntentoryConsDataObject(DataRow row, Dict[] custom)
        : base(row, custom) { }
    public ItemsIntentoryConsDataObject(Dict row, Dict[] custom) 
        : base(row, custom) { }
    
    public override decimal Value => (decimal)CurrentQuantity;
    
    /// <summary>
    /// Static, so it applies to every instance at once; it is true here, so previous adjustments
    /// are always added.
    /// </summary>
    static bool IncludeAllPreviousAdjustments = true;
    
    //Data and Calculated Fields
    [ModelAttributes(Field = "period_prev_quant_sales")] public int PeriodPrevQuantitySales { get; set; }
    [ModelAttributes(Field = "period_prev_quant_purchases")] public int PeriodPrevQuantityPurchases { get; set; }
    [AmountWithCurrency(Field = "period_prev_amount_purchases")] public decimal PeriodPrevAmountPurchases { get; set; }
    [AmountWithCurrency(Field = "period_prev_quant_adjustment_all")] public decimal PeriodPrevQuantityAdjustmentAll { get; set; }
    [AmountWithCurrency(Field = "period_prev_amount_adjustment_all")] public decimal PeriodPrevAmountAdjustmentAll { get; set; }

    /// <summary>
    /// For example, 10 previous purchased units plus an adjustment of 2 gives 12.
    /// </summary>
    public decimal PeriodPrevQuantityPurchasesAdjustments =>
        (decimal)PeriodPrevQuantityPurchases + (IncludeAllPreviousAdjustments ? PeriodPrevQuantityAdjustmentAll : 0);

    public decimal PeriodPrevAmountPurchasesAdjustments =>
        PeriodPrevAmountPurchases + (IncludeAllPreviousAdjustments ? PeriodPrevAmountAdjustmentAll : 0);

    
    /// <summary>
    /// A zero quantity gives 0 instead of dividing by zero; for example, an amount of 120 over a
    /// quantity of 12 gives 10 before rounding.
    /// </summary>
    public decimal PeriodPrevUnitCost => PeriodPrevQuantityPurchasesAdjustments != 0 ? 
        this.AmountRounding(PeriodPrevAmountPurchasesAdjustments / PeriodPrevQuantityPurchasesAdjustments) : 0.0M;
    
    [ModelAttributes(Field = "period_prev_quantity")] public int PeriodPrevQuantity { get; set; }
    [ModelAttributes(Field = "period_quant_sales")] public int PeriodQuantitySales { get; set; }
    [AmountWithCurrency(Field = "period_amount_sales")] public decimal PeriodAmountSales { get; set; }
    [ModelAttributes(Field = "period_quant_purchases")] public int PeriodQuantityPurchases { get; set; }
    [AmountWithCurrency(Field = "period_amount_purchases")] public decimal PeriodAmountPurchases { get; set; }
    
    //Current Amounts
    public int CurrentQuantity => PeriodPrevQuantity - PeriodQuantitySales + PeriodQuantityPurchases;
    public decimal PeriodPrevAmount => this.AmountRounding(PeriodPrevUnitCost * PeriodPrevQuantity);
    /// <summary>
    /// Both amounts use the previous-period unit cost, so current-period purchase and sales amounts
    /// never affect them; for example, 10 units at 10 give 100.
    /// </summary>
    public decimal CurrentAmount => this.AmountRounding(CurrentQuantity * PeriodPrevUnitCost);

}
