/*
 * Dumps each given SQL Server CE database as text: for every table it selects all non-datetime
 * columns except the excluded ones, ordered by the identity column, and appends the rows
 * tab-separated to a file named after the database plus .txt. The shared Configuration connection
 * is set up once and reused for every file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using alneria.Connectivity;
using tornevo.Core.API.Utils;
using tornevo.Core.Registration;
using tornevo.Core.ORM.Model;
using System.Data.SqlServerCe;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace tornevo.Core
{
    public static class SerializeDataBase
    {
        /// <summary>
        /// Dropped from every SELECT; the identity column used for ordering is still picked from
        /// the full column list.
        /// </summary>
        static List<string> exclude_columns = new List<string> { "cust_version_id", "invi_opt_cust_version_id" };

        internal static void Do(params string[] dbfiles)
        {
            Configuration.SetLogQueries(false, false);
            Configuration.conn.Password = UserRegInfo.GetPKey();
            // Lets |DataDirectory| in connection strings resolve to the application folder.
            AppDomain.CurrentDomain.SetData("DataDirectory", Configuration.app_dir);
            Configuration.conn = Configuration.ConnCreate();

            foreach (var filename in dbfiles)
            {
                var cstring = Configuration.conn.GetCS(false, filename);
                var tablesColumns = Configuration.conn.QueryScriptList(@"SELECT c1.TABLE_NAME, c1.COLUMN_NAME, c1.DATA_TYPE, c1.autoinc_increment
  FROM information_schema.columns as c1
  WHERE c1.DATA_TYPE <> 'datetime'", null, cstring).GroupBy(p => p["TABLE_NAME"]);

                // Opened in append mode, so a rerun adds to an existing dump.
                using (var file = new StreamWriter(filename + ".txt", true))
                {
                    foreach (var table in (tablesColumns))
                    {
                        // The identity column (increment 1) gives each table a stable row order.
                        var pk = table.FirstOrDefault(p => p["AUTOINC_INCREMENT"].ToString() == "1")["COLUMN_NAME"];

                        var columns = String.Join(", ", table.Where(p => !exclude_columns.Contains(p["COLUMN_NAME"])).Select(p => p["COLUMN_NAME"]));
                        var query = $"SELECT {columns} FROM {table.Key} order by {pk}";
                        file.WriteLine("\n-----" + query);

                        foreach (var row in Configuration.conn.QueryScriptList(query, null, cstring, true))
                        {
                            file.WriteLine(String.Join("\t", row.Select(p =>
                           {
                               // G29 drops trailing zeros, so 1.500m is written as 1.5.
                               if (p.Value is decimal)
                                   return ((decimal)p.Value).ToString("G29");
                               else
                                   return p.Value.ToString();
                           })));
                        }
                    }
                }
            }
        }
    }
}
