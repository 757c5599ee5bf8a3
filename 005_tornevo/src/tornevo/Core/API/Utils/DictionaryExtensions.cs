/*
 * Extension helpers for Dictionary: copying entries, key lookups that can ignore case, filling an
 * object's public properties from a string-keyed map, rendering entries as "key: value" text,
 * flattening values, and merging collection-valued dictionaries key by key. The case-insensitive
 * lookups hand the comparison to TextUtils.EqNoCase or IndexOfNoCase with the casesensible flag,
 * and To<T> relies on DateUtils.TryParseAllDates for date properties.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

namespace tornevo.Core.API.Utils
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// With overwrite true, source values replace existing ones; with false, a key already in
        /// target keeps its value.
        /// </summary>
        public static void AddRange<TKey, TValue>(this Dictionary<TKey, TValue> target, Dictionary<TKey, TValue> source, bool overwrite = true)
        {
            foreach (var kvp in source)
                if (overwrite || !target.ContainsKey(kvp.Key))
                    target[kvp.Key] = kvp.Value;
        }

        /// <summary>
        /// Scans every entry instead of hashing, so keys that differ only in case, such as "Id" and
        /// "ID", each contribute a value; a null key yields an empty array and false.
        /// </summary>
        public static bool TryGetValuesNocase<TValue>(this Dictionary<string, TValue> dictionary, string key, out TValue[] values, bool casesensible = false)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (key == null)
            {
                values = Array.Empty<TValue>();
                return false;
            }

            var l = new List<TValue>();
            foreach (var kvp in dictionary)
                if (TextUtils.EqNoCase(kvp.Key, key, casesensible))
                    l.Add(kvp.Value);

            values = l.ToArray();
            return values.Length > 0;
        }

        public static bool TryGetValueNocase<TValue>(this Dictionary<string, TValue> dictionary, string key, [MaybeNullWhen(false)] out TValue value, bool casesensible = false)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            if (key == null)
            {
                value = default;
                return false;
            }

            // An exact hash lookup is tried first; only when it misses and casesensible is false
            // are the keys scanned with IndexOfNoCase.
            if (dictionary.TryGetValue(key, out value))
                return true;
            
            if (casesensible)
            {
                value = default;
                return false;
            }

            var index = dictionary.Keys.IndexOfNoCase(key, casesensible);
            if (index >= 0)
            {
                // ElementAt walks the key collection to the position IndexOfNoCase reported, so
                // both rely on the same enumeration order of Keys.
                var actualKey = dictionary.Keys.ElementAt(index);
                value = dictionary[actualKey];
                return true;
            }

            value = default;
            return false;
        }

        /// <summary>
        /// Sets each public instance property whose name matches a key exactly, since GetProperty
        /// is case-sensitive here; unknown or read-only properties are skipped.
        /// </summary>
        public static T To<T>(this Dictionary<string, object> dict) where T : new()
        {
            var obj = new T();
            foreach (var kvp in dict)
            {
                var propertyInfo = typeof(T).GetProperty(kvp.Key, BindingFlags.Instance | BindingFlags.Public);
                if (propertyInfo == null || !propertyInfo.CanWrite) continue;

                object? convertedValue = null;
                var value = kvp.Value;

                // Check for DateTime: if the target property is a DateTime and the value is a string,
                // attempt to parse it using our multiple-format parsing method.
                var targetType = Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType;
                // For DateTime properties a string value goes through TryParseAllDates, while a
                // non-string becomes null there and fails to parse; a failed or default result
                // leaves convertedValue null so the generic conversion below runs.
                if (targetType == typeof(DateTime) || targetType == typeof(DateTime?))
                {
                    var parseResult = DateUtils.TryParseAllDates(value as string);
                    DateTime parsedDate = default;
                    if (parseResult.Finished && (
                        parsedDate = parseResult.Object.Item1) != default(DateTime))
                    {
                        convertedValue = parsedDate;
                    }
                }

                // If not converted as DateTime, proceed with the generic conversion.
                if (convertedValue == null)
                {
                    // Convert.ChangeType targets the underlying type, so "5" fills an int?
                    // property; a value it cannot convert throws and stops the whole mapping.
                    convertedValue = kvp.Value == null
                        ? null
                        : Convert.ChangeType(value, targetType);
                }

                propertyInfo.SetValue(obj, convertedValue, null);
            }
            return obj;
        }

        // Comvert Methods
        public static IEnumerable<string> ToMdTextList<T>(this Dictionary<string, T> dict) => dict.ToTextList("**{0}**");

        public static string ToTextLines<T>(this Dictionary<string, T> dict, string? keyFormat = null)
            => dict.ToTextList(keyFormat).ToTextLines();

        /// <summary>
        /// Returns null rather than an empty sequence for a null or empty dictionary; lines are
        /// produced lazily, formatting each key through keyFormat when given. ToMdTextList passes
        /// "**{0}**", giving lines like "**Count**: 3".
        /// </summary>
        public static IEnumerable<string>? ToTextList<T>(this Dictionary<string, T> dict, string? keyFormat = null)
        {
            if (dict == null || dict.Count == 0)
                return null;

            return dict.Select(kvp => $"{(keyFormat != null ? string.Format(keyFormat, kvp.Key) : kvp.Key)}: {kvp.Value}");
        }

        // Merge Methods
        public static IEnumerable<TElement> ToValues<TKey, TElement>(this Dictionary<TKey, TElement> dictionary, bool distinctOnly = false)
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            // Returns the values themselves; distinctOnly removes duplicates with the default
            // equality comparer.
            var result = dictionary.Values.Select(collection => collection);
            return distinctOnly ? result.Distinct() : result;
        }

        public static IEnumerable<TElement> ToValues<TKey, TElement, TCollection>(this Dictionary<TKey, TCollection> dictionary, bool distinctOnly = false) where TCollection : IEnumerable<TElement>
        {
            if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));

            // Flattens collection values into one sequence in dictionary order: {a: [1, 2], b:
            // [2]} gives 1, 2, 2, or 1, 2 with distinctOnly.
            var result = dictionary.Values.SelectMany(collection => collection);
            return distinctOnly ? result.Distinct() : result;
        }

        public static TElement[] ToValuesArray<TKey, TElement>(this Dictionary<TKey, TElement[]> dictionary, bool distinctOnly = false)
            => ToValues<TKey, TElement, TElement[]>(dictionary, distinctOnly).ToArray();

        public static List<TElement> ToValuesList<TKey, TElement>(this Dictionary<TKey, List<TElement>> dictionary, bool distinctOnly = false)
            => ToValues<TKey, TElement, List<TElement>>(dictionary, distinctOnly).ToList();

        /// <summary>
        /// Builds a new dictionary over the union of both key sets, target keys first. For each
        /// key, target items precede source items and a null collection counts as empty. With a
        /// ToList factory, {a: [1]} and {a: [2], b: [3]} merge into {a: [1, 2], b: [3]}.
        /// </summary>
        public static Dictionary<TKey, TCollection> Merge<TKey, TElement, TCollection>(this Dictionary<TKey, TCollection> target,
                                                                                                                Dictionary<TKey, TCollection> source,
                                                                                                Func<IEnumerable<TElement>, TCollection> collectionFactory) where TCollection : IEnumerable<TElement>
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (collectionFactory == null) throw new ArgumentNullException(nameof(collectionFactory));

            var mergedDictionary = new Dictionary<TKey, TCollection>();

            var allKeys = target.Keys.Union(source.Keys);

            foreach (var key in allKeys)
            {
                IEnumerable<TElement> targetItems = target.TryGetValue(key, out var targetCollection)
                ? targetCollection ?? Enumerable.Empty<TElement>()
                : Enumerable.Empty<TElement>();

                IEnumerable<TElement> sourceItems = source.TryGetValue(key, out var sourceCollection)
                ? sourceCollection ?? Enumerable.Empty<TElement>()
                : Enumerable.Empty<TElement>();

                var combinedItems = targetItems.Concat(sourceItems);

                mergedDictionary[key] = collectionFactory(combinedItems);
            }

            return mergedDictionary;
        }

        public static (string, TValue) ToTuple<TValue>(this KeyValuePair<string, TValue> kvp) => (kvp.Key, kvp.Value);
    }
}
