/*
 * Measures how long a list of MySQL statements takes to run one by one versus joined with ";\n"
 * into one command text, and can check that both ways return the same rows.
 * CompareExecutionMethods and its async twin run the individual pass first and then the batched
 * pass, and record both elapsed times in a CommandComparisonResult. FindOptimalBatchSizeAsync
 * takes an async comparison as its baseline and then times the list split into chunks of given
 * sizes. GenerateBatchSizeReport turns that dictionary into text. Every connection open and query
 * is also wrapped in the shared DbStatistics instance, and all rows are buffered in memory as
 * object arrays.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core.API.Utils;
using MySqlConnector;
using alneria.Connectivity;

namespace tornevo.Core.Connectivity.Logging;

public class BatchingTestUtility
{
    private readonly string _connectionString;
    private readonly SqlConnectionSettings _connectionSetting;
    /// <summary>
    /// Obtained from DbStatsManager for the given settings. Every open and query in this class goes
    /// through its TimeOperation calls, and query steps also pass the command text.
    /// </summary>
    private readonly DbStatistics _stats;

    public BatchingTestUtility(string connectionString, SqlConnectionSettings connectionSetting = SqlConnectionSettings.Default)
    {
        _connectionString = connectionString;
        _connectionSetting = connectionSetting;
        _stats = DbStatsManager.GetInstance(connectionSetting);
    }

    /// <summary>
    /// Outcome of one comparison run. When an exception is caught, ErrorMessage holds its message,
    /// any time not yet assigned stays zero, and ResultsMatch keeps its default of false.
    /// </summary>
    public class CommandComparisonResult
    {
        public TimeSpan IndividualCommandsTime { get; set; }
        public TimeSpan BatchedCommandsTime { get; set; }
        public TimeSpan TimeSaved => IndividualCommandsTime - BatchedCommandsTime;
        /// <summary>
        /// Share of the individual time saved by batching: 200 ms individual and 150 ms batched
        /// give 50 ms saved and 25. The value goes negative when batching is slower, and the guard
        /// returns 0 instead of dividing by a zero individual time.
        /// </summary>
        public double PercentageImprovement => IndividualCommandsTime.TotalMilliseconds > 0
            ? (TimeSaved.TotalMilliseconds / IndividualCommandsTime.TotalMilliseconds) * 100
            : 0;
        public int CommandCount { get; set; }
        public bool ResultsMatch { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// The individual list gets one entry per command and the batched list one entry per
        /// returned result set; both are filled only when results are validated.
        /// </summary>
        public List<object[][]> IndividualResults { get; } = new();
        public List<object[][]> BatchedResults { get; } = new();

        public override string ToString()
        {
            return $"Commands: {CommandCount}, Individual: {IndividualCommandsTime.TotalMilliseconds:F2}ms, " +
                $"Batched: {BatchedCommandsTime.TotalMilliseconds:F2}ms, " +
                $"Saved: {TimeSaved.TotalMilliseconds:F2}ms ({PercentageImprovement:F2}%), " +
                $"Results Match: {ResultsMatch}";
        }
    }

    /// <summary>
    /// Each individual command opens its own connection, so IndividualCommandsTime includes one
    /// open per command, while the batched pass opens a single connection. The batched stopwatch
    /// covers the join, that open, the query and the reading of every result set.
    /// </summary>
    public CommandComparisonResult CompareExecutionMethods(List<string> commandTexts, bool validateResults = true)
    {
        var result = new CommandComparisonResult { CommandCount = commandTexts.Count };

        try
        {
            var individualSw = Stopwatch.StartNew();
            foreach (var commandText in commandTexts)
            {
                if (validateResults)
                {
                    var resultSet = ExecuteQueryIndividually(commandText);
                    result.IndividualResults.Add(resultSet);
                }
                else
                {
                    ExecuteQueryIndividually(commandText);
                }
            }

            individualSw.Stop();
            result.IndividualCommandsTime = individualSw.Elapsed;

            var batchedSw = Stopwatch.StartNew();
            // For example, "SELECT 1" and "SELECT 2" become "SELECT 1;\nSELECT 2", which is read
            // back as one result set per statement that returns columns.
            var batchedCommand = string.Join(";\n", commandTexts);

            if (validateResults)
            {
                var resultSets = ExecuteQueryBatched(batchedCommand);
                result.BatchedResults.AddRange(resultSets);
            }
            else
            {
                ExecuteQueryBatched(batchedCommand);
            }

            batchedSw.Stop();
            result.BatchedCommandsTime = batchedSw.Elapsed;

            if (validateResults)
            {
                // Batched reading drops result sets that have no columns, but the individual pass
                // adds an entry for every command. A list with statements that return no columns
                // therefore gives unequal counts and false.
                result.ResultsMatch = CompareResultSets(result.IndividualResults, result.BatchedResults);
            }
            else
            {
                // Nothing is compared without validation, so true here only means no check was
                // made.
                result.ResultsMatch = true;
            }
        }
        catch (Exception ex)
        {
            result.ErrorMessage = ex.Message;
        }

        return result;
    }

    /// <summary>
    /// Follows the same sequence as CompareExecutionMethods through the async helpers; commands are
    /// still awaited one after another, never concurrently.
    /// </summary>
    public async Task<CommandComparisonResult> CompareExecutionMethodsAsync(List<string> commandTexts, bool validateResults = true)
    {
        var result = new CommandComparisonResult { CommandCount = commandTexts.Count };

        try
        {
            var individualSw = Stopwatch.StartNew();
            foreach (var commandText in commandTexts)
            {
                if (validateResults)
                {
                    var resultSet = await ExecuteQueryIndividuallyAsync(commandText);
                    result.IndividualResults.Add(resultSet);
                }
                else
                {
                    await ExecuteQueryIndividuallyAsync(commandText);
                }
            }

            individualSw.Stop();
            result.IndividualCommandsTime = individualSw.Elapsed;

            var batchedSw = Stopwatch.StartNew();
            var batchedCommand = string.Join(";\n", commandTexts);

            if (validateResults)
            {
                var resultSets = await ExecuteQueryBatchedAsync(batchedCommand);
                result.BatchedResults.AddRange(resultSets);
            }
            else
            {
                await ExecuteQueryBatchedAsync(batchedCommand);
            }

            batchedSw.Stop();
            result.BatchedCommandsTime = batchedSw.Elapsed;

            if (validateResults)
            {
                result.ResultsMatch = CompareResultSets(result.IndividualResults, result.BatchedResults);
            }
            else
            {
                result.ResultsMatch = true;
            }
        }
        catch (Exception ex)
        {
            result.ErrorMessage = ex.Message;
        }

        return result;
    }

    /// <summary>
    /// Key 1 holds the unvalidated comparison of the whole list, whose batched time covers all
    /// commands in one text. Every other key reuses that individual time, so its TimeSaved measures
    /// chunked batching against it.
    /// </summary>
    public async Task<Dictionary<int, CommandComparisonResult>> FindOptimalBatchSizeAsync(List<string> commandTexts, int[] batchSizesToTest)
    {
        var results = new Dictionary<int, CommandComparisonResult>();

        var baselineResult = await CompareExecutionMethodsAsync(commandTexts, false);
        results[1] = baselineResult;

        foreach (var batchSize in batchSizesToTest)
        {
            // The baseline already covers one-by-one and all-in-one runs, so those sizes are
            // skipped. A duplicate size is run again and overwrites the earlier entry.
            if (batchSize <= 1 || batchSize >= commandTexts.Count)
                continue;

            var batchResult = new CommandComparisonResult
            {
                CommandCount = commandTexts.Count,
                IndividualCommandsTime = baselineResult.IndividualCommandsTime
            };

            var batchedSw = Stopwatch.StartNew();
            // For example, 10 commands with size 4 give chunks starting at 0, 4 and 8, with counts
            // 4, 4 and min(4, 2) = 2; each chunk opens a new connection.
            for (int i = 0; i < commandTexts.Count; i += batchSize)
            {
                var count = Math.Min(batchSize, commandTexts.Count - i);
                var batch = commandTexts.GetRange(i, count);
                var batchedCommand = string.Join(";\n", batch);

                await ExecuteQueryBatchedAsync(batchedCommand);
            }
            batchedSw.Stop();

            batchResult.BatchedCommandsTime = batchedSw.Elapsed;
            // Chunk results are discarded, so matching is set true without any check. There is no
            // try/catch in this loop, so an exception propagates to the caller instead of filling
            // ErrorMessage.
            batchResult.ResultsMatch = true;

            results[batchSize] = batchResult;
        }

        return results;
    }

    /// <summary>
    /// Expects the dictionary from FindOptimalBatchSizeAsync: it needs at least one entry and the
    /// key 1, because First and the indexer throw otherwise. Rows are listed by ascending batch
    /// size.
    /// </summary>
    public string GenerateBatchSizeReport(Dictionary<int, CommandComparisonResult> batchResults)
    {
        var report = new StringBuilder();
        report.AppendLine($"{DateUtils.ToISO8601(DateTime.Now)}: Batch Size Optimization Report");
        report.AppendLine("=================================================");
        report.AppendLine($"Total Commands: {batchResults.Values.First().CommandCount}");
        report.AppendLine($"Baseline (Individual) Time: {batchResults[1].IndividualCommandsTime.TotalMilliseconds:F2}ms");
        report.AppendLine();
        report.AppendLine("Batch Size Results:");
        report.AppendLine("------------------");

        foreach (var result in batchResults.OrderBy(r => r.Key))
        {
            report.AppendLine($"Batch Size: {result.Key,3} | " +
                            $"Time: {result.Value.BatchedCommandsTime.TotalMilliseconds,8:F2}ms | " +
                            $"Saved: {result.Value.TimeSaved.TotalMilliseconds,8:F2}ms | " +
                            $"Improvement: {result.Value.PercentageImprovement,6:F2}%");
        }

        // Picks the entry with the highest PercentageImprovement, which can be key 1 itself; among
        // ties the sort keeps dictionary enumeration order.
        var optimal = batchResults.OrderByDescending(r => r.Value.PercentageImprovement).First();

        report.AppendLine();
        report.AppendLine($"Optimal Batch Size: {optimal.Key} " +
                        $"({optimal.Value.PercentageImprovement:F2}% improvement)");

        return report.ToString();
    }

    /// <summary>
    /// Opens a fresh connection per call. That open is timed as OpenConnection inside the
    /// SelectQuery timing, so the query figure includes it, and the connection is disposed once the
    /// rows are buffered.
    /// </summary>
    private object[][] ExecuteQueryIndividually(string commandText)
    {
        using var connection = new MySqlConnection(_connectionString);
        return _stats.TimeOperation(DbOperationType.SelectQuery, () =>
        {
            _stats.TimeOperation(DbOperationType.OpenConnection, () => connection.Open());
            using var command = new MySqlCommand(commandText, connection);
            using var reader = command.ExecuteReader();
            return ReadAllData(reader);
        }, commandText);
    }

    private async Task<object[][]> ExecuteQueryIndividuallyAsync(string commandText)
    {
        using var connection = new MySqlConnection(_connectionString);
        return await _stats.TimeOperationAsync(DbOperationType.SelectQuery, async () =>
        {
            await _stats.TimeOperationAsync(DbOperationType.OpenConnection, async () => await connection.OpenAsync());
            using var command = new MySqlCommand(commandText, connection);
            using var reader = await command.ExecuteReaderAsync();
            return ReadAllData(reader);
        }, commandText);
    }

    /// <summary>
    /// Unlike the individual path, the open is timed outside the SelectQuery call. Only result sets
    /// with at least one column are kept, in the order the statements return them.
    /// </summary>
    private List<object[][]> ExecuteQueryBatched(string batchedCommandText)
    {
        var results = new List<object[][]>();

        using var connection = new MySqlConnection(_connectionString);
        _stats.TimeOperation(DbOperationType.OpenConnection, () => connection.Open());

        using var command = new MySqlCommand(batchedCommandText, connection);

        _stats.TimeOperation(DbOperationType.SelectQuery, () =>
        {
            using var reader = command.ExecuteReader();

            // The do/while reads the current result set before advancing, so the first set is not
            // skipped; the loop ends when NextResult returns false.
            do
            {
                if (reader.FieldCount > 0)
                {
                    results.Add(ReadAllData(reader));
                }
            }
            while (reader.NextResult());

        }, batchedCommandText);

        return results;
    }

    /// <summary>
    /// Async twin of ExecuteQueryBatched, with the same filtering and ordering of result sets.
    /// </summary>
    private async Task<List<object[][]>> ExecuteQueryBatchedAsync(string batchedCommandText)
    {
        var results = new List<object[][]>();

        using var connection = new MySqlConnection(_connectionString);
        await _stats.TimeOperationAsync(DbOperationType.OpenConnection, () => connection.OpenAsync());

        using var command = new MySqlCommand(batchedCommandText, connection);

        await _stats.TimeOperationAsync(DbOperationType.SelectQuery, async () =>
        {
            using var reader = await command.ExecuteReaderAsync();

            do
            {
                if (reader.FieldCount > 0)
                {
                    results.Add(ReadAllData(reader));
                }
            }
            while (await reader.NextResultAsync());

        }, batchedCommandText);

        return results;
    }

    /// <summary>
    /// Buffers every remaining row of the current result set into arrays sized by FieldCount,
    /// filled by GetValues. A set with no rows gives an empty array.
    /// </summary>
    private object[][] ReadAllData(MySqlDataReader reader)
    {
        var results = new List<object[]>();

        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            results.Add(row);
        }

        return results.ToArray();
    }

    /// <summary>
    /// Compares in order: the number of result sets, the rows per set and the columns per row, then
    /// each cell by object.Equals. Boxed values must match in both type and value, so a long 1 and
    /// an int 1 differ.
    /// </summary>
    private bool CompareResultSets(List<object[][]> set1, List<object[][]> set2)
    {
        if (set1.Count != set2.Count)
            return false;

        for (int i = 0; i < set1.Count; i++)
        {
            var resultSet1 = set1[i];
            var resultSet2 = set2[i];

            if (resultSet1.Length != resultSet2.Length)
                return false;

            for (int j = 0; j < resultSet1.Length; j++)
            {
                if (resultSet1[j].Length != resultSet2[j].Length)
                    return false;

                for (int k = 0; k < resultSet1[j].Length; k++)
                {
                    if (!Equals(resultSet1[j][k], resultSet2[j][k]))
                        return false;
                }
            }
        }

        return true;
    }
}
