namespace tornevo.Core.API.Utils.Encoders
{
    /// <summary>
    /// Defines a strategy for encoding and decoding numeric values into string representations.
    /// </summary>
    public interface IEncodingStrategy
    {
        /// <summary>
        /// Encodes the specified numeric value into its string representation based on the encoding strategy.
        /// </summary>
        /// <param name="value">The numeric value to encode.</param>
        /// <returns>The encoded string representation of the numeric value.</returns>
        string Encode(decimal value);

        /// <summary>
        /// Decodes the specified string representation back into its original numeric value based on the encoding strategy.
        /// </summary>
        /// <param name="encodedValue">The encoded string representation to decode.</param>
        /// <returns>The original numeric value represented by the encoded string.</returns>
        decimal Decode(string encodedValue);
    }
}
