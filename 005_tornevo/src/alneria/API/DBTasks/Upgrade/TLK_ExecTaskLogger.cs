using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.PersistentData;
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace alneria.API.DBTasks.Upgrade
{
    public static class TLK_ExecTaskLogger
    {
        /// <summary>
        /// Logs the initialization of a task with the provided upgrade attribute, action, upgrade kind, connection
        /// string, and task description, handling versioning and validation of permitted save states.
        /// </summary>
        /// <param name="upgradeAttribute">The upgrade attribute containing task information, including the description and version.</param>
        /// <param name="methodAction">Method action delegate to execute.</param>
        /// <param name="upgradeKinds">An array of upgrade kinds; updates can be saved only when it is empty or does not contain `UpgradeKind.SingleFile_SourceDb`.</param>
        /// <param name="connectionString">Optional database connection string to use for the task.</param>
        /// <param name="taskDescription">Description of the task; overrides the description in the upgrade attribute if provided.</param>
        public static Result<tornevo.Core.ORM.Model.TLK_ExecTask> LogTaskInit(UpgradeDbAttribute upgradeAttribute, Action<string> methodAction, UpgradeKind[] upgradeKinds, string connectionString = null, string taskDescription = null)
        {
            var res = new Result<tornevo.Core.ORM.Model.TLK_ExecTask>();
            // Saving is refused only when SingleFile_SourceDb is among the kinds; a null or empty
            // array allows it.
            var canSaveUpdates = !upgradeKinds.HasAny(true) || !upgradeKinds.Contains(UpgradeKind.SingleFile_SourceDb);
            // An explicit description wins over the attribute's, so an attribute with no
            // description is still accepted when one is passed in.
            taskDescription ??= upgradeAttribute?.Description;
            // Checked before the attribute null check, so a null attribute with no description
            // reports the description error.
            if (taskDescription.IsEmpty())
            {
                res.AddError("Invalid task description or attribute.");
                return res;
            }
            if (upgradeAttribute == null)
            {
                res.AddError("Invalid upgrade attribute.");
                return res;
            }
            if (methodAction == null)
            {
                res.AddError("Invalid action delegate.");
                return res;
            }
            try
            {
                // A version that fails to parse returns an error without creating or resuming any
                // record.
                if(tornevo.Core.ORM.Model.TLK_ExecTask.TryParseVersion(upgradeAttribute.Version,out short major, out short minor, out short revision))
                {
                    var task = FindTask(taskDescription, major, minor, revision);
                    // An existing record is resumed only for major versions below 9; from 9 up a
                    // new record is always created, so finished steps are not blocked there.
                    if (task != null && major < 9)
                    {
                        // A step already Completed is never rerun here; the caller gets an error
                        // and no task object.
                        if (task.ExecStatus == LogTaskStatus.Completed)
                        {
                            res.AddError($"Task '{task.TaskName}' " +
                                $"for version '{task.GetVersionString()}' " +
                                $"has already been completed at {task.ExecFinish}. " +
                                $"You should handle this manually.");
                            return res;
                        }
                        // A resumed record keeps its stored connection string unless a non-empty
                        // one is given.
                        task.ChangeToInitStatus();
                        if (!connectionString.IsEmpty())
                            task.ConnectionString = connectionString;
                        res.Object = task;
                    }
                    else
                    {
                        res.Object = new TLK_ExecTask(upgradeAttribute, methodAction, taskDescription)
                        {
                            VersionMajor = major,
                            VersionMinor = minor,
                            VersionRevision = revision,
                        };
                        res.Object.ConnectionString = connectionString;
                    }
                }
                else
                {
                    res.AddError("Invalid version format.");
                    return res;
                }
                if (res.Object != null)
                {
                    // The configured database version takes precedence; the step's own version is
                    // used only when the configuration has none.
                    res.Object.CanSaveUpdates = canSaveUpdates && IsValidVersionToSave(tornevo.Core.Configuration.DatabaseVersion ?? res.Object.GetVersionString());
                    // Applied to both resumed and new records, so init status is set again after
                    // CanSaveUpdates.
                    res.Object.ChangeToInitStatus();
                }
                return res;
            }
            catch (Exception ex)
            {
                // Any failure, including in the lookup or version check, comes back as an error in
                // the result rather than a thrown exception.
                res.AddException(ex);
                return res;
            }
        }

        // publish minimum version
        private static readonly string MinimumPublishVersion = "2.05.76";

        /// <summary>
        /// Determines whether the specified database version is valid for saving by comparing it against the minimum publish version.
        /// </summary>
        /// <param name="databaseVersion">The current database version to check against the minimum version.</param>
        public static bool IsValidVersionToSave(string databaseVersion)
        {
            // Ordinal string comparison, not numeric: "2.05.8" ranks above "2.05.76", and "2.5.80"
            // above "2.05.76" because '5' > '0'. Versions must keep the same zero-padded shape to
            // compare correctly. A null version throws.
            return (databaseVersion.CompareTo(MinimumPublishVersion) >= 0);
        }

        /// <summary>
        /// Updates the status of a logged task and provides feedback on the operation.
        /// </summary>
        /// <param name="task">The task to be updated.</param>
        /// <param name="status">The new status of the task, if any.</param>
        /// <param name="resTask">A result object that encapsulates the operation's outcome and any associated messages.</param>
        /// <param name="description">An optional description to update the task's name if not empty.</param>
        public static Result LogTaskUpdate(this tornevo.Core.ORM.Model.TLK_ExecTask task, LogTaskStatus? status = null, Result resTask = null, string description = null)
        {
            // When a result is passed in, messages are added to that same object and it is
            // returned.
            var res = resTask ?? new Result();
            var resStatus = resTask?.Status;
            if (!description.IsEmpty())
                task.TaskName = description;
            // Errors in the passed result override any requested status with Failed.
            if (resTask?.HasErrors == true)
                status = LogTaskStatus.Failed;
            if (status != null)
            {
                switch (status)
                {
                    case var _ when status == LogTaskStatus.Completed || status == LogTaskStatus.Failed:
                        // The message is the first error, or else the result's status text; both
                        // may be null.
                        res.Check(task.ChangeToCompleteStatus(status.Value, resStatus, reason: resTask?.GetFirst(ResultItemKindEnum.Error)?.Message ?? resStatus?.ToString()));
                        break;
                    // Other statuses, such as init, fall through and only the name change is
                    // applied.
                    case var _ when status == LogTaskStatus.Started || status == LogTaskStatus.Starting:
                        res.Check(task.ChangeToStartStatus(status.Value, resStatus, reason: resTask?.GetFirst(ResultItemKindEnum.Error)?.Message ?? resStatus?.ToString()));
                        break;
                }
            }
            return res;
        }
        /// <summary>
        /// Looks up the specified database upgrade task for the given version.
        /// </summary>
        /// <param name="taskName">The name of the task to update.</param>
        /// <param name="version">The version of the task.</param>
        /// <param name="connectionString">The connection string to the database where the task is stored.</param>
        public static void UpdateTaskStatusToRunning(string taskName, string version, string connectionString)
        {
            // A missing name or version is ignored silently, as is an unparsable version or no
            // matching record.
            if (string.IsNullOrEmpty(taskName) || string.IsNullOrEmpty(version))
                return;

            try
            {
                // Parse version components
                if (!tornevo.Core.ORM.Model.TLK_ExecTask.TryParseVersion(version, out short major, out short minor, out short revision))
                {
                    return;
                }

                // Find the task for this version
                var task = FindTask(taskName, major, minor, revision);
                // A found record is not changed here; the method only looks it up.
                if (task == null)
                    return;
            }
            catch (Exception ex)
            {
                // Log any errors but don't propagate - this is a non-critical operation
                System.Diagnostics.Debug.WriteLine($"Error updating task status: {ex.Message}");
            }
        }
        private static TLK_ExecTask FindTask(string taskName, short major, short minor, short revision)
        {
            try
            {
                // Find by name and version
                var tasks = ObjectListsExtension.GetUpgradeTasksForVersion(
                    tornevo.Core.ORM.Model.TLK_ExecTask.GetVersionString(major, minor, revision), taskName,  false);

                // Take the most recently updated task
                var task = tasks
                    .OrderByDescending(x => x.UpdatedAt)
                    .ThenByDescending(x => x.CreatedAt)
                    .FirstOrDefault();

                return task;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// Retrieves the UpgradeDbAttribute applied to the specified method.
        /// </summary>
        /// <param name="method">The method to inspect for the UpgradeDbAttribute.</param>
        /// <returns>The UpgradeDbAttribute associated with the method, or null if not found.</returns>
        public static UpgradeDbAttribute GetUpgradeAttributeFromMethod(MethodInfo method)
        {
            if (method == null)
                return null;

            // Get the UpgradeDbAttribute from the method
            var attr = method.GetCustomAttributes(typeof(UpgradeDbAttribute), false)
                .FirstOrDefault() as UpgradeDbAttribute;

            return attr;
        }
    }
}
