/*
 * Keeps named metric values in one dictionary per value type, plus named lists of strings, so the
 * same key can hold a separate value in each type. Values come in through the typed AddValue
 * overloads, through the generic AddValue that picks an overload by runtime type, or through
 * IncrementValue. Typed getters return null for a missing key. GetAllValues flattens everything
 * into one object dictionary and prefixes list keys with "List:", and RestoreValues reverses that
 * mapping by matching each value's type. The dictionaries are plain Dictionary instances with no
 * locking.
 */
namespace tornevo.Core.Monitoring;

public class MetricsCollection
{
    /// <summary>
    /// Each type has its own dictionary, so AddValue("x", 1) and AddValue("x", 1.0) create two
    /// separate entries, and both count toward Count.
    /// </summary>
    private readonly Dictionary<string, int> _intMetrics = new();
    private readonly Dictionary<string, long> _longMetrics = new();
    private readonly Dictionary<string, double> _doubleMetrics = new();
    private readonly Dictionary<string, string> _stringMetrics = new();
    private readonly Dictionary<string, bool> _boolMetrics = new();
    private readonly Dictionary<string, DateTime> _dateTimeMetrics = new();
    private readonly Dictionary<string, KeyValuePair<int, int>> _pairMetrics = new();
    private readonly Dictionary<string, List<string>> _stringLists = new();

    // Methods for common types
    public void AddValue(string key, int value) => _intMetrics[key] = value;
    public void AddValue(string key, long value) => _longMetrics[key] = value;
    public void AddValue(string key, double value) => _doubleMetrics[key] = value;
    /// <summary>
    /// A null string is stored as an empty string, so GetStringValue returns null only for a key
    /// that was never set.
    /// </summary>
    public void AddValue(string key, string value) => _stringMetrics[key] = value ?? string.Empty;
    public void AddValue(string key, bool value) => _boolMetrics[key] = value;
    public void AddValue(string key, DateTime value) => _dateTimeMetrics[key] = value;
    public void AddValue(string key, KeyValuePair<int, int> value) => _pairMetrics[key] = value;

    /// <summary>
    /// A value of any type goes to the list of its kind; any other type is kept as its text.
    /// </summary>
    public void AddValue<T>(string key, T value)
    {
        // Dispatch uses the runtime type of value. String has no case of its own and goes through
        // default, where ToString returns it unchanged. Every unlisted type is stored as its
        // ToString text, and a null value ends up as an empty string.
        switch (value)
        {
            case int i: AddValue(key, i); break;
            case long l: AddValue(key, l); break;
            case double d: AddValue(key, d); break;
            case bool b: AddValue(key, b); break;
            case DateTime dt: AddValue(key, dt); break;
            case KeyValuePair<int, int> p: AddValue(key, p); break;
            default: AddValue(key, value?.ToString()); break;
        }
    }

    // Increment methods
    public void IncrementValue(string key, int increment = 1) => 
        _intMetrics[key] = _intMetrics.GetValueOrDefault(key, 0) + increment;
    /// <summary>
    /// A missing key starts from 0, so IncrementValue(key, 5L) on a new key stores 5 and a second
    /// call stores 10. The long counter is separate from the int counter of the same key.
    /// </summary>
    public void IncrementValue(string key, long increment = 1L) => 
        _longMetrics[key] = _longMetrics.GetValueOrDefault(key) + increment;

    // Getter methods
    public int? GetIntValue(string key) => _intMetrics.TryGetValue(key, out var value) ? value : null;
    public long? GetLongValue(string key) => _longMetrics.TryGetValue(key, out var value) ? value : null;
    public double? GetDoubleValue(string key) => _doubleMetrics.TryGetValue(key, out var value) ? value : null;
    public string? GetStringValue(string key) => _stringMetrics.TryGetValue(key, out var value) ? value : null;
    public bool? GetBoolValue(string key) => _boolMetrics.TryGetValue(key, out var value) ? value : null;
    public DateTime? GetDateTimeValue(string key) => _dateTimeMetrics.TryGetValue(key, out var value) ? value : null;
    public KeyValuePair<int, int>? GetPairValue(string key) => _pairMetrics.TryGetValue(key, out var value) ? value : null;

    // Numeric aggregations
    public int GetTotalIntValue(string key) => _intMetrics.GetValueOrDefault(key);
    public double GetTotalDoubleValue(string key) => _doubleMetrics.GetValueOrDefault(key);
    public long GetTotalLongValue(string key) => _longMetrics.GetValueOrDefault(key);

    // String list methods for debugging and analysis
    public void AddToList(string listKey, string value)
    {
        // The list is created on first use, so the key exists from here on even if nothing else is
        // added.
        if (!_stringLists.ContainsKey(listKey))
            _stringLists[listKey] = new List<string>();
        _stringLists[listKey].Add(value ?? string.Empty);
    }

    public void AddToList(string listKey, IEnumerable<string> values)
    {
        if (!_stringLists.ContainsKey(listKey))
            _stringLists[listKey] = new List<string>();
        // A null sequence adds nothing but still leaves an empty list under the key, and null
        // items become empty strings.
        _stringLists[listKey].AddRange(values?.Select(v => v ?? string.Empty) ?? Enumerable.Empty<string>());
    }

