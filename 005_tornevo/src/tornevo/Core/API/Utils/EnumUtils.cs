/*
 * Static helpers for enums: member lists, attribute lookup on members, parsing from text or
 * numbers, conversion of raw values, and flag handling. Member lists and attribute lists are kept
 * in three process-wide concurrent dictionaries, so reflection is not repeated, and the Clear
 * methods reset them. Most attribute readers pass through GetEnumAttr into GetAllEnumAttr. On a
 * miss, GetAllEnumAttr reflects over every member of the enum at once and stores all of them for
 * that attribute type and inherit flag. Higher-level helpers such as GetAllEnumCommon, the parsers
 * and the caption builders read values and CommonAttribute data through these paths, and where
 * they sort, they sort by the attribute's Order.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Tlk.API.Utils;

namespace tornevo.Core.API.Utils;

public static class EnumUtils
{
    /// <summary>
    /// The enum value as its integer (e.g. for SQL text).
    /// </summary>
    public static int AsInt(this Enum value) => Convert.ToInt32(value);

    /// <summary>
    /// Attribute cache keyed by enum type, then boxed member value, then the (attribute type,
    /// inherit) pair; each leaf holds that member's attributes of that type. An empty list is a
    /// valid cached answer, distinct from a missing key, which triggers reflection.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, ConcurrentDictionary<object, ConcurrentDictionary<(Type attributeType, bool inherit), List<Attribute>>>>
        _enumAttributeCache = [];

    /// <summary>
    /// Untyped member arrays from Enum.GetValues, keyed by enum type; only the non-generic
    /// EnumGetValues fills this.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, Array> _enumValuesCache = [];
    /// <summary>
    /// Typed arrays (TEnum[] stored as object) for the generic EnumGetValues, which never touches
    /// _enumValuesCache, so the two caches fill independently.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, object> _typedEnumValuesCache = [];

    /// <summary>
    /// Returns the live dictionary itself; any change made through it is what every later lookup
    /// sees.
    /// </summary>
    public static ConcurrentDictionary<Type, ConcurrentDictionary<object, ConcurrentDictionary<(Type attributeType,
        bool inherit), List<Attribute>>>> GetEnumAttributeCache() => _enumAttributeCache;

    public static ConcurrentDictionary<Type, Array> GetEnumValuesCache() => _enumValuesCache;

    public static ConcurrentDictionary<Type, object> GetTypedEnumValuesCache() => _typedEnumValuesCache;

    /// <summary>
    /// With useCache, the same Array instance goes to every caller, so writing into it changes
    /// later results for that type. Without it, each call gets a fresh array from Enum.GetValues,
    /// and the cache is neither read nor written.
    /// </summary>
    public static Array EnumGetValues(Type enumType, bool useCache = true)
    {
        ArgumentNullException.ThrowIfNull(enumType);

        if (!enumType.IsEnum)
            throw new ArgumentException("Type must be an enum", nameof(enumType));

        if (useCache)
        {
            if (_enumValuesCache.TryGetValue(enumType, out var cachedValues))
            {
                return cachedValues;
            }
        }

        var values = Enum.GetValues(enumType);

        if (useCache)
        {
            // When two threads miss together, TryAdd keeps whichever array arrived first; both
            // callers still return a correct array.
            _enumValuesCache.TryAdd(enumType, values);
        }

        return values;
    }

    public static TEnum[] EnumGetValues<TEnum>(bool useCache = true) where TEnum : struct, Enum
    {
        var type = typeof(TEnum);

        if (useCache)
        {
            if (_typedEnumValuesCache.TryGetValue(type, out var cachedValues))
            {
                // The cast holds because only a TEnum[] is ever stored under typeof(TEnum) here.
                return (TEnum[])cachedValues;
            }
        }

        // Skips the untyped cache and builds a TEnum[]; once stored below, this same array is what
        // later callers receive.
        var values = EnumGetValues(type, useCache: false).Cast<TEnum>().ToArray();

        if (useCache)
        {
            _typedEnumValuesCache.TryAdd(type, values);
        }

        return values;
    }

    /// <summary>
    /// Boxes each member into a new list per call, so the caller may change the list freely.
    /// </summary>
    public static List<object> EnumGetValuesList(Type enumType, bool useCache = true)
    {
        return EnumGetValues(enumType, useCache).Cast<object>().ToList();
    }

    public static List<TEnum> EnumGetValuesList<TEnum>(bool useCache = true) where TEnum : struct, Enum
    {
        return EnumGetValues<TEnum>(useCache).ToList();
    }

    public static int EnumGetValuesCount(Type enumType, bool useCache = true)
    {
        return EnumGetValues(enumType, useCache).Length;
    }

    public static int EnumGetValuesCount<TEnum>(bool useCache = true) where TEnum : struct, Enum
    {
        return EnumGetValues<TEnum>(useCache).Length;
    }

    /// <summary>
    /// The no-argument form wipes all three caches; the overload taking a type removes only that
    /// type's entries.
    /// </summary>
    public static void ClearAllCaches()
    {
        _enumAttributeCache.Clear();
        _enumValuesCache.Clear();
        _typedEnumValuesCache.Clear();
    }

    /// <summary>
    /// A null type is ignored rather than rejected, and the attribute cache is left as it is.
    /// </summary>
    public static void ClearValuesCache(Type enumType)
    {
        if (enumType != null)
        {
            _enumValuesCache.TryRemove(enumType, out _);
            _typedEnumValuesCache.TryRemove(enumType, out _);
        }
    }

    public static void ClearAllCaches(Type enumType)
    {
        if (enumType != null)
        {
            _enumAttributeCache.TryRemove(enumType, out _);
            ClearValuesCache(enumType);
        }
    }

    /// <summary>
    /// The first TAttr on the value's member, or null when the member has none or the value is not
    /// a declared member.
    /// </summary>
    public static TAttr? GetEnumAttr<TAttr, KEnum>(this KEnum enumVal, bool inherit = false)
        where TAttr : Attribute
        where KEnum : Enum => enumVal.GetAllEnumAttr<TAttr, KEnum>(inherit)?.FirstOrDefault();


    /// <summary>
    /// On a cache miss with useCache on, the reflection step reads and caches TAttr for every
    /// member of enumType, so a later call for any sibling member is a hit. enumVal must be boxed
    /// as enumType itself: keys compare with Equals, and a boxed int never equals a boxed enum
    /// member, so such input finds nothing and yields an empty array.
    /// </summary>
    public static TAttr[] GetAllEnumAttr<TAttr>(this Type enumType, object enumVal, bool useCache = true,
        bool inherit = false)
        where TAttr : Attribute
    {
        ArgumentNullException.ThrowIfNull(enumType);
        ArgumentNullException.ThrowIfNull(enumVal);

        if (!enumType.IsEnum)
            throw new ArgumentException("Type must be an enum", nameof(enumType));

        var attributeType = typeof(TAttr);

        if (useCache)
        {
            var cachedAttributes = GetFromCache<TAttr>(enumType, enumVal, attributeType, inherit);
            if (cachedAttributes != null)
            {
                return cachedAttributes;
            }
        }

        // Returns an empty array, not null, when the value has no matching member.
        var attributes = RetrieveAttributesFromReflection<TAttr>(enumType, enumVal, inherit, useCache);

        return attributes;
    }

    /// <summary>
    /// Pairs each member, in Enum.GetValues order, with its first TAttr or null; no sorting is
    /// applied here.
    /// </summary>
    public static (TEnum value, TAttr? attribute)[] GetAllEnumAttrs<TEnum, TAttr>(bool inherit = false)
        where TEnum : Enum
        where TAttr : Attribute =>
        EnumGetValues(typeof(TEnum))
            .Cast<TEnum>()
            .Select(x => (value: x, attribute: x.GetEnumAttr<TAttr, TEnum>(inherit)))
            .ToArray();

    /// <summary>
    /// Members are sorted by CommonAttribute.Order, highest first, and a member without the
    /// attribute counts as 0. Example: Orders 5, none and 2 come out as 5, 2, none, while a
    /// negative Order lands after members lacking the attribute. OrderByDescending is stable, so
    /// ties keep Enum.GetValues order.
    /// </summary>
    public static (object value, CommonAttribute? attribute)[] GetAllEnumCommon(Type enumType, bool inherit = false) =>
        EnumGetValues(enumType)
            .Cast<object>()
            .Select(x => (value: x, attribute: GetEnumAttr<CommonAttribute>(enumType, x, inherit)))
            .OrderByDescending(x => x.attribute?.Order ?? 0)
            .ToArray();

    /// <summary>
    /// Falls back to the member name when the attribute is absent or GetOneDescription gives null.
    /// </summary>
    public static string GetEnumCommonDescription<TEnum>(this (TEnum Value, CommonAttribute? Attribute) info)
        where TEnum : Enum => info.Attribute?.GetOneDescription() ?? info.Value.ToString();

    public static (TEnum Value, CommonAttribute? Attribute)[] GetAllEnumCommon<TEnum>(bool inherit = false)
        where TEnum : Enum =>
        EnumGetValues(typeof(TEnum))
            .Cast<TEnum>()
            .Select(x => (Value: x, Attribute: x.GetEnumAttr<CommonAttribute, TEnum>(inherit)))
            .OrderByDescending(x => x.Attribute?.Order ?? 0)
            .ToArray();

    /// <summary>
    /// TAttr may be a subclass of CommonAttribute; GetCustomAttributes matches attributes
    /// assignable to it, and sorting follows the same Order rule.
    /// </summary>
    public static (TEnum Value, TAttr? Attribute)[] GetAllEnumCommon<TEnum, TAttr>(bool inherit = false)
        where TEnum : Enum where TAttr : CommonAttribute =>
        EnumGetValues(typeof(TEnum))
            .Cast<TEnum>()
            .Select(x => (Value: x, Attribute: x.GetEnumAttr<TAttr, TEnum>(inherit)))
            .OrderByDescending(x => x.Attribute?.Order ?? 0)
            .ToArray();


    /// <summary>
    /// The enum type comes from the value's runtime type, and the cache is always used.
    /// </summary>
    public static TAttr[] GetAllEnumAttr<TAttr, KEnum>(this KEnum enumVal, bool inherit = false)
        where TAttr : Attribute
        where KEnum : Enum
    {
        return GetAllEnumAttr<TAttr>(enumVal.GetType(), enumVal, inherit: inherit);
    }

    
    /// <summary>
    /// Prefers CommonAttribute.Description, then the System.ComponentModel DescriptionAttribute
    /// text; null when neither gives one.
    /// </summary>
    public static string? Description<KEnum>(this KEnum enumVal, bool inherit = false) where KEnum : Enum => enumVal.GetEnumAttr<CommonAttribute, KEnum>(inherit)?.Description ?? enumVal.GetAttrDesc(inherit);
    /// <summary>
    /// The Symbol of the member's Common attribute (null when it has none).
    /// </summary>
    public static string? Symbol<KEnum>(this KEnum enumVal, bool inherit = false) where KEnum : Enum => enumVal.GetEnumAttr<CommonAttribute, KEnum>(inherit)?.Symbol;

    /// <summary>
    /// Caption in the given language (el when omitted) from the Common attribute, otherwise the
    /// member name.
    /// </summary>
    public static string? GetCaption<KEnum>(this KEnum enumVal, LangEnum lang = LangEnum.el, bool inherit = false)
        where KEnum : Enum => enumVal.GetEnumAttr<CommonAttribute, KEnum>(inherit)?.GetCaption(lang) ?? enumVal.ToString();

    /// <summary>
    /// Text of the System.ComponentModel DescriptionAttribute only; null when the member lacks it.
    /// </summary>
    public static string? GetAttrDesc<KEnum>(this KEnum enumVal, bool inherit = false)
        where KEnum : Enum => enumVal.GetEnumAttr<DescriptionAttribute, KEnum>(inherit)
        ?.Description;



    #region Core backend methods

    /// <summary>
    /// Same lookup as GetAllEnumAttr with the attribute type passed at runtime. The extra check
    /// rejects a type not derived from Attribute, and the result is typed Attribute[].
    /// </summary>
    public static Attribute[]? GetAllEnumAttrNonGeneric(Type enumType, object enumVal, Type attributeType,
        bool useCache = true, bool inherit = false)
    {
        ArgumentNullException.ThrowIfNull(enumType);
        ArgumentNullException.ThrowIfNull(enumVal);
        ArgumentNullException.ThrowIfNull(attributeType);

        if (!enumType.IsEnum)
            throw new ArgumentException("Type must be an enum", nameof(enumType));
        if (!typeof(Attribute).IsAssignableFrom(attributeType))
            throw new ArgumentException("Type must be an attribute", nameof(attributeType));

        if (useCache)
        {
            var cachedAttributes = GetFromCacheNonGeneric(enumType, enumVal, attributeType, inherit);
            if (cachedAttributes != null)
            {
                return cachedAttributes;
            }
        }

        var attributes = RetrieveAttributesFromReflectionNonGeneric(enumType, enumVal, attributeType, inherit,
            useCache);

        return attributes;
    }

    /// <summary>
    /// Stores every member's list from one reflection pass. TryAdd leaves entries already present
    /// untouched, so a concurrent pass cannot replace lists that readers may already hold.
    /// </summary>
    private static void CacheAllAttributes(Type enumType, Type attributeType, bool inherit,
        Dictionary<object, List<Attribute>> enumValueAttributes)
    {
        var typeCache = _enumAttributeCache.GetOrAdd(enumType, _ => []);

        foreach (var kvp in enumValueAttributes)
        {
            var enumValue = kvp.Key;
            var attributes = kvp.Value;
            var valueCache = typeCache.GetOrAdd(enumValue, _ => []);
            valueCache.TryAdd((attributeType, inherit), attributes);
        }
    }

    /// <summary>
    /// Single-member form of CacheAllAttributes, with the same nesting and the same
    /// first-writer-wins rule.
    /// </summary>
    private static void _CacheAttributes(Type enumType, object enumVal, Type attributeType, bool inherit,
        List<Attribute> attributes)
    {
        ConcurrentDictionary<object, ConcurrentDictionary<(Type attributeType, bool inherit), List<Attribute>>>
            typeCache = _enumAttributeCache.GetOrAdd(enumType, _ => []);

        ConcurrentDictionary<(Type attributeType, bool inherit), List<Attribute>> valueCache =
            typeCache.GetOrAdd(enumVal, _ => []);
        valueCache.TryAdd((attributeType, inherit), attributes);
    }

    /// <summary>
    /// Returns null only on a miss; a cached empty list becomes an empty array. Each hit builds a
    /// new array, so the cached list itself is never handed out.
    /// </summary>
    private static TAttr[]? GetFromCache<TAttr>(Type enumType, object enumVal, Type attributeType, bool inherit)
        where TAttr : Attribute
    {
        if (_enumAttributeCache.TryGetValue(enumType, out ConcurrentDictionary<object,
                    ConcurrentDictionary<(Type attributeType, bool inherit), List<Attribute>>>? enumValueDict) &&
            enumValueDict.TryGetValue(enumVal, out var attributeList))
        {
            if (attributeList.TryGetValue((attributeType, inherit), out var cachedAttributes))
            {
                return cachedAttributes.Cast<TAttr>().ToArray();
            }
        }

        return null;
    }

    private static Attribute[]? GetFromCacheNonGeneric(Type enumType, object enumVal,
        Type attributeType, bool inherit)
    {
        if (_enumAttributeCache.TryGetValue(enumType, out var enumValueDict) &&
            enumValueDict.TryGetValue(enumVal, out var attributeList))
        {
            if (attributeList.TryGetValue((attributeType, inherit), out var cachedAttributes))
            {
                return cachedAttributes.ToArray();
            }
        }

        return null;
    }

    private static TAttr[]? RetrieveAttributesFromReflection<TAttr>(Type enumType, object enumVal, bool inherit,
        bool useCache)
        where TAttr : Attribute
    {
        var list = RetrieveAttributesFromReflectionNonGeneric(enumType, enumVal, typeof(TAttr), inherit, useCache);
        return list.Cast<TAttr>().ToArray();
    }

    /// <summary>
    /// With useCache, every declared member is reflected so the whole enum is cached in one go;
    /// without it, the sequence is narrowed to members equal to enumVal and nothing is stored.
    /// </summary>
    private static Attribute[]? RetrieveAttributesFromReflectionNonGeneric(Type enumType, object? enumVal,
        Type attrType, bool inherit, bool useCache)
    {
        var enumValues = Enum.GetValues(enumType).Cast<object>();

        if (!useCache)
            enumValues = enumValues.Where(x => x.Equals(enumVal));

        var enumValueAttributes = new Dictionary<object, List<Attribute>>();

        foreach (var val in enumValues)
        {
            // Member lookup goes by the value's name. A value without a single member name, such
            // as an undeclared flags combination shown as "A, B", has no member and is left out of
            // the dictionary.
            var members = enumType.GetMember(val.ToString() ?? throw new InvalidOperationException());

            if (members.Any())
            {
                // Only the first member found is read.
                var attrs = members[0].GetCustomAttributes(attrType, inherit);

                var attributeList = attrs.Cast<Attribute>().ToList();
                // Assignment overwrites, so aliases (two names, one value) keep the list of
                // whichever came last in the loop.
                enumValueAttributes[val] = attributeList;
            }
        }

        if (useCache)
            CacheAllAttributes(enumType, attrType, inherit, enumValueAttributes);

        // The requested value is read back from this pass's dictionary, not from the cache. An
        // absent value gives an empty array, and with caching on nothing is stored for it, so
        // asking again reflects again. A null enumVal throws InvalidOperationException here.
        Attribute[]? attributes = enumValueAttributes.TryGetValue(enumVal ?? throw new InvalidOperationException(),
            out var cachedAttributes)
            ? cachedAttributes.ToArray()
            : [];
        return attributes;
    }

    #endregion


    /// <summary>
    /// Both read the Common attribute with inherit off; null when the member lacks it.
    /// </summary>
    public static string? CommonShortDescr<KEnum>(this KEnum enumVal)
        where KEnum : Enum => enumVal.GetEnumAttrCommon()?.ShortDescription;

    public static string? CommonSymbol<KEnum>(this KEnum enumVal)
        where KEnum : Enum => enumVal.GetEnumAttrCommon()?.Symbol;

    public static CommonAttribute? GetEnumAttrCommon<KEnum>(this KEnum enumVal)
        where KEnum : Enum => enumVal.GetEnumAttr<CommonAttribute, KEnum>();

    /// <summary>
    /// The value's attribute of type TAttr (the enum type is the value's own).
    /// </summary>
    public static TAttr? GetEnumAttr<TAttr>(this Enum enumVal, bool inherit = false) where TAttr : Attribute
        => GetEnumAttr<TAttr>(enumVal.GetType(), enumVal, inherit);

    /// <summary>
    /// The type is passed explicitly, so enumVal must be boxed as that enum type for the cache key
    /// to match.
    /// </summary>
    public static TAttr? GetEnumAttr<TAttr>(Type enumType, object enumVal, bool inherit = false)
        where TAttr : Attribute => enumType.GetAllEnumAttr<TAttr>(enumVal, inherit: inherit)?.FirstOrDefault();

    public static CommonAttribute? GetEnumAttrCommon(Type enumType, object enumVal) =>
        GetEnumAttr<CommonAttribute>(enumType, enumVal);

    /// <summary>
    /// Lazily yields, in Enum.GetValues order, each member that carries at least one TAttribute;
    /// nothing runs until enumeration starts.
    /// </summary>
    public static IEnumerable<TEnum> FilterEnumByAttribute<TEnum, TAttribute>()
        where TEnum : struct, Enum
        where TAttribute : Attribute
    {
        var enumValues = EnumGetValues<TEnum>();

        foreach (var enumValue in enumValues)
        {
            // enumValue is boxed here as a TEnum, the same form the reflection pass stored, so
            // cache keys match.
            var attributes = GetAllEnumAttr<TAttribute>(typeof(TEnum), enumValue);

            if (attributes is { Length: > 0 })
            {
                yield return enumValue;
            }
        }
    }

    /// <summary>
    /// Reads separated integers and maps each to the member with that value. Example with members 3
    /// and 5: "3, x, 7,3" gives member 3 twice, because "x" fails int.TryParse and 7 matches
    /// nothing, so both are skipped. Input order and duplicates are kept, and blank input gives an
    /// empty array.
    /// </summary>
    public static object?[] ParseArrayOfIntValuesCommon(Type enumType, string input, char? separator = null)
    {
        // A comma is the separator when none is given.
        separator ??= ',';

        if (string.IsNullOrWhiteSpace(input))
            return [];

        // Split the input string by the specified separator
        var splitValues = input.SplitByText(separator.Value.ToString());

        // Retrieve the enum values with their commons
        List<(int value, object enumValue, CommonAttribute? common)> enumValues = EnumUtils
            .GetAllEnumCommon(enumType, false)
            .Select(x => (Convert.ToInt32(x.value), x.value, x.attribute))
            .ToList();

        var enumList = new List<object>();

        foreach (var val in splitValues)
        {
            if (val is { } sval)
                if (int.TryParse(sval.Trim(), out var keyVal))
                {
                    // The list is sorted by Order, so among aliases sharing a number, the one with
                    // the highest Order wins.
                    var match = enumValues.FirstOrDefault(x => x.value == keyVal);
                    // A miss yields the default tuple, whose enumValue is null; that is how
                    // no-match is detected.
                    if (match.enumValue != null)
                        enumList.Add(match.enumValue);
                }
        }

        return enumList.ToArray();
    }

    /// <summary>
    /// Cast unboxes each item back to TEnum.
    /// </summary>
    public static TEnum[] ParseArrayOfIntValues<TEnum>(string input, char? separator = null) where TEnum : struct, Enum =>
        ParseArrayOfIntValuesCommon(typeof(TEnum), input, separator).Cast<TEnum>().ToArray();


    /// <summary>
    /// Matching runs in three stages. First come the names in each member's EnumAttribute.Names,
    /// compared ignoring case, in Enum.GetValues order. Next is Enum.TryParse ignoring case, which
    /// also accepts member names and numeric strings. Last is default(TEnum), which cannot be told
    /// apart from a real match on a member with value zero.
    /// </summary>
    public static TEnum ParseByEnumAttribute<TEnum>(string input) where TEnum : struct, Enum
    {
        // Retrieve all values of TEnum
        var enumValues = EnumGetValues<TEnum>();

        foreach (var enumValue in enumValues)
        {
            // Retrieve all EnumAttribute attached to the current enum value
            var attributes = GetAllEnumAttr<EnumAttribute>(typeof(TEnum), enumValue);
            
            foreach (var attribute in attributes ?? [])
            {
                // Check if any of the names match the input
                if (attribute.Names.Any(name => string.Equals(name, input, StringComparison.OrdinalIgnoreCase)))
                {
                    return enumValue;
                }
            }
        }

        // Fallback: Try direct TEnum parsing
        if (Enum.TryParse<TEnum>(input, ignoreCase: true, out var result))
        {
            return result;
        }

        // If no matches found, return the default value of TEnum
        return default;
    }


    /// <summary>
    /// Uses the type's short Name without namespace, e.g. "Color.Red"; flags combinations appear as
    /// the comma-joined names ToString gives.
    /// </summary>
    public static string FullName(this Enum e) => string.Format("{0}.{1}", e.GetType().Name, e.ToString());

    /// <summary>
    /// Case-sensitive parse that gives null instead of throwing when the text does not parse;
    /// numeric strings parse too, defined or not.
    /// </summary>
    public static TEnum? GetByName<TEnum>(string stringname) where TEnum : struct
    {
        if (Enum.TryParse(stringname, out TEnum value))
            return value;
        return null;
    }

    /// <summary>
    /// The EnumMemberAttribute.Value on the value's field; null when the value has no name or the
    /// field has no such attribute.
    /// </summary>
    public static string? GetEnumMemberValue<T>(T value)
    {
        Type enumType = typeof(T);
        string? name = Enum.GetName(enumType, value);
        if (name != null)
        {
            var fieldInfo = enumType.GetField(name);
            if (fieldInfo != null)
            {
                var attrs = Attribute.GetCustomAttribute(fieldInfo, typeof(EnumMemberAttribute)) as EnumMemberAttribute;
                if (attrs != null)
                {
                    return attrs.Value;
                }
            }
        }

        return default;
    }

    /// <summary>
    /// Converts only when type.IsEnumDefined accepts the object as a declared member; otherwise, or
    /// for null, the result is null.
    /// </summary>
    public static TEnum? GetValueOrDefault<TEnum>(object? value) where TEnum : struct
    {
        var type = typeof(TEnum);
        if (value != null && type.IsEnum && type.IsEnumDefined(value))
        {
            return (TEnum)value;
        }
        else
        {
            return null;
        }
    }

    public static TEnum[] GetAllValues<TEnum>() =>
        EnumGetValues(typeof(TEnum)).Cast<TEnum>().ToArray();

    /// <summary>
    /// An undefined number gives default(TEnum); e.g. 99 with members 0 to 3 gives the member with
    /// value 0. The cast through object unboxes the int as TEnum.
    /// </summary>
    public static TEnum ToEnum<TEnum>(this int value)
    {
        if (typeof(TEnum).IsEnumDefined(value))
            return (TEnum)(object)value;
        else
            return default(TEnum); // Default value if the integer doesn't match any enum value
    }

    /// <summary>
    /// Null is accepted only for nullable enum targets, where it gives null; for a plain enum
    /// target it throws ArgumentNullException.
    /// </summary>
    public static object? ToEnum(object? value, Type enumType)
    {
        if (value == null)
        {
            if (!enumType.IsNullableEnum())
                throw new ArgumentNullException(nameof(value));

            return null;
        }

        // For a Nullable target, the number is first turned into the underlying enum, then passed
        // with the Nullable type to Activator.CreateInstance.
        if (enumType.IsNullableEnum())
        {
            var underlyingType = Nullable.GetUnderlyingType(enumType);
            if (Enum.ToObject(underlyingType, value) is { } underlyingValue)
            {
                var enumValue = Activator.CreateInstance(enumType, underlyingValue);
                return enumValue;
            }
        }

        // Enum.ToObject does not check definedness, so any in-range integer becomes an enum value.
        return Enum.ToObject(enumType, value);
    }


// Core method for non-generic Type parameters
    public static Dictionary<object, Attribute?> GetAllEnumAttributes(Type enumType, Type attributeType,
        bool inherit = false, bool useCache = true)
    {
        ArgumentNullException.ThrowIfNull(enumType);
        ArgumentNullException.ThrowIfNull(attributeType);

        // Accepts a plain enum or a Nullable of one; for the latter, the underlying enum type is
        // used for both values and attributes.
        if (!enumType.IsEnum && !enumType.IsNullableEnum())
            throw new ArgumentException($"Type {enumType.Name} is not an enum", nameof(enumType));
        if (!typeof(Attribute).IsAssignableFrom(attributeType))
            throw new ArgumentException($"Type {attributeType.Name} is not an attribute", nameof(attributeType));

        var attrib = new Dictionary<object, Attribute?>();
        try
        {
            var type = enumType.IsEnum ? enumType : Nullable.GetUnderlyingType(enumType);
            var enumValues = EnumGetValues(type, useCache);

            foreach (object? val in enumValues)
            {
                var value = GetAllEnumAttrNonGeneric(type, val, attributeType, useCache, inherit);
                // Each member maps to its first attribute of attributeType, or null. Aliases share
                // a key, so the later one overwrites.
                attrib[val] = value?.FirstOrDefault();
            }
        }
        catch (Exception e)
        {
            // Logged, then rethrown with a bare throw, so the original stack trace is kept.
            Log.Exc(e);
            throw;
        }

        return attrib;
    }

    /// <summary>
    /// Drops members without the attribute; inherit is passed through, but caching always uses its
    /// default.
    /// </summary>
    public static Dictionary<object, Attribute> GetAllEnumAttributesNonNull(Type enumType, Type attributeType,
        bool inherit = false) =>
        GetAllEnumAttributes(enumType, attributeType, inherit)
            .Where(kvp => kvp.Value != null)
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value!);


    /// <summary>
    /// The non-generic call already filtered by attribute type, so each cast to TAttr holds.
    /// </summary>
    public static Dictionary<object, TAttr?> GetAllEnumAttributes<TAttr>(Type enumType, bool inherit = false)
        where TAttr : Attribute =>
        GetAllEnumAttributes(enumType, typeof(TAttr), inherit)
            .ToDictionary(kvp => kvp.Key, kvp => (TAttr?)kvp.Value);

    public static Dictionary<object, TAttr> GetAllEnumAttributesNonNull<TAttr>(Type enumType, bool inherit = false)
        where TAttr : Attribute =>
        GetAllEnumAttributes<TAttr>(enumType, inherit)
            .Where(kvp => kvp.Value != null)
            .ToDictionary(kvp => kvp.Key, kvp => kvp.Value!);

    /// <summary>
    /// Enums declared in tornevo.Core.* namespaces get tornevo.Core.ShortDescriptionAttribute from a
    /// plain [ShortDescription] (the enclosing namespace wins over the using), so both are read.
    /// </summary>
    public static string? GetAttrShortDesc<KEnum>(this KEnum enumVal)
        where KEnum : Enum => GetEnumAttr<ORM.Model.Attributes.ShortDescriptionAttribute, KEnum>(enumVal, false)
        ?.ShortDescription ?? GetEnumAttr<tornevo.Core.ShortDescriptionAttribute, KEnum>(enumVal, false)?.ShortDescription;

    // get all flags from the current enum
    public static IEnumerable<Enum> GetFlags(this Enum e) =>
        EnumGetValues(e.GetType()).Cast<Enum>().Where(e.HasFlag);

    /// <summary>
    /// Null when no set flag has the attribute; otherwise the first in Enum.GetValues order.
    /// </summary>
    public static (TAttr Attr, KEnum Val)? GetFirstFlagEnumAttr<TAttr, KEnum>(this KEnum enumVal)
        where TAttr : Attribute
        where KEnum : Enum => enumVal.GetFlagsEnumAttr<TAttr, KEnum>().FirstOrDefault();

    /// <summary>
    /// Pairs each set flag with its TAttr, skipping flags that lack one. GetFlags yields every
    /// declared member for which HasFlag holds. For None=0, A=1, B=2, AB=3 and the value A|B, it
    /// gives None, A, B and AB, since HasFlag with zero is always true.
    /// </summary>
    public static IEnumerable<(TAttr Attr, KEnum Val)?> GetFlagsEnumAttr<TAttr, KEnum>(this KEnum enumVal)
        where TAttr : Attribute
        where KEnum : Enum
    {
        var list = new List<(TAttr Attr, KEnum Val)?>();
        foreach (var x in enumVal.GetFlags().OfType<KEnum>())
        {
            var attr = x.GetEnumAttr<TAttr, KEnum>();
            if (attr != null)
                list.Add((attr, x));
        }

        return list;
    }

    /// <summary>
    /// Exact, case-sensitive comparison with the DescriptionAttribute text; with no match, the
    /// result is default(T), the zero value, not null.
    /// </summary>
    public static T? GetByDesc<T>(string desc) where T : Enum =>
        typeof(T).GetEnumValues().OfType<T>().FirstOrDefault(x => x.GetAttrDesc<T>() == desc);

    /// <summary>
    /// Like GetByDesc, but compares GetAttrShortDesc, which tries both ShortDescriptionAttribute
    /// types.
    /// </summary>
    public static T? GetByShortDesc<T>(string desc) where T : Enum =>
        typeof(T).GetEnumValues().OfType<T>().FirstOrDefault(x => x.GetAttrShortDesc() == desc);

    /// <summary>
    /// Toggles between two values: value1_default gives value2, value2 gives value1_default, and
    /// null or any other value gives value1_default. Example with A and B: A→B, B→A, null→A, C→A.
    /// </summary>
    public static TEnum SwapEnumValue<TEnum>(this TEnum? currentValue, TEnum value1_default, TEnum value2)
        where TEnum : struct, Enum
    {
        if (!typeof(TEnum).IsEnum)
        {
            throw new ArgumentException("TEnum must be an enum type.");
        }

        if (currentValue.HasValue && currentValue.Value.Equals(value1_default))
        {
            return value2;
        }

        if (currentValue.HasValue && currentValue.Value.Equals(value2))
        {
            return value1_default;
        }

        return value1_default;
    }

    /// <summary>
    /// Returns the enum type itself, the enum inside a Nullable, or null for anything else,
    /// including a Nullable of a non-enum.
    /// </summary>
    public static Type? GetEnumType(this Type? enumType)
    {
        if (enumType == null)
            return null;

        if (enumType.IsEnum)
            return enumType;

        Type? underlyingType = Nullable.GetUnderlyingType(enumType);
        return underlyingType is { IsEnum: true } ? underlyingType : null;
    }

    /// <summary>
    /// True only for a declared member; an undeclared flags combination or a cast out-of-range
    /// number gives false.
    /// </summary>
    public static bool IsEnumValue(this object? obj)
    {
        if (obj == null)
            return false;

        var type = obj.GetType();
        return type.IsEnum && Enum.IsDefined(type, obj);
    }


    /// <summary>
    /// A new one-entry dictionary when the member has TAttr, else an empty one.
    /// </summary>
    public static Dictionary<TEnum, TAttr> GetAttribute<TEnum, TAttr>(this TEnum one)
        where TEnum : struct, Enum
        where TAttr : Attribute
    {
        var attr = GetEnumAttr<TAttr, TEnum>(one);
        if (attr != null)
        {
            return new Dictionary<TEnum, TAttr> { { one, attr } };
        }

        return [];
    }

    /// <summary>
    /// Unwraps a Nullable, then returns the enum type only if it carries [Flags]; null otherwise.
    /// </summary>
    public static Type? EnsureFlags(Type enumType)
    {
        var type = Nullable.GetUnderlyingType(enumType) ?? enumType;
        var flags = type is { IsEnum: true } && IsFlagsEnum(type) ? type : null;
        return flags;
    }

    public static bool IsFlagsEnum(Type enumType)
    {
        return Attribute.IsDefined(enumType, typeof(FlagsAttribute));
    }
    
    /// <summary>
    /// Keys are member values and values are their Common description or name. ToDictionary throws
    /// ArgumentException when two members share a value, since Enum.GetValues lists both.
    /// </summary>
    public static Dictionary<TEnum, string> GetAllWithAnyDescription<TEnum>() where TEnum : struct, Enum =>
        EnumUtils.GetAllEnumCommon<TEnum>().ToDictionary(
            x => x.Value,
            x => EnumUtils.GetEnumCommonDescription<TEnum>(x)
        );
    
    public static List<ICaption> GetCaptions<TEnum>() where TEnum : struct, Enum =>
        GetCodeCaptionPairs<TEnum>().Cast<ICaption>().ToList();


    /// <summary>
    /// Each code is the member's value through Convert.ToInt32, which throws OverflowException for
    /// values outside the int range.
    /// </summary>
    public static List<CodeCaptionPair> GetCodeCaptionPairs<TEnum>() where TEnum : struct, Enum => 
        GetAllWithAnyDescription<TEnum>().Select(x => new CodeCaptionPair(Convert.ToInt32(x.Key), x.Value)).ToList();
}
