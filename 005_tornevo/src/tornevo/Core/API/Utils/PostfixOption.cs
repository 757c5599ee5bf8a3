/*
 * Postfix styles: none, default, underscore, parentheses, four-digit number or hex, date-time, or
 * date.
 */
namespace tornevo.Core.API.Utils
{
    public enum PostfixOption
    {
        None,
        Default,
        Underscore,
        Parentheses,
        FourDigitNumber,
        FourDigitHex,
        DateTime,
        Date
    }
}
