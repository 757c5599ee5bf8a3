namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Specifies common size categories, typically used for digest or hash sizes.
    /// </summary>
    public enum SizeCategory
    {
        /// <summary>
        /// Represents a small size, typically for less secure or smaller digests (e.g., 16 bits, used historically for SHA-1).
        /// </summary>
        Small = 1 << 4,  // 16

        /// <summary>
        /// Represents a medium size, commonly used for modern standards (e.g., 64 bits, standard for SHA-256).
        /// </summary>
        Medium = 1 << 6, // 64

        /// <summary>
        /// Represents a large size, used for higher security levels (e.g., 256 bits, used in SHA-512).
        /// </summary>
        Large = 1 << 8,  // 256

        /// <summary>
        /// Represents an extra large size, often used in special cases requiring very high security (e.g., 1024 bits).
        /// </summary>
        ExtraLarge = 1 << 10  // 1024
    }
}
