/*
 * Prepares the runtime environment before the application uses its database. One method resolves
 * the working and startup directories and creates the deployment folders. The other configures the
 * single-file SQL CE connection and puts the initial database file in place when the target is
 * missing. Both write to the static Configuration state, which later code reads for these paths
 * and for the connection.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Win32;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TimeZoneConverter;
using alneria.Connectivity;
using System.Xml.Serialization;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Utils
{
    public class InitializationEnv
    {
        public static T RunStatic<T>(string subject, Func<T> value)
        {
            // Passes the subject and the delegate to ConsoleOut.RunOneLong with the flag set to
            // true, and returns whatever that call yields.
            return Core.Configuration.ConsoleOut.RunOneLong(value, subject, true);
        }
        public static async Task<Result> CommonHandlerDbSingleFile(ApplicationSettingsBase appSettings)
        {
            var r = new Result();

            Configuration.Setup(DatabaseKindEnum.SqlCe, appSettings, new[] { "tlk", "tornevo.Core-core" });
            Configuration.SetAvoidDbUsage();
            Core.Log.WriteLine("CommonHandlerDbSingleFile: Deployment.CopyDbInit(false);", true);
            Deployment.CopyDbInit(false);
            var fulltargetpath = Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename);
            if (!Configuration.conn_singlefile.DBFileExists(fulltargetpath)) //copies only if not exists
            {
                //Database file with required data
                string fullsourcepath = Path.Combine(Configuration.app_data_dir, (Configuration.conn_singlefile.DB_INITFilename));
                Log.WriteLine("Copying initial database from " + fullsourcepath);
                
                await Deployment.CopyDBAsync(fullsourcepath, fulltargetpath);
                Log.WriteLine("Database copied to " + fulltargetpath);
                // The password is cleared only after a fresh copy; an existing database file keeps
                // whatever password the connection already had.
                Configuration.conn.Password = "";
            }
            // Nothing is added to the Result in this method, so callers always receive it without
            // errors.
            return r;
        }

        public static Result CommonHandlerDirs(string startup_dir)
        {
            var r = new Result();

            // writable temp directory used for common app data
            string localAppData = Path.GetTempPath();

            Configuration.SetCommonAppData(localAppData);

            // Changing the current directory here also decides how a relative startup_dir is
            // resolved on the next line: Path.GetFullPath resolves it against the temp directory,
            // not the original working directory.
            Directory.SetCurrentDirectory(localAppData);
            Configuration.startup_dir = startup_dir != null ? Path.GetFullPath(startup_dir)
                : Path.GetDirectoryName(Configuration.startup_filename); //using exe dir
            AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir); //for loading local database automatically
            Configuration.external_resource = API.Resource1.ResourceManager;
            Deployment.CreateDirectories();
            return r;
        }
    }
}
