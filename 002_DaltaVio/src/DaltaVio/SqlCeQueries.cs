/*
 * Keeps the SQL text for customer balances, invoices, voucher types, custom fields, pivot reports
 * and foreign-key metadata as public static strings. Each string is a composite format string, and
 * its {n} placeholders must be filled, for instance with string.Format, before it can run. The
 * class itself opens no connection and runs nothing. Placeholders play two roles. Some carry a
 * value such as a code, a date, a flag or a label. Others head a SQL line, so the text put there
 * decides whether that line takes part. DataForPivotPreviousTotal ends in union all, so another
 * select has to follow it.
 */
using System.Linq;

namespace DaltaVio
{
    /// <summary>
    /// Static holder with no methods; every member is a public static string field. Apart from its
    /// placeholders, no string holds a literal brace, so formatting cannot trip on stray braces,
    /// but a literal brace added later would have to be doubled. Values placed inside quotes, like
    /// '{0}', arrive as SQL text. Values placed bare, like cust_code = {0}, must already be valid
    /// SQL numbers or lists.
    /// </summary>
    class SqlCeQueries
    {
        /// <summary>
        /// Lists the visible values of visible custom fields for one entity kind given in {0},
        /// which sits in quotes as text; fields whose cufi_list is anything other than 0 or 1 are
        /// left out. {2} goes inside IN (...), so while that line is active it needs a non-empty
        /// comma-separated list, e.g. 4,9,12. {1} precedes that AND on the same line, so a SQL
        /// comment marker there removes the whole filter, while an empty string keeps it. Ordering
        /// by field code and then cufv_datetime descending puts the newest value of each field
        /// first: a field with values from Monday and Tuesday returns Tuesday's row first.
        /// </summary>
        public static string CustomFieldValues = 
            "SELECT \r\n" +
            "cufv_code_entity, \r\n" +
            "cufi_name, \r\n" +
            "cufv_value,\r\n" +
            "cufi_entity,\r\n" +
            "cufv_datetime,\r\n" +
            "cufv_link_1,\r\n" +
            "cufv_code,\r\n" +
            "CFV.cufi_code,\r\n" +
            "cufv_visible\r\n" +
            "FROM [CustomFields] as CF\r\n" +
            "JOIN [CustomFieldValues] as CFV on CFV.cufi_code = CF.cufi_code AND CFV.cufv_visible = 1\r\n" +
            "WHERE (cufi_list = 0 or cufi_list = 1) and cufi_entity = '{0}' AND cufi_visible = 1\r\n" +
            "{1}AND cufv_code_entity IN ({2})\r\n" +
            "ORDER BY CF.cufi_code, cufv_datetime DESC";


        /// <summary>
        /// Returns one row per visible customer with cust_isowner 0. tcud_amount is the sum of
        /// debit minus credit over that customer's visible rows in T_CustomersDebit; for example,
        /// rows of 100/0 and 0/40 give 60. The left join keeps customers that have no such rows,
        /// and for them SUM sees only NULLs, so tcud_amount comes back NULL rather than 0.
        /// lastinvoice is always an empty string in this result. Every plain column of the select
        /// list is repeated in the group by, so a column added to one list has to be added to the
        /// other or the statement is rejected.
        /// </summary>
        public static string CustomersList = " \n" +
        "    select \n C.cust_code, \n" +
    "C.cust_name, \n" +
    "C.cust_firstname, \n" +
    "C.cust_lastname,\n" +
    "C.cust_taxtype,\n" +
    "C.cust_internal,\n" +
    "C.cust_intcode,\n" +
    "sum(T.tcud_debit - T.tcud_credit) as tcud_amount,\n" +
    "C.cust_isindividual,\n" +
    "cust_issales,\n" +
    "cust_address,\n" +
    "cust_area,\n" +
    "cust_zip,\n" +
    "cust_phone1,\n" +
    "cust_phone2,\n" +
    "cust_phone3,\n" +
    "cust_email,\n" +
    "cust_amka,\n" +
    "cust_afm,\n" +
    "cntr_code,\n" +
    "cust_notes,\n" +
    "taxa_code,\n" +
    "cust_occupation,\n" +
    "cust_website,\n" +
    "cust_fax,\n" +
    "prof_code,\n" +
    "cust_reducedtax_area,\n" +
    "acti_code,\n" +
    "cust_atnumber,\n" +
    "cust_commercialTitle,\n" +
    "cust_registerstarted,\n" +
    "cust_registerstopped,\n" +
    "cust_deactivatedafm,\n" +
    "cust_statusbygsis,\n" +
    "cust_gender,\n" +
    "cust_title,\n" +
    "cust_agreedigital,\n" +
        "cust_comments,\n" +
        "'' as lastinvoice\n\n" +

    "    from [Customers] as C\n" +
    "    left join [T_CustomersDebit] as T on T.cust_code = C.cust_code and T.tcud_visible = 1\n" +
    "    where cust_isowner = 0 and cust_visible = 1\n\n" +

    "    group by\n" +
"C.cust_code, \n" +
"C.cust_name, \n" +
"C.cust_firstname, \n" +
"C.cust_lastname,\n" +
"C.cust_intcode,\n" +
"C.cust_taxtype,\n" +
"C.cust_internal,\n" +
"C.cust_isindividual,\n" +
    "cust_address,\n" +
    "cust_area,\n" +
    "cust_zip,\n" +
    "cust_phone1,\n" +
    "cust_phone2,\n" +
    "cust_phone3,\n" +
    "cust_email,\n" +
    "cust_amka,\n" +
    "cust_afm,\n" +
    "cntr_code,\n" +
    "cust_notes,\n" +
    "cust_occupation,\n" +
    "cust_website,\n" +
    "taxa_code,\n" +
    "cust_fax,\n" +
    "prof_code,\n" +
    "cust_reducedtax_area,\n" +
    "acti_code,\n" +
    "cust_atnumber,\n" +
    "cust_commercialTitle,\n" +
    "cust_registerstarted,\n" +
    "cust_registerstopped,\n" +
    "cust_deactivatedafm,\n" +
    "cust_statusbygsis,\n" +
    "cust_gender,\n" +
    "cust_title,\n" +
    "cust_issales,\n" +
        "cust_agreedigital,\n" +
        "cust_comments";


