using tornevo.Core.API;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Model.Executor;
using tornevo.Core.ORM.Model.Logging;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;
using Table = Spectre.Console.Table;

namespace tornevo.Core.Monitoring
{
    /// <summary>
    /// Provides functionality to report detailed metrics for long-running tasks.
    /// This class integrates with the existing TaskMetrics system to provide
    /// rich visual reporting of task performance metrics.
    /// </summary>
    public static class LongTaskReporter
    {

        /// <summary>
        /// Logs task metrics and optionally displays a rich visual report.
        /// </summary>
        /// <param name="metrics">The task metrics to report.</param>
        /// <param name="showReport">Whether to display the visual metrics report.</param>
        /// <returns>A result indicating success or failure of the reporting operation.</returns>
        public static Result ReportTaskMetrics(TaskMetrics metrics, bool showReport = true)
        {
            // Any exception thrown while logging or rendering is captured into the returned Result
            // instead of propagating, so reporting never throws to the caller.
            var res = new Result();

            try
            {
                // Log completion summary using the existing logging mechanism
                LogTaskCompletion(metrics);

                // Display rich report only if requested
                if (showReport)
                {
                    // The log summary is always written before the table, so a rendering failure
                    // still leaves the one-line summary in the log.
                    var reportRes = DisplayMetricsReport(metrics);
                    // Errors from rendering are merged into this Result and end the method early;
                    // the summary line has already been written by then.
                    if (res.Check(reportRes).HasErrors)
                    {
                        return res;
                    }
                }
                return res;
            }
            catch (Exception ex)
            {
                res.AddException (ex);
            }

            return res;
        }

        /// <summary>
        /// Logs a concise completion message using the existing logging infrastructure.
        /// </summary>
        private static void LogTaskCompletion(TaskMetrics metrics)
        {
            // The duration text carries console colour markup, so the log line is coloured the
            // same way as the table row.
            var durationText = FormatDuration(metrics.Duration);
            // Only the custom-metric counts feed the summary; configuration is counted separately
            // from its own dictionary.
            var (standardMetrics, listMetrics, duplicateMetrics) = CategorizeMetrics(metrics.CustomMetrics);

            var additionalInfo = new List<string>();
            if (standardMetrics > 0) additionalInfo.Add($"{standardMetrics} metrics");
            if (listMetrics > 0) additionalInfo.Add($"{listMetrics} lists");
            if (duplicateMetrics > 0) additionalInfo.Add($"{duplicateMetrics} duplicate analyses");
            if (metrics.Configuration.Count > 0) additionalInfo.Add($"{metrics.Configuration.Count} config settings");

            // When there is nothing extra to report, the suffix is empty and the line ends with
            // the trailing space after the duration.
            var additionalText = additionalInfo.Count > 0 ? $" (+{string.Join(", ", additionalInfo)})" : "";

            // The summary is written at Information level, so LogText drops it when that level is
            // not enabled.
            TaskMeasurementUtils.LogText($"Task '{metrics.TaskName}' completed in {durationText} {additionalText}", DebugLevel.Information);
        }

        /// <summary>
        /// Displays a rich visual report of the task metrics.
        /// </summary>
        private static Result DisplayMetricsReport(TaskMetrics metrics)
        {
            var res = new Result();
            try
            {
                // The panel is built completely before anything is written, so an exception during
                // construction produces no partial table output.
                var panel = CreateMetricsPanel(metrics);
                Log.WriteRenderable(panel);
                return res;
            }
            catch (Exception ex)
            {
                res.AddException (ex);
            }

            return res;
        }

        /// <summary>
        /// Creates a rich panel with all task metrics organized in a professional layout.
        /// </summary>
        private static Panel CreateMetricsPanel(TaskMetrics metrics)
        {
            var table = new Table()
                .Border(TableBorder.Rounded)
                .BorderColor(Color.DodgerBlue1);

            // Configure columns
            table.AddColumn(new TableColumn("[bold yellow]Metric[/]"));
            table.AddColumn(new TableColumn("[bold cyan]Value[/]"));

            // Add standard metrics first
            AddStandardMetrics(table, metrics);

            // Add configuration section if available
            if (metrics.Configuration.Count > 0)
            {
                // Configuration rows always come before custom metrics, so settings appear above
                // the counters they may explain.
                AddConfigurationSection(table, metrics.Configuration);
            }

            // Add custom metrics section
            if (metrics.CustomMetrics.Count > 0)
            {
                AddCustomMetricsSection(table, metrics.CustomMetrics);
            }

            return new Panel(table)
                .Header("[bold blue]📊 Task Performance Report[/]")
                .BorderColor(Color.Blue3_1)
                .Padding(1, 0);
        }

