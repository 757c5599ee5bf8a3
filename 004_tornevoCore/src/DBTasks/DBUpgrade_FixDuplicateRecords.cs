/*
 * Finds rows in the `OptionsItemValue` table that share an `OptionsItemId` and, under the `Oldest`
 * strategy, deletes all but the lowest-Code row of each group. `FixOptionsItemValues` loads every
 * row and groups them by that id. It wraps each group of two or more in a `DuplicateRecordsInfo`
 * holding the table metadata and the (Code, value) pairs. `FixDuplicateRecords` logs and walks
 * those groups, calling `ProcessGroupRecords` with a delete callback bound to the connection and
 * metadata. One `Result` collects every outcome, and the first group that reports errors stops the
 * run.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using alneria.Connectivity;

namespace tornevo.Core.DBTasks
{
    public static class DBUpgrade_FixDuplicateRecords
    {
        public static Result FixOptionsItemValues(ConnBase conn, KeepDuplicateStategy strategy)
        {
            Result res = new();
            // Only single-file connections are handled; for any other connection an empty `Result`
            // is returned and nothing is logged.
            if (conn.IsConnSingleFile)
            {
                Log.WriteLine("Checking for duplicate records in `OptionsItemValue` table, using `OptionsItemId` value as key.");

                var allOptions = conn.ORMListObject<OptionsItemValue>();

                // Example: rows with `OptionsItemId` 7 at Codes 3 and 9 form one group, while id 8
                // with a single row is filtered out.
                var duplicateGroups = allOptions
                    .GroupBy(o => o.OptionsItemId)
                    .Where(g => g.Count() > 1);

                if (duplicateGroups.Count() > 0)
                {
                    var dbm = ORMObject.GetDBMetadata<OptionsItemValue>();

                    // Each group becomes one record whose key is the shared `OptionsItemId`,
                    // carrying the group's rows as (Code, `_Value`) pairs.
                    var duplicates = duplicateGroups.Select(g => new DuplicateRecordsInfo<Int32, string>(dbm,
                        g.Key,
                        g.SelectToList(x => (x.Code, x._Value))
                        )).ToList();

                    var ret = FixDuplicateRecords<Int32, string>(conn, strategy, duplicates);

                    res.Check(ret, null);
                }
            }
            return res;
        }

        /// <summary>
        /// `Count` is taken from the list when the struct is built, so later changes to `Records`
        /// don't update it.
        /// </summary>
        private struct DuplicateRecordsInfo<TKey, TValue> where TKey : notnull
        {
            public DuplicateRecordsInfo(DBMetadata dbm,
                TKey key,
                List<(int Code, TValue Value)> records)
            {
                this.DBMetadata = dbm;
                this.Key = key;
                this.Count = records.Count;
                this.Records = records;
            }

            public DBMetadata DBMetadata { get; }
            public TKey Key { get; }
            public int Count { get; }
            public List<(int Code, TValue Value)> Records { get; }
        }

        /// <summary>
        /// `allowRemote` defaults to false, so a caller must opt in to run against a connection
        /// that isn't single-file. Every group is assumed to belong to the table of the first
        /// group, whose metadata drives all deletes.
        /// </summary>
        private static Result FixDuplicateRecords<TKey, TValue>(ConnBase conn, KeepDuplicateStategy strategy, List<DuplicateRecordsInfo<TKey, TValue>> duplicates, bool allowRemote = false) where TKey : notnull
        {
            Result res = new();

            if (allowRemote || conn.IsConnSingleFile)
            {
                if (duplicates.Count > 0)
                {
                    DBMetadata dbm = duplicates.First().DBMetadata;
                    var tableName = dbm.Table;
                    Log.WriteLine($"Found {duplicates.Count} duplicated OptionsItemId in {tableName} table");

                    Log.WriteLine($@"Applying strategy `{strategy}`");
                    foreach (var group in duplicates)
                    {
                        // The lambda captures the connection and metadata, so
                        // `ProcessGroupRecords` only supplies the Code to remove.
                        var r = res.Check(ProcessGroupRecords(group, strategy, delCode => DeleteHandler(delCode, conn, dbm)));
                        // When the check reports errors, later groups are skipped and the
                        // accumulated result is logged and returned.
                        if (r.HasErrors)
                        {
                            Log.WriteLine("Aborting further processing due to errors.");
                            Log.WriteResult(res);
                            return res;
                        }
                    }
                }
                else
                {
                    Log.WriteLine("No duplicate records found.");
                }
            }
            else
            {
                Log.WriteLine($"Not allowed for remote server database.");
            }

            return res;
        }

        /// <summary>
        /// Deletes the single row with the given Code and turns any exception into a `DataChange`
        /// that carries it, so callers see an error result instead of a throw.
        /// </summary>
        private static DataChange DeleteHandler(int delCode, ConnBase conn, DBMetadata dbm)
        {
            try
            {
                string cs = conn.GetCS(false);

                var ret = conn.DeleteAll(dbm, delCode, true);
                return ret;
            }
            catch (Exception ex)
            {
                DataChange dc = new();
                dc.AddException(ex, "DeleteHandler");
                return dc;
            }
        }
        /// <summary>
        /// Only `Oldest` changes data; `None` just logs, and any other strategy value falls through
        /// doing nothing.
        /// </summary>
        private static Result ProcessGroupRecords<TKey, TValue>(DuplicateRecordsInfo<TKey, TValue> group, KeepDuplicateStategy strategy, Func<int, DataChange> deleteHandler)
            where TKey : notnull
        {
            Result res = new();

            Log.WriteLine($"Duplicate Records Count: {group.Count}, " +
                        $"Common value: {group.Key}, " +
                        $"Codes: {group.Records.Select(x => x.Code).ToText()}");

            switch (strategy)
            {
                case KeepDuplicateStategy.None:

                    Log.WriteLine("No action taken.");
                    break;

                case KeepDuplicateStategy.Oldest:

                    // The lowest Code counts as the oldest: for Codes 9, 3 and 14, Code 3 is kept
                    // and 9 and 14 are deleted.
                    var toKeep = (group.Records.OrderBy(x => x.Code)).First();
                    var toDelete = group.Records.Where(x => x.Code != toKeep.Code).ToList();

                    Log.WriteLine($"Keeping Code: {toKeep.Code}, Value: {toKeep.Value}");

                    foreach (var record in toDelete)
                    {
                        Log.WriteLine($"Deleting Code: {record.Code}, Value: {record.Value}");
                        var delete = deleteHandler(record.Code);

                        // The first failed delete ends the method at once, leaving the group's
                        // remaining duplicates in place.
                        if (res.Check(delete).HasErrors)
                        {
                            return res;
                        }
                        else
                        {
                            Log.WriteLine($"Deleted Code: {record.Code}");
                        }
                    }

                    break;
                default:

                    break;
            }

            return res;
        }
    }
}
