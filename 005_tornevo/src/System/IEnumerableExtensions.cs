using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;

namespace System
{
    /// <summary>
    /// Short forms of the LINQ calls the code repeats (select or filter straight into an array or
    /// list, null-safe Any).
    /// </summary>
    public static class IEnumerableExtensions
    {
        public static TResult[] SelectToArray<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) => source.Select(selector).ToArray();

        public static List<TResult> SelectToList<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) => source.Select(selector).ToList();

        public static T[] WhereToArray<T>(this IEnumerable<T> source, Func<T, bool> predicate) => source.Where(predicate).ToArray();

        /// <summary>
        /// Select into a new list.
        /// </summary>
        public static List<TResult> Project<T, TResult>(this IEnumerable<T> source, Func<T, TResult> selector) => source.Select(selector).ToList();

        /// <summary>
        /// False for a null or empty sequence.
        /// </summary>
        public static bool HasAny<T>(this IEnumerable<T>? source, bool returnnullifenumerableisempty = false) => source != null && source.Any();

        public static bool HasAny<T>(this IEnumerable<T>? source, Func<T, bool> predicate) => source != null && source.Any(predicate);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T>? source) => source == null || !source.Any();

        /// <summary>
        /// Each item with its 0-based position.
        /// </summary>
        public static IEnumerable<(int index, T item)> SelectWithIndex<T>(this IEnumerable<T> source) => source.Select((item, index) => (index, item));

        /// <summary>
        /// The array lengthened to length with default values (a longer array is returned as it is).
        /// </summary>
        public static T[] PadArray<T>(this T[] source, int length)
        {
            source ??= Array.Empty<T>();
            if (source.Length >= length) return source;
            var result = new T[length];
            Array.Copy(source, result, source.Length);
            return result;
        }

        /// <summary>
        /// Whether the list holds the value, ignoring case unless casesensible.
        /// </summary>
        public static bool ContainsNoCase(this IEnumerable<string>? source, string value, bool casesensible = false) =>
            source != null && source.Any(x => casesensible ? x == value : string.Equals(x, value, StringComparison.OrdinalIgnoreCase));

        public static IEnumerable<T> ConcatOne<T>(this IEnumerable<T> source, T item) => source.Concat(new[] { item });

        /// <summary>
        /// One item per line (TextUtils.ToTextLines), for callers that name this class.
        /// </summary>
        public static string? ToTextLines<T>(IEnumerable<T>? array) => TextUtils.ToTextLines(array);
    }
}
