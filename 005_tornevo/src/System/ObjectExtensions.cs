/*
 * Extension helpers for the wider program, grouped under several namespaces. The deep copy starts
 * at Copy, which creates one reference-keyed visited map. InternalCopy shallow-clones each object
 * with MemberwiseClone. CopyFields and RecursiveCopyBaseTypePrivateFields then pass every
 * non-primitive field back into InternalCopy through that same map, so shared references and
 * cycles map to a single clone. The rest of the file covers reflection-based property dumps and
 * dictionaries, formatting wrappers over ToStringExt, array deconstruction, fluent console-key
 * builders, tax amount value types, and mapping objects to and from SQS message attributes.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Amazon.DynamoDBv2.DocumentModel;
using tornevo.Core.API.Utils.Serialization;
using Tlk.API.Utils;

namespace System
{
    /// <summary>
    /// Marks a type whose instances InternalCopy replaces with null instead of cloning, both at the
    /// root and in any field that holds one.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class DontClone : Attribute
    {

    }

    /// <summary>
    /// Compares by reference but hashes with the object's own GetHashCode override. Inside
    /// ObjectExtensions the nested private comparer of the same name hides this one.
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<object>
    {
        public override bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public override int GetHashCode(object obj)
        {
            if (obj == null) return 0;
            return obj.GetHashCode();
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>
        /// Applies the step only when the condition holds (e.g. an optional filter or sort in a query chain).
        /// </summary>
        public static T ApplyIf<T>(this T source, bool condition, Func<T, T> apply) => condition ? apply(source) : source;

        /// <summary>
        /// MemberwiseClone is protected on object, so it is fetched by reflection. Invoking it
        /// yields a shallow copy of the runtime type, which already carries every primitive and
        /// string field.
        /// </summary>
        private static readonly MethodInfo CloneMethod = typeof (object).GetMethod("MemberwiseClone",
            BindingFlags.NonPublic | BindingFlags.Instance);

        /// <summary>
        /// Base types implementing any of these interfaces are skipped when private base fields are
        /// copied.
        /// </summary>
        private static Type[] IgnorePrivateForInterfaces = new Type[] { typeof(IDictionary) };
        /// <summary>
        /// Per-type cache of whether the DontClone attribute is present. It is static, so it fills
        /// across all copy calls and keeps one entry per distinct runtime type seen.
        /// </summary>
        private static Dictionary<Type, bool> TypesDontClone = new Dictionary<Type, bool>();

        /// <summary>
        /// Uses RuntimeHelpers.GetHashCode, so an object whose own GetHashCode or Equals is
        /// overridden, or changes while the copy runs, is still found by identity in the visited
        /// map.
        /// </summary>
        private class ReferenceEqualityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                if (obj == null) return 0;
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
            }
        }

        /// <summary>
        /// When set, CopyFields calls LogFieldInfo for each non-primitive field it copies.
        /// </summary>
        public static bool EnableLog { get; set; } = false;
        public static bool WriteLog { get; set; } = false;

        /// <summary>
        /// Each call gets its own visited map, so references are shared only within one copied
        /// graph. With full false, fields are not recursed and the result is a shallow clone;
        /// arrays of non-primitive elements still have their elements copied.
        /// </summary>
        public static object Copy(this object originalObject, bool full = true)
        {
            return InternalCopy(originalObject,
                new Dictionary<object, object>(new ReferenceEqualityComparer()), full);
        }

        /// <summary>
        /// Passes the object to the function and returns its result, e.g. "a:b".Split(':').Let(x => (x[0], x[1])).
        /// </summary>
        public static TResult Let<T, TResult>(this T obj, Func<T, TResult> func) => func(obj);

        public static T Copy<T>(this T original, bool full = true)
        {
            // The result is null when the object's type carries DontClone or is a delegate.
            T result = (T) Copy((object)original, full);
            return result;
        }

        /// <summary>
        /// Copy an object to destination object, only matching fields will be copied
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="source">The source object to copy from</param>
        /// <param name="destination">The destination object to copy to</param>
        public static void CopyPropertiesTo<T>(this T source, T destination)
        {
            // Copies every readable and writable public instance property declared on T, the
            // static type, not the runtime type. Values are assigned as they are, so
            // reference-typed properties end up shared between source and destination.
            if (source == null || destination == null)
            {
                throw new System.ArgumentNullException("Source or/and Destination Objects are null");
            }

            // Getting the Types of the objects
            Type typeDest = typeof(T);

            // Use the source property names to get only the public one, if you need to add only certain
            // properties, you will need to get the source type (if its a object) or import it from a
            // configuration file, or from the user input
            foreach (var srcProp in typeDest.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.CanWrite))
            {
                // copy the value from the source to the destination
                object value = srcProp.GetValue(source, null);
                srcProp.SetValue(destination, value, null);
            }

            // Remember
            // This has been done on the fly, and will be better in a different file with expaned
            // functionallity, also it has no recursion proctection or avoidance
        }

        public static T GetAsyncResult<T>(this System.Threading.Tasks.Task<T> task)
        {
            // The task is wrapped in Task.Run and the caller blocks until it finishes.
            // GetAwaiter().GetResult rethrows the task's exception directly rather than wrapped in
            // an AggregateException.
            return System.Threading.Tasks.Task.Run(() => task).GetAwaiter().GetResult();
        }

        /// <summary>
        /// True only for string and CLR primitive types such as int, bool, char and double.
        /// Decimal, DateTime, enums and other structs count as non-primitive, so InternalCopy
        /// clones them.
        /// </summary>
        public static bool IsPrimitive(this Type type)
        {
            if (type == typeof(string)) return true;
            return (type.IsValueType & type.IsPrimitive);
        }

        public static string ToDefaultMoney(this object obj)
        {
            // Uses the money format info from tornevo.Core.Field for the number formatting.
            return obj.ToDefaultString(dec: tornevo.Core.Field.fimoney);
        }

        public static string ToDefaultString(this object obj, bool tojson = false, DevExpress.Utils.FormatInfo dec = null, bool enumTextValue = false, bool intValue = true)
        {
            // Enums go to the enum-description formatter, and intValue and enumTextValue choose
            // which parts it prints. Every other value goes to the general formatter with the
            // tojson and dec options.
            var t = obj.GetType();
            if (t != null && (t.IsEnum || t.IsNullableEnum()))
                return tornevo.Core.API.Utils.ToStringExt.ToDefaultEnumDescObject(obj, true, intValue, enumTextValue);
            else return tornevo.Core.API.Utils.ToStringExt.ToDefaultString(obj, tojson, dec);
        }

        public static string ToDefaultTimestamp(this DateTime dt, bool includeMilliseconds = false)
        {
            // The two patterns differ in separator as well as precision: dash before the time when
            // milliseconds are included, underscore otherwise.
            return tornevo.Core.API.Utils.ToStringExt.FormatDateTime(dt, (includeMilliseconds) ? "yyyyMMdd-HHmmss.fff" : "yyyyMMdd_HHmmss");
        }

        public static string ToDefaultString(this DateTime dt, string format = null)
        {
            return tornevo.Core.API.Utils.ToStringExt.FormatDateTime(dt, format);
        }

        public static string ToJsonString(this object obj, JsonSettings jsettings = null)
        {
            return tornevo.Core.API.Utils.ToStringExt.ToDefaultString(obj, tojson: true, jsettings: jsettings);
        }

        public static IEnumerable<T> Union<T>(this IEnumerable<T> source, T item)
        {
            // Set union, so the item is not appended when an equal element is already present, and
            // duplicates inside the source are also dropped.
            return source.Union(Enumerable.Repeat(item, 1));
        }

        private static void CheckClonedForDiff(object originalObject, object cloneObject)
        {
            var originalObjestString = JsonConvert.SerializeObject(originalObject);
            var cloneObjestString = JsonConvert.SerializeObject(cloneObject);
        }

        private static void CopyFields(object originalObject, IDictionary<object, object> visited, object cloneObject, Type typeToReflect, bool full,
            BindingFlags bindingFlags =
                BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy,
            Func<FieldInfo, bool> filter = null)
        {
            // The default flags return public and non-public instance fields of the type,
            // including protected ones it inherits but not private fields of base types. Those are
            // handled by RecursiveCopyBaseTypePrivateFields.
            foreach (System.Reflection.FieldInfo fieldInfo in typeToReflect.GetFields(bindingFlags))
            {
                if (filter != null && filter(fieldInfo) == false) continue;
                // Primitive and string fields are skipped because MemberwiseClone already copied
                // their values.
                if (IsPrimitive(fieldInfo.FieldType)) continue;
                var originalFieldValue = fieldInfo.GetValue(originalObject);

                if (EnableLog) LogFieldInfo(fieldInfo);

                // The shared visited map means a field pointing to an object already cloned
                // receives that same clone.
                var clonedFieldValue = InternalCopy(originalFieldValue, visited, full);

                fieldInfo.SetValue(cloneObject, clonedFieldValue);
            }
        }

        private static object InternalCopy(object originalObject, IDictionary<object, object> visited, bool full)
        {
            if (originalObject == null) return null;
            var typeToReflect = originalObject.GetType();

            // The attribute lookup runs once per type, and later calls read the cached answer.
            if (!TypesDontClone.ContainsKey(typeToReflect))
                TypesDontClone.Add(typeToReflect, typeToReflect.GetCustomAttribute<DontClone>() != null);

            // This check comes before the visited lookup, so a DontClone type always comes out as
            // null.
            if (TypesDontClone[typeToReflect]) return null;
            // Strings and primitives are returned as they are. A boxed primitive or an immutable
            // string can be shared without risk of aliasing changes.
            if (IsPrimitive(typeToReflect)) return originalObject;
            if (visited.ContainsKey(originalObject)) return visited[originalObject];
            // Delegates are not copied, so event and callback fields in the clone are null.
            if (typeof(Delegate).IsAssignableFrom(typeToReflect)) return null;

            var cloneObject = CloneMethod.Invoke(originalObject, null);
            // MemberwiseClone on an array copies its element slots. For non-primitive element
            // types, each slot that ForEach visits is replaced in place with the copy of its
            // current element.
            if (typeToReflect.IsArray)
            {
                var arrayType = typeToReflect.GetElementType();
                if (IsPrimitive(arrayType) == false)
                {
                    Array clonedArray = (Array) cloneObject;
                    clonedArray.ForEach((array, indices) => array.SetValue(InternalCopy(clonedArray.GetValue(indices), visited, full), indices));
                }

            }
            // The clone is registered after array elements are copied but before fields are
            // recursed. A field that points back to this object therefore resolves to the clone.
            visited.Add(originalObject, cloneObject);
            if (full)
            {
                CopyFields(originalObject, visited, cloneObject, typeToReflect, full);
                // Fills private fields declared on base types, which the first CopyFields pass
                // cannot reach.
                RecursiveCopyBaseTypePrivateFields(originalObject, visited, cloneObject, typeToReflect, full);
            }
            return cloneObject;
        }

        static void Log(string text)
        {
        }

        static void LogFieldInfo(System.Reflection.FieldInfo fieldInfo)
        {
        }

        /// <summary>
        /// Walks the BaseType chain up to object and copies private instance fields of each base.
        /// The recursion happens first, so the most distant base is filled before nearer ones.
        /// </summary>
        static void RecursiveCopyBaseTypePrivateFields(object originalObject, IDictionary<object, object> visited, object cloneObject, Type typeToReflect, bool full)
        {
            if (typeToReflect.BaseType != null)
            {
                RecursiveCopyBaseTypePrivateFields(originalObject, visited, cloneObject, typeToReflect.BaseType, full);

                // A base type that implements IDictionary is skipped. Its private fields keep what
                // MemberwiseClone copied and so reference the same objects as the original. Bases
                // above it are still processed because the recursion already ran.
                var ignoreType = typeToReflect.BaseType.GetInterfaces().Intersect(IgnorePrivateForInterfaces).Any();
                if (ignoreType)
                    return;

                // The IsPrivate filter limits this pass to fields declared private on that base.
                // Protected and internal inherited fields were already seen by the first pass.
                CopyFields(originalObject, visited, cloneObject, typeToReflect.BaseType, full, 
                    BindingFlags.NonPublic | BindingFlags.Instance,
                    info => info.IsPrivate);
            }
        }

        public static string PropertiesToString(this object obj, int indentLevel = 0)
        {
            // The set uses the nested identity comparer, so two distinct but Equal objects are
            // both printed.
            var visited = new HashSet<object>(new ReferenceEqualityComparer());
            return PropertiesToString(obj, indentLevel, visited);
        }
        
        /// <summary>
        /// Indentation is two spaces per level. Collection items are printed two levels deeper and
        /// nested objects one level deeper. For example, at level 1, properties get 2 spaces and
        /// the items of a collection property start with 6.
        /// </summary>
        private static string PropertiesToString(object obj, int indentLevel, HashSet<object> visited)
        {
            if (obj == null)
            {
                return "null";
            }

            // Check for circular references
            if (visited.Contains(obj))
            {
                // The object is already on the current path, so printing it again would recurse
                // without end.
                return $"<circular reference to {obj.GetType().Name}>";
            }

            visited.Add(obj);

            var sb = new StringBuilder();
            var type = obj.GetType();
            string indent = new string(' ', indentLevel * 2);

            // Handle collections and arrays
            if (obj is IEnumerable enumerable && !(obj is string))
            {
                sb.AppendLine($"{indent}{type.Name}:");
                int index = 0;
                foreach (var item in enumerable)
                {
                    sb.AppendLine($"{indent}  [{index}]:");
                    sb.Append(PropertiesToString(item, indentLevel + 2, visited));
                    index++;
                }
                // The object is removed after its branch, so the set holds only the current
                // ancestry. Repeats in sibling branches print in full, and only true cycles are
                // marked.
                visited.Remove(obj);
                return sb.ToString();
            }

            // Iterate over properties
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (var prop in properties)
            {
                if (!prop.CanRead)
                {
                    continue; // Skip non-readable properties
                }

                object value;
                try
                {
                    // A getter that throws produces an "<unavailable>" line, and the dump carries
                    // on with the next property.
                    value = prop.GetValue(obj, null);
                }
                catch
                {
                    sb.AppendLine($"{indent}{prop.Name}: <unavailable>");
                    continue; // Skip properties that throw exceptions
                }


                // Non-null values whose declared type is not simple are expanded recursively.
                // Simple types and nulls print on one line with ToString.
                if (value != null && !IsSimpleType(prop.PropertyType))
                {
                    // For complex types, recursively convert
                    sb.AppendLine($"{indent}{prop.Name}:");
                    sb.Append(PropertiesToString(value, indentLevel + 1, visited));
                }
                else
                {
                    // For primitive types, strings, or null
                    sb.AppendLine($"{indent}{prop.Name}: {value?.ToString() ?? "null"}");
                }
            }

            visited.Remove(obj); // Allow the same object to appear in different branches
            return sb.ToString();
        }

        /// <summary>
        /// Decides which property types PropertiesToString prints inline. The test uses the
        /// declared property type, so a Nullable wrapper of these types is not matched.
        /// </summary>
        private static bool IsSimpleType(Type type)
        {
            return
                type.IsPrimitive ||
                type.IsEnum ||
                type.Equals(typeof(string)) ||
                type.Equals(typeof(decimal)) ||
                type.Equals(typeof(DateTime)) ||
                type.Equals(typeof(DateTimeOffset)) ||
                type.Equals(typeof(TimeSpan)) ||
                type.Equals(typeof(Guid));
        }
    }
}

namespace ArrayExtensions
{
    public static class DeconstructExtensions
    {
        /// <summary>
        /// The overloads for one to seven targets need at least that many elements and ignore any
        /// extra elements. A null or shorter array throws ArgumentException.
        /// </summary>
        public static void Deconstruct<T>(this T[] items, out T a0)
        {
            if (items == null || items.Length < 1) throw new ArgumentException("items");
            a0 = items[0];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1)
        {
            if (items == null || items.Length < 2) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2)
        {
            if (items == null || items.Length < 3) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1]; a2 = items[2];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2, out T a3)
        {
            if (items == null || items.Length < 4) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1]; a2 = items[2]; a3 = items[3];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2, out T a3, out T a4)
        {
            if (items == null || items.Length < 5) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1]; a2 = items[2]; a3 = items[3]; a4 = items[4];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2, out T a3, out T a4, out T a5)
        {
            if (items == null || items.Length < 6) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1]; a2 = items[2]; a3 = items[3]; a4 = items[4]; a5 = items[5];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2, out T a3, out T a4, out T a5, out T a6)
        {
            if (items == null || items.Length < 7) throw new ArgumentException("items");
            a0 = items[0]; a1 = items[1]; a2 = items[2]; a3 = items[3]; a4 = items[4]; a5 = items[5]; a6 = items[6];
        }

        public static void Deconstruct<T>(this T[] items, out T a0, out T a1, out T a2, out T a3, out T a4, out T a5, out T a6, out T a7)
        {
            // Unlike the other counts, this overload pads with default for missing elements. For
            // example, new[] {1, 2, 3} fills a0 to a2 and sets a3 to a7 to 0. Only a null array
            // throws.
            if (items == null) throw new ArgumentException("items");
            a0 = items.Length > 0 ? items[0] : default;
            a1 = items.Length > 1 ? items[1] : default;
            a2 = items.Length > 2 ? items[2] : default;
            a3 = items.Length > 3 ? items[3] : default;
            a4 = items.Length > 4 ? items[4] : default;
            a5 = items.Length > 5 ? items[5] : default;
            a6 = items.Length > 6 ? items[6] : default;
            a7 = items.Length > 7 ? items[7] : default;
        }

        public static void Deconstruct<T>(this T[] srcArray, out T a0, out T a1, out T a2, out T a3, out T a4, out T a5, out T a6, out T a7, out T a8, out T a9, out T a10, out T a11, out T a12, out T a13, out T a14, out T a15)
        {
            // Requires at least 16 elements; any beyond the sixteenth are ignored.
            if (srcArray == null || srcArray.Length < 16) throw new ArgumentException("srcArray");
            a0 = srcArray[0]; a1 = srcArray[1]; a2 = srcArray[2]; a3 = srcArray[3]; a4 = srcArray[4]; a5 = srcArray[5]; a6 = srcArray[6]; a7 = srcArray[7];
            a8 = srcArray[8]; a9 = srcArray[9]; a10 = srcArray[10]; a11 = srcArray[11]; a12 = srcArray[12]; a13 = srcArray[13]; a14 = srcArray[14]; a15 = srcArray[15];
        }
    }

    public static class TupleExtensions
    {
        /// <summary>
        /// Turns a homogeneous tuple into an array in item order, the reverse of the Deconstruct
        /// overloads.
        /// </summary>
        public static T[] ToArray<T>(this (T, T) tuple) => new[] { tuple.Item1, tuple.Item2 };

        public static T[] ToArray<T>(this (T, T, T) tuple) => new[] { tuple.Item1, tuple.Item2, tuple.Item3 };

        public static T[] ToArray<T>(this (T, T, T, T) tuple) => new[] { tuple.Item1, tuple.Item2, tuple.Item3, tuple.Item4 };
    }
}


namespace System
{
    public static class ObjectListsExtensions
    {
        public static IOrderedEnumerable<TSource> _ThenByDescending<TSource, TKey>(this IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            try
            {
                if (source == null) throw new Exception();
                // A null comparer makes the ordering use the default comparer for TKey, and the
                // true flag makes it descending. Ordering is deferred, so key-selector exceptions
                // surface on enumeration and are not caught here.
                return source.CreateOrderedEnumerable<TKey>(keySelector, null, true);
            }
            catch (Exception) { /* ignore */ }

            // Reached when the source is null or creating the ordering throws; the caller then
            // receives null.
            return default(IOrderedEnumerable<TSource>);
        }

        /// <summary>
        /// Converts the specified <paramref name="source"/> object into an <see cref="IDictionary<string, string>" />.
        /// </summary>
        /// <typeparam name="T">The value type of the dictionary.</typeparam>
        /// <param name="source">The source object to convert into an <see cref="IDictionary<string, string>" />.</param>
        /// <param name="removeNullValues">Optional. True to remove the dictionary entries that have null values; otherwise, false. The default is false.</param>
        /// <param name="includeInherited">Optional. True to include public inherited properties; otherwise, false. The default is true.</param>
        /// <returns>Returns an <see cref="IDictionary<string, string>" /> that contains the key-value pairs that represent the properties and values of the specified object.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="source"/> is null.</exception>
        public static IDictionary<string, string> ToDictionary(
            this object source,
            bool removeNullValues = false,
            bool includeInherited = true)
        {
            if (source == null)
            {
                throw new System.ArgumentNullException("source");
            }

            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;

            if (!includeInherited)
            {
                // DeclaredOnly restricts the properties to those declared on the runtime type
                // itself, dropping inherited ones.
                bindingFlags |= BindingFlags.DeclaredOnly;
            }

            IDictionary<string, string> dictionary = new Dictionary<string, string>();

            var properties = source.GetType().GetProperties(bindingFlags);
            foreach (var property in properties)
            {
                if (!property.CanRead)
                {
                    continue;
                }

                var val = property.GetValue(source, null);
                // Each value is formatted with ToDefaultString, so enums use their description
                // formatting. A null value stays a null string.
                var str = val?.ToDefaultString();
                if (removeNullValues && str is null)
                {
                    continue;
                }

                // Indexer assignment means that when GetProperties returns two properties with the
                // same name, the later value replaces the earlier one instead of throwing.
                dictionary[property.Name] = str;
            }

            return dictionary;
        }

        /// <summary>
        /// Not an extension method. Each pair becomes a (key, text) tuple, and null values stay
        /// null.
        /// </summary>
        public static (string Key, string Value)[] ToArray<TValue>(IDictionary<string, TValue> dict) => dict.SelectToArray(kvp => (kvp.Key, kvp.Value?.ToString()));

        public static List<T> ToTypedList<T>(this object obj)
            where T : class
        {
            // Covariance matches only sequences of reference-type elements. A List of int is not
            // an IEnumerable of object and falls through to the empty list, as does any
            // non-sequence.
            if (obj is IEnumerable<object> list)
            {
                // Elements that are not of type T are dropped rather than causing an exception.
                var typedlist = list
                    .Select(x => x as T)
                    .Where(x => x is not null)
                    .ToList();
                return typedlist;
            }
            return new List<T>();
        }
    }
}

