/*
 * Forces all three myDATA invoice-type columns of voucher type 658 to Item82 with one SQL update.
 * The master handler only refreshes and resets the common voucher-type and item data.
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
	public class Upgrade_2_02_37 : Upgrade
	{
        [UpgradeGlobalData(dbVersion: "2.02.37")]
        public static void Upgrade_Source_2_02_37(string cs)
        {
            // To return informatino to upgrade form.
            Result r = new Result();

            var c = Configuration.conn; // -V3007
            // The code 658 is interpolated as a constant, not taken from input. The string Item82
            // matches the enum member that 2.02.35 assigns to its copied type.
            c.ExecuteScript($@"
UPDATE      [VoucherTypes]
SET         vtyp_mydata_invoicetype = 'Item82',
            vtyp_mydata_invoicetype_ineu = 'Item82',
            vtyp_mydata_invoicetype_noneu = 'Item82'
WHERE       vtyp_code = {658}", cs);
        }


        /// <summary>
        /// This handler runs no SQL of its own. It repeats the common voucher-type and item refresh
        /// and then the reset.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.37")]
        public static void Upgrade_Master_2_02_37(string cs)
        {
            Upgrade.Upgrade_Master_Common_VoucherTypesItems(cs);
            Upgrade.ResetVoucherTypesItems();
        }
	}
}
