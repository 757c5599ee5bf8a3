/*
 * Holds one inventory movement row for a sales/purchases item pair and derives from it the
 * quantities, amounts and unit values shown in the inventory report. Previous-period rows (no
 * Date) carry aggregated prior totals, while other rows are purchases, sales, adjustments or
 * periodic counts, told apart by InventoryChangeReason. The static _Step methods return a
 * RunningTotalCalc that tells, row by row, whether a running value is set, added to or skipped,
 * and the _Final methods turn the accumulated value into what is shown. The weighted-average
 * purchase price keeps its running amount and quantity in two private fields on the row passed as
 * obj_concerned, so its Step must run on each row before its Final is read.
 */
namespace tornevo.Core.ORM.Model;
using tornevo.Core;
using ORM.ListViews;
using API;
using API.Utils;
using WebRequests;
using API.Reports;
using alneria.ORM.Model;
using System.Linq.Dynamic.Core;

public class ItemsInventoryDataObject : BaseDataObject
{
    [AmountWithCurrency]
    public decimal? InvoiceItemPurchasesUnitValue_WA
    {
        get
        {
            // Unit value of this row's own purchases contribution, e.g. amount 60 over quantity 5
            // gives 12; a null or zero quantity gives null instead of dividing by zero.
            return QuantityRunningTotalPurchases == null || QuantityRunningTotalPurchases == 0 ? null : 
                AmountRunningTotalPurchases / QuantityRunningTotalPurchases;
        }
    }

    [AmountWithCurrency]
    public decimal? AmountRunningTotal
    {
        get
        {
            // The running total is kept in quantity units; AmountRunningTotal_Final converts it to
            // an amount at the weighted-average purchase price.
            return Quantity;
        }
    }
    /// <summary>
    /// Running purchases quantity accumulated by InvoiceItemPurchasesWA_Step on the row passed as
    /// obj_concerned.
    /// </summary>
    decimal? _QuantityRunningTotalInvPurchasesStep { get; set; }
    /// <summary>
    /// Running purchases amount, accumulated alongside the quantity above.
    /// </summary>
    decimal? _AmountRunningTotalInvPurchasesStep { get; set; }

    /// <summary>
    /// Casts the running quantity to decimal, so a null running value throws; a null weighted
    /// average makes the amount null before rounding.
    /// </summary>
    public static decimal? AmountRunningTotal_Final(object currentvalue, object obj_concerned)
    {
        var quantity = (decimal)currentvalue;
        var uvalue = InvoiceItemPurchasesWA_Final(null, obj_concerned);
        var amount = quantity * uvalue;
        return MathUtils.AmountRounding(amount, tornevo.Core.Configuration.PublishVersion);
    }

    /// <summary>
    /// The set/add/skip decision returned is the quantity one from QuantityRunningTotalStep,
    /// matching the quantity-based AmountRunningTotal.
    /// </summary>
    public static RunningTotalCalc AmountRunningTotal_Step(object obj_current, object obj_concerned)
    {
        var stepamount = AmountRunningTotalInvPurchases_Step(obj_current, obj_concerned);
        var stepqty = QuantityRunningTotalStep(obj_current, obj_concerned);
        return stepqty;
    }

    /// <summary>
    /// Feeds the weighted average: SetValue replaces the stored totals with this row's amount and
    /// quantity, AddValue adds them, SkipValue leaves them. E.g. a previous-period row with 100/10
    /// sets 100/10, a purchase of 60/5 adds to give 160/15, and a sale is skipped.
    /// </summary>
    public static RunningTotalCalc InvoiceItemPurchasesWA_Step(object obj_current, object obj_concerned)
    {
        var stepamount = InvoicesPurchasesRunning_Step(obj_current, obj_concerned);
        if (obj_concerned is ItemsInventoryDataObject o &&
            obj_current is ItemsInventoryDataObject curr)
        {
            if (stepamount == RunningTotalCalc.SetValue || stepamount == RunningTotalCalc.AddValue)
            {
                decimal amount = curr.AmountRunningTotalPurchases ?? 0;
                decimal quantity = curr.QuantityRunningTotalPurchases ?? 0;
                if (stepamount == RunningTotalCalc.AddValue)
                {
                    amount += o._AmountRunningTotalInvPurchasesStep ?? 0;
                    quantity += o._QuantityRunningTotalInvPurchasesStep ?? 0;
                }
                o._AmountRunningTotalInvPurchasesStep = amount;
                o._QuantityRunningTotalInvPurchasesStep = quantity;
            }
        }
        return stepamount;
    }

