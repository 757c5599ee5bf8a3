/*
 * Adds or updates shipping-purpose values through two global-data tasks, then refreshes the
 * LOVValue, Message and VoucherType master tables. The first task writes four list-of-values
 * entries under 'shipping_purpose', with MyDataCode 5, 15, 18 and 19. The second task moves
 * VoucherTypes rows whose vtyp_shippingpurpose is 'discount' or 'return' to 'return_credit'. On a
 * master database, the entry runs the empty per-database step, refreshes the three tables and
 * resets voucher-type items. It adds extra columns only when a single-file connection exists.
 */
namespace tornevo.Core;

using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data.Common;
using System.Linq.Expressions;
using System.Resources;
using System.Xml.Serialization;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;

public class Upgrade_2_04_87 : Upgrade
{
    [UpgradeMasterSingleDb("2.04.87")]
    public static void Upgrade_Master_2_04_87(string cs)
    {
        Upgrade_OncePerDb_2_04_87(cs);

        Configuration.conn.UpdateMasterTable<LOVValue>(cs);
        Configuration.conn.UpdateMasterTable<Message>(cs);
        Configuration.conn.UpdateMasterTable<VoucherType>(cs);
        // The voucher-type items are reset only after VoucherType has been reloaded.
        ResetVoucherTypesItems();

        if (Configuration.conn_singlefile != null)
        {
            var result = Configuration.conn.EnsureAllExtraColumns(cs);
        }
    }

    [UpgradeOncePerDb("2.04.87")]
    public static void Upgrade_OncePerDb_2_04_87(string cstring)
    {
    }

    [UpgradeGlobalData("2.04.87")]
    public static void Upgrade_Source_2_04_87(string cs)
    {
        var result = new Result();

        // The list-of-values task runs before the voucher-type task, so the 'return_credit' entry
        // is written before any rows are switched to it. Each block is skipped if its field is not
        // an UpgradeDataGlobalData.
        if (GlobalData_2_04_87_ShippingPurposes_5_15_18_19 is UpgradeDataGlobalData tasksource1)
        {
            tasksource1.StopOnCheckError = true;
            tasksource1.Start();
            tasksource1.ExecuteAll(cs);
            tasksource1.ValidateResultBase(result);
        }

        if (GlobalData_2_04_87_VoucherType_ShippingPurpose_ReturnCredit is UpgradeDataGlobalData tasksource2)
        {
            tasksource2.StopOnCheckError = true;
            tasksource2.Start();
            tasksource2.ExecuteAll(cs);
            tasksource2.ValidateResultBase(result);
        }
    }


    private static UpgradeTask GlobalData_2_04_87_VoucherType_ShippingPurpose_ReturnCredit = new UpgradeDataGlobalData(nameof(GlobalData_2_04_87_VoucherType_ShippingPurpose_ReturnCredit), [
        new UpgradeStepCommon("Update vtyp_shipping_purpose", "Update vtyp_shipping_purpose for return credit", (conn, step) =>
        {
            var result = new Result();

            step.RunAction(result, () =>
            {
                // For example, a row with 'return' becomes 'return_credit', which has MyDataCode
                // 5; the key 'return' itself now carries MyDataCode 15 with the safekeeping label.
                var r1 = step.UpdateRecords("VoucherTypes", "vtyp_shippingpurpose in ('discount', 'return')", db.SetParameters().With("vtyp_shippingpurpose", "return_credit"), conn.GetCS());
            }, true);

            return result;
        }),
    ]);

    private static UpgradeTask GlobalData_2_04_87_ShippingPurposes_5_15_18_19 = new UpgradeDataGlobalData(nameof(GlobalData_2_04_87_ShippingPurposes_5_15_18_19), [

        new UpgListOfValues("return_credit", "Return", null, null,"shipping_purpose","επ","ret","Επιστροφή" ){ MyDataCode="5" },
        new UpgListOfValues("return", "Return from Safekeeping", null, null,"shipping_purpose","επ.φυλ.","ret.safe","Επιστροφή από Φύλαξη"){ MyDataCode="15" },
        new UpgListOfValues("movefixedassets", "Movement of Fixed Assets (Internal Transfer)", null, null,"shipping_purpose","διακ.παγ.","mov.assets","Διακίνηση Παγίων (Ενδοδιακίνηση)"){ MyDataCode="18" },
        new UpgListOfValues("othertransfers", "Other Movements/Transfers", null, null,"shipping_purpose","λοιπ.διακ.","other trans.","Λοιπές Διακινήσεις"){ MyDataCode="19" },
    ]);
}
