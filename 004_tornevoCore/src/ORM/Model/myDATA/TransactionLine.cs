/*
 * Turns one InvoiceItem into a numbered line of an external (myDATA) document, with its
 * classification, amounts, discount, fee and VAT data and a one-row PrintLine. The constructor
 * gets the item's income classification from Invoices.CreateIncomeClassification and fills the
 * line only when that call finishes with a non-null array; otherwise every field keeps its
 * default. Signed amounts go through the external invoice type's Change, so they follow that
 * type's AmountChange setting, for example Negate. The private helpers map classification
 * categories, fee codes and unit codes to the integers stored on the line.
 */
namespace tornevo.Core.ORM.Model.myDATA;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;

/// <summary>
/// Class TransactionLine
/// </summary>
public class TransactionLine : CommonAlgoDoc<TransactionLine>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="TransactionLine" class.
    /// </summary>
    public TransactionLine()
    {

    }
    /// <summary>
    /// Maps income categories 1_1 to 1_5 onto 1 to 5 and 1_7 onto 6; any other value, or null,
    /// leaves Object unset.
    /// </summary>
    private Result<int> ToInt(IncomeClassificationCategoryType? classtype)
    {
        Result<int> res = new Result<int>();
        if (classtype.HasValue)
            switch (classtype)
            {
                case IncomeClassificationCategoryType.category1_1:
                    res.Object = 1;
                    break;
                case IncomeClassificationCategoryType.category1_2:
                    res.Object = 2;
                    break;
                case IncomeClassificationCategoryType.category1_3:
                    res.Object = 3;
                    break;
                case IncomeClassificationCategoryType.category1_4:
                    res.Object = 4;
                    break;
                case IncomeClassificationCategoryType.category1_5:
                    res.Object = 5;
                    break;
                case IncomeClassificationCategoryType.category1_7:
                    res.Object = 6;
                    break;
            }

        // Zero means no case matched, so the result carries an error and the caller skips setting
        // ClassCategory.
        if (res.Object == 0) res.AddError("Invalid income classification category");
        return res;
    }

    /// <summary>
    /// Any non-null expense category gives 7, whatever its value; null gives an error.
    /// </summary>
    private Result<int> ToInt(ExpensesClassificationCategoryType? classtype)
    {
        Result<int> res = new Result<int>();
        if (classtype.HasValue)
            res.Object = 7;
        else
            res.AddError("Invalid expenses classification category");
        return res;
    }

    /// <summary>
    /// lineno is zero-based; LineNo stores it plus one.
    /// </summary>
    public TransactionLine(InvoiceItem item, int lineno, Invoice invoice, MyDATAProviders useMydataProvider)
    {
        var ivType = invoice.VType.InvoiceTypeExternal;
        // Runs before any of the item's amounts are read below.
        item.CalculateExtraAmounts();       
        //caclulate IncomeClassification
        var inclassResult =
            Invoices.CreateIncomeClassification(RecordTypeEnum.Normal, item, invoice, useMydataProvider);
        // If classification fails or returns nothing, the whole block is skipped and the line
        // stays empty apart from defaults.
        if (inclassResult.Finished && inclassResult.Object is { } txtypes)
        {
            IncomeClassificationType incomeClassType = null;
            // Classification fields are set only when exactly one non-null classification is
            // returned; several entries leave them at their defaults.
            if (txtypes != null && txtypes.Length == 1 && (incomeClassType = txtypes[0]) != null)
            {
                var cat = ToInt(incomeClassType.classificationCategory);
                if (cat.Finished)
                {
                    this.ClassCategory = cat.Object;
                }

                if (incomeClassType.classificationType.HasValue)
                {
                    this.ClassType = incomeClassType.classificationType.Value.ToString();
                }
            }

            // Non-positive or missing item codes fall back to "100".
            this.Code = item.ItemCode is > 0 and var code ? code.ToString() : "100";
            // Takes at most the first 40 characters, upper-cases them, then converts Greek letters
            // to Latin ones.
            this.Description = (item.Description?.Take(40).ToText("").ToUpper()).ConvertGreekToLatin();
            if (item.Discount != decimal.Zero)
            {
                this.DMPercentage = Invoices.InvDocRounding(item.Discount);
                // Type 3 for invoice types whose amounts are negated, otherwise type 1.
                this.DMType = ivType.AmountChange ==  AmountChangeEnum.Negate? 3 : 1;
                this.DMValue = ivType.Change(item.DiscountValue);
            }

            FuelCode = null;                
            // Uses FeesAmountFinal when present, else OtherTaxesAmountFinal, else zero, so only
            // one of the two is ever added.
            decimal fee = item.FeesAmountFinal ?? (item.OtherTaxesAmountFinal != null
                ? 0m + item.OtherTaxesAmountFinal
                : null) ?? 0m;
            GrossAmount = ivType.Change(item.Total + fee);
            // The unit price is rebuilt from the pre-discount amount: Total 90, DMValue 10, fee 0,
            // Quantity 2 gives (90+10+0)/2 = 50 before Change and rounding. DMValue is still 0
            // here when the item has no discount.
            ItemAmount = Invoices.InvDocRounding(ivType.Change((item.Total + DMValue + fee) / item.Quantity));
            LineNo = lineno + 1;
            // Items without a unit are sent as code 1.
            MeasurementUnit = UpdateUnitMeas(item.UnitMeasMyData?.MyDataCodeInt ?? 1);
            NetAmount = ivType.Change(item.Net + fee);
            SaleQty = item.Quantity;
            VatAmount = ivType.Change(item.VatAmount + item.ExtraAmountTotalVat);
            VatExCategory = item.VatExemptionCategoryMyData?.MyDataCodeInt ?? 0;
            // Null VAT percentage leaves VatRate null rather than "0".
            VatRate = item.VATPercentage == null? null : item.VATPercentage.Value.ToDefaultString();
            // Fields are printed on one row, separated by five spaces.
            PrintLine = GetListForPrintLines(this, lines: false, singleColumn: true, map: TextUtils.RepeatString(" ", 5),
                new Expression<Func<TransactionLine, object>>[] { x => x.Code, x => x.Description, x => x.SaleQty, x => x.GrossAmount, x => x.VatRate });
            FeeCategory = GetFeeCategory(item.FeesPercentCategoryMyData?.MyDataCodeInt, item.OtherTaxesPercentCategoryMyData?.MyDataCodeInt);
            VatExCategory = item.VatExemptionCategoryMyData?.MyDataCodeInt ?? 0;
        }
    }

    /// <summary>
    /// Either fee source gives category 5; only when both codes are null is the category 0.
    /// </summary>
    private int GetFeeCategory(int? feesMyDataCodeInt, int? otherMyDataCodeInt)
    {
        if (feesMyDataCodeInt != null)
            return 5;
        else if (otherMyDataCodeInt != null)
            return 5;
        else
            return 0;
    }

    /// <summary>
    /// Codes below 8 pass through unchanged, 8 becomes 1 and anything above 8 becomes 0; for
    /// example 8 → 1, 9 → 0.
    /// </summary>
    private int UpdateUnitMeas(int mydataid)
    {       
        if (mydataid < 8)
            return mydataid;
        else if (mydataid == 8)
            return 1;
        else
            return 0;
    }


    /// <summary>
    /// Gets or sets αύξων αριθμός γραμμής
    /// </summary>    
    [Common(nameof(LineNo), "AA γραμμής")]
    public int LineNo { get; set; }

    /// <summary>
    /// Gets or sets the classification category.
    /// </summary>    
    [Common(nameof(ClassCategory), "Κατηγορία")]
    public int ClassCategory { get; set; }

    /// <summary>
    /// Holds the enum name of the single classification's type, set only when that type has a
    /// value.
    /// </summary>
    [Common(nameof(ClassType), "Τύπος κατηγορίας")]
    public string ClassType { get; set; }

    /// <summary>
    /// Gets or sets the FuelCode.
    /// </summary>   
    [Common(nameof(FuelCode), "Κωδικός καυσίμου")]
    public string FuelCode { get; set; }

    /// <summary>
    /// Gets or sets the item code.
    /// </summary>    
    [Common(nameof(Code), "Κωδικός")]
    public string Code { get; set; }

    /// <summary>
    /// Gets or sets the Description.
    /// </summary>     
    [Common(nameof(Description), "Περιγραφή")]
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets ItemAmount.
    /// </summary>   
    [Common(nameof(ItemAmount), "Αξία μονάδας")]
    public decimal ItemAmount { get; set; }

    /// <summary>
    /// Gets or sets MeasurementUnit.
    /// </summary>    
    [Common(nameof(MeasurementUnit), "Μ.M.")]
    public int MeasurementUnit { get; set; }

    /// <summary>
    /// Gets or sets sale quantity.
    /// </summary>   
    [Common(nameof(SaleQty), "Ποσότητα")]
    public decimal SaleQty { get; set; }

    /// <summary>
    /// Gets or sets Net Amount.
    /// </summary>    
    [Common(nameof(NetAmount), "Καθαρή αξία")]
    public decimal NetAmount { get; set; }

    /// <summary>
    /// Gets or sets VatAmount.
    /// </summary>    
    [Common(nameof(VatAmount), "Αξία Φ.Π.Α.")]
    public decimal VatAmount { get; set; }

    /// <summary>
    /// Gets or sets GrossAmount.
    /// </summary>   
    [Common(nameof(GrossAmount), "Μεικτή αξία")]
    public decimal GrossAmount { get; set; }

    /// <summary>
    /// Gets or sets DMType.
    /// </summary>   
    [Common(nameof(DMType), "Τύπος έκπτωσης/αύξησης")]
    public int DMType { get; set; }

    /// <summary>
    /// Gets or sets DMValue.
    /// </summary>   
    [Common(nameof(DMValue), "Αξία έκπτωσης/αύξησης")]
    public decimal DMValue { get; set; }

    /// <summary>
    /// Gets or sets DMPercentage.
    /// </summary>   
    [Common(nameof(DMPercentage), "Ποσοστό έκπτωσης/αύξησης")]
    public decimal DMPercentage { get; set; }

    /// <summary>
    /// Gets or sets VatRate.
    /// </summary>
    [Common(nameof(VatRate), "Συντ. Φ.Π.Α.")]
    public string VatRate { get; set; }

    /// <summary>
    /// Gets or sets VatExCategory.
    /// </summary>
    [Common(nameof(VatExCategory), "Κατηγορία απαλλαγής ΦΠΑ")]
    public int VatExCategory { get; set; }

    /// <summary>
    /// Either 5 or 0, as chosen by GetFeeCategory.
    /// </summary>
    [Common(nameof(FeeCategory), "Κατηγορία τελών")]
    public int FeeCategory { get; set; }

    /// <summary>
    /// Prepare print line of header e.g. for tokenOverlay
    /// </summary>
    public string PrintLine { get; set; }
}
