/*
 * Column names kept as constants so the connection code's SQL names them in one place.
 */
namespace alneria.Connectivity
{
    /// <summary>
    /// Column names the connection code names in its own SQL (user-editable columns of the shared
    /// tables, the owner and version columns of the user tables).
    /// </summary>
    public static class ConstantTexts
    {
        /// <summary>
        /// Each value is exactly its constant's name; changing a value changes the column every
        /// user of the constant writes into its SQL.
        /// </summary>
        public const string vtyp_machine_sign_user = "vtyp_machine_sign_user";
        public const string vtyp_nostart = "vtyp_nostart";
        public const string vtyp_ggpsid = "vtyp_ggpsid";
        public const string vtyp_notactive_user = "vtyp_notactive_user";
        public const string vtyp_favourite_user = "vtyp_favourite_user";
        public const string vtxt_machine_sign_user = "vtxt_machine_sign_user";
        public const string vtxt_favourite_user = "vtxt_favourite_user";
        public const string vtxt_notactive_user = "vtxt_notactive_user";
        public const string vtxt_mydataprovider_user = "vtxt_mydataprovider_user";
        /// <summary>
        /// The item_ columns are the only group here without the _user suffix.
        /// </summary>
        public const string item_fpa = "item_fpa";
        public const string item_unitmeasurement = "item_unitmeasurement";
        public const string item_unitvalue = "item_unitvalue";
        public const string item_vatexemptioncategory = "item_vatexemptioncategory";
        public const string item_mydata_classcategory = "item_mydata_classcategory";
        public const string item_mydata_classtype = "item_mydata_classtype";
        public const string item_cpvcode = "item_cpvcode";
        /// <summary>
        /// Set apart from the favourite columns: its name has neither the _user suffix nor an item_
        /// prefix.
        /// </summary>
        public const string repo_selected = "repo_selected";
        public const string item_favourite_user = "item_favourite_user";
        public const string lval_favourite_user = "lval_favourite_user";
        public const string bank_favourite_user = "bank_favourite_user";
        public const string cust_favourite_user = "cust_favourite_user";
        public const string invn_favourite_user = "invn_favourite_user";
        public const string sale_favourite_user = "sale_favourite_user";
        /// <summary>
        /// These two have no table prefix, so the same name is looked for in every user table.
        /// </summary>
        public const string user_id = "user_id";
        public const string versionid = "versionid";
    }
}
