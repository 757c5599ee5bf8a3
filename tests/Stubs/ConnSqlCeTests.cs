/*
 * Exercises ConnSqlCe end to end against a fresh database file. It builds a connection string for
 * a unique temporary .sdf file, creates the database through SqlEngine, creates a table, inserts
 * two rows with typed parameters, and reads them back. Configuration.conn holds this connection
 * only for the test's duration.
 */
using System;
using System.Data;
using System.IO;
using tornevo.Core;
using tornevo.Core.Sql;
using Xunit;

namespace Stubs.Tests;

public class ConnSqlCeTests
{
    [Fact] // the program's SQL CE connection, on the stand-in: a database file, a table, a parameterised insert, the rows back
    public void ConnSqlCe_CreatesFileAndTable_InsertsWithParameters_ReadsRowsBack()
    {
        // The GUID in the name keeps repeated or parallel runs from sharing one database file.
        var file = Path.Combine(Path.GetTempPath(), "connsqlce_" + Guid.NewGuid().ToString("N") + ".sdf");
        var conn = (ConnSqlCe)ConnSqlCe.Create();
        // The static is set before any database call and cleared in finally, so later tests don't
        // inherit this connection.
        Configuration.conn = conn;
        try
        {
            // This one connection string is passed to every later call, so they all target the
            // same file.
            string cs = conn.GetCS("secret", false, file);
            new SqlEngine(cs).CreateDatabase();
            Assert.True(conn.DBFileExists(file));

            conn.ExecuteScript("CREATE TABLE [Notes] ([note_code] int IDENTITY (1,1) NOT NULL, [note_text] nvarchar(100) NULL, " +
                "[note_amount] money NULL, [note_date] datetime NULL, CONSTRAINT [PK_Notes] PRIMARY KEY ([note_code]))", cs);
            var when = new DateTime(2024, 3, 5, 10, 30, 0);
            // The first text has non-ASCII letters and single quotes, which go through parameters
            // without escaping.
            foreach (var (text, amount) in new[] { ("Τιμολόγιο 'Α'", 12.50m), ("Receipt", 3m) })
                conn.ExecuteScript("INSERT INTO [Notes] ([note_text], [note_amount], [note_date]) VALUES (@text, @amount, @date)", cs,
                    dbparameters: new[] { conn.Db.DbParameter("@text", text), conn.Db.DbParameter("@amount", amount), conn.Db.DbParameter("@date", when, SqlDbType.DateTime) });

            var rows = conn.QueryScriptList("SELECT TOP (5) [note_code], [note_text], [note_amount], [note_date] FROM [Notes] WHERE [note_text] = @text",
                new[] { conn.Db.DbParameter("@text", "Τιμολόγιο 'Α'") }, cs);

            var row = Assert.Single(rows);
            // On a new table, IDENTITY (1,1) gives the first inserted row code 1.
            Assert.Equal(1, Convert.ToInt32(row["note_code"]));
            Assert.Equal("Τιμολόγιο 'Α'", row["note_text"]);
            Assert.Equal(12.50m, Convert.ToDecimal(row["note_amount"]));
            // The value has whole seconds, so the datetime column should return it exactly.
            Assert.Equal(when, Convert.ToDateTime(row["note_date"]));
            // Counting all rows confirms that both inserts ran, even though the filtered query
            // returned only one.
            Assert.Equal(2, conn.QueryScriptList("SELECT [note_code] FROM [Notes]", null, cs).Length);
        }
        finally
        {
            Configuration.conn = null;
            // Only an IOException from the delete is swallowed, so that failure can't hide the
            // test's own result.
            try { File.Delete(file); } catch (IOException) { }
        }
    }
}
