/*
 * Creates a password-protected SQL CE file holding one row and checks that it opens. It then
 * compacts the file with NewPassword set. Afterwards the connection must hold the new password,
 * the old password must fail and the row must remain. Both the program's connection and the
 * password are reset in finally before the temp file is deleted.
 */
using System;
using System.IO;
using tornevo.Core;
using tornevo.Core.Sql;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class SqlCeMaintenanceTests
{
    [Fact] // C41: the splash screen's file check, then a compact that re-keys the file: only the new password opens it, the data stays
    public void CheckIfSQLDB_ThenCompactWithNewPassword_RekeysTheFile()
    {
        var file = Path.Combine(Path.GetTempPath(), "ce_" + Guid.NewGuid().ToString("N") + ".sdf");
        var conn = (ConnSqlCe)ConnSqlCe.Create();
        conn.OtherDatasource = file;
        Configuration.conn = conn;
        try
        {
            conn.Password = "owner-pass";
            // Password is set before GetCS() builds the string, so the file is created under the
            // owner's password.
            new SqlEngine(conn.GetCS()).CreateDatabase();
            conn.ExecuteScript("CREATE TABLE [Items] ([item_code] int NOT NULL, CONSTRAINT [PK_Items] PRIMARY KEY ([item_code]))", conn.GetCS());
            conn.ExecuteScript("INSERT INTO [Items] ([item_code]) VALUES (7)", conn.GetCS());
            Assert.True(conn.CheckIfSQLDB(conn.GetCS()).Result.isDB);

            conn.NewPassword = "new-pass";
            conn.CompactDB(conn.GetCS(), throwexception: true);

            Assert.Equal("new-pass", conn.Password);
            // silent: true because this check is expected to fail. GetCS("owner-pass") builds the
            // string with the old password instead of the current one.
            Assert.False(conn.CheckIfSQLDB(conn.GetCS("owner-pass"), silent: true).Result.isDB);
            Assert.True(conn.CheckIfSQLDB(conn.GetCS()).Result.isDB);
            Assert.Single(conn.QueryScriptList("SELECT [item_code] FROM [Items]", null, conn.GetCS(), nocache: true));
        }
        finally
        {
            conn.Password = "";
            Configuration.conn = null;
            // An IOException, for example from a file still held open, is ignored so cleanup
            // cannot mask the test's result.
            try { File.Delete(file); } catch (IOException) { }
        }
    }
}
