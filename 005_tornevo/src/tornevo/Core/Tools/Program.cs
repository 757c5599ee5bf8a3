namespace tornevo.Core.Tools
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;

    public class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("SQL CE Index Advisor");
            Console.WriteLine("====================\n");

            string connectionString = null;
            string sqlQuery = null;

            // If arguments are provided
            if (args.Length >= 1)
            {
                connectionString = args[0];
            }

            // Check for connection string
            if (string.IsNullOrEmpty(connectionString))
            {
                Console.Write("Enter the path to your SQL CE database: ");
                var dbPath = Console.ReadLine();
                // A typed path goes between single quotes, so a path containing a quote breaks the
                // connection string.
                connectionString = $"Data Source='{dbPath}'";
            }

            if (args.Length >= 2)
            {
                // A second argument naming an existing file is read as the query; any other text
                // is the query itself.
                if (File.Exists(args[1]))
                {
                    sqlQuery = File.ReadAllText(args[1]);
                }
                else
                {
                    sqlQuery = args[1];
                }
            }

            // Get SQL query or execution plan
            if (string.IsNullOrEmpty(sqlQuery))
            {
                Console.WriteLine("\nEnter SQL query or execution plan (press Enter twice when done):");
                var queryBuilder = new StringBuilder();
                string line;
                // Reading stops at the first empty line or end of input; that empty line is also
                // appended, so the query ends with a blank line.
                do
                {
                    line = Console.ReadLine();
                    queryBuilder.AppendLine(line);
                } while (!string.IsNullOrEmpty(line));

                sqlQuery = queryBuilder.ToString();
            }

            // The advisor reads table schemas through Configuration.conn, so a SQL CE connection
            // is set up for the database the connection string names.
            if (Configuration.conn == null)
                Configuration.Setup(null, null, ConnSqlCe.Create());
            var csb = new System.Data.Common.DbConnectionStringBuilder { ConnectionString = connectionString };
            Configuration.conn.OtherDatasource = csb["Data Source"] as string;
            if (csb.TryGetValue("Password", out var password)) Configuration.conn.Password = password as string;

            var advisor = new SqlCeIndexAdvisor(connectionString);
            var res = advisor.AnalyzeQuery(sqlQuery);
            // On failure nothing is printed but the errors, and the exit prompt is skipped.
            if (!res.Finished)
            {
                Console.WriteLine("Error: " + res.ErrorsToString);
                return;
            }

            var recommendations = res.Object;

            Console.WriteLine("\nAnalysis complete. Recommendations:\n");

            if (recommendations.Count == 0)
            {
                Console.WriteLine("No index recommendations found.");
            }
            else
            {
                foreach (var rec in recommendations)
                {
                    Console.WriteLine(rec);
                    Console.WriteLine();
                }

                // All recommendations are printed first, then their statements together so they
                // can be copied as one block; a statement two recommendations share is written once
                // (running it twice would fail: the index exists).
                Console.WriteLine("\nCREATE INDEX statements:");
                foreach (var statement in recommendations.Select(rec => rec.CreateIndexStatement).Distinct())
                {
                    Console.WriteLine(statement);
                }
            }

            // Waits only at a console: with input redirected (a script, a test) there is no key
            // to read and ReadKey would throw.
            if (!Console.IsInputRedirected)
            {
                Console.WriteLine("\nPress any key to exit...");
                Console.ReadKey();
            }
        }
    }
}
