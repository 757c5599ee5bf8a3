/*
 * Extension that tells whether a type is one of the eleven built-in numeric types, or a nullable
 * of one, and caches each answer per type in a concurrent dictionary so repeated checks skip the
 * type-code lookup.
 */
using System;
using System.Collections.Concurrent;

namespace tornevo.Core.API.Utils.Reflection
{
    public static class NumericTypeUtils
    {
        // Thread-safe cache for type checks
        private static readonly ConcurrentDictionary<Type, bool> _numericCache = new();

        /// <summary>
        /// Checks if a type is a numeric type (uses cached results).
        /// </summary>
        public static bool IsNumeric(this Type type)
        {
            // Null is answered here, before the cache, because the dictionary cannot take a null
            // key.
            if (type == null)
                return false;

            return _numericCache.GetOrAdd(type, t =>
            {
                // Unwraps Nullable<T>, so int? is judged as int and returns true.
                var underlyingType = Nullable.GetUnderlyingType(t) ?? t;
                // GetTypeCode gives an enum its underlying integer's code, so enum types also
                // return true; char, bool, string and other types fall to false.
                return Type.GetTypeCode(underlyingType) switch
                {
                    TypeCode.SByte or
                    TypeCode.Byte or
                    TypeCode.Int16 or TypeCode.UInt16 or
                    TypeCode.Int32 or TypeCode.UInt32 or
                    TypeCode.Int64 or TypeCode.UInt64 or
                    TypeCode.Single or
                    TypeCode.Double or
                    TypeCode.Decimal => true,
                    _ => false
                };
            });
        }
    }
}
