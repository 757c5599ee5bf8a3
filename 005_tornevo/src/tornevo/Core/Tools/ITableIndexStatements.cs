namespace tornevo.Core.Tools;

/// <summary>
/// A statement pair that creates an index and drops it again (to test an index and roll it back).
/// </summary>
public interface ITableIndexStatements
{
    string CreateIndexStatement { get; }
    string DropIndexStatement { get; }
}

/// <summary>
/// Where an index recommendation came from: the query text or an execution plan.
/// </summary>
public enum RecommendationSource
{
    QueryAnalysis,
    ExecutionPlan,
}
