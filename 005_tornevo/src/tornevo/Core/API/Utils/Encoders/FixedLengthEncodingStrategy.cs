/*
 * Writes a decimal with a fixed number of decimals, padded to a set width on one side with a
 * chosen character, and decodes by trimming that character from the same side before parsing.
 */
namespace tornevo.Core.API.Utils.Encoders;

public class FixedLengthEncodingStrategy : IEncodingStrategy
{
    private readonly int _totalLength;
    private readonly int _decimalPlaces;
    private readonly char _paddingChar;
    private readonly string _paddingDirection;

    public FixedLengthEncodingStrategy(int totalLength, int decimalPlaces, char paddingChar, string paddingDirection)
    {
        _totalLength = totalLength;
        _decimalPlaces = decimalPlaces;
        _paddingChar = paddingChar;
        _paddingDirection = paddingDirection;
    }

    public string Encode(decimal value)
    {
        string rawValue = value.ToString($"F{_decimalPlaces}");

        // Only the exact, case-sensitive string "Left" pads on the left; any other value pads on
        // the right.
        if (_paddingDirection == "Left")
        {
            // PadLeft never truncates, so a value longer than _totalLength comes back at its full
            // length.
            return rawValue.PadLeft(_totalLength, _paddingChar);
        }
        else
        {
            return rawValue.PadRight(_totalLength, _paddingChar);
        }
    }

    public decimal Decode(string encodedValue)
    {
        // With '0' as padding, zero encodes as all zeros and trims to an empty string, which
        // decimal.Parse rejects with FormatException.
        var trimmed = _paddingDirection == "Left" ? encodedValue.TrimStart(_paddingChar) : encodedValue.TrimEnd(_paddingChar);
        return decimal.Parse(trimmed);
    }
}