        /// <summary>
        /// Adds standard metrics to the table.
        /// </summary>
        private static void AddStandardMetrics(Table table, TaskMetrics metrics)
        {
            // The task name is passed through EnsureMarkup because it is caller text placed inside
            // markup; an unbalanced bracket in it would break rendering.
            table.AddRow("Task Name", $"[white]{metrics.TaskName.EnsureMarkup()}[/]");
            table.AddRow("Start Time", $"[cyan]{metrics.StartTime:yyyy-MM-dd HH:mm:ss}[/]");
            table.AddRow("Completed At", $"[cyan]{metrics.CompletedAt:yyyy-MM-dd HH:mm:ss}[/]");
            table.AddRow("Duration", FormatDuration(metrics.Duration));
            // N0 rounds memory to whole megabytes, so 12.6 is shown as "13 MB".
            table.AddRow("Memory Used", $"[orange1]{metrics.MemoryUsedMB:N0} MB[/]");
            table.AddRow("Status", GetStatusMarkup(metrics.Status));
        }

        /// <summary>
        /// Adds configuration section to the table.
        /// </summary>
        private static void AddConfigurationSection(Table table, Dictionary<string, object> configuration)
        {
            table.AddEmptyRow();
            table.AddRow("[bold blue]Configuration[/]", "");

            // Sorting by key gives a stable row order for each run, whatever order the dictionary
            // happens to enumerate in.
            var sortedConfig = configuration.OrderBy(x => x.Key).ToList();
            var (configItems, configLists) = SeparateListItems(sortedConfig);

            foreach (var item in configItems)
            {
                var valueText = FormatMetricValue(item.Value);
                table.AddRow($"  {item.Key}", valueText);
            }

            foreach (var list in configLists)
            {
                // Keys in this group all start with "List:", so the first five characters are
                // dropped, e.g. "List:Roots" becomes "Roots".
                var listKey = list.Key.Substring(5); // Remove "List:" prefix
                // A "List:" entry whose value is not a List<string> is skipped silently and shows
                // no row.
                if (list.Value is List<string> listValue)
                {
                    AddListRepresentation(table, listKey, listValue, "config");
                }
            }
        }

        /// <summary>
        /// Adds custom metrics section to the table with proper duplicate metrics grouping.
        /// </summary>
        private static void AddCustomMetricsSection(Table table, Dictionary<string, object> customMetrics)
        {
            table.AddEmptyRow();
            table.AddRow("[bold magenta]Custom Metrics[/]", "");

            // Sorting before separating keeps both the plain rows and the list rows in key order.
            var sortedMetrics = customMetrics.OrderBy(x => x.Key).ToList();
            var (standardMetrics, listMetrics) = SeparateListItems(sortedMetrics);

            // Separate duplicate-related metrics (single metrics)
            var duplicateSingleMetrics = ExtractDuplicateMetrics(standardMetrics);
            
            // Also extract list-level duplicate metrics
            var listDuplicateMetrics = ExtractListDuplicateMetrics(standardMetrics);

            // Regular metrics (excluding duplicates)
            var regularMetrics = standardMetrics.Where(m => 
                !IsDuplicateMetric(m.Key) && 
                !IsListDuplicateMetric(m.Key)).ToList();
            
            // Duplicate-analysis keys are left out here because they are shown either under their
            // list or as a standalone group.
            foreach (var metric in regularMetrics)
            {
                var valueText = FormatMetricValue(metric.Value);
                table.AddRow($"  {metric.Key}", valueText);
            }

            // Track processed lists to avoid duplicates
            var processedLists = new HashSet<string>();

            // Lists with integrated duplicate analysis
            foreach (var list in listMetrics)
            {
                // The lookup into the duplicate groups uses this stripped name, so "List:Roots" is
                // matched with keys like "Roots-TotalItems".
                var listKey = list.Key.Substring(5); // Remove "List:" prefix
                // processedLists stops a second entry that strips to the same name from being
                // drawn twice.
                if (list.Value is List<string> listValue && !processedLists.Contains(listKey))
                {
                    AddListWithDuplicateAnalysis(table, listKey, listValue, 
                        listDuplicateMetrics.GetValueOrDefault(listKey, new Dictionary<string, object>()));
                    processedLists.Add(listKey);
                }
            }

            // Add standalone duplicate groups (for non-list duplicates)
            foreach (var dupGroup in duplicateSingleMetrics)
            {
                // Skip if this metric is already displayed under a list
                if (!processedLists.Any(list => dupGroup.Key.StartsWith(list + "-")))
                {
                    // A group whose base name equals a list that was shown is skipped, because its
                    // rows already appear under that list.
                    AddDuplicateMetricsGroup(table, dupGroup.Key, dupGroup.Value);
                }
            }
        }
        
