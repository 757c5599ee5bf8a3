/*
 * Maps one user action record to the TLK_UserActionLog table through the ORMObject base class.
 * Each property is tied to a column by its ModelAttributes field name, and the upgrade method
 * creates that table with matching columns. Objects are built empty, or filled from a dictionary
 * or a DataRow by the base constructors.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.Logging;
using System;
using alneria.Connectivity;

namespace tornevo.Core.DataTypes.Infrastructure.Logging
{
    /// <summary>
    /// Represents an action performed by a user in the system
    /// </summary>
    [ClassAttributes(TableName = "TLK_UserActionLog", IsApiProviderReady = true)]
    public class UserActionLog : ORMObject
    {
        public UserActionLog()
        {
            // A new, empty log starts with Code set to -1 rather than the int default of 0.
            this.Code = -1;
        }

        /// <summary>
        /// Filling the properties from the row is left to the ORMObject constructor, as in the
        /// DataRow overload below.
        /// </summary>
        public UserActionLog(Dict row) : base(row) { }

        public UserActionLog(System.Data.DataRow row) : base(row) { }

        /// <summary>Primary Key</summary>
        [CommonFieldCode]
        [ModelAttributes(Field = "ulog_code")]
        public override int Code { get; set; }

        [CommonFieldVisible]
        [ModelAttributes(Field = "ulog_visible")]
        public override bool Visible { get; set; }

        [CommonFieldUserId]
        [ModelAttributes(Field = "user_id")]
        public override string UserId { get; set; }


        [CommonFieldCreated]
        [ModelAttributes(Field = "ulog_created")]
        public override DateTime? CreatedAt { get; set; }

        [ORM.Model.Attributes.Common("Action type", "Τύπος ενέργειας")]
        [ModelAttributes(Field = "ulog_action_type")]
        public ActionTypeEnum ActionType { get; set; }


        [ORM.Model.Attributes.Common("Success", "Επιτυχία")]
        [ModelAttributes(Field = "ulog_success")]
        public bool Success { get; set; }


        [ORM.Model.Attributes.Common("IP Address", "Διεύθυνση IP")]
        [ModelAttributes(Field = "ulog_ip_address")]
        public string IpAddress { get; set; }


        [ORM.Model.Attributes.Common("Context Data (JSON)", "Σχετικά δεδομένα (JSON)")]
        [ModelAttributes(Field = "ulog_data")]
        public string ContextData { get; set; }




        public void Upgrade_Create_UserActionLog_Table(ConnBase conn, string cstring)
        {
            // The column names here repeat the ModelAttributes field names above, so renaming one
            // means renaming the other. ulog_code is passed separately as the table's key column,
            // the IP column allows 45 characters and the context data column allows 500.
            conn.CreateDbTable("TLK_UserActionLog", "ulog_code", new ColumnDefinition[] {
                ("ulog_visible", conn.TypeDecl_Visible),
                ("user_id", conn.TypeDecl_Int(true)),
                ("ulog_action_type", conn.TypeDecl_Enum(ActionTypeEnum.Undefined)),
                ("ulog_created", conn.TypeDecl_DateTime(false)),
                ("ulog_success", conn.TypeDecl_Bool(true, false)),
                ("ulog_ip_address", conn.TypeDecl_Text(true, 45)),
                ("ulog_data", conn.TypeDecl_Text(true, 500))
                }, null, 1000, cstring, null, true);
        }






    }//cls
}//ns
