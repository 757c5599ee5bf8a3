using tornevo.Core.API;
using tornevo.Core.API.AppLogic;
using tornevo.Core.API.BatchProcessing;
using tornevo.Core.API.Controllers.Common;
using tornevo.Core.API.Controllers.Documents;
using tornevo.Core.API.Controllers.Eshop;
using tornevo.Core.API.CustomFields;
using tornevo.Core.API.DataImport.Methods;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API.Eshop.Exporters;
using tornevo.Core.API.Eshop.Paypal;
using tornevo.Core.ControlObjects.DataGrid;
using tornevo.Core.DevExpressReports;
using tornevo.Core.DevExpressReports.Providers;
using tornevo.Core.DevExpressReports.Providers.EDocs;
using tornevo.Core.ControlObjects;
using tornevo.Core.ControlObjects.DataGrid;
using tornevo.Core.DevExpressReports;
using tornevo.Core.DevExpressReports.Printing;
using tornevo.Core.DevExpressReports.Providers;
using tornevo.Core.DevExpressReports.Providers.EDocs;
using tornevo.Core.ORM.Entities;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.AppLogic;
using tornevo.Core.API.DataImport.Methods;
using tornevo.Core.API.DataLogic;
using tornevo.Core.API.DBTasks;
using tornevo.Core.API.DBTasks.UpgradeSteps;
using tornevo.Core.API.Eshop.Paypal;
using tornevo.Core.API.FormLogic;
using tornevo.Core.ControlObjects.DataGrid;
using tornevo.Core.DevExpressReports;
using tornevo.Core.DevExpressReports.EDocs;
using tornevo.Core.DevExpressReports.Printing;
using tornevo.Core.DevExpressReports.Providers;
using tornevo.Core.DevExpressReports.Providers.EDocs;
using tornevo.Core.ORM.Enums;
using tornevo.Core.ORM.Model;
using System;
using System.Data.Common;
using System.IO.Compression;
using System.Xml.Serialization;
using tlk;
using alneria.API;
using alneria.API.Documents;
using alneria.API.Documents.MyDATA;
using alneria.API.Documents.MyDATA.Entities;
using alneria.API.DBTasks;
using alneria.API.DBTasks.Upgrade;
using alneria.API.DBTasks.Upgrade.Steps;
using alneria.Connectivity;
using alneria.Connectivity.Interfaces;
using alneria.Connectivity.ORM;
using alneria.Connectivity.SMTP;
using alneria.Connectivity.SQLite;
using tlk.csv;
using tlk.Export_Import;
using tlk.Export_Import.Methods;
using tlk.Serializers;
using tlk.System;
using tlk.System.Data;
using Newtonsoft.Json;

using tornevo.Core.API.AppLogic.Auth;
using tornevo.Core.RAD.AppLogic;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NotImplementedException = System.NotImplementedException;
using NotSupportedException = System.NotSupportedException;
using alneria.API.DBTasks.Builders;

using tornevo.Core.API.AppLogic;
using tornevo.Core.DevExpressReports;
using Amazon.Lambda.APIGatewayEvents;
using alneria.API.Documents.Purchases;
using alneria.Connectivity.Interfaces;
using System.Collections.Concurrent;
using tlk.Providers;
using alneria.API.Documents.EShop;
using DevExpress.XtraPrinting.Drawing;

namespace tornevo.Core
{
	/// <summary>
	/// Sets the myDATA invoice type of voucher type 658 for all three markets.
	/// </summary>
	public class Upgrade_2_02_37 : Upgrade
	{
        /// <summary>
        /// An UPDATE without an insert, so a database with no 658 row is left unchanged and no
        /// error is raised. Running it again gives the same result.
        /// </summary>
        [UpgradeGlobalData(dbVersion: "2.02.37")]
        public static void Upgrade_Source_2_02_37(string cs)
        {
            // To return informatino to upgrade form.
            Result r = new Result();

            var c = Configuration.conn; // -V3007
            c.ExecuteScript($@"
UPDATE      [VoucherTypes]
SET         vtyp_mydata_invoicetype = 'Item82',
            vtyp_mydata_invoicetype_ineu = 'Item82',
            vtyp_mydata_invoicetype_noneu = 'Item82'
WHERE       vtyp_code = {658}", cs);
        }


        /// <summary>
        /// The master database updates no rows directly; it reruns the common voucher-type routine
        /// and then clears the cache so the change is reloaded.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.37")]
        public static void Upgrade_Master_2_02_37(string cs)
        {
            Upgrade.Upgrade_Master_Common_VoucherTypesItems(cs);
            Upgrade.ResetVoucherTypesItems();
        }
	}
}
