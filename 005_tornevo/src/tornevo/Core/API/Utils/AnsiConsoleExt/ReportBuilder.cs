using Spectre.Console;
using Spectre.Console.Rendering;
using System.IO;
using System.Reflection;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    /// <summary>
    /// Base class for report builders
    /// </summary>
    public abstract class ReportBuilder
    {
        /// <summary>
        /// The output mode for the report (Console or Text)
        /// </summary>
        protected ReportOutput OutputMode { get; set; } = ReportOutput.Console;

        /// <summary>
        /// Initializes a new instance of the ReportBuilder class
        /// </summary>
        protected ReportBuilder()
        {
            // A separate console instance and a string writer are created for every builder.
            // Text-mode reports write into the string writer.
            ConsoleOutput = AnsiConsole.Create(new AnsiConsoleSettings());
            TextWriter = new StringWriter();
        }

        /// <summary>
        /// Renders the report to the specified output
        /// </summary>
        /// <returns>The rendered report as string if output mode is Text, otherwise null</returns>
        public abstract string Render();

        protected IAnsiConsole ConsoleOutput { get; set; }
        protected StringWriter TextWriter { get; set; }

        /// <summary>
        /// Returns the renderable's plain-text form through the ExportTextWithAlterConsole
        /// extension.
        /// </summary>
        public string RenderInTextControl(IRenderable renderable)
        {
            var result =renderable.ExportTextWithAlterConsole();
            return result;
        }

        /// <summary>
        /// Sets the output mode for the report
        /// </summary>
        /// <param name="outputMode">The output mode</param>
        /// <returns>The report builder</returns>
        public ReportBuilder WithOutputMode(ReportOutput outputMode)
        {
            OutputMode = outputMode;
            return this;
        }

        /// <summary>
        /// Returns nothing for null. Otherwise it yields every readable public instance property
        /// with its current value. The query is deferred, so the getters run again each time the
        /// result is enumerated.
        /// </summary>
        protected static IEnumerable<(PropertyInfo property, object value)> GetPropertyInfo(object obj)
        {
            if (obj == null)
                return Enumerable.Empty<(PropertyInfo, object)>();

            return obj.GetType()
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead)
                .Select(p => (property: p, value: p.GetValue(obj)));
        }

        /// <summary>
        /// Returns Spectre markup. Values from ToString are escaped so that brackets in data cannot
        /// break the table.
        /// </summary>
        protected static string FormatValue(object value)
        {
            if (value == null) return "[grey]<null>[/]";
            if (value is DateTime dt) return dt.ToString("yyyy-MM-dd HH:mm:ss");
            if (value is bool b) return b ? "[green]Yes[/]" : "[red]No[/]";
            if (value is Enum) return Markup.Escape(value.ToString());
            // Numbers use two decimals with group separators, so 1234.5 shows as 1,234.50 in an
            // English culture.
            if (value is decimal m) return m.ToString("N2");
            if (value is double d) return d.ToString("N2");
            if (value is float f) return f.ToString("N2");

            return Markup.Escape(value.ToString());
        }
    }
}
