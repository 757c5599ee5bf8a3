/*
 * Describes a suggested index on one table and derives its name, display text, and CREATE and DROP
 * statements from the table, column list and optional suffix.
 */
namespace tornevo.Core.Tools;

public class IndexRecommendation : ITableIndexStatements
{
    public IndexRecommendation(RecommendationSource source)
    {
        Source = source;
    }

    public string TableName { get; set; }
    public List<string> Columns { get; set; }
    public string Reason { get; set; }
    public string? NameSuffix { get; set; }

    /// <summary>
    /// Example: table Orders with columns [CustomerId, Date] and no suffix gives
    /// IX_Orders_CustomerId_Date.
    /// </summary>
    public string SuggestedIndexName =>
        $"IX_{TableName}_{string.Join("_", Columns)}{(string.IsNullOrEmpty(NameSuffix) ? "" : "_" + NameSuffix)}";
        
    public string ColumnsString => string.Join(", ", Columns);
    
    public string CreateIndexStatement => 
        $"CREATE INDEX {SuggestedIndexName} ON [{TableName?.Replace("]", "]]")}] " +
        $"({string.Join(", ", Columns.Select(c => $"[{c?.Replace("]", "]]")}]"))})";
        
    public string DropIndexStatement => 
        $"DROP INDEX {TableName}.{SuggestedIndexName}";
    
    public double EstimatedImpact { get; set; }
    public RecommendationSource Source { get; set; }

    public override string ToString()
    {
        return $"Table: {TableName}\n" +
               $"Columns: {string.Join(", ", Columns)}\n" +
               $"Reason: {Reason}\n" +
               $"SQL: {CreateIndexStatement}\n" +
               $"Estimated Impact: {EstimatedImpact:P}";
    }
}
