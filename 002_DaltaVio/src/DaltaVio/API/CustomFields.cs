/*
 * Creates, renames and deletes user-defined custom fields attached to an entity. Each operation
 * runs its checks in order and hands each ResultItem to result.Check, returning at the first
 * refusal. It also returns when result.Finished is false, so the database is written only after
 * every check passes. Name uniqueness is tested against the in-memory ORMObject.customFields
 * collection rather than by querying the table.
 */
using DaltaVio.ORM;
using DaltaVio.ORM.Model;
using DaltaVio.Sql;
using System;
using System.Data;
using System.Linq;

using H = DaltaVio.Model;

namespace DaltaVio.API
{
	class CustomFields : APIClass
	{
		internal static DaltaVio.API.Result Create(string name, string entity, Shared.CustomFieldsTypesEnum type, bool required, Shared.CustomFieldsListTypesEnum listype)
		{
			var result = new Result();

			if (!result.Check(CheckForValidName(name)))
				return result;

			if (!result.Check(CheckUniqueName(name, entity, null)))
				return result;

			if (!result.Finished)
				return result;

			// The type and list-kind enums are cast to int so they fit the smallint columns, and
			// required is stored as a bit.
			var code = Program.conn.InsertLocalRecord("CustomFields", new[] {
				Db.DbParameter("cufi_name", name),
				Db.DbParameter("cufi_entity", entity),
				Db.DbParameter("cufi_type", (int)type, SqlDbType.SmallInt),
				Db.DbParameter("cufi_required", required, SqlDbType.Bit),
				Db.DbParameter("cufi_list", (int)listype, SqlDbType.SmallInt)
				},
				IdentityInsert.No);

			return result;
		}

		private static ResultItem CheckForValidName(string name)
		{
			ResultItem ret = null;

			if (string.IsNullOrWhiteSpace(name))
			{
				ret = new ResultItem() { Tag = "[cufi_name]", Message = Resource1.CustomFields_Invalid_Name };

				return (ret);
			}

			return null;
		}

		/// <summary>
		/// Names are compared per entity, ignoring case and surrounding spaces, so " Size " clashes
		/// with "size" on the same entity. When a code is given, the row with that cufi_code is
		/// skipped, which lets an edit keep its own name.
		/// </summary>
		private static ResultItem CheckUniqueName(string name, string entity, int? code)
		{
			ResultItem ret = null;

			if (ORMObject.customFields.Any(p => p.Key.ToLower() == entity.ToLower() &&
				p.Value != null && p.Value["cufi_name"].ToString().ToLower().Trim() == name.ToLower().Trim() &&
				(!code.HasValue || p.Value["cufi_code"].ToString() != code.ToString())))
			{
				ret = new ResultItem() { Tag = "[cufi_name]", Message = Resource1.CustomFields_Name_Already_Used };

				return (ret);
			}

			return null;
		}

		internal static Result Edit(int code, string name, bool required)
		{
			var result = new Result();

			if (!result.Check(CheckForValidName(name)))
				return result;

			var obj = Program.conn.ORMObject<DaltaVio.ORM.Model.CustomFields>("cufi_code = " + code);

			if (!result.Check(CheckIfExists(obj)))
				return result;

			if (!result.Check(CheckUniqueName(name, obj.cufi_entity, code)))
				return result;

			if (!result.Finished)
				return result;

			// Only the name and the required flag change on edit. The entity, type and list kind
			// keep the values set at creation.
			obj.cufi_name = name;
			obj.cufi_required = required;

			obj.Save();

			return result;
		}

		private static ResultItem CheckIfExists(DaltaVio.ORM.Model.CustomFields obj)
		{
			ResultItem ret = null;

			if (obj == null)
			{
				ret = new ResultItem() { Tag = "[cufi_name]", Message = Resource1.CustomFields_CannotFind_ToRename };

				return (ret);
			}

			return null;
		}

		internal static Result Remove(int code)
		{
			var result = new Result();

			var obj = Program.conn.ORMObject<DaltaVio.ORM.Model.CustomFields>("cufi_code = " + code);
			
			if (!result.Check(CheckIfExists(obj)))
				return result;

			if (!result.Finished)
				return result;

			// Values stored for this field in CustomFieldValues are deleted before the field row
			// itself.
			Program.conn.DeleteLocalRecord("CustomFieldValues", "cufv_code", null, "cufi_code = " + obj.Code);
			Program.conn.DeleteLocalRecord("CustomFields", "cufi_code", obj.Code);

			return result;
		}
	}
}
