/*
 * Makes backups of the single-file database and manages them locally and on S3. CreateUserBackup
 * builds a Backup for the live database, and CreateBackup names the file through
 * CreateBackupFilename and GetDBFilename before BackupTo copies the file. BackupTo checks the copy
 * with ValidateBackup and writes backup records into both the copy and the live database. Cloud
 * backups are listed from the owner's S3 backup path, and UploadBackupFile creates a cloud-named
 * backup, uploads it and waits for the upload's completion event. Per-installation backup folders
 * are cached in the static backup_paths dictionary and stored as JSON in the BackupPath
 * application setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.IO;

using Newtonsoft.Json;



using System.Data.Common;
using alneria.API.DBTasks;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model;
using tornevo.Core.Aws;
using alneria.Connectivity;
using tornevo.Core.SignBox;
using tornevo.Core.Registration;
using tornevo.Core.API.Utils;
using Common = alneria.API.DBTasks.Common;

namespace tornevo.Core.API.DBTasks
{
    /// <summary>
    /// Instance members hold the live connection, the source database file and the target folder
    /// for one backup run. The static members hold settings and cached state shared by every
    /// instance.
    /// </summary>
    public class Backup
    {
        private static AwsResponse? asyncResponse = null;

        /// <summary>
        /// DateOnlyFormat is used in filenames of local XMLAfterChange backups and DateTimeFormat
        /// in all others. A time of 14:05:09 becomes "140509" in the time part.
        /// </summary>
        public const string DateOnlyFormat = "yyyyMMdd";
        public const string TimeOnlyFormat = "HHmmss";
        public const string DateTimeFormat = "yyyyMMdd_HHmmss";
        public string ConnectionString { get; set; }
        public string TargetPath { get; set; }
        public string DBFilename { get; set; }
        /// <summary>
        /// Applies to every instance. When false, CreateZipForBoxFiles does nothing for any reason.
        /// </summary>
        public static bool MakeZipForBoxFiles = true;

        /// <summary>
        /// TargetPath is joined to filenames by plain string concatenation, not Path.Combine, so it
        /// must end with a directory separator for the copy to land inside the folder.
        /// </summary>
        public Backup(string cstring, string dbfilename, string targetpath)
        {
            this.ConnectionString = cstring;
            this.TargetPath = targetpath;
            this.DBFilename = dbfilename;
        }

        public async Task<FlowDBResult> BackupTo(string filename, BackupReason reason, DateTime datetime, bool iscloud = false, string hashid = null)
        {
            var res = new FlowDBResult();

            // Only Scheduled and XMLAfterChange backups show the loading state. Every other reason
            // just restores the cursor.
            if (reason == BackupReason.Scheduled || reason == BackupReason.XMLAfterChange)
                Configuration.Out.LoadingApp();
            else
                Configuration.Out.RestoreCursor();

            if (File.Exists(this.DBFilename))
            {
                
                // The write-access check runs before anything is created, so an unwritable folder
                // yields "Cannot_Save_Backup_File" with no partial files.
                if (alneria.API.DBTasks.Common.HasWriteAccessToFolder(this.TargetPath))
                {
                    try
                    {
                        // The box-files zip is written first, next to the database copy, as
                        // filename + "_box.zip".
                        CreateZipForBoxFiles(reason, filename);

                        // Overwriting is allowed only for XMLAfterChange. Those local names hold
                        // only the date, so a second such backup on the same day replaces the
                        // first. For other reasons an existing file throws, and the catch below
                        // reports "Problem while creating backup".
                        File.Copy(this.DBFilename, this.TargetPath + filename, reason == BackupReason.XMLAfterChange);

                        // Opens the fresh copy without asking for a password. A failed check shows
                        // its first message in a dialog, but the steps below still run.
                        var backupresult = await Backup.ValidateBackup(this.TargetPath + filename, false);
                        if (!backupresult.Finished)
                        {
                            Configuration.Out.ShowDialog(backupresult.Items.First());
                        }
                        var bi = backupresult.Object;
                        
                        // Connection string for the copy, so the updates and inserts that follow
                        // change the backup file rather than the live database.
                        var cs = Configuration.conn.GetCS(false, this.TargetPath + filename);
                        var msg = "";
                        // Stamps every visible Options row in the copy with the backup date and
                        // the numeric reason, so a restored copy records when and why it was made.
                        Configuration.conn.UpdateRecords(cs, "Options", "opt_visible = 1"
                            , new List<DbParameter>() { Configuration.conn.Db.DbParameter("@opt_backup_date", datetime, SqlDbType.DateTime)
                                                    , Configuration.conn.Db.DbParameter("@opt_backup_reason", (int)reason) }.ToArray()
                            , out msg, false);

                        // Cloud backups record only the bare filename, matching the S3 object
                        // name. Local backups record the full path.
                        var insparams = new List<DbParameter>() { Configuration.conn.Db.DbParameter("@back_date", datetime, SqlDbType.DateTime)
                                                , Configuration.conn.Db.DbParameter("@back_filename", (iscloud ? filename : this.TargetPath + filename) )
                                            };
                        // The copied database's Backups table may lack back_iscloud or
                        // back_hashid. Each is added only when GetTableFields lists that column,
                        // so the insert matches the copy's schema.
                        var hasiscloud = Configuration.conn.GetTableFields("Backups", cs).Select(x => x["COLUMN_NAME"]).Contains("back_iscloud");
                        if (hasiscloud)
                            insparams.Add(Configuration.conn.Db.DbParameter("@back_iscloud", (iscloud)));
                        var hashash = Configuration.conn.GetTableFields("Backups", cs).Select(x => x["COLUMN_NAME"]).Contains("back_hashid");
                        if (hashash)
                            insparams.Add(Configuration.conn.Db.DbParameter("@back_hashid", (hashid)));

                        Configuration.conn.InsertRecord(cs, "Backups", insparams.ToArray());
                        
                        // The live database gets its own Backups row with all four columns,
                        // without the column checks used for the copy.
                        Configuration.conn.InsertRecord(this.ConnectionString, "Backups", new List<DbParameter>() { 
                                Configuration.conn.Db.DbParameter("@back_date", datetime, SqlDbType.DateTime)
                                , Configuration.conn.Db.DbParameter("@back_filename", (iscloud? filename : this.TargetPath + filename) )
                                , Configuration.conn.Db.DbParameter("@back_iscloud", (iscloud) )
                                , Configuration.conn.Db.DbParameter("@back_hashid", (hashid) )
                            }.ToArray());

                        // The hash id is set on the instance here because ValidateBackup does not
                        // read it from the file.
                        if (bi != null)
                        {
                            bi.HashId = hashid;
                            res.TimeStamp = datetime;
                            res.Object = bi;
                            res.Filename = this.TargetPath + filename;
                            return res;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Any exception from zipping, copying, validating or the record writes
                        // ends up here and is logged.
                        Log.Exc(ex);
                        res.TimeStamp = datetime;
                        res.Filename = this.TargetPath + filename;
                        res.AddError("Problem while creating backup");
                        return res;
                    }
                }
                else
                {
                    // Folder not writable: the app state is restored and the error key is returned
                    // with the intended path.
                    Configuration.Out.RestoreApp();
                    res.TimeStamp = datetime;
                    res.Filename = this.TargetPath + filename;
                    res.AddError("Cannot_Save_Backup_File");
                    return res;
                }
            }
            else
            {
                // The source database file is missing, so nothing is copied or zipped.
                Configuration.Out.RestoreApp();
                res.TimeStamp = datetime;
                res.Filename = this.TargetPath + filename;
                res.AddError("DBFilename_not_found");
                return res;
            }

            return res;            
        }

        /// <summary>
        /// Zips the active sign box's files folder, but only for Scheduled and XMLAfterChange
        /// backups. The box needs both BoxFiles and SerialNo set, and the folder must exist.
        /// </summary>
        protected void CreateZipForBoxFiles(BackupReason reason, string filename)
        {
            // create files zip with config
            if (Backup.MakeZipForBoxFiles)
            {
                if (reason == BackupReason.Scheduled || reason == BackupReason.XMLAfterChange)
                {
                    var dev = Configuration2.ActiveSignBox;
                    if (Configuration2.ActiveSignBox != null && !string.IsNullOrEmpty(dev.BoxFiles) && !string.IsNullOrWhiteSpace(dev.SerialNo))
                    {
                        // Each "$" in BoxFiles is replaced by the serial number. With BoxFiles
                        // "box/$/files" and serial "A1", the folder "box/A1/files" is compressed.
                        var boxfiles = dev.BoxFiles.Replace("$", dev.SerialNo);
                        if (Directory.Exists(boxfiles))
                        {
                            var bios = new FileStream(this.TargetPath + filename + "_box.zip", FileMode.Create);
                            tornevo.Core.API.Utils.Compress.CompressDirectory(bios, boxfiles);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The full cloud list is sorted by LastModified ascending, so its last item is the most
        /// recently modified backup. Object stays null when the list is empty, and listing errors
        /// are merged in.
        /// </summary>
        public static async Task<Result<BackupInstance>> GetLastDBBackupOnCloud()
        {
            var res = new Result<BackupInstance>();
            var res_all = await GetDBBackupFilesOnCloud();
            if (!res_all.Finished)
            {
                res.MergeItems(res_all);
                return res;
            }
            var all = res_all.Object;

            if (all != null && all.Count > 0)
                res.Object = all.LastOrDefault();

            return res;
        }

        /// <summary>
        /// Lists the database backups in the owner's S3 backup path. When S3 access cannot be
        /// created, the error is returned and Object stays null.
        /// </summary>
        public static async Task<Result<List<BackupInstance>>> GetDBBackupFilesOnCloud()
        {
            var result = new Result<List<BackupInstance>>();

            AwsS3 aws = await AwsHelper.CreateS3ForOwner();

            if (aws != null)
            {
                var s3path = AwsS3.GetS3Path(uploadS3_reason.Backup);

                // Lists keys under the "DB" prefix and waits for the listing to finish before
                // going on.
                var r = aws.ListingObjects(s3path, "DB").Result;

                if (r.Status != AwsResponseEnum.OK)
                {
                    result.Items.Add(r.GetFirstError);
                    return result;
                }

                var res = r.Object as List<Amazon.S3.Model.S3Object>;

                result.Object = new List<BackupInstance>();

                // add sql.zip items
                if (res != null)
                {
                    // Keeps only keys ending in the single-file database extension, dropping
                    // companion zips and other objects.
                    res = res.Where(x => x.Key.EndsWith(Configuration.conn_singlefile.DBFile_Extension)).ToList();

                    // Codes run 1, 2, 3… in ascending LastModified order, so code 1 is the oldest
                    // backup.
                    var code = 0;
                    foreach (var r1 in res.OrderBy(x => x.LastModified))
                    {
                        var pathsplit = r1.Key.Split('/');
                        var filename = pathsplit.Last();

                        var attributes = alneria.API.DBTasks.Common.GetBackupInstanceAtrributes(filename);
                        // The time parsed from the filename wins when it has one. Otherwise the S3
                        // LastModified time is used, or DateTime's default if S3 gave none.
                        var backuptime = !attributes.HasTime ? r1.LastModified.GetValueOrDefault() : attributes.datetime;

                        result.Object.Add(new BackupInstance()
                        {
                            IsCloud = true,
                            BackupTime = backuptime,
                            ModifiedTime = r1.LastModified.GetValueOrDefault(),
                            HashId = attributes.hashid,
                            DBFilename = filename,
                            Code = ++code,
                            Visible = true,
                            RemoteFullFilename = S3PathHelper.AwsS3CombineKeys(s3path, filename)
                        });
                    }
                }
            }
            else
            {
                result.AddError(Resource1.DBTasks_CannotAccessCloud);
            }

            return result;
        }

        /// <summary>
        /// Only cloud and Scheduled backups get a random 10-character hex hash id. For other local
        /// backups it stays null, and the filename has no hash segment.
        /// </summary>
        public static FilesInfo CreateBackupFilename(string fullowner, bool iscloud, BackupReason reason, DateTime date)
        {
            string hashid=null;
            if (iscloud || reason == BackupReason.Scheduled)
                hashid = tornevo.Core.API.Utils.Crypto.GetRandomHexNumber(10);
            var filename = GetDBFilename(fullowner, iscloud, reason, date, hashid);

            return new FilesInfo(filename, fullowner, null, true, hashid);
        }

        /// <summary>
        /// Marks a backup as in progress for the shared state. UploadBackupFile later moves it to
        /// Uploading and then DoNothing.
        /// </summary>
        public async Task<FlowDBResult> CreateBackup(DateTime date, BackupReason reason, bool iscloud = false)
        {
            Common.BackupInProgress = BackupProgressEnum.InProgress;
            var filenamehash = CreateBackupFilename(UserRegInfo.InstallationName, iscloud, reason, date);

            var r = await this.BackupTo(filenamehash.Filename, reason, date, iscloud, filenamehash.HashId);

            return r;
        }

        /// <summary>
        /// Builds "DB#" + owner + "_" + stamp + optional "_" + hash + "_" + numeric reason +
        /// extension. For example, a local XMLAfterChange backup for owner "Shop" gives
        /// "DB#Shop_yyyyMMdd_N" plus the extension, where N is the reason's integer value. A
        /// scheduled one gives "DB#Shop_yyyyMMdd_HHmmss_&lt;hash&gt;_N".
        /// </summary>
        public static string GetDBFilename(string owner, bool iscloud, BackupReason reason, DateTime date, string hashid)
        {
            var now = (!iscloud && reason == BackupReason.XMLAfterChange? date.ToString(DateOnlyFormat): date.ToString(DateTimeFormat));

            return "DB#" + owner + "_" + now + (!string.IsNullOrWhiteSpace(hashid)? "_" + hashid:"") + "_" + ((int)reason).ToString() + Configuration.conn_singlefile.DBFile_Extension;
        }

        /// <summary>
        /// Backs up the live database from the app data folder into path, using Configuration.Now
        /// as the timestamp. The path must end with a separator. sourcefilename, when given,
        /// replaces the file that is copied.
        /// </summary>
        public static async Task<FlowDBResult> CreateUserBackup(string path, BackupReason backupReason = BackupReason.Scheduled, string sourcefilename = null, bool iscloud = false)
        {
            var b = new Backup(Configuration.conn.GetCS(false), Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), path);
            if (sourcefilename != null)
                b.DBFilename = sourcefilename;
            var fb = await b.CreateBackup(Configuration.Now, backupReason, iscloud);
            return fb;
        }

        /// <summary>
        /// Keyed by installation folder name, with the backup folder path as the value. It also
        /// serves as the in-memory form of the JSON BackupPath setting.
        /// </summary>
        protected static Dictionary<string, string> backup_paths = new Dictionary<string, string>();

        /// <summary>
        /// Trial installations always get "". A cached key is returned directly. Otherwise a
        /// setting containing "{" is read as a JSON map that replaces the whole cache, and any
        /// other setting value is returned as-is without caching.
        /// </summary>
        public static string GetOwnerBackupPath()
        {
            if (UserRegInfo.IsTrial())
                return "";

            var settings = Configuration.ApplicationSettings;
            var key = UserRegInfo.GetInstallationFolderName();
            if (!backup_paths.ContainsKey(key))
            {
                var apath = settings["BackupPath"] as string;
                if (!string.IsNullOrWhiteSpace(apath) && apath.Contains("{"))
                {
                    try
                    {
                        backup_paths = JsonConvert.DeserializeObject<Dictionary<string, string>>(apath);
                    }
                    catch
                    {
                        // Unparseable JSON leaves an empty cache, so this installation gets "".
                        backup_paths = new Dictionary<string, string>();
                    }

                    if (backup_paths.ContainsKey(key))
                        return backup_paths[key];
                    else
                        return "";
                }
                else
                    return apath;
            }
            else
                return backup_paths[key];
        }

        /// <summary>
        /// Writes the path into the cache and saves the entire dictionary as JSON. Any plain-string
        /// BackupPath setting is therefore replaced by the JSON form.
        /// </summary>
        public static void SetOwnerBackupPath(string value)
        {
            var settings = Configuration.ApplicationSettings;
            var key = UserRegInfo.GetInstallationFolderName();

            if (!backup_paths.ContainsKey(key))
            {
                backup_paths.Add(key, value);
            }
            else
                backup_paths[key] = value;
            settings["BackupPath"] = JsonConvert.SerializeObject(backup_paths);
            settings.Save();
        }

        /// <summary>
        /// Checks that a file opens as the app's SQL database and reads its installation version
        /// and newest backup date. A missing file returns a result with no object and no error.
        /// When bi is passed, only its Version is updated and it is returned in place of the new
        /// instance.
        /// </summary>
        public static async Task<FlowDBResult> ValidateBackup(string backupfile, bool askforpassword, BackupInstance bi = null)
        {
            var res = new FlowDBResult();
            if (File.Exists(backupfile))
            {
                try
                {
                    string password = Configuration.conn.Password;

                    // Remote backups may need a key when no connection password is set, so the
                    // registration key is tried in that case only.
                    if (string.IsNullOrEmpty(password) && (bi?.IsRemoteFile == true))
                        password = UserRegInfo.GetPKey();

                    var cs = Configuration.conn.GetCS(password, false, backupfile, "<backup-db-password>");

                    // The askforpassword flag is passed negated into three arguments and directly
                    // into one, so silent mode and prompting mode switch together.
                    var checksqlfile = await Configuration.conn_singlefile.CheckIfSQLDB(cs, !askforpassword, askforpassword, backupfile, !askforpassword);

                    if (checksqlfile.Item1)
                    {
                        string tid = null;
                        var inst1 = Configuration.conn.ORMObject<Installation>("inst_visible = 1", null, null, cs);

                        // Backups rows are ordered by back_date descending, so the first row is
                        // the newest. With no rows, BackupTime becomes DateTime.MinValue.
                        var r = ConnSql.SelectRecord(cs, "Backups", "back_visible = 1", null, ref tid, new string[] { "back_date desc" });
                        var bi2 = new BackupInstance()
                        {
                            BackupTime = r.Count > 0? (DateTime)r["back_date"]: DateTime.MinValue,
                            DBFilename = backupfile,
                            ConnectionString = cs,
                            Version = inst1.inst_version
                        };
                        if (bi == null)
                        {
                            res.Object = bi2;
                            return res;
                        }
                        else
                        {
                            bi.Version = bi2.Version;
                            res.Object = bi;
                            return res;
                        }
                    }
                    else
                    {
                        // failed
                        res.AddError(Resource1.Restore_BackupFileFormatProblem);
                    }
                }
                catch (Exception ex)
                {
                    Log.Exc(ex);
                    // failed
                    res.AddError(Resource1.Restore_BackupFileFormatProblem);
                }
            }

            return res;
        }

        /// <summary>
        /// Creates a cloud-named backup, starts an S3 upload of it and attaches handlers for
        /// completion and progress. The method then blocks until the AsyncResult event fires.
        /// Without S3 access it returns at once with the error.
        /// </summary>
        public static async Task<FlowDBResult> UploadBackupFile(string backuppath)
        {
            FlowDBResult backupresult = await Backup.CreateUserBackup(backuppath + Path.DirectorySeparatorChar, iscloud: true);

            Configuration.Out.RestoreApp();

            AwsS3 aws = await tornevo.Core.Aws.AwsHelper.CreateS3ForOwner();

            if (aws != null)
            {
                // BackupInProgress is set here because awsupload now uses its own progress updater thread. so the flap wont stop.
                Common.BackupInProgress = BackupProgressEnum.Uploading;
                var s3path = AwsS3.GetS3Path(uploadS3_reason.Backup);

                // The hash id from BackupTo is passed with the upload, so the S3 object keeps the
                // same id that is written in the database records.
                await aws.TransferUploadAsyncWithProgress(backupresult.Filename, s3path, backupresult.Object.HashId);

                // On completion the local copy and its same-named .zip are deleted, the shared
                // state is reset, any upload error is added, and AsyncResult is raised to release
                // the wait below.
                aws.OnAwsResponse += (object? sender, AwsResponse e) =>
                {
                    // delete backup file
                    if (File.Exists(backupresult.Filename))
                        File.Delete(backupresult.Filename);

                    // The companion zip path comes from swapping the database extension for the
                    // zip extension on the backup's full path.
                    var userinfozip = backupresult.Filename.Replace(Configuration.conn_singlefile.DBFile_Extension, FileExt.zip.GetFromFileExt());
                    if (File.Exists(userinfozip))
                        File.Delete(userinfozip);

                    Common.BackupInProgress = BackupProgressEnum.DoNothing;
                    if (e.Status != AwsResponseEnum.OK)
                        backupresult.Items.Add(e.GetFirstError);

                    backupresult.TriggerResultEvent();
                };

                aws.OnAwsUploadProgress += (object? sender, AwsS3.CommonUploadProgressArgs e) =>
                {
                    // Passes upload percentage and byte counts on as FlowProgressData to Progress
                    // subscribers, including the console handler below.
                    backupresult.TriggerProgressEvent(new FlowProgressData() { PercentDone = (decimal)e.PercentDone, TransferredBytes = e.TransferredBytes, TotalBytes = e.TotalBytes });
                };
            }
            else
            {
                // failed
                backupresult.AddError(Resource1.DBTasks_CannotAccessCloud);
                Common.BackupInProgress = BackupProgressEnum.DoNothing;
            }


            // Only the AsyncResult handler sets this flag. It ends the polling loop.
            var isready = false;


            Console.Out.WriteLine("Uploading... ");

            backupresult.Progress += (object? sender, FlowProgressData e) =>
            {
                Console.Out.Write(e.PercentDone.ToString() + "% ");
            };

            backupresult.AsyncResult += (object? sender, EventArgs e) =>
            {
                Console.Out.WriteLine("FINISH");
                isready = true;
            };

            // Checks every five seconds until the upload finishes. When aws is null there is no
            // upload, so the loop is skipped and the error result is returned immediately.
            while (!isready && aws != null)
                Thread.Sleep(5000);

            return backupresult;
        }
    }
}