    /// <summary>
    /// Ignores currentvalue and divides the stored running amount by the running quantity, e.g.
    /// 160/15 rounds to about 10.67; with no quantity yet, or a zero quantity, it returns null.
    /// </summary>
    public static decimal? InvoiceItemPurchasesWA_Final(object currentvalue, object obj_concerned)
    {
        if (obj_concerned is ItemsInventoryDataObject o &&
            o._QuantityRunningTotalInvPurchasesStep != null &&
            o._QuantityRunningTotalInvPurchasesStep != 0 &&
            o._AmountRunningTotalInvPurchasesStep != null)
        {
            return o.AmountRounding(o._AmountRunningTotalInvPurchasesStep / o._QuantityRunningTotalInvPurchasesStep);
        }
        return null;
    }

    #region Constructors
    public ItemsInventoryDataObject() : base()
    {

    }

    public ItemsInventoryDataObject(DataRow row, Dict[]? custom = null) : base(row, custom)
    {

    }

    public ItemsInventoryDataObject(Dict row, Dict[]? custom) : base(row, custom)
    {

    }
    #endregion Constructors

    /// <summary>
    /// The row's value is its quantity change.
    /// </summary>
    public override decimal Value => Quantity;

    public string Title => "Title";
    [ModelAttributes(Field = "itin_date")]
    public DateTime? Date { get; set; }

    /// <summary>
    /// Mapped to the same column as Date, but non-nullable, so previous-period rows fall back to
    /// InventoryRecordDate in Period.
    /// </summary>
    [ModelAttributes(Field = "itin_date", Order = 1)]
    public override DateTime FullDatetime { get; set; }

    [ModelAttributes(Field = "fulldatetime")]
    public DateTime InventoryRecordDate { get; set; }

    [ModelAttributes(Field = "itin_issales")]
    public bool InvoiceIsSales { get; set; }

    [ModelAttributes(Field = "invi_code")]
    public int? invi_code{ get; set; }

    string InvoiceShortNameRelativeCaption
    {
        get
        {
            // Builds the related invoice's short preview; a missing related voucher type leaves
            // the suffix empty.
            var re = VoucherTypeRelative?.GetInvoiceShortPreview(null, SeriesNameRelative, InvoiceCodeRelative, false, false, null);
            return re != null ? " (" + re + ")" : "";
        }
    }

    /// <summary>
    /// Adjustments and periodic counts show no invoice name; other rows append the related invoice
    /// in parentheses.
    /// </summary>
    public override string InvoiceShortName => IsAnyAdjustment ? "" : base.InvoiceShortName + InvoiceShortNameRelativeCaption;

    [ModelAttributes(Field = "itin_quantity", Order = 10)]
    public decimal Quantity { get; set; }

    [ModelAttributes(Field = "invt_quantity", Order = 10)]
    public decimal InvoiceQuantity { get; set; }

    [ModelAttributes(Field = "itemsalesname")]
    public string ItemSalesName { get; set; }

    [ModelAttributes(Field = "itemsalescodename")]
    public string ItemSalesCodename { get; set; }

    [ModelAttributes(Field = "itempurchasesname")]
    public string ItemPurchasesName { get; set; }

    [ModelAttributes(Field = "itempurchasescodename")]
    public string ItemPurchasesCodename { get; set; }

    [ModelAttributes(Field = "invt_desc")]
    public string InvoiceItemDescription { get; set; }

    [ModelAttributes(Field = "itin_resolution")]
    public InventoryPeriodResolution? PeriodResolution { get; set; }

    [ModelAttributes(Field = "itin_type")]
    public InventoryChangeReasonEnum? InventoryChangeReason { get; set; }

    [AmountWithCurrency(Field = "period_prev_uvalue_purchases_latest")]
    public decimal InvoiceUnitValueLatestPurchases { get; set; }

