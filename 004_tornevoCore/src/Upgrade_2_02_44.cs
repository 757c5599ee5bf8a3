/*
 * Changes Finland's VAT rate from 0.24 to 0.255 and adds nullable bit columns invt_novat195 and
 * item_novat195 to InvoiceItems and Items. The column additions run once per database. The rate
 * change goes through a shared task in the global-data handler. The master handler runs the rate
 * change first and then the column additions, both on the same connection string.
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
    public class Upgrade_2_02_44 : Upgrade
    {
        /// <summary>
        /// The new rate 0.255 means 25.5%, which is why the decimal has three places.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_44 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_02_44),
                // Step 01: VAT rates
                        new UpgVATRate("Finland Rates",
                            countryname: "Finland",
                            oldvalue: 0.24m,
                            newvalue: 0.255m
                        )
            );

        /// <summary>
        /// Each access reads Configuration.conn again rather than caching it.
        /// </summary>
        private static alneria.Connectivity.ConnBase c => Configuration.conn;

        [UpgradeOncePerDb(dbVersion: "2.02.44")]
        public static void Upgrade_OncePerDb_2_02_44(string cstring)
        {
            Result r = new();
            // Both columns are added as bit null, so existing rows are left without a value.
            r.MergeItems(c.AddDbTableColumn("InvoiceItems", "invt_novat195", "bit null", cstring, true, true, true));
            r.MergeItems(c.AddDbTableColumn("Items", "item_novat195", "bit null", cstring, true, true, true));
        }

        [UpgradeGlobalData(dbVersion: "2.02.44")]
        public static void Upgrade_Source_2_02_44(string cs)
        {
            // To return informatino to upgrade form.
            Result r = new Result();

            var c = Configuration.conn; // -V3007

            UpgradeTask vtype01 = GlobalData_2_02_44;
            // Check errors stop this task, unlike the 2.02.38 rate upgrade.
            vtype01.StopOnCheckError = true;

            vtype01.Start();
            vtype01.ExecuteAll(cs);
            vtype01.ValidateResultBase(r);
        }

        [UpgradeMasterSingleDb(dbVersion: "2.02.44")]
        public static void Upgrade_Master_2_02_44(string cs)
        {
            // The master database receives the rate change before the new columns, since the
            // source handler is called first.
            Upgrade_Source_2_02_44(cs);
            Upgrade_OncePerDb_2_02_44(cs);
        }
    }
}
