using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using System.Data.SqlClient;
using System.IO;
using System.Data;
using System.Net;
using DevExpress.XtraGrid;
using DaltaVio.Model;
using DaltaVio.Sql;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices; 

namespace tornevo.Core
{
    public class Deployment
    {
        public static void CheckForUpdates()
        {
            string updater = Program.startup_dir;
            updater += "\\updater.exe";

            try
            {
                // Placeholder {1} adds "_testing" only for development builds; {0} is the publish
                // version, sent as a query value, and {2} is always empty.
                string param = string.Format("/justcheck -url \"https://s3-eu-west-1.amazonaws.com/files.vendor.example/updates/updates_app{1}.txt?v={0}{2}\"",
                    Program.publishversion, Program.IsDevel ? "_testing" : "", "");

                Process p = Process.Start(updater, param);
                // The check gets five seconds; if the updater is still running, start-up carries
                // on without waiting longer.
                p.WaitForExit(5000);

                if (!p.HasExited)
                    return;

                try {
                    Utils.WriteLine("Updater: " + p.ExitCode.ToString("X"),true);
                } catch (Exception) { }

                // This exit code is treated as "nothing to do" and ends the check quietly.
                if (p.ExitCode.ToString("X") == "E0000011")
                    return;

                // Exit code 0 from the check run leads to a second run that does the actual
                // update.
                if (p.ExitCode == 0)
                {

                    p = Process.Start(updater, param.Replace("/justcheck", "/checknow"));
                    p.WaitForExit(10000);


                    // strip minimize and maximize buttons from the updater window
                    System.Threading.Thread.Sleep(1000);
                    Process[] processes = Process.GetProcessesByName("updater");
                    if (processes != null && processes.Length > 0)
                    {
                        var windows = Utilities.EnumerateProcessWindowHandles(processes[0].Id);
                        foreach (var w in windows)
                        {
                            Utilities.HideMinimizeAndMaximizeButtons(w.handle);
                        }
                    }


                    if (p.ExitCode != 0) return;
                }
            }
            catch (Exception exc)
            {
                Utils.Exc(exc);
            }
        }

        internal static class Utilities
        {
            public static readonly int GWL_STYLE = -16;      //hex constant for style changing
            public static readonly ulong WS_VISIBLE = 0x10000000;
            public static readonly ulong WS_BORDER = 0x00800000;
            public static readonly ulong DESIRED_WS = WS_BORDER | WS_VISIBLE;

            [DllImport("user32.dll")]      //setwindowlong method alters windows
            internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);
            [DllImport("user32.dll")]      //getWindowLong method extracts information about window
            internal static extern int GetWindowLong(IntPtr hwnd, int index);

            /// <summary>
            /// Returns process Id of a Win32 window handle.
            /// </summary>
            /// <param name="handle">Win32 window handle.</param>
            /// <param name="processId">Process id</param>
            /// <returns>Thread Id.</returns>
            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern int GetWindowThreadProcessId(HandleRef handle, out int processId);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

            [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

            internal static void HideMinimizeAndMaximizeButtons(IntPtr hwnd)
            {
                // Clears the WS_MAXIMIZEBOX (0x10000) and WS_MINIMIZEBOX (0x20000) bits and keeps
                // every other style bit.
                long lStyle = GetWindowLong(hwnd, GWL_STYLE);
                var yy = SetWindowLong(hwnd, GWL_STYLE, (int)(lStyle & ~0x00010000L & ~0x00020000L));   //turn ex off of WS_MAXIMIZEBOX and WS_MINIMIZEBOX
            }

            /// <summary>
            /// Gets the text of the window.
            /// </summary>
            /// <param name="hWnd">The window handle.</param>
            /// <returns></returns>
            public static string GetText(IntPtr hWnd)
            {
                // A default StringBuilder has a small capacity, so longer window titles come back
                // cut short.
                StringBuilder sb = new StringBuilder();
                GetWindowText(hWnd, sb, sb.Capacity);

                // Get the window text.
                return sb.ToString();
            }

            private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

            public static List<WindowWrapper> EnumerateProcessWindowHandles(int processId)
            {
                var handles = new List<WindowWrapper>();

                // Windows are gathered per thread of the process, so the list holds every
                // top-level window owned by that process.
                foreach (ProcessThread thread in Process.GetProcessById(processId).Threads)
                    EnumThreadWindows(thread.Id,
                        (hWnd, lParam) => { 
                            handles.Add(new WindowWrapper() { handle = hWnd, title = GetText(hWnd) });
                            return true;
                        }, IntPtr.Zero);

                return handles;
            }
        }

