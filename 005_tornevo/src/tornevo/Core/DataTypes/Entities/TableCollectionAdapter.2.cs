/*
 * Turns objects and dictionaries into table rows: a header list kept position-aligned with a value
 * list, plus a list of header names to hide. TableCollection builds headers by reflection from
 * properties marked with CommonAttribute. CreateDataRow pulls values out of an ITableCollection's
 * collection in header order and fills any gaps. Nested dictionaries become nested rows when a row
 * is built, and the string form of each value is produced on demand for display or dictionary
 * export.
 */
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model.Attributes;
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;

namespace tornevo.Core.DataTypes.Entities;

public class TableCollectionRow
{
    /// <summary>
    /// Copies the header and missing sequences so later Add or Insert calls don't change the
    /// caller's sequences; values pass through HandleRecursiveRows.
    /// </summary>
    public TableCollectionRow(IEnumerable<string> header, IEnumerable<object> dataRow, IEnumerable<string>? missing = null)
    {
        Header = new(header);
        DataRowValues = HandleRecursiveRows(dataRow);
        Missing = missing == null ? new() : new(missing);
    }

    /// <summary>
    /// A dictionary value becomes a nested row of its keys and values, and a sequence of
    /// dictionaries becomes a list of nested rows. Arrays and every other value are kept as they
    /// are, and a null input gives an empty list.
    /// </summary>
    private List<object> HandleRecursiveRows(IEnumerable<object> dataRow)
    {
        if (dataRow == null) return new List<object>();

        var data = new List<object>();
        foreach (var d in dataRow)
        {
            if (d is Dictionary<string, object> dic) { data.Add(new TableCollectionRow(dic.Keys, HandleRecursiveRows(dic.Values))); }
            else if (d is IEnumerable<Dictionary<string, object>> grid)
            {
                var container = new List<TableCollectionRow>();
                foreach (var item in grid) { container.Add(new TableCollectionRow(item.Keys, HandleRecursiveRows(item.Values))); }
                data.Add(container);
            }
            else if (d is object[] arr) data.Add(arr);
            else
            {
                data.Add(d);
            }
        }
        return data;
    }
    public List<string> Header { get; set; }
    /// <summary>
    /// Each value is turned into its default string, with null shown as "-".
    /// </summary>
    public string[] DataRow { get => DataRowValues.SelectToArray(x => x?.ToDefaultString() ?? "-"); }
    public List<object> DataRowValues { get; set; }
    public List<string> Missing { get; set; }
    /// <summary>
    /// Header names not listed in Missing; as a set difference it also drops repeated names, so
    /// [A,B,A] minus [B] gives [A].
    /// </summary>
    public string[] RealHeader { get => Header.Except(Missing).ToArray(); }



    public Dictionary<string, object> ToDictionary()
    {
        Dictionary<string, object> dic = new();
        // A header with no matching value, because the row is shorter, maps to "-"; a repeated
        // header name keeps the last value.
        for (var i = 0; i < Header.Count; i++)
        {
            if (i < DataRow.Length) dic[Header[i]] = DataRow[i];
            else dic[Header[i]] = "-";
        }
        return dic;
    }

    /// <summary>
    /// Header and values grow together so positions stay matched; Missing is not touched.
    /// </summary>
    public TableCollectionRow Add(string header, string dataValue)
    {
        Header.Add(header);
        DataRowValues.Add(dataValue);
        return this;
    }

    public TableCollectionRow Insert(string header, string dataValue, int pos = 0)
    {
        Header.Insert(pos, header);
        DataRowValues.Insert(pos, dataValue);
        return this;
    }
}
public interface ITableCollection
{
    /// <param name="inherit">If true, includes inherited table객체</param>
    string[] GetHeader(bool inherit = false);
    Dict GetCollection(bool inherit = false);
    /// <param name="inherit">If true, includes inherited table객체</param>
    TableCollectionRow GetDataRow(bool inherit = false);
}

/// <summary>
/// The helpers of ITableCollection (.NET Framework runs no static interface members).
/// </summary>
public static class TableCollection
{
    /// <param name="inherit">If true, includes inherited table객체</param>
    public static string[] GetHeader<T>(bool inherit = false, BindingFlags? flags = null, bool useDescription = false) => GetHeader(typeof(T), inherit: inherit, flags: flags, useDescription: useDescription);
    public static string[] GetHeader(Type type, bool inherit = false, BindingFlags? flags = null, bool useDescription = false) => CreateHeader(type, inherit, flags, useDescription);
    public static string[] CreateHeader<T>(bool inherit = false, bool useDescription = false) where T : ITableCollection, new() => CreateHeader(typeof(T), inherit, useDescription: useDescription);
    public static string[] CreateHeader(Type type, bool inherit = false, BindingFlags? flags = null, bool useDescription = false)
    {
        // Default flags are public instance and static members; useDescription picks each
        // property's description instead of its name.
        return CreateHeaderCommonAttr(type, inherit, flags ?? BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)
            .Select(x => useDescription ? x.Item2 : x.Item1).ToArray();
    }
    public static List<object[]> GetDataRows<T>(IEnumerable<T> list, bool inherit = false) where T : ITableCollection
    {
        // Gives one object array per item, taken from the collection's values only, without their
        // keys.
        return list.SelectToList(x => x.GetCollection(inherit).Values.Cast<object>().ToArray());
    }

    public static (string, string)[] CreateHeaderCommonAttr(Type type, bool inherit = false, BindingFlags? flags = null)
    {
        return ReflectionUtils.GetPropsWithOneAttr<CommonAttribute>(type, true, includeBaseProperties: inherit, flags: flags)
        .SelectToArray(x => (x.Key.Name, x.Value.GetOneDescription()));
    }
    public static Dict CreateCollection<T>(T c, bool inherit = false, bool useDescription = false) where T : ITableCollection =>
       new(ReflectionUtils.GetAllPropertiesInfo(c, inherit: inherit, useDescription: useDescription));
    public static Dict GetAllRowsCollection<T>(T c, bool inherit = false, bool useDescription = false) where T : ITableCollection =>
      new(ReflectionUtils.GetAllPropertiesInfo(c, inherit: inherit, useDescription: useDescription));

    public static TableCollectionRow CreateDataRow(ITableCollection c, bool inherit = false, bool useDescription = false)
    {
        // 헤더 순서 보장
        var cols = c.GetHeader(inherit: inherit).ToList();
        var dic = c.GetCollection(inherit);
        var missing = new List<string>();
        // Example: header [A,B,C] with collection keys A and C gives values [a,"-",c] and Missing
        // [B], so RealHeader is [A,C].
        var rows = cols.Select(x =>
        {
            if (dic.ContainsKey(x) == false) { missing.Add(x); return "-"; }
            else return dic[x];
        }).ToArray();
        return new(cols, rows, missing);
    }

}
