/*
 * Lets string.IsNullOrWhiteSpace be called as an extension, also on a null reference.
 */
namespace tornevo.Core.API.Utils
{
    public static class StringExt
    {

        public static bool IsNullOrWhiteSpace(this string value) => string.IsNullOrWhiteSpace(value);
    }
}
