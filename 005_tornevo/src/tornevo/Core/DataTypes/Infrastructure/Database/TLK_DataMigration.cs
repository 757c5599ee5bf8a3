 using tornevo.Core.API;
using tornevo.Core.API.Utils;
 using System;
 using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using alneria.Connectivity;
using alneria.Connectivity.Maintenance;

namespace tornevo.Core.DataTypes.Infrastructure.Database
{
    /// <summary>
    /// The data migration class.
    /// </summary>
    /// <seealso cref="tornevo.Core.API.Result" />
    [tornevo.Core.ORM.Model.ClassAttributes(TableName = "TLK_DataMigrations", ExcludeMigration = true, IsApiProviderReady = true)]
    public class TLK_DataMigration : tornevo.Core.API.Result
    {
        /// <summary>
        /// The result logs
        /// </summary>
        string ResultLogs;
        /// <summary>
        /// The log buffer
        /// </summary>
        StringBuilder logBuff;
        /// <summary>
        /// Gets or sets the index of the log buffer.
        /// </summary>
        /// <value>
        /// The index of the log buffer.
        /// </value>
        public int LogBuffIndex { get; set; } = 0;
        /// <summary>
        /// Initializes a new instance of the <see cref="TLK_DataMigration"/> class.
        /// </summary>
        public TLK_DataMigration()
        {
            // Code -1 marks a record not yet stored; SaveRecord overwrites it with the affected
            // code once a save finishes.
            Code = -1;
        }

        public TLK_DataMigration(Dict row) : base(row)
        {
        }

        /// <summary>
        /// Gets or sets the connection target.
        /// </summary>
        /// <value>
        /// The connection target.
        /// </value>
        [Newtonsoft.Json.JsonIgnore]
        public ConnBase ConnTarget { get; set; } = null;
        /// <summary>
        /// Gets or sets the connection source.
        /// </summary>
        /// <value>
        /// The connection source.
        /// </value>
        [Newtonsoft.Json.JsonIgnore]
        public ConnBase ConnSource { get; set; } = null;

        /// <summary>
        /// Sets the result.
        /// </summary>
        public void SetResult()
        {
            // Cancellation wins over errors: a cancelled step that also collected errors is
            // recorded as UserCancelled and its errors are not written to the log.
            MigrationResultType resultType;
            if (UserCancelled)
            {
                resultType = MigrationResultType.UserCancelled;
            }
            else if(HasErrors)
            {
                // Errors are appended to the log buffer before SetResult(resultType) snapshots it,
                // so they end up in ResultLogs; each is flagged Logged after it is written.
                LogErrors();
                resultType = MigrationResultType.CompletedError;
            }
            else
            {
                resultType = MigrationResultType.CompletedSuccess;
            }
            SetResult(resultType);
        }

        private void LogErrors()
        {
            foreach (ResultItem errorItem in Errors)
            {
                Log(errorItem.ToString());
                errorItem.Logged = true;
            }
        }

        /// <summary>
        /// Sets the result.
        /// </summary>
        /// <param name="resultType">Type of the result.</param>
        public void SetResult(MigrationResultType resultType)
        {
            // FinishAtUTC is set here and later stamps every temp file name built by
            // UploadResults, so this must run before uploading.
            ResultType = resultType;
            FinishAtUTC = Configuration.UtcNow;
            if (logBuff != null)
            {
                // The buffer is moved into ResultLogs and cleared, so a later Log call starts a
                // new buffer and resets LogBuffIndex to zero.
                ResultLogs = logBuff.ToString();
                logBuff = null;
            }
            else
                ResultLogs = string.Empty;
        }