namespace System
{
    public static class StringExtensions
    {
        public static string GetValueOrNull(this string str)
        {
            // Empty and whitespace-only strings become null; any other string is returned
            // unchanged.
            return string.IsNullOrWhiteSpace(str) ? null : str;
        }
    }
}

namespace tornevo.APIFluent
{
    public static class FluentKey
    {
        /// <summary>
        /// A KeyChar of zero on either side acts as a wildcard, so Key(ConsoleKey.A).Control()
        /// matches a pressed Ctrl+A whatever character the console reports. Key and modifiers must
        /// always match exactly.
        /// </summary>
        public static bool IsEqual(this ConsoleKeyInfo one, ConsoleKeyInfo other) =>
            (one.KeyChar == 0 || other.KeyChar == 0 || one.KeyChar == other.KeyChar)
            && one.Key == other.Key && one.Modifiers == other.Modifiers;

        // Create the main builder

        public static ConsoleKeyInfo Key(this ConsoleKey key) => default(ConsoleKeyInfo).Key(key);

        // Methods to chain up to modify its already defining state:

        public static ConsoleKeyInfo Control(this ConsoleKeyInfo keyinfo) => new ConsoleKeyInfo(
                keyinfo.KeyChar,
                keyinfo.Key,
                (keyinfo.Modifiers & ConsoleModifiers.Shift) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Alt) != 0,
                true
            );

