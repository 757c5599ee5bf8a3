/*
 * Represents one database upgrade task as a TLK_ExecTasks row. It holds the task's version split
 * into major, minor and revision, its kind, and the begin, finish, status and reason of its run. A
 * task built from an UpgradeDbAttribute takes its version and kind from it and may carry an
 * action; one built from a row is filled by the base class. Progress goes through ChangeStatus,
 * which validates the transition and then stamps times in UTC. The internal ChangeTo methods wrap
 * ChangeStatus and persist through SaveTask, which writes to the database only when CanSaveUpdates
 * is set.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM.Model.Logging;
using System;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "TLK_ExecTasks", 
                     IsApiProviderReady = true)]
    public class TLK_ExecTask : ORMObjectSave
    {
        public TLK_ExecTask()
        {
            this.Code = -1;
        }

        public TLK_ExecTask(UpgradeDbAttribute upgradeDbAttribute,
                            Action<string> methodAction = null,
                            string description = null) : this()
        {
            // These defaults exist for the out arguments; they are used only after a successful
            // parse.
            short major = 0, minor = 0, revision = 0;
            if (upgradeDbAttribute == null)
            {
                throw new ArgumentNullException(nameof(upgradeDbAttribute));
            }
            // The attribute needs both a parseable three-part version and a kind; anything else
            // throws instead of leaving a half-filled task.
            if (upgradeDbAttribute.Version is { } vs && TryParseVersion(vs, out major, out minor, out revision)
                && upgradeDbAttribute.Kind is { } kind)
            {
                this.MethodAction = methodAction;
                this.TaskAttribute = upgradeDbAttribute;
                this.TaskKind = kind;
                this.VersionMajor = major;
                this.VersionMinor = minor;
                this.VersionRevision = revision;
                this.TaskName = description;
            }
            else
            {
                throw new ArgumentException("Invalid upgradeDbAttribute. Version or Kind is not set, or version cannot be parsed.");
            }
        }

        public TLK_ExecTask(Dict row) : base(row, null, true) { }
        public TLK_ExecTask(System.Data.DataRow row) : base(row, null, true) { }

        /// <summary>
        /// Left empty on purpose: the task has no child records to load.
        /// </summary>
        public override void LoadChildren(bool ondemand)
        {
        }

        [ModelAttributes(Field = "exta_code", 
                         ApiProvider = APIProviderEnum.PKey)]
        public override int Code { get; set; }

        [ModelAttributes(Field = "exta_visible", 
                         ApiProvider = APIProviderEnum.No)]
        public override bool Visible { get; set; }

        #region Upgrades
        [ModelAttributes(Field = "exta_version_major")]
        public Int16 VersionMajor { get; set; }

        [ModelAttributes(Field = "exta_version_minor")]
        public Int16 VersionMinor { get; set; }

        [ModelAttributes(Field = "exta_version_revision")]
        public Int16 VersionRevision { get; set; }

        [ModelAttributes(Field = "exta_task_name")]
        public string TaskName { get; set; }

        [ModelAttributes(Field = "exta_task_kind")]
        public UpgradeKind TaskKind { get; set; }

        [ModelAttributes(Field = "exta_exec_begin")]
        public DateTime? ExecBegin { get; set; } = null;

        [ModelAttributes(Field = "exta_exec_finish")]
        public DateTime? ExecFinish { get; set; } = null;

        [ModelAttributes(Field = "exta_exec_status")]
        public LogTaskStatus ExecStatus { get; set; }

        [ModelAttributes(Field = "exta_exec_result")]
        public ResultStatus ExecResult { get; set; }

        [ModelAttributes(Field = "exta_exec_reason")]
        public string ExecReason { get; set; }
        #endregion

        [ModelAttributes(Field = "exta_created")]
        public override DateTime? CreatedAt { get; set; }

        [ModelAttributes(Field = "exta_updated")]
        public override DateTime? UpdatedAt { get; protected set; }

        //
        // NOT IN DATABASE
        //

        /// <summary>
        /// Upgrade Task attribute
        /// </summary>
        public UpgradeDbAttribute TaskAttribute { get; internal set; }

        /// <summary>
        /// Action to execute when upgrade is triggered.
        /// </summary>
        public Action<string> MethodAction { get; internal set; }

        /// <summary>
        /// Connection string.
        /// </summary>
        public string ConnectionString { get; internal set; }

        /// <summary>
        /// Indicates whether we can perform a data save of the object.
        /// </summary>
        public bool CanSaveUpdates { get; internal set; }

        public UpgradeKind GetTaskKind()
        {
            return this.TaskKind;
        }

        public void SetTaskKind(UpgradeKind kind)
        {
            this.TaskKind = kind;
        }

        public LogTaskStatus GetExecStatus()
        {
            return this.ExecStatus;
        }

        public Result ChangeStatus(LogTaskStatus newstatus, ResultStatus? newresult, string reason)
        {
            Result ret = new Result();

            // Check records a non-null ResultItem as an error, so a rejected transition returns
            // before any field changes.
            if (!ret.Check(this.ValidateStatusChange(newstatus, newresult, reason)))
                return ret;

            if (newstatus == LogTaskStatus.Started
                || newstatus == LogTaskStatus.Starting)
            {
                // A Starting request is stored as Started. A start clears the previous finish time
                // and stamps a new UTC begin time.
                newstatus = LogTaskStatus.Started;
                this.ExecFinish = null;
                this.ExecBegin = Configuration.UtcNow;
            }
            else if (newstatus == LogTaskStatus.Completed)
            {
                // Completed and Failed both stamp the finish time; other statuses leave the times
                // untouched.
                this.ExecFinish = Configuration.UtcNow;
            }
            else if (newstatus == LogTaskStatus.Failed)
            {
                this.ExecFinish = Configuration.UtcNow;
            }

            this.ExecStatus = newstatus;
            this.ExecReason = reason;
            return ret;
        }

        private ResultItem ValidateStatusChange(LogTaskStatus newstatus, ResultStatus? newresult, string reason)
        {
            // Transition rules: a started or completed task cannot start again, only a Started or
            // Running task can complete or fail, and failing needs a reason. A null result means
            // the change is allowed.
            if (newstatus == LogTaskStatus.Started
                && (this.ExecStatus == LogTaskStatus.Started || this.ExecStatus == LogTaskStatus.Completed)
                )
            {
                return new ResultItem("Cannot start task that is already started or completed.");
            }
            else if (newstatus == LogTaskStatus.Completed
                && (this.ExecStatus != LogTaskStatus.Started && this.ExecStatus != LogTaskStatus.Running)
                )
            {
                return new ResultItem("Cannot complete task that is not started or running.");
            }
            else if (newstatus == LogTaskStatus.Failed
                && (this.ExecStatus != LogTaskStatus.Started && this.ExecStatus != LogTaskStatus.Running)
                )
            {
                return new ResultItem("Cannot fail task that is not started or running.");
            }
            else if (newstatus == LogTaskStatus.Failed
                && string.IsNullOrEmpty(reason)
                )
            {
                return new ResultItem("Reason must be provided when failing a task.");
            }
            else
                return null;
        }

        /// <summary>
        /// Gets a string in major.minor.revision format.
        /// </summary>
        /// <returns>Version in major.minor.revision format.</returns>
        public string GetVersionString()
        {
            return GetVersionString(this.VersionMajor, this.VersionMinor, this.VersionRevision);
        }

        /// <summary>
        /// Gets a string in major.minor.revision format.
        /// </summary>
        /// <returns>Version in major.minor.revision format.</returns>
        public static string GetVersionString(Int16 major, Int16 minor, Int16 revision)
        {
            // Pads minor and revision to two digits, so 1, 2, 3 gives 1.02.03; TryParseVersion
            // reads that text back as 1, 2, 3.
            return $"{major:D1}.{minor:D2}.{revision:D2}";
        }

        public static bool TryParseVersion(string versionStr, out short major, out short minor, out short revision)
        {
            major = 0;
            minor = 0;
            revision = 0;

            if (string.IsNullOrEmpty(versionStr))
                return false;

            var versionParts = versionStr.Split('.');
            if (versionParts.Length != 3)
                return false;

            // The && chain stops at the first bad part, which leaves the later outputs at 0.
            return short.TryParse(versionParts[0], out major) &&
                   short.TryParse(versionParts[1], out minor) &&
                   short.TryParse(versionParts[2], out revision);
        }




        #region EXECUTION OF TASK
        internal Result ChangeToInitStatus()
        {
            // Housekeeping
            this.ExecFinish = null;
            this.ExecBegin = null;
            this.ExecReason = null;

            // NotStarted passes validation from any status and stamps no times, so after the
            // fields above are cleared this resets the task.
            Result ret = this.ChangeStatus(LogTaskStatus.NotStarted, null, null);
            if (ret.HasErrors)
                return ret;

            ret.Check(this.SaveTask());

            return ret;
        }

        internal Result ChangeToCompleteStatus(LogTaskStatus status, ResultStatus? result = null, string reason = null)
        {
            this.ExecFinish = Configuration.UtcNow;
            // The target status comes only from result: Success completes the task, and any other
            // or null result fails it, which then needs a reason.
            Result ret = this.ChangeStatus(result == ResultStatus.Success ? LogTaskStatus.Completed : LogTaskStatus.Failed, result, reason);
            if (ret.HasErrors)
                return ret;

            ret.Check(this.SaveTask());

            return ret;
        }

        internal Result ChangeToStartStatus(LogTaskStatus status, ResultStatus? result = null, string reason = null)
        {
            this.ExecFinish = null;
            // Passes the status as given, so ChangeStatus stores a Starting request as Started.
            Result ret = this.ChangeStatus(status, null, reason);
            if (ret.HasErrors)
                return ret;

            ret.Check(this.SaveTask());

            return ret;
        }
        #endregion EXECUTION OF TASK

        public Result SaveTask(bool createnew = true)
        {
            Result ret = new Result();
            if (this.CanSaveUpdates)
            {
                // While the status is Starting or Running, nothing is written and only a warning
                // is returned.
                if (this.ExecStatus == LogTaskStatus.Running
                    || this.ExecStatus == LogTaskStatus.Starting
                    )
                {
                    ret.AddWarning("Skipping save while task is starting or running.");
                    return ret;
                }

                // With createnew, Code goes back to -1, the value the constructors use for a
                // record not yet saved, before SaveChanges runs.
                if (createnew)
                    this.Code = -1;

                var dc = this.SaveChanges();

                if (ret.Check(dc).HasErrors)
                    return ret;
            }
            else
            {
                // Without CanSaveUpdates, the task is added to or replaced in
                // ObjectListsExtension's list, and a warning is returned instead of a database
                // write.
                var success = tornevo.Core.PersistentData.ObjectListsExtension.AddOrReplace(this);

                ret.AddWarning("Cannot save updates to TLKUpgradeTask unless CanSaveUpdates is true.");
            }

            return ret;
        }
    }

} // namespace tornevo.Core.ORM.Model
