/*
 * AM/PM designator choices mapped to .NET format specifiers; each specifier is shared by two
 * names.
 */
namespace tornevo.Core.API.Utils
{
    public enum AmPmFormat
    {
        [DTFormat("tt")]
        tt,
        [DTFormat("tt")]
        Lowercase,
        [DTFormat("t")]
        t,
        [DTFormat("t")]
        SingleLowercase
    }
}
