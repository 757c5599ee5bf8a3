/*
 * Base description of a DynamoDB table for a stage, holding its name, key attribute names, indexes
 * and timestamp format. It also has helpers that quote names and join them into dotted paths.
 * Subclasses supply DefaultName, which the stage-dependent naming uses.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core.Aws;

public abstract class DynamoDBTable
{
    public DynamoDBTable(StageEnum stageKind)
    {
        this.StageKind = stageKind;
    }

    public StageEnum StageKind { get; set; }
    public string Name { get; set; }
    public string PartitionKey { get; set; }
    public string SortKey { get; set; }
    /// <summary>
    /// Always two entries; the second is null when no sort key is set.
    /// </summary>
    public string[] CompositeKey { get => new string[] { PartitionKey, SortKey }; }
    public string SortKey_Quoted => SortKey.Enclose(In.DoubleQ);
    public DynamoDBTable[] Indexes { get; set; }
    public string TimestampFormat { get; set; } = "yyyyMMdd-HHmmss.fff";

    public virtual string Name_Quoted => Name.Enclose(In.DoubleQ);
    public abstract string DefaultName { get; }
    public static string EnsureQuotedName(string name)
    {
        var r = name?.Trim();
        // A name already both starting and ending with a quote is kept; otherwise stray quotes are
        // trimmed and it is re-enclosed, so ab" becomes "ab". Null stays null, and blank input
        // trims to an empty string.
        if (r is not null && r.Length > 0 && (!r.EndsWith('"') || !r.StartsWith('"')))
        {
            r = r.Trim('"');
            r = r.Enclose(In.DoubleQ);
        }
        return r;
    }
    public string ToTimestampValue(DateTime value, bool trimmed = true)
    {
        var r = value.ToString(TimestampFormat);
        return r;
    }
    /// <summary>
    /// Null or empty parts are dropped, so ("db", null, "t") gives "db"."t".
    /// </summary>
    public static string EnsureTableName(params string[] parts) => parts
        .Where(x => !string.IsNullOrEmpty(x))
        .Select(x => EnsureQuotedName(x))
        .ToText(".");

    /// <summary>
    /// The Testing stage appends "develop" with a hyphen, e.g. "orders-develop"; every other stage
    /// yields DefaultName alone.
    /// </summary>
    protected string GetTableNameByStage(StageEnum stageKind) =>
        new string[] { DefaultName, stageKind == StageEnum.Testing ? "develop" : null }
            .ToText('-', removeempty: true);



}
