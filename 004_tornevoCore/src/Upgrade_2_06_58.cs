/*
 * Upgrade for version 2.06.58, which changes the declared type of the POS bank id column in the
 * invoice payments table. The master step calls the once-per-DB step, which performs the single
 * column change.
 */
using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class Upgrade_2_06_58 : Upgrade
    {
        private const string Version_2_06_58 = "2.06.58";
        #region Master
        [UpgradeMasterSingleDb(Version_2_06_58)]
        public static void Upgrade_Master_2_06_58(string cs)
        {
            Upgrade_OncePerDb_2_06_58(cs);
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_2_06_58)]
        public static void Upgrade_OncePerDb_2_06_58(string cstring)
        {
            // The column keeps its name, and its declared type is replaced with the one from
            // TypeDecl_Text(true, 50).
            conn.ModifyDbTableColumn(CnX.Table.InvoicePayments, CnX.Col.InvoicePayments.ipay_pos_bankid, conn.TypeDecl_Text(true, 50), cstring);
        }
        #endregion

        #region Source
        [UpgradeGlobalData(Version_2_06_58)]
        public static void Upgrade_Source_2_06_58(string cs)
        {
            Result result = new Result();
        }

        private static Result UpgradeStepCommon(alneria.Connectivity.ConnBase conn)
        {
            Result result = new Result();

            string cstring = conn.GetCS();

            return result;
        }

        #endregion
    }
}
