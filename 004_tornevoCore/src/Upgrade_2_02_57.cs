/*
 * Adds one VAT rate entry labelled "Slovakia Rates Standard" for the Slovak Republic, with the
 * values 0.2 and 0.23, through a global data task. The master method then updates the FPA master
 * table, keyed on fpa_code, and resets the cached current VAT rates so they are read again.
 */
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core
{
    public class Upgrade_2_02_57 : Upgrade
    {
        #region Masters

        [UpgradeMasterSingleDb ("2.02.57")]
        public static void Upgrade_Master_2_02_57 (string cs)
        {
            Upgrade_OncePerDb_2_02_57 (cs);
            Upgrade_Source_2_02_57 (cs);
            Configuration.conn.UpdateMasterTable ("FPA", "fpa_code", cs);
            ObjectLists.ResetCurrentVATRates ();
        }

        #endregion

        #region Once per DB

        [UpgradeOncePerDb ("2.02.57")]
        public static void Upgrade_OncePerDb_2_02_57 (string cstring)
        {
            var r = new Result ();
        }

        #endregion

        #region Scripts

        [UpgradeGlobalData ("2.02.57")]
        public static void Upgrade_Source_2_02_57 (string cs)
        {
            var r = new Result ();
            var conn = Configuration.conn;

            // Used without the cast and null check the other versions have, since the field is
            // always assigned by its initializer.
            var step1 = GlobalData_2_02_57;
            step1.StopOnCheckError = true;
            step1.Start ();
            step1.ExecuteAll (cs);
            step1.ValidateResultBase (r);
        }

        #endregion

        #region Source

        /// <summary>
        /// The VAT rates.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_57 = new UpgradeDataGlobalData 
        (
            nameof (Upgrade_Source_2_02_57),
            new UpgVATRate ("Slovakia Rates Standard", "Slovak Republic", 0.2M, 0.23M)
        );

        #endregion
    }
}
