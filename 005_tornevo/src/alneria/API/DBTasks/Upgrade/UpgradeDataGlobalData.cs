/*
 * Upgrade task bound to the global-data upgrade kind, built from a script name and its ordered
 * steps.
 */
using tornevo.Core;
using tornevo.Core.API;
using System.Runtime.CompilerServices;

using UpgradeContext = alneria.API.DBTasks.Upgrade.UpgradeKind;

namespace alneria.API.DBTasks.Upgrade
{
    public class UpgradeDataGlobalData : UpgradeTask
    {
        public UpgradeDataGlobalData(string scriptName, params UpgradeStepBase[] items) : base(UpgradeContext.GlobalData, scriptName, items)
        {
        }
    }
}