        /// <summary>
        /// Finds the latest invoice of the one customer whose code is put unquoted into {0}, with
        /// its type code and the type name from ListOfValues. The correlated subquery takes the
        /// largest invi_date among that customer's visible invoices. Any invoice of that customer
        /// dated exactly that maximum matches, so two invoices sharing the date give two rows. A
        /// visible non-owner customer with no visible invoices still gives one row with NULL
        /// invoice columns, because both joins are left joins. An owner or hidden customer gives no
        /// rows. The name columns are commented out inside the SQL, so the result starts with
        /// cust_code.
        /// </summary>
        public static string CustomerLastInvoice = "select \n" +
        "C.cust_code, \n" +
        "--C.cust_name, \n" +
        "--C.cust_firstname, \n" +
        "--C.cust_lastname,\n" +
        "Ilast.invi_code,\n" +
        "Ilast.invi_intcode,\n" +
        "L.lval_name,\n" +
        "L.lval_code,\n" +
        "Ilast.invi_type,\n" +
        "Ilast.invi_date\n\n" +

        "    from [Customers] as C\n" +
        "    left join [Invoices] as Ilast on Ilast.cust_code = C.cust_code and Ilast.invi_date in \n" +
        "            (select max(invi_date) from [Invoices] as I2 where I2.invi_visible = 1 and I2.cust_code = C.cust_code)\n" +
        "    \n" +
"\tleft join [ListOfValues] as L on L.lval_code = Ilast.invi_type\n" +
        "    where cust_isowner = 0 and cust_visible = 1 and C.cust_code = {0}";

        /// <summary>
        /// Lists every visible debit/credit row of every visible customer, newest tcud_date first;
        /// there are no placeholders to fill. The inner joins to Invoices and Customers drop rows
        /// whose invi_code or cust_code finds no match, including rows with a NULL invi_code.
        /// customer joins intcode and name as 'intcode - name'. total_amount is debit plus credit,
        /// so a row with debit 100 and credit 0 shows 100. An invoice with several visible
        /// T_TaxCredit rows repeats its transaction once per row. The text ends with a semicolon,
        /// so nothing appended after it belongs to the same statement.
        /// </summary>
        public static string CustomersTransactions = "\n" +
            "            select \n" +
            "            T1.tcud_code,\n" +
"\t\t\tC.cust_code,\n" +
            "            T1.invi_code,\n" +
"\t\n" +
            "            T1.tcud_date,\n" +
"\t\t\tC.cust_intcode + ' - ' +C.cust_name as customer,\n" +
"\t\t\tlval_name as invi_type,\n" +
"\t\t\tI.invi_intcode,\n" +
            "            T1.tcud_debit,\n" +
            "            T1.tcud_credit,\n" +
"\t\t\tTax.ttac_amount,\n" +
"\t\t    T1.tcud_debit + T1.tcud_credit  as total_amount\t\t\n" +
    "\n" +
    "        from [T_CustomersDebit] as T1\n" +
    "        join [Invoices] as I on I.invi_code = T1.invi_code\n" +
"\t\tjoin [Customers] as C on C.cust_code = T1.cust_code\n" +
"\t\tleft join [ListOfValues] as L on L.lval_code = I.invi_type\n" +
"\t\tleft join [T_TaxCredit] as Tax on Tax.invi_code = T1.invi_code and Tax.ttac_visible = 1\n" +
    "\n" +
    "        where T1.tcud_visible = 1 and C.cust_visible = 1\n" +
    "        order by T1.tcud_date desc;";

        /// <summary>
        /// Builds one customer's statement: {0} is the unquoted customer code, and rows run from
        /// {1} inclusive to {2} exclusive. In the first select, tcud_sum is a running balance. T2
        /// gathers that customer's visible rows that are undated, earlier, or on the same date with
        /// a code not above T1's, then sums debit minus credit over them. Example: code 5 on day 1
        /// with debit 100, then code 7 on day 2 with credit 30, gives 100 and then 70. The second
        /// select adds one row with tcud_code 0 and a NULL date, carrying the balance of undated
        /// rows and of rows before {1}.
        /// </summary>
        public static string T_CustomerDebit = 
"\r\n" +
"select \r\n" +
"            T1.tcud_code,\r\n" +
"            T1.tcud_debit,\r\n" +
"            T1.tcud_credit,\r\n" +
"\t\t\t      T1.tcud_date,\r\n" +
"            T1.invi_code,\r\n" +
"            I.invi_type,\r\n" +
"            I.invi_manual,\r\n" +
"            sum(T2.tcud_debit - T2.tcud_credit) as tcud_sum\r\n" +
"\r\n" +
"        from [T_CustomersDebit] as T1\r\n" +
"\r\n" +
"        left join [T_CustomersDebit] as T2 on \r\n" +
"\t        T1.cust_code = T2.cust_code \r\n" +
"\t\t\t\t--and (T2.tcud_date <= T1.tcud_date or T2.tcud_date is NULL)\r\n" +
"\t\t\t\tand (T2.tcud_date is null or (T2.tcud_date < T1.tcud_date)\r\n" +
"\t\t\t    or ((T2.tcud_date = T1.tcud_date) and T2.tcud_code <= T1.tcud_code))\r\n" +
"\t\t\t\tand T2.tcud_visible = 1\r\n" +
"\r\n" +
"        join [Invoices] as I on I.invi_code = T1.invi_code and I.invi_visible = 1\r\n" +
"\r\n" +
"        where \r\n" +
"          T1.cust_code = {0} and \r\n" +
"          T1.tcud_visible = 1\r\n" +
"and T1.tcud_date >= '{1}'\r\n" +
"and T1.tcud_date < '{2}'\r\n" +
"        group by\r\n" +
"            T1.tcud_code,\r\n" +
"            T1.tcud_debit,\r\n" +
"            T1.tcud_credit,\r\n" +
"            T1.tcud_date,\r\n" +
"            T1.invi_code,\r\n" +
"            I.invi_type,\r\n" +
"            I.invi_manual\r\n" +
"\r\n" +
"UNION\r\n" +
"\r\n" +
"select \r\n" +
"            0 as tcud_code,\r\n" +
"            null as tcud_debit,\r\n" +
"            null as tcud_credit,\r\n" +
"\t\t\t      null as tcud_date,\r\n" +
"            0 as invi_code,\r\n" +
"            null as invi_type,\r\n" +
"            CAST(0 AS BIT) as invi_manual,\r\n" +
"            sum(T1.tcud_debit - T1.tcud_credit) as tcud_sum\r\n" +
"\r\n" +
"        from [T_CustomersDebit] as T1\r\n" +
"\r\n" +
"        left join [Invoices] as I on I.invi_code = T1.invi_code and I.invi_visible = 1 --left because we have invi_code = null for ypoloipo pelath\r\n" +
"\r\n" +
"        where \r\n" +
"          T1.cust_code = {0} and \r\n" +
"          T1.tcud_visible = 1\r\n" +
"and (T1.tcud_date < '{1}'\r\n" +
"or T1.tcud_date is null)\r\n" +
"\r\n" +
"        order by tcud_date desc\r\n";

