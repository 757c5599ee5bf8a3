/*
 * These classes mirror nested JSON explain output, which Newtonsoft fills by the JsonProperty
 * names. The root holds a query block. A block can hold a table, nested-loop items, ordering and
 * grouping operations and having-subqueries. Nested-loop items and subqueries point back to nested
 * loops and query blocks, so the depth of the object tree follows the JSON. Table nodes are
 * ExplainTableCommand, so they also carry the row-level fields. Each ToString gives a one-line
 * summary of its own node, with "NULL" for absent parts, and goes no deeper than one level.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace tornevo.Core.Connectivity.Analysis;

public class ExplainJsonRoot
{
    [JsonProperty("query_block")]
    public ExplainQueryBlock QueryBlock { get; set; }
}

/// <summary>
/// A query block can hold several of these parts at once; any part missing from the JSON stays
/// null.
/// </summary>
public class ExplainQueryBlock
{
    [JsonProperty("select_id"), Common("Select ID")]
    public int SelectId { get; set; }

    [JsonProperty("cost_info"), Common("Cost Info")]
    public ExplainCostInfo CostInfo { get; set; }

    /// <summary>
    /// Each item may hold its own nested loop, so walking the plan means recursing through
    /// NestedLoop.
    /// </summary>
    [JsonProperty("nested_loop"), Common("Nested Loop")]
    public List<ExplainNestedLoopItem> NestedLoop { get; set; }

    [JsonProperty("table"), Common("Table")]
    public ExplainTableCommand Table { get; set; }

    [JsonProperty("ordering_operation"), Common("Ordering Operation")]
    public ExplainOrderingOperation OrderingOperation { get; set; }

    [JsonProperty("grouping_operation"), Common("Grouping Operation")]
    public ExplainGroupingOperation GroupingOperation { get; set; }

    [JsonProperty("having_subqueries"), Common("Having Subqueries")]
    public List<ExplainSubquery> HavingSubqueries { get; set; }

    /// <summary>
    /// Reports only the count of nested-loop items and the table name, leaving out the ordering,
    /// grouping and having-subquery parts; a null list counts as 0.
    /// </summary>
    public override string ToString()
    {
        return new[]
        {
            $"SelectId: {SelectId}",
            $"CostInfo: " + (CostInfo?.ToString() ?? "NULL"),
            $"NestedLoop Count: {NestedLoop?.Count ?? 0}",
            $"Table: " + (Table?.TableName ?? "NULL")
        }.ToText(", ");
    }
}

/// <summary>
/// The cost values are nullable, so a key missing from the JSON stays null instead of reading as 0.
/// DataReadPerJoin is kept as text.
/// </summary>
public class ExplainCostInfo
{
    [JsonProperty("query_cost"), Common("Query Cost")]
    public decimal? QueryCost { get; set; }

    [JsonProperty("read_cost"), Common("Read Cost")]
    public decimal? ReadCost { get; set; }

    [JsonProperty("eval_cost"), Common("Eval Cost")]
    public decimal? EvalCost { get; set; }

    [JsonProperty("prefix_cost"), Common("Prefix Cost")]
    public decimal? PrefixCost { get; set; }

    [JsonProperty("data_read_per_join"), Common("Data Read Per Join")]
    public string DataReadPerJoin { get; set; }

    [JsonProperty("sort_cost"), Common("Sort Cost")]
    public decimal? SortCost { get; set; }

    /// <summary>
    /// F2 renders 12.5 as "12.50". SortCost is not part of this summary.
    /// </summary>
    public override string ToString()
    {
        return new[]
        {
            $"QueryCost: " + (QueryCost?.ToString("F2") ?? "NULL"),
            $"ReadCost: " + (ReadCost?.ToString("F2") ?? "NULL"),
            $"EvalCost: " + (EvalCost?.ToString("F2") ?? "NULL"),
            $"PrefixCost: " + (PrefixCost?.ToString("F2") ?? "NULL"),
            $"DataReadPerJoin: " + (DataReadPerJoin ?? "NULL"),
        }.ToText(", ");
    }
}

/// <summary>
/// Either Table or NestedLoop, or both, may be set, depending on the JSON.
/// </summary>
public class ExplainNestedLoopItem
{
    [JsonProperty("table"), Common("Table")]
    public ExplainTableCommand Table { get; set; }

    [JsonProperty("nested_loop"), Common("Nested Loop")]
    public List<ExplainNestedLoopItem> NestedLoop { get; set; }

    public override string ToString()
    {
        // HasNested is "No" both for a null list and for an empty one, because null?.Count > 0 is
        // false.
        return $"Table: {Table?.TableName ?? "NULL"}, " +
               $"HasNested: {(NestedLoop?.Count > 0 ? "Yes" : "No")}";
    }
}

/// <summary>
/// Dependent and Cacheable are nullable, so an absent flag prints as "NULL" rather than False.
/// </summary>
public class ExplainSubquery
{
    [JsonProperty("dependent"), Common("Dependent")]
    public bool? Dependent { get; set; }

    [JsonProperty("cacheable"), Common("Cacheable")]
    public bool? Cacheable { get; set; }

    [JsonProperty("query_block"), Common("Query Block")]
    public ExplainQueryBlock QueryBlock { get; set; }

    public override string ToString()
    {
        return new[]
        {
            $"Dependent: " + (Dependent?.ToString() ?? "NULL"),
            $"Cacheable: " + (Cacheable?.ToString() ?? "NULL"),
            $"QueryBlock: " + (QueryBlock?.SelectId.ToString() ?? "NULL")
        }.ToText(", ");
    }
}

/// <summary>
/// Unlike the grouping operation, an ordering operation can hold a Table directly.
/// </summary>
public class ExplainOrderingOperation
{
    [JsonProperty("using_temporary_table"), Common("Using Temporary Table")]
    public bool? UsingTemporaryTable { get; set; }

    [JsonProperty("using_filesort"), Common("Using Filesort")]
    public bool? UsingFilesort { get; set; }

    [JsonProperty("cost_info"), Common("Cost Info")]
    public ExplainCostInfo CostInfo { get; set; }

    [JsonProperty("nested_loop"), Common("Nested Loop")]
    public List<ExplainNestedLoopItem> NestedLoop { get; set; }

    [JsonProperty("table"), Common("Table")]
    public ExplainTableCommand Table { get; set; }

    /// <summary>
    /// Table and NestedLoop are left out of this summary.
    /// </summary>
    public override string ToString()
    {
        return new[]
        {
            $"UsingTemporaryTable: " + (UsingTemporaryTable?.ToString() ?? "NULL"),
            $"UsingFilesort: " + (UsingFilesort?.ToString() ?? "NULL"),
            $"CostInfo: " + (CostInfo?.ToString() ?? "NULL")
        }.ToText(", ");
    }
}

public class ExplainGroupingOperation
{
    [JsonProperty("using_temporary_table"), Common("Using Temporary Table")]
    public bool? UsingTemporaryTable { get; set; }

    [JsonProperty("using_filesort"), Common("Using Filesort")]
    public bool? UsingFilesort { get; set; }

    [JsonProperty("cost_info"), Common("Cost Info")]
    public ExplainCostInfo CostInfo { get; set; }

    [JsonProperty("nested_loop"), Common("Nested Loop")]
    public List<ExplainNestedLoopItem> NestedLoop { get; set; }

    public override string ToString()
    {
        return new[]
        {
            $"UsingTemporaryTable: " + (UsingTemporaryTable?.ToString() ?? "NULL"),
            $"UsingFilesort: " + (UsingFilesort?.ToString() ?? "NULL"),
            $"CostInfo: " + (CostInfo?.ToString() ?? "NULL"),
        }.ToText(", ");
    }
}
