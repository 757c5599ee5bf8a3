/*
 * Builds a report from an ordered list of sections, such as text, rules, panels and nested
 * single-record, collection or dictionary reports, and renders them in the order they were added.
 * Each Add method records a ReportSection and returns the same report so that calls can be
 * chained. Render walks the list and sends each section to a helper for its type. In Console mode
 * every section writes to AnsiConsole as soon as it is reached, and Render returns null. In Text
 * mode each section appends to a shared StringBuilder, and Render returns the combined string.
 */
using Spectre.Console;
using Spectre.Console.Rendering;
using System.Text;
using Rule = Spectre.Console.Rule;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    /// <summary>
    /// Content holds a string for text and panel sections and the nested report builder for record,
    /// collection and dictionary sections; Title is used only by rules and panels.
    /// </summary>
    public class ReportSection
    {
        public ReportSectionType Type { get; set; }
        public object Content { get; set; }
        public string Title { get; set; }

        public ReportSection(ReportSectionType type, object content, string title = null)
        {
            Type = type;
            Content = content;
            Title = title;
        }
    }
    // Composite report class to create reports with multiple sections
    public class CompositeReport : ReportBuilder
    {
        /// <summary>
        /// Order of insertion is the order of output.
        /// </summary>
        private readonly List<ReportSection> _sections = new List<ReportSection>();

        // Add text section
        public CompositeReport AddText(string text)
        {
            _sections.Add(new ReportSection(ReportSectionType.Text, text));
            return this;
        }

        // Add horizontal rule
        public CompositeReport AddRule(string title = null)
        {
            _sections.Add(new ReportSection(ReportSectionType.Rule, null, title));
            return this;
        }

        // Add panel section
        public CompositeReport AddPanel(string content, string title = null)
        {
            _sections.Add(new ReportSection(ReportSectionType.Panel, content, title));
            return this;
        }

        // Add single record section
        public CompositeReport AddRecord<T>(SingleRecordReport<T> reportBuilder) where T : class
        {
            _sections.Add(new ReportSection(ReportSectionType.SingleRecord, reportBuilder));
            return this;
        }

        // Add collection section
        public CompositeReport AddCollection<T>(CollectionReport<T> reportBuilder) where T : class
        {
            _sections.Add(new ReportSection(ReportSectionType.Collection, reportBuilder));
            return this;
        }

        // Add dictionary section
        public CompositeReport AddDictionary<TKey, TValue>(DictionaryReport<TKey, TValue> reportBuilder) where TValue : class
        {
            _sections.Add(new ReportSection(ReportSectionType.Dictionary, reportBuilder));
            return this;
        }

        // Override Render to build the composite report
        public override string Render()
        {
            var sb = new StringBuilder();

            foreach (var section in _sections)
            {
                // A section type with no case here is skipped without output.
                switch (section.Type)
                {
                    case ReportSectionType.Text:
                        RenderText(section.Content as string, sb);
                        break;
                    case ReportSectionType.Rule:
                        RenderRule(section.Title, sb);
                        break;
                    case ReportSectionType.Panel:
                        RenderPanel(section.Content as string, section.Title, sb);
                        break;
                    case ReportSectionType.SingleRecord:
                        RenderSingleRecord(section.Content, sb);
                        break;
                    case ReportSectionType.Collection:
                        RenderCollection(section.Content, sb);
                        break;
                    case ReportSectionType.Dictionary:
                        RenderDictionary(section.Content, sb);
                        break;
                }
            }

            // In Console mode everything has already been written to the terminal, so nothing is
            // returned.
            return OutputMode == ReportOutput.Text ? sb.ToString() : null;
        }

        private void RenderText(string text, StringBuilder sb)
        {
            if (OutputMode == ReportOutput.Console)
            {
                // The text is parsed as Spectre markup here, so any brackets in it must already be
                // escaped.
                AnsiConsole.Write(new Markup(text));
                AnsiConsole.WriteLine();
            }
            else
            {
                // Text mode appends the string as given, so markup tags stay in the output.
                sb.AppendLine(text);
            }
        }

        private void RenderRule(string title, StringBuilder sb)
        {
            var rule = new Rule();
            if (!string.IsNullOrEmpty(title))
            {
                rule.Title = title;
            }

            if (OutputMode == ReportOutput.Console)
            {
                AnsiConsole.Write(rule);
            }
            else
            {
                // The text form is a fixed line of dashes, and the rule title does not appear in
                // it.
                sb.AppendLine("--------------------------------------");
            }
        }

        private void RenderPanel(string content, string title, StringBuilder sb)
        {
            var panel = new Spectre.Console.Panel(content);
            if (!string.IsNullOrEmpty(title))
            {
                panel.Header = new PanelHeader(title);
            }

            if (OutputMode == ReportOutput.Console)
            {
                AnsiConsole.Write(panel);
            }
            else
            {
                // The text-mode panel is drawn by hand with a fixed inner width: each line is
                // padded to 35 characters, and longer lines are not cut, so they push the right
                // border out.
                sb.AppendLine("┌─────────────────────────────────────┐");
                if (!string.IsNullOrEmpty(title))
                {
                    // A title gets its own row and a divider beneath it, and a panel without a
                    // title has neither.
                    sb.AppendLine($"│ {title.PadRight(35)} │");
                    sb.AppendLine("├─────────────────────────────────────┤");
                }

                // Splitting on both CR and LF with empty entries removed treats "\r\n" as a single
                // break, but it also drops blank lines in the content.
                foreach (var line in content.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    sb.AppendLine($"│ {line.PadRight(35)} │");
                }
                sb.AppendLine("└─────────────────────────────────────┘");
            }
        }

        /// <summary>
        /// The builder arrives as object because its generic type argument is unknown here, so
        /// reflection finds WithOutputMode on the ReportBuilder base and Render on the concrete
        /// type.
        /// </summary>
        private void RenderSingleRecord(object reportBuilder, StringBuilder sb)
        {
            // Use reflection to call the render method with the correct output mode
            var setOutputModeMethod = reportBuilder.GetType().GetMethod("WithOutputMode");
            // The child's output mode has to be set before its Render is called, so that it writes
            // to the same place as the composite.
            setOutputModeMethod.Invoke(reportBuilder, new object[] { OutputMode });

            var renderMethod = reportBuilder.GetType().GetMethod("Render");
            // In Console mode the child writes to the terminal itself and returns null, which
            // keeps its output between the surrounding sections.
            var result = renderMethod.Invoke(reportBuilder, null) as string;

            if (OutputMode == ReportOutput.Text)
            {
                sb.Append(result);
            }
        }

        private void RenderCollection(object reportBuilder, StringBuilder sb)
        {
            // Use reflection to call the render method with the correct output mode
            var setOutputModeMethod = reportBuilder.GetType().GetMethod("WithOutputMode");
            // Same pattern as for single records: the composite's output mode is copied to the
            // child first, then the child is rendered.
            setOutputModeMethod.Invoke(reportBuilder, new object[] { OutputMode });

            var renderMethod = reportBuilder.GetType().GetMethod("Render");
            var result = renderMethod.Invoke(reportBuilder, null) as string;

            if (OutputMode == ReportOutput.Text)
            {
                sb.Append(result);
            }
        }

        private void RenderDictionary(object reportBuilder, StringBuilder sb)
        {
            // Use reflection to call the render method with the correct output mode
            var setOutputModeMethod = reportBuilder.GetType().GetMethod("WithOutputMode");
            // Same reflection pattern, applied to a dictionary report.
            setOutputModeMethod.Invoke(reportBuilder, new object[] { OutputMode });

            var renderMethod = reportBuilder.GetType().GetMethod("Render");
            var result = renderMethod.Invoke(reportBuilder, null) as string;

            if (OutputMode == ReportOutput.Text)
            {
                sb.Append(result);
            }
        }
    }
}
