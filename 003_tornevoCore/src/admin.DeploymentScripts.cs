/*
 * Maintenance routines for deployment or administration: repairing or migrating the per-user
 * settings file and renaming element tags in it, moving the old shared data folders into the
 * current common folder, copying one invoice to many customers and finalizing each copy, and
 * printing per-table size statistics for a SQL Server CE database. The routines share the static
 * Configuration and Log state rather than passing it in. RenameNamespaceInSettingsFile calls the
 * two user.config helpers when the settings file cannot be loaded.
 */
using System;
using System.Linq;
using System.Data;
using tornevo.Core;
using System.Data.SqlClient;
using System.Data.Common;
using System.Configuration;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using System.IO;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using static tornevo.Core.API.Resource1;
using System.Threading.Tasks;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class DeploymentScripts
    {
        public static bool CopyPreviousUserConfSettings()
        {
            try {
                // Upgrade migrates values from an earlier install's user.config; clearing
                // UpdateSettings and saving records that the migration is done.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpdateSettings = false;
                Properties.Settings.Default.Save();
                return true;
            } catch (Exception ex) {
                Log.Exc(ex);
                //Previous user.config settings are corrupt 
            }

            // On failure the flag is cleared in memory only, with no Save, and false tells the
            // caller to wipe the settings folders.
            try {
                Properties.Settings.Default.UpdateSettings = false;
            } catch (Exception ex) {
                Log.Exc(ex);
            }
            return false;
        }

        //deletes all directories in the user.config parent directory
        public static void DeleteAllUserConfDirectories(string filenameuserconf)
        {
            try {
                var pathpro = Path.GetFullPath(Path.Combine(filenameuserconf, @"..\..\"));
                string[] dirs = Directory.GetDirectories(pathpro);

                foreach (string dir in dirs)
                {
                    Directory.Delete(dir, true);
                }
            } catch (Exception ex) {
                Log.Exc(ex);
            }
        }

        public static void RenameNamespaceInSettingsFile(string cstring, string currenttag, string newtag)
        {
            string filenameuserconf = null; //Path to user.config                    
            var user_conf_user_level = ConfigurationUserLevel.PerUserRoamingAndLocal;
            filenameuserconf = null;
            try {
                // PerUserRoamingAndLocal yields the local user.config path; loading throws
                // ConfigurationException when that file is corrupt.
                var conf = ConfigurationManager.OpenExeConfiguration(user_conf_user_level);
                filenameuserconf = conf.FilePath;
            } catch (ConfigurationException exc) {
                // The exception carries the path of the file that failed to load; it is deleted,
                // then settings are migrated or, failing that, all settings folders are removed.
                filenameuserconf = exc.Filename;
                Log.Exc(exc);
                tornevo.Core.API.Utils.FileSystem.DeleteFileAfterFailure(filenameuserconf);
                if (CopyPreviousUserConfSettings() == false)
                {
                    DeleteAllUserConfDirectories(filenameuserconf);
                }
            }

            // The tag rename runs only if a file is still at that path.
            if (!String.IsNullOrWhiteSpace(filenameuserconf) && File.Exists(filenameuserconf))
            {
                var existing = File.ReadAllText(filenameuserconf);
                // Opening tags are matched only with a leading space, which the replacement drops;
                // closing tags are matched as written.
                var replaced = existing
                    .Replace($" <{currenttag}>", $"<{newtag}>")
                    .Replace($"</{currenttag}>", $"</{newtag}>");
                // Skips the write when nothing was renamed.
                if (replaced != existing)
                    File.WriteAllText(filenameuserconf, replaced);
            }
        }

        /// <summary>
        /// Copies every tornevo* folder from the shared data root into the new common folder, zips
        /// each original beside itself, then deletes it. Returns null on success or the first
        /// compression error.
        /// </summary>
        public static ResultItem MoveCommonDataFolders(string cstring)
        {
            string app_data_comm = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            var commondata = Configuration.commonappdata;
            if (!Directory.Exists(commondata))
                Directory.CreateDirectory(commondata);

            // Folders already named with the owners-group prefix are skipped. The query is lazy,
            // so Any and both loops each rescan the folder.
            var directories = Directory.GetDirectories(app_data_comm, "tornevo*")
                .Where(x => !Path.GetFileName(x).StartsWith(Configuration.common_ownersgroupname));

            // Shows the wait screen only when there is something to move; RestoreApp below removes
            // it.
            if (directories.Any())
                Configuration.Out.LoadingApp(Common_PleaseWait);

            //Copy contents to the new folder
            foreach (var dir in directories)
            {
                // Leaves the leading separator, e.g. "\tornevoData"; Path.Combine then treats it
                // as rooted, so the result depends on that behaviour.
                var foldername = dir.Replace(app_data_comm, "");

                FileSystem.DirectoryCopy(dir, Path.Combine(commondata, foldername) + Path.DirectorySeparatorChar, true, true);
            }

            // Packing and deleting run only after every folder has been copied. A compression
            // error returns at once, leaving that folder and the following ones undeleted.
            foreach (var dir in directories)
            {
                //pack it
                using (var fs = new FileStream(dir + ".bak.zip", FileMode.Create))
                {
                    var res = Compress.CompressDirectory(fs, dir);
                    if (res != null)
                        return res;
                }

                //delete the folder
                Directory.Delete(dir, true);
            }

            Configuration.Out.RestoreApp();
            return null;
        }

        public async static void CreateInvoicesFromCopy(string cstring, int invi_code, int[] cust_codes, MyDATAProviders useMydataProvider)
        {
            // Loads the source invoice once; each customer's copy keeps its date.
            var prov = new Provider<Invoice>(invi_code);

            //Silent results
            ConsoleOut.AutoResult = OutResult.None;
            // Customers are processed in order and the loop stops at the first failure; copies
            // already finalized stay in place.
            foreach (var cust_code in cust_codes)
            {
                var res = Invoices.Transform(prov, TransformInvoiceEnum.Copy, null, cust_code, prov.Object.Date);
                if (!res.Finished)
                {
                    Log.WriteLine($"ERROR: Invoice for customer {cust_code} failed.", true);
                    Log.WriteResult(res, null, true);
                    return;
                }

                // Wraps the new copy so Record finalizes that invoice, not the source.
                var prov_new = new Provider<Invoice>(res.Object);
                
                // In API mode (no prompts), so a batch runs unattended; CompleteRecord is
                // the empty completion callback.
                var result = await Invoices.Record(prov_new, useMydataProvider, CompleteRecord, forApi: true).ConfigureAwait(true);
                if (!result.Finished)
                {
                    Log.WriteLine($"ERROR: Finalizing invoice for customer {cust_code} failed.", true);
                    Log.WriteResult(result, null, true);
                    return;
                }

                Log.WriteLine($"Invoice for customer {cust_code} inserted and finalized", true);
            }
        }

        static void CompleteRecord(Result result)
        {

        }

        public static void GetDBStats(string cstring)
        {
            var conn = Configuration.conn as ConnSqlCe;
            // A null cstring falls back to the current connection's own database.
            cstring = cstring ?? conn.GetCS();
            // GetTables fills ConnBase.Tables for this connection string, which CaclStats and the
            // report then read.
            conn.GetTables(cstring: cstring);

            foreach (var tbl in ConnBase.Tables[cstring])
            {
                tbl.CaclStats(cstring);
            }

            // Every column is padded to 25 characters; the name is padded right first so it reads
            // left-aligned, the rest right-aligned.
            int cellwidth = 25;
            Log.WriteLine("");
            Log.WriteLine("order by TotalTableCurrentSizeAll desc");
            Log.WriteLine("");

            // Print the headers
            var headers = new string[] { "Name".PadRight(cellwidth), "LastCountedNoRecords", "TotalTableMaxSize (KB)", "TotalTableMaxSizeFixed (KB)",
                "TotalTableCurrentSizeAll (KB)", "TotalTableCurrentSizeFixed (KB)", "TotalIndicesMaxSize (KB)", "RowMaxSize (KB)", "UnknownColumnSize"};
            headers = headers.Select(x => x.PadLeft(cellwidth)).ToArray();
            var dividers = headers.Select(x => new string('-', cellwidth));
            Log.WriteLine(String.Join("|", headers));
            Log.WriteLine(String.Join("|", dividers));

            var ts = ConnBase.Tables[cstring];
            // Stats are treated as bytes: 1536000 prints as 1500.00 KB. Rows are listed largest
            // current size first.
            foreach (var t in ts.OrderByDescending(x=>x.TotalTableCurrentSizeAll))
            {
                var row = new string[] { t.Name.PadRight(cellwidth), t.LastCountedNoRecords.ToString(),
                (t.TotalTableMaxSize/(decimal)(1024)).ToString("0.00") +" KB",
                (t.TotalTableMaxSizeFixed/(decimal)(1024)).ToString("0.00") +" KB",
                (t.TotalTableCurrentSizeAll / (decimal)(1024)).ToString("0.00") +" KB",
                (t.TotalTableCurrentSizeFixed/(decimal)(1024)).ToString("0.00") +" KB",
                (t.TotalIndicesMaxSize/(decimal)(1024)).ToString("0.00") +" KB", (t.RowMaxSize/(decimal)(1024)).ToString("0.00") +" KB", t.UnknownColumnSize.ToString()};
                row = row.Select(x => x.PadLeft(cellwidth)).ToArray();
                Log.WriteLine(String.Join("|", row));
                Log.WriteLine(String.Join("|", dividers));
            }

            // The totals row gives the sizes in MB, e.g. 3145728 bytes gives 3.00 MB; name, count
            // and row size are left blank and unknown-column sizes are summed.
            var tolbl = new string[] { "", "",
                (ts.Sum(t=>t.TotalTableMaxSize) / (decimal)(1024) /(decimal)(1024)).ToString("0.00") +" MB",
                (ts.Sum(t=>t.TotalTableMaxSizeFixed) / (decimal)(1024) /(decimal)(1024)).ToString("0.00") +" MB",
                (ts.Sum(t=>t.TotalTableCurrentSizeAll) / (decimal)(1024)/(decimal)(1024)).ToString("0.00") +" MB",
                (ts.Sum(t=>t.TotalTableCurrentSizeFixed) / (decimal)(1024)/(decimal)(1024)).ToString("0.00") +" MB",
                (ts.Sum(t=>t.TotalIndicesMaxSize) / (decimal)(1024) /(decimal)(1024)).ToString("0.00") +" MB", "", ts.Sum(t=>t.UnknownColumnSize).ToString()};

            tolbl = tolbl.Select(x => x.PadLeft(cellwidth)).ToArray();
            Log.WriteLine(String.Join("|", tolbl));
        }
    }
}
