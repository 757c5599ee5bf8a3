/*
 * Upgrade for version 2.06.44, which adds the invoice and header report code columns to the
 * ReportSettings table. The master step delegates to the once-per-DB step, which runs
 * Alter_ReportSettings and checks its Result. The source step has no body.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class Upgrade_2_06_44 : Upgrade
    {
        private const string Version_2_06_44 = "2.06.44";
        #region Master
        [UpgradeMasterSingleDb(Version_2_06_44)]
        public static void Upgrade_Master_2_06_44(string cs)
        {
            Upgrade_OncePerDb_2_06_44(cs);
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_2_06_44)]
        public static void Upgrade_OncePerDb_2_06_44(string cs)
        {
            Result result = new Result();

            if (result.Check(Alter_ReportSettings(cs)).HasErrors)
            {
            }
        }

        private static Result Alter_ReportSettings(string cs)
        {
            Result result = new Result();

            // The header column is attempted only if the invoice column was added without errors,
            // and the Result carries the first failure back.
            if (result.Check(conn.AddDbTableColumn<ReportSettings>(CnX.Col.ReportSettings.reps_repo_code_invoice, conn.TypeDecl_Int(true), cs)).HasErrors) return result;

            if (result.Check(conn.AddDbTableColumn<ReportSettings>(CnX.Col.ReportSettings.reps_repo_code_header, conn.TypeDecl_Int(true), cs)).HasErrors) return result;

            return result;
        }


        #endregion

        #region Source
        [UpgradeGlobalData(Version_2_06_44)]
        public static void Upgrade_Source_2_06_44(string cs)
        {
        }
        #endregion
    }
}
