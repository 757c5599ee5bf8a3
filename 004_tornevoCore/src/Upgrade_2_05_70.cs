/*
 * Applies VAT rate data for 2.05.70. The master entry point calls the once-per-database method,
 * whose body is empty, and then the global data method. The global data method executes
 * GlobalData_2_05_70, five UpgVATRate steps built in a static initializer.
 */
using alneria.API.DBTasks.Upgrade;

namespace tornevo.Core;

public class Upgrade_2_05_70 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.70")]
    public static void Upgrade_Master_2_05_70(string cs)
    {
        Upgrade_OncePerDb_2_05_70(cs);
        Upgrade_Source_2_05_70(cs);
    }

    [UpgradeOncePerDb("2.05.70")]
    public static void Upgrade_OncePerDb_2_05_70(string cs)
    {
    }

    [UpgradeGlobalDataAttribute("2.05.70")]
    public static void Upgrade_Source_2_05_70(string cs)
    {
        var res = new API.Result();

        if (GlobalData_2_05_70 is UpgradeDataGlobalData checkDataDefs)
        {
            checkDataDefs.StopOnCheckError = true;
            checkDataDefs.Start();
            checkDataDefs.ExecuteAll(cs);
            checkDataDefs.ValidateResultBase(res);
        }
    }

    /// <summary>
    /// Each step gets a code, a null, two decimal values and a country code. Romania has two
    /// entries, RO1 and RO2, which both carry country RO, so each entry keeps a distinct code while
    /// sharing a country.
    /// </summary>
    private static UpgradeTask GlobalData_2_05_70 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_05_70), new UpgradeStepBase[]
    {
        new UpgVATRate("CZ", null, 15.00M, 12.00M, "CZ"),      // Βάση BitCmw63-19920-9DC424-D
        new UpgVATRate("EE", null, 22.00M, 24.00M, "EE"),      // Βάση BitCmw63-19921-356E4B-G
        new UpgVATRate("RO1", null, 19.00M, 21.00M, "RO"),     // Βάση BitCmw63-19922-3D2E31-H
        new UpgVATRate("RO2", null, 9.00M, 11.00M, "RO"),      // Βάση BitCmw63-19923-728953-B
        new UpgVATRate("SK", null, 10.00M, 19.00M, "SK"),      // Βάση BitCmw63-19924-C24D85-K
    });
}
