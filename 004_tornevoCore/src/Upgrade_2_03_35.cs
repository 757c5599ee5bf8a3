/*
 * Drops the foreign key customfieldvalues_customfieldvalues from CustomFieldValues and then calls
 * GetTables on the same connection string. The master method runs only this step, and any error is
 * logged and rethrown.
 */
using System;
using alneria.API.DBTasks.Upgrade;
using tornevo.Core;
using tornevo.Core.API;

namespace tornevo.Core
{
	public class Upgrade_2_03_35 : Upgrade
	{

		[UpgradeGlobalData ("2.03.35")]
		public static void Upgrade_Source_DROP_IDX_CustomFieldValues (string cs)
		{
			try
			{
				var n = new (string, string) [] { ("CustomFieldValues", "customfieldvalues_customfieldvalues") };
				conn.DropDbForeignKey (n, cs, true);
				conn.GetTables (null, null, null, cs, true);
			}
			catch (Exception ex) { Log.Exc (ex); throw; }
		}


		#region Masters

		[UpgradeMasterSingleDb ("2.03.35")]
		public static void Upgrade_Master_2_03_35 (string cs)
		{
			Upgrade_Source_DROP_IDX_CustomFieldValues (cs);
		}

		#endregion
	}
}
