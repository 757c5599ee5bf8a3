using System;
using System.IO;
using alneria.Connectivity;
using tornevo.Core;
using Xunit;

namespace Core.Tests.Database;

[Collection("AnsiConsole")]
public class SqliteConnectivityTests
{
    /// <summary>Runs the body on a SQLite connection to a new database file, the program's connection meanwhile.</summary>
    static void OnANewFile(Action<ConnSqlite, string> body)
    {
        var file = Path.Combine(Path.GetTempPath(), "lite_" + Guid.NewGuid().ToString("N") + ".db");
        var conn = (ConnSqlite)ConnSqlite.Create();
        conn.OtherDatasource = file;
        Configuration.conn = conn;
        try
        {
            var cs = conn.GetCS();
            body(conn, cs);
        }
        finally
        {
            Configuration.conn = null;
            System.Data.SQLite.SQLiteConnection.ClearAllPools();
            try { File.Delete(file); } catch (IOException) { }
        }
    }

    [Fact] // C42: the SQLite connection creates a table with its identity seed, inserts with parameters and selects with a generated WHERE and ORDER BY
    public void ConnSqlite_CreateTable_Insert_Select() => OnANewFile((conn, cs) =>
    {
        Assert.False(conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_text]", "nvarchar(100) NULL"), ("[note_amount]", "money NULL") }, null, 1000, cs).HasErrors);
        Assert.True(conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_text]", "nvarchar(100) NULL") }, null, 1000, cs).HasErrors); // exists already

        foreach (var (text, amount) in new[] { ("β", 2m), ("α", 1m), ("γ", 3m) })
            conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_text", text), conn.Db.DbParameter("@note_amount", amount) }, IdentityInsert.No, usecreated: false);

        var rows = conn.SelectLocalRecords("Notes", "note_amount < @max", new Dict { ["max"] = 3m }, new[] { "note_text" }, cs);
        Assert.Equal(new object[] { "α", "β" }, Array.ConvertAll(rows, r => r["note_text"]));
        Assert.Equal(1002, Convert.ToInt32(rows[0]["note_code"])); // numbered after the seed 1000
    });

    [Fact] // A8: a version step rebuilds a column (Upgrade_2_01_34) right after an insert that numbers its record on a second connection; the column is there again
    public void ConnSqlite_ColumnDroppedAndAddedAgain_AfterANumberedInsert() => OnANewFile((conn, cs) =>
    {
        conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_amount]", "money NULL") }, null, 1000, cs);
        conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_amount", 2m) }, IdentityInsert.IncludePrimaryKey, usecreated: false);
        foreach (var sql in new[] { "ALTER TABLE [Notes] ADD COLUMN [note_tmp] money NULL", "UPDATE [Notes] SET [note_tmp] = [note_amount]", "ALTER TABLE [Notes] DROP COLUMN [note_amount]",
            "ALTER TABLE [Notes] ADD COLUMN [note_amount] money NULL", "UPDATE [Notes] SET [note_amount] = [note_tmp]", "ALTER TABLE [Notes] DROP COLUMN [note_tmp]" })
            conn.ExecuteScript(sql, cs);
        Assert.Equal(2m, Convert.ToDecimal(conn.SelectLocalRecords("Notes", null, null, null, cs)[0]["note_amount"]));
    });

    [Fact] // A8 `dbkind:Sqlite`, a new customer on the first start: the custom fields asked for before the database file is made (the first start's check reads DB_INIT first) are read once it is made
    public void ConnSqlite_CustomFields_AskedForBeforeTheFileIsMade() => OnANewFile((conn, cs) =>
    {
        ConnBase.schemas.Clear();
        Assert.Null(conn.LoadCustomFields());
        conn.CreateDbTable("CustomFields", "cufi_code", new ColumnDefinition[] { ("[cufi_entity]", "nvarchar(100) NULL"), ("[cufi_visible]", "bit NULL DEFAULT 1") }, null, 1000, cs);
        conn.InsertRecord(cs, "CustomFields", new[] { conn.Db.DbParameter("@cufi_entity", "Customers") }, IdentityInsert.No, usecreated: false);
        Assert.Equal(new[] { "customers" }, conn.LoadCustomFields().Keys);
    });

    [Fact] // A8 `dbkind:Sqlite`, a new item or customer: the next code's query pads the codes with the kind's own SQL (SQLite has no replicate)
    public void ConnSqlite_PadLeftText() => OnANewFile((conn, cs) =>
        Assert.Equal("000042", conn.QueryScriptList("SELECT " + conn.PadLeftText("0", 6, "'42'") + " AS p", null, cs, true)[0]["p"]));

    [Fact] // A8 `dbkind:Sqlite`, a new invoice: the rows of a list (ObjectLists.GetCustomers) carry integers as int, as SQL CE's do
    public void ConnSqlite_QueryScriptToDataRows_IntegersAsInt() => OnANewFile((conn, cs) =>
    {
        conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_amount]", "money NULL") }, null, 1000, cs);
        conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_amount", 2m) }, IdentityInsert.No, usecreated: false);
        var row = conn.QueryScriptToDataRows("SELECT note_code, note_amount FROM Notes", null, cs, true)[0];
        Assert.Equal(1001, (int)row["note_code"]);
        Assert.Equal(2m, (decimal)row["note_amount"]);
    });

    [Fact] // A8 `dbkind:Sqlite`, recording an invoice: a version step that widens a column (Upgrade_2_03_62 on InvoiceSigning) leaves the table its key, numbering and rows
    public void ConnSqlite_ModifyColumn_KeepsTheKeyNumberingAndRows() => OnANewFile((conn, cs) =>
    {
        conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_text]", "nvarchar(20) NULL") }, null, 1000, cs);
        conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_text", "α") }, IdentityInsert.No, usecreated: false);
        Assert.False(conn.ModifyDbTableColumn("Notes", "note_text", "nvarchar(250) NULL", cs).HasErrors);
        conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_text", "β") }, IdentityInsert.No, usecreated: false);
        var rows = conn.SelectLocalRecords("Notes", null, null, new[] { "note_code" }, cs);
        Assert.Equal(new object[] { 1001, "α", 1002, "β" }, new[] { rows[0]["note_code"], rows[0]["note_text"], rows[1]["note_code"], rows[1]["note_text"] });
    });

    [Fact] // A8 `dbkind:Sqlite`, the Sales report: a computed amount (-1 * a money column) is decimal in the rows, as SQL CE gives it, also where SQLite holds a whole amount as an integer; a count stays int
    public void ConnSqlite_QueryScriptToDataRows_ComputedAmountsAsDecimal() => OnANewFile((conn, cs) =>
    {
        conn.CreateDbTable("Notes", "note_code", new ColumnDefinition[] { ("[note_amount]", "money NULL") }, null, 1000, cs);
        conn.InsertRecord(cs, "Notes", new[] { conn.Db.DbParameter("@note_amount", 20m) }, IdentityInsert.No, usecreated: false);
        var row = conn.QueryScriptToDataRows("SELECT -1 * note_amount AS negative, COUNT(*) AS n FROM Notes", null, cs, true)[0];
        Assert.Equal(-20m, (decimal)row["negative"]);
        Assert.Equal(1, (int)row["n"]);
    });
}