    [AmountWithCurrency(Field = "period_prev_amount_sales")]
    public decimal? InvoiceAmountPreviousSales { get; set; }

    [AmountWithCurrency(Field = "period_prev_amount_purchases")]
    public decimal? InvoiceAmountPreviousPurchases { get; set; }

    [AmountWithCurrency(Field = "period_prev_amount_adjustment_all")]
    public decimal? AmountPreviousAllAdjustments { get; set; }

    [AmountWithCurrency(Field = "period_prev_quant_sales")]
    public decimal? InvoiceQuantityPreviousSales { get; set; }

    [AmountWithCurrency(Field = "period_prev_quant_purchases")]
    public decimal? InvoiceQuantityPreviousPurchases { get; set; }

    [AmountWithCurrency(Field = "period_prev_quant_adjustment_all")]
    public decimal? QuantityPreviousAllAdjustments { get; set; }

    public string InventoryChangeReasonCaption => InventoryChangeReason == null ? "" : tornevo.Core.API.Utils.TranslateUtils.TranslateEnum(InventoryChangeReason.Value);

    public bool IsAdjustment => InventoryChangeReason == InventoryChangeReasonEnum.Adjustment;

    public bool IsEndOfPeriod => InventoryChangeReason == InventoryChangeReasonEnum.Periodic;

    public bool IsAnyAdjustment => IsAdjustment || IsEndOfPeriod;

    /// <summary>
    /// Previous-period rows are recognised only by having no movement date.
    /// </summary>
    public bool IsPreviousPeriod => Date == null;

    public string FullDatetimeCaption => !IsPreviousPeriod ? FullDatetime.ToString("dd/MM/yyyy") : Resource1.InventoryItemsReportPreviousPeriod;

    /// <summary>
    /// Previous-period rows have no usable movement date, so their snapshot period comes from the
    /// record date instead.
    /// </summary>
    public SnapshotDate Period => !IsPreviousPeriod ?
        tornevo.Core.API.ItemsInventoryEdit.GetSnapshotDate(FullDatetime) :
        tornevo.Core.API.ItemsInventoryEdit.GetSnapshotDate(InventoryRecordDate);

    public string PeriodCaption => Period != null ? Period.GetCaption("SnapshotDatesCaption", null) : "";     // SnapshotDatesCaption_Resolution_<resolution>: "Έτος {1}"

    /// <summary>
    /// Copies codes, names and code names from both items of the pair; both ItemSales and
    /// ItemPurchases must be non-null.
    /// </summary>
    public void SetFromPair(InventoryPair pair)
    {
        item_code_sales = pair.ItemSales.Code;
        item_code_purchases = pair.ItemPurchases.Code;
        ItemSalesName = pair.ItemSales.Description;
        ItemSalesCodename = pair.ItemSales.CodeName;
        ItemPurchasesName = pair.ItemPurchases.Description;
        ItemPurchasesCodename = pair.ItemPurchases.CodeName;
    }

    public string ItemPurchasesSummary => ItemPurchasesCodename + " - " + ItemPurchasesName;

    public string ItemSalesSummary => ItemSalesCodename + " - " + ItemSalesName;

    public string InventoryItemSummary => ItemSalesSummary;

    [ModelAttributes(Field = "itemsales_tags")]
    public string ItemSalesTags { get; set; }

    /// <summary>
    /// A null tag string yields one empty entry; the comma-separated parts are passed to ToText
    /// with " | " as separator.
    /// </summary>
    public string ItemSalesTagsCaption => (ItemSalesTags ?? "").Split(',').Select(x => x).ToText(" | ");


    [ModelAttributes(Field = "itempurchases_tags")]
    public string ItemPurchasesTags { get; set; }

    [ModelAttributes(Field = "itin_uvalue")]
    public decimal? ItemUnitValue { get; set; }

    [AmountWithCurrency(Field = "invt_uvalue")]
    public decimal InvoiceItemUnitValue { get; set; }

    /// <summary>
    /// Only previous-period rows with a nonzero latest purchase unit value give a value; a zero is
    /// treated as absent.
    /// </summary>
    public decimal? InventoryUnitValuePrevious => IsPreviousPeriod && InvoiceUnitValueLatestPurchases != 0 ? InvoiceUnitValueLatestPurchases : null;