        /// <summary>
        /// ConsoleKeyInfo is immutable, so each modifier builder rebuilds it and carries over the
        /// other two modifier flags.
        /// </summary>
        public static ConsoleKeyInfo Shift(this ConsoleKeyInfo keyinfo) => new ConsoleKeyInfo(
                keyinfo.KeyChar,
                keyinfo.Key,
                true,
                (keyinfo.Modifiers & ConsoleModifiers.Alt) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Control) != 0
            );

        public static ConsoleKeyInfo Alt(this ConsoleKeyInfo keyinfo) => new ConsoleKeyInfo(
                keyinfo.KeyChar,
                keyinfo.Key,
                (keyinfo.Modifiers & ConsoleModifiers.Shift) != 0,
                true,
                (keyinfo.Modifiers & ConsoleModifiers.Control) != 0
            );

        public static ConsoleKeyInfo KeyChar(this ConsoleKeyInfo keyinfo, char keychar) => new ConsoleKeyInfo(
                keychar,
                keyinfo.Key,
                (keyinfo.Modifiers & ConsoleModifiers.Shift) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Alt) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Control) != 0
            );

        /// <summary>
        /// This resets KeyChar to zero while keeping the modifiers. In a chain, KeyChar must come
        /// after Key, or the character is lost.
        /// </summary>
        public static ConsoleKeyInfo Key(this ConsoleKeyInfo keyinfo, ConsoleKey key) => new ConsoleKeyInfo(
                default(char),
                key,
                (keyinfo.Modifiers & ConsoleModifiers.Shift) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Alt) != 0,
                (keyinfo.Modifiers & ConsoleModifiers.Control) != 0
            );

        /// <summary>
        /// Builds a key description that starts with no key and no modifiers, holding only the
        /// given character.
        /// </summary>
        internal static ConsoleKeyInfo KeyChar(char keychar) => default(ConsoleKeyInfo).KeyChar(keychar);
    }
}