        /// <summary>
        /// Feeds a pivot of visible customer debit rows for invoices whose invi_issales equals {1}.
        /// Customers with intcode 0 are shown under the label given in {0}, with an empty code;
        /// others show their name and intcode. {3} and {5} are quoted lower and upper bounds on
        /// invi_date, and {2} and {4} head those two lines, so a comment marker there drops that
        /// bound. The date is split into month, weekday, year and quarter columns, and InvoiceTotal
        /// is debit minus credit. The inner join to ListOfValues drops invoices with an unknown
        /// type. The group by repeats SUBSTRING(mess_descr, 1, 1000) exactly as selected, and the
        /// two expressions must stay identical.
        /// </summary>
        public static string T_CustomerDebitPivotGrid =
"      select T1.tcud_code,\r\n" +
"case when C.cust_intcode = 0 then '{0}' else C.cust_name end as CustomerForCustomer,\r\n" +
"case when C.cust_intcode = 0 then '' else C.cust_intcode end as Customercode,\r\n" +
"            --T1.tcud_code,\r\n" +
"            I.invi_type,\r\n" +
"            T1.tcud_debit as Debit,\r\n" +
"            T1.tcud_credit as Credit,\r\n" +
"\t\t\t      T1.tcud_date FullDatetime,\r\n" +
"            DATEPART(month, T1.tcud_date) as month, \r\n" +
"            DATEPART(weekday, T1.tcud_date) as weekday, \r\n" +
"            DATEPART(year, T1.tcud_date) as year,\r\n" +
"            DATEPART(quarter, T1.tcud_date) as quarter,\r\n" +
"            --T1.invi_code,\r\n" +
"             SUBSTRING(mess_descr, 1, 1000) as InvoiceVouchertypeForCustomer,\r\n" +
"            I.invi_manual as InvoiceManual,\r\n" +
"            L.lval_name as invoicename,\r\n" +
"            (T1.tcud_debit - T1.tcud_credit) as InvoiceTotal\r\n" +
"\r\n" +
"        from [T_CustomersDebit] as T1\r\n" +
"        join [Invoices] as I on I.invi_code = T1.invi_code and I.invi_visible = 1\r\n" +
"\t\t\t  left join [customers] as C on C.cust_code = T1.cust_code\r\n" +
"\r\n" +
"join [ListOfValues] as L on invi_type = L.lval_code\r\n" +
"left join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null\r\n" +
"\r\n" +
"        where \r\n" +
"          T1.tcud_visible = 1 and I.invi_issales = {1}\r\n" +
"{2} and I.invi_date >= '{3}' \r\n" +
"{4} and I.invi_date < '{5}'\r\n" +
"        group by\r\n" +
"            C.cust_intcode, C.cust_name,\r\n" +
"             T1.tcud_code,\r\n" +
"            T1.tcud_debit,\r\n" +
"            T1.tcud_credit,\r\n" +
"            T1.tcud_date,\r\n" +
"            T1.invi_code,\r\n" +
"            I.invi_type,\r\n" +
"            I.invi_manual,\r\n" +
"            lval_name,\r\n" +
" SUBSTRING(mess_descr, 1, 1000)\r\n" +
"        order by tcud_date desc";


        /// <summary>
        /// Returns a single value: the balance, debit minus credit, of customer {0}'s visible rows,
        /// leaving out rows tied to invoice {1}; both values are put in unquoted. Rows with a NULL
        /// invi_code always count, because the OR tests for NULL first and the inequality alone
        /// would reject them. Example: a balance of 500 that includes an invoice 42 row with debit
        /// 120 gives 380 when {1} is 42. With no matching rows at all, the sum is NULL rather than
        /// 0.
        /// </summary>
        public static string CustomersDebit = "\n" +
        "select \n" +
        "sum(tcud_debit - tcud_credit) as tcud_sum\n" +
        "from [T_CustomersDebit]\n" +
        "where cust_code = {0} and tcud_visible = 1 and (invi_code is null or invi_code <> {1})";

        /// <summary>
        /// Lists voucher types whose vtyp_visible is anything but -1, each with its ListOfValues
        /// name and code, sorted by vtyp_order. The inner join keeps only types whose lval_code has
        /// a visible ListOfValues row. No placeholders.
        /// </summary>
        public static string VoucherTypesInMenu = "select vtyp_code, lval_name, vtyp_order, L.lval_code, vtyp_relative from [VoucherTypes] as V\n" +
            "            join [ListOfValues] as L on L.lval_code =  V.lval_code and lval_visible = 1\n" +
            "            where vtyp_visible <> -1 \n" +
            "            order by vtyp_order";

