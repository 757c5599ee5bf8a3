/*
 * Builds a URL from a base and a set of query parameters held in a string dictionary. The
 * constructor moves any query already on the base into that dictionary, the Add and Remove methods
 * edit it fluently, and Build rejoins base and parameters, percent-encoding each key and value.
 * UrlDecode is public and shared with the query parsing in URIUtils, while encoding stays private.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace tornevo.Core.API.Utils.URI
{
    public class UrlBuilder
    {
        private string _baseUrl;
        /// <summary>
        /// Keys compare case-sensitively and are unique, so adding an existing key overwrites its
        /// value.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> _parameters;

        public UrlBuilder(string baseUrl)
        {
            if (string.IsNullOrWhiteSpace(baseUrl))
                throw new ArgumentNullException(nameof(baseUrl));

            _baseUrl = baseUrl;
            _parameters = new System.Collections.Generic.Dictionary<string, string>();
            // This must run after the dictionary is created, because it fills the dictionary and
            // trims the query off _baseUrl.
            ParseExistingParameters();
        }

        public UrlBuilder AddParameter(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
                throw new ArgumentNullException(nameof(key));
            _parameters[key] = value ?? string.Empty;
            return this;
        }

        /// <summary>
        /// A string argument binds to the non-generic overload. Other values go through ToString,
        /// and null becomes an empty value.
        /// </summary>
        public UrlBuilder AddParameter<T>(string key, T value)
        {
            return AddParameter(key, value?.ToString() ?? string.Empty);
        }

        public UrlBuilder AddParameters(System.Collections.Generic.Dictionary<string, string> parameters)
        {
            if (parameters == null)
                return this;

            foreach (var kvp in parameters)
            {
                AddParameter(kvp.Key, kvp.Value);
            }
            return this;
        }

        /// <summary>
        /// Reads every public instance property by reflection, so new { page = 2, q = "a b" }
        /// becomes page=2&amp;q=a%20b on Build. A null property value becomes an empty value.
        /// </summary>
        public UrlBuilder AddParameters(object parameters)
        {
            if (parameters == null)
                return this;

            var properties = parameters.GetType().GetProperties();
            foreach (var prop in properties)
            {
                var value = prop.GetValue(parameters);
                var key = prop.Name;
                var stringValue = value?.ToString() ?? string.Empty;
                AddParameter(key, stringValue);
            }

            return this;
        }

        public UrlBuilder RemoveParameter(string key)
        {
            _parameters.Remove(key);
            return this;
        }

        public string Build()
        {
            // With no parameters the result has no '?' at all. Otherwise each pair becomes
            // key=value in dictionary order, and an empty value still writes key=.
            if (!_parameters.Any())
                return GetBaseUrlWithoutQuery();

            string baseUrl = GetBaseUrlWithoutQuery();
            string queryString = string.Join("&", _parameters
                .Select(kvp => $"{UrlEncode(kvp.Key)}={UrlEncode(kvp.Value)}"));
            return $"{baseUrl}?{queryString}";
        }

        public override string ToString()
        {
            return Build();
        }

        private void ParseExistingParameters()
        {
            // Only the text between the first and second '?' is read as the query.
            var parts = _baseUrl.Split('?');
            if (parts.Length <= 1)
                return;
            _baseUrl = parts[0];

            var queryString = parts[1];
            var pairs = queryString.Split('&');
            
            foreach (var pair in pairs)
            {
                var kvp = pair.Split('=');
                // Pairs without exactly one '=' are dropped, so "a" and "a=b=c" vanish. A repeated
                // key keeps its last value.
                if (kvp.Length == 2)
                {
                    var key = UrlDecode(kvp[0]);
                    var value = UrlDecode(kvp[1]);
                    _parameters[key] = value;
                }
            }
        }

        private string GetBaseUrlWithoutQuery()
        {
            var queryIndex = _baseUrl.IndexOf('?');
            return queryIndex >= 0 ? _baseUrl.Split('?')[0] : _baseUrl;
        }

        /// <summary>
        /// Unreserved characters pass through. Any other char is UTF-8 encoded and each byte is
        /// written as %XX in upper-case hex, so a space becomes %20 and é becomes %C3%A9.
        /// </summary>
        private static string UrlEncode(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            var sb = new StringBuilder();

            foreach (char c in value)
            {
                if (IsUnreservedCharacter(c))
                {
                    sb.Append(c);
                }
                else
                {
                    byte[] bytes = UTF8Encoding.UTF8.GetBytes(c.ToString());
                    foreach (byte b in bytes)
                    {
                        sb.Append($"%{b:X2}");
                    }
                }
            }
            return sb.ToString();
        }

        public static string UrlDecode(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;

            // '+' is turned into a space before escapes are read, so a literal plus must arrive as
            // %2B.
            value = value.Replace("+", " ");
            var result = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < value.Length; i++)
            {
                // Both hex digits must follow the '%'. "%41" decodes to A, while "%zz" or a
                // trailing "%4" keeps the '%' as a literal byte.
                if (value[i] == '%' && i + 2 < value.Length)
                {
                    var hex = value.Substring(i + 1, 2);
                    if (byte.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out byte b))
                    {
                        result.Add(b);
                        i += 2;
                    }
                    else
                    {
                        result.Add((byte)value[i]);
                    }
                }
                else
                {
                    result.Add((byte)value[i]);
                }
            }

            // Bytes are gathered first and decoded together, so multi-byte escapes such as %C3%A9
            // form one character.
            return UTF8Encoding.UTF8.GetString(result.ToArray());
        }

        /// <summary>
        /// This is the RFC 3986 unreserved set: ASCII letters, digits and - _ . ~.
        /// </summary>
        private static bool IsUnreservedCharacter(char c)
        {
            return (c >= 'a' && c <= 'z') ||
                   (c >= 'A' && c <= 'Z') ||
                   (c >= '0' && c <= '9') ||
                   c == '-' || c == '_' || c == '.' || c == '~';
        }
    }
}