        /// <summary>
        /// Packs the finished log, staged database, SQL scripts, schema and report files, plus the
        /// JSON record for ExportFromSqlCe steps, into one zip and uploads it. Returns null on
        /// success, otherwise the first error; ResultPackageZip is set only when the upload
        /// succeeds.
        /// </summary>
        public async System.Threading.Tasks.Task<ResultItem> UploadResults()
        {
            // Without result logs nothing is zipped or uploaded, so SetResult must be called
            // first; an empty log returns an error item.
            if (!string.IsNullOrEmpty(ResultLogs))
            {
                List<System.IO.FileInfo> filesToZip = new List<System.IO.FileInfo>();
                // 1. create desc_file
                System.IO.FileInfo tempLogFileInfo = GetTempFinishedUTCFileInfo(DbMigrationFiles.ResultLogs, API.Utils.FileExt.log);
                if (tempLogFileInfo != null)
                {
                    System.IO.File.WriteAllText(tempLogFileInfo.FullName, ResultLogs);
                    filesToZip.Add(tempLogFileInfo);
                }
                // 2. stage_file
                string stagedbfile = Details.StageDbLocalURI;
                System.IO.FileInfo stagedbfileinfo;
                // Paths that are null or point at missing files are skipped, so the zip holds only
                // the files that exist.
                if (stagedbfile != null && (stagedbfileinfo = new System.IO.FileInfo(stagedbfile)) != null && stagedbfileinfo.Exists)
                {
                    filesToZip.Add(stagedbfileinfo);
                }
                // 2. export_file
                string sqlscriptsuri = Details.SQLScriptsFile;
                System.IO.FileInfo sqlscriptsfileinfo;
                if (sqlscriptsuri != null && (sqlscriptsfileinfo = new System.IO.FileInfo(sqlscriptsuri)) != null && sqlscriptsfileinfo.Exists)
                {
                    filesToZip.Add(sqlscriptsfileinfo);
                }
                string dbschemasfile = Details.DBSchemasFile;
                System.IO.FileInfo dbschemasfileinfo;
                if (dbschemasfile != null && (dbschemasfileinfo = new System.IO.FileInfo(dbschemasfile)) != null && dbschemasfileinfo.Exists)
                {
                    filesToZip.Add(dbschemasfileinfo);
                }
                string reportfile = Details.ReportFile;
                System.IO.FileInfo reportfileinfo;
                if (reportfile != null && (reportfileinfo = new System.IO.FileInfo(reportfile)) != null && reportfileinfo.Exists)
                {
                    filesToZip.Add(reportfileinfo);
                }
                // 4. record json
                System.IO.FileInfo tempRecordFileInfo;
                // Only export-from-SQL CE steps add a serialized copy of this record to the
                // package.
                if (StepType == MigrationStepType.ExportFromSqlCe)
                {
                    string record_text = this.ToDefaultString(true);
                    if (record_text != null && (tempRecordFileInfo = GetTempFinishedUTCFileInfo(DbMigrationFiles.Record, API.Utils.FileExt.json)) != null)
                    {
                        System.IO.File.WriteAllText(tempRecordFileInfo.FullName, record_text);
                        filesToZip.Add(tempRecordFileInfo);
                    }
                }
                // make zip file
                string tempZipFilename = GetTempFinishedUTCFilename(DbMigrationFiles.ResultPackageZip, API.Utils.FileExt.zip);
                Result res_zip =  API.Utils.Compress.CreateZipFile(filesToZip.SelectToArray(x => x.FullName), tempZipFilename);
                // Zip and upload failures return at once; ResultPackageZip keeps its previous
                // value.
                if (res_zip.HasErrors)
                    return res_zip.GetFirstError;
                Aws.AwsS3 awss3 = await Aws.AwsHelper.CreateS3ForOwner("tornevo-userobjects");
                Result<string> res_upload = await ConnSqlServer_Migration.UploadMigrationFiles(tempZipFilename, EntityId, awss3);
                if (res_upload.HasErrors)
                    return res_upload.GetFirstError;
                // The uploaded location is stored in ResultPackageZip, the field mapped to
                // dbmi_result_log.
                ResultPackageZip = res_upload.Object;
            }
            else
                return new ResultItem("No result logs to upload.", MessageVisibility.User, null, null, null, ResultItemKindEnum.Error);
            return null;
        }

