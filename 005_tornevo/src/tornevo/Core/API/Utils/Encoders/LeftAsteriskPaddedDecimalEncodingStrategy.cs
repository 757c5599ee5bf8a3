/*
 * Writes a decimal with a fixed number of decimals, left-padded with asterisks to an exact width,
 * and decodes by stripping the asterisks and parsing with the invariant culture.
 */
using System.Globalization;

namespace tornevo.Core.API.Utils.Encoders;

public class LeftAsteriskPaddedDecimalEncodingStrategy : IEncodingStrategy
{
    private readonly int _decimalPlaces;
    private readonly int _totalLength;

    /// <summary>
    /// Negative decimal places or a non-positive length are rejected here, so Encode can rely on
    /// both.
    /// </summary>
    public LeftAsteriskPaddedDecimalEncodingStrategy(int decimalPlaces = 2, int totalLength = 10)
    {
        if (decimalPlaces < 0)
            throw new ArgumentException("Decimal places cannot be negative.", nameof(decimalPlaces));
        if (totalLength <= 0)
            throw new ArgumentException("Total length must be positive.", nameof(totalLength));

        _decimalPlaces = decimalPlaces;
        _totalLength = totalLength;
    }

    public string Encode(decimal value)
    {
        // The invariant culture always writes '.' as the decimal separator, whatever the current
        // culture is.
        string rawValue = value.ToString($"F{_decimalPlaces}", CultureInfo.InvariantCulture);
        // For example, 12345678.90 formats as "12345678.90", 11 characters, which exceeds the
        // default 10 and throws instead of being cut.
        if (rawValue.Length > _totalLength)
            throw new FormatException($"Encoded value exceeds the fixed length of {_totalLength} characters.");

        return rawValue.PadLeft(_totalLength, '*');
    }

    public decimal Decode(string encodedValue)
    {
        // Remove leading asterisks
        string trimmedValue = encodedValue.TrimStart('*');

        // NumberStyles.Number accepts a leading sign, so -5 encoded as "*****-5.00" decodes back
        // to -5.00.
        if (decimal.TryParse(trimmedValue, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
        {
            return result;
        }

        throw new FormatException("Invalid encoded value for left-asterisk-padded decimal decoding.");
    }
}
