/*
 * Creates a custom field definition for an entity after a chain of validations, storing its name,
 * type, required flag, list type and options. For invoice fields it also stores the voucher type
 * taken from an Invoice reference.
 */
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Data;
using System.Linq;
using System.Data.Common;
using System.Xml.Serialization;

namespace tornevo.Core.API
{
	public partial class CustomFields : APIClass
	{

		internal static Result Create(string name, string entity, ORMObject orm_ref, CustomFieldsTypesEnum type, bool required, CustomFieldsListTypesEnum listype, int options = 0)
		{
			Result result = new Result();

			// Checks run in this order, and the first one that fails returns the result at once.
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

			// Stays null unless the entity is "invoices", the reference is an Invoice and its
			// voucher type has a code above zero, so a code of 0 is stored as null.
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
			// Only a non-null reference that is not an Invoice fails for "invoices"; a null
			// reference or any other entity passes.
			if (entity == "invoices" && orm_ref != null && !(orm_ref is Invoice))
			{
				ResultItem item = new ResultItem();
				item.Message = Resource1.CustomFields_InvalideVoucherType;
				return item;
			}
			else
				return null;
		}

	}
}