        /// <summary>
        /// The file name is built from the enum's short description, FinishAtUTC and the
        /// lower-cased step name, so files from different steps and finish times do not clash.
        /// </summary>
        private System.IO.FileInfo GetTempFinishedUTCFileInfo(DbMigrationFiles file, API.Utils.FileExt fileext)
        => GetTempFinishedUTCFileInfo(API.Utils.EnumUtils.GetEnumAttrCommon(file).ShortDescription, fileext);
        private System.IO.FileInfo GetTempFinishedUTCFileInfo(string name, API.Utils.FileExt fileext)
        => ConnSqlServer_Migration.GetTempTimestampedFileInfo(FinishAtUTC, "_", fileext, name, stepTypeName.ToLower());

        private string GetTempFinishedUTCFilename(DbMigrationFiles file, API.Utils.FileExt fileext)
        => GetTempFinishedUTCFilename(API.Utils.EnumUtils.GetEnumAttrCommon(file).ShortDescription, fileext);
        private string GetTempFinishedUTCFilename(string name, API.Utils.FileExt fileext)
        => ConnSqlServer_Migration.GetTempTimestampedFilename(FinishAtUTC, "_", fileext, name, stepTypeName.ToLower());

        private string GetFinishedUTCFilename(string name, API.Utils.FileExt fileext)
        => GetTimestampedFilename(name, fileext, FinishAtUTC);
        private string GetTimestampedFilename(string name, API.Utils.FileExt fileext, DateTime? dt = null)
        {
            return ConnSqlServer_Migration.GetTimestampedFilename(dt, "_", fileext, name, stepTypeName.ToLower());
        }

        /// <summary>
        /// Saves the record.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <param name="insertNew">if set to <c>true</c> [insert new].</param>
        public DataChange SaveRecord(ConnBase conn, bool insertNew = true)
        {
            // Exceptions are caught and returned inside the DataChange rather than thrown,
            // including the null-connection case.
            DataChange result = new DataChange();
            try
            {
                if (conn == null)
                    throw new Exception("Connection is not set.");
                // With insertNew the code is reset to -1 so the save creates a new row instead of
                // updating the previous one.
                if (insertNew)
                    Code = -1;
                // A different connection replaces the global configuration connection before
                // saving, so the change stays in effect after this call.
                if (conn != Configuration.conn)
                    Configuration.Setup(null, null, conn);
                DataChange dataChange = Save(false, false, false, conn.GetCS());
                int newcode = -1;
                if (dataChange.Finished)
                {
                    newcode = dataChange.AffectedCode;
                }
                // Code changes only when the save finished; a failed save leaves the previous code
                // in place.
                if (dataChange.Finished)
                {
                    Code = newcode;
                }
                return dataChange;
            }
            catch (Exception ex)
            {
                result.AddException("Error saving migration record at " + conn?.DatabaseKind, ex, MessageVisibility.Internal);
                return result;
            }
        }
        /// <summary>
        /// LogBuffIndex counts the lines appended since the buffer was last created.
        /// </summary>
        public void Log(string logmessage)
        {
            if (logBuff == null)
            {
                logBuff = new StringBuilder();
                LogBuffIndex = 0;
            }
            logBuff.AppendLine(logmessage);
            LogBuffIndex++;
        }
        public DataMigrationDetails Details { get; set; }
        /// <summary>
        /// Sets the stage details.
        /// </summary>
        /// <param name="stagedb_file">The stage database file.</param>
        /// <param name="export_file">The export scripts file.</param>
        /// <param name="dbschemas_file">The database schemas file.</param>
        /// <param name="report_file">The report file.</param>
        public void SetStageDetails( string stagedb_file = null, string export_file = null, string dbschemas_file = null, string report_file = null)
        {
            if (stagedb_file != null)
                Details.StageDbLocalURI = stagedb_file;
            if (export_file != null)
                Details.SQLScriptsFile = export_file;
            if (dbschemas_file != null)
                Details.DBSchemasFile = dbschemas_file;
            if (report_file != null)
                Details.ReportFile = report_file;
        }
        public Result<string> GetExportedFile(DbMigrationFiles file)
        {
            Result<string> res = new Result<string>();
            // The first top-level file whose name starts with the enum's short description is
            // returned.
            if(ExtractedFolder!=null)
            {
                System.IO.DirectoryInfo dirinfo = new System.IO.DirectoryInfo(ExtractedFolder);
                if(dirinfo!=null && dirinfo.Exists)
                {
                    System.IO.FileInfo fi = dirinfo.GetFiles(file.CommonShortDescr()+"*", System.IO.SearchOption.TopDirectoryOnly).FirstOrDefault();
                    if(fi!=null && fi.Exists)
                    {
                        res.Object = fi.FullName;
                        return res;
                    }
                    else
                        res.AddError("Export file `"+file.CommonShortDescr()+ "*` not found in extracted folder: " + ExtractedFolder);
                }
            }
            res.AddError("Extracted folder does not exist or is empty: " + ExtractedFolder);
            return res;
        }

