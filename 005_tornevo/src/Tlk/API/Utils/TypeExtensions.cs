/*
 * Tests whether a type is Nullable<T>, and whether that T is an enum; a plain enum or a reference
 * type gives false for both.
 */
using System;

namespace Tlk.API.Utils
{
    public static class TypeExtensions
    {
        public static bool IsNullable(this Type t)
        {
            var underlyingType = Nullable.GetUnderlyingType(t);
            return underlyingType != null;
        }

        public static bool IsNullableEnum(this Type t)
        {
            var u = Nullable.GetUnderlyingType(t);
            return (u != null) && u.IsEnum;
        }
    }
}
