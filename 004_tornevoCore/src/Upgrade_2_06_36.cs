/*
 * Upgrade for version 2.06.36, which adds a three-column index on the items inventory table over
 * type, date and sales item code. The master step runs the once-per-DB step, and the source step
 * does nothing.
 */
using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class Upgrade_2_06_36 : Upgrade
    {
        private const string Version_2_06_36 = "2.06.36";
        #region Master
        [UpgradeMasterSingleDb(Version_2_06_36)]
        public static void Upgrade_Master_2_06_36(string cs)
        {
            Upgrade_OncePerDb_2_06_36(cs);
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_2_06_36)]
        public static void Upgrade_OncePerDb_2_06_36(string cs)
        {
            // Checking for the index first lets the step run again on a database that already has
            // it, without failing.
            if (!conn.IndexExists(CnX.Table.T_ItemsInventory, CnX.Idx.IX_T_ItemsInventory_TypeDate_Main, cs))
            {
                conn.CreateIndex(CnX.Table.T_ItemsInventory, CnX.Idx.IX_T_ItemsInventory_TypeDate_Main, [CnX.Col.T_ItemsInventory.itin_type, CnX.Col.T_ItemsInventory.itin_date, CnX.Col.T_ItemsInventory.item_code_sales], cs);
            }
        }
        #endregion

        #region Source
        [UpgradeGlobalData(Version_2_06_36)]
        public static void Upgrade_Source_2_06_36(string cs)
        {
        }
        #endregion
    }
}