namespace tornevo.Core
{
    /// <summary>
    /// Fixes the type name to "othertaxes_mydata" and passes every other argument through to
    /// UpgExtraAmounts unchanged.
    /// </summary>
    public class UpgOtherTaxes : UpgExtraAmounts
    {
        public UpgOtherTaxes(
            string myDataCode,
            string nameGreek,
            decimal? amount = null,
            decimal? percentage = null,
            int? newcode = null,
            int? parentCode = null)
            : base("othertaxes_mydata", myDataCode, nameGreek, amount, percentage, newcode, parentCode)
        {
        }
    }

    /// <summary>
    /// Adds an optional fixed amount and an optional percentage to a list-of-values entry. The
    /// myDataCode value is passed to the base constructor in two positions.
    /// </summary>
    public class UpgExtraAmounts : UpgListOfValues
    {
        // https://www.aade.gr/sites/default/files/2025-08/typos_oloklirosis_v5.pdf
        public UpgExtraAmounts(
            string typeName,
            string myDataCode,
            string nameGreek,
            decimal? amount = null,
            decimal? percentage = null,
            int? newcode = null,
            int? parentCode = null)
            : base(myDataCode, "", newcode, parentCode, typeName, null, null, nameGreek, myDataCode)
        {
            // Both values are read-only after construction, and a null means that kind of value
            // was not given.
            Amount = amount;
            Percentage = percentage;
        }

