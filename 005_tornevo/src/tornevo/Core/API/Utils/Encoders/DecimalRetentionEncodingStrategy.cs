/*
 * Encodes a decimal as a string rounded to a fixed number of decimal places, and decodes by
 * parsing the string back.
 */
namespace tornevo.Core.API.Utils.Encoders;

public class DecimalRetentionEncodingStrategy : IEncodingStrategy
{
    private readonly int _decimalPlaces;

    public DecimalRetentionEncodingStrategy(int decimalPlaces)
    {
        _decimalPlaces = decimalPlaces;
    }

    public string Encode(decimal value)
    {
        // With 2 places, 1050.567 rounds to 1050.57 and formats as "1050.57"; with 3 places it
        // stays "1050.567".
        return Math.Round(value, _decimalPlaces).ToString($"F{_decimalPlaces}");
    }

    public decimal Decode(string encodedValue)
    {
        return decimal.Parse(encodedValue);
    }
}
