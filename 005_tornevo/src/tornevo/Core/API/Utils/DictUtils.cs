/*
 * Extension helpers for string-keyed lookups. ConvertDictionary maps each value through a
 * converter. GetValuesByPattern scans every entry, turns each key into a string and tests it
 * against the pattern with one MatchOp. It returns the hits both as a dictionary and as a key list
 * in scan order. The Try* overloads and the Prefix/Contains/Suffix wrappers all go through that
 * scan and differ only in the fixed MatchOp and in what they hand back.
 */
using tornevo.Core.ORM.Enums;

namespace tornevo.Core.API.Utils;

public static class DictUtils
{
    /// <summary>
    /// Builds a new dictionary with the default key comparer and the same keys, each value passed
    /// through conversion. An exception thrown by conversion escapes and no partial result is
    /// returned.
    /// </summary>
    public static Dictionary<string, T> ConvertDictionary<T>(Dictionary<string, string> original, Func<string, T> conversion)
    {
        var c = new Dictionary<string, T>();
        foreach (var f in original)
        {
            c.Add(f.Key, conversion.Invoke(f.Value));
        }
        return c;
    }

    /// <summary>
    /// Always scans the whole dictionary, even if only one hit is needed. Example: keys "AppName",
    /// "appVersion" and "Build", pattern "app", MatchOp.StartsWith, ignoreCase true: the first two
    /// keys match and "Build" does not.
    /// </summary>
    public static PatternMatchResult<TKey, TValue> GetValuesByPattern<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string pattern, MatchOp matchOp, bool ignoreCase = false)
    {
        if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
        if (string.IsNullOrEmpty(pattern)) throw new ArgumentException("Search pattern cannot be null or empty", nameof(pattern));

        // Ordinal comparison is culture-independent, and OrdinalIgnoreCase only folds case on top
        // of it.
        StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
        var matches = new PatternMatchResult<TKey, TValue>();

        foreach (var kvp in dictionary)
        {
            string keyString = kvp.Key.ToString();
            if (keyString is not null)
            {
                bool isMatch = false;

                switch (matchOp)
                {
                    case MatchOp.Equals:
                        isMatch = keyString.Equals(pattern, comparison);
                        break;
                    case MatchOp.DoesNotEqual:
                        isMatch = !keyString.Equals(pattern, comparison);
                        break;
                    case MatchOp.Contains:
                        // IndexOf >= 0 means the pattern occurs anywhere in the key, including at
                        // position 0.
                        isMatch = keyString.IndexOf(pattern, comparison) >= 0;
                        break;
                    case MatchOp.StartsWith:
                        isMatch = keyString.StartsWith(pattern, comparison);
                        break;
                    case MatchOp.EndsWith:
                        isMatch = keyString.EndsWith(pattern, comparison);
                        break;
                    default:
                        // This is reached only inside the loop, so an empty dictionary returns an
                        // empty result even for an unsupported operation.
                        throw new ArgumentException($"Unsupported match operation: {matchOp}", nameof(matchOp));
                }

                if (isMatch)
                {
                    matches.Matches.Add(kvp.Key, kvp.Value);
                    // MatchedKeys keeps the order in which matches were found, so MatchedKeys[0]
                    // is the first hit of the scan.
                    matches.MatchedKeys.Add(kvp.Key);
                }
            }
        }

        return matches;
    }

    /// <summary>
    /// Returns the value of the first match. The null-dictionary and empty-pattern exceptions from
    /// GetValuesByPattern still escape. When nothing matches, value is default(TValue) and the
    /// result is false.
    /// </summary>
    public static bool TryGetValueByPattern<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string pattern, MatchOp matchOp, out TValue value, bool ignoreCase = false)
    {
        var result = dictionary.GetValuesByPattern(pattern, matchOp, ignoreCase);
        if (result.Matches.Count > 0)
        {
            value = result.Matches.Values.First();
            return true;
        }
        value = default;
        return false;
    }
    /// <summary>
    /// Same as above, but it also yields the matching key, taken from MatchedKeys and then looked
    /// up in Matches.
    /// </summary>
    public static bool TryGetValueByPattern<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string pattern, MatchOp matchOp, out TKey key, out TValue value, bool ignoreCase = false)
    {
        var result = dictionary.GetValuesByPattern(pattern, matchOp, ignoreCase);
        if (result.MatchedKeys.Count > 0)
        {
            key = result.MatchedKeys[0];
            value = result.Matches[key];
            return true;
        }
        key = default;
        value = default;
        return false;
    }
    // Wrapper methods for StartsWith, Contains, EndsWith
    public static PatternMatchResult<TKey, TValue> GetValuesByPrefix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string prefix, bool ignoreCase = false)
    {
        return dictionary.GetValuesByPattern(prefix, MatchOp.StartsWith, ignoreCase);
    }

    public static PatternMatchResult<TKey, TValue> GetValuesByContains<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string contains, bool ignoreCase = false)
    {
        return dictionary.GetValuesByPattern(contains, MatchOp.Contains, ignoreCase);
    }

    public static PatternMatchResult<TKey, TValue> GetValuesBySuffix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string suffix, bool ignoreCase = false)
    {
        return dictionary.GetValuesByPattern(suffix, MatchOp.EndsWith, ignoreCase);
    }
    // Out methods for StartsWith, Contains, EndsWith
    public static bool TryGetValueByPrefix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string prefix, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(prefix, MatchOp.StartsWith, out value, ignoreCase);
    }
    public static bool TryGetValueByPrefix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string prefix, out TKey key, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(prefix, MatchOp.StartsWith, out key, out value, ignoreCase);
    }
    public static bool TryGetValueByContains<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string contains, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(contains, MatchOp.Contains, out value, ignoreCase);
    }
    public static bool TryGetValueByContains<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string contains, out TKey key, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(contains, MatchOp.Contains, out key, out value, ignoreCase);
    }
    public static bool TryGetValueBySuffix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string suffix, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(suffix, MatchOp.EndsWith, out value, ignoreCase);
    }
    public static bool TryGetValueBySuffix<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, string suffix, out TKey key, out TValue value, bool ignoreCase = false)
    {
        return dictionary.TryGetValueByPattern(suffix, MatchOp.EndsWith, out key, out value, ignoreCase);
    }
}

/// <summary>
/// Holds the matched entries twice: as a lookup dictionary and as a key list. GetValuesByPattern
/// adds to both together, so they hold the same keys.
/// </summary>
public class PatternMatchResult<TKey, TValue>
{
    public Dictionary<TKey, TValue> Matches { get; }
    public List<TKey> MatchedKeys { get; }
    public PatternMatchResult()
    {
        Matches = new Dictionary<TKey, TValue>();
        MatchedKeys = new List<TKey>();
    }
}
