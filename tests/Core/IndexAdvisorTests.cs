/*
 * Checks an index advisor that the tools program's Main runs on a connection string and a query.
 * Each test builds its own password-protected SQL Server Compact file with one Customers table,
 * indexed on cust_city or not. It runs the advisor while capturing the console and reads the
 * printed recommendations. The file is deleted in finally.
 */
using System;
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Xunit;

namespace Core.Tests;

[Collection("AnsiConsole")]
public class IndexAdvisorTests
{
    static string CreateDatabase(bool withCityIndex)
    {
        // A GUID in the file name gives every test run its own database, so runs never share or
        // collide on a file.
        var file = Path.Combine(Path.GetTempPath(), "advisor_" + Guid.NewGuid().ToString("N") + ".sdf");
        var cs = $"Data Source={file};Password=advisor";
        new SqlCeEngine(cs).CreateDatabase();
        using var conn = new SqlCeConnection(cs);
        conn.Open();
        using var cmd = conn.CreateCommand();
        cmd.CommandText = "CREATE TABLE Customers (cust_code int NOT NULL PRIMARY KEY, cust_name nvarchar(100), cust_city nvarchar(50))";
        cmd.ExecuteNonQuery();
        if (withCityIndex)
        {
            cmd.CommandText = "CREATE INDEX IX_city ON Customers (cust_city)";
            cmd.ExecuteNonQuery();
        }
        return file;
    }

    static string RunAdvisor(string file, string query)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        // the advisor points the program's connection at its file: the other tests' database is put back after
        var conn = tornevo.Core.Configuration.conn;
        // Read before Main repoints the connection; when conn is null nothing is saved and nothing
        // is put back.
        var (datasource, password) = (conn?.OtherDatasource, conn?.Password);
        try { tornevo.Core.Tools.Program.Main(new[] { $"Data Source={file};Password=advisor", query }); }
        finally
        {
            // The console is restored in finally, so a failing Main still leaves later tests
            // writing to the real console.
            Console.SetOut(stdout);
            if (conn != null) { conn.OtherDatasource = datasource; conn.Password = password; }
        }
        return output.ToString();
    }

    const string Query = "SELECT cust_name FROM Customers WHERE cust_city = 'Athens' ORDER BY cust_name";

    [Fact] // unqualified columns of a one-table query: indexes for the WHERE and the ORDER BY column, each statement once
    public void Advisor_RecommendsWhereAndOrderByIndexes()
    {
        var file = CreateDatabase(withCityIndex: false);
        try
        {
            var text = RunAdvisor(file, Query);
            Assert.Contains("Table: Customers", text);
            // Takes everything from the heading on and splits on both '\n' and '\r', dropping
            // empty entries, so "\r\n" endings still give one entry per line. Skip(1) drops the
            // heading, so the two expected statements, city then name, must be the whole
            // remainder.
            var statements = text.Substring(text.IndexOf("CREATE INDEX statements:", StringComparison.Ordinal))
                .Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
            Assert.Equal(new[]
            {
                "CREATE INDEX IX_Customers_cust_city ON [Customers] ([cust_city])",
                "CREATE INDEX IX_Customers_cust_name ON [Customers] ([cust_name])",
            }, statements);
        }
        finally { File.Delete(file); }
    }

    [Fact] // a column that already leads an index gets no recommendation
    public void Advisor_SkipsAnIndexedColumn()
    {
        var file = CreateDatabase(withCityIndex: true);
        try
        {
            var text = RunAdvisor(file, Query);
            // IX_city already leads on cust_city, so the WHERE column gets nothing while the ORDER
            // BY column is still recommended.
            Assert.DoesNotContain("IX_Customers_cust_city", text);
            Assert.Contains("CREATE INDEX IX_Customers_cust_name ON [Customers] ([cust_name])", text);
        }
        finally { File.Delete(file); }
    }
}