        /// <summary>
        /// Adds a list with its integrated duplicate analysis directly under it.
        /// </summary>
        private static void AddListWithDuplicateAnalysis(Table table, string listKey, List<string> list, Dictionary<string, object> duplicateMetrics)
        {
            // List value with count and summary
            string listSummary = CreateListSummary(list);

            // The summary text contains square brackets such as "[List: 3 items, all unique]",
            // which must be escaped or they would be read as markup tags.
            var escapedKey = listSummary.EscapeMarkup();
            table.AddRow($"  [bold]{listKey}[/]", $"[orange1]{escapedKey}[/]");
            
            // Sample items
            if (list.Count > 0)
            {
                // At most three sample items are shown; for 10 items the row ends with ", ... (+7
                // more)".
                var sampleItems = list.Take(3).ToList();
                // Sample items are inserted without escaping, so an item containing "[" is read as
                // markup.
                var sampleText = string.Join(", ", sampleItems.Select(item => $"'{item}'"));
                if (list.Count > 3) sampleText += $", ... (+{list.Count - 3} more)";
                table.AddRow($"    └─ Sample", $"[gray]{sampleText}[/]");
            }
            
            // Add integrated duplicate analysis
            if (duplicateMetrics.Count > 0)
            {
                AddListDuplicateStats(table, duplicateMetrics);
            }
        }
        
        /// <summary>
        /// Adds duplicate statistics specifically for a list (condensed format).
        /// </summary>
        private static void AddListDuplicateStats(Table table, Dictionary<string, object> duplicateMetrics)
        {
            // Sort for logical display order
            var sortedMetrics = duplicateMetrics.OrderBy(m => GetDuplicateMetricPriority(m.Key));
            
            foreach (var metric in sortedMetrics)
            {
                var displayKey = FormatDuplicateMetricKey(metric.Key);
                var valueText = FormatDuplicateMetricValue(metric.Key, metric.Value);
                
                // Rows are ordered by GetDuplicateMetricPriority; keys with the same priority keep
                // their input order, because OrderBy is a stable sort.
                table.AddRow($"    ├─ {displayKey}", valueText);
            }
        }
        
        /// <summary>
        /// Creates a summary representation of a list with duplicate information.
        /// </summary>
        private static string CreateListSummary(List<string> list)
        {
            if (list.Count == 0) return "[List: Empty]";
            
            // Distinct uses the default ordinal, case-sensitive string comparison, so "a" and "A"
            // are counted as two unique items.
            var uniqueCount = list.Distinct().Count();
            // For example, ["a","a","b"] gives 3 items, 2 unique and 1 duplicate, where the
            // duplicate count is the number of extra copies.
            var duplicateCount = list.Count - uniqueCount;
            
            if (duplicateCount == 0)
                return $"[List: {list.Count} items, all unique]";
            else
                return $"[List: {list.Count} items, {uniqueCount} unique, {duplicateCount} duplicates]";
        }
        
        /// <summary>
        /// Formats duplicate metric keys for better display.
        /// </summary>
        private static string FormatDuplicateMetricKey(string metricKey)
        {
            // Extract the metric type from the full key
            var parts = metricKey.Split('-');
            // Only the segment after the last hyphen names the metric, so a base name that itself
            // contains hyphens is still labelled correctly.
            var lastPart = parts.Last();
            
            return lastPart switch
            {
                "TotalItems" => "Total Items",
                "UniqueItems" => "Unique Items", 
                "TotalDuplicates" => "Total Duplicates",
                "DuplicateGroups" => "Duplicate Groups",
                "DuplicatePercentage" => "Duplicate %",
                _ => lastPart
            };
        }
        
        /// <summary>
        /// Formats duplicate metric values with appropriate styling.
        /// </summary>
        private static string FormatDuplicateMetricValue(string metricKey, object value)
        {
            // The percentage case must be tested first because "DuplicatePercentage" also contains
            // "Duplicate"; it only applies when the value is a double.
            return metricKey switch
            {
                var key when key.EndsWith("Percentage") && value is double percent => 
                    percent > 20 ? $"[red]{percent:F1}%[/]" :
                    percent > 10 ? $"[yellow]{percent:F1}%[/]" :
                    $"[green]{percent:F1}%[/]",
                
                var key when key.Contains("Duplicate") && value is int count => 
                    count > 0 ? $"[yellow]{count:N0}[/]" : $"[green]{count:N0}[/]",
                
                _ => FormatMetricValue(value)
            };
        }
        
