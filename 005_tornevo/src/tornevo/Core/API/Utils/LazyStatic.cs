using System;
using System.Collections.Generic;

namespace tornevo.Core.API.Utils
{
    /// <summary>
    /// Static helper class to handle lazy loading of static values using a Dictionary.
    /// </summary>
    /// <typeparam name="T">The type of the value to be lazily loaded.</typeparam>
    public static class LazyStatic<T>
    {
        /// <summary>
        /// One dictionary per closed type T, since static fields of a generic class are separate
        /// for each type argument.
        /// </summary>
        private static readonly Dictionary<string, Lazy<T>> _lazyValues = new Dictionary<string, Lazy<T>>();

        /// <summary>
        /// Gets the value keyed by the type name lazily.
        /// </summary>
        /// <param name="valueFactory">The function to create the value.</param>
        /// <returns>The lazily loaded value.</returns>
        public static T GetOrCreate(Func<T> valueFactory)
        {
            // Without an explicit key all callers for the same T share one slot, so the first
            // factory wins and later factories are ignored.
            var key = typeof(T).FullName;
            return GetOrCreate(key, valueFactory);
        }

        /// <summary>
        /// Gets the value of the specified key lazily.
        /// </summary>
        /// <param name="key">The key associated with the value.</param>
        /// <param name="valueFactory">The function to create the value.</param>
        /// <returns>The lazily loaded value.</returns>
        public static T GetOrCreate(string key, Func<T> valueFactory)
        {
            // The lock is held while the value is created, so a slow factory blocks every other
            // key for this T, and a factory that calls back into LazyStatic of the same T waits on
            // no other thread but re-enters the same lock.
            lock (_lazyValues)
            {
                if (!_lazyValues.TryGetValue(key, out var lazyValue))
                {
                    lazyValue = new Lazy<T>(valueFactory);
                    _lazyValues[key] = lazyValue;
                }

                return lazyValue.Value;
            }
        }

        /// <summary>
        /// Clears the lazily loaded value associated with the specified key.
        /// </summary>
        /// <param name="key">The key associated with the value.</param>
        public static void Clear(string key)
        {
            // After removal the next GetOrCreate runs its factory again; removing a missing key
            // does nothing.
            lock (_lazyValues)
            {
                if (_lazyValues.ContainsKey(key))
                {
                    _lazyValues.Remove(key);
                }
            }
        }

        /// <summary>
        /// Sets the value associated with the specified key.
        /// </summary>
        public static void Set( string key
                            , T value)
        {
            lock (_lazyValues)
            {
                // Replaces any pending or created value, so later GetOrCreate calls return this
                // value without running their factory.
                _lazyValues[key] = new Lazy<T>(() => value);
            }
        }
    }
}
