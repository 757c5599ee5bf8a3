/*
 * Runs statements against a new SQL CE file set up through the program's configuration. It checks
 * the connection's operation statistics and the SQL terminal's single-statement call. WithDatabase
 * points the global connection at a temp file with a known password, creates the file with one
 * Notes table, and clears the connection afterwards, so each test starts from an empty table.
 */
using System;
using System.IO;
using System.Threading;
using tornevo.Core;
using tornevo.Core.API.DBTasks;
using tornevo.Core.Connectivity.Logging;
using tornevo.Core.Sql;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class DbStatementTests
{
    // The program's SQL CE set-up (Configuration.Setup) on a new file holding one table.
    static void WithDatabase(Action<string> test)
    {
        var (file, savedOut) = (Path.Combine(Path.GetTempPath(), "stmt_" + Guid.NewGuid().ToString("N") + ".sdf"), Configuration.Out);
        Configuration.Setup(alneria.Connectivity.DatabaseKindEnum.SqlCe, tornevo.Core.Properties.Settings.Default,
            new[] { typeof(Configuration).Assembly.GetName().Name });
        var conn = Configuration.conn;
        (conn.OtherDatasource, conn.Password) = (file, "owner-pass");
        try
        {
            string cs = conn.GetCS();
            new SqlEngine(cs).CreateDatabase();
            conn.ExecuteScript("CREATE TABLE [Notes] ([note_code] int IDENTITY (1,1) NOT NULL PRIMARY KEY, [note_text] nvarchar(100) NULL)", cs);
            test(cs);
        }
        finally
        {
            // Clears the global connection that points at this file before the file is deleted.
            Configuration.conn = null;
            Configuration.Out = savedOut;
            File.Delete(file);
        }
    }

    [Fact] // C46: every query through the connection is counted and timed, as are operations timed by ConnBase.TimeOperation
    public void DbStats_CountsQueriesAndTimedOperations()
    {
        WithDatabase(cs =>
        {
            var stats = Configuration.conn.DbStats;
            // Counts are read before the calls and compared as differences, because the statistics
            // may already hold earlier operations.
            var (selects, inserts) = (stats.GetStats(DbOperationType.SelectQuery).Count, stats.GetStats(DbOperationType.InsertStatement).Count);

            Configuration.conn.QueryScriptList("SELECT * FROM [Notes]", null, cs, nocache: true);
            // A 20 ms sleep timed as an insert gives that operation a maximum duration of at least
            // 20 ms.
            Assert.True(alneria.Connectivity.ConnBase.TimeOperation(DbOperationType.InsertStatement, () => Thread.Sleep(20)).Object);

            Assert.Equal(selects + 1, stats.GetStats(DbOperationType.SelectQuery).Count);
            Assert.Equal(inserts + 1, stats.GetStats(DbOperationType.InsertStatement).Count);
            Assert.True(stats.GetStats(DbOperationType.InsertStatement).MaxDuration >= TimeSpan.FromMilliseconds(20));
            Assert.Contains("SelectQuery: Count: ", stats.ExportStatistics());
        });
    }

    [Fact] // C47: one statement with the passcode the user types, a query back; a bad statement and no passcode are errors
    public void CallDbStatement_RunsWithThePasscodeAndReportsErrors()
    {
        WithDatabase(cs =>
        {
            var @out = new ScriptedOut();
            Configuration.Out = @out;
            // The queued passcode answers the prompt of the first call, which passes no
            // credentials; the query calls pass the connection string instead. The last call finds
            // no passcode left to read, so it fails with the password error.
            @out.Inputs.Enqueue("owner-pass");

            Assert.Equal(1, SQLTerminal.CallDbStatement(false, "INSERT INTO [Notes] ([note_text]) VALUES ('first')").Result.Number);
            var rows = SQLTerminal.CallDbStatement(true, "SELECT [note_text] FROM [Notes]", credentials: cs).Result.Object;
            Assert.Equal("first", Assert.Single(rows)["note_text"]);

            Assert.True(SQLTerminal.CallDbStatement(true, "SELECT * FROM [Missing]", credentials: cs).Result.HasErrors);
            Assert.Equal("Password not provided", SQLTerminal.CallDbStatement(false, "DELETE FROM [Notes]").Result.GetFirstError.Message);
        });
    }
}
