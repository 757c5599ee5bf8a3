/*
 * Pattern for an upgrade class with its three kinds of step: master, once per database and global
 * data. The master step runs the per-database step first. It then updates the Messages and
 * ListOfValues master tables keyed by their code columns, and finally clears and reloads the
 * in-memory lists. The global data step runs GlobalData_Template only when it holds an
 * UpgradeDataGlobalData.
 */
using tornevo.Core.API;
using alneria.Connectivity;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.PersistentData;

namespace tornevo.Core
{
    public class Upgrade_Template : Upgrade
    {
        // A template: its version is older than any database, so its steps never run.
        private const string Version_Template = "0.00.00";
        #region Common
        /// <summary>
        /// The source step reads this as its global data task, and a null value makes the type test
        /// in that step skip the run.
        /// </summary>
        private static UpgradeTask GlobalData_Template;
        #endregion

        #region Master
        [UpgradeMasterSingleDb(Version_Template)]
        public static void Upgrade_Master_Template(string cs)
        {
            Upgrade_OncePerDb_Template(cs);
            Configuration.conn.UpdateMasterTable(CnX.Table.Messages, CnX.Col.Messages.mess_code, cs);
            Configuration.conn.UpdateMasterTable(CnX.Table.ListOfValues, CnX.Col.ListOfValues.lval_code, cs);
            // The caches are reset only after both master tables are updated, so the reload at the
            // end reads the new rows.
            ObjectLists.ResetListOfValues();
            CommonLists.ResetMessages();
            CommonLists.PopulateMessages();
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_Template)]
        public static void Upgrade_OncePerDb_Template(string cstring)
        {
            Result result = new Result();

        }
        #endregion

        #region Source
        [UpgradeGlobalData(Version_Template)]
        public static void Upgrade_Source_Template(string cs)
        {
            Result result = new Result();

            // The pattern match also rejects null, so nothing runs unless a task of that type has
            // been assigned.
            if (GlobalData_Template is UpgradeDataGlobalData gt)
            {
                // The flag is set before Start and ExecuteAll so that this run uses it, and
                // ValidateResultBase is then handed the local result.
                gt.StopOnCheckError = true;
                gt.Start();
                gt.ExecuteAll(cs);
                gt.ValidateResultBase(result);
            }
        }
        #endregion



        #region Common
        private static Result UpgradeStepCommon(ConnBase conn)
        {
            Result result = new Result();

            string cstring = conn.GetCS();


            return result;
        }
        #endregion
    }
}
