/*
 * Maps InvoiceTypeItems rows, which pair an item with a voucher type list value, onto an
 * ORMObjectSave entity through field attributes. It also holds SQL templates that select items and
 * voucher types through that pairing. Callers must fill the numbered placeholders by position
 * before running them.
 */
using System.Data;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "InvoiceTypeItems")]
    public class InvoiceTypeItem : ORMObjectSave
    {
        public InvoiceTypeItem() : base()
        {
            // A new, unsaved entity starts with Code -1 rather than the int default of 0.
            Code = -1;
        }

        public InvoiceTypeItem(Core.Dict row) : base(row)
        {

        }

        public InvoiceTypeItem(DataRow row) : base(row)
        {
        }

        [ModelAttributes(Field = "itit_code",
            ApiProvider = APIProviderEnum.VoucherUpdate)]
        public override int Code
        {
            get; set;
        }

        [ModelAttributes(Field = "itit_visible")]
        public override bool Visible
        {
            get; set;
        }


        [ModelAttributes(Field = "vtyp_code")]
        public int vtyp_code { get; protected set; }

        /// <summary>
        /// The property name differs from its column: it reads lval_code, the list value that the
        /// queries join on, not vtyp_code.
        /// </summary>
        [ModelAttributes(Field = "lval_code")]
        public int VoucherTypeCode
        {
            get;
            protected set;
        }

        [ModelAttributes(Field = "item_code")]
        public int ItemCode
        {
            get;
            protected set;
        }

        /// <summary>
        /// Each template is a composite format string, so a literal brace added inside one would
        /// need doubling.
        /// </summary>
        public static class Queries
        {
            /// <summary>
            /// Selects visible items linked to invoice type {2} whose sales flag is {1} and whose
            /// priority differs from {3}. The left join on speciality {0} lets speciality-specific
            /// items through only when a matching visible detail row exists.
            /// </summary>
            public static string invoicetypeitemsspecialities = @"SELECT    I.*, C0.icat_order 
FROM      [Items] as I
JOIN      [ItemCategories] as C0 on I.item_category_0 = C0.icat_code
JOIN      [InvoiceTypeItems] as ITI on ITI.lval_code = {2} 
          and I.item_code = ITI.item_code and ITI.itit_visible = 1
LEFT JOIN [SpecialityDetails] as Sincl on Sincl.spec_code = {0}
          and Sincl.spde_logic = 1 and Sincl.item_code = I.item_code 
          and Sincl.spde_visible = 1
WHERE     item_visible = 1
          and item_priority <> {3}
          and item_issales = {1} 
          and (item_specialityspecific = 0 or Sincl.spde_code is not null)";


            /// <summary>
            /// The sales flag is fixed to 1 here, and {1} goes unused. Internal items and items
            /// with a purchase counterpart code are dropped.
            /// </summary>
            public static string invoicetypeitemsspecialitiesUnpaired = @"
SELECT    I.*, C0.icat_order 
FROM      [Items] as I
JOIN      [ItemCategories] as C0 on I.item_category_0 = C0.icat_code
JOIN      [InvoiceTypeItems] as ITI on ITI.lval_code = {2} -- 505  --          Τιμολόγιο       ΤΙΜ
          and I.item_code = ITI.item_code and ITI.itit_visible = 1
LEFT JOIN [SpecialityDetails] as Sincl on Sincl.spec_code = {0}
          and Sincl.spde_logic = 1 and Sincl.item_code = I.item_code 
          and Sincl.spde_visible = 1
WHERE     item_visible = 1
          and item_priority <> {3}
          and item_issales = 1
          and item_internal = 0
          and item_code_purchases is null
          and (item_specialityspecific = 0 or Sincl.spde_code is not null)
";

            /// <summary>
            /// Lists visible voucher types with sales flag {1} for item {0}. The included column is
            /// '1' when a link row matched. {2} is spliced into the join condition as raw text. The
            /// parent join keeps only types that no other type names as its parent.
            /// </summary>
            public static string invoicetypesitems = @"SELECT      itit_code,
              mess_descr,
              L.lval_code,
              CASE WHEN ITI.itit_insert = 1 
                THEN '1' ELSE '0' 
              END as inserted,
              CASE WHEN ITI.itit_code IS NULL 
                THEN '0' ELSE '1' 
              END as included,
              parent.vtyp_code as children,
              VT.vtyp_issales,
              VT.vtyp_code,
              item_code
FROM          [VoucherTypes] as VT
JOIN          [ListOfValues] as L 
ON            L.lval_code = VT.lval_code 
              and L.lval_visible = 1
LEFT JOIN     [InvoiceTypeItems] as ITI
ON            ITI.itit_visible = 1 
              and ITI.lval_code = L.lval_code {2}
              and item_code = {0}
JOIN          [Messages] as M 
ON            M.mess_name = lval_name 
              and M.mess_lang is null
LEFT JOIN     [VoucherTypes] as parent
ON            parent.vtyp_lval_code_parent = VT.vtyp_code
              and parent.vtyp_visible <> -1
WHERE         VT.vtyp_relative is NULL
              and VT.vtyp_visible <> -1 
              and VT.vtyp_incl_payments not in (2) 
              and VT.vtyp_issales = {1} 
              and parent.vtyp_code is NULL";
        }
    }
}
