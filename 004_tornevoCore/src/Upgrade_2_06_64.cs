/*
 * Upgrade for version 2.06.64, which extends the list-of-values table. It adds the user id and
 * version id columns and a text source id column. It then creates an index over user id,
 * visibility and type name. The master step delegates to the once-per-DB step.
 */
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core
{
    public class Upgrade_2_06_64 : Upgrade
    {
        private const string Version_2_06_64 = "2.06.64";
        #region Master
        [UpgradeMasterSingleDb(Version_2_06_64)]
        public static void Upgrade_Master_2_06_64(string cs)
        {
            Upgrade_OncePerDb_2_06_64(cs);
        }
        #endregion

        #region Once per DB
        [UpgradeOncePerDb(Version_2_06_64)]
        public static void Upgrade_OncePerDb_2_06_64(string cstring)
        {
            conn.AddUserIdVersionIdColumns(null, CnX.Table.ListOfValues, cstring, null);

            conn.AddDbTableColumn(CnX.Table.ListOfValues, CnX.Col.ListOfValues.lval_sourceid, conn.TypeDecl_Text(true, 10), cstring);

            // The index includes user_id, so it is created after AddUserIdVersionIdColumns has run
            // on this table.
            conn.CreateIndex(CnX.Table.ListOfValues, CnX.Idx.IX_ListOfValues_UserId, [CnX.Col.ListOfValues.user_id, CnX.Col.ListOfValues.lval_visible, CnX.Col.ListOfValues.lval_typename], cstring);
        }
        #endregion
    }
}
