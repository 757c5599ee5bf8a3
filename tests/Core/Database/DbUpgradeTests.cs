using System;
using System.IO;
using System.Linq;
using System.Text;
using tornevo.Core;
using tornevo.Core.API.Utils;
using Core.Tests.Backup;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class DbUpgradeTests
{
    // The owner's database, recorded at version 2.00.00, brought up at start (Deployment.IsFirstRun, also what the restore
    // does to an older backup) with the version script Data/script.sql beside the program.
    static void RunStartScript(string dir, params string[] script)
    {
        var conn = Configuration.conn;
        conn.ExecuteScript("UPDATE [Installations] SET [inst_version] = @v", conn.GetCS(), dbparameters: new[] { conn.Db.DbParameter("@v", "2.00.00") });
        var savedStartup = Configuration.startup_dir;
        var data = Directory.CreateDirectory(Path.Combine(dir, "program", "Data")).FullName;
        File.Copy(Path.Combine(savedStartup, "Data", Configuration.ConnDefaultDB_INITFilename), Path.Combine(data, Configuration.ConnDefaultDB_INITFilename));
        File.WriteAllText(Path.Combine(data, "script.sql"), string.Join(Environment.NewLine, script));
        Configuration.startup_dir = Path.GetDirectoryName(data);
        try
        {
            var res = Deployment.IsFirstRun().GetAwaiter().GetResult();

            Assert.True(res.Finished && res.Object, res.ToString());
        }
        finally { Configuration.startup_dir = savedStartup; }
    }

    [Fact] // C44: the 2.04.70 cherry-pick runs step 2.02.36 again on a database that ran it: its custom fields are written again, not refused
    public void Step_2_02_36_RunsAgainOnADatabaseThatRanIt()
    {
        TestDb.Start();
        Upgrade_2_02_36.Upgrade_Source_2_02_36(Configuration.conn.GetCS());

        Assert.Equal(3, Configuration.conn.QueryScriptList("SELECT cufi_code FROM CustomFields WHERE cufi_code IN (17, 18, 19) AND cufi_visible = 1", null, null, true).Count());
    }

    [Fact] // C44: only the script sections newer than the database's version run, then the new version is recorded
    public void IsFirstRun_RunsTheSectionsNewerThanTheInstalledVersion()
    {
        BackupTests.WithOwnerDatabase(dir =>
        {
            var conn = Configuration.conn;
            var notes = () => conn.QueryScriptList("SELECT invn_notes FROM Notes ORDER BY invn_code", null, conn.GetCS(), nocache: true).Select(r => r["invn_notes"] as string).ToList();
            var before = notes();
            RunStartScript(dir,
                "--!! 1.09.00", "INSERT INTO [Notes] ([invn_notes], [invn_visible]) VALUES (N'1.09', 1)",
                "--!! 2.00.00", "INSERT INTO [Notes] ([invn_notes], [invn_visible]) VALUES (N'2.00', 1)",
                "--!! 2.01.00", "INSERT INTO [Notes] ([invn_notes], [invn_visible]) VALUES (N'2.01', 1)",
                "--!! 2.02.00", "INSERT INTO [Notes] ([invn_notes], [invn_visible]) VALUES (N'2.02', 1)");

            Assert.Equal(new[] { "2.01", "2.02" }, notes().Skip(before.Count));
            Assert.Equal(Configuration.publishversion, Deployment.GetInstalledVersion(conn.GetCS()).FormatVersion());
        });
    }

    [Fact] // C49: a "--~~ GetDBStats" line of the script logs the size table of the database's tables
    public void ScriptLine_GetDBStats_LogsEveryTable()
    {
        BackupTests.WithOwnerDatabase(dir =>
        {
            var log = new StringBuilder();
            var saved = Log.CustomLogger;
            Log.CustomLogger = t => { log.Append(t); return false; };
            try { RunStartScript(dir, "--!! 2.01.00", "--~~ GetDBStats"); }
            finally { Log.CustomLogger = saved; }

            var text = log.ToString();
            var conn = Configuration.conn;
            Assert.Contains("order by TotalTableCurrentSizeAll desc", text);
            Assert.Matches(@"\bNotes\s*\|\s*" + conn.QueryScriptList("SELECT invn_code FROM Notes", null, conn.GetCS(), nocache: true).Count() + @"\|", text);
        });
    }
}
