
/*
 * Two SQL statements kept as static strings with composite-format placeholders {0} to {2}, which
 * must be filled in before the text is valid SQL.
 */
namespace tornevo.Core
{
    public class SqlCeQueriesCore
    {
        /// <summary>
        /// Returns visible items with sales flag {1} that a visible InvoiceTypeItems row links to
        /// list value {2}; the LEFT JOIN plus the "is not null" test keeps speciality-specific
        /// items only when speciality {0} has a visible detail with spde_logic = 1 for them.
        /// </summary>
        public static string invoicetypeitemsspecialities =
          "SELECT    I.*, C0.icat_order \n"
        + "FROM      [Items] as I\n"
        + "JOIN      [ItemCategories] as C0 on I.item_category_0 = C0.icat_code\n"
        + "JOIN      [InvoiceTypeItems] as ITI on ITI.lval_code = {2} \n"
        + "          and I.item_code = ITI.item_code and ITI.itit_visible = 1\n"
        + "LEFT JOIN [SpecialityDetails] as Sincl on Sincl.spec_code = {0}\n"
        + "          and Sincl.spde_logic = 1 and Sincl.item_code = I.item_code \n"
        + "          and Sincl.spde_visible = 1\n"
        + "WHERE     item_visible = 1 \n"
        + "          and item_issales = {1} \n"
        + "          and (item_specialityspecific = 0 or Sincl.spde_code is not null)";

        /// <summary>
        /// Lists visible voucher types for sales flag {1} with their description, marking whether
        /// item {0} is linked (included) or inserted; {2} is pasted after the join condition, so it
        /// must be empty or start with "and". The parent join keeps only types that no non-hidden
        /// type names as parent, so children is always null.
        /// </summary>
        public static string invoicetypesitems =
          "SELECT      itit_code,\n"
        + "              mess_descr,\n"
        + "              L.lval_code,\n"
        + "              CASE WHEN ITI.itit_insert = 1 \n"
        + "                THEN '1' ELSE '0' \n"
        + "              END as inserted,\n"
        + "              CASE WHEN ITI.itit_code IS NULL \n"
        + "                THEN '0' ELSE '1' \n"
        + "              END as included,\n"
        + "              parent.vtyp_code as children,\n"
        + "              VT.vtyp_issales,\n"
        + "              VT.vtyp_code,\n"
        + "              item_code\n"
        + "FROM          [VoucherTypes] as VT\n"
        + "JOIN          [ListOfValues] as L \n"
        + "ON            L.lval_code = VT.lval_code \n"
        + "              and L.lval_visible = 1\n"
        + "LEFT JOIN     [InvoiceTypeItems] as ITI\n"
        + "ON            ITI.itit_visible = 1 \n"
        + "              and ITI.lval_code = L.lval_code {2}\n"
        + "              and item_code = {0}\n"
        + "JOIN          [Messages] as M \n"
        + "ON            M.mess_name = lval_name \n"
        + "              and M.mess_lang is null\n"
        + "LEFT JOIN     [VoucherTypes] as parent\n"
        + "ON            parent.vtyp_lval_code_parent = VT.vtyp_code\n"
        + "              and parent.vtyp_visible <> -1\n"
        + "WHERE         VT.vtyp_relative is NULL\n"
        + "              and VT.vtyp_visible <> -1 \n"
        + "              and VT.vtyp_incl_payments not in (2) \n"
        + "              and VT.vtyp_issales = {1} \n"
        + "              and parent.vtyp_code is NULL";
    }
}
