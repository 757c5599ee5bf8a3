/*
 * ExplainCommand holds one row of a query-plan explanation, filled either from a Dict row through
 * the base constructor or from JSON through the JsonProperty names. Possible keys are kept in one
 * array field with two views: an array for JSON and comma-joined text for the row mapping.
 * RefArray wraps the single Ref string as a list. GetExplainRecommentations copies the shared base
 * fields into one ExplainRecommentation per recommendation string. ToString builds a
 * comma-separated summary that starts with the base summary.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.Connectivity.Analysis;

public class ExplainCommand
    : SqlExplainCommandBase
    , ISQLExplain
{
    public ExplainCommand()
    {
    }
    public ExplainCommand(Dict row)
        : base(row)
    {
    }

    [ModelProperty("id"), Common("Id"), JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("partitions"), ModelProperty("partitions"), Common("Partitions")]
    public string Partitions { get; set; }

    /// <summary>
    /// 'PossibleKeys' es como si fuera una propiedad de join.ToArray(, );
    /// </summary>
    [ModelProperty("possible_keys"), Common("PossibleKeysJoin")]
    public string _PossibleKeys
    {     
        // Joins the shared array with ", ", so text set as "a,b" reads back as "a, b".
        get => _possibleKeysArray?.ToText(", ");
        // Splits on commas and trims each part, so "a, b" becomes ["a","b"]; null or empty text
        // clears the array to null rather than leaving an empty array.
        set => _possibleKeysArray = string.IsNullOrEmpty(value) ? null : value.Split(',').Select(k => k.Trim()).ToArray();
    }

    /// <summary>
    /// Backing store shared by _PossibleKeys and PossibleKeys, so setting either one changes both.
    /// </summary>
    string[] _possibleKeysArray = null;
    [JsonProperty("possible_keys"), ModelProperty("PossibleKeys")]
    public string[] PossibleKeys { get => _possibleKeysArray; set => _possibleKeysArray = value; }

    [JsonProperty("key_len"), ModelProperty("key_len"), Common("KeyLength")]
    public string KeyLength { get; set; }

    [JsonProperty("ref"), ModelProperty("ref"), Common("Ref")]
    public string Ref { get; set; }

    public List<string> RefArray
    { 
        // A new list is built on each get, so adding to the returned list leaves Ref unchanged;
        // the setter keeps only the first element, and a null or empty list sets Ref to null.
        get => !string.IsNullOrEmpty(Ref) ? new List<string> { Ref } : new List<string>();
        set => Ref = value?.FirstOrDefault();
    }

    [JsonProperty("rows"), ModelProperty("rows"), Common("Rows")]
    public long Rows { get; set; }

    [JsonProperty("filtered"), ModelProperty("filtered"), Common("Filtered")]
    public decimal Filtered { get; set; }

    [JsonProperty("recommentations"), ModelProperty("recommentations"), Common("Recommentations")]
    public List<string> Recommentations { get; set; }

    protected string GetOrderedRecommentations()
    {
        // Sorting makes the text independent of the list order; a null list gives "".
        return Recommentations?
            .OrderBy(r => r)
            .ToText(", ") ?? "";
    }

    /// <summary>
    /// Filtered is a percentage: 1000 rows at 25.00 gives 250. The cast truncates, so 3 rows at
    /// 50.00 gives 1, not 2.
    /// </summary>
    public long EstimatedCost => (long)(Rows * (Filtered / 100.0m));

    public override string ToString()
    {
        return new[]
        {
            base.ToString(),
            $"Id: {Id}",
            $"Partitions: " + (Partitions ?? "NULL"),
            $"PossibleKeys: " + (_PossibleKeys ?? "NULL"),
            $"KeyLength: " + (KeyLength ?? "NULL"),
            $"Ref: " + (Ref ?? "NULL"),
            $"Rows: {Rows}",
            $"Filtered: {Filtered:F2}%",
            $"Recommentations: " + GetOrderedRecommentations()
        }.ToText(", ");
    }

    internal List<ExplainRecommentation> GetExplainRecommentations()
    {
        // Each new entry gets the same copied context fields and differs only in its
        // Recommentation text.
        return Recommentations.SelectToList(r => new ExplainRecommentation
        {
            SelectType = SelectType,
            Table = Table,
            Type = Type,
            Key = Key,
            Extra = Extra,
            Recommentation = r,
            AttachedCondition = AttachedCondition,
            IndexCondition = IndexCondition,
            TableName = TableName
        });
    }
}
