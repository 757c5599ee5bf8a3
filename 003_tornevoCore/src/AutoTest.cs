/*
 * Drives automated regression runs by replaying recorded macro files against the application with
 * an external player, then snapshotting and serializing the application database after each macro.
 * Start collects the macros and output folder into static fields and replays them on a background
 * thread. Final takes the closing snapshot into the same folder, so it depends on Start having run
 * in the same process. CompareReports and CompareBox open an external diff tool on matching result
 * files, one pair at a time.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace tornevo.Core
{
    public static class AutoTest
    {
        /// <summary>
        /// Fixed install path of the macro player; each macro is run with it.
        /// </summary>
        private static string executable = @"C:\Program Files (x86)\MacroRecorder\MacroRecorder.exe";

        /// <summary>
        /// Output folder chosen by Start and reused by InvokeTests and Final; it stays null until
        /// Start runs.
        /// </summary>
        private static DirectoryInfo target_dir;

        private static List<string> tests = null;

        /// <summary>
        /// Throws if folder_test is missing. Otherwise it queues every *.mcr file in name order and
        /// creates folder_test/version/test_flavour. It returns right after starting the replay
        /// thread, without waiting for the tests to finish.
        /// </summary>
        public static void Start(string folder_test, string test_flavour, string version)
        {
            Log.WriteLine($"AutoTest: Checking necessary files.");

            tests = new List<string>();
            if (!Directory.Exists(folder_test))
                throw new Exception(string.Format("Cannot find path {0}. Aborting test ...", folder_test));
            else
            {
                Log.WriteLine("AutoTest: Using Path " + folder_test);
            }

            foreach (var item in Directory.GetFiles(folder_test, "*.mcr").OrderBy(p => p))
            {
                tests.Add(item);
            }

            string target_path = Path.Combine(folder_test, version, test_flavour);
            target_dir = Directory.CreateDirectory(target_path);

            Configuration.Out.ShowInfo("Prepare App Version: " + version);

            Thread t = new Thread(() =>
                {
                    InvokeTests(test_flavour);
                });
            // The replay thread is set to single-threaded apartment before it starts, since the
            // setting cannot be changed later.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();

            Log.WriteLine($"AutoTest: Opening application for testing");

        }

        private static void InvokeTests(string data)
        {

            foreach (var item in tests)
            {

                // The whole command is wrapped in an extra pair of quotes so that cmd /C strips
                // only those and keeps the quotes around the exe path and macro path.
                string command_line = String.Format(" \"\"{0}\" \"{1}\" /a /c\"\"", executable, item);

                Process p = Process.Start("CMD.exe", "/C " + command_line);
                // Waits for each macro to finish so the database copy reflects that macro alone
                // and macros never overlap.
                p.WaitForExit();


                // copy DB
                string database_dist = Path.Combine(target_dir.FullName, "DB-" + Path.GetFileNameWithoutExtension(item) + Configuration.conn_singlefile.DBFile_Extension);
                // File.Copy without overwrite throws if a DB-<macro> file already exists in the
                // target folder.
                File.Copy(Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), database_dist);

                // serialize DB
                SerializeDataBase.Do(new string[] { database_dist });

            }
        }

        /// <summary>
        /// For each listed file name, opens a diff of folder_test/A/flavour/name against
        /// folder_test/B/flavour/name, where A and B are version1 and version2. Each diff window
        /// must close before the next opens.
        /// </summary>
        public static void CompareReports(string folder_test, string test_flavour, string version1, string version2)
        {
            string executable_merge = @"C:\Program Files (x86)\WinMerge\WinMergeU.exe";

            string[] file_array = new string[] { 
                "DB-FINAL.sdf.txt" ,
                "1.csv" ,
                "2.csv" ,
                "3.csv" ,
                "4.csv" ,
                "5.csv" ,
                "L1.csv",
                "L2.csv" };


            foreach (var item in file_array)
            {

                string command_line = String.Format(" \"{0}\" \"{1}\" ",
                    Path.Combine(folder_test, version1, test_flavour, item), 
                    Path.Combine(folder_test, version2, test_flavour, item));

                Process p = Process.Start(executable_merge, command_line);
                p.WaitForExit();
            }


        }


        public static void CompareBox(string box_path1, string box_path2)
        {
            string executable_merge = @"C:\Program Files (x86)\WinMerge\WinMergeU.exe";


            List<string> a_files = new List<string>();
            List<string> b_files = new List<string>();

            foreach (var item in Directory.GetFiles(box_path1, "*_a.txt").OrderBy(p => p))
            {
                a_files.Add(item);
            }

            foreach (var item in Directory.GetFiles(box_path2, "*_a.txt").OrderBy(p => p))
            {
                b_files.Add(item);
            }

            Configuration.Out.ShowInfo("Box files 1: " + a_files.Count + " , Box files 2: " + b_files.Count + " " + (a_files.Count == b_files.Count ? "MATCH" : "MISMATCH"));

            // Files are paired by sorted position, not by name. With 5 and 3 files, the message
            // says MISMATCH and only the first 3 pairs are diffed.
            for (int i = 0; i < Math.Min(a_files.Count, b_files.Count); i++)
            {
                string command_line = String.Format(" \"{0}\" \"{1}\" ", a_files[i], b_files[i]);

                Process p = Process.Start(executable_merge, command_line);
                p.WaitForExit();
            }

        }


        public static void Final(string folder_test, string test_flavour, string version)
        {

            Log.WriteLine($"AutoTest: Closing application for testing");


            string target_path = Path.Combine(folder_test, version);
            DirectoryInfo version_dir = Directory.CreateDirectory(target_path);


            // copy DB
            string database_dist = Path.Combine(target_dir.FullName, "DB-" + "FINAL" + Configuration.conn_singlefile.DBFile_Extension);
            File.Copy(Path.Combine(Configuration.app_data_dir, Configuration.conn_singlefile.DBFilename), database_dist);

            // serialize DB
            SerializeDataBase.Do(new string[] { database_dist });

        }

    }
}
