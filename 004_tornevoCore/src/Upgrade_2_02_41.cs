/*
 * Adds one tax authority, code 293, to the TaxAuthorities table if no matching row exists. The
 * master handler calls the source handler, so both kinds of database receive the same insert.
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
	public class Upgrade_2_02_41 : Upgrade
	{
        [UpgradeGlobalData(dbVersion: "2.02.41")]
        public static void Upgrade_Source_2_02_41(string cs)
        {
            var c = Configuration.conn; // -V3007

            // Each value is wrapped in a named parameter through Add. Those parameters serve both
            // as the inserted columns and as the match clause.
            int taxa_code = 293;
            DbParameter _taxa_code = Add("@taxa_code", taxa_code);
            DbParameter _taxa_name = Add("@taxa_name", "ΚΕ.ΦΟ.Δ.Ε. Αττικής");
            DbParameter _taxa_visible = Add("@taxa_visible", true);
            DbParameter _taxa_intcode = Add("@taxa_intcode", "1190");
            DbParameter _taxa_changed_reason = Add("@taxa_changed_reason", -1);
            DbParameter _taxa_area = Add("@taxa_area", "ΑΤΤΙΚΗΣ");
			DbParameter _taxa_enabled = Add("@taxa_enabled", true);


			// The existence clause is built from the name parameter alone, so a row with the same
			// name blocks the insert whatever its code.
			c.InsertRecordIfNotExists(cs, "TaxAuthorities", new[] { _taxa_code, _taxa_name, _taxa_visible, _taxa_intcode, _taxa_changed_reason, _taxa_area, _taxa_enabled}, c.Db.ToSqlClause(_taxa_name), _taxa_visible.ParameterName, IdentityInsert.No);

        }


        [UpgradeMasterSingleDb(dbVersion: "2.02.41")]
        public static void Upgrade_Master_2_02_41(string cs)
        {
            // The master database gets the identical insert-if-missing.
            Upgrade_Source_2_02_41(cs);
        }
	}
}
