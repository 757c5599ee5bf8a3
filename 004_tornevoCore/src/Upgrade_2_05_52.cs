/*
 * Runs one data-fix step that removes duplicate rows from the optionsitemvalues table, keeping the
 * oldest copy, through the global-data task. The master step calls that same global-data entry
 * point directly.
 */
using tornevo.Core.API;
using tornevo.Core.DBTasks;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class Upgrade_2_05_52 : Upgrade
    {
        /// <summary>
        /// The task is assigned when the class loads. As a result, the pattern test in
        /// Upgrade_Source_2_05_52 succeeds and ExecuteAll runs the single
        /// fix_optionsitemvalues_duplicates step, which passes KeepDuplicateStategy.Oldest.
        /// </summary>
        static UpgradeTask GlobalData_2_05_52 = new UpgradeDataGlobalData("Upgrade_Source_2_05_52", new UpgradeStepCommon("fix_optionsitemvalues_duplicates", "Fixes duplicates values in optionsitemvalues table", delegate (ConnBase conn, UpgradeStepBase step) { return DBUpgrade_FixDuplicateRecords.FixOptionsItemValues(conn, KeepDuplicateStategy.Oldest); }));
        [UpgradeMasterSingleDb("2.05.52")]
        public static void Upgrade_Master_2_05_52(string cs)
        {
            Upgrade_Source_2_05_52(cs);
        }



        [UpgradeGlobalData("2.05.52")]
        public static void Upgrade_Source_2_05_52(string cs)
        {
            Result res = new Result();
            if (GlobalData_2_05_52 is UpgradeDataGlobalData step)
            {
                step.StopOnCheckError = true;
                step.Start();
                step.ExecuteAll(cs);
                step.ValidateResultBase(res);
            }
        }
    }
}