        /// <summary>
        /// Lists the invoices linked to invoice {0} in either direction. The first half finds links
        /// where {0} is invi_code2 and returns the invi_code side. The second half finds links
        /// where {0} is invi_code and returns the invi_code2 side. Column names come from the first
        /// select, so invi_code holds the other invoice in both halves. Links with invr_visible
        /// other than 1 are skipped, and UNION merges exact duplicate rows.
        /// </summary>
        public static string RelativeInvoices = "SELECT R1.invr_code, R1.invi_code, I1.invi_type, I1.invi_intcode, I1.invi_date FROM [RelativeInvoices] as R1 \n" +
            "            JOIN [Invoices] as I1 on I1.invi_code = R1.invi_code\n" +
            "            WHERE R1.invi_code2 = {0} and invr_visible = 1\n" +
            "            UNION\n" +
            "            SELECT R2.invr_code, R2.invi_code2, I2.invi_type, I2.invi_intcode, I2.invi_date FROM [RelativeInvoices] as R2 \n" +
            "            JOIN [Invoices] as I2 on I2.invi_code = R2.invi_code2\n" +
            "            WHERE R2.invi_code = {0} and invr_visible = 1";

        /// <summary>
        /// Sums ttac_amount of visible T_TaxCredit rows for each distinct ttac_fpavalue, in
        /// ascending order of that value. {0} is inserted straight after ttac_visible = 1, so it
        /// must be empty or an extra condition that starts with and, e.g. " and invi_code = 7".
        /// </summary>
        public static string fpaanalysis = "select ttac_fpavalue, sum(ttac_amount) as ttac_amount\n" +
            "            from [T_TaxCredit]\n" +
            "            where ttac_visible = 1 {0}\n" +
            "            group by ttac_fpavalue\n" +
            "            order by ttac_fpavalue";

        /// <summary>
        /// For item {0} and sales flag {1}, both unquoted, lists voucher types that have a visible
        /// ListOfValues entry and a default-language Messages row. included is '1' when the item
        /// has a visible InvoiceTypeItems row for the type, and inserted is '1' when that row's
        /// itit_insert is 1. Only types with a NULL vtyp_relative, vtyp_visible other than -1 and
        /// vtyp_incl_payments other than 2 stay; a NULL vtyp_incl_payments also fails NOT IN. The
        /// parent self-join plus parent.vtyp_code is NULL keeps only types that no visible type
        /// names in vtyp_lval_code_parent, so children is always NULL here.
        /// </summary>
        public static string invoicetypesitems = "select itit_code, mess_descr, L.lval_code,\n" +
            "CASE WHEN ITI.itit_insert = 1 THEN '1' ELSE '0' END as inserted,\n" +
            "CASE WHEN ITI.itit_code IS NULL THEN '0' ELSE '1' END as included,\n" +
            "parent.vtyp_code as children,\n" +
            "VT.vtyp_issales\n" +
            "from [vouchertypes] as VT\n" +
            "join [ListOfValues] as L on L.lval_code = VT.lval_code and L.lval_visible = 1\n" +
            "left join [InvoiceTypeItems] as ITI on ITI.itit_visible = 1 and ITI.lval_code = L.lval_code and item_code = {0}\n" +
            "join [Messages] as M on M.mess_name = lval_name and M.mess_lang is null\n" +
            "left join [vouchertypes] as parent on parent.vtyp_lval_code_parent = VT.vtyp_code and parent.vtyp_visible <> -1\n" +
            "where VT.vtyp_relative is NULL and VT.vtyp_visible <> -1 and VT.vtyp_incl_payments not in (2) and VT.vtyp_issales = {1} and parent.vtyp_code is NULL";
        /// <summary>
        /// Lists voucher types for a tree. descr takes the default-language message and falls back
        /// to lval_name when no message exists. {0} is a vtyp_visible value to hide, applied to
        /// both the type and its parent lookup V2. So a parent with that value leaves name2 NULL
        /// while the child still appears. {1} and {2} head the two issales filters; with both lines
        /// active, every row whose vtyp_issales is 1 or 0 is dropped. Rows come with higher
        /// vtyp_issales first, then vtyp_order descending.
        /// </summary>
        public static string vouchertypesintree = "select V.vtyp_code, \n" +
   "   CASE \n" +
   "      WHEN M.mess_descr is null THEN L.lval_name\n" +
   "      WHEN M.mess_descr is not null THEN M.mess_descr\n" +
   "   END as descr,\n" +
"L.lval_name as name1, L2.lval_name as name2,\n" +
"V.vtyp_lval_code_parent, \n" +
"--l.lval_name, \n" +
"V.vtyp_order,  L.lval_code,\n" +
"--, l2.lval_code,  \n" +
"V.vtyp_relative, V.vtyp_issales\n" +
"--,l2.lval_name,\n" +
", V.vtyp_visible  \n" +
" from [VoucherTypes] as V\n" +
"            join [ListOfValues] as L on L.lval_code =  V.lval_code\n" +
"\t\t\tleft join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null\n" +
"\t\t\tleft join [VoucherTypes] as V2 on V.vtyp_lval_code_parent = v2.vtyp_code and V2.vtyp_visible <> {0}\n" +
"            left join [ListOfValues] as L2 on L2.lval_code =  V2.lval_code\n" +
"\t\t\tleft join [Messages] as M2 on M2.mess_name = L2.lval_name and M2.mess_lang is null\n" +
"            where V.vtyp_visible <> {0}\n" +
"{1} and V.vtyp_issales <> 1\n" +
"{2} and V.vtyp_issales <> 0\n" +
"            order by V.vtyp_issales desc, V.vtyp_order desc\n";

