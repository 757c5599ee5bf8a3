/*
 * Categories of numeric value, 0 to 9, each a distinct value, so Percentage and Percent are
 * separate categories.
 */
namespace tornevo.Core.Model;

public enum CommonNumericUsage
{
    Items = 0,
    Percentage = 1,
    Fraction = 2,
    CurrencyAmounts = 3,
    Rate = 4,
    Index = 5,
    MoneyAmounts = 6,
    amount = 7,
    quantity = 8,
    Percent = 9
}
