/*
 * Wraps one entry of the shared Program.cache: the key is derived from a query and its parameters,
 * GetOrFalse loads the stored value into CachedValue, and Set writes a new value under the same
 * key, so the key must be set before either call.
 */
using DaltaVio.ORM;
using System;
using System.Linq;

namespace DaltaVio.Caching
{
    public class CacheItem<T> where T : class
    {
        public static bool verboseGet = false;
        public static bool verboseSet = false;

        /// <summary>
        /// String that identifies the objects in the cache
        /// </summary>
        private string cachekey;
        public string Key
        {
            get { return cachekey; }
            set { cachekey = value; }
        }

        private T cachedvalue;
        public T CachedValue
        {
            get { return cachedvalue; }
            set { cachedvalue = value; }
        }

        public void SetKeyFromQuery(string query, System.Data.Common.DbParameter[] param)
        {
            Key = query;
            if (param != null && param.Length > 0)
                Key += "||" + string.Join(",", param.Select(p => p.ParameterName + "=" + p.Value).ToList());

            // Example: "SELECT *\nFROM t" with parameter @id=5 becomes "select * from t||@id=5";
            // because of the lowercasing, queries that differ only in letter case share one entry.
            Key = Key.ToLower().Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
        }
        internal bool GetOrFalse()
        {
            // The as-cast turns both a missing entry and a value of another type into null, and
            // either one counts as a miss.
            CachedValue = Program.cache.Get(Key, null) as T;

            if (CachedValue != null)
            {

                if (verboseGet)
                    Utils.WriteLine("=> " + Key, true);
                return true;
            }
            else
                return false;


        }

        internal void Set(T value)
        {
            CachedValue = value;
            // Every entry gets a new CacheItemPolicy with no expiration properties set.
            Program.cache.Set(Key, value, new System.Runtime.Caching.CacheItemPolicy(), null);
            if (verboseSet)
                PrintAllKeys();
        }

        private void PrintAllKeys()
        {
            int i = 0;
            Program.cache.OrderBy(p => p.Key).ToList().ForEach(p => Utils.WriteLine((++i) + ": " + p.Key, true));
            Utils.WriteLine("", true);
        }
    }
}
