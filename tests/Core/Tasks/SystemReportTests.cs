/*
 * Points the program's temp directory at a fresh folder, has ErrorReporter.ReportAsync build a
 * report from a user message and an exception text, then reads back both files it wrote; the
 * folder and the setting are put back afterwards.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using tornevo.Core;
using tornevo.Core.API.Admin;
using Xunit;

namespace Core.Tests.Tasks;

[Collection("AnsiConsole")]
public class SystemReportTests
{
    [Fact] // C78: the error report the send-report form makes: the system's details filled in, written as JSON and Markdown
    public void ErrorReport_IsFilledFromTheSystemAndWritten()
    {
        ProgramSetup.Console();
        var saved = Configuration.app_temp_dir;
        // A unique folder per run, so the files at ReportPath and MarkdownPath can only be this
        // test's; the finally deletes it recursively.
        Configuration.app_temp_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "report_" + Guid.NewGuid().ToString("N"))).FullName;
        try
        {
            var res = ErrorReporter.ReportAsync(new SystemReport { UserMessage = "Η εκτύπωση σταμάτησε", Exception = "System.IO.IOException: disk full" });

            Assert.False(res.HasErrors, res.ToString());
            var report = res.Object;
            Assert.Equal(Environment.MachineName, report.MachineName);
            Assert.Equal(Environment.MachineName, JsonConvert.DeserializeObject<SystemReport>(File.ReadAllText(report.ReportPath)).MachineName);
            var md = File.ReadAllText(report.MarkdownPath);
            Assert.Contains("**Machine Name:** " + Environment.MachineName, md);
            // Line endings are normalised so the check holds whether the Markdown was written with
            // CRLF or LF.
            Assert.Contains("## User message\n\nΗ εκτύπωση σταμάτησε", md.Replace("\r\n", "\n"));
            Assert.Contains("```\nSystem.IO.IOException: disk full\n```", md.Replace("\r\n", "\n"));
        }
        finally { Directory.Delete(Configuration.app_temp_dir, true); Configuration.app_temp_dir = saved; }
    }
}