        public class WindowWrapper : IWin32Window
        {
            internal IntPtr handle;
            internal string title;

            public IntPtr Handle
            {
                get { return handle; }
            }

            public string Title
            {
                get { return title; }
            }
        }

        /// <summary>
        /// A remote database skips all local setup. Otherwise this makes sure the folders and the
        /// local database file exist, runs the version scripts inside one transaction, records the
        /// new installation and makes sure an owner record exists. The return value is always 0.
        /// </summary>
        public static int IsFirstRun(string sdf = null, string fulldbname = null)
        {
            if (Conn.RemoteDB)
                return 0;

            if (fulldbname == null)
            {
                fulldbname = Program.app_data_dir + "\\DB.sdf";
                if (!Directory.Exists(Program.app_dir))
                    Directory.CreateDirectory(Program.app_dir);

                if (!Directory.Exists(Program.app_data_dir))
                    Directory.CreateDirectory(Program.app_data_dir);


            }
            
            // DB_INIT.sdf is refreshed on every run, before the Installations check below reads
            // it.
            CopyDbInit();

            // make sure to have at leat one record in Installations
            Model.Installation installation =
                Program.conn.ORMObject<Installation>
                ("inst_visible = 1", null, Conn.GetCS_INIT(), true, false);
            if (installation == null)
            {
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(Db.DbParameter("@inst_version",Program.publishversion));
                Program.conn.InsertInitRecord("Installations",parameters.ToArray(), IdentityInsert.No);
            }

            // A missing database is created from the init copy, which has no password, so the
            // stored password is cleared to match.
            if (!File.Exists(fulldbname))
            {
                CopyDB(Program.app_data_dir + "\\DB_INIT.sdf", fulldbname);

                Conn.Password = "";
            }


            if (!Conn.CheckIfSQLDB(Conn.GetCS(false), true))
            {
                SplashScreen1.AskPassword(Program.Splash);
            }
                

            if (sdf == null)
                sdf = Conn.GetCS(false); 

            Conn.CompactDB(sdf);

            string installedVersion = Deployment.GetInstalledVersion(sdf);
            Program.Splash.ToggleCloseButton(false);

            // All script steps and the new installation record share this transaction; it is
            // committed only if every step succeeds.
            using (ConnContext conn = new ConnContext(Conn.CurrentVersion, sdf))
            {
                conn.BeginTransaction();
                
                if (System.IO.File.Exists(Program.startup_dir + "\\Data\\script.sql"))
                {
                    // Script format: "--!! version" starts a section, "--== table,key ..." updates
                    // master tables, "--~~ Method,args" calls a DeploymentScripts method,
                    // "--xxCOPY" replaces the database with the init copy, and other lines are
                    // plain SQL added to the current section.
                    string lastversion = "0.0";
                    TextReader reader = new StreamReader(Program.startup_dir + "\\Data\\script.sql");
                    bool readfromhere = false;
                    string script = "";
                    while (true)
                    {
                        string line = reader.ReadLine();
                        // End of file: any section still collecting is run before the loop stops.
                        if (line == null)
                        {
                            if (readfromhere)
                            {
                                if (script != "")
                                    ParseScript(script, sdf);
                                readfromhere = false;
                                script = "";
                            }
                            break;
                        }


                        if (line.StartsWith("--!! "))
                        {
                            // A new version header first runs the SQL collected from the previous
                            // section.
                            if (readfromhere)
                            {
                                if (script != "")
                                    ParseScript(script, sdf);
                                readfromhere = false;
                                script = "";
                            }

                            // Versions are compared as strings, ordinal by culture, so "--!! 1.10"
                            // sorts before "--!! 1.9". Only sections newer than the installed
                            // version are read.
                            if (line.CompareTo("--!! " + installedVersion) > 0 && line.CompareTo("--!! " + lastversion) >= 0)
                            {
                                if (script == "")
                                    readfromhere = true;
                                lastversion = installedVersion;
                            }


                        }
                        else if (line.StartsWith("--== ") && readfromhere)
                        {
                            List<string> lst = new List<string>(line.Split(' '));
                            lst.RemoveAt(0);
                            foreach (string tablename in lst)
                            {
                                string[] names = tablename.Split(',');
                                // Entries without exactly one comma are skipped.
                                if (names.Length == 2)
                                    Program.conn.UpdateMasterTable(tablename.Split(',')[0], tablename.Split(',')[1], sdf);
                            }
                        }
                        else if (line.StartsWith("--~~ ") && readfromhere)
                        {
                            List<string> values = new List<string>(line.Split(' '));
                            values.RemoveAt(0);

                            List<string> parameters = values[0].Split(',').ToList();

                            Utils.WriteLine("Executing: " + string.Join(",", parameters) + " ...");

                            // Removing the handler before adding it keeps one subscription however
                            // many "--~~" lines there are.
                            DeploymentScripts.OnProgressStatus -= DeploymentScripts_OnProgressStatus;
                            DeploymentScripts.OnProgressStatus += DeploymentScripts_OnProgressStatus;

                            string method = parameters[0];
                            parameters.RemoveAt(0);
                            // The connection string replaces the method name as the first
                            // argument, so each target method must take sdf first, then string
                            // arguments only.
                            parameters.Insert(0, sdf);

                            typeof(DeploymentScripts).GetMethod(method, BindingFlags.Public | BindingFlags.Static).Invoke(null, parameters.ToArray());

                            Utils.Write("OK");
                        }
                        else if (line.StartsWith("--xxCOPY") && readfromhere)
                        {
                            CopyDB(Program.app_data_dir + "\\DB_INIT.sdf", fulldbname);

                            Conn.Password = "";


                            // After the database is replaced, the connection string and installed
                            // version are read again, so later headers are compared against the
                            // fresh copy.
                            sdf = Conn.GetCS(false);

                            installedVersion = Deployment.GetInstalledVersion(sdf);

                        }
                        else if (readfromhere)
                        {
                            script += line + Environment.NewLine;
                        }
                    }
                }




                var headerParameters = new List<DbParameter>();
                headerParameters.Add(Db.DbParameter("@inst_visible", false));
                // Every earlier installation row is hidden so that only the row saved next stays
                // visible.
                Program.conn.UpdateLocalRecords("Installations", "1=1", headerParameters.ToArray(), false, sdf);
                var installation1 = new Model.Installation() { Visible = true, inst_date = MetaData.Now, inst_version = Program.publishversion };
                installation1.Save(false);

                conn.Transaction.Commit();
            }




            Program.Splash.ToggleCloseButton(true);

            Conn.CompactDB(sdf);


            // An owner is created only when no Options row has a cust_code yet.
            Dict record = Program.conn.SelectLocalRecord("Options", "cust_code is not null", null, sdf);
            if (record == null || record.Count == 0)
                Deployment.CreateNewOwnerRecord(sdf);

            return 0;
        }

