namespace tornevo.Core.API.Utils
{
    public static class StringExt
    {

        public static string Truncate(this string value, int maxLength)
        {
            // Null or empty input is returned as is, and anything no longer than maxLength is
            // returned unchanged.
            if (string.IsNullOrEmpty(value)) return value;
            return value.Length <= maxLength ? value : value.Substring(0, maxLength);
        }
    }
}
