namespace tornevo.Core.API.ProductKeys
{
    using tornevo.Core.ORM.Model.Attributes;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Represents the possible deployment or operational environments for the application.
    /// The enum is designed with the <see cref="FlagsAttribute"/> to allow combination of multiple environments,
    /// although 'None' should always be used exclusively.
    /// </summary>
    [TypeConverter(typeof(RemoteEnvEnumTypeConverter))]
    [Flags]
    public enum RemoteEnvEnum
    {
        /// <summary>
        /// No environment is specified. This value should be used on its own and not combined with any other environment.
        /// </summary>
        [CommonKeySelections("None", "none", ConsoleKey.N)]
        None = 0x00,  // Start the sequence with 0 and increment by powers of 2 to support flagging operations

        /// <summary>
        /// Represents the local development environment where developers build and test new features.
        /// </summary>
        [CommonKeySelections("Development", "demo", ConsoleKey.D)]
        Development = 0x01,

        /// <summary>
        /// Represents the live environment where the final product is hosted and accessible to end-users.
        /// </summary>
        [CommonKeySelections("Production", "prod", ConsoleKey.P)]
        Production = 0x02,

        /// <summary>
        /// Represents a pre-production environment used for final testing and quality assurance under production-like conditions.
        /// </summary>
        [CommonKeySelections("Staging", "demo", ConsoleKey.S)]
        Staging = 0x04,  // Using hexadecimal format for clarity as we increment each flag by powers of 2
    }
}
