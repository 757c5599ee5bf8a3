/*
 * Writes each given database file out as text beside it, at the file's path plus ".txt". Each
 * table appears as a line with its SELECT statement, followed by one tab-separated line per row.
 * Datetime columns and the columns in exclude_columns are left out, so values that change between
 * runs do not show up when two dumps are compared.
 */
using DaltaVio.Sql;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Data.Common;
using System.Timers;

namespace DaltaVio
{
    public static class SerializeDataBase
    {
        /// <summary>
        /// These column names are dropped from every table's SELECT.
        /// </summary>
        static List<String> exclude_columns = new List<string>() { "cust_version_id", "invi_opt_cust_version_id" };

        internal static void Do(params String[] dbfiles)
        {
            Conn.LogQueries = false;
            Conn.Password = TurboActivate.GetPKey();
            AppDomain.CurrentDomain.SetData("DataDirectory", DaltaVio.Program.app_dir);
            DaltaVio.Program.conn = new Conn();

            foreach (var fp in dbfiles)
            {
                var cs = Conn.GetCS(false, fp);
                // Lists the non-datetime columns of every table, which are then grouped by table
                // name.
                var user_tables = Program.conn.QueryScriptList(@"SELECT c1.TABLE_NAME, c1.COLUMN_NAME, c1.DATA_TYPE
  FROM information_schema.columns as c1
  WHERE c1.DATA_TYPE <> 'datetime'", null, cs);

                var groups = user_tables.GroupBy(p => p["TABLE_NAME"]);

                // Opened in append mode, so running again on the same file adds a second dump
                // after the first.
                var sw = new System.IO.StreamWriter(fp + ".txt", append: true);
                try
                {
                    foreach (var group in groups)
                    {
                        // Columns appear in the order the schema query returned them, and each
                        // value in a row line follows that order.
                        String ex = String.Format("SELECT {0} FROM {1}", String.Join(", ", from p in @group
                                                                                            where !exclude_columns.Contains(p["COLUMN_NAME"])
                                                                                            select p["COLUMN_NAME"]), group.Key);

                        sw.WriteLine("\n-----" + ex);

                        var rs = Program.conn.QueryScriptList(ex, null, cs, true);

                        foreach (var r in rs)
                        {
                            sw.WriteLine(String.Join("\t", from p in r
                                                           select p.Value.ToString()));
                        }
                    }
                }
                finally { sw.Dispose(); }
            }

        }
    }
}
