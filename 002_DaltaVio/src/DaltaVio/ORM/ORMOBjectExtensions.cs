/*
 * Extension checks on a Type: whether it is a Nullable<T>, and whether that Nullable wraps an
 * enum.
 */
using System;

namespace DaltaVio.ORM
{
    public static class ORMOBjectExtensions
    {
        public static bool IsNullable(this Type t)
        {
            Type u = Nullable.GetUnderlyingType(t);
            return (u != null);
        }

        public static bool IsNullableEnum(this Type t)
        {
            Type u = Nullable.GetUnderlyingType(t);
            return (u != null) && u.IsEnum;
        }
    }
}
