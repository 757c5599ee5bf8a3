namespace tornevo.Core.ORM;

/// <summary>
/// Never is 0x5, which equals Always | OnlyIfPresent, so a Never value also tests true for those
/// two flags; Maybe is 0xA, DefIfMissing | 0x8.
/// </summary>
[Flags]
public enum DataProvision
{
    Unknown = 0x0000,
    Always = 0x0001,
    DefIfMissing = 0x0002,
    OnlyIfPresent = 0x0004,
    Never = 0x0005,

    Yes = Always | DefIfMissing,
    Maybe = 0x000A,
	No = Never
}
