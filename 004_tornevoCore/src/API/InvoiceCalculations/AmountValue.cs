using System;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.Model;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;

namespace tornevo.Core.API.InvoiceCalculations;

/// <summary>
/// A decimal value used for money amounts, carrying an optional currency of its own that falls back
/// to the euro.
/// </summary>
public class AmountValue<TEnum> : DecimalValue<TEnum> where TEnum : struct, Enum
{
    // Currency field for per-value currency override
    private Currency? currency = null;

    // Default currency from PersistentData
    private readonly Currency DefaultCurrency;

    // Computed Currency property, falling back to the default currency
    public Currency Currency => currency ?? DefaultCurrency;


    /// <summary>
    /// Default is zero with two decimal places and no own currency; the body then pins the currency
    /// to the euro default explicitly.
    /// </summary>
    public AmountValue() : this(0m, default, 2, default, "", null)
    {
       currency = DefaultCurrency;
    }
    /// <summary>
    /// Κύριος constructor - με όλες τις παραμέτρους
    /// </summary>

    public AmountValue(decimal value, TEnum valueKind, int decimalPlaces = 2, int? MinimumDecimalPlaces = null, string description = "", Currency? currency = null)
        : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description, System.String.Empty)
    {
        // Initialize Currency fields
        this.currency = null;
        // The default currency is set before the override, so the Currency property always has a
        // value.
        DefaultCurrency = PersistentData.ObjectLists.Currency_Euro;
        this.Usage = CommonNumericUsage.MoneyAmounts;

        // Override currency if provided
        this.currency = currency;
    }

    public override string ToString()
    {
        // A value that has not been rounded is printed as zero, with at least the minimum decimal
        // places and at most the configured ones.
        string strvalue = NumericFormatter.FormatAmount(ValueRounded ?? 0, MinimumDecimalPlaces ?? DecimalPlaces, DecimalPlaces, ".", true, true);
        return Currency.ToString(strvalue, true);
    }

 

}
