/*
 * Upgrade step that writes one custom field record with a fixed code into CustomFields. The
 * constructor stamps the name and code on the input object and builds the description from both,
 * so ("Add", 5, "x", obj) gives "Add: x (5)". Check lets the step run again when a field with that
 * code already exists for the same entity. ExecuteMethod validates the object against its JSON
 * schema, upserts the row, then reloads it by code.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils.Schemas;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using System.Data;
using System.Data.Common;
using alneria.Connectivity;

namespace alneria.API.DBTasks.Upgrade
{
    // use this to add custom fields
    public class UpgCreateCustomFields : UpgradeStep<CustomField>
    {
        public UpgCreateCustomFields(string description, int cufi_newcode, string cufi_name, CustomField inputobj)
            : base(cufi_name, description + ": " + cufi_name + " (" + cufi_newcode + ")")
        {
            InputObj = inputobj;
            InputObj.cufi_name = cufi_name;
            InputObj.Code = cufi_newcode;
            this.NewCode = cufi_newcode;
        }

        /// <summary>
        /// A field of the step's code for the same entity is the step's own, from an earlier run (the
        /// 2.04.70 cherry-pick runs 2.02.36 again on a database that ran it): it is written again, as
        /// ExecuteMethod writes it (an upsert keyed on cufi_code); another field of that code fails the check.
        /// </summary>
        public override Result<bool> Check(string cs, bool? stopiftrue = null)
        {
            // The entity is lower-cased here, just as it is when written, so the lookup matches
            // the stored value. A null entity queries for an empty string.
            var own = conn.ORMObject<CustomField>($"cufi_code = {NewCode} AND cufi_entity = @cufi_entity",
                new() { { "@cufi_entity", InputObj?.cufi_entity?.ToLower() ?? string.Empty } }, null, cs);
            // A match returns a fresh result with no errors added, in place of the base existence
            // checks, which would stop on an existing NewCode.
            return own != null ? new Result<bool>() : base.Check(cs, stopiftrue);
        }

        public override Result<CustomField> ExecuteMethod(string cs)
        {
            var d = new Result<CustomField>();

            var db = conn.Db;

            if (InputObj == null)
                d.AddError($"InputObj ({typeof(CustomField).Name}) is missing");
            else if (!(NewCode > 0))
                d.AddError($"InputObj.Code ({typeof(CustomField).Name}) is missing");
            else
            {
                // validate
                var r = JsonSchemaUtils.Validator<CustomField>(InputObj);
                d.Merge(r);

            }
            // A missing object, a code of zero or less, or any schema error ends the step here,
            // before the database is touched.
            if (!d.Finished)
                return d;


            // The row is matched on cufi_code, and the code value is written explicitly into it.
            // cufi_visible is always 1, and the entity is stored lower-cased.
            var r_gkey = conn.InsertOrReplaceRecord(cs, "CustomFields", new DbParameter[]{
                db.DbParameter("cufi_code", NewCode)
                ,db.DbParameter("cufi_visible", 1, SqlDbType.Bit)
                ,db.DbParameter("cufi_required", InputObj.cufi_required ?1: 0, SqlDbType.Bit)
                 ,db.DbParameter("cufi_name", InputObj.cufi_name)
                 ,db.DbParameter("cufi_type", (int)InputObj.cufi_type, SqlDbType.SmallInt)
                  ,db.DbParameter("cufi_vouchertype", InputObj.cufi_vouchertype)
                  ,db.DbParameter("cufi_entity", InputObj.cufi_entity?.ToLower())
                  ,db.DbParameter("cufi_list", (int)InputObj.cufi_list, SqlDbType.SmallInt)
                  ,db.DbParameter("cufi_options", InputObj.Options, SqlDbType.Int)
                  ,db.DbParameter("spec_code", InputObj.spec_code)
            },
            "cufi_code = " + InputObj.Code, "@cufi_visible", IdentityInsert.OnlyIdentityInsert);

            // Reloads the stored row, so the later Validate compares the database state with
            // NewCode rather than the input object.
            d.Object = conn.ORMObject<CustomField>(NewCode.Value);
            d.Merge(r_gkey);
            return d;
        }
    }
}