        /// <summary>
        /// Selects visible invoices whose invi_type matches some voucher type's lval_code, with
        /// that vtyp_code and the invoice's customer, salesperson and tax columns. rel_inv is the
        /// invi_code of a visible RelativeInvoices row naming this invoice as invi_code2, else
        /// NULL. An invoice named by two such rows appears twice. The text stops right after
        /// invi_visible = 1 with no trailing space, so any condition appended to it must begin with
        /// a space.
        /// </summary>
        public static string invoicesOfVoucherType = "select \n" +
"vtyp_code, \n" +
"I.invi_code,\n" +
"cust_code,\n" +
"invi_date,\n" +
"invi_billto,\n" +
"invi_shipto,\n" +
"invi_notes,\n" +
"flst_code,\n" +
"invi_total,\n" +
"invi_type,\n" +
"invi_taxtype,\n" +
"invi_manual,\n" +
"invi_intcode,\n" +
"invi_dtax,\n" +
"invi_totalafterdtax,\n" +
"invi_visible,\n" +
"sale_code,\n" +
"invi_sign,\n" +
"invi_signdate,\n" +
"invi_sale_intcode,\n" +
"invi_sale_name,\n" +
"invi_cust_name,\n" +
"invi_cust_address,\n" +
"invi_cust_area,\n" +
"invi_cust_zip,\n" +
"invi_cust_phone1,\n" +
"invi_cust_phone2,\n" +
"invi_cust_phone3,\n" +
"invi_cust_email,\n" +
"invi_cust_afm,\n" +
"invi_cntr_name,\n" +
"invi_cust_shippaddress,\n" +
"invi_cust_shipparea,\n" +
"invi_cust_shippzip,\n" +
"invi_cust_shippcountry,\n" +
"invi_cust_lastname,\n" +
"invi_cust_firstname,\n" +
"invi_cust_intcode,\n" +
"invi_cust_occupation,\n" +
"invi_cust_website,\n" +
"invi_taxa_name,\n" +
"invi_cust_fax,\n" +
"invi_cust_type,\n" +

"invi_issales,\n" +
"invi_net_manual,\n" +
"invi_totaltax_manual,\n" +
"invi_cust_issales,\n" +
"invi_cust_reducedtax_area,\n" +
"invi_acti_desc,\n" +
"invi_cust_isindividual,\n" +
"invi_cust_atnumber,\n" +
"invi_cust_created,\n" +
"invi_cust_commercialTitle,\n" +
"invi_cust_registerstarted,\n" +
"invi_cust_registerstopped,\n" +
"--invi_cust_statusbygsis,\n" +
"invi_cust_activitycode,\n" +
"invn_code,\n" +
"invi_opt_cust_version_id,\n" +

        "ri.invi_code as rel_inv\n" +
"from [invoices] as I\n" +
"join [VoucherTypes] as VT on VT.lval_code = I.invi_type \n" +
"left join [RelativeInvoices] as ri on i.invi_code = ri.invi_code2 and ri.invr_visible = 1\n" +
"where invi_visible = 1";