        public Result SetSourceDatasourcePassword(bool forceSet = false)
        {
            Result result = new Result();
            if (SourceDatasource == null)
            {
                result.AddError("Source datasource's connection string.");
                return result;
            }
            // The password is read from SourceDatasource as a SQL CE connection string and is
            // filled only once unless forceSet is true.
            if((SourceDatasourcePassword == null) || forceSet)
                SourceDatasourcePassword = new System.Data.SqlServerCe.SqlCeConnectionStringBuilder(SourceDatasource).Password;
            return result;
        }

        public Result<(string, string)> ExtraResultPackageZipParts() => ExtraPackageZipParts(ResultPackageZip);

        /// <summary>
        /// Splits a package URL into its two parts; null, unparsable or either part empty gives an
        /// error.
        /// </summary>
        public static Result<(string, string)> ExtraPackageZipParts(string resultPackageZip)
        {
            Result<(string, string)> res = new Result<(string, string)>();
            if (resultPackageZip == null)
                res.AddError("No result package zip file.");
            else
            {
                (string, string)? urlInfo = ORM.Model.FilesInfo.ExtractUrlInfo(resultPackageZip);
                if (urlInfo == null || API.Utils.TextUtils.IsEmpty(urlInfo.Value.Item2) || API.Utils.TextUtils.IsEmpty(urlInfo.Value.Item1))
                    res.AddError("Invalid result package zip file URL.");
                else
                    res.Object = (urlInfo.Value.Item1, urlInfo.Value.Item2);
            }
            return res;
        }

        public (string, string) GetGithubIssueLink()
        {
            // A link is built only for a positive integer issue number; otherwise the default
            // (null, null) tuple is returned.
            if (!API.Utils.TextUtils.IsEmpty(ReferenceIssue) && int.TryParse(ReferenceIssue, out int issueNo) && issueNo > 0)
                return ("#" + issueNo.ToString(), ORM.Github.GithubFileDetails.Default.GetWWWGithubIssues(issueNo));
            return default;
        }

