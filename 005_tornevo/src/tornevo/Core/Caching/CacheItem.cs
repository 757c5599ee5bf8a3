using System.Runtime.Caching;
using tornevo.Core.API.Utils;
using static tornevo.Core.API.Utils.SqlTextUtils;

namespace tornevo.Core.Caching
{
    /// <summary>
    /// Wraps one cache entry; Key must be set, for example through SetKeyFromQuery, before
    /// GetOrFalse or Set are called.
    /// </summary>
    public class CacheItem<T> : CacheCommon where T : class
    {
        public static bool verboseGet = false;
        public static bool verboseSet = false;
        public string? Key { get; private set; }
        public T? CachedValue { get; set; }

        /// <summary>
        /// Build a cache key from a SQL query + parameters.
        /// The key includes the query hash and the parameter list to ensure uniqueness.
        /// </summary>
        public void SetKeyFromQuery(string query, System.Data.Common.DbParameter[]? param)
        {
            string normalized = NormalizeQueryForKey(query);
            string paramDescriptor = BuildCanonicalParameterString(param);

            // The "||" separator is only added when there are parameters, so a query without
            // parameters hashes its normalized text alone.
            string rawKey = normalized;
            if (!string.IsNullOrEmpty(paramDescriptor))
                rawKey += "||" + paramDescriptor;

            // The MD5 hash in base64 is always 24 characters, so every key is "Query_" plus 24
            // characters.
            Key = $"Query_{ComputeHash(rawKey)}";
        }

        /// <summary>
        /// Get a cache item by key, if not found return false.
        /// </summary>
        public bool GetOrFalse()
        {
            // The 'as T' cast means an entry of another type reads as a miss, and so does a stored
            // null.
            CachedValue = Configuration.cache.Get(Key) as T;
            if (CachedValue != null)
            {
                if (verboseGet) Log.WriteLine("=> " + Key);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Async wrapper around GetOrFalse.
        /// </summary>
        public async Task<bool> GetOrFalseAsync()
        {
            // Task.Run only moves the synchronous lookup to the thread pool; no I/O is awaited.
            return await Task.Run(() => GetOrFalse());
        }

        /// <summary>
        /// Set a cache value with optional sliding expiration.
        /// </summary>
        public void Set(T value, TimeSpan? slidingExpiration = null)
        {
            CachedValue = value;

            // Memory cache (supports sliding expiration)
            CacheItemPolicy policy = new CacheItemPolicy();
            // An explicit expiration wins; if DefaultCacheSlidingExpiration is zero or negative,
            // the item gets no sliding expiration.
            if (slidingExpiration.HasValue)
                policy.SlidingExpiration = slidingExpiration.Value;
            else if (DefaultCacheSlidingExpiration > TimeSpan.Zero)
                policy.SlidingExpiration = DefaultCacheSlidingExpiration;

            Configuration.cache.Set(Key, value, policy);

            // Printing enumerates and sorts every key, so verboseSet makes each Set cost linear
            // time.
            if (verboseSet) PrintAllKeys();

        }

        /// <summary>
        /// Async wrapper around Set.
        /// </summary>
        public async Task SetAsync(T value, TimeSpan? slidingExpiration = null)
        {
            await Task.Run(() => Set(value, slidingExpiration));
        }

        /// <summary>
        /// Get multiple cache items by keys at once.
        /// Useful to check cache availability for a batch of items.
        /// </summary>
        public static Dictionary<string, T> GetMultiple(IEnumerable<string> keys)
        {
            Dictionary<string, T> result = new();
            foreach (string key in keys)
            {
                T? cached = Configuration.cache.Get(key) as T;
                if (cached != null)
                    result[key] = cached;
            }
            return result;
        }

        /// <summary>
        /// Set multiple cache items at once.
        /// </summary>
        public static void SetMultiple(Dictionary<string, T> items, TimeSpan? slidingExpiration = null)
        {
            // One policy object is shared by every item set in this batch.
            CacheItemPolicy policy = new CacheItemPolicy();
            if (slidingExpiration.HasValue)
                policy.SlidingExpiration = slidingExpiration.Value;
            else if (DefaultCacheSlidingExpiration > TimeSpan.Zero)
                policy.SlidingExpiration = DefaultCacheSlidingExpiration;

            foreach (var kvp in items)
                Configuration.cache.Set(kvp.Key, kvp.Value, policy);
        }

        /// <summary>
        /// Remove a single cached item by its key.
        /// </summary>
        public static void Remove(string key)
        {
            Configuration.cache.Remove(key);
        }

        private void PrintAllKeys()
        {
            int index = 0;
            Configuration
                .cache
                .OrderBy(p => p.Key).ToList()
                .ForEach(p => Log.WriteLine((++index) + ": " + p.Key));
            Log.WriteLine("");

        }
    }
}
