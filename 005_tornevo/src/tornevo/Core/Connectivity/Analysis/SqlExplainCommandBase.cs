/*
 * SqlExplainCommandBase holds the fields shared by explain rows and recommendations: select type,
 * table, access type, key and extra text, plus the conditions. Flags and an efficiency rating are
 * derived from those fields on each read. The base also exposes the object as a table row through
 * ITableCollection.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Entities;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace tornevo.Core.Connectivity.Analysis;

public class SqlExplainCommandBase
    : ORMObject
    , ISQLExplain
    , ITableCollection
{
    /// <summary>
    /// Constructor por defecto.
    /// </summary>
    public SqlExplainCommandBase()
    {
        // Only the parameterless constructor sets Code and Visible; the Dict constructor leaves
        // them to ORMObject(row).
        Code = -1;
        Visible = true;
    }
    public SqlExplainCommandBase(Dict row)
        : base(row)
    {
    }
       
    [ModelProperty("select_type"), Common("Select Type"), JsonProperty("select_type")]
    public string SelectType { get; set; }

    [ModelProperty("table"), Common("Table"), JsonProperty("table")]
    public string Table { get; set; }

    [ModelProperty("type"), Common("Type"), JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("key"), Common("Key"), ModelProperty("key")]
    public string Key { get; set; }

    [JsonProperty("extra"), Common("Extra"), ModelProperty("extra")]
    public string Extra { get; set; }

    [JsonProperty("table_name"), Common("Table Name")]
    public string TableName { get; set; }

    /// <summary>
    /// virtual so ExplainRecommentation can add a Common attribute to it.
    /// </summary>
    [JsonProperty("index_condition")]
    public virtual string IndexCondition { get; set; }

    [JsonProperty("attached_condition")]
    public virtual string AttachedCondition { get; set; }

    /// <summary>
    /// A null Key, an empty Key or the literal text "NULL" all count as using no index.
    /// </summary>
    [ModelProperty("IsUsingIndex"), Common("Index?")]
    public bool IsUsingIndex => !string.IsNullOrEmpty(Key) && Key != "NULL";

    /// <summary>
    /// An exact match that is case-sensitive, so "all" is not treated as a full scan.
    /// </summary>
    [ModelProperty("IsFullTableScan"), Common("Full Table Scan?")]
    public bool IsFullTableScan => Type == "ALL";

    /// <summary>
    /// Substring checks on Extra; a null Extra gives false.
    /// </summary>
    public bool HasPerformanceConcerns => Extra?.Contains("Using temporary") == true || Extra?.Contains("Using filesort") == true;
    
    /// <summary>
    /// Each Type maps to one rating, from system and const as Excellent down to ALL as VeryPoor;
    /// any other value, including null, gives Unknown.
    /// </summary>
    public QueryEfficiency GetEfficiencyRating()
    {
        if (Type == "system" || Type == "const") return QueryEfficiency.Excellent;
        if (Type == "eq_ref" || Type == "ref") return QueryEfficiency.Good;
        if (Type == "range" || Type == "index_merge") return QueryEfficiency.Fair;
        if (Type == "index") return QueryEfficiency.Poor;
        if (Type == "ALL") return QueryEfficiency.VeryPoor;
        return QueryEfficiency.Unknown;
    }

    [ModelProperty("IsUsingIndexMerge"), Common("Index Merge?")]
    public bool IsUsingIndexMerge => Type == "index_merge";

    public string[] GetUnionIndexes()
    {
        // Index names are parsed only for index_merge rows that have Extra text.
        if (!IsUsingIndexMerge || string.IsNullOrEmpty(Extra))
            return Array.Empty<string>();

        // Extra "Using union(idx_a, idx_b); Using where" yields ["idx_a","idx_b"]; only the first
        // union(...) group is read.
        var match = Regex.Match(Extra, @"Using union\(([^)]+)\)");
        if (match.Success)
        {
            return match.Groups[1].Value
                .Split(',')
                .Select(idx => idx.Trim())
                .ToArray();
        }

        return Array.Empty<string>();
    }

    public override string ToString()
    {
        // A null Key prints as "NULL", while a null Extra prints as empty text.
        return new[]
        {
            $"SelectType: {SelectType}",
            $"Table: {Table}",
            $"Type: {Type}",
            $"Key: {Key ?? "NULL"}",
            $"Extra: {Extra}",
            $"IsUsingIndex: {IsUsingIndex}",
            $"IsFullTableScan: {IsFullTableScan}",
        }.ToText(", ");
    }

    // ITableCollection: the row's columns are its properties with a Common attribute.
    public string[] GetHeader(bool inherit = false) => TableCollection.GetHeader(GetType(), inherit);

    /// <summary>
    /// The row and the collection come from the same helper as the header, so their columns match
    /// for the same inherit flag.
    /// </summary>
    public TableCollectionRow GetDataRow(bool inherit = false) => TableCollection.CreateDataRow(this, inherit);

    public Dict GetCollection(bool inherit = false) => TableCollection.CreateCollection(this, inherit);
}
