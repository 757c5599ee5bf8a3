using System;
using System.IO;
using tornevo.Core;

namespace Core.Tests;

/// <summary>
/// The database the program starts on, made the way DaltaVio's start makes it: app folders (here under /tmp),
/// |DataDirectory|, the SQL CE connection, the fresh-start base database (DbInitBuilder.EnsureDbInit) and
/// Deployment.IsFirstRun (copies it to Data/DB.sdf, installation record, owner), Program.Init and
/// UpdateOptionsObjects (options, Configuration2.data). One per test run (the core keeps its
/// lists in static caches); Start puts the connection and folders back when another test has changed them. The tests
/// that use it run in the "AnsiConsole" collection (no parallel runs).
/// </summary>
static class TestDb
{
    static string appdir;
    static tornevo.Core.Registration.ReadOnlyModeEnum readOnlyMode;
    static tornevo.Core.Registration.StatusEnum status;
    static alneria.Connectivity.ConnBase conn;

    static readonly Lazy<bool> started = new Lazy<bool>(() =>
    {
        ProgramSetup.Console();
        alneria.Connectivity.ConnBase.RemoteDB = false;         // a fresh program: local database (other tests may have left it on)
        alneria.Connectivity.ConnBase.schemas.Clear();
        Configuration.Setup(alneria.Connectivity.DatabaseKindEnum.SqlCe, tornevo.Core.Properties.Settings.Default,
            new[] { typeof(Configuration).Assembly.GetName().Name, typeof(DaltaVio._Program).Assembly.GetName().Name });
        appdir = Path.Combine(Path.GetTempPath(), "htests_" + Guid.NewGuid().ToString("N"));
        Folders();
        Configuration.external_resource ??= tornevo.Core.API.Resource1.ResourceManager;
        // No DB_INIT ships: the program builds it from the model (a file left by an earlier run of the tests may be
        // of an older model).
        File.Delete(Path.Combine(Configuration.startup_dir, "Data", Configuration.ConnDefaultDB_INITFilename));
        var init = DaltaVio.DbInit.DbInitBuilder.EnsureDbInit();
        if (init.HasErrors) throw new InvalidOperationException(init.GetFirstError.Message);
        var first = Deployment.IsFirstRun().GetAwaiter().GetResult();
        if (!first.Finished || !first.Object) throw new InvalidOperationException(first.GetFirstError?.Message ?? "database not ready");
        conn = Configuration.conn;
        // The licence library's keys (_Program.Main: InitApi, which takes the start folder from the program's file).
        Configuration.startup_filename = Path.Combine(Configuration.startup_dir, "DaltaVio.exe"); // (the default is the runtime's file)
        tornevo.Core.Program.InitApi();
        tornevo.Core.Program.Init();                    // the owner's options and the shared lists, as _Program.Main does
        Configuration.options?.UpdateOptionsObjects();
        (readOnlyMode, status) = (tornevo.Core.Registration.UserRegInfo.IsReadOnlyMode, tornevo.Core.Registration.UserRegInfo.Status);
        return true;
    });

    static void Folders()
    {
        Configuration.SetCommonAppData(appdir);
        AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
    }

    public static void Start()
    {
        _ = started.Value;
        ProgramSetup.Console();
        if (Configuration.commonappdata != appdir) Folders();
        if (Configuration.conn != conn) Configuration.Setup(null, null, conn);
        // The program runs on one database: the static table-schema cache, the custom fields and the remote flag
        // are put back (other tests use other databases in this process).
        alneria.Connectivity.ConnBase.RemoteDB = false;
        alneria.Connectivity.ConnBase.schemas.Clear();
        tornevo.Core.PersistentData.CommonLists.ResetCustomFields();
        // The licence state of the program's start (the screens' start may have left another: read-only, blocked).
        (tornevo.Core.Registration.UserRegInfo.IsReadOnlyMode, tornevo.Core.Registration.UserRegInfo.Status) = (readOnlyMode, status);
    }
}
