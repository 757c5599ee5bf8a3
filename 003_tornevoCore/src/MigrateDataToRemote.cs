/*
 * Copies rows from a local database to a remote one, handling a table's foreign-key parent tables
 * first so that referenced rows already exist remotely when dependants are inserted. Tables not
 * listed in usertables are not copied: their remote rows, joined into strings, are checked against
 * the local rows, and the remote data is cached in statictables. The finished list, the two
 * connection strings and the ConnSql.RemoteDB flag are static state shared by every recursive
 * call. For each user table, the rows go to the remote database in one transaction. Each row keeps
 * its old key in a {pk}_old column, and its foreign keys are remapped to the remote keys.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Linq;
using tornevo.Core.Sql;
using alneria.Connectivity;
using static tornevo.Core.Sql.ConnContext;
using tornevo.Core.ORM;

namespace tornevo.Core
{
	public static class MigrateDataToRemote
	{
		/// <summary>
		/// Pairs of table name and primary-key column for the tables that are really copied.
		/// </summary>
		private static List<KeyValuePair<string, string>> usertables = new List<KeyValuePair<string, string>>();
		/// <summary>
		/// Tables already handled or to be skipped; copied tables are appended so that recursion
		/// does not copy them twice.
		/// </summary>
		private static List<string> finished = new List<string>() { "Users", "VoucherCopies", "Backups" };
		private static Dictionary<string, Dict[]> statictables = new Dictionary<string, Dict[]>();



		private static string cstring_local = null;
		private static string cstring_remote = null;



		public static void DoTables(KeyValuePair<string, string> t, bool internalrecordsalso = false)
		{
			var table = t.Key;
			var pk = t.Value;
			Log.WriteLine($"Table: {table}", true);
			if (finished.ContainsNoCase(table))
			{
				Log.WriteLine($"Bypassing {table}", true);
				return;
			}
			// Any table outside usertables is only compared, never copied.
			if (!usertables.Any(p => p.Key == table))
			{
				if (!statictables.ContainsKey(table))
				{
					ConnSql.RemoteDB = true;
					var data1 = Configuration.conn.SelectLocalRecords(table, null, null, null, cstring_remote);
					ConnSql.RemoteDB = false;
					var data2 = Configuration.conn.SelectLocalRecords(table, null, null, null, cstring_local);
					var dif1 = data1.Select(p => string.Join("-", p));
					var dif2 = data2.Select(p => string.Join("-", p));
					var dif = dif1.Except(dif2).ToList();
					// Throws if any remote row has no identical local row, e.g. a remote row
					// "1-EUR" against a local "1-USD".
					if (dif.Count > 0) throw new Exception();
					statictables.Add(table, data1);
				}
				return;
			}
			// Copy dependent tables first
			var tables1 = Configuration.conn.SelectLocalRecords("Tables_FK", $"FK_table = '{table}'");
			foreach (var d in tables1)
			{
				DoTables(new KeyValuePair<string, string>((string)d["PK_table"], (string)d["PK_column"]));
			}
			// Keeps only relations whose parent is a user table; a KeyValuePair default has a null
			// Key, so other parents are dropped and their foreign-key values pass through
			// unchanged.
			var tables = tables1.Where(p => usertables.FirstOrDefault(k => k.Key == (string)p["PK_table"]).Key != null);

			// Get Records
			ConnSql.RemoteDB = false;
			// The visibility column is derived from the key name, e.g. "cust_code" gives
			// "cust_visible = 1". With internalrecordsalso true, rows whose key is below
			// GetMaxInternalCode are dropped; otherwise all visible rows are kept.
			var records = Configuration.conn.SelectLocalRecords(table, $"{pk.Replace("_code", "_visible")} = 1", null, null, cstring_local).Where(p => !internalrecordsalso || !((int)p[pk] < ConnBase.GetMaxInternalCode(null))).ToList();
			var recordscount = records.Count();





			// Select from remote
			ConnSql.RemoteDB = true;
			// A remote row with an int user_id marks the table as already migrated, so the table
			// is added to finished and skipped.
			var checkdata = Configuration.conn.SelectLocalRecords(table, null, null, null, cstring_remote, true).Where(p => p["user_id"] is int);
			if (checkdata.Count() > 0)
			{
				Log.WriteLine(string.Format("Bypassing table {0}, because there are already records in remote db", table), true);
				finished.Add(table);
				return;
			}
			string sql_to_display = null;
			// For each table create_old_data where key is table_column and value is tupple(id_primary, id_old)
			var maps_for_previous_data = new Dictionary<string, List<Tuple<int, int>>>();
			foreach (var fku in tables)
			{
				// Keyed by FK table name plus FK column, each list holds pairs of (remote key, old
				// local key). Remote rows with an _old value map through it, e.g. cust_code 57
				// with cust_code_old 12 gives (57, 12). Rows with a null user_id map to
				// themselves.
				maps_for_previous_data.Add($"{(string)fku["FK_table"]}{(string)fku["FK_column"]}", ConnSql.SelectRecords(cstring_remote, (string)fku["PK_table"], $"{((string)fku["PK_column"]).Replace("_code", "_visible")} = 1 and {(string)fku["PK_column"]}_old is not null", null, null, false, ref sql_to_display).Select(p => new Tuple<int, int>((int)p[(string)fku["PK_column"]], (int)p[(string)fku["PK_column"] + "_old"])).Union(ConnSql.SelectRecords(cstring_remote, (string)fku["PK_table"], $"user_id is null", null, null, false, ref sql_to_display).Select(p => new Tuple<int, int>((int)p[(string)fku["PK_column"]], (int)p[(string)fku["PK_column"]]))).ToList());
			}
			var u = Configuration.conn.AskForCurrentVersion();



			// If an insert throws, Commit and finished.Add are never reached, so a later call can
			// retry the table.
			using (ConnContext cs = new ConnContext(u, cstring_remote))
			{
				cs.BeginTransaction();
				Log.WriteLine($"Starting {table}", true);
				int x = 1;
				foreach (var row in records)
				{
					// The local key is saved in {pk}_old and removed from the row before the
					// insert.
					row.Add($"{pk}_old", row[pk]);
					Console.WriteLine($"{table}: {x++} / {recordscount}");
					row.Remove(pk);
					foreach (var fku in tables)
					{
						// DBNull references stay null. Any other value must have a mapping,
						// otherwise First throws InvalidOperationException.
						if (!(row[(string)fku["FK_column"]] is System.DBNull))
							row[(string)fku["FK_column"]] = (int)maps_for_previous_data[$"{(string)fku["FK_table"]}{(string)fku["FK_column"]}"].First(p => p.Item2 == (int)row[(string)fku["FK_column"]]).Item1;
					}
					Configuration.conn.InsertRecord(cstring_remote, table, row.Select(p => Configuration.conn.PrepareDbParameterFromSchema(cstring_remote, table, p.Key, p.Value)).ToArray(), useidentityinsert: IdentityInsert.IncludePrimaryKey); // sets the next internal code as the key
				}
				cs.Commit();
				Log.WriteLine($"Copied {recordscount} {table}", true);
				finished.Add(table);
			}
		}
	}
}
