using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Xml.Serialization;

namespace tornevo.Core.API
{
	/// <summary>
	/// Static API for custom fields on an entity; every check returns null when it passes, or a
	/// ResultItem that Result.Check records and stops on.
	/// </summary>
	internal class CustomFields : APIClass
	{

		private const int MAX_ALLOWED_RECORDS = 10;

		/// <summary>
		/// Checks run in order and the first failure returns at once; a row is inserted only when
		/// all pass and the result is still finished.
		/// </summary>
		internal static Result Create(string name, string entity, ORMObject orm_ref, CustomFieldsTypesEnum type, bool required, CustomFieldsListTypesEnum listype, int options = 0)
		{
			Result result = new Result();

			if (!result.Check(CheckMaxCount(entity)))
				return result;

			if (!result.Check(CheckForValidName(name)))
				return result;

			if (!result.Check(CheckUniqueName(name, entity, null)))
				return result;

			if (!result.Check(CheckORMRefEntity(entity, orm_ref)))
				return result;

			if (!result.Finished)
				return result;

			// The voucher type is stored only for invoice fields whose voucher type has a positive
			// code; otherwise the column gets null.
			int? vouchertype = null;
			if (entity == "invoices" && orm_ref is Invoice invoice)
			{
				VoucherType vt = invoice.GetVoucherType(null);
				if (vt != null && vt.Code > 0)
					vouchertype = vt.Code;
			}

			Configuration.conn.InsertLocalRecord("CustomFields", new DbParameter[] {
				Configuration.conn.Db.DbParameter("@cufi_name", name),
				Configuration.conn.Db.DbParameter("@cufi_entity", entity),
				Configuration.conn.Db.DbParameter("@cufi_type",(int)type,SqlDbType.SmallInt),
				Configuration.conn.Db.DbParameter("@cufi_required", required,SqlDbType.Bit),
				Configuration.conn.Db.DbParameter("@cufi_list", (int)listype,SqlDbType.SmallInt),
				Configuration.conn.Db.DbParameter("@cufi_vouchertype", vouchertype),
				Configuration.conn.Db.DbParameter("@cufi_options", options, SqlDbType.Int),
				});

			return result;
		}

		private static ResultItem CheckORMRefEntity(string entity, ORMObject orm_ref)
		{
			// A null orm_ref passes, so an invoice field can be created without naming a voucher
			// type.
			if (entity == "invoices" && orm_ref != null && !(orm_ref is Invoice))
			{
				ResultItem item = new ResultItem();
				item.Message = Resource1.CustomFields_InvalideVoucherType;
				return item;
			}
			else
				return null;
		}

		public static ResultItem CheckMaxCount(string entity)
		{
			return null;
		}

		private static ResultItem CheckForValidName(string name)
		{
			ResultItem item = null;

			if (string.IsNullOrWhiteSpace(name))
			{
				item = new ResultItem();
				item.Tag = "[cufi_name]";
				item.Message = Resource1.CustomFields_Invalid_Name;
			}
			else
				return null;

			return item;
		}
		/// <summary>
		/// Name comparison ignores case and surrounding spaces, and the entity match ignores case.
		/// The field being edited is skipped by code. With no current field, a name clash under any
		/// voucher type counts; with one, only a clash under the same voucher type counts.
		/// </summary>
		private static ResultItem CheckUniqueName(string name, string entity, CustomField current)
		{
			ResultItem item = null;

			int? currentcode = current?.Code;
			int? currentvouchertype = current?.cufi_vouchertype;
			if (ORMObject.CustomFields != null
			 && ORMObject.CustomFields.Any(p => p.Key.ToLower() == entity.ToLower()
																					&& p.Value != null
																					&&
					p.Value.cufi_name.ToLower().Trim() == name.ToLower().Trim()
																					&& !(currentcode == p.Value.Code)
																					&& (currentvouchertype == p.Value.cufi_vouchertype || !currentvouchertype.HasValue)
					))
			{
				item = new ResultItem();
				item.Tag = "[cufi_name]";
				item.Message = Resource1.CustomFields_Name_Already_Used;
			}
			else
				return null;

			return item;
		}