    public List<string> GetList(string listKey)
    {
        // Returns a copy, so callers can change the result without touching the stored list; a
        // missing key gives a new empty list.
        return _stringLists.TryGetValue(listKey, out var list) 
            ? new List<string>(list) 
            : new List<string>();
    }

    public int GetListCount(string listKey)
    {
        return _stringLists.TryGetValue(listKey, out var list) ? list.Count : 0;
    }

    public Dictionary<string, int> GetListDuplicateCounts(string listKey)
    {
        if (!_stringLists.TryGetValue(listKey, out var list))
            return new Dictionary<string, int>();

        // Only values seen more than once are returned, each with its total number of occurrences:
        // for a, a, b, a the result maps a to 3 and leaves b out.
        return list
            .GroupBy(x => x)
            .Where(g => g.Count() > 1)
            .ToDictionary(g => g.Key, g => g.Count());
    }

    public int GetListUniqueCount(string listKey)
    {
        // Distinct uses default string equality, so for a, a, b, a the count is 2.
        return _stringLists.TryGetValue(listKey, out var list) 
            ? list.Distinct().Count() 
            : 0;
    }

    public int GetListTotalDuplicatesCount(string listKey)
    {
        if (!_stringLists.TryGetValue(listKey, out var list))
            return 0;

        // For a, a, b, a this gives 3 - 1 = 2, the number of entries beyond the first of each
        // repeated value.
        return list
            .GroupBy(x => x)
            .Where(g => g.Count() > 1)
            .Sum(g => g.Count() - 1); // Count only additional occurrences
    }

    public void ClearList(string listKey)
    {
        // The list is emptied but its key stays, so it still appears in GetListNames and still
        // adds one to Count.
        if (_stringLists.ContainsKey(listKey))
            _stringLists[listKey].Clear();
    }

    /// <summary>
    /// This exposes the live key collection rather than a copy, so creating a new list while a
    /// caller enumerates it throws.
    /// </summary>
    public IEnumerable<string> GetListNames() => _stringLists.Keys;

    public Dictionary<string, object> GetAllValues()
    {
        var allValues = new Dictionary<string, object>();
        
        // Later loops overwrite earlier ones. A key used in several type dictionaries keeps only
        // the value from the last dictionary in this order, so a double beats an int of the same
        // name.
        foreach (var kvp in _intMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _longMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _doubleMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _stringMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _boolMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _dateTimeMetrics) allValues[kvp.Key] = kvp.Value;
        foreach (var kvp in _pairMetrics) allValues[kvp.Key] = kvp.Value;
        // The "List:" prefix keeps list names apart from scalar keys and is what RestoreValues
        // looks for; each list is copied.
        foreach (var kvp in _stringLists) allValues["List:" + kvp.Key] = new List<string>(kvp.Value);

        return allValues;
    }

    public void RestoreValues(Dictionary<string, object> values)
    {
        foreach (var kvp in values)
        {
            // Substring(5) strips exactly the five characters of "List:", and a value under such a
            // key that is not a List<string> is skipped.
            if (kvp.Key.StartsWith("List:"))
            {
                var listKey = kvp.Key.Substring(5);
                if (kvp.Value is List<string> stringList)
                {
                    _stringLists[listKey] = new List<string>(stringList);
                }
                continue;
            }

            // Values of any type not listed here, including null, are ignored. Existing entries
            // are overwritten, but nothing is cleared first, so restoring merges into the current
            // state.
            switch (kvp.Value)
            {
                case int intValue: _intMetrics[kvp.Key] = intValue; break;
                case long longValue: _longMetrics[kvp.Key] = longValue; break;
                case double doubleValue: _doubleMetrics[kvp.Key] = doubleValue; break;
                case string stringValue: _stringMetrics[kvp.Key] = stringValue; break;
                case bool boolValue: _boolMetrics[kvp.Key] = boolValue; break;
                case DateTime dateTimeValue: _dateTimeMetrics[kvp.Key] = dateTimeValue; break;
                case KeyValuePair<int, int> pairValue: _pairMetrics[kvp.Key] = pairValue; break;
            }
        }
    }

    /// <summary>
    /// Counts entries, not distinct keys: a key present in two type dictionaries counts twice, and
    /// each list counts once whatever its length.
    /// </summary>
    public int Count => 
        _intMetrics.Count + 
        _longMetrics.Count + 
        _doubleMetrics.Count + 
        _stringMetrics.Count + 
        _boolMetrics.Count +
        _dateTimeMetrics.Count +
        _pairMetrics.Count +
        _stringLists.Count;

    public void Clear()
    {
        _intMetrics.Clear();
        _longMetrics.Clear();
        _doubleMetrics.Clear();
        _stringMetrics.Clear();
        _boolMetrics.Clear();
        _dateTimeMetrics.Clear();
        _pairMetrics.Clear();
        _stringLists.Clear();
    }
} 
