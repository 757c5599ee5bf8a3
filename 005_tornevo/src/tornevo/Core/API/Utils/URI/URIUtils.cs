/*
 * Manipulates URL strings. Query parameters are added through UrlBuilder, path segments are
 * appended by rebuilding the URL from its parsed parts, and query strings are extracted and split
 * into decoded key/value lists. Methods that can fail on bad input return Result objects.
 * ParseUrlQueryString chains GetUrlQuery into ParseQueryString, and ParseQueryStringSingleValue
 * reduces the parsed lists to one value per key, where the last value wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Utils.URI
{
    /// <summary>
    /// Provides utility methods for working with URI's.
    /// </summary>
    public static class URIUtils
    {
        /// <summary>
        /// An existing parameter with the same key, matched case-sensitively by UrlBuilder, is
        /// replaced, and Build re-encodes the whole query.
        /// </summary>
        public static string AddQueryParameter(this string url, string key, string value)
        {
            return new UrlBuilder(url).AddParameter(key, value).Build();
        }
        public static string AddQueryParameters(this string url, Dictionary<string, string> parameters)
        {
            return new UrlBuilder(url).AddParameters(parameters).Build();
        }
        public static string AddQueryParameters(this string url, object parameters)
        {
            return new UrlBuilder(url).AddParameters(parameters).Build();
        }
        public static string AddPath(this string url, string pathSegment)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(nameof(url));
            if (string.IsNullOrWhiteSpace(pathSegment))
                return url;

            var uri = new Uri(url, UriKind.Absolute);
            var cleanedPath = pathSegment.Trim();
            if (!cleanedPath.StartsWith("/"))
            {
                cleanedPath = "/" + cleanedPath;
            }

            // Trimming the trailing slash here, and forcing a leading slash on the segment above,
            // leaves exactly one separator between them.
            var currentPath = uri.AbsolutePath.TrimEnd('/');
            var newPath = currentPath + cleanedPath;
            var port = uri.IsDefaultPort ? "" : $":{uri.Port}";
            return uri.Scheme + "://" + uri.Host + port + newPath + uri.Query;
        }
        /// <summary>
        /// A single string argument binds to the other overload. Here blank segments are skipped
        /// and each remaining segment re-parses the result, so "a", "b" appends /a/b.
        /// </summary>
        public static string AddPath(this string url, params string[] pathSegments)
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentNullException(nameof(url));

            if (pathSegments == null || pathSegments.Length == 0)
                return url;

            string result = url;
            foreach (var path in pathSegments)
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    result = result.AddPath(path);
                }
            }
            return result;
        }


        public static Result<string> CreateUrl(string endpoint, string url)
        {
            var baseUri = new Uri(endpoint);
            var absoluteUri = new Uri(baseUri, url);

            return  NormalizeURL(absoluteUri.ToString());
        }
        public static Result<string> GetUrlQuery(string url, UriKind? urikind = UriKind.RelativeOrAbsolute)
        {
            // A null url returns null rather than a Result.
            if (url == null)
                return null!;
            var result = new Result<string>();
            if (Uri.TryCreate(url, urikind.Value, out var uri))
            {
                // Absolute URIs use Uri.Query. For relative ones the fragment is cut off and
                // everything after the first '?' is taken, so "/a?x=1&y=2#f" gives "x=1&y=2", and
                // a url without '?' gives an empty string.
                var query = uri.IsAbsoluteUri ? uri.Query : url.Split('#')[0].Split('?', 2).Skip(1).FirstOrDefault();
                result.Object = (query ?? String.Empty).Trim().TrimStart('?');
            }
            else
                result.AddError("Not a valid uri " + url);
            return result;
        }
        public static Result<string> NormalizeURL(this string url) 
        {
            var r = new Result<string>();
            r.Execute(() => {
                var uri = new Uri(url, UriKind.Absolute);
                var port = uri.IsDefaultPort ? "" : $":{uri.Port}";
                // Replace makes a single left-to-right pass, so "//a" in the path becomes "/a" but
                // "///" becomes "//". User info and the fragment are not copied.
                r.Object = uri.Scheme + "://" + uri.Host + port + uri.AbsolutePath.Replace("//", "/") + uri.Query;
            } );
            return r;
        }
        public static Result<Dictionary<string, List<string>>?> ParseQueryString(string? queryString)
        {
            var r = new Result<Dictionary<string, List<string>>?>();
            r.Execute(() => {
                // Blank input yields an empty dictionary that compares keys case-sensitively,
                // unlike the one built when there is a query to parse.
                if (string.IsNullOrWhiteSpace(queryString))
                {
                    r.Object = new Dictionary<string, List<string>>();
                }
                else
                {
                    // Remove leading '?' if present
                    var cleanedQuery = queryString.TrimStart('?');
                    var result = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

                    // Split by '&' for key-value pairs
                    var pairs = cleanedQuery.Split('&');

                    foreach (var pair in pairs)
                    {
                        if (string.IsNullOrWhiteSpace(pair))
                            continue;

                        // Splitting only at the first '=' keeps any later '=' in the value:
                        // "k=a=b" gives k → "a=b", and "flag" with no '=' gives flag → an empty
                        // string.
                        var parts = pair.Split(new char[] { '=' }, 2);
                        if (parts.Length == 0)
                            continue;

                        var key = UrlBuilder.UrlDecode(parts[0]);
                        var value = parts.Length == 2 ? UrlBuilder.UrlDecode(parts[1]) : string.Empty;

                        // Keys ignore case and values accumulate in input order, so "a=1&A=2"
                        // gives a → [1, 2].
                        if (!result.ContainsKey(key))
                        {
                            result[key] = new List<string>();
                        }
                        result[key].Add(value);
                    }

                    r.Object= result;
                }
            });
            return r;
        }

        /// <summary>
        /// By convention If a url have keys with multiple values take the latest
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        public static Result<Dictionary<string, string>?> ParseQueryStringSingleValue(string? queryString)
        {
            var r= new Result< Dictionary<string, string> ?>();
            var queryStringValues = ParseQueryString(queryString);
            if (r.Check(queryStringValues).HasErrors)
                return r;
            // Takes the last value for each key, so "a=1&a=2" gives a → "2". The source keys are
            // already unique under the ignore-case comparer, so this case-sensitive dictionary
            // meets no duplicates.
            r.Object = queryStringValues.Object.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.LastOrDefault() ?? string.Empty);
            return r;
        }
        public static Result<Dictionary<string, List<string>>?> ParseUrlQueryString(this string url)
        {
            var r=new Result<Dictionary<string, List<string>>?>();
            // The query is extracted first, so either a full URL or a relative path can be passed.
            // Its errors end the call through r; on success the parse result is returned directly.
            var queryResult = GetUrlQuery(url);
            if (r.Check(queryResult).HasErrors)
                return r;
            return ParseQueryString(queryResult.Object);

        }

    }
}