        public static void CopyDbInit()
        {
            Utils.Write("Copying " + Program.startup_dir + "\\Data\\DB_INIT.sdf to " + Program.app_data_dir + "\\DB_INIT.sdf ...");

            System.IO.File.Copy(Program.startup_dir + "\\Data\\DB_INIT.sdf",
                Program.app_data_dir + "\\DB_INIT.sdf", true);

            Utils.Write("OK\n");
        }

        /// <summary>
        /// Returns the visible Options row for the owner customer, creating the owner Customers row
        /// and its Options row if either is missing.
        /// </summary>
        internal static Dict CreateNewOwnerRecord(string sdf)
        {
            if (sdf == null)
                sdf = Conn.GetCS(false);

            Dict record = Program.conn.SelectLocalRecord("Customers", "cust_visible = 1 and cust_isowner = 1", null, sdf);
            int lastcust = 0;
            if (record == null || record.Count == 0)
            {
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(Db.DbParameter("@cust_isowner", 1));
                lastcust = Program.conn.InsertLocalRecord("Customers", parameters.ToArray(), IdentityInsert.No, sdf);
            }
            else
                lastcust = int.Parse(record["cust_code"].ToString());

            record = Program.conn.SelectLocalRecord("Options",
                "opt_visible = 1 and cust_code = " + lastcust, null, sdf);

            if (record == null || record.Count == 0)
            {
                List<DbParameter> parameters = new List<DbParameter>();
                parameters.Add(Db.DbParameter("@cust_code", lastcust));
                Program.conn.InsertLocalRecord("Options", parameters.ToArray(), IdentityInsert.No, sdf);
                record = Program.conn.SelectLocalRecord("Options",
                "opt_visible = 1 and cust_code = " + lastcust, null, sdf);
            }

            return record;
        } 