        public decimal? Amount { get; }

        public decimal? Percentage { get; }
    }
}


namespace tornevo.Cli.Tools.Aws
{
    public static class AwsSQSUtils
    {
        /// <summary>
        /// Reflects over the public properties of T, the static type argument. Null values are left
        /// out. Only properties typed exactly int or decimal are sent as Number; all others,
        /// including nullable numbers, are sent as String via ToString.
        /// </summary>
        public static Dictionary<string, Amazon.SQS.Model.MessageAttributeValue> ToMessageAttributes<T>(T attributes)
        {
            var messageAttributes = new Dictionary<string, Amazon.SQS.Model.MessageAttributeValue>();
            // Use reflection to iterate over properties and populate the dictionary
            var properties = typeof(T).GetProperties();
            foreach (var property in properties)
            {
                var value = property.GetValue(attributes);
                if (value == null)
                {
                    continue;
                }

                // Determine the DataType based on the property type
                string dataType = property.PropertyType == typeof(int) || property.PropertyType == typeof(decimal) ? "Number" : "String";

                // Create the dictionary entry for this property
                var messageAttribute = new Amazon.SQS.Model.MessageAttributeValue
                {
                    DataType = dataType,
                    StringValue = dataType == "Number" ? Convert.ToString(value) : value.ToString()
                };

                // Add the entry to the dictionary
                messageAttributes.Add(property.Name, messageAttribute);
            }

            return messageAttributes;
        }

