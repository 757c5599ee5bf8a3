/*
 * Once-per-database upgrade for version 2.03.62 that changes the insi_sign2 column of
 * InvoiceSigning to nvarchar(250) NULL.
 */
using System;
using System.Configuration;
using System.Data.Common;
using alneria.API.DBTasks.Upgrade;
using alneria.Connectivity;
using alneria.API.Admin;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using tornevo.Core.API.DBTasks;
using static tornevo.Core.API.Result;
using static System.DateTime;
using static tornevo.Core.Configuration;
using static tornevo.Core.ORM.Model.VoucherType;

namespace tornevo.Core
{
    public class Upgrade_2_03_62 : Upgrade
    {
        [UpgradeOncePerDb("2.03.62", null)]
		public static new void Upgrade_OncePerDb_2_03_62(string cstring)
        {
            // The column type is given as a full SQL definition, its nullability included.
            conn.ModifyDbTableColumn("InvoiceSigning", "insi_sign2", "nvarchar(250) NULL", cstring, true);
        }		
    }
}
