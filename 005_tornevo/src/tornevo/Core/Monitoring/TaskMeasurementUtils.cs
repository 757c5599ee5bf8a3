/*
 * Helpers that record cache and batch-load figures on a TaskMeasurement under keys formed as name
 * plus a suffix, plus a level-gated log writer. Every helper calls through a null-conditional, so
 * a null measurement records nothing; LogBatchLoadBegin must run before LogBatchLoadFinish with
 * the same name, since they share the "{name}-QueryExecution" timer.
 */
using tornevo.Core.Model.Executor;
using tornevo.Core.ORM.Model.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.Monitoring
{
    public static class TaskMeasurementUtils
    {
        public static void LogText(string text, DebugLevel level = DebugLevel.Debug, bool usetimestamp = false)
        {
            // The level's name becomes the opening tag, e.g. "[Information]text[/]".
            if (level.IsLevel())
                Log.WriteLine($"[{level.ToString()}]{text}[/]", usetimestamp);
        }

        public static void LogIncrementCachedUsed(this TaskMeasurement taskmeas, string name, int? code = null, string logComments = null)
        {
            // The note is built only when logComments is non-null: code 7 with "x" gives "Cached
            // record used: 7 x", no code gives " x".
            taskmeas?.IncrementMetric($"{name}-CachedUsed", 1, logComments != null? (code.HasValue ? "Cached record used: " + code.Value.ToString() : "") + (logComments == null ? "" : " " + logComments):null);
        }

        public static void LogIncrementCachedMissed(this TaskMeasurement taskmeas, string name, int code, string logComments = null)
        {
            taskmeas?.AddToMetricList($"{name}-CachedMissedList", code.ToString(), $"Record is missing from cache : {code}." + (logComments == null ? "" : " " + logComments));

            taskmeas?.StopCustomTimer($"{name}-CachedMissedExecution");
        }



        public static void LogBatchLoadBegin(this TaskMeasurement taskmeas, string name)
        {
            taskmeas?.StartCustomTimer($"{name}-QueryExecution");
        }

        public static void LogBatchLoadFinish(this TaskMeasurement taskmeas, string name, (int start, int end)? range, Dictionary<int, List<Dict>> recordsDict)
        {
            // Null lists count as zero, so {1:[a,b], 2:null} gives 2.
            var val = recordsDict?.Sum(x => x.Value?.Count ?? 0) ?? 0;

            if (range.HasValue)
            {
                taskmeas?.AddMetric($"{name}-CodesRange", $"{range.Value.start} - {range.Value.end}");
            }

            // With a null dictionary no record or key counts are added, but the timer is still
            // stopped.
            if (recordsDict != null)
            {
                taskmeas?.AddMetric($"{name}-TotalRecords", val);
                taskmeas?.AddMetric($"{name}-TotalKeys", recordsDict.Keys.Count);
            }

            taskmeas?.StopCustomTimer($"{name}-QueryExecution");
        }
    }
}
