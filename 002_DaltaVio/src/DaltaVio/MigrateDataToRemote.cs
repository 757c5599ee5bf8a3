/*
 * Copies one user's rows from the local database to a remote one, table by table. Do connects to
 * the remote server, builds both connection strings, lists the tables that have a user_id column,
 * and marks as finished any table the remote side already holds data for under these credentials.
 * DoTables then walks each table. Through Tables_FK it first recurses into the tables it
 * references, so parent rows exist remotely before children point at them. Non-user tables are
 * only checked for rows missing locally. User rows get new remote keys, with their old keys kept
 * and their foreign keys remapped, in one transaction per table. The static Conn.RemoteDB flag is
 * switched before queries and holds shared state, as do the finished, usertables and statictables
 * collections.
 */
using DaltaVio;
using DaltaVio.Sql;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace DaltaVio
{
    public static class MigrateDataToRemote
    {
        /// <summary>
        /// Each entry pairs a table name with its column at ordinal position 1, which DoTables uses
        /// as that table's primary key.
        /// </summary>
        static List<KeyValuePair<String, String>> usertables = new List<KeyValuePair<String, String>>();

        /// <summary>
        /// Tables to skip. It grows with tables that already hold remote data and with each table
        /// copied, which also ends the recursion in DoTables.
        /// </summary>
        static List<String> finished = new List<string>() { "Users", "VoucherCopies" };
        /// <summary>
        /// Static tables already verified, keyed by name, so each is compared only once.
        /// </summary>
        static Dictionary<String, Dict[]> statictables = new Dictionary<string, Dict[]>();

        static String cstring_local = null;
        static String cstring_remote = null;

        internal static void Do(String server, String user_credentials)
        {

            Conn.LogQueries = false;
            Conn.Password = TurboActivate.GetPKey();
            AppDomain.CurrentDomain.SetData("DataDirectory", DaltaVio.Program.app_dir);
            DaltaVio.Program.conn = new Conn();

            Conn.RemoteDB = true;
            // If the remote connection fails, the method returns without copying anything.
            if (!Conn.ConnectToRemote(server, user_credentials))
                return;

            Conn.hardcoded_cred = user_credentials;

            // RemoteDB is switched before each GetCS call, giving the local string first and the
            // remote one second.
            Conn.RemoteDB = false; cstring_local = Conn.GetCS(false, null);
            Conn.RemoteDB = true; cstring_remote = Conn.GetCS(false, null);

            // Reads the remote schema. VoucherTypeUsers, VoucherTypes and Users are left out of
            // the migration list.
            usertables = Program.conn.QueryScriptList(@"SELECT c1.TABLE_NAME, c2.COLUMN_NAME FROM information_schema.columns as c1
          INNER JOIN information_schema.columns as c2 on c2.Table_Name = c1.Table_name and c2.ORDINAL_POSITION = 1
          WHERE c1.column_name = 'user_id' 
          AND c1.Table_Name <> 'VoucherTypeUsers' 
          --need manual update
          --AND c1.Table_Name IN ('Items', 'InvoiceTypeItems')
          AND c1.Table_Name <> 'VoucherTypes'
          AND c1.Table_Name <> 'Users'", null, cstring_remote).Select(p => new KeyValuePair<string, string>(p["TABLE_NAME"].ToString(), p["COLUMN_NAME"].ToString())).ToList();


            var credentials = Conn.GetCredentials();
            // Single quotes in the credentials are doubled to keep the SQL literal intact. Tables
            // whose remote count for these credentials is above zero are treated as already
            // migrated.
            var prev_users = Program.conn.SelectLocalRecords(String.Format("CountUserData('{0}')", credentials == null ? null : credentials.Replace("'", "''")), "TotalRows > 0", (DbParameter[])null, cstring_remote).Select(p => p["TableName"].ToString()).ToList();
            // Union drops duplicates, so a table named twice is listed once.
            finished = finished.Union(prev_users).ToList();

            foreach (var t in usertables)
            {
                DoTables(t);
            }

        }

        public static void DoTables(KeyValuePair<String, String> t)
        {
            var table = t.Key;
            var pk = t.Value;

            Utils.WriteLine("Table: " + table);

            // One of three paths: a finished table is skipped, a non-user table is verified, and a
            // user table is copied.
            if (finished.Contains(table))
            {
                Utils.WriteLine("Bypassing " + table);
                return;
            }
            else if (!usertables.Any(p => p.Key == table))
            {
                //verificar se esta sincronizado 
                if (!statictables.ContainsKey(table))
                {
                    //remote
                    Conn.RemoteDB = true;
                    var a = DaltaVio.Program.conn.SelectLocalRecords(table, (string)null, (DbParameter[])null, cstring_remote);
                    Conn.RemoteDB = false;
                    //local
                    var b = DaltaVio.Program.conn.SelectLocalRecords(table, (string)null, (DbParameter[])null, cstring_local);
                    //difference
                    var c = a.Select(p => String.Join<KeyValuePair<String, Object>>("-", p));
                    // Each row becomes one string of its key-value pairs joined by "-". Except
                    // keeps remote rows with no identical local row, so extra local rows pass but
                    // any remote-only row throws.
                    var d = b.Select(p => String.Join<KeyValuePair<String, Object>>("-", p));
                    var e = c.Except(d).ToList();
                    if (e.Count > 0)
                    {
                        throw new Exception();
                    }
                    statictables.Add(table, a);

                }

                return;
            }

            //if its a user table.
            var tablefks = DaltaVio.Program.conn.SelectLocalRecords("Tables_FK", "FK_table = '" + (table == null ? null : table.Replace("'", "''")) + "'", (DbParameter[])null, (string)null);
            //steps 1 copy referenced tables
            foreach (var tablefk in tablefks)
            {
                // Recursing on each referenced table copies or verifies parents before this
                // table's rows are inserted.
                DoTables(new KeyValuePair<string, string>(tablefk["PK_table"].ToString(), tablefk["PK_column"].ToString()));
            }
            //steps 2 copy user records

            var fks = tablefks.Where(p => usertables.FirstOrDefault(k => k.Key == p["PK_table"].ToString()).Key != null);

            Conn.RemoteDB = false;
            // The visible column name comes from the key name, e.g. item_code becomes item_visible
            // = 1. Rows with a key below 1000 are left out, and the cast expects an int key.
            var rows = DaltaVio.Program.conn.SelectLocalRecords(table, pk.Replace("_code", "_visible") + " = 1", (DbParameter[])null, cstring_local).Where(p => (Int32)p[pk] >= 1000).ToList();
            int Total = rows.Count();
            Conn.RemoteDB = true;
            // Any remote row with an int user_id means this table was already migrated, so it is
            // skipped.
            var count = DaltaVio.Program.conn.SelectLocalRecords(table, (string)null, (Dict)null, cstring_remote, true, false).Where(p => p["user_id"] is int);

            if (count.Count() > 0)
            {
                Utils.WriteLine(String.Format("Bypassing table {0}, because there are already records in remote db", table));
                finished.Add(table);
            }
            else
            {
                // Keyed by FK table plus FK column, each list holds (remote key, local key) pairs.
                // A parent copied as local 1005 and given remote key 12 yields (12, 1005). Rows
                // with a null user_id map to themselves.
                Dictionary<String, List<Tuple<int, int>>> dic = new Dictionary<string, List<Tuple<int, int>>>();
                foreach (var fk in fks)
                {
                    dic.Add(fk["FK_table"].ToString() + fk["FK_column"].ToString(), Conn.SelectRecords(cstring_remote, fk["PK_table"].ToString(),
                        fk["PK_column"].ToString().Replace("_code", "_visible") + " = 1 and " + fk["PK_column"].ToString() + "_old is not null").Select(p => new Tuple<int, int>((int)p[fk["PK_column"].ToString()], (int)p[fk["PK_column"].ToString() + "_old"])).ToList()
                    .Union(
                    Conn.SelectRecords(cstring_remote, fk["PK_table"].ToString(),
                       "user_id is null").Select(p => new Tuple<int, int>((int)p[fk["PK_column"].ToString()], (int)p[fk["PK_column"].ToString()])).ToList()).ToList()
                    );
                }

                var Version = Conn.AskForCurrentVersion();
                using (ConnContext ctx = new ConnContext(Version, cstring_remote))
                {
                    ctx.BeginTransaction();

                    Utils.WriteLine("Starting " + table);

                    int count1 = 1;
                    foreach (var row in rows)
                    {
                        // The original key moves into <pk>_old and the key column is removed, so
                        // the remote side assigns a new key (IdentityInsert.No) while later child
                        // tables can still be mapped through _old.
                        row.Add(pk + "_old", row[pk]);
                        Console.WriteLine(table + ": " + (count1++) + " / " + Total);
                        row.Remove(pk);

                        foreach (var fk in fks)
                        {
                            // DBNull references are left as they are. Otherwise First finds the
                            // remote key for the old value and throws if none was mapped.
                            if (!(row[fk["FK_column"].ToString()] is DBNull))
                                row[fk["FK_column"].ToString()] = dic[fk["FK_table"].ToString() + fk["FK_column"].ToString()].First(p => p.Item2 == (int)row[fk["FK_column"].ToString()]).Item1;
                        }

                        Conn.InsertRecord(cstring_remote, table, row.Select(p => Conn.PrepareDbParameterFromSchema(cstring_remote, table, p.Key, p.Value)).ToArray(), IdentityInsert.No);
                    }

                    // All rows of the table are committed together, after the loop.
                    ctx.Commit();

                    Utils.WriteLine("Copied " + Total + " " + table);
                    finished.Add(table);
                }
            }
        }
    }
}