        static void DeploymentScripts_OnProgressStatus(object sender, DeploymentScripts.ProgressEventArgs e)
        {
            // Negative progress clears the text; otherwise a fraction such as 0.456 is shown as
            // "46%".
            Program.Splash.SetProgressStatusText(e.Progress < (decimal)0 ? "" : ((e.Progress * (decimal)100).ToString("0") + "%"));
        }

        internal static string GetInstalledVersion(string sdf)
        {
            // "0.0" is the default when no visible installation row exists, so every script
            // section counts as newer.
            string installedVersion = "0.0";

            Model.Installation cursetting = Program.conn.ORMObject<Model.Installation>("inst_visible = 1", null, sdf, true, false);
            if (cursetting != null)
                installedVersion = cursetting.inst_version;

            Utils.Write("Installed version: " + installedVersion + "\n");

            return installedVersion;

        }

        public static void CopyDB(string source, string target)
        {
            Utils.Write("Creating '" + target + "' ...");

            System.IO.File.Copy(source, target, true);

            Utils.Write("OK\n");
        }

        private static void ParseScript(string script, string sdf = null)
        {
            Conn.LogQueries = true;
            // Scripts that are only whitespace are not sent to the database.
            if (script.Trim() != "")
                Program.conn.ExecuteScript(script, sdf, false);
            Conn.LogQueries = false;
        }

        internal static void ProcessUpdateMasterTablesNotifications(bool onlypending = false)
        {
            if (Conn.RemoteDB)
                return;

            try
            {
                // Only notifications valid for the installed version are kept, sorted by IntCode;
                // only the last one is processed.
                var notifications = Program.conn.ORMListObject<Notification>("noti_visible = 1 and noti_kind = " + (int)NotificationKindEnum.SyncPublic_MasterTableUpdate, null, null, false, false).
                    Where(p => p.IsInVersionRange(Program.installation.inst_version)).OrderBy(p => p.IntCode).ToList();

                if (onlypending)
                    notifications = notifications.Where(p => p.Status == NotificationStatusEnum.Pending).ToList();

                var theone = notifications.LastOrDefault();

                if (theone != null)
                {
                    Utils.WriteLine("Trying to process notification " + theone.IntCode, true);

                    string file = "https://s3-eu-west-1.amazonaws.com/files.vendor.example/" + theone.Data;

                    using (WebClient client = new WebClient())
                    {
                        var filen = Utils.MakeValidFileName(theone.Data);
                        var fullfilen = Program.app_temp_dir + @"\" + filen;

                        // The downloaded file is opened as a database, and only the Banks and
                        // TaxAuthorities tables are updated from it.
                        client.DownloadFile(file, fullfilen);

                        Program.conn.UpdateMasterTable("Banks", "bank_code", null, Conn.GetCS(true, @"|DataDirectory|\Temp\" + filen));
                        Program.conn.UpdateMasterTable("TaxAuthorities", "taxa_code", null, Conn.GetCS(true, @"|DataDirectory|\Temp\" + filen));

                        // Done is saved only after both tables have been updated; any failure is
                        // logged and the status stays as it was.
                        theone.Status = NotificationStatusEnum.Done;
                        theone.Save(false, false);

                        Utils.WriteLine("Set notification " + theone.IntCode + " as Done.", true);
                    }
                }
            }
            catch (Exception exc)
            {
                Utils.Exc(exc);
            }
        }

        internal static void PostDBUpgrade(bool onlypendingchanges = false)
        {
            var rescheckmasterversions = API.Notifications.Sync();
            // The installation is read again before processing, because the version filter uses
            // Program.installation.
            Program.installation =
                        Program.conn.ORMObject<Model.Installation>("inst_visible = 1", null, null, true, false);
            ProcessUpdateMasterTablesNotifications(onlypendingchanges);
        }
    }
}
