using tornevo.Core.API;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

namespace tornevo.Core
{
    public class Upgrade_2_05_13 : Upgrade
    {
        /// <summary>
        /// Never assigned, so the global-data method for this version does nothing.
        /// </summary>
        static UpgradeTask GlobalData_2_05_13;

        [UpgradeMasterSingleDb("2.05.13")]
        public static void Upgrade_Master_2_05_13(string cs)
        {
            Upgrade_OncePerDb_2_05_13(cs);
        }

        [UpgradeOncePerDb("2.05.13")]
        public static void Upgrade_OncePerDb_2_05_13(string cstring)
        {
            // This result is never checked; a failing CreateIndex throws directly out of the
            // once-per-database step.
            var result = new Result();
            // Add indexes for massive item invetory analysis performance improvements
            // This index covers: filtering by itin_type, joining with dates, and resolving items
            conn.CreateIndex("T_ItemsInventory", "IX_T_ItemsInventory_TypeDate_Main", new[] { "itin_type", "itin_date", "item_code_sales" }, cstring);
            // This index helps optimize the 'WHERE' clause evaluation
            // It covers quantity checks and value sums without looking up the main table
            conn.CreateIndex("T_ItemsInventory", "IX_T_ItemsInventory_Filter_Optimized",
            [
                "item_code_sales",
                "itin_type",
                "invt_quantity",
                "itin_quantity",
                "itin_uvalue"
            ], cstring);

            // This index helps optimize the weighted average calculation for previous stock
            // If filtering by date and quantity comes first, it drastically narrows the range
            conn.CreateIndex("T_ItemsInventory", "IX_T_ItemsInventory_PrevS_Optimized",
            [
                "item_code_sales",
                "itin_date",
                "itin_uvalue",
                "itin_quantity",
                "invt_quantity",
                "itin_type"
            ], cstring);
        }

        [UpgradeGlobalData("2.05.13")]
        public static void Upgrade_Source_2_05_13(string cs)
        {
            Result res = new Result();
            if (GlobalData_2_05_13 is UpgradeDataGlobalData step)
            {
                step.StopOnCheckError = true;
                step.Start();
                step.ExecuteAll(cs);
                step.ValidateResultBase(res);
            }
        }

        static Result UpgradeStepCommon(ConnBase conn)
        {
            Result result = new Result();

            var cs = conn.GetCS();
            return result;
        }

    }
}
