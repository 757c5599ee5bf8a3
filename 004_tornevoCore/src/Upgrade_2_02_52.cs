/*
 * Re-seeds the units of measurement with Greek short codes and English abbreviations, and deletes
 * a visible unit named "set". It also merges message 194 with message 195 by rewriting 194's text
 * and deleting 195. Two static tasks hold this work, and Upgrade_Source_2_02_52 runs them in
 * order, units first, into one Result. The master method calls the empty once-per-db step, runs
 * both tasks, updates the Messages and ListOfValues master tables, and then resets and repopulates
 * the cached lists.
 */
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using System.Data.Common;

namespace tornevo.Core
{
    public class Upgrade_2_02_52 : Upgrade
    {
        #region Masters

        [UpgradeMasterSingleDb ("2.02.52")]
        public static void Upgrade_Master_2_02_52 (string cs)
        {
            Upgrade_OncePerDb_2_02_52 (cs);
            Upgrade_Source_2_02_52 (cs);
            Configuration.conn.UpdateMasterTable ("Messages",     "mess_code", cs);
            Configuration.conn.UpdateMasterTable ("ListOfValues", "lval_code", cs);
            // The resets come after both master table updates, so the cached lists are rebuilt
            // from the changed tables.
            ObjectLists.ResetListOfValues ();
            CommonLists.ResetMessages ();
            CommonLists.PopulateMessages ();
        }

        #endregion

        #region Once per DB

        [UpgradeOncePerDb ("2.02.52")]
        public static void Upgrade_OncePerDb_2_02_52 (string cstring)
        {
            var r = new Result ();
        }

        #endregion

        #region Scripts

        [UpgradeGlobalData ("2.02.52")]
        public static void Upgrade_Source_2_02_52 (string cs)
        {
            var r = new Result ();

            // This task is created under the literal name "Upgrade_Source_2_02_51", not this
            // method's name, yet it runs as part of version 2.02.52.
            var step1 = GlobalData_2_02_51 as UpgradeDataGlobalData;
            if (step1 != null)
            {
                step1.StopOnCheckError = true;
                step1.Start ();
                step1.ExecuteAll (cs);
                step1.ValidateResultBase (r);
            }

            // Reached only if the unit task did not throw, and uses the same stop-on-error and
            // validation sequence.
            var step2 = GlobalData_2_02_52 as UpgradeDataGlobalData;
            if (step2 != null)
            {
                step2.StopOnCheckError = true;
                step2.Start ();
                step2.ExecuteAll (cs);
                step2.ValidateResultBase (r);
            }
        }

        #endregion

        #region Source

        /// <summary>
        /// The units of measurement.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_51 = new UpgradeDataGlobalData 
        (
            "Upgrade_Source_2_02_51",
            new UpgListOfValues ("piece",       "Piece" ,     null, null, "unitmeasurement",  "τεμ",     "pcs",    "Τεμάχια"  ,              null) { MyDataCode = "1" },
            new UpgListOfValues ("kilogram",    "Kilogram",   null, null, "unitmeasurement",  "χγμ",      "kg",    "Κιλά"     ,              null) { MyDataCode = "2" },
            new UpgListOfValues ("litre",       "Litre" ,     null, null, "unitmeasurement",  "λιτ",      "lt",    "Λίτρα"    ,              null) { MyDataCode = "3" },
            new UpgListOfValues ("meter",       "Meter",      null, null, "unitmeasurement",   "μ",      "m.",    "Μέτρα"    ,              null) { MyDataCode = "4" },
            new UpgListOfValues ("squaremeter", "Square Meter",    null, null, "unitmeasurement",  "μ²",      "m²",      "Τετρ. Μέτρα",           null) { MyDataCode = "5" },
            new UpgListOfValues ("cubicmeter",  "Cubic Meter",     null, null, "unitmeasurement",  "μ³",      "m³",      "Κυβικά Μέτρα",                null) { MyDataCode = "6" },
            new UpgListOfValues ("Other items", "Other Items",  null, null, "unitmeasurement",   "-",      "-",      "Τεμάχια Λοιπές - Περιπτώσεις"  , null) { MyDataCode = "7" },

            new UpgradeStepCommon ("disable set", "disable set unitmeasurement", (c, upgstep) =>
            {
                // Looks up a LOVValue that is visible, of type unitmeasurement and named 'set', on
                // the step connection's own connection string; the remaining flags are passed
                // through unchanged.
                var v = c.ORMObject <LOVValue> ("lval_visible = 1 AND lval_typename = 'unitmeasurement' AND lval_name = 'set'", null, null, c.GetCS (), false, true, true, -1);
                // When a row is found, the delete call's result becomes the step result; when
                // nothing matches, null is returned and nothing is changed.
                if (v != null) return v.Delete (false, false, false);
                return null;
            })
        );

        #endregion


        #region Source

        /// <summary>
        /// The message text corrections.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_52 = new UpgradeDataGlobalData 
        (
            nameof (Upgrade_Source_2_02_52),
            new UpgradeStepCommon ("merge Item15 names", "correct Item15 names", (conn, upgstep) =>
            {
                var cs  = conn.GetCS ();
                var m15 = conn.ORMObject <Message> ("mess_code = 194", null, null, cs, false, true, false, -1);
                Message m16;
                // The && short-circuits, so message 195 is loaded only when 194 exists; if either
                // is missing, the step returns false and neither record is touched.
                if (m15 != null && (m16 = conn.ORMObject <Message> ("mess_code = 195", null, null, cs, false, true, false, -1)) != null)
                {
                    m15.Text = $"'Τιμολόγιο Πώλησης / Εκκαθάριση Πωλήσεων Τρίτων - Αμοιβή από Πωλήσεις Τρίτων";
                    // Message 194 is saved before 195 is deleted, so if the save throws, the
                    // second message is still in place.
                    m15.Save (cstring: cs);
                    m16.Delete (false, true, false);
                    return true;
                }
                return false;
            })
        );

        #endregion
    }
}
