/*
 * Validates, edits and removes custom field definitions, and batch-loads the values stored for
 * records. Edit and Remove run the Check helpers one after another and return at the first one
 * that fails. Both refuse a change while CheckifAnyValueExists finds a stored value outside the
 * excluded entity codes. The BatchLoad overloads reduce their input to primary-key codes and hand
 * them, with the table name, to BatchLoadInner. BatchLoadInner queries once over the code range
 * and links each value to its field definition.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.Monitoring;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System.Data;

namespace tornevo.Core.API
{
    public partial class CustomFields : APIClass
    {
        private const int MAX_ALLOWED_RECORDS = 10;
        /// <summary>
        /// Rejects a null, empty or whitespace-only name with an item tagged for the cufi_name
        /// field, and returns null when the name is acceptable.
        /// </summary>
        protected static ResultItem CheckForValidName(string name)
        {
            ResultItem result = null;
            if (string.IsNullOrWhiteSpace(name))
            {
                result = new (){ Tag = "[cufi_name]", Message = Resource1.CustomFields_Invalid_Name};
                return result;
            }
            return null;
        }

        public static ResultItem CheckMaxCount(string entity)
        {
            return null;
        }
        /// <summary>
        /// Looks for another field of the same entity whose name matches after trimming both sides,
        /// ignoring case. When current is given, the field itself (same Code) is skipped. When
        /// current's voucher type is set, only fields with that cufi_vouchertype count; with
        /// current null, every field of the entity is compared. Example: renaming field 7 to '
        /// Color ' clashes with field 9 named 'color' of the same voucher type, but not with field
        /// 7 itself.
        /// </summary>
        protected static ResultItem CheckUniqueName(string name, string entity, CustomField current)
        {
            ResultItem result = null;
            var customfields = CommonLists.GetCustomFields(entity);
            int? currentcode = current?.Code;
            int? currentvouchertype = current?.cufi_vouchertype;
            if (customfields.HasAny() && customfields.Any(x => x.cufi_name.Trim().EqNoCase(name.Trim()) && (currentcode is null || (x.Code != currentcode)) && (currentvouchertype is null || currentvouchertype == x.cufi_vouchertype)))
            {
                result = new (){ Tag = "[cufi_name]", Message = Resource1.CustomFields_Name_Already_Used };
                return result;
            }
            return null;
        }

        /// <summary>
        /// Changes a field's name, required flag and options. The checks run in order (name
        /// validity, existence, then uniqueness within the field's entity) and each one returns
        /// early on failure. Only a real rename triggers ValidateChange, so changing required or
        /// options alone is allowed even when values already exist.
        /// </summary>
        public static Result Edit(int code, string name, bool required, int options = 0, int[] excl_orm_codes = null)
        {
            Result result = new();
            if (!result.Check(CustomFields.CheckForValidName(name))) return result;

            CustomField cf = Configuration.conn.ORMObject<CustomField>(where: $"cufi_code = {code}");
            if (!result.Check(CustomFields.CheckIfExists(cf))) return result;
            if (!result.Check(CheckUniqueName(name, cf.cufi_entity, cf))) return result;
            if (!result.Finished) return result;
            if (cf.cufi_name != name)
            {
                // A rename is blocked while stored values exist outside excl_orm_codes, and the
                // failing Result from ValidateChange is returned in place of this one.
                Result _result = ValidateChange(cf, excl_orm_codes);
                if (!_result.Finished) return _result;
            }
                
            cf.cufi_name = name;
            cf.cufi_required = required;
            cf.Options = options;
            cf.Save();
            return result;
        }

        /// <summary>
        /// Returns an item whose Code is the Code of one stored non-null value for the field,
        /// ignoring values on the entity codes in excl_orm_codes. Returns null when there is no
        /// such value or cf is null.
        /// </summary>
        internal static ResultItem CheckifAnyValueExists(CustomField cf, int[] excl_orm_codes)
        {
            ResultItem result = null;
            if (cf is not null)
            {
                // A null or empty exclusion list becomes { -1 }, so the generated NOT IN (...)
                // list always has at least one value.
                if (excl_orm_codes is null || !excl_orm_codes.Any())
                    excl_orm_codes = new int[] { -1 };
                var ormObject = Configuration.conn.ORMObject<CustomFieldValues>
                                                          (where: @$"
        cufi_code = { cf.Code }
AND     cufv_code_entity NOT IN ({string.Join(",", excl_orm_codes)})
AND     cufv_value is not null");
                if (ormObject is not null)
                {
                    result = new() { Code = ormObject.Code.ToString() };
                }
            }
            return result;
        }

        static ResultItem CheckIfExists(CustomField obj)
        {
            ResultItem result = null;
            if (obj is null)
            {
                result = new() { Tag = "[cufi_name]", Message = Resource1.CustomFields_NotFound };
                return result;
            }
            return null;
        }

        /// <summary>
        /// Deletes a field and all of its stored values, but only after ValidateChange confirms
        /// that the field exists and has no values outside excl_orm_code. The values are deleted
        /// before the field row itself.
        /// </summary>
        public static Result Remove(int cf_code, int[] excl_orm_code)
        {
            Result result = new();
            CustomField cf = Configuration.conn.ORMObject<CustomField>(where: $"cufi_code = {cf_code}");
            // The Result created above is replaced here, and ValidateChange looks the field up
            // again by its code.
            result = ValidateChange(cf_code, excl_orm_code);
            if (!result.Finished) return result;
            Configuration.conn.DeleteLocalRecord(table: $"CustomFieldValues",
                                                 primary_key_field: "cufv_code",
                                                 where: $"cufi_code = {cf.Code}");
            Configuration.conn.DeleteLocalRecord(table: $"CustomFields",
                                                 primary_key_field: "cufi_code",
                                                 primary_key: (int?)cf.Code);

            return result;
        }

        /// <summary>
        /// Loads the field by code and delegates, so an unknown code ends as the not-found item
        /// from the other overload.
        /// </summary>
        public static Result ValidateChange(int cf_code, int[] excl_orm_code)
        {
            var cf = Configuration.conn.ORMObject<CustomField>(where: $"cufi_code = {cf_code}");
            return ValidateChange(cf, excl_orm_code);
        }

        /// <summary>
        /// The returned Result carries either the not-found item or an error item whose Code
        /// identifies the blocking value and whose message says values exist.
        /// </summary>
        public static Result ValidateChange(CustomField cf, int[] excl_orm_code)
        {
            Result result = new Result();
            if (!result.Check(CustomFields.CheckIfExists(cf)))
                return result;
            var check = CheckifAnyValueExists(cf, excl_orm_code);
            if (check is not null)
            {
                check.Message = Resource1.CustomFields_CannotRemove_ValueExists;
                check.Kind = ResultItemKindEnum.Error;
                result.Items.Add(check);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Query template for string.Format: {0} is the entity name and {1} the comma-separated
        /// field codes. It selects distinct values from visible rows of visible type-9 fields whose
        /// cufi_list is 0 or 1. The cast clause is taken from Configuration.conn once, when the
        /// class is initialized.
        /// </summary>
        private static string UniqueCustomFieldValues =
@"
SELECT      DISTINCT 
            " + Configuration.conn.CastClause("cufv_value", "nvarchar(4000)") + 
@" as cufv_value,
            CF.cufi_code as cufi_code
FROM        [CustomFields] as CF
JOIN        [CustomFieldValues] as CFV 
ON          CFV.cufi_code = CF.cufi_code 
AND         CFV.cufv_visible = 1
WHERE       (cufi_list = 0 OR cufi_list = 1)
AND         cufi_entity = '{0}' 
AND         cufi_type = 9 AND cufi_visible = 1
AND         CF.cufi_code IN ({1})
ORDER BY    CF.cufi_code";

        /// <summary>
        /// Doubles single quotes in the table name before it goes into the quoted literal, and
        /// joins the codes for the IN list. Each row becomes a (value, code) pair, and a null value
        /// becomes an empty string.
        /// </summary>
        public static (string value, int cufi_code)[] GetUniqueCustomFieldValues(string table, int[] cufi_codes)
        {
            var result = Configuration.conn.QueryScriptList(string.Format(UniqueCustomFieldValues,
                                                                          table?.Replace("'", "''"),
                                                                          (cufi_codes is not null && cufi_codes.Length > 0) ? string.Join(",", cufi_codes) : ""));
            return result.Select(x => ((x["cufv_value"] ?? "").ToString(), (int)x["cufi_code"])).ToArray();
        }

        /// <summary>
        /// Reads the primary-key column named in T's metadata from each row, converts it to int and
        /// loads values for those codes. Returns null when T has no metadata.
        /// </summary>
        public static CustomFieldValues[] BatchLoad<T>(DataRow[] datarows) where T : ORMObjectCustomFields
        {
            DBMetadata dBMetadata = ORMObject.GetDBMetadata<T>();
            if (dBMetadata != null)
            {
                var pkField = dBMetadata.PrimaryKeyField;
                var tablename = dBMetadata.Table;
                var codeList = datarows.Select(x => Convert.ToInt32(x[pkField])).ToList();
                return BatchLoadInner(tablename, codeList);
            }
            return null;
        }

        /// <summary>
        /// Same as the DataRow overload, but the key is read from each Dict.
        /// </summary>
        public static CustomFieldValues[] BatchLoad<T>(Dict[] data) where T : ORMObjectCustomFields
        {
            DBMetadata dBMetadata = ORMObject.GetDBMetadata<T>();
            if (dBMetadata != null)
            {
                var pkField = dBMetadata.PrimaryKeyField;
                var tablename = dBMetadata.Table;
                var codeList = data.Select(x => Convert.ToInt32(x[pkField])).ToList();
                return BatchLoadInner(tablename, codeList);
            }
            return null;
        }

        /// <summary>
        /// Resolved again on every access. The null-conditional calls below skip logging when this
        /// yields null.
        /// </summary>
        static TaskMeasurement taskmeas => (TaskMeasurement)Configuration.Out.GetMeasurement();

        /// <summary>
        /// Loads every value of the table whose entity code lies between the smallest and largest
        /// requested codes, so codes inside that range but not in the list come back too. Example:
        /// codes 5, 9 and 12 load the range (5, 12). Returns null for an empty list or a null table
        /// name.
        /// </summary>
        private static CustomFieldValues[] BatchLoadInner(string table, List<int> allCodes)
        {
            if (allCodes.Any() && table is not null)
            {
                var topCode = allCodes.Max();
                var bottomCode = allCodes.Min();
                var maxCodeToLoad = topCode;

                taskmeas?.LogBatchLoadBegin("CustomFieldValues");
                CustomFieldValues[] result = ORMObject.GetCustomFieldValuesDict(table, given_range: (bottomCode, maxCodeToLoad))
                                                      .SelectToArray(x => new CustomFieldValues(x));
                // Each loaded value is then given its definition from the field list that
                // CommonLists returns for the table.
                var cfs = CommonLists.GetCustomFields(table);
                foreach (CustomFieldValues cfv in result)
                {
                    cfv.GetCustomFieldFK(cfs);
                }
                taskmeas?.LogBatchLoadFinish("CustomFieldValues", (bottomCode, maxCodeToLoad), recordsDict: null);

                return result;
            }
            return null;
        }

        /// <summary>
        /// Wraps one object in a list so that a single load uses the same batch path.
        /// </summary>
        public static CustomFieldValues[] Load<T>(T ormObject) where T : ORMObjectCustomFields
        {
            var list = new List<T>() { ormObject };
            return BatchLoad(list);
        }

        /// <summary>
        /// Uses each object's Code directly as the key, without reading the metadata's primary-key
        /// column.
        /// </summary>
        public static CustomFieldValues[] BatchLoad<T>(List<T> ormObjects) where T : ORMObjectCustomFields
        {
            DBMetadata dBMetadata = ORMObject.GetDBMetadata<T>();
            if (dBMetadata != null)
            {
                var codeList = ormObjects.Select(x => x.Code).ToList();
                var tablename = dBMetadata.Table;
                return BatchLoadInner(tablename, codeList);
            }
            return null;
        }

        /// <summary>
        /// A field is visible when cf is null or its ShouldBeVisible is true. Otherwise it is still
        /// shown for a saved record (Code above 0) that already holds a non-null value for that
        /// field name.
        /// </summary>
        public static bool CheckUserVisibleForRecord(CustomField cf, ORMObject ormObj)
        {
            bool result = cf is null || cf.ShouldBeVisible;
            if (!result)
            {
                if (ormObj.Code > 0 && ormObj.GetCustomFieldValue(cf.cufi_name) != null)
                    result = true;
            }
            if  (result) return true;
            return false;
        }
    }
}