        /// <summary>
        /// Produces carried-over totals placed ahead of DataForPivot. It ends in union all, so
        /// another select must follow, and its columns line up by position with DataForPivot's, so
        /// a column added to one needs a partner at the same place in the other. It sums invoices
        /// from January 1 of the year of {6} up to, but not including, {6}, the point where
        /// DataForPivot's range starts; {5} heads both bounds. With the {1} lines active, it groups
        /// by item category, retail type and invt_tax. It reports month -1 and fixed date literals,
        /// and a fixed Greek label where DataForPivot uses {4}.
        /// </summary>
        public static string DataForPivotPreviousTotal = "select \r\n" +
    "'0' as invi_type,\r\n" +
    "'2014-01-01' as fulldatetime,\r\n" +
    "'2014-01-01' as FullDatetimePivot,\r\n" +
    "-1 as month, \r\n" +
    "null as weekday, \r\n" +
    "null as year,\r\n" +
    "null as quarter,  \r\n" +
    "\r\n" +
    "'0' as invoiceManual,\r\n" +
    "null as InvoiceFlstCode,\r\n" +
    "'0' as invoiceissales,\r\n" +
    "\r\n" +
    "'0' as invoicecode,\r\n" +
    "{12}'' as vouchertype,\r\n" +
    "'' as vouchertypeshort,\r\n" +
    "{0}S.sale_name as salesperson,\r\n" +
    "\r\n" +
    "null as InvoiceNet,  --kathari axia\r\n" +
    "SUM(case when RI.invi_code is null then i.invi_totaltax else -1 * i.invi_totaltax end) as InvoiceTotalTax,\r\n" +
    "SUM(case when RI.invi_code is null then i.invi_totaldiscount else -1 * i.invi_totaldiscount end) as InvoiceTotalDiscount,\r\n" +
    "null as invoiceValueAfterFPA,\r\n" +
    "\r\n" +
    "null,--case when RI.invi_code is null then i.invi_dtax else -1 * i.invi_dtax end as invoiceDtaxPerc,\r\n" +
    "SUM(case when RI.invi_code is null then (i.invi_total - invi_totalafterdtax) else -1 * (i.invi_total - invi_totalafterdtax) end) as invoiceDtax,\r\n" +
    "null,--case when RI.invi_code is null then i.invi_totalafterdtax else -1 * i.invi_totalafterdtax end as invoiceTotal,\r\n" +
    "\r\n" +
    "--i.invi_net as InvoiceNet, --kathari axia\r\n" +
    "--i.invi_totaltax as InvoiceTotalTax, \r\n" +
    "--i.invi_totaldiscount as InvoiceTotalDiscount,\r\n" +
    "--i.invi_total as invoceValueAfterFPA,\r\n" +
    "--i.invi_dtax as invoiceDtaxPerc, \r\n" +
    "--(i.invi_total - invi_totalafterdtax) as invoiceDtax,\r\n" +
    "--i.invi_totalafterdtax as invoiceTotal, \r\n" +
    "\r\n" +
    "{1}IC3.icat_desc as level3,\r\n" +
    "{1}IC2.icat_desc as level2,\r\n" +
    "{1}IC1.icat_desc as level1,\r\n" +
    "{1}IC2.icat_order as level2order,\r\n" +
    "\r\n" +
    "{1}VT.vtyp_retailtype,\r\n" +
    "\r\n" +
    "{1}IIt.invt_tax as FPA,\r\n" +
    "{1}SUM(case when RI.invi_code is null then IIt.invt_discount else IIt.invt_discount end) as discount,\r\n" +
    "{1}SUM(case when RI.invi_code is null then IIt.invt_total else -1 * IIt.invt_total end) as valueAfterFPA,\r\n" +
    "{1}SUM(case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end) as totaltax,\r\n" +
    "{1}SUM(case when RI.invi_code is null then IIt.invt_net else -1 * IIt.invt_net end) as valueBeforeFPA,\r\n" +
    "{1}SUM(case when RI.invi_code is null then IIt.invt_quantity_dec else -1 * IIt.invt_quantity_dec end) as quantity,\r\n" +
    "{1}'0' as unitvalue,\r\n" +
    "\r\n" +
    "--{1}SUM(case when IIt.invt_tax = 0 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_0,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.23 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_1,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.24 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_1b,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.13 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_2,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.065 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_3,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.06 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_3b,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.16 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_1,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.17 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_1b,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.09 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_2,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.05 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_3,\r\n" +
    "{1}SUM(case when IIt.invt_tax = 0.04 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end) as tax_r_3b,\r\n" +
    "\r\n" +
    "{1}SUM(IIt.invt_total - IIt.invt_net) as tax_total,\r\n" +
    "\r\n" +
    "{1}'' as item_code,\r\n" +
    "{1}'' as item,\r\n" +
    "{1}'0' as itemcodename,\r\n" +
    "{1}'0' as item_issales,\r\n" +
    "{1}'' as customer,\r\n" +
    "\r\n" +
    "{0}case when C.cust_intcode = 0 then 'ΠΕΛΑΤΗΣ ΛΙΑΝΙΚΗΣ' when C.cust_isindividual > 0 then C.cust_firstname + ' ' + C.cust_lastname else C.cust_name end as customer,\r\n" +
    "{0}case when C.cust_intcode = 0 then '' else C.cust_intcode end as customercode, \r\n" +
    "{0}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm, \r\n" +
    "{0}case when C.cust_intcode = 0 then '' else C.cust_phone1 end as customerphone, \r\n" +
    "{0}case when C.cust_intcode = 0 then 1 else C.cntr_code end as customer_country,\r\n" +
    "{1}'' as customerafm, \r\n" +
    "'' as invoicename,\r\n" +
    "NULL as vtyp_relative,\r\n" +
    "'0' as vtyp_myfcategory,\r\n" +
    "{11}'' as myfcategoryname,\r\n" +
    "'0' as relative_code,\r\n" +
    "'0' as invi_code,\r\n" +
    "1 as xxx\r\n" +
    "\r\n" +
    "\r\n" +
    "from [invoices] as I\r\n" +
    "{1}join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1\r\n" +
    "{1}join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1\r\n" +
    "{1}join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1\r\n" +
    "{1}join [ItemCategories] as IC2 on IC2.icat_code = IC3.icat_code_parent and IC2.icat_visible = 1\r\n" +
    "{1}join [ItemCategories] as IC1 on IC1.icat_code = IC2.icat_code_parent and IC1.icat_visible = 1 and IC1.icat_level = 0\r\n" +
    "join [ListOfValues] as L on invi_type = L.lval_code\r\n" +
    "{12}left join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null\r\n" +
    "left join [Messages] as Mshort on Mshort.mess_name = L.lval_name + 'Short' and Mshort.mess_lang is null\r\n" +
    "\r\n" +
    "left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code\r\n" +
    "\r\n" +
    "join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type\r\n" +
    "\r\n" +
    "{0}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1\r\n" +
    "{1}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1\r\n" +
    "{0}left join [SalesPersons] as S on S.sale_code = I.sale_code\r\n" +
    "where invi_visible = 1 and (I.invi_issales = {2} or I.invi_issales = {3})\r\n" +
    "{5} and I.invi_date < '{6}' \r\n" +
    "{5} and I.invi_date >= CONVERT(nvarchar(10), DATEPART(year, '{6}')) + '-01-01'\r\n" +
    "and (i.flst_code = {9} or i.invi_manual = 1)\r\n" +
    "and i.invi_type in ({10})\r\n" +
    "\r\n" +
    "{1}group by IC3.icat_desc, IC2.icat_desc, IC2.icat_order, IC1.icat_desc, vtyp_retailtype, IIt.invt_tax \r\n" +
    "\r\n" +
    "union all\r\n" +
    "\r\n";


