/*
 * Maps a method name in any letter case to its HttpMethods value; names other than the six listed
 * give HttpMethods.None.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.ORM.Model.Attributes;
    using System;

    public static class HttpMethodsUtils
    {
        public static HttpMethods FromText(string text)
        {
            // A null text throws on ToLower.
            return text.ToLower() switch
            {
                "get" => HttpMethods.GET,
                "post" => HttpMethods.POST,
                "put" => HttpMethods.PUT,
                "patch" => HttpMethods.PATCH,
                "delete" => HttpMethods.DELETE,
                "head" => HttpMethods.HEAD,
                _ => HttpMethods.None
            };
        }
    }
}
