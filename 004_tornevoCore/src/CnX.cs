/*
 * Gathers the schema names used in SQL text into three nested groups: table names under Table,
 * column names under Col with one nested class per table, and index names under Idx. Every
 * constant's value is spelled exactly like its identifier. Renaming a member in code leaves the
 * SQL unchanged, but editing a value changes which database object the SQL touches.
 * Col.ReportSettings has no matching entry under Table, so that table's name is not kept here.
 */
namespace tornevo.Core
{
    /// <summary>
    /// Names of the database tables, columns and indexes the upgrade steps name in their DDL.
    /// </summary>
    public static class CnX
    {
        /// <summary>
        /// Each value here must match the table name in the database exactly, because it is placed
        /// as-is into the SQL.
        /// </summary>
        public static class Table
        {
            public const string InvoicePayments = "InvoicePayments";
            public const string ListOfValues = "ListOfValues";
            public const string Messages = "Messages";
            public const string T_ItemsInventory = "T_ItemsInventory";
        }

        /// <summary>
        /// The nested class names repeat the table names so that a column reads as
        /// Col.Table.column. The column strings themselves carry no table prefix.
        /// </summary>
        public static class Col
        {
            public static class InvoicePayments
            {
                public const string ipay_pos_bankid = "ipay_pos_bankid";
            }
            public static class ListOfValues
            {
                public const string lval_code = "lval_code";
                public const string lval_items = "lval_items";
                public const string lval_sourceid = "lval_sourceid";
                public const string lval_typename = "lval_typename";
                public const string lval_visible = "lval_visible";
                public const string user_id = "user_id";
            }
            public static class Messages
            {
                public const string mess_code = "mess_code";
            }
            public static class ReportSettings
            {
                public const string reps_repo_code_header = "reps_repo_code_header";
                public const string reps_repo_code_invoice = "reps_repo_code_invoice";
            }
            public static class T_ItemsInventory
            {
                public const string item_code_sales = "item_code_sales";
                public const string itin_date = "itin_date";
                public const string itin_type = "itin_type";
            }
        }

        /// <summary>
        /// Index names used when indexes are created or dropped; they must match the names stored
        /// in the database.
        /// </summary>
        public static class Idx
        {
            public const string IX_ListOfValues_UserId = "IX_ListOfValues_UserId";
            public const string IX_T_ItemsInventory_TypeDate_Main = "IX_T_ItemsInventory_TypeDate_Main";
        }
    }
}
