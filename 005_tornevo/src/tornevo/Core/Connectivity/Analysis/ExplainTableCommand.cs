/*
 * ExplainTableCommand is the table node of the JSON explain output. It extends the row type with
 * fields found only in the JSON: access type, key parts, row estimates, costs, used columns and
 * attached subqueries. Its ToString adds these fields to the row summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;

namespace tornevo.Core.Connectivity.Analysis;

public class ExplainTableCommand : ExplainCommand
{
    /// <summary>
    /// new hides the base string Ref with an array. Code that holds this object through an
    /// ExplainCommand reference sees the base string Ref and RefArray, not this array.
    /// </summary>
    [JsonProperty("ref")]
    public new string[] Ref { get; set; }

    [JsonProperty("access_type"), Common("Access Type")]
    public string AccessType { get; set; }

    [JsonProperty("used_key_parts"), Common("Used Key Parts")]
    public List<string> UsedKeyParts { get; set; }

    [JsonProperty("rows_examined_per_scan"), Common("Rows Examined Per Scan")]
    public long RowsExaminedPerScan { get; set; }

    [JsonProperty("rows_produced_per_join"), Common("Rows Produced Per Join")]
    public long RowsProducedPerJoin { get; set; }

    [JsonProperty("cost_info"), Common("Cost Info")]
    public ExplainCostInfo CostInfo { get; set; }

    [JsonProperty("used_columns"), Common("Used Columns")]
    public List<string> UsedColumns { get; set; }

    [JsonProperty("attached_subqueries"), Common("Attached Subqueries")]
    public List<ExplainSubquery> AttachedSubqueries { get; set; }

    protected string GetOrderedUsedKeyParts()
    {
        // Sorted so the summary is the same whatever order the JSON listed the key parts in; a
        // null list gives "".
        return UsedKeyParts?
            .OrderBy(k => k)
            .ToText(", ") ?? "";
    }

    protected string GetOrderedUsedColumns()
    {
        // Sorted in the same way as the key parts; a null list gives "".
        return UsedColumns?
            .OrderBy(c => c)
            .ToText(", ") ?? "";
    }

    public override string ToString()
    {
        // base.ToString already includes the ExplainCommand fields, so this line extends that
        // summary, and Ref is printed from the base string rather than this array.
        return new[]
         {
            base.ToString(),
            $"TableName: " + TableName,
            $"AccessType: {AccessType}",
            $"UsedKeyParts: " + GetOrderedUsedKeyParts(),
            $"RowsExaminedPerScan: {RowsExaminedPerScan}",
            $"RowsProducedPerJoin: {RowsProducedPerJoin}",
            $"IndexCondition: " + (IndexCondition ?? "NULL"),
            $"CostInfo: " + (CostInfo?.ToString() ?? "NULL"),
            $"UsedColumns: " + GetOrderedUsedColumns(),
            $"AttachedCondition: " + (AttachedCondition ?? "NULL")
        }.ToText(", ");    
    }
}
