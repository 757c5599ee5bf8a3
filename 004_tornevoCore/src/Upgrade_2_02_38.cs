/*
 * Changes two countries' VAT rates through a shared task. Estonia goes from 0.20 to 0.22 and
 * Luxembourg from 0.16 to 0.17; rates are stored as fractions, so 0.22 means 22%. The source
 * handler starts and runs every step, then validates. The master handler applies the same task's
 * master data.
 */
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System;
using System.Data.Common;
using System.IO.Compression;
using System.Xml.Serialization;
using alneria.API;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using Newtonsoft.Json;

using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NotImplementedException = System.NotImplementedException;
using NotSupportedException = System.NotSupportedException;

using Amazon.Lambda.APIGatewayEvents;
using System.Collections.Concurrent;
using DevExpress.XtraPrinting.Drawing;

namespace tornevo.Core
{
	public class Upgrade_2_02_38 : Upgrade
	{
        /// <summary>
        /// Each step names the country together with its expected old rate and the new rate; the
        /// two countries are handled independently.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_38 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_02_38),
            // Step 01: VAT rates
                    new UpgVATRate("Estonia Rates",
                        countryname: "Estonia",
                        oldvalue: 0.20m,
                        newvalue: 0.22m
                    ),

                    new UpgVATRate("Luxembourg Rates",
                        countryname: "Luxembourg",
                        oldvalue: 0.16m,
                        newvalue: 0.17m
                    )
		);

        [UpgradeGlobalData(dbVersion: "2.02.38")]
        public static void Upgrade_Source_2_02_38(string cs)
        {
            // To return informatino to upgrade form.
            Result r = new Result();

            var c = Configuration.conn; // -V3007

            UpgradeTask vtype01 = GlobalData_2_02_38;
            // Check errors do not halt this task, unlike the voucher-type upgrade in 2.02.35.
            vtype01.StopOnCheckError = false;

            vtype01.Start();
            // Runs both VAT steps in their declared order, Estonia first.
            vtype01.ExecuteAll(cs);
            vtype01.ValidateResultBase(r);
        }


        /// <summary>
        /// Reuses the same rate task for the master database.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.38")]
        public static void Upgrade_Master_2_02_38(string cs)
        {
            UpgradeTask G = GlobalData_2_02_38;

            var c = Configuration.conn; // -V3007
            G.UpgradeMasterData(cs);
        }
	}
}
