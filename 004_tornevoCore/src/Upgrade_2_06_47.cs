/*
 * Upgrade for version 2.06.47, which adds the lval_items column to the list-of-values table,
 * declared with the literal SQL type "smallint NULL" through Configuration.conn. The master step
 * calls the once-per-DB step.
 */
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class Upgrade_2_06_47 : Upgrade
    {
        private const string Version_2_06_47 = "2.06.47";
        #region Master
        [UpgradeMasterSingleDb(Version_2_06_47)]
        public static void Upgrade_Master_2_06_47(string cs)
        {
            Upgrade_OncePerDb_2_06_47(cs);
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_2_06_47)]
        public static void Upgrade_OncePerDb_2_06_47(string cstring)
        {
            Configuration.conn.AddDbTableColumn(CnX.Table.ListOfValues, CnX.Col.ListOfValues.lval_items, "smallint NULL", cstring);
        }
        #endregion
    }
}
