using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text;

namespace tornevo.Core.Caching
{
    /// <summary>
    /// Provides common static caching functionality including cache policies, trimming,
    /// clearing and cache key building.
    /// </summary>
    public class CacheCommon
    {
        /// <summary>
        /// Clears all items from the cache.
        /// </summary>
        public static void Clear()
        {
            // Keys are copied to a list first so entries are not removed while the cache is being
            // enumerated.
            var keys = Configuration.cache.Select(kvp => kvp.Key).ToList();
            foreach (var key in keys)
            {
                Configuration.cache.Remove(key);
            }
        }

        public static TimeSpan DefaultCacheSlidingExpiration { get; set; } = TimeSpan.FromMinutes(30);
        public static int MaxCacheItems { get; set; } = 10000;
        public static int CacheTrimPercentage { get; set; } = 25;

        /// <summary>
        /// Trims the cache if it exceeds a given limit, removing a random share of its items.
        /// </summary>
        public static void TrimCache(int maxItems = 10000, int percentToRemove = 25)
        {
            // Count() enumerates the whole cache, and it runs twice here, so trimming costs linear
            // time.
            if (Configuration.cache.Count() > maxItems)
            {
                int total = Configuration.cache.Count();
                // Integer division rounds down: 10001 items at 25 percent removes 2500.
                int countToRemove = total * percentToRemove / 100;

                var keys = Configuration.cache.Select(x => x.Key).ToList();
                // Ordering by fresh Guids gives a random selection, ignoring age and how recently
                // an item was used.
                var keysToRemove = keys.OrderBy(x => Guid.NewGuid()).Take(countToRemove).ToList();

                foreach (var key in keysToRemove)
                {
                    Configuration.cache.Remove(key);
                }

                if (CacheItem<object>.verboseSet)
                    Log.WriteLine($"Cache trimmed: removed {keysToRemove.Count} items");
            }
        }

        /// <summary>
        /// Computes an MD5 hash (base64) for a given normalized input string.
        /// Ensures stable, fixed-length cache keys from arbitrary queries.
        /// </summary>
        protected static string ComputeHash(string input)
        {
            using var md5 = MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);
            return Convert.ToBase64String(hashBytes);
        }

        /// <summary>
        /// Builds a canonical, sorted string representation of parameters
        /// so cache keys are deterministic (order-independent).
        /// </summary>
        protected static string BuildCanonicalParameterString(DbParameter[]? param)
        {
            if (param == null || param.Length == 0)
                return string.Empty;

            // Sorting by name makes the key independent of parameter order, so @b,@a and @a,@b
            // give the same string.
            var sortedParams = param.OrderBy(p => p.ParameterName).ToArray();
            var sb = new StringBuilder();

            foreach (var p in sortedParams)
            {
                // Null becomes the literal text NULL, so a null value and the string "NULL"
                // produce the same key.
                string valueText = p.Value == null ? "NULL" : p.Value.ToString();

                // normalize formatting for common types
                if (p.Value is DateTime dt)
                    valueText = dt.ToString("yyyy-MM-dd HH:mm:ss.fff");
                else if (p.Value is bool b)
                    valueText = b ? "1" : "0";

                sb.Append(p.ParameterName)
                  .Append('=')
                  .Append(valueText)
                  .Append(',');
            }

            // Drops the trailing comma, so "@a=1,@b=0," becomes "@a=1,@b=0".
            if (sb.Length > 0)
                sb.Length--; // remove last comma

            return sb.ToString();
        }
    }
}
