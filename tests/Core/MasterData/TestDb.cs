using System;
using System.IO;
using tornevo.Core;

namespace Core.Tests;

/// <summary>
/// The database the program starts on: the fresh-start base database the program builds (DaltaVio DbInitBuilder, the
/// model's tables), opened through the program's SQL CE connection. One per test run: the core keeps its lists
/// (voucher types, options...) in static caches, so every test that needs the database shares this one and runs in
/// the "Database" collection.
/// </summary>
static class TestDb
{
    static readonly Lazy<ConnSqlCe> conn = new Lazy<ConnSqlCe>(() =>
    {
        ProgramSetup.Console();
        var file = Path.Combine(Path.GetTempPath(), "htests_" + Guid.NewGuid().ToString("N") + ".sdf");
        DaltaVio.DbInit.DbInitBuilder.Build(file, DaltaVio.DbInit.DbInitBuilder.InitPassword);
        var c = (ConnSqlCe)ConnSqlCe.Create();
        c.OtherDatasource = file;
        Configuration.Setup(null, null, c);
        return c;
    });

    public static ConnSqlCe Open()
    {
        var c = conn.Value;
        if (Configuration.conn != c)
            Configuration.Setup(null, null, c);
        return c;
    }
}