        /// <summary>
        /// Returns one row per visible invoice, or one per visible invoice line when the {1} lines
        /// are active. It covers sales flags {2} or {3}, flst_code {9} or manual invoices, and the
        /// type list {10}. The {0} and {1} groups both declare alias C and column customer, so only
        /// one group can be active at a time. Net, tax, total and quantity are negated when the
        /// invoice appears as invi_code in RelativeInvoices. The tax_ columns split line tax by
        /// exact invt_tax: a non-negated line with invt_tax 0.13, net 100 and total 113 puts 13 in
        /// tax_2 and 0 in the others. A rate that is not listed shows only in tax_total.
        /// </summary>
        public static string DataForPivot = "select \r\n" +
            "I.invi_type,\r\n" +
            "I.invi_date as fulldatetime,\r\n" +
            "I.invi_date as FullDatetimePivot,\r\n" +
            "DATEPART(month, I.invi_date) as month, \r\n" +
            "DATEPART(weekday, I.invi_date) as weekday, \r\n" +
            "DATEPART(year, I.invi_date) as year,\r\n" +
            "DATEPART(quarter, I.invi_date) as quarter,  \r\n" +
            "\r\n" +
            "i.invi_manual as invoiceManual,\r\n" +
            "i.flst_code as InvoiceFlstCode,\r\n" +
            "i.invi_issales as invoiceissales,\r\n" +
            "\r\n" +
            "i.invi_intcode as invoicecode,\r\n" +
            "{12}M.mess_descr as vouchertype,\r\n" +
            "Mshort.mess_descr as vouchertypeshort,\r\n" +
            "{0}S.sale_name as salesperson,\r\n" +
            "\r\n" +
            "case when RI.invi_code is null then i.invi_net else -1 * i.invi_net end as InvoiceNet,  --kathari axia\r\n" +
            "case when RI.invi_code is null then i.invi_totaltax else -1 * i.invi_totaltax end as InvoiceTotalTax,\r\n" +
            "case when RI.invi_code is null then i.invi_totaldiscount else -1 * i.invi_totaldiscount end as InvoiceTotalDiscount,\r\n" +
            "case when RI.invi_code is null then i.invi_total else -1 * i.invi_total end as invoiceValueAfterFPA,\r\n" +
            "\r\n" +
            "case when RI.invi_code is null then i.invi_dtax else -1 * i.invi_dtax end as invoiceDtaxPerc,\r\n" +
            "case when RI.invi_code is null then (i.invi_total - invi_totalafterdtax) else -1 * (i.invi_total - invi_totalafterdtax) end as invoiceDtax,\r\n" +
            "case when RI.invi_code is null then i.invi_totalafterdtax else -1 * i.invi_totalafterdtax end as invoiceTotal,\r\n" +
            "\r\n" +
            "--i.invi_net as InvoiceNet, --kathari axia\r\n" +
            "--i.invi_totaltax as InvoiceTotalTax, \r\n" +
            "--i.invi_totaldiscount as InvoiceTotalDiscount,\r\n" +
            "--i.invi_total as invoceValueAfterFPA,\r\n" +
            "--i.invi_dtax as invoiceDtaxPerc, \r\n" +
            "--(i.invi_total - invi_totalafterdtax) as invoiceDtax,\r\n" +
            "--i.invi_totalafterdtax as invoiceTotal, \r\n" +
            "\r\n" +
            "{1}IC3.icat_desc as level3,\r\n" +
            "{1}IC2.icat_desc as level2,\r\n" +
            "{1}IC1.icat_desc as level1,\r\n" +
            "{1}IC2.icat_order as level2order,\r\n" +
            "\r\n" +
            "{1}VT.vtyp_retailtype,\r\n" +
            "\r\n" +
            "{1}IIt.invt_tax as FPA,\r\n" +
            "{1}case when RI.invi_code is null then IIt.invt_discount else IIt.invt_discount end as discount,\r\n" +
            "{1}case when RI.invi_code is null then IIt.invt_total else -1 * IIt.invt_total end as valueAfterFPA,\r\n" +
            "{1}case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end as totaltax,\r\n" +
            "{1}case when RI.invi_code is null then IIt.invt_net else -1 * IIt.invt_net end as valueBeforeFPA,\r\n" +
            "{1}case when RI.invi_code is null then IIt.invt_quantity_dec else -1 * IIt.invt_quantity_dec end as quantity,\r\n" +
            "{1}IIt.invt_uvalue as unitvalue,\r\n" +
            "\r\n" +
            "--{1}case when IIt.invt_tax = 0 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_0,\r\n" +
            "{1}case when IIt.invt_tax = 0.23 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_1,\r\n" +
            "{1}case when IIt.invt_tax = 0.24 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_1b,\r\n" +
            "{1}case when IIt.invt_tax = 0.13 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_2,\r\n" +
            "{1}case when IIt.invt_tax = 0.065 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_3,\r\n" +
            "{1}case when IIt.invt_tax = 0.06 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_3b,\r\n" +
            "{1}case when IIt.invt_tax = 0.16 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_1,\r\n" +
            "{1}case when IIt.invt_tax = 0.17 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_1b,\r\n" +
            "{1}case when IIt.invt_tax = 0.09 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_2,\r\n" +
            "{1}case when IIt.invt_tax = 0.05 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_3,\r\n" +
            "{1}case when IIt.invt_tax = 0.04 then case when RI.invi_code is null then (IIt.invt_total - IIt.invt_net) else -1 * (IIt.invt_total - IIt.invt_net) end else 0 end as tax_r_3b,\r\n" +
            "\r\n" +
            "{1}IIt.invt_total - IIt.invt_net as tax_total,\r\n" +
            "\r\n" +
            "{1}It.item_code,\r\n" +
            "{1}It.item_desc as item,\r\n" +
            "{1}It.item_codename as itemcodename,\r\n" +
            "{1}It.item_issales,\r\n" +
            "{1}case when C.cust_intcode = 0 then '{4}' when C.cust_isindividual > 0 then C.cust_firstname + ' ' + C.cust_lastname else C.cust_name end as customer,\r\n" +
            "\r\n" +
            "{0}case when C.cust_intcode = 0 then '{4}' when C.cust_isindividual > 0 then C.cust_firstname + ' ' + C.cust_lastname else C.cust_name end as customer,\r\n" +
            "{0}case when C.cust_intcode = 0 then '' else C.cust_intcode end as customercode, \r\n" +
            "{0}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,\r\n" +
            "{0}case when C.cust_intcode = 0 then '' else C.cust_phone1 end as customerphone,\r\n" +
            "{0}case when C.cust_intcode = 0 then 1 else C.cntr_code end as customer_country,\r\n" +
            "{1}case when C.cust_intcode = 0 then '' else C.cust_afm end as customerafm,  \r\n" +
            "L.lval_name as invoicename,\r\n" +
            "VT.vtyp_relative,\r\n" +
            "VT.vtyp_myfcategory,\r\n" +
            "{11}Mmyf.mess_descr as myfcategoryname,\r\n" +
            "RI.invi_code2 as relative_code,\r\n" +
            "I.invi_code as invi_code,\r\n" +
            "1 as xxx\r\n" +
            "\r\n" +
            "\r\n" +
            "from [invoices] as I\r\n" +
            "{1}join [InvoiceItems] as IIt on IIt.invi_code = I.invi_code and IIt.invt_visible = 1\r\n" +
            "{1}join [Items] as It on It.item_code = IIt.item_code and It.item_visible = 1\r\n" +
            "{1}join [ItemCategories] as IC3 on IC3.icat_code = IT.item_category_books and IC3.icat_visible = 1\r\n" +
            "{1}join [ItemCategories] as IC2 on IC2.icat_code = IC3.icat_code_parent and IC2.icat_visible = 1\r\n" +
            "{1}join [ItemCategories] as IC1 on IC1.icat_code = IC2.icat_code_parent and IC1.icat_visible = 1 and IC1.icat_level = 0\r\n" +
            "join [ListOfValues] as L on invi_type = L.lval_code\r\n" +
            "{12}left join [Messages] as M on M.mess_name = L.lval_name and M.mess_lang is null\r\n" +
            "left join [Messages] as Mshort on Mshort.mess_name = L.lval_name + 'Short' and Mshort.mess_lang is null\r\n" +
            "\r\n" +
            "left join [RelativeInvoices] as RI on RI.invi_code = I.invi_code\r\n" +
            "\r\n" +
            "join [VoucherTypes] as VT on VT.vtyp_code = I.invi_type\r\n" +
            "\r\n" +
            "{11}left join [Messages] as Mmyf on Mmyf.mess_name = 'myfcategory_' + CONVERT(nvarchar(50), VT.vtyp_myfcategory) and Mmyf.mess_lang is null\r\n" +
            "\r\n" +
            "\r\n" +
            "{0}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1\r\n" +
            "{1}left join [Customers] as C on I.cust_code = C.cust_code and cust_visible = 1\r\n" +
            "{0}left join [SalesPersons] as S on S.sale_code = I.sale_code\r\n" +
            "where invi_visible = 1 and (I.invi_issales = {2} or I.invi_issales = {3})\r\n" +
            "{5} and I.invi_date >= '{6}' \r\n" +
            "{7} and I.invi_date < '{8}'\r\n" +
            "and (i.flst_code = {9} or i.invi_manual = 1)\r\n" +
            "and i.invi_type in ({10})\r\n";

