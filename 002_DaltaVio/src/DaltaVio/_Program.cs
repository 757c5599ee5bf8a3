using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX.Forms;
using DevExpress.MailClient.Win;
using DevExpress.XtraEditors;
using alneria.Connectivity;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.FileLock;

namespace DaltaVio
{
    /// <summary>
    /// The program's start and what its forms share: the two main forms, the splash (login)
    /// screen, the image cache and the defaults every form applies.
    /// </summary>
    public static class _Program
    {
        /// <summary>
        /// The start-up form: owner check, trial set-up, first-run wizard and login, and the host of
        /// the tabbed documents.
        /// </summary>
        public static Main mainForm;

        /// <summary>
        /// The main window: ribbon, modules navigator and desktop.
        /// </summary>
        public static frmMain mainFormNew;

        public static SplashScreen1 Splash;

        public static Repository Repository = new Repository();

        /// <summary>
        /// Folder of the icon files (Images/&lt;size&gt;/&lt;name&gt;.png) beside the program.
        /// </summary>
        public static string iconset => Path.Combine(Configuration.startup_dir ?? "", "Images");

        public static bool Global_UseDoubleBuffered = true;
        public static FormStartPosition Global_StartPosition = FormStartPosition.CenterScreen;
        public static FormShowMode Global_FormShowMode = FormShowMode.AfterInitialization;

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            AppAppearance.InitFonts();      // the fonts the forms and the reports (ReportsHelper) take

            Configuration.startup_filename = typeof(_Program).Assembly.Location;
            Configuration.startup_dir = Path.GetDirectoryName(Configuration.startup_filename);
            Configuration.Out = new XtraOut();
            // The local single-file database unless a `dbkind:<kind>` switch names another connection.
            Configuration.Setup(tornevo.Core.API.Utils.CommandLineUtils.HandleCommandLineArguments_DatabaseKind(args) ?? DatabaseKindEnum.SqlCe,
                tornevo.Core.Properties.Settings.Default,
                new[] { typeof(Configuration).Assembly.GetName().Name, typeof(_Program).Assembly.GetName().Name });

            // |DataDirectory| of the connection strings (DB_INIT, the database) is the program's data
            // folder; the core's texts (Translations.S) come from its resources.
            AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
            Configuration.external_resource ??= tornevo.Core.API.Resource1.ResourceManager;

            var admin = tornevo.Program.CommandLineHandler.PreHandleArguments(args);
            if (!admin.Finished) return -1;
            Configuration.AdminMethod = admin.Object;

            // The licence library first: the command-line jobs (imports, owner switch) read the product key.
            if (!tornevo.Core.Program.InitApi().Finished) return -1;

            var handled = tornevo.Program.CommandLineHandler.HandleArguments(false, args, out string login_owner);
            if (handled.HasValue) return handled.Value;

            tornevo.Core.Program.SetAppLockOrExit(FileLockTypeEnum.Global);
            tornevo.Core.Program.Start(login_owner);

            // The base database is built from the model when the program comes without one.
            var dbinit = DbInit.DbInitBuilder.EnsureDbInit();
            if (!dbinit.Finished) dbinit.CheckAndShow();

            Splash = new SplashScreen1();
            Application.Run(Splash);

            // The database is ready: the program's options and owner are read (Main's trial set-up
            // names the owner through them), with the shared lists every form reads
            // (Configuration2.data: fields, countries, VAT rates, voucher types, categories).
            tornevo.Core.Program.Init();
            Configuration.options?.UpdateOptionsObjects();

            // Main's Load runs the start-up sequence (owner, trial, first-run wizard, login). The
            // wizard may ask for a new start (Retry): Main closes itself and both forms are built
            // again.
            do
            {
                mainFormNew = new frmMain();
                mainForm = new Main();
                mainForm.Show();
            }
            while (mainForm.DialogResult == DialogResult.Retry && mainForm.IsDisposed);

            // A command that needs the logged-in user (the data-migration flow) runs now and ends the program.
            var afterlogin = tornevo.Program.CommandLineHandler.HandleArguments(true, args, out _);
            if (afterlogin.HasValue)
            {
                tornevo.Core.Program.ReleaseResources();
                return afterlogin.Value;
            }

            Application.Run(mainFormNew);

            tornevo.Core.Program.ReleaseResources();
            return 0;
        }

        /// <summary>
        /// Opens or creates the local database and brings it to the current version; a server
        /// connection needs nothing here.
        /// </summary>
        public static async Task<Result<bool>> CheckDB()
        {
            if (Configuration.conn_singlefile == null)
                return new Result<bool>(true);
            return await Deployment.IsFirstRun();
        }

        /// <summary>
        /// What the start sets up before a command-line job works on the program's database (the
        /// imports, the SQL modes), without the splash: the database brought to the current version
        /// (the splash's CheckDB, with the owner's key when the licence is active), then the
        /// options and the shared lists (Configuration2.data, the internal customer among them).
        /// </summary>
        public static Result<bool> StartForCommandLine()
        {
            DbInit.DbInitBuilder.EnsureDbInit().CheckAndShow();
            if (tornevo.Core.Registration.UserRegInfo.IsActivated())
                Configuration.conn.Password = tornevo.Core.Registration.UserRegInfo.GetPKey();
            var db = tornevo.Core.API.Utils.AsyncHelper.BlockUntilCompletion(() => CheckDB());
            if (!db.Finished || !db.Object) return db;
            tornevo.Core.Program.Init();
            Configuration.options?.UpdateOptionsObjects();
            return db;
        }

        /// <summary>
        /// Runs func on the UI thread (through the first form whose window exists) and returns
        /// its value.
        /// </summary>
        public static T SafeInvoke<T>(Func<object, T> func, object arg = null)
        {
            var ui = new Control[] { mainFormNew, mainForm, Splash }
                .Concat(Application.OpenForms.Cast<Form>())
                .FirstOrDefault(c => c != null && !c.IsDisposed && c.IsHandleCreated);
            if (ui != null && ui.InvokeRequired)
                return (T)ui.Invoke(func, arg);
            return func(arg);
        }

        public static void SafeInvoke(Action<object> action, object arg = null)
        {
            SafeInvoke<object>(a => { action(a); return null; }, arg);
        }
    }
}
