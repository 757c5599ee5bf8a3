/*
 * Caches TLK_ExecTask rows in a static list that loads lazily and is shared by all callers. The
 * list is read only when the TLK_ExecTasks table exists, and a failed read leaves an empty list
 * instead of null. AddOrReplace edits just this in-memory list, and GetUpgradeTasksForVersion
 * filters it by a parsed version and optional task name.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API.Utils;

namespace tornevo.Core.PersistentData
{
    public static class ObjectListsExtension
    {
        #region TLK_ExecTasks

        static List<TLK_ExecTask> _upgradeTasks;

        public static List<TLK_ExecTask> UpgradeTasks
        {
            get {
                if (_upgradeTasks == null)
                    LoadTLK_ExecTasks();
                return _upgradeTasks;
            }
        }

        /// <summary>
        /// Returns true when GetTable finds the TLK_ExecTasks table, that is when GetTable returns
        /// a non-null value.
        /// </summary>
        public static bool IsVersionValid()
        {
            return Configuration.conn.GetTable("TLK_ExecTasks") != null;
        }

        /// <summary>
        /// Errors are logged and swallowed, leaving an empty list, so the result is never null.
        /// </summary>
        public static List<TLK_ExecTask> LoadTLK_ExecTasks(bool forceReload = false)
        {
            if (_upgradeTasks == null || forceReload)
            {
                try {
                    if (IsVersionValid())
                        _upgradeTasks = Configuration.conn.ORMListObject<TLK_ExecTask>().ToList();
                    else 
                        _upgradeTasks = new List<TLK_ExecTask>();
                }
                catch (Exception E) {
                    Log.Exc("Error loading TLK_ExecTasks: " + E.Message, E);
                    _upgradeTasks = new List<TLK_ExecTask>();
                }
            }
            return _upgradeTasks;
        }

        public static void ResetTLK_ExecTasks()
        {
            _upgradeTasks = null;
        }

        public static bool AddOrReplace(this TLK_ExecTask task)
        {
            if (task == null)
                return false;

            if (_upgradeTasks == null)
                LoadTLK_ExecTasks();

            // Entries match on task name and major, minor and revision numbers, and on code unless
            // either code is zero or negative; a new task with code 0 therefore matches a stored
            // task with the same name and version.
            var found = _upgradeTasks.Where(x => (task.Code <= 0 || x.Code <= 0 || x.Code == task.Code) && (x.TaskName == task.TaskName && x.VersionMajor == task.VersionMajor && x.VersionMinor == task.VersionMinor) && x.VersionRevision == task.VersionRevision).ToList();

            if (found.Count == 0) {
                _upgradeTasks.Add(task); return true;
            } else if (found.Count == 1) {
                var oldTask = found[0];
                // The replacement goes to the end of the list instead of the old entry's position.
                _upgradeTasks.Remove(oldTask);
                _upgradeTasks.Add(task); return true;
            } else if (found.Count > 1) {
                throw new Exception("Multiple matching TLK_ExecTask entries found.");
            }
            return false;
        }

        public static List<TLK_ExecTask> GetUpgradeTasksForVersion(string version, string taskName, bool forceReload = false)
        {
            // An unparseable version yields an empty list without loading anything.
            if (!TLK_ExecTask.TryParseVersion(version, out short major, out short minor, out short revision))
                return new List<TLK_ExecTask>();

            if (forceReload || _upgradeTasks == null)
                LoadTLK_ExecTasks(forceReload);

            return _upgradeTasks.Where(t => t.VersionMajor == major && t.VersionMinor == minor && t.VersionRevision == revision
            && (taskName.IsEmpty() || t.TaskName == taskName)).ToList();
        }
        #endregion
    }
}
