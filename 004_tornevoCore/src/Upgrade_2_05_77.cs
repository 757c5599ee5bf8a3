/*
 * Exercises the upgrade runner for 2.05.77 with log lines and a thrown exception. The master entry
 * point runs the once-per-database method, which only logs, and then the global data method, which
 * always throws.
 */
using alneria.API.DBTasks.Upgrade;
namespace tornevo.Core;

public class Upgrade_2_05_77 : Upgrade
{
    [UpgradeMasterSingleDb("2.05.77")]
    public static void Upgrade_Master_2_05_77(string cs)
    {
        Upgrade_OncePerDb_2_05_77(cs);
        // The exception from Upgrade_Source_2_05_77 propagates out of this method. Because of
        // that, the log line after this call is not reached.
        Upgrade_Source_2_05_77(cs);

        Log.WriteLine("Testing TLKUpgradeTasks (Upgrade_Master_2_05_77) ...", true);
    }

    [UpgradeOncePerDb("2.05.77")]
    public static void Upgrade_OncePerDb_2_05_77(string cstring)
    {
        var res = new API.Result();

        Log.WriteLine("Testing TLKUpgradeTasks (Upgrade_OncePerDb_2_05_77) ...", true);
    }

    [UpgradeGlobalDataAttribute("2.05.77")]
    public static void Upgrade_Source_2_05_77(string cs)
    {
        var res = new API.Result();

        throw new Exception("Testing TLKUpgradeTasks (error in Upgrade_Source_2_05_77) ...");
    }
}
