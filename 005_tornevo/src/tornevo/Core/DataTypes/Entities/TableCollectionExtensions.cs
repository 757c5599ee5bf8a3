/*
 * Extension methods that build TableCollectionRow values from dictionaries, from selected or all
 * public properties of an object found by reflection, or from plain string arrays. The object
 * overloads throw on null input and fall back to an all-properties row when no selectors are
 * given.
 */
using tornevo.Core.API.Utils.Reflection;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;

namespace tornevo.Core.DataTypes.Entities;

public static class TableCollectionExtensions
{
    public static ITableCollection AsTableCollection<T>(this T obj) where T : class => new TableCollectionAdapter<T>(obj);

    public static TableCollectionRow CreateTableRow(this Dictionary<string, object> dict, bool ignoredefaultvalues)
    {
        List<string>? missing = null;
        // Default or empty values stay in the row; only their keys are listed as missing, so they
        // drop out of RealHeader.
        if (ignoredefaultvalues) missing = dict.Where(x => x.Value.IsDefaultOrEmpty()).Select(x => x.Key).ToList();
        return new(dict.Keys, dict.Values, missing);
    }
    public static TableCollectionRow CreateTableRow<T>(this T obj, bool ignoredefaultvalues, params Expression<Func<T, object>>[] selectors) where T : class
        => obj.CreateTableRow(ignoredefaultvalues, true, selectors);

    public static TableCollectionRow CreateTableRow<T>(this T obj, bool ignoredefaultvalues, bool inherit, params Expression<Func<T, object>>[] selectors) where T : class
    {
        if (obj == null) throw new ArgumentNullException(nameof(obj));
        // Without selectors the row covers all properties, and the inherit flag is passed on.
        if (selectors.HasAny() == false) { return CreateTableRowForAll(obj, ignoredefaultvalues, inherit); }
        var dic = ReflectionUtils.GetPropertiesInfo<T>(obj, ignoredefaultvalues, selectors);
        return new(dic.Keys, dic.Values);
    }
    /// <summary>
    /// Creates a table row for all the properties in the object, including inherited ones. (one level)
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="ignoreIfDefaultValues">If true, ignores properties with default values</param>
    /// <param name="inherit">If true, includes inherited properties</param>
    public static TableCollectionRow CreateTableRowForAll<T>(this T obj, bool ignoreIfDefaultValues = false, bool inherit = true) where T : class
    {
        if (obj == null) throw new ArgumentNullException(nameof(obj));
        var dic = ReflectionUtils.GetAllPropertiesInfo(obj, null, ignoreIfDefaultValues, null, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public, new[] { typeof(JsonIgnoreAttribute) }, false, inherit);
        return new(dic.Keys, dic.Values);
    }
    public static TableCollectionRow CreateTableRowForAllRecursive<TVisit>(this object obj, bool ignoreIfDefaultValues = false) where TVisit : class
    {
        if (obj == null) throw new ArgumentNullException(nameof(obj));
        var dic = ReflectionUtils.GetAllPropertiesInfoRecursive<TVisit>(obj, ignoredefaultvalues: ignoreIfDefaultValues, flags: BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        return new(dic.Keys, dic.Values);
    }


    /// <param name="datarows">Input rows data</param>
    /// <param name="header">If the header is null the biggest length one is used</param>
    public static TableCollectionRow[] CreateSimpleTable(IEnumerable<string[]> datarows, string[]? header = null)
    {
        if (header == null)
        {
            // The longest row itself serves as the header, so it also appears among the returned
            // rows; among rows of equal length the first one wins. Example: rows [x,y] and [z]
            // give header [x,y] and a second row holding only z, whose missing cell shows "-" in
            // ToDictionary.
            header = datarows.MaxBy(x => x.Length);
        }
        // With no rows the result is an empty array.
        return datarows.Select(x => new TableCollectionRow(header, x)).ToArray();
    }
}
