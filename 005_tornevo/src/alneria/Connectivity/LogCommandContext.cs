/*
 * Times the stages of a database command (query execution, result processing, data load and ORM
 * load) and writes the command text, the duration of each stage and tuning hints to the log as SQL
 * comments. A caller runs Start, then PostExecute, then PostConversion or BeforeDataLoad, then
 * PostDataLoad, and optionally BeforeORMLoad and PostORMLoad. It ends with Finish, Finish(step) or
 * Finish<TRow>. The convenience constructor runs Start, the action, PostExecute, Finish and
 * Dispose itself. Start times are kept in StartingTimes and the durations in seconds are computed
 * from them. The command is logged when query logging or force is on, or when a stage runs past
 * the long-running threshold. For slow commands, Evaluate can add CommandBehavior hints, and
 * GetExecutionPlan can derive index recommendations and test them by creating the indices and
 * running the query again.
 */
using DevExpress.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.Connectivity.Analysis;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace alneria.Connectivity
{
    public class LogCommandContext : IDisposable
    {
        /// <summary>
        /// When true, the timing, printing and finishing methods return at once. The setter is
        /// protected, so SkipAllLogging sets it through an object initializer.
        /// </summary>
        protected bool SkipAll { get; set; } = false;

        /// <summary>
        /// A single static instance with SkipAll set, for callers that need a context but want
        /// nothing timed or logged. Every caller that uses it gets the same object.
        /// </summary>
        public static LogCommandContext SkipAllLogging = new LogCommandContext(null, false) { SkipAll = true };

        /// <summary>
        /// Duration of each step in seconds, filled by CalcDurations. It stays null until Finish,
        /// Finish(step) or CalcDurations has run, and GetDbCommandDuration checks for that.
        /// </summary>
        public Dictionary<LogCommandSteps, decimal> Durations;

        /// <summary>
        /// Row count set by Finish&lt;TRow&gt;. It is used in the "records returned" line, the
        /// statistics record, Evaluate and ToSlowQuery.
        /// </summary>
        private int RecordsReturned;
        /// <summary>
        /// Guards the timing steps and Finish. Start(DbCommand, ...) takes the lock again through
        /// Start(behavior, stats), which works because C# locks are reentrant on the same thread.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Path of the analysis log in the application temp directory. The file name is built from
        /// Configuration.Now when the instance is created, and the path is passed to
        /// RemoteSqlQueryAnalyzer.
        /// </summary>
        private string logFile = tornevo.Core.API.Utils.FileSystem.CombineAndNormalize(Configuration.app_temp_dir, $"rds-analyze-{DateUtils.ToISO8601(Configuration.Now).ForFileName()}.log");

        /// <summary>
        /// Connection captured from Configuration.conn when the instance is created, so later
        /// changes to Configuration.conn are not seen by this instance.
        /// </summary>
        private ConnBase conn = Configuration.conn;

        /// <summary>
        /// Non-null only when the connection implements IConnSingleFile. GetExecutionPlan uses it
        /// to choose between local plan analysis and the remote analyzer, and the backup rollback
        /// requires it.
        /// </summary>
        private IConnSingleFile connSingleFile => conn as IConnSingleFile;

        /// <summary>
        /// Start time of each step, initially default(DateTime), which is DateTime.MinValue. The
        /// TimeBefore* properties read and write these entries, and EnsureValues inspects them to
        /// find steps that were never started.
        /// </summary>
        private Dictionary<LogCommandSteps, DateTime> StartingTimes = new Dictionary<LogCommandSteps, DateTime>()
        {
            {LogCommandSteps.QueryExecution , default},
            {LogCommandSteps.ProcessResults , default},
            {LogCommandSteps.DataLoad , default},
            {LogCommandSteps.ORMLoad , default}
        };

        /// <summary>
        /// Evaluate returns at once unless this is true. When it is true, Finish&lt;TRow&gt; always
        /// evaluates and KeepCommandText holds.
        /// </summary>
        private bool EvaluateAlways = false;

        /// <summary>
        /// When true, the command text is kept (through KeepCommandText), and Evaluate fetches an
        /// execution plan for commands over the threshold.
        /// </summary>
        private bool CalculateExecutionPlan { get; set; } = false;

        /// <summary>
        /// Long-running threshold in seconds, used when the constructor gets no consideredAsLong.
        /// </summary>
        private readonly int DefaultConsideredAsLongRunning = 5;

        /// <summary>
        /// When true, printed command text and metrics also go to the in-memory buffers read by
        /// GetCommandOutput and GetMetricsOutput.
        /// </summary>
        private bool AddToBuffers { get; set; } = false;

        /// <summary>
        /// Master switch for log output. When false, LogWriteCommand and LogWriteAsSqlComment never
        /// write to the log, whatever their arguments, but buffering still happens.
        /// </summary>
        private bool PrintToLogFile { get; set; } = true;

        /// <summary>
        /// Collects SQL-comment lines when buffering is requested; it is created on first use and
        /// returned by GetMetricsOutput.
        /// </summary>
        private StringBuilder MetricsBuffer = null;

        /// <summary>
        /// Holds buffered command text; it is created on first use and returned by
        /// GetCommandOutput.
        /// </summary>
        private StringBuilder CommandBuffer = null;

        /// <summary>
        /// Only a non-null behavior is stored, so a later Start can still supply one. A null force
        /// counts as false, and a null threshold falls back to DefaultConsideredAsLongRunning (5
        /// seconds).
        /// </summary>
        public LogCommandContext(ConnSqlCommandBehavior? commandBehavior = null, bool? force = false, int? consideredAsLong = null)
        {
            if (commandBehavior != null) this.ConnSqlCommandBehavior = commandBehavior;

            ConsideredAsLong = consideredAsLong ?? DefaultConsideredAsLongRunning;
            Force = force.GetValueOrDefault();
        }

        /// <summary>
        /// Runs the whole cycle around one action. Start gets the Default behavior when none is
        /// passed. PostExecute runs inside ExecuteAction, so here only the query-execution span
        /// covers the action. If the action throws, the error is logged and rethrown out of the
        /// constructor before Finish and Dispose are reached.
        /// </summary>
        public LogCommandContext(string commandName, Action action, ConnSqlCommandBehavior? commandBehavior = null, bool? force = false, int? consideredAsLong = null) : this(commandBehavior, force, consideredAsLong)
        {
            this.CommandName = commandName;
            Start(commandBehavior ?? alneria.Connectivity.ConnSqlCommandBehavior.Default);
            ExecuteAction(action);
            Finish();
            Dispose();
        }

        /// <summary>
        /// Turns off log-file output for this instance; buffered output is unaffected.
        /// </summary>
        public void DontPrintToLogFile()
        {
            PrintToLogFile = false;
        }

        /// <summary>
        /// Replaces the behavior unconditionally, whereas Start sets it only when none is stored
        /// yet.
        /// </summary>
        public void SetCommandBehavior(ConnSqlCommandBehavior expectLargeData)
        {
            this.ConnSqlCommandBehavior = expectLargeData;
        }

        /// <summary>
        /// PostExecute runs only when the action returns normally. On failure, a SQL-comment line
        /// with the message is written and the original exception is rethrown with its stack trace
        /// intact.
        /// </summary>
        private void ExecuteAction(Action action)
        {
            try
            {
                action();
                PostExecute();
            }
            catch (Exception e)
            {
                LogWriteAsSqlComment($"LogCommandContext: {this.CommandName} action failed: {e.Message}");
                throw;
            }
        }

        /// <summary>
        /// Set by Start to Force || Configuration.LogQueries. It decides whether the command is
        /// printed at Start and whether Finish always writes the durations.
        /// </summary>
        private bool DefaultLogQueries { get; set; }
        private bool Force { get; }
        /// <summary>
        /// These four properties are views onto StartingTimes, so setting one is what marks its
        /// step as started for EnsureValues.
        /// </summary>
        private DateTime TimeBeforeExecution { get => StartingTimes[LogCommandSteps.QueryExecution]; set => StartingTimes[LogCommandSteps.QueryExecution] = value; }
        private DateTime TimeBeforeProcessResults { get => StartingTimes[LogCommandSteps.ProcessResults]; set => StartingTimes[LogCommandSteps.ProcessResults] = value; }
        private DateTime TimeBeforeDataLoad { get => StartingTimes[LogCommandSteps.DataLoad]; set => StartingTimes[LogCommandSteps.DataLoad] = value; }
        private DateTime TimeBeforeORMLoad { get => StartingTimes[LogCommandSteps.ORMLoad]; set => StartingTimes[LogCommandSteps.ORMLoad] = value; }
        /// <summary>
        /// Seconds measured for each step. Each stays 0 until its Post method runs. The
        /// ProcessResults step is stored in DurationParamConversion.
        /// </summary>
        private decimal DurationQueryExecution { get; set; }
        private decimal DurationParamConversion { get; set; }
        private decimal DurationDataLoad { get; set; }
        private decimal DurationORMLoad { get; set; }
        /// <summary>
        /// Threshold in seconds. Finish and Finish&lt;TRow&gt; compare it with the total duration,
        /// PostDataLoad with the data-load duration, and GetExecutionPlan with the plan duration.
        /// </summary>
        private int ConsideredAsLong { get; }
        /// <summary>
        /// Command stored for later printing when it was not printed at Start. Dispose disposes it,
        /// and the failure paths clear the reference.
        /// </summary>
        private DbCommand DbCommand { get; set; }
        private string CommandName { get; set; }

        /// <summary>
        /// Records the LogQueries setting, stores the statistics sink, fills in the behavior only
        /// if none is stored yet, fixes DefaultLogQueries and starts the query-execution clock.
        /// </summary>
        internal void Start(ConnSqlCommandBehavior commandBehavior, DbStatistics stats = null)
        {
            lock (_lock)
            {
                if (SkipAll) return;
                StartedWithLogQueries = Configuration.LogQueries;
                DbStats = stats;
                if (this.ConnSqlCommandBehavior == null) this.ConnSqlCommandBehavior = commandBehavior;
                DefaultLogQueries = Force || Configuration.LogQueries;
                TimeBeforeExecution = DateTime.Now;
            }
        }

        /// <summary>
        /// If the text is to be kept or logged by default, the command is printed at once and not
        /// stored. Otherwise it is kept in DbCommand, so PostDataLoad, Finish or CatchedException
        /// can print it later if the command turns out slow or fails.
        /// </summary>
        internal void Start(DbCommand dbCommand, ConnSqlCommandBehavior commandBehavior, DbStatistics stats)
        {
            lock (_lock)
            {
                Start(commandBehavior, stats);

                if (KeepCommandText || DefaultLogQueries)
                {
                    PrintCommandDefault(dbCommand);
                }
                else DbCommand = dbCommand;
            }
        }

        /// <summary>
        /// Sets UseCachedValue to false, which makes EnsureValues check the required steps. It
        /// measures query time from TimeBeforeExecution and starts the processing clock. Example:
        /// Start at 10:00:00.000 and PostExecute at 10:00:01.250 give DurationQueryExecution =
        /// 1.25.
        /// </summary>
        public void PostExecute()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                UseCachedValue = false;

                DurationQueryExecution = (decimal)DateTime.Now.Subtract(TimeBeforeExecution).TotalSeconds;
                TimeBeforeProcessResults = DateTime.Now;

            }
        }

        /// <summary>
        /// Ends the processing span started by PostExecute and immediately starts the data-load
        /// clock, so BeforeDataLoad need not be called separately.
        /// </summary>
        public void PostConversion()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                DurationParamConversion = (decimal)DateTime.Now.Subtract(TimeBeforeProcessResults).TotalSeconds;
                BeforeDataLoad();
            }
        }

        /// <summary>
        /// Starts the data-load clock; PostDataLoad measures from here.
        /// </summary>
        public void BeforeDataLoad()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                TimeBeforeDataLoad = DateTime.Now;
            }
        }

        /// <summary>
        /// Measures from the start stamped by BeforeORMLoad. If that was never called, the start is
        /// MinValue and the result is a very large number of seconds.
        /// </summary>
        public void PostORMLoad()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                DurationORMLoad = (decimal)DateTime.Now.Subtract(TimeBeforeORMLoad).TotalSeconds;
            }
        }

        /// <summary>
        /// Starts the ORM-load clock; PostORMLoad and FinishORMLoad measure from here.
        /// </summary>
        public void BeforeORMLoad()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                TimeBeforeORMLoad = DateTime.Now;
            }
        }


        /// <summary>
        /// If no data-load start was stamped, the load is timed from the processing start instead,
        /// so DurationDataLoad then includes processing time. Example: with ConsideredAsLong = 5, a
        /// load of 6.2 s prints the stored command at once, subject to PrintToLogFile.
        /// </summary>
        internal void PostDataLoad()
        {
            lock (_lock)
            {
                if (SkipAll) return;
                if (TimeBeforeDataLoad == DateTime.MinValue) TimeBeforeDataLoad = TimeBeforeProcessResults;
                DurationDataLoad = (decimal)DateTime.Now.Subtract(TimeBeforeDataLoad).TotalSeconds;
                if (DurationDataLoad > ConsideredAsLong)
                {
                    PrintCommand(null, true);
                }
            }
        }

        /// <summary>
        /// Writes to the log file only when default logging is on and file output is allowed. The
        /// text is buffered when buffering is on or KeepCommandText holds.
        /// </summary>
        private void PrintCommandDefault(DbCommand dbcommand = null)
        {
            PrintCommand(dbcommand, DefaultLogQueries && PrintToLogFile, AddToBuffers || KeepCommandText);
        }
        /// <summary>
        /// The command-name header is written whenever a name is set, even if no command is
        /// available. The text comes from the argument or else the stored DbCommand, and the
        /// behavior line is added only at the DebugAll level.
        /// </summary>
        private void PrintCommand(DbCommand dbcommand = null, bool printToLogFile = true, bool addToBuffer = false)
        {
            if (SkipAll) return;
            if (CommandName != null)
            {
                LogWriteAsSqlComment("Executed command:");
                LogWriteAsSqlComment(CommandName);
            }
            dbcommand = dbcommand ?? DbCommand;
            if (dbcommand != null && (printToLogFile | addToBuffer))
            {
                var (command, executedAt) = dbcommand.PrepareLogCommand();
                LogWriteCommand(command, printToLogFile, addToBuffer);

                if (DebugExtensions.IsLevel(DebugLevel.DebugAll))
                    LogWriteAsSqlComment("CommandBehavior used: " + this.ConnSqlCommandBehavior?.GetCommandBehavior(), printToLogFile, addToBuffer);
            }
        }

        /// <summary>
        /// Returns null when all is in order or SkipAll is set, and an error ResultItem otherwise.
        /// A null UseCachedValue means PostExecute never ran. True means a cached value was used,
        /// so steps are not checked. Without an argument it checks the three RequiredSteps; the
        /// entries IsAnyMinDateTime returns are listed by key as not executed.
        /// </summary>
        private ResultItem EnsureValues(IEnumerable<KeyValuePair<LogCommandSteps, DateTime>> startingTimes = null)
        {
            if (SkipAll) return null;
            if (this.UseCachedValue == null) return new ResultItem("LogCommandContext: UseCachedValue was not set.", MessageVisibility.User, null, null, null, ResultItemKindEnum.Error, null, null, 0, null, null, null);
            if (this.UseCachedValue == false)
            {
                if (startingTimes == null) startingTimes = StartingTimes.Where(x => RequiredSteps.Contains(x.Key));
                var requiredNotExecutedSteps = startingTimes.IsAnyMinDateTime().Select(x => x.Key);
                if (requiredNotExecutedSteps.Count() > 0)
                {
                    return new ResultItem("LogCommandContext: Some required steps were not executed: " + requiredNotExecutedSteps.ToText(','), MessageVisibility.User, null, null, null, ResultItemKindEnum.Error, null, null, 0, null, null, null);
                }
            }
            return null; ;
        }

        /// <summary>
        /// Null until PostExecute sets it to false or other code in the assembly sets it.
        /// Finish&lt;TRow&gt; and RecordDbStatistics read .Value, which throws while it is still
        /// null.
        /// </summary>
        public bool? UseCachedValue { get; internal set; }

        /// <summary>
        /// Set only when command text actually reaches the log file. Finish and Evaluate use it to
        /// avoid printing the command a second time.
        /// </summary>
        private bool CommandPrinted { get; set; }


        /// <summary>
        /// Sum of all four step durations. Example: 1.2 + 0.3 + 2.0 + 0.5 = 4.0 s, which is below
        /// the default threshold of 5, so the command is not logged as long running.
        /// </summary>
        private decimal totalDuration => DurationQueryExecution + DurationParamConversion + DurationDataLoad + DurationORMLoad;

        /// <summary>
        /// Builds a new dictionary from the current durations on each call. TotalProcess is
        /// totalDuration, and ProcessResults takes DurationParamConversion.
        /// </summary>
        public void CalcDurations()
        {
            Durations = new Dictionary<LogCommandSteps, decimal>()
        {
            {LogCommandSteps.TotalProcess , totalDuration} ,
            {LogCommandSteps.QueryExecution , DurationQueryExecution} ,
            {LogCommandSteps.ProcessResults , DurationParamConversion} ,
            {LogCommandSteps.DataLoad , DurationDataLoad},
            {LogCommandSteps.ORMLoad , DurationORMLoad}
        };
        }

        /// <summary>
        /// Fixed at false, so EnsureValues errors are only logged and not thrown.
        /// </summary>
        private bool ThrowExceptionOnIssue => false;

        /// <summary>
        /// True when command text must be retained for Evaluate or plan analysis, which makes Start
        /// print or buffer it immediately.
        /// </summary>
        private bool KeepCommandText => EvaluateAlways || CalculateExecutionPlan;

        private bool StartedWithLogQueries { get; set; }

        /// <summary>
        /// Statistics sink handed to Start; Finish&lt;TRow&gt; falls back to it when no stats are
        /// passed.
        /// </summary>
        public DbStatistics DbStats { get; private set; }

        /// <summary>
        /// Finish&lt;TRow&gt; passes .Value to Evaluate, so a behavior must have come from the
        /// constructor, SetCommandBehavior or Start before evaluation.
        /// </summary>
        public ConnSqlCommandBehavior? ConnSqlCommandBehavior { get; private set; }

        /// <summary>
        /// Steps EnsureValues checks by default; ORMLoad is checked only through Finish(step).
        /// </summary>
        private static readonly LogCommandSteps[] RequiredSteps =
        {
        LogCommandSteps.QueryExecution,
        LogCommandSteps.ProcessResults,
        LogCommandSteps.DataLoad
    };

        /// <summary>
        /// Returns null when no metrics line was buffered.
        /// </summary>
        public string GetMetricsOutput()
        {
            return MetricsBuffer?.ToString();
        }

        /// <summary>
        /// Returns null when nothing was buffered. With trimwrapper, it drops lines starting with
        /// either part of Log.sqlwrapper and lines whose trimmed start is "--", which leaves the
        /// plain SQL that GetExecutionPlan runs.
        /// </summary>
        public string GetCommandOutput(bool trimwrapper)
        {
            var op = CommandBuffer?.ToString();
            if (op != null)
            {
                if (trimwrapper)
                {
                    op = op
                        .SplitLines().Where(x => !x.StartsWith(Log.sqlwrapper.Item1) && !x.StartsWith(Log.sqlwrapper.Item2) && !x.TrimStart().StartsWith("--"))
                        .ToTextLines();
                    return op;
                }
            }
            return op;
        }

        /// <summary>
        /// Checks the required steps and logs any problem, then computes durations. When logging is
        /// on or the total exceeds ConsideredAsLong, it prints the command unless already printed,
        /// plus each step over 0.1 s. Example: durations of 0.05, 3.0 and 2.5 with a threshold of 5
        /// give a total of 5.55, so the TotalProcess, ProcessResults and DataLoad lines are logged.
        /// Exceptions are logged and the stored command reference is cleared.
        /// </summary>
        public void Finish()
        {
            lock (_lock)
            {
                if (SkipAll)
                    return;

                try
                {
                    var res = EnsureValues();
                    if (res != null)
                    {
                        Log.WriteResult(res);
                        if (ThrowExceptionOnIssue) throw new Exception(res.ToString());
                    }

                    CalcDurations();

                    if (DefaultLogQueries || totalDuration > ConsideredAsLong)
                    {
                        if (!CommandPrinted) PrintCommand(null, true);
                        LogWriteAsSqlComment(Durations.Where(x => x.Value > 0.1M).Select(x => LogStep(x)).ToTextLines());
                    }
                }
                catch (Exception e)
                {
                    LogWriteAsSqlComment($"LogCommandContext: {this.CommandName} action failed: {e.Message}");
                    DbCommand = null;
                }
            }
        }

        /// <summary>
        /// If PostORMLoad has not produced a duration yet, it is called now, so the ORM time runs
        /// up to this call. Then only the ORMLoad step is checked and reported.
        /// </summary>
        public void FinishORMLoad()
        {
            if (SkipAll) return;
            if (DurationORMLoad == 0.0M) PostORMLoad();
            Finish(LogCommandSteps.ORMLoad);
        }

        /// <summary>
        /// Unlike Finish(), this checks only the given step and compares it with its own threshold,
        /// which defaults to 2 seconds rather than ConsideredAsLong. Example: an ORMLoad of 2.4 s
        /// writes its single step line even with LogQueries off.
        /// </summary>
        public void Finish(LogCommandSteps step, int consideredAsLong = 2)
        {
            if (SkipAll) return;
            CalcDurations();
            var res = EnsureValues(StartingTimes.Where(x => x.Key == step));
            if (res != null)
            {
                Log.WriteResult(res);
                if (ThrowExceptionOnIssue) throw new Exception(res.ToString());
            }

            var durations = Durations.FirstOrDefault(x => x.Key == step);

            if (DefaultLogQueries || durations.Value > consideredAsLong)
            {
                LogWriteAsSqlComment(LogStep(durations));
            }
        }

        /// <summary>
        /// Formats one step as its name, the seconds and "sec".
        /// </summary>
        private string LogStep(KeyValuePair<LogCommandSteps, decimal> step) => $"{step.Key}: {step.Value.ToDefaultString()} sec";

        /// <summary>
        /// Last call for a query that returned a list. It runs Finish, stores the row count,
        /// reports statistics, and logs the count and possibly tuning hints. With SkipAll it
        /// returns early only when there are no statistics; otherwise Finish returns at once and
        /// Durations may stay null. Errors, including a null list, are logged, and Dispose always
        /// runs.
        /// </summary>
        public void Finish<TRow>(List<TRow> res, bool forceEvaluate = false, DbStatistics stats = null)
        {
            try
            {
                if (stats == null)
                    stats = DbStats;

                if (SkipAll && stats == null)
                    return;

                Finish();

                RecordsReturned = res.Count;

                RecordDbStatistics(stats);

                // EvaluateAlways forces evaluation. Otherwise it happens when the caller asks for
                // it, or under the same logging-or-threshold rule that Finish uses.
                if (EvaluateAlways) forceEvaluate = EvaluateAlways;
                bool EvaluateAutomatic = DefaultLogQueries || totalDuration > ConsideredAsLong;
                if (forceEvaluate || EvaluateAutomatic)
                {
                    if (EvaluateAutomatic)
                    {
                        lock (_lock)
                        {
                            LogWriteAsSqlComment("Total records returned: " + RecordsReturned);
                        }
                    }
                    // Evaluation is skipped when a cached value was used. If UseCachedValue is
                    // still null, .Value throws and the catch below logs the failure.
                    if (!UseCachedValue.Value)
                    {
                        Evaluate(this.Durations, this.RecordsReturned, ConnSqlCommandBehavior.Value);
                    }
                }
            }
            catch (Exception e)
            {
                LogWriteAsSqlComment($"LogCommandContext: {this.CommandName} action failed: {e.Message}");
                DbCommand = null;
            }
            finally
            {
                Dispose();
            }
        }

        /// <summary>
        /// Records nothing when there is no statistics sink or Durations was never calculated.
        /// Otherwise the operation is reported as a successful SelectQuery with the query-execution
        /// time.
        /// </summary>
        private void RecordDbStatistics(DbStatistics stats)
        {
            if (stats != null && GetDbCommandDuration() is TimeSpan duration)
            {
                stats.RecordOperation(
                    DbOperationType.SelectQuery,
                    duration,
                    success: true,
                    usedCachedValue: UseCachedValue.Value,
                    totalRecords: RecordsReturned);
            }
        }
        /// <summary>
        /// Converts the QueryExecution seconds into a TimeSpan, e.g. 1.25 becomes 00:00:01.25.
        /// Returns null before CalcDurations has run.
        /// </summary>
        public TimeSpan? GetDbCommandDuration()
        {
            if (Durations != null && Durations.TryGetValue(LogCommandSteps.QueryExecution, out var sec))
            {
                return TimeSpan.FromSeconds(Convert.ToDouble(sec));
            }
            return null;
        }

        /// <summary>
        /// Applies heuristic rules to the row count, the step durations and the behavior flags, and
        /// each matching rule adds one suggestion. Example: 1500 rows loaded in 2 s without
        /// SequentialAccess match both the large-result rule and the sequential-access rule.
        /// Returns unless EvaluateAlways is set.
        /// </summary>
        public void Evaluate(Dictionary<LogCommandSteps, decimal> durations, int recordsReturned, ConnSqlCommandBehavior commandBehavior)
        {
            if (!EvaluateAlways || SkipAll)
                return;

            var cmdBehavior = commandBehavior.GetCommandBehavior();

            decimal queryDuration = durations[LogCommandSteps.QueryExecution];
            decimal processDuration = durations[LogCommandSteps.ProcessResults];
            decimal loadDuration = durations[LogCommandSteps.DataLoad];

            // ORM time is not part of this total, unlike totalDuration, and the execution-plan
            // threshold below uses this total.
            decimal totalDurationSeconds = queryDuration + processDuration + loadDuration;
            List<string> recommendations = new List<string>();

            // 1. Single Row Optimizations
            if (recordsReturned == 1 &&
                !cmdBehavior.HasFlag(CommandBehavior.SingleRow) &&
                !cmdBehavior.HasFlag(CommandBehavior.SingleResult))
            {
                recommendations.Add("Consider using CommandBehavior.SingleRow for queries returning exactly one row");
            }

            // 2. Single Result Set
            if (recordsReturned > 0 && recordsReturned < 10 && !cmdBehavior.HasFlag(CommandBehavior.SingleResult))
            {
                recommendations.Add("Consider using CommandBehavior.SingleResult for queries with a single result set");
            }

            // 3. Long Query Execution
            if (queryDuration > 1.0m && loadDuration < queryDuration * 0.1m)
            {
                recommendations.Add($"Query execution time ({queryDuration}secs) is significantly higher than data load time ({loadDuration}secs). " +
                    $"Consider optimizing the SQL query with indexes or query tuning");
            }

            // 4. Large Result Sets
            if (loadDuration > 1.0m && recordsReturned > 1000)
            {
                recommendations.Add($"Loading {recordsReturned} records took {loadDuration}secs. " +
                    $"Consider adding pagination or limiting the result set");
            }

            // 5. Sequential Access for Large Results
            if (recordsReturned > 100 && loadDuration > 1.0m)
            {
                string suggestion = $"Loading {recordsReturned} records took {loadDuration}secs. ";
                if (!cmdBehavior.HasFlag(CommandBehavior.SequentialAccess))
                    suggestion += "Consider using CommandBehavior.SequentialAccess for large result sets to optimize memory usage";
                recommendations.Add(suggestion);
            }

            // 7. KeyInfo for Primary Key Scenarios
            if (recordsReturned > 0 && processDuration > loadDuration * 0.5m &&
                !cmdBehavior.HasFlag(CommandBehavior.KeyInfo))
            {
                recommendations.Add("Consider using CommandBehavior.KeyInfo if you need to retrieve primary key information");
            }




            // When the command never reached the log file, the buffered command text and metrics
            // are written now, ahead of the suggestions.
            if (!CommandPrinted)
            {
                var op = GetCommandOutput(false);
                if (op != null)
                    Log.WriteLine(op, true, null);

                var op1 = GetMetricsOutput();
                if (op1 != null)
                    Log.WriteLine(op1, true, null);
            }

            // Report recommendations
            if (recommendations.Count > 0)
            {
                Log.WriteAsSqlComment("SQL command optimization suggestions:", false, null, false);
                foreach (var rec in recommendations)
                {
                    Log.WriteAsSqlComment($"- {rec}", false, null, false);
                }
            }

            // The plan is fetched only if plan analysis is on and the three measured steps
            // together exceed ConsideredAsLong.
            if (CalculateExecutionPlan && totalDurationSeconds > ConsideredAsLong)
                GetExecutionPlan();
        }

        /// <summary>
        /// Analyses the buffered command with wrapper and comment lines removed. A single-file
        /// connection returns a plan and a duration: the method stops when the duration is below
        /// ConsideredAsLong, otherwise it derives, merges and tests index recommendations. Other
        /// connections get a SlowQuery built from the command, sent to RemoteSqlQueryAnalyzer.
        /// Errors go into the returned Result, and Dispose runs in every case.
        /// </summary>
        private Result GetExecutionPlan(bool logXMLPlan = false, bool formatXMLPlan = false, bool getRecommendationsFromExecPlan = true, bool getRecommendationsWithoutExecPlan = true, bool testRecommentations = false)
        {
            var res = new Result();
            try
            {
                var op = GetCommandOutput(true);


                if (op != null)
                {
                    // The pattern binds a local named conn that shadows the field, so the field is
                    // reached as this.conn below.
                    if (connSingleFile is var conn and not null)
                    {
                        List<IndexRecommendation> xmlplanRecommendations = new List<IndexRecommendation>();
                        List<IndexRecommendation> noxmlplanRecommendations = new List<IndexRecommendation>();
                        string cs = this.conn.GetCS();

                        // from xml execution plan
                        if (logXMLPlan || getRecommendationsFromExecPlan)
                        {
                            Log.WriteAsSqlComment("Execution plan:", false, null, false);
                            var xmlplan = conn.GetExecutionPlan(op, false, formatXMLPlan);
                            if (!res.Check(xmlplan).Finished) return res;

                            var duration = xmlplan.Object.Item1;
                            // Example: with the default threshold of 5, a plan run of 3 s ends
                            // here without recommendations.
                            if (duration < ConsideredAsLong)
                            {
                                Log.WriteAsSqlComment(
                                    $"Execution duration ({duration} sec)," +
                                    $"is less than the threshold for recommendations.", false, null, false);
                                return res;
                            }

                            var plan = xmlplan.Object.Item2;
                            if (plan != null)
                            {
                                if (logXMLPlan) Log.WriteLine(plan, true, null);

                                if (getRecommendationsFromExecPlan)
                                {
                                    var recs_xmlplan = GetRecommendations(plan, op, cs, testRecommentations);
                                    if (!res.Check(recs_xmlplan).Finished) return res;
                                    xmlplanRecommendations.AddRange(recs_xmlplan.Object);
                                }
                            }
                        }

                        // Merge all recommendations
                        var finaladvice = MergeRecommendations(xmlplanRecommendations.Concat(noxmlplanRecommendations).ToList(), true);
                        HandleRecommendations(finaladvice, op, cs, testRecommentations);
                    }
                    else
                    {
                        RemoteSqlQueryAnalyzer analyzer = new RemoteSqlQueryAnalyzer(logFile);
                        var slowquery = ToSlowQuery(op);
                        Result<QueryPerformanceAnalysis> result = analyzer.ExamineQuery(this.conn, slowquery, this, null, 1.5M, 5000);
                    }
                }
            }
            catch (Exception e)
            {
                res.AddError("Error getting execution plan: " + e.Message);
            }
            finally
            {
                Dispose();
            }

            return res;
        }

        /// <summary>
        /// Needs Durations to be calculated, since GetDbCommandDuration().Value throws otherwise.
        /// Rows examined are set equal to rows returned, and lock time to zero.
        /// </summary>
        private SlowQuery ToSlowQuery(string commandText, DateTime? startTime = null)
        {
            var slowQuery = new SlowQuery
            {
                QueryTime = GetDbCommandDuration().Value,
                LockTime = TimeSpan.Zero,
                StartTime = startTime ?? Configuration.Now,
                SqlQuery = commandText,
                RowsSent = RecordsReturned,
                RowsExamined = RecordsReturned
            };
            return slowQuery;
        }
        /// <summary>
        /// Entries with the same table and ordered column list collapse to the one with the highest
        /// EstimatedImpact, and an execution-plan entry wins a tie. The result is sorted by impact.
        /// With removeIfCoveredByComposite, a single-column entry is dropped when a multi-column
        /// entry on the same table starts with that column. Example: T:(A) and T:(A,B) leave only
        /// T:(A,B), while T:(B) stays.
        /// </summary>
        public List<IndexRecommendation> MergeRecommendations(List<IndexRecommendation> all, bool removeIfCoveredByComposite = false)
        {
            // Group and deduplicate
            var merged = all.GroupBy(r => r.TableName + ":" + string.Join(",", r.Columns))
                            .Select(g =>
                            {
                                var topItem = g.OrderByDescending(r => r.EstimatedImpact).First();

                                if (g.Count() > 1)
                                {
                                    // Prefer the one from execution plan
                                    var execPlanRec = g.FirstOrDefault(r => r.Source == RecommendationSource.ExecutionPlan);
                                    if (execPlanRec != null && execPlanRec.EstimatedImpact == topItem.EstimatedImpact) topItem = execPlanRec;
                                }
                                return topItem;
                            })
                            .OrderByDescending(r => r.EstimatedImpact)
                            .ToList();


            if (removeIfCoveredByComposite)
            {
                var composite = merged.Where(r => r.Columns.Count > 1).ToList();
                merged = merged.Where(r => r.Columns.Count > 1 || !composite.Any(c => c.TableName == r.TableName && c.Columns.First() == r.Columns.First())).ToList();
            }

            return merged;
        }
        /// <summary>
        /// Passes the plan to SqlCeIndexAdvisor, or the command text when the plan is null.
        /// Exceptions become errors in the result.
        /// </summary>
        private Result<List<IndexRecommendation>> GetRecommendations(string xmlplan, string commandText, string cs, bool testRecommentations)
        {
            var res = new Result<List<IndexRecommendation>>();
            try
            {
                var advisor = new SqlCeIndexAdvisor(cs);
                var recommendations = advisor.AnalyzeQuery(xmlplan ?? commandText);
                if (!res.Check(recommendations).Finished) return res;
                res.Object = recommendations.Object;
            }
            catch (Exception e)
            {
                res.AddError("Error getting recommendations: " + e.Message);
            }
            return res;
        }

        /// <summary>
        /// For each table, it logs the existing indices that are neither primary nor unique and
        /// skips recommendations already covered by an index. Clashing names are renamed, and the
        /// rest are created with RollBackStrategy.Keep, so they remain whatever the timing shows.
        /// </summary>
        private void HandleRecommendations(List<IndexRecommendation> indexRecommendations, string commandText, string cs, bool testRecommendations)
        {
            conn.GetTables(null, TableTypeEnum.Table, null, null, true, null);

            LogWriteAsSqlComment("Analysis complete. Recommendations:");

            var loggedRecommendations = indexRecommendations.ToList();

            if (loggedRecommendations.Count == 0)
                LogWriteAsSqlComment("No index recommendations found.");

            foreach (var grp in loggedRecommendations.GroupBy(x => x.TableName))
            {
                var table = conn.GetTable(grp.Key, null, true, null, TableTypeEnum.Table);
                LogWriteAsSqlComment("\nTable: " + table.Name);
                table.LoadTableIndices(cs, forcereload: true);
                var indexes = table.TableIndices?.Where(x => x.PRIMARY_KEY == false && x.UNIQUE == false);


                if (indexes != null && indexes.Any())
                    LogWriteAsSqlComment("Existing indices: " + indexes.ToTextLines());
                else
                    LogWriteAsSqlComment("No existing indices found.");

                var recommendations = grp.Select(x => x.ToString()).ToList().ToTextLines();

                List<IndexRecommendation> filteredList = new List<IndexRecommendation>();

                foreach (var rec in grp)
                {
                    LogWriteAsSqlComment(rec.CreateIndexStatement);

                    var columnCheck = CheckIfIndexColumnsExist(table, rec.Columns);
                    // CheckIfIndexColumnsExist adds an error both when no covering index exists
                    // and when the column order differs, so only a match in the same order is
                    // skipped here.
                    if (columnCheck.Finished)
                    {
                        LogWriteAsSqlComment("Index with the same columns (and order) exists: " + columnCheck.Object);
                        LogWriteAsSqlComment("Skipping creation.");
                        continue;
                    }

                    int i = 1;
                    // NameSuffix is set to 1, 2 and so on, and the loop repeats while an existing
                    // index matches SuggestedIndexName through EqNoCase.
                    while (indexes.FirstOrDefault(x => x.INDEX_NAME.EqNoCase(rec.SuggestedIndexName)) is var existingByName and not null)
                    {
                        LogWriteAsSqlComment("Index with the same name exists: " + existingByName.ToString() ?? string.Empty);
                        rec.NameSuffix = i.ToString();
                        LogWriteAsSqlComment("Changing name to: " + rec.SuggestedIndexName);
                        i++;
                    }
                    filteredList.Add(rec);
                }

                if (filteredList.Any())
                {
                    // Only recommendations that implement ITableIndexStatements are tested.
                    TestIndexCreation(commandText, cs, filteredList.OfType<ITableIndexStatements>().ToList(), RollBackStrategy.Keep);
                }
            }
        }
        /// <summary>
        /// Looks for an index that covers all recommended columns. The index name is returned when
        /// one exists, with an extra error if its column order differs.
        /// </summary>
        private Result<string> CheckIfIndexColumnsExist(Table table, List<string> rec_columns)
        {
            Result<string> res = new Result<string>();
            var (columnCheck, bAll, bInSameOrder) = SqlCeIndexAdvisor.IsCompositeIndexed(table, rec_columns);

            if (columnCheck != null && bAll)
            {
                res.Object = columnCheck;
                if (bInSameOrder == false) res.AddError($"Index {columnCheck} exists but columns are not in the same order");
            }
            else
            {
                res.Object = null;
                res.AddError($"Index with specific columns does not exist");
            }
            return res;
        }

        /// <summary>
        /// Keep leaves the created indices in place, DropIntex drops them, and RestoreBackupFile
        /// copies back the file backup taken before creation.
        /// </summary>
        public enum RollBackStrategy
        {
            Keep,
            DropIntex,
            RestoreBackupFile
        }

        /// <summary>
        /// Times the query, optionally backs up the database file, runs each CREATE statement,
        /// times the query again, and keeps or rolls back according to the strategy. Gain is before
        /// minus after: 4.0 s before and 1.5 s after give 2.5 and the indices stay. 1.5 s before
        /// and 1.8 s after give −0.3, which triggers the rollback strategy. A gain of exactly 0
        /// counts as no improvement.
        /// </summary>
        public Result<decimal> TestIndexCreation(string query, string cs, List<ITableIndexStatements> reclist, RollBackStrategy strategy = RollBackStrategy.Keep)
        {
            Result<decimal> res = new Result<decimal>();

            LogWriteAsSqlComment("Testing index recommendations : " + reclist.Select(x => x.ToString()).ToText(", "));


            LogWriteAsSqlComment("Execution before recommentation: ");
            var exectimebefore = ExecuteWithDuration(query, conn, cs);
            if (!res.Check(exectimebefore).Finished) return res;
            decimal exectimebeforeinsec = exectimebefore.Object;
            string backupfile = "";

            // A backup is taken only for single-file connections. Without one, RestoreBackupFile
            // cannot roll back and the method falls through to the "disabled" message.
            if (strategy == RollBackStrategy.RestoreBackupFile && connSingleFile != null)
            {
                // create backup file for sql ce
                var backup = UseBackupStrategy(null, connSingleFile, cs);
                if (!res.Check(backup).Finished) return res;
                backupfile = backup.Object;
                // Stops before any index is created if the copy did not produce a file.
                if (backupfile == null || !File.Exists(backupfile)) { res.AddError("Backup file not found: " + (backupfile ?? "-")); return res; }
            }

            foreach (var rec in reclist)
            {
                LogWriteAsSqlComment("Create index statement: " + rec.CreateIndexStatement);
                int z = conn.ExecuteScript(rec.CreateIndexStatement, cs);
            }

            LogWriteAsSqlComment("Execution after recommentation: ");
            var exectimeafter = ExecuteWithDuration(query, conn, cs);
            if (!res.Check(exectimeafter).Finished) return res;
            decimal exectimeafterinsec = exectimeafter.Object;


            var gain = exectimebeforeinsec - exectimeafterinsec;

            if (gain > 0)
            {
                LogWriteAsSqlComment($"Execution time improved by: {gain.ToDefaultString()} sec");
                LogWriteAsSqlComment("Keeping index!!");
            }
            else
            {
                LogWriteAsSqlComment($"Execution time increased by: {Math.Abs(gain).ToDefaultString()} sec");
                if (strategy == RollBackStrategy.DropIntex)
                {
                    LogWriteAsSqlComment("Fallback strategy: drop all new indices");
                    foreach (var rec in reclist)
                    {
                        LogWriteAsSqlComment("Dropping index: " + rec.DropIndexStatement);
                        int z = conn.ExecuteScript(rec.DropIndexStatement, cs);
                    }
                }
                else if (strategy == RollBackStrategy.RestoreBackupFile && connSingleFile != null)
                {
                    if (backupfile != null)
                    {
                        LogWriteAsSqlComment("Fallback strategy: restore backup file");
                        var restore = UseBackupStrategy(backupfile, connSingleFile, cs);
                        if (!res.Check(restore).Finished) return res;
                        LogWriteAsSqlComment("Restored backup file: " + restore.Object);
                    }
                    else LogWriteAsSqlComment("No backup file to restore.");
                }
                else
                {
                    LogWriteAsSqlComment("Dropping index is disabled.");
                }
            }

            // The returned value is the gain in seconds, negative when the query became slower.
            res.Object = gain;

            return res;
        }

        /// <summary>
        /// With no backup name, it copies the live database file into the temp directory under a
        /// timestamped name and returns that path. With a name, it copies that file back over the
        /// database and returns the database path. Both copies overwrite an existing target.
        /// </summary>
        private Result<string> UseBackupStrategy(string backupfilename, IConnSingleFile connSingleFile, string cs)
        {
            Result<string> res = new Result<string>();
            string fullfilename = connSingleFile.GetFullDBFilename(connSingleFile.DBFilename);
            if (backupfilename == null)
            {
                try
                {
                    var backupfilename1 = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".bak";
                    string backupFile = Path.Combine(Configuration.app_temp_dir, "DB-index-" + backupfilename1);
                    LogWriteAsSqlComment("Creating backup file: " + backupFile);
                    File.Copy(fullfilename, backupFile, true);
                    res.Object = backupFile;
                }
                catch (Exception e)
                {
                    res.AddError("Error creating backup file: " + e.Message);
                }
                return res;
            }
            try
            {
                if (File.Exists(backupfilename))
                {
                    File.Copy(backupfilename, fullfilename, true);
                    res.Object = fullfilename;
                }
                else res.AddError("Backup file not found: " + backupfilename);
            }
            catch (Exception)
            {
                res.AddError("Error restoring backup file: File not found or access denied");
            }
            return res;
        }

        /// <summary>
        /// The time comes from the duration the single-file connection returns with the execution
        /// plan, not from a stopwatch. For any other connection no query runs, and the default
        /// value 0 is logged and returned.
        /// </summary>
        private Result<decimal> ExecuteWithDuration(string query, ConnBase conn, string cs, bool rebuild = false)
        {
            Result<decimal> res = new Result<decimal>();
            try
            {
                if (conn is IConnSingleFile connSingleFile)
                {
                    var sw = Stopwatch.StartNew();
                    var resPlan = connSingleFile.GetExecutionPlan(query, rebuild, false);
                    if (!res.Check(resPlan).Finished) return res;
                    res.Object = resPlan.Object.Item1;
                }
                LogWriteAsSqlComment("Execution time: " + res.Object.ToDefaultString() + " secs");
            }
            catch (Exception e)
            {
                res.AddError("Error executing query: " + e.Message);
            }
            return res;
        }

        /// <summary>
        /// Only the first command text is kept in CommandBuffer; later calls leave the buffer
        /// unchanged. CommandPrinted is set only when the text is actually written to the file.
        /// </summary>
        private void LogWriteCommand(string text, bool printToLogFile = true, bool addToBuffer = false)
        {
            if (!PrintToLogFile)
                printToLogFile = false;
            if (printToLogFile)
            {
                Log.WriteLine(text, false, null);
                CommandPrinted = true;
            }
            if (addToBuffer)
            {
                if (CommandBuffer == null)
                {
                    CommandBuffer = new StringBuilder();
                    CommandBuffer.AppendLine(text);
                }
            }
        }

        /// <summary>
        /// Each line is formatted as a SQL comment before output. Unlike command text, every
        /// buffered line is appended to MetricsBuffer.
        /// </summary>
        private void LogWriteAsSqlComment(string text, bool printToLogFile = true, bool addToBuffer = false)
        {
            if (!PrintToLogFile)
                printToLogFile = false;
            text = Log.PrepareAsSqlComment(text);
            if (printToLogFile)
            {
                Log.WriteLine(text, false, null);
            }
            if (addToBuffer)
            {
                if (MetricsBuffer == null) MetricsBuffer = new StringBuilder();
                MetricsBuffer.AppendLine(text);
            }
        }

        /// <summary>
        /// Disposes only the stored DbCommand; a command printed at Start was never stored. A
        /// second call does nothing because the reference is cleared.
        /// </summary>
        public void Dispose()
        {
            if (DbCommand != null)
            {
                DbCommand.Dispose();
                DbCommand = null;
            }
        }

        /// <summary>
        /// Prints the stored command and the failure message, then clears the stored reference.
        /// </summary>
        internal void CatchedException(Exception e)
        {
            if (SkipAll)
                return;
            if (e != null)
            {
                PrintCommand(DbCommand);
                LogWriteAsSqlComment($"LogCommandContext: {this.CommandName} action failed: {e.Message}");
                DbCommand = null;
            }
        }
    }
}
