using System;
using System.IO;
using tornevo.Core;

namespace Core.Tests;

/// <summary>
/// The database the program starts on, made the way DaltaVio's start makes it: app folders (here under /tmp),
/// |DataDirectory|, the SQL CE connection, the fresh-start base database (DbInitBuilder.EnsureDbInit) and
/// Deployment.IsFirstRun (copies it to Data/DB.sdf, installation record, owner). One per test run: the core keeps its
/// lists (voucher types, options...) in static caches, so the tests that need it share it in the "Database" collection.
/// </summary>
static class TestDb
{
    static readonly Lazy<bool> started = new Lazy<bool>(() =>
    {
        ProgramSetup.Console();
        Configuration.Setup(alneria.Connectivity.DatabaseKindEnum.SqlCe, tornevo.Core.Properties.Settings.Default,
            new[] { typeof(Configuration).Assembly.GetName().Name, typeof(DaltaVio._Program).Assembly.GetName().Name });
        Configuration.SetCommonAppData(Path.Combine(Path.GetTempPath(), "htests_" + Guid.NewGuid().ToString("N")));
        AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
        Configuration.external_resource ??= tornevo.Core.API.Resource1.ResourceManager;
        var init = DaltaVio.DbInit.DbInitBuilder.EnsureDbInit();
        if (init.HasErrors) throw new InvalidOperationException(init.GetFirstError.Message);
        var first = Deployment.IsFirstRun().GetAwaiter().GetResult();
        if (!first.Finished || !first.Object) throw new InvalidOperationException(first.GetFirstError?.Message ?? "database not ready");
        return true;
    });

    public static void Start() => _ = started.Value;
}
