namespace tornevo.Core.ORM;

/// <summary>
/// Values are single bits, so availability (No, ReadOnly, Optional, Yes) and key kind can be
/// combined, e.g. Yes | PKey is 0x18.
/// </summary>
[Flags]
public enum APIProviderEnum
{
    Optional = 0x0004,
    Yes = 0x0008,
    No = 0x0001,
    ReadOnly = 0x0002,

    PKey = 0x0010,
    FKey = 0x0020,
    RefObject = 0x0040,
    Other = 0x0080,
}
