/*
 * Extends ListOfValues with a nullable smallint column lval_items and seeds two groups of
 * list-of-values rows: units of measurement under type "unitmeasurement" and shipping purposes
 * under "shipping_purpose", each row carrying a MyDataCode. The two groups are static
 * UpgradeDataGlobalData tasks built when the class is first used. Upgrade_Source_2_02_46 runs them
 * one after the other, units first, and reports both into one Result. The master method orders the
 * whole upgrade: schema change, then data, then the Messages and ListOfValues master table
 * updates, and finally clearing and reloading the in-memory lists.
 */
using System.Linq;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.PersistentData;
using alneria.Connectivity;
using alneria.API.DBTasks;

namespace tornevo.Core
{
    public class Upgrade_2_02_46 : Upgrade
    {
        #region Scripts "Once Per DB"

        /// <summary>
        /// Add Columns
        /// </summary>
        /// <param name="cstring"></param>
        [UpgradeOncePerDb ("2.02.46")]
        public static void Upgrade_OncePerDb_2_02_46 (string cstring)
        {
            var r = new Result ();
            // Adds lval_items as "smallint NULL", so existing rows can keep a null value instead
            // of needing a default; the target database comes from cstring, and the three trailing
            // flags are passed to the connection unchanged.
            Configuration.conn.AddDbTableColumn ("ListOfValues", "lval_items", "smallint NULL", cstring, true, true, true);
        }

        #endregion


        #region Scripts "Global Data"

        /// <summary>
        /// The units of measurement.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_46 = new UpgradeDataGlobalData 
        (
            nameof (Upgrade_Source_2_02_46),
            new UpgListOfValues ("piece",     "Piece" ,     null, null, "unitmeasurement",  "pcs",    "pcs",   "Τεμάχια"  ,              null) { MyDataCode = "1" },
            new UpgListOfValues ("kilogram",  "Kilogram",   null, null, "unitmeasurement",  "kg",     "kg",    "Κιλά"     ,              null) { MyDataCode = "2" },
            new UpgListOfValues ("litre",     "Litre" ,     null, null, "unitmeasurement",  "lt",     "lt",    "Λίτρα"    ,              null) { MyDataCode = "3" },
            new UpgListOfValues ("meter",     "Meter",      null, null, "unitmeasurement",  "m",      "m",     "Μέτρα"    ,              null) { MyDataCode = "4" },
            new UpgListOfValues ("squaremeter","Square Meter", null, null, "unitmeasurement",  "m²",      "m²",      "Τετραγωνικά Μέτρα",           null) { MyDataCode = "5" },
            new UpgListOfValues ("cubicmeter", "Cubic Meter",  null, null, "unitmeasurement",  "m³",      "m³",      "Κυβικά Μέτρα",                null) { MyDataCode = "6" },
            new UpgListOfValues ("Other items", "Other Items",  null, null, "unitmeasurement",  "-",      "-",      "Τεμάχια Λοιπές - Περιπτώσεις"  , null) { MyDataCode = "7" }
           );

        /// <summary>
        /// The shipping purposes.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_46_ShissingPurposes = new UpgradeDataGlobalData 
        (
            nameof (GlobalData_2_02_46_ShissingPurposes),
            new UpgListOfValues ("return", "Return", null, null, "shipping_purpose",  "επ",     "ret",    "Επιστροφή" , null)        { MyDataCode = "5" },
            new UpgListOfValues ("purchase", "Purchase", null, null, "shipping_purpose",  "αγ",     "pur",    "Αγορά"     , null)        { MyDataCode = "9" },
            new UpgListOfValues ("supply", "Supply of ships and aircraft", null, null, "shipping_purpose",  "ΕΦ",     "SUP",    "Εφοδιασμός πλοίων και αεροσκαφών" , null)        { MyDataCode = "10" },
            new UpgListOfValues ("free", "Free distribution", null, null, "shipping_purpose",  "ΔΩΡ",     "FRE",    "Δωρεάν διάθεση" , null)        { MyDataCode = "11" },
            new UpgListOfValues ("warranty", "Warranty", null, null, "shipping_purpose",  "ΕΓΓ",     "WAR",    "Εγγύηση" , null)        { MyDataCode = "12" },
            new UpgListOfValues ("lending", "Lending", null, null, "shipping_purpose",  "ΧΡΣ",     "LOA",    "Χρησιδανεισμός"     , null)        { MyDataCode = "13" },
            new UpgListOfValues ("storage", "Storage to third parties", null, null, "shipping_purpose",  "ΑΠΤ",     "STT",    "Αποθήκευση σε Τρίτους" , null)        { MyDataCode = "14" },
            new UpgListOfValues ("return", "Return from storage", null, null, "shipping_purpose",  "ΕΦΦ",     "RST",    "Επιστροφή από Φύλαξη" , null)        { MyDataCode = "15" },
            new UpgListOfValues ("recycling", "Recycling", null, null, "shipping_purpose",  "ΑΝΚ",     "REC",    "Ανακύκλωση" , null)        { MyDataCode = "16" },
            new UpgListOfValues ("destruction", "Destruction of waste material", null, null, "shipping_purpose",  "ΚΑΥ",     "DES",    "Καταστροφή άχρηστου υλικού"     , null)        { MyDataCode = "17" }
           );

        #endregion Scripts "Global Data"


        #region Scripts "Scripts"

        /// <summary>
        /// Runs the global data tasks.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeGlobalData ("2.02.46")]
        public static void Upgrade_Source_2_02_46 (string cs)
        {
            var r = new Result ();
            var conn = Configuration.conn;

            // The field is typed UpgradeTask, so it is cast to UpgradeDataGlobalData; if it held
            // another task type the cast would yield null and the step would be skipped instead of
            // throwing.
            var step1 = GlobalData_2_02_46 as UpgradeDataGlobalData;
            if (step1 != null)
            {
                // Set before Start and ExecuteAll so it already applies while the rows are checked
                // and written.
                step1.StopOnCheckError = true;
                step1.Start ();
                step1.ExecuteAll (cs);
                // Folds this task's outcome into r, the same Result the shipping-purpose task
                // reports into below.
                step1.ValidateResultBase (r);
            }

            // Runs the shipping-purpose rows with the same sequence; it is reached only if the
            // unit task did not throw.
            var step2 = GlobalData_2_02_46_ShissingPurposes as UpgradeDataGlobalData;
            if (step2 != null)
            {
                step2.StopOnCheckError = true;
                step2.Start ();
                step2.ExecuteAll (cs);
                step2.ValidateResultBase (r);
            }
        }

        #endregion Scripts "Scripts"


        #region Scripts "Master"

        /// <summary>
        /// Upgrades the for single database.
        /// </summary>
        /// <param name="cs">The cs.</param>
        [UpgradeMasterSingleDb ("2.02.46")]
        public static void Upgrade_Master_2_02_46 (string cs)
        {
            // The once-per-db step is called directly here, so a master run of this version adds
            // the column before any list-of-values rows are written.
            Upgrade_OncePerDb_2_02_46 (cs);
            Upgrade_Source_2_02_46 (cs);
            Configuration.conn.UpdateMasterTable ("Messages",    "mess_code", cs);
            Configuration.conn.UpdateMasterTable ("ListOfValues", "lval_code", cs);
            // The cached lists are reset only after both master tables are updated, so any reload
            // happens after the tables change; messages are repopulated at once, while the list of
            // values is only cleared.
            ObjectLists.ResetListOfValues ();
            CommonLists.ResetMessages ();
            CommonLists.PopulateMessages ();
        }

        #endregion
    }
}
