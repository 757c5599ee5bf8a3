/*
 * Examines a slow SQL query against a live connection and builds a performance report from the
 * server's EXPLAIN output. ExamineQuery first resolves the SQL text to run: it pulls the statement
 * out of a proxy call, or strips quoted view prefixes. It then times the query, unless a timing
 * context is passed in, and stops with a warning when the query is both fast and examined few
 * rows. Otherwise it runs EXPLAIN FORMAT=JSON, EXPLAIN ANALYZE and plain EXPLAIN. The JSON plan is
 * walked for tables that enrich the EXPLAIN rows and their recommendations, and the ANALYZE text
 * is parsed into an indentation-based operation tree. The rows are summed into a
 * QueryPerformanceAnalysis, which gets timing metrics and is printed to the console and the log
 * file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.DataTypes.Entities;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.Output.Components;
using Newtonsoft.Json;
using Spectre.Console;
using alneria.Connectivity;

namespace tornevo.Core.Connectivity.Analysis;

/// <summary>
/// Extension methods that flatten the JSON plan into a single list of table entries by recursively
/// walking query blocks, nested loops, ordering and grouping operations and subqueries.
/// </summary>
public static class ExplainJsonExtensions
{
    /// <summary>
    ///     Gets all tables from the ExplainJSON, including those within nested loops
    /// </summary>
    public static List<ExplainTableCommand> GetAllTables(this ExplainJsonRoot root)
    {
        var AllTables = new List<ExplainTableCommand>();

        // A null root or a root without a query block yields an empty list, never null, so callers
        // can count or group without checks.
        if (root?.QueryBlock == null)
            return AllTables;

        // One shared list is passed down the recursion, so tables appear depth-first in the order
        // they are reached, and repeated tables are kept as separate entries.
        CollectTablesFromQueryBlock(root.QueryBlock, AllTables);

        return AllTables;
    }

    /// <summary>
    /// Visits, in order, the block's own table, its nested loop items, its ordering operation, its
    /// grouping operation and then each HAVING subquery, recursing back into this method for
    /// subquery blocks.
    /// </summary>
    private static void CollectTablesFromQueryBlock(ExplainQueryBlock queryBlock,
        List<ExplainTableCommand> tables)
    {
        if (queryBlock == null) return;

        // Add direct table access
        if (queryBlock.Table != null) tables.Add(queryBlock.Table);

        // Handle nested loop operations
        if (queryBlock.NestedLoop != null)
            foreach (var nestedItem in queryBlock.NestedLoop)
                CollectTablesFromNestedLoop(nestedItem, tables);

        // Handle ordering operations
        if (queryBlock.OrderingOperation != null)
            CollectTablesFromOrderingOperation(queryBlock.OrderingOperation, tables);

        // Handle grouping operations
        if (queryBlock.GroupingOperation != null)
            CollectTablesFromGroupingOperation(queryBlock.GroupingOperation, tables);

        // Handle having subqueries
        if (queryBlock.HavingSubqueries != null)
            foreach (var subquery in queryBlock.HavingSubqueries)
                if (subquery.QueryBlock != null)
                    CollectTablesFromQueryBlock(subquery.QueryBlock, tables);
    }

    /// <summary>
    /// Adds the item's table before any subqueries attached to that table, then descends into
    /// deeper nested loop items; attached subqueries are only reached when the item has a table.
    /// </summary>
    private static void CollectTablesFromNestedLoop(ExplainNestedLoopItem nestedItem,
        List<ExplainTableCommand> tables)
    {
        if (nestedItem == null) return;

        // Add direct table
        if (nestedItem.Table != null)
        {
            tables.Add(nestedItem.Table);

            // Handle attached subqueries
            if (nestedItem.Table.AttachedSubqueries != null)
                foreach (var subquery in nestedItem.Table.AttachedSubqueries)
                    if (subquery.QueryBlock != null)
                        CollectTablesFromQueryBlock(subquery.QueryBlock, tables);
        }

        // Handle deeper nested loops
        if (nestedItem.NestedLoop != null)
            foreach (var deeperNested in nestedItem.NestedLoop)
                CollectTablesFromNestedLoop(deeperNested, tables);
    }

    /// <summary>
    /// An ordering operation may hold a direct table as well as its own nested loop, and both are
    /// collected.
    /// </summary>
    private static void CollectTablesFromOrderingOperation(ExplainOrderingOperation orderingOp,
        List<ExplainTableCommand> tables)
    {
        if (orderingOp == null) return;

        if (orderingOp.Table != null) tables.Add(orderingOp.Table);

        if (orderingOp.NestedLoop != null)
            foreach (var nestedItem in orderingOp.NestedLoop)
                CollectTablesFromNestedLoop(nestedItem, tables);
    }

    /// <summary>
    /// Only the nested loop of a grouping operation is walked; no direct table is read here.
    /// </summary>
    private static void CollectTablesFromGroupingOperation(ExplainGroupingOperation groupingOp,
        List<ExplainTableCommand> tables)
    {
        if (groupingOp == null) return;

        if (groupingOp.NestedLoop != null)
            foreach (var nestedItem in groupingOp.NestedLoop)
                CollectTablesFromNestedLoop(nestedItem, tables);
    }

    /// <summary>
    ///     Gets the count of all tables in the ExplainJSON
    /// </summary>
    public static int GetTableCount(this ExplainJsonRoot root)
    {
        // Rebuilds the full list on each call, so the count includes duplicate tables.
        return root.GetAllTables().Count;
    }

    /// <summary>
    ///     Gets tables grouped by table name
    /// </summary>
    public static Dictionary<string, List<ExplainTableCommand>> GetTablesByName(
        this ExplainJsonRoot root)
    {
        // Tables with a null name are grouped under the key "Unknown", so several unnamed entries
        // share one bucket.
        return root.GetAllTables()
            .GroupBy(t => t.TableName ?? "Unknown")
            .ToDictionary(g => g.Key, g => g.ToList());
    }
}

/// <summary>
///     Analyzes query execution plans to identify performance issues
/// </summary>
public static class ExplainAnalyzeExtensions
{
    /// <summary>
    ///     Performs comprehensive performance analysis on the explain results
    /// </summary>
    public static QueryPerformanceAnalysis AnalyzePerformance(
        this IEnumerable<ExplainCommand> explainResults, ExplainJsonRoot explainJSON, int? isHighExamined)
    {
        // Materialized once because the sequence is enumerated several times below and the rows
        // are changed in place.
        var results = explainResults.ToList();

        // Must run before the summary is built, because it writes table details and recommendation
        // lists into each row that the aggregate properties then read.
        GenerateRecommendations(results, explainJSON, isHighExamined);

        // Recommendations from all rows are merged and passed through Distinct, so the same advice
        // from several steps is listed once.
        return new QueryPerformanceAnalysis
        {
            TotalSteps = results.Count,
            TotalEstimatedRows = results.Sum(r => r.Rows),
            HasFullTableScans = results.Any(r => r.IsFullTableScan),
            HasPerformanceConcerns = results.Any(r => r.HasPerformanceConcerns),
            WorstEfficiencyRating = results.Min(r => r.GetEfficiencyRating()),
            BestEfficiencyRating = results.Max(r => r.GetEfficiencyRating()),
            StepsUsingIndexes = results.Count(r => r.IsUsingIndex),
            Recommendations = results.SelectMany(x => x.GetExplainRecommentations()).Distinct().ToList()
        };
    }

    /// <summary>
    ///     Generate recommendations based on query analysis
    /// </summary>
    private static void GenerateRecommendations(List<ExplainCommand> records,
        ExplainJsonRoot explainJSON, int? isHighExamined = 10000)
    {
        // Matching is by table name only, so the table data from the JSON plan is copied onto the
        // EXPLAIN rows that name the same table.
        var AllTables = explainJSON.GetAllTables();


        var recommendations = new List<string>();

        foreach (var r in records)
        {
            // The first JSON table whose name matches the row's table (by EqNoCase) wins; when a
            // table appears twice, as in a self-join, both rows receive the first entry's
            // conditions.
            var table = AllTables.FirstOrDefault(t => t.TableName?.EqNoCase(r.Table) == true);
            if (table != null)
            {
                r.IndexCondition = table.IndexCondition;
                r.AttachedCondition = table.AttachedCondition;
                r.TableName = table.TableName;
            }

            var recomm = new List<string>();
            if (r.IsFullTableScan) recomm.Add("Consider adding indexes for full table scans");
            if (r.Extra?.Contains("Using filesort") ?? false)
                recomm.Add("Consider optimizing ORDER BY clauses to avoid filesort");
            if (r.Extra?.Contains("Using temporary") ?? false)
                recomm.Add("Query uses temporary tables - consider query restructuring");
            // With the default of 5000 from ExamineQuery, a step estimating 6000 rows adds "High
            // row count steps detected: orders: 6000"; a null threshold makes the lifted
            // comparison false, so no message is added.
            if (r.Rows > isHighExamined)
                recomm.Add($"High row count steps detected: {r.Table}: {r.Rows}");

            r.Recommentations = recomm;
            recommendations.AddRange(recomm);
        }
    }
}

/// <summary>
/// Plain data holder for a statement and counts of its parameters and placeholders; nothing in this
/// code fills or reads it.
/// </summary>
public class ParameterInfo
{
    public string SqlStatement { get; set; }
    public int TotalParameters { get; set; }
    public int PlaceholderCount { get; set; }
    public List<string> ReplacementParameters { get; set; } = new();
    public bool CanReplacePlaceholders { get; set; }
}

/// <summary>
/// Summary of one analysis; the table helpers below turn it into headers, a data row or a keyed
/// collection for display.
/// </summary>
public class QueryPerformanceAnalysis : ITableCollection
{
    /// <summary>
    /// Filled by GetQueryPerformanceAnalysis with the original slow-log figures and the current
    /// per-step durations, after AnalyzePerformance has built the object.
    /// </summary>
    [Common("Basic Metrics")]
    public Dictionary<string, object> BasicMetrics { get; internal set; }

    [Common("Total Steps")] public int TotalSteps { get; set; }

    [Common("Total Estimated Rows")] public long TotalEstimatedRows { get; set; }

    [Common("Has Full Table Scans")] public bool HasFullTableScans { get; set; }

    [Common("Has Performance Concerns")] public bool HasPerformanceConcerns { get; set; }

    [Common("Worst Efficiency Rating")] public QueryEfficiency WorstEfficiencyRating { get; set; }

    [Common("Best Efficiency Rating")] public QueryEfficiency BestEfficiencyRating { get; set; }

    [Common("Steps Using Indexes")] public int StepsUsingIndexes { get; set; }

    /// <summary>
    /// Kept out of JSON serialization, so only the scalar metrics and BasicMetrics are written.
    /// </summary>
    [JsonIgnore] public List<ExplainRecommentation> Recommendations { get; set; } = new();

    public string[] GetHeader(bool inherit = false)
    {
        return TableCollection.GetHeader<QueryPerformanceAnalysis>(inherit);
    }

    public TableCollectionRow GetDataRow(bool inherit = false)
    {
        return TableCollection.CreateDataRow(this, inherit);
    }

    public Dict GetCollection(bool inherit = false)
    {
        return TableCollection.CreateCollection<QueryPerformanceAnalysis>(this, inherit);
    }
}

/// <summary>
///     Main analyzer class for examining query performance
/// </summary>
public class RemoteSqlQueryAnalyzer
{
    private string LogFile { get; set; }

    /// <summary>
    /// The file name given here is the default log target for LogQueryPerformance when no file name
    /// is passed.
    /// </summary>
    public RemoteSqlQueryAnalyzer(string logfiname)
    {
        LogFile = logfiname;
    }

    /// <summary>
    /// Returns a result with a warning and no object when the query is fast and examined few rows,
    /// and a result with errors when the SQL text cannot be resolved; the defaults treat more than
    /// 1.5 seconds or more than 5000 examined rows as worth analysing.
    /// </summary>
    public Result<QueryPerformanceAnalysis> ExamineQuery(ConnBase conn, SlowQuery query, LogCommandContext existing = null,
        bool? usesProxy = default, decimal? isLongSeconds = (decimal)1.500, int? isHighExamined = 5000 )
    {
        var examineResult = new Result<QueryPerformanceAnalysis>();
        // When the caller does not say whether a proxy is involved, the query itself is asked, and
        // that decides how GetRealQuery extracts the SQL.
        usesProxy ??= query.UsesProxy(conn);
        // Get actual SQL
        var realQueryResult = GetRealQuery(conn, query, usesProxy.Value);

        // Stops before anything runs on the server when no usable SQL text could be obtained.
        if (examineResult.Check(realQueryResult).HasErrors) return examineResult;
        var realQuery = realQueryResult.Object;

        // Execute query with timing
        var timer = existing ?? new LogCommandContext(null, false, null);

        // A passed-in timing context is reused as is and the query is not executed again; only a
        // fresh context triggers the timed run below.
        if (existing == null)
        {
            // Executing the query fills the timer's step durations through the log command
            // context.
            var result = conn.QueryScriptList(realQuery, logCommandContext: timer);
            var resultCount = result.Length;

            // Every value of every row is turned into text only to measure how long result
            // processing takes; the elapsed seconds are added to the ProcessResults step.
            var startn = DateTime.Now;
            var strResult = result
                .Select(x => x.Select(y => y.Value?.ToString() ?? "").ToTextLines()).ToList().ToTextLines();
            var endn = DateTime.Now;
            // The dictionary indexer needs the ProcessResults key to exist already in the timer's
            // durations, or it throws.
            timer.Durations[LogCommandSteps.ProcessResults] =
                timer.Durations[LogCommandSteps.ProcessResults] + Convert.ToDecimal((endn - startn).TotalSeconds);

            // Runs after ProcessResults is updated so that the TotalProcess value read next
            // includes the result-processing time.
            timer.CalcDurations();
        }

        var duration = timer.Durations[LogCommandSteps.TotalProcess];
        // Check if query is long enough to warrant analysis
        var isLongDuration = duration > isLongSeconds.GetValueOrDefault();
        // Examined rows come from the original slow-log entry, not from the run above, so a query
        // can qualify on history alone; for example, 0.8 s against 1.5 s with 12000 rows against
        // 5000 still proceeds.
        var isHighExaminedRows = query.RowsExamined > isHighExamined.GetValueOrDefault();

        // Analysis proceeds when either threshold is exceeded; only a query under both is skipped.
        if (!isLongDuration && !isHighExaminedRows)
        {
            examineResult.AddWarning("Query executed quickly and with low examined rows");
            return examineResult;
        }

        // Get EXPLAIN JSON for comprehensive analysis
        var explainJsonResult =
            conn.QueryScriptList("EXPLAIN FORMAT=JSON " + realQuery, logCommandContext: null);
        // Reads the first column of the first row of the first result set, where the server
        // returns the plan as one JSON string.
        var explainJson = explainJsonResult[0].First().Value as string;
        var explainJSON =
            Newtonsoft.Json.JsonConvert.DeserializeObject<ExplainJsonRoot>(explainJson);

        // EXPLAIN ANALYZE executes the statement again and returns its annotated plan as a single
        // text value, read the same way as the JSON plan.
        var explainJSONVSAnalyze =
            conn.QueryScriptList("EXPLAIN ANALYZE " + realQuery, logCommandContext: null);
        var explainJSONVSAnalyzeResult = explainJSONVSAnalyze[0].First().Value as string;

        // Converts the indented tree text into an operation hierarchy with cost and actual timing
        // per node.
        var analyze = ExplainAnalyzeParser.ParseExplainAnalyze(explainJSONVSAnalyzeResult);


        // Get EXPLAIN for table-specific analysis
        var explain = conn.QueryScriptORMList<ExplainCommand>("EXPLAIN " + realQuery, param: null).ToList();

        // Analyze performance for all query types
        var analysis = GetQueryPerformanceAnalysis(query.RowsExamined, query, explainJSON, explain, analyze,
            timer.Durations, true, isHighExamined);
        // Errors in building the analysis stop here; otherwise the analysis becomes this method's
        // result object.
        if (examineResult.Check(analysis).HasErrors) return examineResult;

        examineResult.Object = analysis.Object;
        return examineResult;
    }

    /// <summary>
    /// Chooses the SQL text in this order: proxy extraction, then view-prefix stripping, then the
    /// query text unchanged.
    /// </summary>
    private Result<string> GetRealQuery(ConnBase conn, SlowQuery query, bool usesProxy)
    {
        var r = new Result<string>();
        if (usesProxy)
        {
            var result = ExtractFromProxyRoutine(query.SqlQuery);
            // An unfinished extraction and an empty extracted statement both count as failure, so
            // an empty string is never returned as the SQL.
            if (!r.Check(result).Finished || result.Object.IsEmpty())
            {
                r.AddError("Failed to extract SQL from proxy routine");
                return r;
            }
            r.Object = result.Object;
        }
        else if (query.UsesViews(conn))
        {
            // Only queries that use views have their quoted view names rewritten; others are run
            // exactly as logged.
            r.Object = ReplaceViews(query.SqlQuery);
        }
        else
        {
            r.Object = query.SqlQuery;
        }

        return r;
    }


    /// <summary>
    ///     Logs query performance analysis results
    /// </summary>
    public void LogQueryPerformance(QueryPerformanceAnalysis performanceAnalysis, List<ExplainCommand> explain,
        string filename = null)
    {
        // An explicit file name overrides the one given to the constructor.
        var logFile = filename ?? LogFile;

        // Log performance analysis
        var performanceTable = performanceAnalysis.CreateTableRowForAll(true);
        // The summary is shown as a property grid and the EXPLAIN rows as a table; each is written
        // to the console and then exported as text to the same log file.
        var performanceTableReport = performanceTable.PropertyGrid();
        AnsiConsoleExt.Write(performanceTableReport);
        Log.WriteLine(performanceTableReport.ExportTextWithAlterConsole(), logFile);

        // Log EXPLAIN results
        var explainTable = explain.Table(true, "EXPLAIN");
        AnsiConsoleExt.Write(explainTable);
        Log.WriteLine(explainTable.ExportTextWithAlterConsole(), logFile);
    }


    /// <summary>
    ///     Gets comprehensive query performance analysis
    /// </summary>
    private Result<QueryPerformanceAnalysis> GetQueryPerformanceAnalysis(long currentRowsReturned, SlowQuery query,
        ExplainJsonRoot explainJSON, List<ExplainCommand> explain, ExplainAnalyzeResult analyze,
        Dictionary<LogCommandSteps, decimal> durations, bool log, int? isHighExamined = default)
    {
        // AnalyzePerformance also changes the rows in the explain list, so the EXPLAIN table
        // logged later shows the enriched rows.
        var result = new Result<QueryPerformanceAnalysis>();
        var analysis = explain.AnalyzePerformance(explainJSON, isHighExamined);

        // The original duration is cast to int, so 2.9 seconds is shown as 2.
        var BasicMetrics = new Dictionary<string, object>
        {
            { "Original duration (s)", (int)query.QueryTime.TotalSeconds },
            { "Current execution rows returned", currentRowsReturned },
            { "Original rows examined", query.RowsExamined },
            { "Original rows sent", query.RowsSent }
        };
        // Each timing step becomes its own metric key, such as "Current duration TotalProcess
        // (s)"; assigning by key replaces any earlier entry with the same name.
        if (durations != null)
            foreach (var kvp in durations)
                BasicMetrics[$"Current duration {kvp.Key} (s)"] = kvp.Value;
        analysis.BasicMetrics = BasicMetrics;

        result.Object = analysis;

        if (log) LogQueryPerformance(analysis, explain);

        return result;
    }


    /// <summary>
    /// Removes a VW_ prefix, in any letter case, that directly follows a double quote, so
    /// "\"VW_Orders\"" becomes "\"Orders\""; unquoted names are left unchanged.
    /// </summary>
    private string ReplaceViews(string text)
    {
        return text = Regex.Replace(text, "\"VW_", "\"", RegexOptions.IgnoreCase);
    }


    /// <summary>
    /// Leaves Object null when the SELECT parameter cannot be extracted, which GetRealQuery treats
    /// as failure.
    /// </summary>
    private Result<string> ExtractFromProxyRoutine(string sqlQuery)
    {
        var result = new Result<string>();

        var query = SqlParameterExtractor.ExtractSelectParameter(sqlQuery);
        string sql;
        // The extracted statement also has its view prefixes stripped, so proxy queries are always
        // run against the base names.
        if (result.Check(query).Finished && (sql = query.Object) != null)
        {
            sql = ReplaceViews(sql);
            result.Object = sql;
        }

        return result;
    }

    #region Helper Classes


    /// <summary>
    /// One node of the EXPLAIN ANALYZE tree; Parent and Children are set by the parser from
    /// indentation, and IndentLevel counts steps of four leading spaces.
    /// </summary>
    public class ExplainAnalyzeOperation
    {
        public string OperationType { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public int IndentLevel { get; set; }
        public ExplainAnalyzeCost? Cost { get; set; }
        public ExplainAnalyzeActual? Actual { get; set; }
        public List<ExplainAnalyzeOperation> Children { get; set; } = new();
        public ExplainAnalyzeOperation? Parent { get; set; }
    }

    /// <summary>
    /// Optimizer estimates parsed from the "(cost=... rows=...)" part of a line; a node without
    /// that part keeps Cost null.
    /// </summary>
    public class ExplainAnalyzeCost
    {
        public decimal CostValue { get; set; }
        public decimal EstimatedRows { get; set; }
    }

    /// <summary>
    /// Measured values from the "(actual time=start..end rows=... loops=...)" part; for a "(never
    /// executed)" node the times stay null, with rows and loops set to zero.
    /// </summary>
    public class ExplainAnalyzeActual
    {
        public decimal? StartTime { get; set; }
        public decimal? EndTime { get; set; }
        public decimal ActualRows { get; set; }
        public int Loops { get; set; }
        public bool NeverExecuted { get; set; }
    }

    #endregion

    #region Parser Class

    /// <summary>
    /// Operations holds only the root nodes; AllOperations holds every node flattened, and both are
    /// set by ParseExplainAnalyze.
    /// </summary>
    public class ExplainAnalyzeResult
    {
        public List<ExplainAnalyzeOperation> Operations { get; set; } = new();
        public decimal TotalExecutionTimeSeconds { get; internal set; }
        public string RawOutput { get; set; } = string.Empty;
        public DateTime ParsedAt { get; set; } = DateTime.UtcNow;
        /// <summary>
        /// On blank input the early return leaves this null and RawOutput empty.
        /// </summary>
        public List<ExplainAnalyzeOperation> AllOperations { get; internal set; }
    }

    /// <summary>
    /// Parses EXPLAIN ANALYZE text line by line into a tree and derives totals from that tree.
    /// </summary>
    public static class ExplainAnalyzeParser
    {
        public static ExplainAnalyzeResult ParseExplainAnalyze(string explainOutput)
        {
            // Blank input gives an empty result with no operations and zero execution time.
            if (string.IsNullOrWhiteSpace(explainOutput))
                return new ExplainAnalyzeResult();

            var result = new ExplainAnalyzeResult { RawOutput = explainOutput };
            // Splitting on both newline characters with empty entries removed means CRLF text
            // produces no blank lines.
            var lines = explainOutput.Split(['\n', '\r'], StringSplitOptions.RemoveEmptyEntries);

            // The stack holds the chain of open ancestors; before a node is attached, every entry
            // at the same or a deeper level is popped. For levels 0, 1, 2, 1 the last node pops
            // levels 2 and 1 and becomes a second child of the level-0 node.
            var operationStack = new Stack<ExplainAnalyzeOperation>();

            foreach (var line in lines)
            {
                var operation = ParseSingleLine(line);
                if (operation == null)
                    continue;

                // Обработка иерархии
                while (operationStack.Count > 0 && operationStack.Peek().IndentLevel >= operation.IndentLevel)
                    operationStack.Pop();

                // A node with no shallower ancestor left on the stack becomes another root, so
                // text with several top-level lines gives several roots.
                if (operationStack.Count > 0)
                {
                    var parent = operationStack.Peek();
                    parent.Children.Add(operation);
                    operation.Parent = parent;
                }
                else result.Operations.Add(operation);

                operationStack.Push(operation);
            }

            // Must be set before GetTotalExecutionTime runs, because that method reads
            // AllOperations.
            result.AllOperations = GetAllOperations(result);
            // The largest end time is divided by 1000 to turn milliseconds into seconds, so 250.5
            // becomes 0.2505.
            result.TotalExecutionTimeSeconds = GetTotalExecutionTime(result)/1000.0m;
            return result;
        }

        /// <summary>
        /// Every non-blank line produces an operation, even when no pattern matches; then the whole
        /// cleaned line becomes the description.
        /// </summary>
        private static ExplainAnalyzeOperation? ParseSingleLine(string line)
        {
            if (string.IsNullOrWhiteSpace(line))
                return null;

            var operation = new ExplainAnalyzeOperation();

            // Определяем уровень отступа
            var indentLevel = 0;
            // Only leading spaces are counted, tabs are not, and the count is divided by four with
            // integer division, so 8 spaces give level 2 and 6 spaces give level 1.
            for (var i = 0; i < line.Length; i++)
                if (line[i] == ' ')
                    indentLevel++;
                else
                    break;

            // Lines in one tree must use a consistent four-space indentation for the parent links
            // to come out right.
            operation.IndentLevel = indentLevel / 4;

            // Уберем стрелки и лишние пробелы
            var cleanLine = line.TrimStart().TrimStart('-', '>', ' ').Trim();

            // Паттерн для основной информации: "Operation: Description (cost=... rows=...)"
            var mainPattern = @"^([^:]+):\s*(.+?)(?:\s+\(cost=|$)";
            // For "Filter: (t.a > 1)  (cost=1.5 rows=3)" the type is "Filter" and the lazy
            // description stops before the cost part, giving "(t.a > 1)"; the type is everything
            // before the first colon.
            var match = Regex.Match(cleanLine, mainPattern);

            if (match.Success)
            {
                operation.OperationType = match.Groups[1].Value.Trim();
                operation.Description = match.Groups[2].Value.Trim();
            }
            else
            {
                operation.Description = cleanLine;
            }

            // Парсинг cost информации
            var costPattern = @"\(cost=([0-9.]+)\s+rows=([0-9.]+)\)";
            // Numbers are parsed with the invariant culture so decimal points read correctly
            // whatever the machine's locale.
            var costMatch = Regex.Match(cleanLine, costPattern);
            if (costMatch.Success)
                operation.Cost = new ExplainAnalyzeCost
                {
                    CostValue = decimal.Parse(costMatch.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture),
                    EstimatedRows = decimal.Parse(costMatch.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture)
                };

            // Парсинг actual информации
            var actualPattern = @"\(actual time=([0-9.]+)\.\.([0-9.]+) rows=([0-9.]+) loops=([0-9]+)\)";
            // In "actual time=0.1..0.5" the pattern backtracks the greedy first number to 0.1 so
            // that the literal ".." separates it from 0.5.
            var actualMatch = Regex.Match(cleanLine, actualPattern);
            if (actualMatch.Success)
            {
                operation.Actual = new ExplainAnalyzeActual
                {
                    StartTime = decimal.Parse(actualMatch.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture),
                    EndTime = decimal.Parse(actualMatch.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture),
                    ActualRows = decimal.Parse(actualMatch.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture),
                    Loops = int.Parse(actualMatch.Groups[4].Value),
                    NeverExecuted = false
                };
            }
            else if (cleanLine.Contains("(never executed)"))
            {
                // Marked as run with zero rows and loops, with no start or end time, so it adds
                // nothing to the time totals.
                operation.Actual = new ExplainAnalyzeActual
                {
                    NeverExecuted = true,
                    ActualRows = 0,
                    Loops = 0
                };
            }

            return operation;
        }

        // Расчет общего времени выполнения
        public static decimal GetTotalExecutionTime(ExplainAnalyzeResult result)
        {
            // Stays zero when no node carries an actual end time.
            var maxEndTime = 0m;

            // Only leaf nodes are checked here, and the roots are checked below; intermediate
            // nodes are skipped.
            var operationsWithNoChildren = result.AllOperations.Where(
                x => !x.Children.HasAny()).ToList();

            foreach (var operation in operationsWithNoChildren)
            {
                if (operation.Actual?.EndTime != null)
                    maxEndTime = Math.Max(maxEndTime, operation.Actual.EndTime.Value);
            }

            // Root end times are also compared, since a root usually finishes last; the result is
            // the largest end time seen, not a sum.
            foreach (var operation in result.Operations)
                if (operation.Actual?.EndTime != null)
                    maxEndTime = Math.Max(maxEndTime, operation.Actual.EndTime.Value);
            return maxEndTime;
        }

        // Расчет общего estimated cost
        public static decimal GetTotalEstimatedCost(ExplainAnalyzeResult result)
        {
            // Adds the cost of every node, nested ones included, into one total; nodes without
            // cost information add nothing.
            var totalCost = 0m;

            // Проходим по всем операциям
            var allOperations = GetAllOperations(result);
            foreach (var operation in allOperations)
                if (operation.Cost != null)
                    totalCost += operation.Cost.CostValue;

            return totalCost;
        }

        /// <summary>
        /// Walks the tree with an explicit stack, so deep trees cause no recursion; the order is
        /// depth-first, with the last root and last child visited first rather than in text order.
        /// </summary>
        public static List<ExplainAnalyzeOperation> GetAllOperations(ExplainAnalyzeResult result)
        {
            var allOperations = new List<ExplainAnalyzeOperation>();
            var stack = new Stack<ExplainAnalyzeOperation>();

            // Each node is reached once from its parent, so every node appears exactly once in the
            // flat list.
            foreach (var op in result.Operations) stack.Push(op);

            while (stack.Count > 0)
            {
                var operation = stack.Pop();
                allOperations.Add(operation);

                foreach (var child in operation.Children) stack.Push(child);
            }

            return allOperations;
        }
    }


    #endregion
}
