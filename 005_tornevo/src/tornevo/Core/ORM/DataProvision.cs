namespace tornevo.Core.ORM;

/// <summary>
/// Never is 0x5, which equals Always | OnlyIfPresent, so a Never value also tests true for those
/// two flags; Maybe is 0xA, DefIfMissing | 0x8.
/// </summary>
[Flags]
public enum DataProvision
{
    Unknown = 0x0000,
    Default = Unknown,
    Always = 0x0001,
    DefIfMissing = 0x0002,
    OnlyIfPresent = 0x0004,
    Never = 0x0005,

    Yes = Always | DefIfMissing,
    Maybe = 0x000A,
	No = Never,

    // What the value is to the exchange (read back, shown, generated...); bits above Never and Maybe,
    // so they set none of the Always, DefIfMissing or OnlyIfPresent bits.
    Readonly = 0x0010,
    All = 0x0020,
    Number = 0x0040,
    VATNumber = 0x0080,
    OrganizationMandatoryValue = 0x0100,
    Display = 0x0200,
    Recieve = 0x0400,
    Get = 0x0800,
    Hidden = 0x1000,
    Generated = 0x2000,
    ReadMulti = 0x4000,
    Mandatory = 0x8000,
}
