/*
 * Converts a boxed numeric value, such as one read from a database column, into the requested
 * struct type. A null input gives default(T), and a value already of type T is unboxed directly.
 * Otherwise a fixed table of source-to-target conversions is used for long, int, decimal, double
 * and bool targets. Any pairing missing from that table yields default(T) instead of throwing.
 */
namespace tornevo.Core.API.Utils
{
    public static class SqlNumericUtils
    {
        public static T EnsureCast<T>(this object numericValue) where T : struct
        {
            T rval = default(T);

            if (numericValue == null)
            {
                return default(T);
            }

            // Unboxing needs the exact runtime type, so a boxed int cannot be cast straight to
            // long; the branches below unbox to the source type first and re-box through object.
            if (numericValue is T)
            {
                rval = (T)numericValue;
                return rval;
            }

            // Int targets use checked casts from long and uint, so 3000000000u throws
            // OverflowException instead of wrapping. Decimal sources are truncated toward zero
            // (3.9m becomes 3). A bool target is true for any nonzero source, and null-safe
            // fallbacks give default(T).
            return
                typeof(T) == typeof(long) ? (numericValue is int ? (T)(object)(long)(int)numericValue : numericValue is uint ? (T)(object)(long)(uint)numericValue : numericValue is short ? (T)(object)(long)(short)numericValue : numericValue is byte ? (T)(object)(long)(byte)numericValue : numericValue is decimal ? (T)(object)(long)(decimal)numericValue : default(T)) :
                typeof(T) == typeof(int) ? (numericValue is long ? (T)(object)checked((int)(long)numericValue) : numericValue is uint ? (T)(object)checked((int)(uint)numericValue) : numericValue is short ? (T)(object)(int)(short)numericValue : numericValue is byte ? (T)(object)(int)(byte)numericValue : numericValue is decimal ? (T)(object)(int)(decimal)numericValue : default(T)) :
                typeof(T) == typeof(decimal) ? (numericValue is double ? (T)(object)(decimal)(double)numericValue : numericValue is float ? (T)(object)(decimal)(float)numericValue : numericValue is int ? (T)(object)(decimal)(int)numericValue : numericValue is long ? (T)(object)(decimal)(long)numericValue : default(T)) :
                typeof(T) == typeof(double) ? (numericValue is float ? (T)(object)(double)(float)numericValue : numericValue is decimal ? (T)(object)(double)(decimal)numericValue : numericValue is int ? (T)(object)(double)(int)numericValue : numericValue is long ? (T)(object)(double)(long)numericValue : default(T)) :
                typeof(T) == typeof(bool) ? (numericValue is int ? (T)(object)(((int)numericValue) != 0) : numericValue is byte ? (T)(object)(((byte)numericValue) != 0) : numericValue is long ? (T)(object)(((long)numericValue) != 0) : default(T)) : default(T);

        }
    }
}