    /// <summary>
    /// A missing voucher type counts as making a customer transaction, so such sales still show
    /// their unit value.
    /// </summary>
    public decimal? InvoiceItemSalesUnitValue => (this.VoucherType?.MakesCustomerTransaction ?? true) && InventoryChangeReason == InventoryChangeReasonEnum.Sale ? InvoiceItemUnitValue : null;

    public decimal? AdjustmentUnitValue => IsAnyAdjustment ? ItemUnitValue : null;

    /// <summary>
    /// The previous-period unit value takes precedence; otherwise only purchase rows give their
    /// invoice unit value.
    /// </summary>
    public decimal? InvoiceItemPurchasesUnitValue => InventoryUnitValuePrevious != null ?
        InventoryUnitValuePrevious : InventoryChangeReason == InventoryChangeReasonEnum.Purchase ? InvoiceItemUnitValue : null;

    /// <summary>
    /// Null for adjustments, periodic counts and previous-period rows, so only ordinary movements
    /// show a change.
    /// </summary>
    public decimal? QuantityChange => !IsAnyAdjustment && !IsPreviousPeriod ? Quantity : null;

    public decimal? QuantityChangePurchasesWithTransaction
    {
        get
        {
            // Previous-period rows sum prior purchases and, while IncludeAllPreviousAdjustments
            // holds, all prior adjustments, e.g. 10 + 2 gives 12.
            if (IsPreviousPeriod)
            {
                return (InvoiceQuantityPreviousPurchases ?? 0) + (IncludeAllPreviousAdjustments ? QuantityPreviousAllAdjustments ?? 0 : 0);
            }
            // Manual adjustments count in full, but periodic counts fall through to null.
            if (IsAdjustment)
                return Quantity;
            if ((this.VoucherType?.MakesCustomerTransaction ?? true) && InventoryChangeReason == InventoryChangeReasonEnum.Purchase)
                return Quantity;
            return null;
        }
    }

    [AmountWithCurrency]
    public decimal? QuantityRunningTotalPurchases => QuantityChangePurchasesWithTransaction;

    [AmountWithCurrency]
    public decimal QuantityRunningTotal => Quantity;

    public static decimal? RunningTotalFinal(object currentvalue, object ormobj)
    {
        return (decimal?)currentvalue;
    }


    /// <summary>
    /// Rows without a reason and adjustment or periodic rows reset the running quantity; purchases
    /// and sales add to it. Any other reason value, or an object of another type, throws.
    /// </summary>
    public static RunningTotalCalc QuantityRunningTotalStep(object obj_current, object obj_concerned = null)
    {
        if (obj_current is ItemsInventoryDataObject o)
        {
            if (o.InventoryChangeReason == null)
                return RunningTotalCalc.SetValue;
            switch (o.InventoryChangeReason)
            {
                case InventoryChangeReasonEnum.Purchase:
                case InventoryChangeReasonEnum.Sale:
                    return RunningTotalCalc.AddValue;
                case InventoryChangeReasonEnum.Adjustment:
                    return RunningTotalCalc.SetValue;
                case InventoryChangeReasonEnum.Periodic:
                    return RunningTotalCalc.SetValue;
            }
            throw new Exception();
        }
        throw new Exception();
    }

    [AmountWithCurrency]
    public decimal? AmountChangeSales =>
        IsPreviousPeriod && InvoiceAmountPreviousSales != null ? InvoiceAmountPreviousSales :
        (VoucherType?.MakesCustomerTransaction ?? true) && InventoryChangeReason == InventoryChangeReasonEnum.Sale ?
        AmountRounding(InvoiceItemSalesUnitValue * -InvoiceQuantity) : null;

    [AmountWithCurrency]
    public decimal? AmountChangePurchases =>
        IsPreviousPeriod && InvoiceAmountPreviousPurchases != null ? InvoiceAmountPreviousPurchases :
        (VoucherType?.MakesCustomerTransaction ?? true) && InventoryChangeReason == InventoryChangeReasonEnum.Purchase ?
        AmountRounding(InvoiceItemPurchasesUnitValue * Quantity) : null;

