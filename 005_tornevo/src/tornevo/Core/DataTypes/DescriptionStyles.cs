namespace tornevo.Core.DataTypes
{
    using System;

    // Define a flag enum to specify which methods to use
    [Flags]
    public enum DescriptionStyles
    {
        /// <summary>
        /// Each style is a single bit, so styles combine with | and are tested with HasFlag.
        /// </summary>
        UsePropertyNames = 1 << 0,   // Binary: 00001 - Use property names instead of descriptions.
        AsText = 1 << 1,             // Binary: 00010 - Return the description as a string.
        IncludeTypes = 1 << 2,       // Binary: 00100
        VerboseValues = 1 << 3,      // Binary: 01000
        CompactFormat = 1 << 4,      // Binary: 10000
        QuoteNames  = 1 << 5,        // Binary: 100000
        IncludePropertyName = 1 << 6, // Binary: 1000000
        SkipPropertyNames = 1 << 7,  // Binary: 10000000
        UseDescription = 1 << 8,     // Binary: 100000000
        IgnoreEnumIntValue = 1 << 9, // Binary: 1000000000 - Ignore enum integer values
        Full = 1 << 10,
        CONDITION = 1 << 11,
        CONDITIONS = 1 << 12,
        SHOW_SPECIFIC_CONDITIONS = 1 << 13,

        /// <summary>
        /// Default is AsText | VerboseValues | QuoteNames, which is 2 | 8 | 32 = 42.
        /// </summary>
        Default = AsText | VerboseValues | QuoteNames, // Binary: 101010
    }
}