		/// <summary>
		/// The name is checked for blanks before the field is loaded, so an empty name fails even
		/// for an unknown code.
		/// </summary>
		internal static Result Edit(int code, string name, bool required, int options = 0, int[] excl_orm_codes = null)
		{
			Result result = new Result();

			if (!result.Check(CheckForValidName(name)))
				return result;

			CustomField cf = Configuration.conn.ORMObject<CustomField>("cufi_code = " + code);

			if (!result.Check(CheckIfExists(cf)))
				return result;

			if (!result.Check(CheckUniqueName(name, cf.cufi_entity, cf)))
				return result;

			if (!result.Finished)
				return result;

			// A rename is refused while stored values exist outside excl_orm_codes; changing only
			// required or options skips this check.
			if (cf.cufi_name != name)
			{
				Result res2 = ValidateChange(cf, excl_orm_codes);
				if (!res2.Finished)
					return res2;
			}


			cf.cufi_name = name;
			cf.cufi_required = required;
			cf.Options = options;
			cf.Save(false, false);

			return result;
		}
		internal static ResultItem CheckifAnyValueExists(CustomField cf, int[] excl_orm_codes)
		{
			ResultItem item = null;

			if (cf != null)
			{

				// An empty exclusion list becomes { -1 }, because "NOT IN ()" is not valid SQL;
				// this assumes -1 is never an entity code.
				if (excl_orm_codes == null || !excl_orm_codes.Any())
					excl_orm_codes = new int[] { -1 };

				// Any single non-null value outside the excluded entities is enough; the item then
				// carries that value row's code.
				CustomFieldValues vals = Configuration.conn.ORMObject<CustomFieldValues>($@"
        cufi_code = { cf.Code.ToString() }
AND     cufv_code_entity NOT IN ({ String.Join(",", excl_orm_codes) })
AND     cufv_value is not null");

				if (vals != null)
				{
					item = new ResultItem();
					item.Code = vals.Code.ToString();
				}
			}
			return item;
		}

		private static ResultItem CheckIfExists(CustomField obj)
		{
			ResultItem item = null;

			if (obj == null)
			{
				item = new ResultItem();
				item.Tag = "[cufi_name]";
				item.Message = Resource1.CustomFields_NotFound;
			}
			else
				return null;

			return item;
		}



		/// <summary>
		/// Values are deleted before the field row, so no value is left pointing at a removed
		/// field.
		/// </summary>
		internal static Result Remove(int cf_code, int[] excl_orm_code)
		{
			Result result = new Result();


			// This separate load is the one used for deletion; if it came back null after
			// validation, cf.Code would throw.
			CustomField cf = Configuration.conn.ORMObject<CustomField>("cufi_code = " + cf_code);

			result = ValidateChange(cf_code, excl_orm_code);

			if (!result.Finished)
				return result;

			Configuration.conn.DeleteLocalRecord("CustomFieldValues", "cufv_code", null, $@"cufi_code = { cf.Code.ToString() }", false);
			Configuration.conn.DeleteLocalRecord("CustomFields", "cufi_code", cf.Code);

			return result;
		}

		internal static Result ValidateChange(int cf_code, int[] excl_orm_code)
		{
			CustomField cf = Configuration.conn.ORMObject<CustomField>("cufi_code = " + cf_code);

			return ValidateChange(cf, excl_orm_code);
		}
		/// <summary>
		/// Checks that the field exists, then fails with an error item while values are still
		/// stored for it.
		/// </summary>
		internal static Result ValidateChange(CustomField cf, int[] excl_orm_code)
		{
			Result result = new Result();



			if (!result.Check(CheckIfExists(cf)))
				return result;

			ResultItem item;

			item = CheckifAnyValueExists(cf, excl_orm_code);
			if (item != null)
			{
				item.Message = Resource1.CustomFields_CannotRemove_ValueExists;
				item.Kind = ResultItemKindEnum.Error;
				result.Items.Add(item);
				return result;
			}

			return result;
		}


		static string UniqueCustomFieldValues = @"
SELECT      DISTINCT 
            CAST(cufv_value as nvarchar(4000)) as cufv_value,
            CF.cufi_code as cufi_code
FROM        [CustomFields] as CF
JOIN        [CustomFieldValues] as CFV 
ON          CFV.cufi_code = CF.cufi_code 
AND         CFV.cufv_visible = 1
WHERE       (cufi_list = 0 OR cufi_list = 1)
AND         cufi_entity = @cufi_entity 
AND         cufi_type = 9 AND cufi_visible = 1
AND         CF.cufi_code IN ({0})
ORDER BY    CF.cufi_code";
		/// <summary>
		/// Returns distinct visible values of type-9 list fields for the given entity, ordered by
		/// field code; null values come back as "".
		/// </summary>
		public static (string cufv_value, int cufi_code)[] GetUniqueCustomFieldValues(string table, int[] cufi_codes)
		{
			Dict[] res = Configuration.conn.QueryScriptList(string.Format(UniqueCustomFieldValues, cufi_codes != null && cufi_codes.Length > 0 ? (String.Join(",", (cufi_codes))) : ""),
				new DbParameter[] { Configuration.conn.Db.DbParameter("@cufi_entity", table) });

			return res
				.Select(x => ((x["cufv_value"] ?? "").ToString() /*this rules is to guarantee that cufv_value is not init with null and later break internal code !!!*/, (int)x["cufi_code"]))
				.ToArray();

		}
	}
}
