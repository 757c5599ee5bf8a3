/*
 * Records caller checkpoints (file path, member, line) filled in by the caller-info attributes and
 * writes them to the debug log. BeginTrace turns on Configuration.LogOther and turns off log
 * timestamps; both switches are global. It then creates a tracer holding the first checkpoint, and
 * each T() call appends another. The constructor selects single-line mode, so each checkpoint is
 * logged as soon as it is added. LogBetween can instead echo source lines read from the recorded
 * file paths, which must exist at run time. EndTrace drops the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace tornevo.Core.API.Utils
{
    public class TraceCaller
    {
        /// <summary>
        /// Checkpoints in the order added. EndTrace sets this to null, so T must not be called
        /// after it.
        /// </summary>
        public List<(string sourceFilePath, string sourceMemberName, int sourceLineNumber)> traces { get; set; }
  
        public string SourceFilePath { get; }

        public string SourceMemberName { get; }

        private TraceLogLogic loglogic = TraceLogLogic.AllLinesBetween;
        /// <summary>
        /// LogSourceLines sets this, and AddTraceInfo uses it as the starting index for LogBetween
        /// in between-lines mode.
        /// </summary>
        private int lastloggedidx = 0;
        public static TraceCaller BeginTrace([CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string sourceMemberName = "")
        {
            // These global switches stay set after the trace ends; EndTrace does not reset them.
            Configuration.LogOther = true;
            Log.SkipTimestamps = true;
            return new TraceCaller(sourceFilePath, sourceMemberName, sourceLineNumber);
        }
        public TraceCaller(string filepath, string membername, int line)
        {
            loglogic = TraceLogLogic.OnlyOneLine;
            traces = new List<(string sourceFilePath, string sourceMemberName, int sourceLineNumber)>();
            AddTraceInfo(filepath, membername, line);

        }
        private void AddTraceInfo(string filepath,string membername, int line)
        {
            traces.Add((filepath,membername, line));
            // In the mode the constructor sets, each new checkpoint is logged at once. The other
            // branch runs LogBetween from lastloggedidx to the newest entry.
            if (loglogic == TraceLogLogic.OnlyOneLine)
                LogOne((filepath, membername, line));
            else
                LogBetween(lastloggedidx, traces.Count() - 1);
        }

        public static void LogOne((string sourceFilePath, string sourceMemberName, int sourceLineNumber) trace)
        {
            // The tuple's own ToString gives text like (path, member, 12), with the full path
            // rather than the file name.
            Log.WriteLineDebug(trace.ToString(), true);
        }

        /// <summary>
        /// One line per checkpoint: file name, member and line number, separated by spaces.
        /// </summary>
        public override string ToString() => traces.Select(x => Path.GetFileName(x.sourceFilePath) + " " + x.sourceMemberName + " " + x.sourceLineNumber).ToTextLines(false, 1);

        public static string[] ToArray((string sourceFilePath, string sourceMemberName, int sourceLineNumber) t) => new string[] { Path.GetFileName(t.sourceFilePath), t.sourceMemberName, t.sourceLineNumber.ToDefaultString() };
        /// <summary>
        /// Same layout as one line of the instance ToString.
        /// </summary>
        public static string ToString((string sourceFilePath, string sourceMemberName, int sourceLineNumber) t) => string.Join(" ",ToArray(t));

        /// <summary>
        /// Call with no arguments at each checkpoint; the compiler fills in the caller's file, line
        /// and member.
        /// </summary>
        public void T([CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0,
            [CallerMemberName] string sourceMemberName = "")
        {
            AddTraceInfo(sourceFilePath, sourceMemberName, sourceLineNumber);
        }

        /// <summary>
        /// Walks entries from traceidx_from up to, but not including, traceidx_end, which by
        /// default skips the last entry. Each entry is measured against the entry at traceidx_from.
        /// While entries stay in the same file and member with rising line numbers, only the
        /// tracked end advances. At the first entry that breaks this, it prints the source between
        /// the start line and that entry's line and resets the tracker.
        /// </summary>
        public void LogBetween(int? traceidx_from = null, int? traceidx_end = null)
        {
            (string sourceFilePath, string sourceMemberName, int sourceLineNumber) line_endtrace = ("", "", 0);


            if (traceidx_from == null)
                traceidx_from = 0;
            if (traceidx_end == null)
                traceidx_end = traces.Count() - 1;

            for (int i = (int)traceidx_from; i < traceidx_end; i++)
            {
                var line_start_trace = traces[(int)traceidx_from];
                var line_end_trace = traces[i];
       
                // A start entry with line number 0 only records the current entry as the tracked
                // end for this iteration.
                if (line_start_trace.sourceLineNumber == 0)
                {
                    line_start_trace = line_end_trace;
                    line_endtrace = line_end_trace;
                    continue;

                }

                if (!(line_end_trace.sourceFilePath == line_endtrace.sourceFilePath && line_end_trace.sourceMemberName == line_endtrace.sourceMemberName && line_end_trace.sourceLineNumber > line_endtrace.sourceLineNumber))
                {
                    LogSourceLines(line_end_trace.sourceFilePath, line_end_trace.sourceMemberName, line_start_trace.sourceLineNumber, line_end_trace.sourceLineNumber);
                    (string sourceFilePath, string sourceMemberName, int sourceLineNumber) val = ("", "", 0);
                    line_endtrace = val;
                    line_start_trace = val;
                }
                else
                {
                    line_endtrace = line_end_trace;
                }
            }


        }
        /// <summary>
        /// File.ReadLines reads the recorded path lazily and throws if the file is missing.
        /// Afterwards line_end is stored in lastloggedidx.
        /// </summary>
        private void LogSourceLines(string filepath, string membername, int line_start, int line_end)
        {
            int i = line_start;
            foreach (string line in File.ReadLines(filepath))
            {
                if (i++ > line_start && i < line_end)
                    Log.WriteLineDebug($"{i}: {line}", true);
            }
            lastloggedidx = line_end;
        }

        public void EndTrace()
        {
            // Only the list is dropped; LogOther and the timestamp setting remain as BeginTrace
            // left them.
            traces = null;
        }
    }
}
