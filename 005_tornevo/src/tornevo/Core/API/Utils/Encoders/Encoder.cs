/*
 * Forwards encoding and decoding of decimals to an interchangeable strategy object.
 */
namespace tornevo.Core.API.Utils.Encoders;

public class Encoder
{
    private IEncodingStrategy _strategy;

    public Encoder(IEncodingStrategy strategy) 
    {
        _strategy = strategy ?? throw new ArgumentNullException(nameof(strategy));
    }

    public string Encode(decimal value)
    {
        return _strategy.Encode(value);
    }

    public decimal Decode(string encodedValue)
    {
        return _strategy.Decode(encodedValue);
    }

    /// <summary>
    /// Later Encode and Decode calls use the new strategy; null is rejected here, as in the
    /// constructor, so _strategy is never null.
    /// </summary>
    public void SetStrategy(IEncodingStrategy strategy)
    {
        _strategy = strategy ?? throw new ArgumentNullException(nameof(strategy));
    }
}
