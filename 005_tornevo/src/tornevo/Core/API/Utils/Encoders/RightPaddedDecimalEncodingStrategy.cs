/*
 * Writes a decimal with a fixed number of decimals, right-padded to a set width, and decodes by
 * trimming the padding character from the end before parsing.
 */
namespace tornevo.Core.API.Utils.Encoders;

public class RightPaddedDecimalEncodingStrategy : IEncodingStrategy
{
    private readonly int _decimalPlaces;
    private readonly int _totalLength;
    private readonly char _paddingChar;

    public RightPaddedDecimalEncodingStrategy(int decimalPlaces, int totalLength, char paddingChar)
    {
        _decimalPlaces = decimalPlaces;
        _totalLength = totalLength;
        _paddingChar = paddingChar;
    }

    public string Encode(decimal value)
    {
        string rawValue = value.ToString($"F{_decimalPlaces}"); // e.g., "1050.75"
        // With '0' as padding and zero decimal places, 1050 becomes "1050000000", and trimming the
        // trailing zeros leaves "105".
        return rawValue.PadRight(_totalLength, _paddingChar); // e.g., "1050.75000"
    }

    public decimal Decode(string encodedValue)
    {
        // Parsing uses the current culture, the same as the formatting in Encode.
        return decimal.Parse(encodedValue.TrimEnd(_paddingChar)); // Remove trailing padding
    }
}
