/*
 * The once-per-db step creates three indexes: two on InvoicePayments and one on Messages over
 * mess_name and mess_lang. The source step then runs a global data task if one is assigned. The
 * master method performs both steps in that order and resets no cached lists.
 */
using System;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.PersistentData;

namespace tornevo.Core
{
    public class Upgrade_2_02_60 : Upgrade
    {
        #region Script Global

        /// <summary>
        /// The global data task.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_60;

        #endregion Script Global


        #region Scripts "Master"

        /// <summary>
        /// Upgrades the for single database.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeMasterSingleDb ("2.02.60")]
        public static void Upgrade_Master_2_02_60 (string cs)
        {
            Upgrade_OncePerDb_2_02_60 (cs);
            Upgrade_Source_2_02_60 (cs);
        }

        #endregion


        #region Scripts "Once Per DB"

        /// <summary>
        /// Adds / Edits / Removes Columns and Relations or ADD Data to
        /// Common Database
        /// </summary>
        /// <param name="cstring">The cs.</param>
        [UpgradeOncePerDb ("2.02.60")]
        public static void Upgrade_OncePerDb_2_02_60 (string cstring)
        {
            // Any failure while creating an index is logged and rethrown with its original stack,
            // so the upgrade still stops at the first index that cannot be created.
            try
            {
                var conn = Configuration.conn;
                // A composite index whose column order follows the array: invi_code first, then
                // amount, type, visibility and cache date.
                conn.CreateIndex ("InvoicePayments", "IX_InvoicePayments_invi_code_ipay_amount_ipay_type_ipay_visible_ipay_cache_date", ["invi_code", "ipay_amount", "ipay_type", "ipay_visible", "ipay_cache_date"], cstring);
                conn.CreateIndex ("InvoicePayments", "IX_InvoicePayments_ipay_visible", ["ipay_visible"], cstring);
                conn.CreateIndex ("Messages", "IX_Messages_mess_name_mess_lang", ["mess_name", "mess_lang"], cstring);
            }
            catch (Exception ex) { Log.Exc (ex); throw; }
        }

        #endregion


        #region Scripts "Scripts"

        /// <summary>
        /// Scripts the source.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeGlobalData ("2.02.60")]
        public static void Upgrade_Source_2_02_60 (string cs)
        {
            var r = new Result ();
            var conn = Configuration.conn;

            var step1 = GlobalData_2_02_60;
            // The field has no initializer in this class, so the task sequence runs only when
            // something has assigned it; otherwise the method does nothing.
            if (step1 != null)
            {
                step1.StopOnCheckError = true;
                step1.Start ();
                step1.ExecuteAll (cs);
                step1.ValidateResultBase (r);
            }
        }

        #endregion Scripts "Scripts"
    }
}