    [AmountWithCurrency]
    public decimal? AmountRunningTotalPurchases
    {
        get
        {
            // Mirrors QuantityChangePurchasesWithTransaction, so each row's amount and quantity
            // contributions go into the weighted average together.
            if (IsPreviousPeriod)
            {
                return (InvoiceAmountPreviousPurchases ?? 0) + (IncludeAllPreviousAdjustments ? AmountPreviousAllAdjustments ?? 0 : 0);
            }
            if (IsAdjustment)
                return AmountRounding(AdjustmentUnitValue * Quantity);

            return AmountChangePurchases;
        }
    }

    /// <summary>
    /// Only rows that add to the running quantity and are not previous-period give an amount;
    /// QuantityRunningTotalStep throws here for an unknown reason value.
    /// </summary>
    public decimal? AmountChange => QuantityRunningTotalStep(this) != RunningTotalCalc.SetValue && !IsPreviousPeriod ?
        (VoucherType?.MakesCustomerTransaction ?? true) ?
        AmountRounding(ItemUnitValue * Quantity) :
        null : null;

    /// <summary>
    /// Previous-period rows reset the purchases totals while IncludeAllPreviousAdjustments holds;
    /// purchases add, adjustments reset, and sales, periodic counts and rows without a reason are
    /// skipped.
    /// </summary>
    public static RunningTotalCalc InvoicesPurchasesRunning_Step(object obj_current, object obj_concerned = null)
    {
        if (obj_current is ItemsInventoryDataObject o)
        {
            if (o.IsPreviousPeriod && IncludeAllPreviousAdjustments)
                return RunningTotalCalc.SetValue;
            switch (o.InventoryChangeReason)
            {
                case InventoryChangeReasonEnum.Purchase:
                    return RunningTotalCalc.AddValue;
                case InventoryChangeReasonEnum.Adjustment:
                    return RunningTotalCalc.SetValue;
            }
            return RunningTotalCalc.SkipValue;
        }
        throw new Exception();
    }

    public static decimal? AmountRunningTotalInvPurchases_Final(object currentvalue, object obj_concerned)
    {
        return (decimal?)currentvalue;
    }

    public static RunningTotalCalc AmountRunningTotalInvPurchases_Step(object obj_current, object obj_concerned)
    {
        return InvoicesPurchasesRunning_Step(obj_current, obj_concerned);
    }

    [AmountWithCurrency]
    public decimal? InvoiceItemPurchasesUnitValueLatest => InvoiceItemPurchasesUnitValue; 

    /// <summary>
    /// Only purchase rows set the value, so the running result stays at the most recent purchase
    /// unit value; other rows and other object types are skipped rather than rejected.
    /// </summary>
    public static RunningTotalCalc InvPurchasesUnitValueLatest_Step(object obj_current, object obj_concerned)
    {
        if (obj_current is ItemsInventoryDataObject o)
        {
            InventoryChangeReasonEnum? changereason = o.InventoryChangeReason;
            switch (changereason)
            {
                case InventoryChangeReasonEnum.Purchase:
                    return RunningTotalCalc.SetValue;
            }
        }
        return RunningTotalCalc.SkipValue;
    }

    public static decimal? InvPurchasesUnitValueLatest_Final(object currentvalue, object obj_concerned)
    {
        return (decimal?)currentvalue;
    }

    [ModelAttributes(Field = "item_code_sales")]
    public int? item_code_sales { get; set; }

    [ModelAttributes(Field = "item_code_purchases")]
    public int? item_code_purchases { get; set; }

    [ModelAttributes(Field = "invt_unitmeasurement")]
    public string? invt_unitmeasurement { get; protected set; }

    /// <summary>
    /// Null stays null; otherwise the stored unit text is passed through Translations.S.
    /// </summary>
    public string InvoiceItemUnitMeasurement => invt_unitmeasurement == null ? null : Translations.S(invt_unitmeasurement);

    /// <summary>
    /// Decides whether previous-period totals include all prior adjustments and whether
    /// previous-period rows reset the purchases totals; it starts true and is not reassigned in
    /// this class.
    /// </summary>
    private static bool IncludeAllPreviousAdjustments = true;

}
