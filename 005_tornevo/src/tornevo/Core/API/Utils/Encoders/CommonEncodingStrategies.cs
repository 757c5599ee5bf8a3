namespace tornevo.Core.API.Utils.Encoders
{
    using System.ComponentModel;

    /// <summary>
    /// Represents commonly used encoding strategies.
    /// </summary>
    public enum CommonEncodings
    {
        /// <summary>
        /// Scales the numeric value by a scale factor of 100 and removes decimal points.
        /// </summary>
        [Description("Scales the numeric value by a specified factor and removes decimal points.")]
        ScaleAndRemoveDecimal = 1,

        /// <summary>
        /// Retains decimal places by scaling the value by 100, truncating to two decimal places, and removing decimal points.
        /// </summary>
        [Description("Retains a specified number of decimal places without scaling.")]
        RetainDecimalPlaces = 2,

        /// <summary>
        /// Encodes the numeric value into a fixed-length string with left padding to ensure a total length of 12 characters.
        /// </summary>
        [Description("Encodes the numeric value into a fixed-length string with left padding.")]
        FixedLengthLeftPadded = 3,

        /// <summary>
        /// Retains decimal points and pads the string on the right to achieve a fixed total length, followed by a '.' and two zeros.
        /// </summary>
        [Description("Retains decimal points and pads the string on the right to achieve a fixed total length.")]
        FixedLengthRightPaddedDecimal = 4,

        /// <summary>
        /// Retains decimal points and pads the string with asterisks on the left to achieve a fixed total length,
        /// followed by a '.' and two zeros.
        /// </summary>
        [Description("Retains decimal points and pads the string with asterisks on the left to achieve a fixed total length.")]
        FixedLengthLeftAsteriskPaddedDecimal = 5,
    }

    /// <summary>
    /// Enumerates the types of encoding strategies.
    /// </summary>
    public enum EncodingType
    {
        /// <summary>
        /// Scaling encoding strategy type.
        /// </summary>
        Scaling,

        /// <summary>
        /// Decimal retention encoding strategy type.
        /// </summary>
        DecimalRetention,

        /// <summary>
        /// Fixed length encoding strategy type.
        /// </summary>
        FixedLength,

        /// <summary>
        /// Right padded decimal encoding strategy type.
        /// </summary>
        RightPaddedDecimal,

        /// <summary>
        /// Left asterisk padded decimal encoding strategy type.
        /// </summary>
        LeftAsteriskPaddedDecimal,
    }
}