        /// <summary>
        /// Missing attributes leave the property at the value new T() gave it. Attributes whose
        /// DataType is neither Number nor String are ignored.
        /// </summary>
        public static T FromMessageAttributes<T>(Dictionary<string, Amazon.SQS.Model.MessageAttributeValue> messageAttributes) where T : new()
        {
            var customObject = new T();
            var properties = typeof(T).GetProperties();

            foreach (var property in properties)
            {
                if (messageAttributes.TryGetValue(property.Name, out var attributeValue))
                {
                    // Check and convert based on the attribute's DataType
                    if (attributeValue.DataType == "Number")
                    {
                        // ChangeType converts the text to the property's type, so it must parse as
                        // that type or an exception is thrown.
                        var convertedValue = Convert.ChangeType(attributeValue.StringValue, property.PropertyType);
                        property.SetValue(customObject, convertedValue);
                    }
                    else if (attributeValue.DataType == "String")
                    {
                        // Handle string or custom conversions (e.g., DateTime)
                        if (property.PropertyType == typeof(DateTime))
                        {
                            // DateTime values travel as their ToString text and are read back with
                            // DateTime.Parse, so both sides depend on the culture in effect.
                            var dateValue = DateTime.Parse(attributeValue.StringValue);
                            property.SetValue(customObject, dateValue);
                        }
                        else
                        {
                            // Any other String attribute is assigned as is, so the target property
                            // must accept a string.
                            property.SetValue(customObject, attributeValue.StringValue);
                        }
                    }
                }
            }

            return customObject;
        }
    }
}