        /// <summary>
        /// Gets or sets the user reg information.
        /// </summary>
        /// <value>
        /// The user reg information.
        /// </value>
        [Newtonsoft.Json.JsonIgnore]
        public tornevo.Core.Registration.UserRegInfoRemote UserRegInfo { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_code", ApiProvider = ORM.APIProviderEnum.PKey)]
        public override int Code { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TLK_DataMigration"/> is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if visible; otherwise, <c>false</c>.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_visible")]
        public override bool Visible { get; set; }
        /// <summary>
        /// Gets or sets the final identifier of the user.
        /// </summary>
        /// <value>
        /// The final identifier of the user.
        /// </value>
        [ORM.Model.ModelProperty("dbmi_userid")]
        [tornevo.Core.ORM.Model.Attributes.Common("Remote User Id", "Remote User Id")]
        public int FinalUserId { get; set; } = -1;
        /// <summary>
        /// Gets or sets the entity identifier.
        /// </summary>
        /// <value>
        /// The entity identifier.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes("dbmi_custid", "The user's data AFM")]
        public string EntityId { get; set; }
        /// <summary>
        /// Gets or sets the stage user identifier.
        /// </summary>
        /// <value>
        /// The stage user identifier.
        /// </value>
        public int StageUserId { get; set; } = -1;
        /// <summary>
        /// Gets or sets the version of the database.
        /// </summary>
        /// <value>
        /// The version of the database.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_version")]
        public string DBVersion { get; set; }
        /// <summary>
        /// Gets or sets the source datasource.
        /// </summary>
        /// <value>
        /// The source datasource.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_source")]
        public string SourceDatasource { get; set; }
        /// <summary>
        /// Gets or sets the type of the step.
        /// </summary>
        /// <value>
        /// The type of the step.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_source_type")]
        [tornevo.Core.ORM.Model.Attributes.Common("Βήμα διαδικασίας")]
        public MigrationStepType StepType { get; set; }
        /// <summary>
        /// Lower-cased, this is the suffix of every temp file name.
        /// </summary>
        private string stepTypeName
        {
            get => API.Utils.EnumUtils.GetEnumAttrCommon(this.StepType).ShortDescription;
        }
        /// <summary>
        /// Gets or sets the target datasource.
        /// </summary>
        /// <value>
        /// The target datasource.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_target")]
        public string TargetDatasource { get; set; }
        /// <summary>
        /// Gets or sets at UTC.
        /// </summary>
        /// <value>
        /// At UTC.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_ts_begin")]
        public DateTime BeginAtUTC { get; set; }
        /// <summary>
        /// Gets or sets at UTC.
        /// </summary>
        /// <value>
        /// At UTC.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_ts_finish")]
        public DateTime FinishAtUTC { get; set; }
        /// <summary>
        /// Gets or sets the type of the result.
        /// </summary>
        /// <value>
        /// The type of the result.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_result_type")]
        public MigrationResultType ResultType { get; set; }
        /// <summary>
        /// Gets or sets the result log.
        /// </summary>
        /// <value>
        /// The result log.
        /// </value>
        [tornevo.Core.ORM.Model.ModelAttributes(Field = "dbmi_result_log")]
        public string ResultPackageZip { get; set; }
        [tornevo.Core.ORM.Model.ModelProperty("dbmi_details_issue", Order = 80)]
        [tornevo.Core.ORM.Model.Attributes.Common("Σχετικό github issue #", "Σχετικό gihub issue #")]
        public string ReferenceIssue { get; set; }
        public string ExportScriptStats { get; set; }
        /// <summary>
        /// Gets the import information.
        /// </summary>
        /// <value>
        /// The import information.
        /// </value>
        public ImportDbFromScriptInfo ImportInfo { get => Details?.ImportInfo; }

        [tornevo.Core.ORM.Model.ModelProperty("dbmi_details_exclude", Order = 100)]
        [tornevo.Core.ORM.Model.Attributes.Common("Εξαίρεση οντοτήτων", "Εξαίρεση οντοτήτων")]
        public ExcludeEntityEnum ExcludeEntity { get; set; }
        [tornevo.Core.ORM.Model.ModelProperty("dbmi_details_savebalances", Order = 110)]
        [tornevo.Core.ORM.Model.Attributes.Common("Υπολογισμός υπολοίπων συναλλασσόμενων", "Υπολογισμός υπολοίπων συναλλασσόμενων")]
        public bool SaveCustomerBalances { get; set; }
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        public string LastName { get; set; }
        /// <summary>
        /// Gets or sets the environment.
        /// </summary>
        /// <value>
        /// The environment.
        /// </value>
        public API.ProductKeys.RemoteEnvEnum Environment { get; set; }
        /// <summary>
        /// Gets the source datasource password.
        /// </summary>
        /// <value>
        /// The source datasource password.
        /// </value>
        [Newtonsoft.Json.JsonIgnore]
        public string SourceDatasourcePassword { get; internal set; }
        /// <summary>
        /// Gets or sets the extracted folder.
        /// </summary>
        /// <value>
        /// The extracted folder.
        /// </value>
        public string ExtractedFolder { get; set; }
        /// <summary>
        /// Gets the files finished.
        /// </summary>
        /// <value>
        /// The files finished.
        /// </value>
        public int FilesFinished { get; internal set; }
        /// <summary>
        /// Gets a value indicating whether [last inserted record is set].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [last inserted record is set]; otherwise, <c>false</c>.
        /// </value>
        public bool LastInsertedRecordIsSet { get => !string.IsNullOrEmpty(Details?.LastInsertedRecordTable) && Details.LastInsertedRecordSourceId > 0; }
    }
}
