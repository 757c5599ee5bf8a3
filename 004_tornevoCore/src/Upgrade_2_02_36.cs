/*
 * Adds three invoice custom fields for voucher type 658 (one text field and two date fields) as
 * the 2.02.36 data upgrade. Upgrade_Source_2_02_36 runs all steps of the shared task, merges their
 * results, resets the custom-field data and then validates. The master handler applies the same
 * task's master data.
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
    public class Upgrade_2_02_36 : Upgrade
    {
        /// <summary>
        /// The three steps differ only in their number (17, 18, 19), label and field type. All of
        /// them target the invoices entity and voucher type 658.
        /// </summary>
        private static UpgradeTask GlobalData_2_02_36 = new UpgradeDataGlobalData(nameof(Upgrade_Source_2_02_36),
            // Step 01: ESAETA custom fields
                    new UpgCreateCustomFields("ESAETA custom field", 17, "Παραστατικό πώλησης",
                        new CustomField()
                        {
                            cufi_entity = "invoices",
                            cufi_type = CustomFieldsTypesEnum.Text, // value 0
                            cufi_vouchertype = 658
                        }
                    ),

                    new UpgCreateCustomFields("ESAETA custom field", 18, "Διαμονή έως",
                        new CustomField()
                        {
                            cufi_entity = "invoices",
                            cufi_type = CustomFieldsTypesEnum.Date, // value = 1
                            cufi_vouchertype = 658
                        }
                    ),

                    new UpgCreateCustomFields("ESAETA custom field", 19, "Διαμονή από",
                        new CustomField()
                        {
                            cufi_entity = "invoices",
                            cufi_type = CustomFieldsTypesEnum.Date, // value = 1
                            cufi_vouchertype = 658
                        }
                    )
		);
        [UpgradeGlobalData(dbVersion: "2.02.36")]
        public static void Upgrade_Source_2_02_36(string cs)
        {
            UpgradeTask vtype01 = GlobalData_2_02_36;
            // This is set to false here, whereas the 2.02.35 upgrade sets it to true.
            vtype01.StopOnCheckError = false;

            vtype01.Start();

            // To return informatino to upgrade form.
            Result r = new Result();

            var c = Configuration.conn; // -V3007

            UpgCreateCustomFields vtyp_vtype01 = vtype01.GetStep<UpgCreateCustomFields>();

            // ExecuteAll runs every step in the task, and its results are merged into r, which
            // ValidateResultBase checks at the end.
            r.Merge(vtype01.ExecuteAll(cs));

            // The reset comes after all three fields are written and before validation.
            Upgrade.ResetCustomFields(cs);

            vtype01.ValidateResultBase(r);
        }


        /// <summary>
        /// Applies the task's master data to the single master database.
        /// </summary>
        [UpgradeMasterSingleDb(dbVersion: "2.02.36")]
        public static void Upgrade_Master_2_02_36(string cs)
        {
            UpgradeTask G = GlobalData_2_02_36;
            G.UpgradeMasterData(cs);
        }
    }
}
