/*
 * Tests the local export step of a migration to a hosted server. A known note is added to a copy
 * of the owner's database, and the SQL CE connection scripts the rows into a temporary folder. The
 * test then reads back the data script and the results file. Each scripted row must carry the
 * staging user id -99 that is given to the export. Only rows at or above the table's internal code
 * limit are scripted and counted. Configuration.app_temp_dir is swapped for the run and restored
 * in finally.
 */
using System;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.DataTypes.Infrastructure.Cli;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using Core.Tests.Backup;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class MigrationExportTests
{
    [Fact] // C43: the local half of the move to the hosted server (MigrationDatabase.SqlCeToMySqlLocal): the owner's rows scripted from a stage copy, with their counts
    public void ExportToSQLFiles_ScriptsTheOwnersRowsForTheStagingUser()
    {
        BackupTests.WithOwnerDatabase(dir =>
        {
            // The cast throws if the program's connection is not SQL CE at this point, because
            // ExportToSQLFiles is called on ConnSqlCe.
            var conn = (ConnSqlCe)Configuration.conn;
            var source = conn.OtherDatasource;
            // A note with known text gives a user row that can be found again both in the table
            // and in the script. The text is passed as a parameter rather than written inline into
            // the SQL.
            conn.ExecuteScript("INSERT INTO [Notes] ([invn_notes], [invn_visible]) VALUES (@t, 1)", conn.GetCS(), dbparameters: new[] { conn.Db.DbParameter("@t", "Σημείωμα Α") });
            var savedTemp = Configuration.app_temp_dir;
            // A new Temp folder under dir holds only this run's output, so the single
            // script_Data_*.sql and results_*.txt files found below can only be this export's.
            var temp = Configuration.app_temp_dir = Directory.CreateDirectory(Path.Combine(dir, "Temp")).FullName;
            try
            {
                var dbmi = DataMigrationUtils.StartForSqlServer(MigrationStepType.ExportFromSqlCe, "123456789", (42, -99), source, conn.Password, "demo");
                var progress = new FlowStepProcess<TLK_DataMigration>(FlowStepsEnum.STEP_FLOWMICRO_DATAMIGRATE_EXPORTSQL, null).GetProgressArgs();

                conn.ExportToSQLFiles(progress, dbmi, source, temp, for_sqlite: false, for_sqlserver: true, export_schema: false, export_data: true, staging_userid: -99);

                Assert.False(dbmi.HasErrors, dbmi.ToString());
                // Single() fails if the export wrote no data script or more than one.
                var script = File.ReadAllText(Directory.GetFiles(temp, "script_Data_*.sql").Single());
                var notes = conn.QueryScriptList("SELECT invn_code, invn_notes FROM Notes", null, conn.GetCS(), nocache: true).ToList();
                var code = notes.Single(r => r["invn_notes"] as string == "Σημείωμα Α")["invn_code"];
                // The inserted note's code is read back so the pattern can require that same code
                // twice: first as invn_code, then quoted at the end of the row. For code 1005, for
                // example, the row must end "-99, N'1005')".
                Assert.Matches($@"INSERT INTO \[Notes\] \(\[invn_code\], \[invn_notes\], .*\) VALUES \({code}, N'Σημείωμα Α', .*, -99, N'{code}'\)", script); // code kept, staging user, source id
                var userNotes = notes.Count(r => Convert.ToInt32(r["invn_code"]) >= alneria.Connectivity.ConnBase.GetMaxInternalCode("Notes")); // the base rows (codes below the seed, as the empty note 1) are the program's own: neither scripted nor counted
                Assert.Equal(userNotes, System.Text.RegularExpressions.Regex.Matches(script, @"INSERT INTO \[Notes\] ").Count);
                // The character class stops at the first closing brace, so AllRecords must sit
                // inside the Notes object of the results file. It must equal the number of INSERT
                // lines counted above.
                Assert.Matches($@"""Notes"": \{{[^}}]*""AllRecords"": {userNotes},", File.ReadAllText(Directory.GetFiles(temp, "results_*.txt").Single()));
                Assert.DoesNotContain(conn.QueryScriptList("SELECT * FROM Notes", null, conn.GetCS(), nocache: true).First().Keys, k => k.EndsWith("_sourceid")); // the source file is not changed
            }
            finally { Configuration.app_temp_dir = savedTemp; }
        });
    }
}
