/*
 * Turns a decimal into a whole-number string by multiplying by a factor, and decodes by dividing
 * by it.
 */
using System.Globalization;

namespace tornevo.Core.API.Utils.Encoders;

public class ScalingEncodingStrategy : IEncodingStrategy
{
    private readonly int _scalingFactor;

    public ScalingEncodingStrategy(int scalingFactor = 100)
    {
        if (scalingFactor <= 0)
            throw new ArgumentException("Scaling factor must be positive.", nameof(scalingFactor));
        _scalingFactor = scalingFactor;
    }

    public string Encode(decimal value)
    {
        decimal scaledValue = value * _scalingFactor;
        // For example, with factor 100, 10.505 becomes 1050.5, rounds away from zero to 1051 and
        // gives "1051"; digits finer than the factor are lost.
        return Math.Round(scaledValue, 0, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture);
    }

    public decimal Decode(string encodedValue)
    {
        if (decimal.TryParse(encodedValue, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal scaledValue))
        {
            // The factor is checked to be positive in the constructor, so this division never
            // divides by zero.
            return scaledValue / _scalingFactor;
        }
        throw new FormatException("Invalid encoded value for scaling decoding.");
    }
    
}