        /// <summary>
        /// Gets priority for sorting duplicate metrics in logical order.
        /// </summary>
        private static int GetDuplicateMetricPriority(string metricKey)
        {
            // Unknown suffixes get 10, so they sort after the five known metrics.
            return metricKey.Split('-').Last() switch
            {
                "TotalItems" => 1,
                "UniqueItems" => 2,
                "TotalDuplicates" => 3,
                "DuplicatePercentage" => 4,
                "DuplicateGroups" => 5,
                _ => 10
            };
        }
        
        /// <summary>
        /// Separates list items from other items for different processing.
        /// </summary>
        private static (List<KeyValuePair<string, object>> standard, List<KeyValuePair<string, object>> lists) SeparateListItems(List<KeyValuePair<string, object>> items)
        {
            var standard = new List<KeyValuePair<string, object>>();
            var lists = new List<KeyValuePair<string, object>>();

            foreach (var item in items)
            {
                // The prefix test is case-sensitive and ordinal by default for this overload with
                // culture; keys must begin exactly with "List:".
                if (item.Key.StartsWith("List:"))
                    lists.Add(item);
                else
                    standard.Add(item);
            }

            return (standard, lists);
        }
        
        /// <summary>
        /// Extracts regular duplicate metrics (single items, not lists).
        /// </summary>
        private static Dictionary<string, Dictionary<string, object>> ExtractDuplicateMetrics(List<KeyValuePair<string, object>> metrics)
        {
            var duplicateSingleMetrics = new Dictionary<string, Dictionary<string, object>>();

            foreach (var metric in metrics.Where(m => IsDuplicateMetric(m.Key)))
            {
                // Keys are grouped by the text before the first hyphen, so "Folder-TotalItems" and
                // "Folder-UniqueItems" end up in the same "Folder" group.
                var baseName = GetDuplicateMetricBaseName(metric.Key);
                if (!duplicateSingleMetrics.ContainsKey(baseName))
                    duplicateSingleMetrics[baseName] = new Dictionary<string, object>();

                duplicateSingleMetrics[baseName][metric.Key] = metric.Value;
            }

            return duplicateSingleMetrics;
        }
        
        /// <summary>
        /// Extracts list-level duplicate metrics.
        /// </summary>
        private static Dictionary<string, Dictionary<string, object>> ExtractListDuplicateMetrics(List<KeyValuePair<string, object>> metrics)
        {
            var listDuplicateMetrics = new Dictionary<string, Dictionary<string, object>>();

            foreach (var metric in metrics.Where(m => IsListDuplicateMetric(m.Key)))
            {
                // Uses the same base-name rule as the single grouping, so both dictionaries hold
                // identical groupings.
                var listName = GetListNameFromDuplicateMetric(metric.Key);
                if (!listDuplicateMetrics.ContainsKey(listName))
                    listDuplicateMetrics[listName] = new Dictionary<string, object>();

                listDuplicateMetrics[listName][metric.Key] = metric.Value;
            }

            return listDuplicateMetrics;
        }

        /// <summary>
        /// Adds a list representation to the table with context-appropriate styling.
        /// </summary>
        private static void AddListRepresentation(Table table, string listKey, List<string> list, string context)
        {
            string listSummary = CreateListSummary(list);

            // Configuration lists are shown blue and any other context orange, and they show up to
            // five samples rather than three.
            var color = context == "config" ? "blue" : "orange1";
            table.AddRow($"  {listKey}", $"[{color}]{listSummary.EscapeMarkup()}[/]");

            if (list.Count > 0)
            {
                var sampleItems = list.Take(5).ToList();
                var sampleText = string.Join(", ", sampleItems.Select(item => $"'{item}'"));
                if (list.Count > 5) sampleText += $", ... (+{list.Count - 5} more)";
                table.AddRow($"    └─ Items", $"[gray]{sampleText}[/]");
            }
        }

        /// <summary>
        /// Adds a group of related duplicate metrics (standalone, not under lists).
        /// </summary>
        private static void AddDuplicateMetricsGroup(Table table, string groupName, Dictionary<string, object> metrics)
        {
            table.AddRow($"  [bold]{groupName} Analysis[/]", "");

            // Sort duplicate metrics in logical order
            var sortedMetrics = metrics.OrderBy(m => GetDuplicateMetricPriority(m.Key));

            foreach (var metric in sortedMetrics)
            {
                var displayKey = FormatDuplicateMetricKey(metric.Key);
                var valueText = FormatDuplicateMetricValue(metric.Key, metric.Value);

                table.AddRow($"    └─ {displayKey}", valueText);
            }
        }


