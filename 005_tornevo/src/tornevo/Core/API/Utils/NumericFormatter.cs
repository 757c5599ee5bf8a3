using System.Globalization;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// <para>Extensions Classes for Decimal type. </para>
    /// <para>Provides, relevant numeric functions regarding <c>tornevo.Core.DataTypes.MonetaryAmounts</c></para>
    /// <para>for their use in calculations etc.</para>
    /// </summary>
    public static class NumericFormatter
    {
		/// <summary>Formats the <paramref name="amount"/> value</summary>
		/// <param name="amount">The numeric value to format</param>
		/// <param name="minDecimals">The minimum fixed decimals of the amount</param>
		/// <param name="maxDecimals">The maximum possible decimals of the amount</param>
		/// <param name="decimalSeparator">The character that separates the number from its fractional part. If null, uses the culture from current thread.</param>
		/// <param name="avoidTrailingZeros">If true, decimals beyond minDecimals are shown only when they are not zero; otherwise exactly maxDecimals decimals are shown.</param>
		/// <param name="alwaysRoundValue">If true, the value goes through a round to the maxDecimals before the <see cref="decimal.ToString(string)" /> is called.</param>
		public static string FormatAmount(this decimal amount, int minDecimals = 2, int maxDecimals = 2, string decimalSeparator = ".", bool avoidTrailingZeros = true, bool alwaysRoundValue = true)
        {
            return amount.FormatNumber(minDecimals, maxDecimals, decimalSeparator, avoidTrailingZeros, alwaysRoundValue);
        }

		/// <summary>Formats the <paramref name="value"/></summary>
		/// <param name="value">The numeric value to format</param>
		/// <param name="minDecimals">The minimum fixed decimals of the amount</param>
		/// <param name="maxDecimals">The maximum possible decimals of the amount</param>
		/// <param name="decimalSeparator">The character that separates the number from its fractional part. If null, uses the culture from current thread.</param>
		/// <param name="avoidTrailingZeros">If true, decimals beyond minDecimals are shown only when they are not zero; otherwise exactly maxDecimals decimals are shown.</param>
		/// <param name="alwaysRoundValue">If true, the value goes through a round to the maxDecimals before the <see cref="decimal.ToString(string)" /> is called.</param>
		public static string FormatNumber(this decimal value, int minDecimals = 0, int maxDecimals = 2, string decimalSeparator = ".", bool avoidTrailingZeros = true, bool alwaysRoundValue = true)
        {
            // Negative minimum decimals are clamped to zero, so "0." + new string('0', n) never
            // gets a negative count.
            if (minDecimals < 0)
            {
                minDecimals = 0;
            }
            // If maxDecimals is below minDecimals it is raised to match, which keeps maxDecimals -
            // minDecimals non-negative for the '#' padding below.
            if (maxDecimals < minDecimals)
            {
                maxDecimals = minDecimals;
            }
            // Rounding happens before ToString, so the format string never decides the rounding of
            // the shown digits.
            decimal num = alwaysRoundValue ? value.RoundAmount(maxDecimals) : value;
            // A null separator falls back to the current culture; otherwise a fresh
            // NumberFormatInfo carries only the given separator, with invariant defaults for the
            // rest.
            NumberFormatInfo provider = ((decimalSeparator == null) ? CultureInfo.CurrentCulture.NumberFormat : new NumberFormatInfo
            {
                NumberDecimalSeparator = decimalSeparator
            });
            // Example with min 2 and max 4: avoidTrailingZeros gives "0.00##", so 1.5 shows as
            // "1.50" and 1.23456 as "1.2346". Without it, "F4" shows "1.5000". With min 0 and max
            // 0 the format is "0".
            string format = ((!avoidTrailingZeros) ? ("F" + maxDecimals) : ((minDecimals == 0) ? ("0" + ((maxDecimals > 0) ? ("." + new string('#', maxDecimals)) : "")) : ("0." + new string('0', minDecimals) + new string('#', maxDecimals - minDecimals))));
            return num.ToString(format, provider);
        }
    }
}
