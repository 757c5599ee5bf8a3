/*
 * Runs each recorded macro script (*.mcr) in a test folder, in name order, through an external
 * recorder executable. After each script it snapshots the application's DB.sdf into a per-version
 * subfolder. Start fills the shared tests list and target_dir, then hands off to InvokeTests on a
 * separate STA thread and returns without waiting, so Start must run before InvokeTests reads that
 * state. Final saves the closing database as DB-FINAL.sdf and dumps it to DB-FINAL.sdf.txt.
 * CompareReports and CompareBox open an external diff tool on pairs of files, one pair at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DaltaVio
{
    public static class AutoTest
    {
        static String executable = @"C:\Program Files (x86)\MacroRecorder\MacroRecorder.exe";
        /// <summary>
        /// Filled by Start and read later by InvokeTests on the worker thread.
        /// </summary>
        static List<String> tests = null;

        static DirectoryInfo target_dir = null;

        internal static void Start(String folder_test, String version)
        {
            DaltaVio.Utils.WriteLine("AutoTest: Checking necessary files.");

            tests = new List<string>();

            if (!Directory.Exists(folder_test)) throw new Exception(String.Format("Cannot find path {0}. Aborting test ...", folder_test));


            DaltaVio.Utils.WriteLine("AutoTest: Using Path " + folder_test);

            // Ordering by full path makes scripts run in name order, e.g. 01.mcr before 02.mcr.
            foreach (var d in from p in Directory.GetFiles(folder_test, "*.mcr")
                              orderby p ascending
                              select p)
            {
                tests.Add(d);
            }



            var dir = folder_test + @"\" + version;
            // CreateDirectory returns the existing folder if it is already there.
            target_dir = System.IO.Directory.CreateDirectory(dir);

            // This modal dialog blocks until the operator confirms the application is ready, so no
            // script starts before then.
            DaltaVio.Program.Out.ShowDialog("Prepare App Version: " + version, DaltaVio.Resource1.Notice, OutChoices.OK);


            //set new arbitrary pk
            Clipboard.SetText("2");

            // Clipboard calls need a single-threaded apartment, so the tests run on their own
            // thread set to STA.
            System.Threading.Thread t = new System.Threading.Thread(() =>
            {
                Clipboard.SetText("2");
                InvokeTests(null);
            });
            // The apartment state must be set before Start; it cannot be changed once the thread
            // runs.
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();

            DaltaVio.Utils.WriteLine("AutoTest: Opening application for testing");


        }
        private static void InvokeTests(String data)
        {
            foreach (String args in tests)
            {
                // The whole command is wrapped in one extra pair of quotes because cmd /C strips
                // the outer quotes when the line begins with a quote. For a.mcr this gives /C
                // ""exe" "a.mcr" /a /c"", so the quoted paths survive.
                var argument = String.Format(" \"\"{0}\" \"{1}\" /a /c\"\"", executable, args);

                Clipboard.SetText("2"); //set new arbitrary pk
                var P = Process.Start("CMD.exe", "/C " + argument);
                // Waiting for exit makes the copy below capture the database as that script left
                // it.
                P.WaitForExit();


                // Example: scripts\login.mcr is saved as <version>\DB-login.sdf. File.Copy does
                // not overwrite, so it throws if that file already exists from an earlier run of
                // the same version.
                File.Copy(DaltaVio.Program.app_data_dir + @"\DB.sdf", target_dir.FullName + @"\DB-" + Path.GetFileNameWithoutExtension(args) + ".sdf");
            }


        }

        internal static void CompareReports(String folder_test, String version1, String version2)
        {
            string WinMegeU = "C:" + "\\" + "Program Files (x86)" + "\\" + "WinMerge" + "\\" + "WinMergeU.exe";

            // For each fixed file name, the copy in version1's folder is compared with the one in
            // version2's folder. DB-FINAL.sdf.txt is the dump written by Final.
            foreach (var file in new string[] { "DB-FINAL.sdf.txt", "1.csv", "2.csv", "3.csv", "4.csv", "5.csv", "L1.csv", "L2.csv" })
            {
                String arguments = " \"{0}\" \"{1}\" ";
                String fp1 = folder_test + @"\" + version1 + @"\" + file;
                String fp2 = folder_test + @"\" + version2 + @"\" + file;
                arguments = String.Format(arguments, fp1, fp2);
                Process P = Process.Start(WinMegeU, arguments);
                P.WaitForExit();
            }
        }

        /// <summary>
        /// Pairs the *_a.txt files of the two folders by sorted position, not by name, and diffs
        /// each pair.
        /// </summary>
        internal static void CompareBox(String box_path1, String box_path2)
        {
            string WinMegeU = "C:" + "\\" + "Program Files (x86)" + "\\" + "WinMerge" + "\\" + "WinMergeU.exe";

            List<String> box_files_1 = new List<string>();
            List<String> box_files_2 = new List<string>();
            foreach (var p in from p in Directory.GetFiles(box_path1, "*_a.txt")
                              orderby p ascending
                              select p)
            {
                String el = p;
                box_files_1.Add(el);
            }



            foreach (var p in from p in Directory.GetFiles(box_path2, "*_a.txt")
                              orderby p ascending
                              select p)
            {
                String el = p;
                box_files_2.Add(el);
            }

            DaltaVio.Program.Out.ShowDialog("Box files 1: " + box_files_1.Count + " , Box files 2: " + box_files_2.Count + " " + (box_files_1.Count == box_files_2.Count ? "MATCH" : "MISMATCH"), DaltaVio.Resource1.Notice, OutChoices.OK);

            // Only the shorter count is compared: with 5 and 3 files, three pairs open and the two
            // extra files are skipped.
            for (int i = 0; i < Math.Min(box_files_1.Count, box_files_2.Count); i++)
            {
                String arguments = " \"{0}\" \"{1}\" ";
                String fp1 = box_files_1[i];
                String fp2 = box_files_2[i];
                arguments = String.Format(arguments, fp1, fp2);
                Process P = Process.Start(WinMegeU, arguments);
                P.WaitForExit();
            }
        }

        internal static void Final(String folder_test, String version)
        {
            DaltaVio.Utils.WriteLine("AutoTest: Closing application for testing");

            var dir = folder_test + @"\" + version;
            // This local variable hides the static target_dir, so the field set by Start is not
            // changed here.
            DirectoryInfo target_dir = System.IO.Directory.CreateDirectory(dir);

            String FPfinal = target_dir.FullName + @"\DB-FINAL.sdf";
            // File.Copy throws if DB-FINAL.sdf already exists in this version's folder.
            File.Copy(DaltaVio.Program.app_data_dir + @"\DB.sdf", FPfinal);

            // Appends the table dump to DB-FINAL.sdf.txt beside the copied database.
            DaltaVio.SerializeDataBase.Do(FPfinal);
        }
    }
}
