using System;
using System.Linq;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests.Provider
{
    /// <summary>
    /// Shortens a stored URL: the base url of an endpoint enum member (its Common url) is replaced
    /// by the member's name in braces, e.g. "https://provider-objects.storage.example/a/b.pdf" with
    /// s3endpoint gives "{provider}/a/b.pdf"; RestorePrefix gives back the full URL.
    /// </summary>
    public static class UrlPrefixExtensions
    {
        public static string ReplacePrefix<TEnum>(this string url) where TEnum : struct, Enum
        {
            if (string.IsNullOrEmpty(url)) return url;
            foreach (var (value, attr) in EnumUtils.GetAllEnumAttrs<TEnum, CommonAttribute>())
                if (!string.IsNullOrEmpty(attr?.Url) && url.StartsWith(attr.Url, StringComparison.OrdinalIgnoreCase))
                    return "{" + value + "}" + url.Substring(attr.Url.Length);
            return url;
        }

        public static string RestorePrefix<TEnum>(this string text) where TEnum : struct, Enum
        {
            if (string.IsNullOrEmpty(text)) return text;
            foreach (var (value, attr) in EnumUtils.GetAllEnumAttrs<TEnum, CommonAttribute>())
                if (!string.IsNullOrEmpty(attr?.Url) && text.StartsWith("{" + value + "}"))
                    return attr.Url + text.Substring(value.ToString().Length + 2);
            return text;
        }
    }
}
