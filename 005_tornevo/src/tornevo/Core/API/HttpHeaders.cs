/*
 * Holds HTTP response headers keyed by enum values whose attribute descriptions are the header
 * names. HttpHeaderProcessor.CastHeaders reads each described header from a response into an
 * HttpHeaders of strings. CastToEnum can then parse those values into a second enum.
 * HttpResponseProcessor leaves response parsing to subclasses chosen by type parameter.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.API.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;

    /// <typeparam name="T">THeaderEnumKey</typeparam>
    public class HttpHeaders<T> : HttpHeaders<T, string> where T : struct, Enum
    {

        /// <summary>
        /// Parses each string value by enum attribute into K and keeps the same keys.
        /// </summary>
        public HttpHeaders<T, K> CastToEnum<K>() where K : struct, System.Enum
        {
            var @this = new HttpHeaders<T, K>();
            foreach (var key in this.Headers.Keys)
            {
                var g = EnumUtils.ParseByEnumAttribute<K>(Headers[key]);
                @this.Add(key, g);
            }

            return @this;
        }
    }


    public class HttpHeaders<T, K> where T : struct, Enum
    {
        /// <summary>
        /// Indexer reads throw for a key that was never added, and Add throws on a duplicate key,
        /// since both go straight to the Dictionary.
        /// </summary>
        protected Dictionary<T, K> Headers { get; set; } = new Dictionary<T, K>();

        public K this[T key]
        {
            get => Headers[key];
            set => Headers[key] = value;
        }

        /// <summary>
        /// Maps the header text to a key of T by enum attribute before the lookup.
        /// </summary>
        public K this[string key]
        {
            get => Headers[EnumUtils.ParseByEnumAttribute<T>(key)];
            set => Headers[EnumUtils.ParseByEnumAttribute<T>(key)] = value;
        }
        public List<(T, K)> ToList() => Headers.Select(x => (x.Key, x.Value)).ToList();
        public HttpHeaders<T, K> Add(T headerKey, K headerValue)
        {
            Headers.Add(headerKey, headerValue);

            return this;
        }
    }


    public abstract class HttpResponseProcessor
    {
        public abstract Result<THeaders> ProcessHeaders<THeaders, TEnum>(HttpResponseResult response)
            where THeaders : HttpHeaders<TEnum>, new()
            where TEnum : struct, Enum;

        public virtual Result<T> ProcessResponse<T>(HttpResponseResult response)
        {
            return null;
        }


        /// <summary>
        /// Builds a new P and lets it answer, so the instance this is called on plays no part; the
        /// base ProcessResponse returns null.
        /// </summary>
        public Result<T> HttpResponse<T, P>(HttpResponseResult response) where T : new() where P : HttpResponseProcessor, new()
        {
            HttpResponseProcessor hrp = new P();

            return hrp.ProcessResponse<T>(response);
        }
    }

    public class HttpHeaderProcessor : HttpResponseProcessor
    {
        public static HttpHeaders<TEnumKey> CastHeaders<TEnumKey>(HttpResponseResult response) where TEnumKey : struct, Enum
        {
            var @this = new HttpHeaders<TEnumKey>();
            foreach (var val in EnumUtils.GetAllValues<TEnumKey>())
            {
                var key = EnumUtils.GetAttrDesc(val);
                // Enum values with no description, headers the response lacks and a null header
                // collection are all skipped; each header's values are turned into one string by
                // ToText.
                if (key != null && (response.ResponseHeaders?.TryGetValues(key, out var v) ?? false))
                    @this.Add(val, v.ToText());
            }
            return @this;
        }
        public static Result<HttpHeaders<TEnumKey, TEnumValue>> CastHeaders<TEnumKey, TEnumValue>(HttpResponseResult response) where TEnumKey : struct, Enum where TEnumValue : struct, Enum
        {
            Result<HttpHeaders<TEnumKey, TEnumValue>> result = new Result<HttpHeaders<TEnumKey, TEnumValue>>();


            var hrp = CastHeaders<TEnumKey>(response);
            result.Object = hrp.CastToEnum<TEnumValue>();

            return result;
        }


        public override Result<THeaders> ProcessHeaders<THeaders, TEnum>(HttpResponseResult response)
        {
            Result<THeaders> result = new Result<THeaders>();

            var hrp = CastHeaders<TEnum>(response);
            // The cast goes through object and succeeds only when THeaders is HttpHeaders<TEnum>
            // itself.
            result.Object = (THeaders)(object)hrp;

            return result;
        }
    }
}