        /// <summary>
        /// Returns every column of each visible invoice on the invi_code side of a visible
        /// RelativeInvoices link whose invi_code2 is {0}. An invoice with no such link gives no
        /// rows.
        /// </summary>
        public static string initialinvoiceof = "select init.* from [RelativeInvoices] as rel\r\n" +
            "join [Invoices] as init on init.invi_visible = 1 and init.invi_code = rel.invi_code\r\n" +
            "where invr_visible = 1 and invi_code2 = {0}";

        /// <summary>
        /// Lists each distinct combination of period start, period end and ginv_published among
        /// visible grouped-invoice rows for sales flag {0}. DISTINCT collapses repeats into one
        /// row, but the same period with two different published values yields two rows. The
        /// category column and its Messages join are commented out inside the SQL.
        /// </summary>
        public static string groupedinvoices_list = "SELECT DISTINCT \r\n" +
            "--convert(nvarchar, m.mess_descr) as category, \r\n" +
            "--ginv_type, \r\n" +
            "ginv_periodbegin, ginv_periodend, ginv_published \r\n" +
            "FROM [groupedinvoices] \r\n" +
            "--LEFT JOIN [Messages] AS M ON M.mess_name = 'myfcategory_' + convert(nvarchar, ginv_type) and M.mess_lang is null\r\n" +
            "WHERE ginv_visible = 1 and ginv_issales = {0}";

        /// <summary>
        /// Reads foreign-key metadata from a Tables_FK table for the referenced table named in {0},
        /// which is quoted as text. Its six column names match those of tables_fk_localdb, so rows
        /// from either query have the same shape.
        /// </summary>
        public static string tables_fk_remotedb = "select FK_table, FK_column, FK_visible, FK_name, PK_table, PK_column from Tables_FK where PK_Table = '{0}'";


        /// <summary>
        /// Derives the same six columns from INFORMATION_SCHEMA views for each referential
        /// constraint that points at table {0}. It takes the FK column from the constraint's key
        /// usage and the PK column from the referenced table's primary key. FK_visible is any
        /// column of the referencing table matching LIKE '%_visible'. Since '_' is a one-character
        /// wildcard there, a name with any character before "visible" matches too. A table with no
        /// such column gives NULL, and one with two such columns gives two rows per key. A
        /// multi-column key multiplies rows the same way. Rows are sorted by FK table, then FK
        /// column.
        /// </summary>
        public static string tables_fk_localdb = "SELECT \r\n" +
            "CONSTRAINT_TABLE_NAME as FK_table, \r\n" +
            "CU.COLUMN_NAME as FK_column,\r\n" +
            "FK_V.COLUMN_NAME as FK_visible,\r\n" +
            "RC.CONSTRAINT_NAME as FK_name, \r\n" +
            "UNIQUE_CONSTRAINT_TABLE_NAME as PK_table,\r\n" +
            "PK_CU.COLUMN_NAME as PK_column\r\n" +
            "FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS as RC\r\n" +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as CU on CU.CONSTRAINT_NAME = RC.CONSTRAINT_NAME\r\n" +
            "INNER JOIN INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TC on TC.CONSTRAINT_TYPE = 'PRIMARY KEY' AND TC.TABLE_NAME = UNIQUE_CONSTRAINT_TABLE_NAME\r\n" +
            "INNER JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as PK_CU on PK_CU.CONSTRAINT_NAME = TC.CONSTRAINT_NAME\r\n" +
            "LEFT JOIN INFORMATION_SCHEMA.COLUMNS as FK_V on FK_V.TABLE_NAME = CU.TABLE_NAME AND FK_V.COLUMN_NAME like '%_visible'\r\n" +
            "WHERE UNIQUE_CONSTRAINT_TABLE_NAME = '{0}'\r\n" +
            "ORDER BY CONSTRAINT_TABLE_NAME, UNIQUE_CONSTRAINT_TABLE_NAME, CU.COLUMN_NAME";

    }
}
