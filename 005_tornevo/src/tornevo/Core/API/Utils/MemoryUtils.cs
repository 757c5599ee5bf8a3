using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace tornevo.Core.API.Utils
{
    public static class MemoryUtils
    {
        /// <summary>
        /// A rough estimate from instance fields only; object headers, padding, arrays and
        /// collection internals are not counted.
        /// </summary>
        public static double CalculateSizeInMB<T>(List<T> list)
        {
            long sizeInBytes = 0;

            foreach (T item in list)
            {
                // Shared or cyclic references are counted on each visit, and a cycle recurses
                // until the stack overflows.
                sizeInBytes += GetObjectSize(item);
            }

            return sizeInBytes / (1024.0 * 1024.0);
        }

        static long GetObjectSize<T>(T obj)
        {
            if (obj == null)
                return 0;

            long size = 0;
            Type objType = obj.GetType();

            foreach (FieldInfo field in objType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                size += GetFieldSize(field, obj);
            }

            return size;
        }

        static long GetFieldSize(FieldInfo field, object obj)
        {
            object value = field.GetValue(obj);

            if (value == null)
                return 0;

            // Order matters: DateTime must be checked before the generic struct branch, since
            // Marshal.SizeOf throws for types that have no marshalled layout.
            if (field.FieldType == typeof(DateTime))
            {
                // For DateTime fields, use a fixed size of 8 bytes
                return 8;
            }
            else if (field.FieldType.IsValueType && !field.FieldType.IsPrimitive && !field.FieldType.IsGenericType)
            {
                // For non-primitive value types, use the Marshal class to get the size
                return Marshal.SizeOf(field.FieldType);
            }
            else if (field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // For nullable value types, check if it's DateTime and use fixed size
                Type underlyingType = Nullable.GetUnderlyingType(field.FieldType);
                if (underlyingType == typeof(DateTime))
                {
                    return 8;
                }
                else
                {
                    return underlyingType != null ? Marshal.SizeOf(underlyingType) : 0;
                }
            }
            else if (field.FieldType == typeof(string))
            {
                // For string fields, assume each character is 2 bytes
                return ((string)value).Length * 2;
            }
            else if (field.FieldType.IsClass)
            {
                // For reference types, recursively get the size of the object
                return GetObjectSize(value);
            }

            // Primitive fields such as int or double fall through here and count as zero.
            return 0;
        }
    }
}
