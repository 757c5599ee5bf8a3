/*
 * Holds raw SQL text as static strings for callers to run against the application database.
 */
using System.Linq;

namespace tornevo.Core
{
    class SqlQueries
    {

        public SqlQueries()
        {
        }

        /// <summary>
        /// Lists voucher types for the menu in vtyp_order. Types with vtyp_visible of -1 are left
        /// out, as are those whose linked list-of-values entry is not visible.
        /// </summary>
        public static string VoucherTypesInMenu =
            @"select vtyp_code, lval_name, vtyp_order, L.lval_code, vtyp_relative from [VoucherTypes] as V
            join [ListOfValues] as L on L.lval_code =  V.lval_code and lval_visible = 1
            where vtyp_visible <> -1 
            order by vtyp_order";



        /// <summary>
        /// The {0} placeholder is filled with an invoice code by string formatting. The two halves
        /// find related invoices on either side of the relation, and UNION drops duplicate rows.
        /// </summary>
        public static string RelativeInvoices =
    @"SELECT R1.invr_code, R1.invi_code, I1.invi_type, I1.invi_intcode, I1.invi_date FROM [RelativeInvoices] as R1 
            JOIN [Invoices] as I1 on I1.invi_code = R1.invi_code
            WHERE R1.invi_code2 = {0} and invr_visible = 1 and R1.invr_type <= 3
            UNION
            SELECT R2.invr_code, R2.invi_code2, I2.invi_type, I2.invi_intcode, I2.invi_date FROM [RelativeInvoices] as R2 
            JOIN [Invoices] as I2 on I2.invi_code = R2.invi_code2
            WHERE R2.invi_code = {0} and invr_visible = 1 and R2.invr_type <= 3";

    }
}
