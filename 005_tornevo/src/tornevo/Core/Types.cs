/*
 * Contact gender, title and type enums.
 */
namespace tornevo.Core;

public enum CustomerGender
{
    None = 0,
    Male = 1,
    Female = 2
}

public enum ContactTitle
{
    None = 0,
    Dr = 1,
    Miss = 2,
    Mr = 3,
    Mrs = 4,
    Ms = 5,
    Prof = 6
}

[Flags]
public enum ContactType
{
    Male = 0,
    Female = 1,
    Company = 2,
    Internal = 3,
    None = 4,
    Private = 5,
    /// <summary>
    /// Values 0 to 5 overlap as bits (3 is Female|Company); from here on each member is one bit.
    /// </summary>
    Individual = 0x8,
    IndividualCorporate = 0x10,
    Retail = 0x20,
}