        /// <summary>
        /// Categorizes metrics into standard, list, and duplicate metrics.
        /// </summary>
        private static (int standard, int lists, int duplicates) CategorizeMetrics(Dictionary<string, object> metrics)
        {
            // A "List:" key is counted only as a list, even if it also contains a duplicate
            // suffix, because the prefix is checked first.
            int standardMetrics = 0, listMetrics = 0, duplicateMetrics = 0;

            foreach (var metric in metrics)
            {
                if (metric.Key.StartsWith("List:"))
                    listMetrics++;
                else if (IsDuplicateMetric(metric.Key))
                    duplicateMetrics++;
                else
                    standardMetrics++;
            }

            return (standardMetrics, listMetrics, duplicateMetrics);
        }

        private static bool IsDuplicateMetric(string key)
        {
            // A plain substring test, so any key containing one of these suffixes, even in the
            // middle, is treated as a duplicate metric.
            return key.Contains("-TotalItems") ||
                   key.Contains("-UniqueItems") ||
                   key.Contains("-TotalDuplicates") ||
                   key.Contains("-DuplicateGroups") ||
                   key.Contains("-DuplicatePercentage");
        }
        
        private static bool IsListDuplicateMetric(string key)
        {
            // Since we're now using direct prefixing from metric groups (e.g., "Folder-TotalItems"),
            // list metrics and single metrics use the same prefixing pattern
            return IsDuplicateMetric(key);
        }
        
        private static string GetDuplicateMetricBaseName(string metricKey)
        {
            // Extract base name from prefixed metric key: "Folder-TotalItems" -> "Folder"
            var parts = metricKey.Split('-');
            // Only the part before the first hyphen is kept: "My-Folder-TotalItems" gives "My",
            // not "My-Folder".
            return parts.Length > 1 ? parts[0] : metricKey;
        }
        
        private static string GetListNameFromDuplicateMetric(string metricKey)
        {
            // Extract list name from prefixed metric key: "Roots-TotalItems" -> "Roots"
            return GetDuplicateMetricBaseName(metricKey);
        }

        /// <summary>
        /// Formats metric values with appropriate colors and formatting.
        /// </summary>
        private static string FormatMetricValue(object value)
        {
            // Integers get thousand separators and doubles two decimals, so 1234.5 shows as
            // "1,234.50" under the current culture.
            return value switch
            {
                int intVal => $"[cyan]{intVal:N0}[/]",
                long longVal => $"[cyan]{longVal:N0}[/]",
                double doubleVal => $"[cyan]{doubleVal:N2}[/]",
                bool boolVal => boolVal ? "[green]True[/]" : "[red]False[/]",
                DateTime dateTimeVal => $"[yellow]{dateTimeVal:yyyy-MM-dd HH:mm:ss}[/]",
                KeyValuePair<int, int> pairVal => $"[magenta]{pairVal.Key}:{pairVal.Value}[/]",
                List<string> listVal => $"[orange1][List: {listVal.Count} items][/]",
                string strVal => $"[white]{strVal.EscapeMarkup()}[/]",
                _ => $"[gray]{value.ToDefaultString()}[/]"
            };
        }

        /// <summary>
        /// Formats duration with appropriate color coding based on execution time.
        /// </summary>
        private static string FormatDuration(TimeSpan duration)
        {
            var seconds = duration.TotalSeconds;

            // Colour bands are under 1 s green, under 30 s yellow, under 5 min orange and
            // otherwise red.
            var color = seconds switch
            {
                < 1 => "green",
                < 30 => "yellow",
                < 300 => "orange1",
                _ => "red"
            };

            // From one minute up the format is mm:ss.ff, which leaves out hours, so 1 h 2 min 5 s
            // is shown as "02:05.00"; below a minute it is shown as seconds, e.g. "12.34s".
            var durationText = duration.TotalMinutes >= 1
                ? $"{duration:mm\\:ss\\.ff}"
                : $"{duration.TotalSeconds:F2}s";

            return $"[{color}]{durationText}[/]";
        }

        /// <summary>
        /// Gets status markup with appropriate icons and colors.
        /// </summary>
        private static string GetStatusMarkup(TaskStateEnum status)
        {
            return status switch
            {
                TaskStateEnum.Completed => "[green]✓ Completed[/]",
                TaskStateEnum.Failed => "[red]✗ Failed[/]",
                TaskStateEnum.Running => "[yellow]⚠ Running[/]",
                _ => $"[white]{status}[/]"
            };
        }
    }
}
