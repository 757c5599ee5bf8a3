/*
 * Startup, licensing and shutdown routines that act on the shared static Configuration. InitApi
 * sets the startup folder, loads the activation key file beneath it and the proxy; Deactivate runs
 * it first and stops if it did not finish. Init copies the visible Options row from the local
 * connection, and Start fixes the UI culture and a periodic time sync. The lock methods keep the
 * global and per-owner file locks in Configuration.ApplockGlobal and Configuration.Applock, and
 * ReleaseResources frees both before the key cleanup.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Net;
using tornevo.Core.API.Utils;
using alneria.Connectivity;
using System.Xml.Serialization;
using Tlk.API.Licensing;
using System.Globalization;
using tornevo.Core.API;
using tornevo.Core.FileLock;
using alneria.ORM.Model;

using static tornevo.Core.API.Resource1;
using System.Security.AccessControl;
using tornevo.Core.ORM.Model;
using Microsoft.Win32;
using System.ComponentModel.DataAnnotations;
using static System.Net.WebRequestMethods;
namespace tornevo.Core
{
    public static class Program
    {
        public static void Init()
        {
            // Needs Configuration.conn to be set. Without a visible Options row carrying a
            // customer code, a warning with code E2001 is shown and Configuration is left
            // unchanged.
            Dict options_d = Configuration.conn.SelectLocalRecord("Options", "cust_code is not null AND opt_visible = 1");
            if (options_d == null || options_d.Count == 0)
            {
                Configuration.Out.ShowWarning(string.Format("{0} {1}",
                    API.Resource1.Support_ContactUsAndReportIssueNo, "E2001"));
                return;
            }

            //Set from db
            Configuration.opt_cust_code = int.Parse(options_d["cust_code"].ToString());
            Configuration.opt_code = int.Parse(options_d["opt_code"].ToString());
            Configuration.options = new ORM.Model.Options(options_d);
        }
        
        public static API.Result InitApi()
        {
            API.Result result = new API.Result();
            try
            {
                Configuration.startup_dir = Path.GetDirectoryName(Configuration.startup_filename);
                string dat_path = API.Utils.FileSystem.CombineAndNormalize(
                        Configuration.startup_dir, "", "TurboActivate", "TurboActivate.dat");

                Configuration.AuthKeys = new AuthKeys(dat_path);

                Registration.Internet.SetProxy();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Log.Exc(e);
                // Errors are put on the Result instead of propagating, so callers must check it;
                // Deactivate treats an unfinished Result as failure.
                result.AddError(e.Message, null, null, null, 0, null, null, API.MessageVisibility.Internal);
            }
            return result;
        }

        public static int Start(string login_owner = null)
        {
            // Fixing el-GR means resource strings and culture-dependent formats, such as the
            // default digit count in Misc.CompareCurrencyValues, follow Greek rules on this thread
            // from here on.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("el-GR");

            if (login_owner != null)
                Configuration.forceloginowner = Configuration.app_name + "-" + login_owner;

            // Registers a repeating timer named "ntp" that calls SyncWithNetworkTime on each tick;
            // Start always returns 1.
            Tlk.API.TimersController.SetTimer("ntp", 600, true, (o, e) =>
            {
                API.Utils.Time.SyncWithNetworkTime();
            });

            return 1;
        }

        public static int Deactivate()
        {
            API.Result result = InitApi();
            if (!result.Finished)
                return 0;

            try
            {
                // Falls back to console output so the messages below can be shown when no other
                // output has been set.
                if (Configuration.Out == null)
                    Configuration.Out = Configuration.ConsoleOut;


                Configuration.AuthKeys.Deactivate(true);
                Console.WriteLine("Your key has been deactivated.");
                Log.WriteLine("Your key has been deactivated.");
                Configuration.Out.ShowSuccess("Your key has been deactivated.");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.StackTrace);
                Log.Exc(e);
                Configuration.Out.ShowError(e.Message + "\nFull error message has been written in log file.");
            }
            // Returns 0 on success and on failure alike; the outcome is reported only through the
            // console, the log and Out.
            return 0;
        }

        public static bool SetAppLockOrNotifyUser(FileLockTypeEnum locktype)
        {
            // With a server connection no local file lock is taken and the call succeeds at once.
            if (Configuration.conn_server != null)
                return true;

            bool force_delete_file = false;
            bool alerted = false;
            while (true)
            {
                if(force_delete_file)
                    ReleaseAppLock(locktype, true);

                // While alerted is false, lock types other than Global return true without calling
                // SimpleFileLock; a Global lock must really be obtained before true is returned.
                if ((!alerted && (locktype != FileLockTypeEnum.Global))
                    || (SimpleFileLock.SetAppLockOrReturnFalse(locktype))
                    )
                {
                    return true;
                }

                // The user is asked for Abort, Retry or Ignore; when Ignore is confirmed the existing
                // lock is released and the loop tries again. Abort, or closing the dialog, gives up.
                OutResult r = Configuration.Out.ShowError(API.Resource1.Application_ANOTHER_INSTANCE_IS_RUNNING,
                    OutChoices.AbortRetryIgnore);
                // Declining the Ignore confirmation falls through to the next pass, which tries
                // the lock again just as Retry does.
                if (r == OutResult.Cancel || r == OutResult.Abort || r == OutResult.None)
                    break;
                else if (r == OutResult.Ignore &&
                    Configuration.Out.ShowWarning(API.Resource1.Application_ANOTHER_INSTANCE_IS_RUNNING_Ignore, OutChoices.OKCancel)
                    == OutResult.OK)
                    ReleaseAppLock(locktype, true);
                else if (r == OutResult.Retry)
                    continue;
            }
            return false;
        }

        public static void SetAppLockOrExit(FileLockTypeEnum locktype)
        {
            if (!SetAppLockOrNotifyUser(locktype))
            {
                // The process exits with code 0 when the user gives up on the lock.
                Environment.Exit(0);
            }
        }

        public static void ReleaseAppLockAll()
        {
            ReleaseAppLock(FileLockTypeEnum.Global);
            ReleaseAppLock(FileLockTypeEnum.Owner);
        }

        public static void ReleaseResources()
        {
            ReleaseAppLockAll();

            AuthKeys.CleanUp(); //api provider or api approach
        }

        /// <param name="force_deletefile">Unexplainable, but inthe case of regisering in
        /// Client Hub, the file is not being deleted but another process, tornevo.OutConsole.exe
        /// is being left running drawing the start page, which should not draw it.
        /// We therefore decided to delete the file and this fixed it</param>
        public static void ReleaseAppLock(FileLockTypeEnum locktype, bool force_deletefile = false)
        {
            // Only the lock named by locktype is touched, and only if it is held;
            // SetAppLockOrNotifyUser uses the delete form before retrying. Each branch then clears
            // its Configuration field, so a second call for the same type does nothing.
            if (locktype == FileLockTypeEnum.Global && Configuration.ApplockGlobal != null)
            {
                if (force_deletefile)
                    Configuration.ApplockGlobal.DeleteLockFile();
                else
                    Configuration.ApplockGlobal.ReleaseLock();
                Configuration.ApplockGlobal = null;
            }
            else if (locktype == FileLockTypeEnum.Owner && Configuration.Applock != null)
            {
                if (force_deletefile)
                    Configuration.Applock.DeleteLockFile();
                else
                    Configuration.Applock.ReleaseLock();
                Configuration.Applock = null;
            }

        }
    }
}
