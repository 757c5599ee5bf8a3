/*
 * Runs the 2.02.35 item step again, using the task object declared by Upgrade_2_02_35 instead of a
 * new one. The voucher type and category codes are read from that shared task, and only
 * CreateItems_ESAETA runs. That recreates or refreshes items 174–191 and their voucher-type links.
 * The master handler applies the shared task's master data.
 */
using System;

using System.Xml.Serialization;
using System.Data.Common;

using System.Collections.Concurrent;
using System.Linq.Expressions;

using alneria.API;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using tornevo.Core;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NotImplementedException = System.NotImplementedException;
using NotSupportedException = System.NotSupportedException;
using Amazon.Lambda.APIGatewayEvents;
using DevExpress.XtraPrinting.Drawing;

namespace tornevo.Core
{
	public class Upgrade_2_02_39 : Upgrade
	{
        /// <summary>
        /// This holds the same task that Upgrade_2_02_35 declares, so its steps and codes stay
        /// identical to that upgrade's.
        /// </summary>
        public static UpgradeTask GlobalData_2_02_39 = Upgrade_2_02_35.GlobalData_2_02_35;

        [UpgradeGlobalData(dbVersion: "2.02.39")]
		public static void Upgrade_Source_2_02_39(string cs)
		{
            UpgradeTask G = GlobalData_2_02_39;
            // Start is called again on the shared task, this time under version 2.02.39.
            G.StopOnCheckError = true;
			G.Start();

            Result r = new Result();

            var c = Configuration.conn; // -V3007


            UpgNewVoucherType vtyp_create = G.GetStep<UpgNewVoucherType>();
            UpgNewItemCategory icat_create = G.GetStep<UpgNewItemCategory>();
            UpgCreateItems items_create = G.GetStep<UpgCreateItems>();

            var vtyp_copyfrom = vtyp_create.Copyfrom;
            int vtyp_newcode = vtyp_create.NewCode.Value;

            int icat_newcode = icat_create.NewCode.Value;
            int icat_parent_code = icat_create.ParentCode.Value;


            // Only the items step runs here. It assumes the voucher type and category from 2.02.35
            // already exist, and its item_code match clause addresses the same codes 174–191.
            var res3 = r.Check(items_create.Execute(cs, () => Upgrade_2_02_35.CreateItems_ESAETA(cs, icat_newcode, icat_parent_code, vtyp_newcode)));
            if (!res3.Finished) return;

			G.ValidateResultBase(r);
            
		}


        /// <summary>
        /// Applies the shared 2.02.35 task's master data under this version.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.39")]
        public static void Upgrade_Master_2_02_39(string cs)
        {
            UpgradeTask G = GlobalData_2_02_39;
            G.UpgradeMasterData(cs);
		}
	}
}
