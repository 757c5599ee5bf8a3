/*
 * Sets all three myDATA invoice-type columns of voucher type 506 (the default, in-EU and non-EU
 * variants) to the text of InvoiceType.Item93. A single common upgrade step, wrapped in a global
 * data task, does the work. The master method runs that task and then resets the cached voucher
 * types; the once-per-db method does no database work.
 */
#region using

using System;
using tornevo.Core;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core.API;
using tornevo.Core.DataTypes.Infrastructure.Database;
using tornevo.Core.ORM.Model;
using alneria.ORM;
using tornevo.Core.DataTypes;
using System.Data.Common;

#endregion

namespace tornevo.Core
{
    public class Upgrade_2_02_48 : Upgrade
    {
        #region Scripts "Master"

        /// <summary>
        /// Upgrades the for single database.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeMasterSingleDb ("2.02.48")]
        public static void Upgrade_Master_2_02_48 (string cs)
        {
            // OncePerDb is not called from this master. The task field used by the source method
            // is declared later in the class, but static initializers run before any static
            // method, so it is already built here.
            Upgrade_Source_2_02_48 (cs);
            // Cleared after the update so the cached voucher types do not keep the old invoice
            // types.
            ObjectLists.ResetVoucherTypes ();
        }

        #endregion


        #region Scripts "Once Per DB"

        /// <summary>
        /// Adds / Edits / Removes Columns and Relations or ADD Data to
        /// Common Database
        /// </summary>
        /// <param name="cstring">The cs.</param>
        [UpgradeOncePerDb ("2.02.48")]
        public static void Upgrade_OncePerDb_2_02_48 (string cstring)
        {
            var r = new Result ();
        }

        #endregion    
        

        #region Scripts "Scripts"

        /// <summary>
        /// Runs the global data tasks.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeGlobalData ("2.02.48")]
        public static void Upgrade_Source_2_02_48 (string cs)
        {
            var r = new Result ();

            var step1 = GlobalData_2_02_48 as UpgradeDataGlobalData;
            if (step1 != null)
            {
                step1.StopOnCheckError = true;
                step1.Start ();
                step1.ExecuteAll (cs);
                step1.ValidateResultBase (r);
            }
        }

        /// <summary>
        /// The voucher type updates
        /// </summary>
        private static UpgradeTask GlobalData_2_02_48 = new UpgradeDataGlobalData
        (
            nameof (Upgrade_Source_2_02_48),
            new UpgradeStepCommon ("9.3 invoicetype", "Update 9.3 mydata code", (conn, upgstep) =>
            {
                // Updates only the row matching vtyp_code = 506, passing three parameters named
                // after the columns and all given the same value. The connection string comes from
                // the step's own conn, and the call's return value becomes the step's result.
                return conn.UpdateLocalRecords ("VoucherTypes", "vtyp_code = 506", new DbParameter[]
                {
                    c.Db.DbParameter ("@vtyp_mydata_invoicetype",       ORM.Model.myDATA.InvoiceType.Item93.ToString()),
                    c.Db.DbParameter ("@vtyp_mydata_invoicetype_ineu",  ORM.Model.myDATA.InvoiceType.Item93.ToString()),
                    c.Db.DbParameter ("@vtyp_mydata_invoicetype_noneu", ORM.Model.myDATA.InvoiceType.Item93.ToString())
                }, false, conn.GetCS ());
            })
        );
        #endregion
    }
}
