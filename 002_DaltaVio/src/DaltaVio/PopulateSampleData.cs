/*
 * Fills the local SQL Server CE database with generated test rows. It first inserts newcontacts
 * customers, then newinvoices invoices, each charged to a random visible non-owner customer. The
 * value returned by each invoice insert is formatted into the invi_code of six follow-up rows:
 * item, payment, signing, debit, net and tax credit. The names, cust_afm and internal-code texts
 * pass through SqlText before being placed into the String.Format SQL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlServerCe;
using System.Data.Common;

namespace DaltaVio
{
    public static class PopulateSampleData
    {
        /// <summary>
        /// prefix keeps generated names and codes apart between runs. With prefix "A" and i 3, the
        /// customer becomes "FirstA3 LastA3" and the invoice code becomes "00A3". startdate sets
        /// only the first invoice's date; every other date in these inserts is a fixed literal.
        /// </summary>
        public static void Do(string prefix, int newcontacts, int newinvoices, DateTime startdate)
        {
            Random r = new Random();

            string connectionString = Conn.GetCS(false);

            Conn conn = new Conn();

            SqlCeConnection sqlconn = new SqlCeConnection(connectionString);
            sqlconn.Open();

            for (int i = 0; i < newcontacts; i++)
            {
                // Every contact gets the same address and details, and only the first and last
                // name vary with prefix and i. cust_isowner 0 and cust_visible 1 make these rows
                // match the filter used below to pick invoice customers.
                var result = conn.ExecuteScript(String.Format("INSERT INTO [Customers] ([cust_name],\n[cust_address],\n[cust_area],\n[cust_zip],\n[cust_phone1],\n[cust_phone2],\n[cust_phone3],\n[cust_email],\n[cust_amka],\n[cust_afm],\n[cntr_code],\n[cust_shippaddress],\n[cust_shipparea],\n[cust_shippzip],\n[cust_shippcountry],\n[cust_notes],\n[cust_taxtype],\n[cust_lastname],\n[cust_firstname],\n[cust_isowner],\n[cust_visible],\n[cust_intcode],\n[cust_occupation],\n[cust_website],\n[taxa_code],\n[cust_fax],\n[prof_code],\n[cust_comments],\n[cust_type],\n[cust_issales],\n[cust_reducedtax_area],\n[acti_code],\n[cust_isindividual],\n[cust_atnumber],\n[cust_created],\n[cust_commercialTitle],\n[cust_registerstarted],\n[cust_registerstopped],\n[cust_deactivatedafm],\n[cust_activitycode],\n[cust_internal],\n[cust_updated],\n[cust_gender],\n[cust_title],\n[cust_agreedigital],\n[cust_priority],\n[cust_logo]) VALUES ('Kalia Patel',\n'898-1262 Ut Rd.',\n'Parker',\n'JQ8 1OS',\n'',\n'',\n'',\n'',\n'',\n'000000000',\n1,\n'',\n'',\n'',\n'',\n'',\n10,\n'{0}',\n'{1}',\n0,\n1,\n'256',\n'Customer Service',\n'',\n1,\n'',\nNULL,\n'id,\nante. Nunc mauris sapien,\ncursus in,',\n1,\n1,\nNULL,\nNULL,\n1,\n'',\n'2015-05-11 17:08:03',\n'',\nNULL,\nNULL,\n0,\n'',\n0,\n'2015-05-11 17:07:28',\n0,\n0,\n0,\n0,\nNULL)", SqlText("First" + prefix + i), SqlText("Last" + prefix + i)), null, false);
                Console.WriteLine(i);
            }

            // The customer list is loaded only when invoices are requested. It includes the
            // contacts just inserted above.
            if (newinvoices>0)
            {
                List<Dict> customers = conn.SelectLocalRecords("Customers", "cust_visible = 1 and cust_isowner = 0", new Dict(), null, false, false).ToList();

                for (int i = 0; i < newinvoices; i++)
                {
                    // Random.Next excludes its upper bound, so the index runs from 0 to Count-2.
                    // With one customer, Next(0,0) returns 0; with no matching customers,
                    // Next(0,-1) throws.
                    Dict customer = customers[r.Next(0, customers.Count - 1)];

                    // Placeholders: {0} is cust_code, {1} and {2} the customer's first and last
                    // names, {3} the prefixed internal code, {4} cust_afm and {5} startdate. The
                    // result of this call supplies invi_code for the six inserts that follow.
                    var result = conn.ExecuteScript(String.Format("INSERT INTO [Invoices] ([cust_code],\r\n[invi_date],\r\n[invi_billto],\r\n[invi_shipto],\r\n[invi_notes],\r\n[flst_code],\r\n[invi_total],\r\n[invi_type],\r\n[invi_taxtype],\r\n[invi_manual],\r\n[invi_intcode],\r\n[invi_dtax],\r\n[invi_totalafterdtax],\r\n[invi_visible],\r\n[sale_code],\r\n[invi_sign],\r\n[invi_signdate],\r\n[invi_sale_intcode],\r\n[invi_sale_name],\r\n[invi_cust_name],\r\n[invi_cust_address],\r\n[invi_cust_area],\r\n[invi_cust_zip],\r\n[invi_cust_phone1],\r\n[invi_cust_phone2],\r\n[invi_cust_phone3],\r\n[invi_cust_email],\r\n[invi_cust_afm],\r\n[invi_cntr_name],\r\n[invi_cust_shippaddress],\r\n[invi_cust_shipparea],\r\n[invi_cust_shippzip],\r\n[invi_cust_shippcountry],\r\n[invi_cust_lastname],\r\n[invi_cust_firstname],\r\n[invi_cust_intcode],\r\n[invi_cust_occupation],\r\n[invi_cust_website],\r\n[invi_taxa_name],\r\n[invi_cust_fax],\r\n[invi_cust_type],\r\n[invi_issales],\r\n[invi_net_manual],\r\n[invi_totaltax_manual],\r\n[invi_cust_issales],\r\n[invi_cust_reducedtax_area],\r\n[invi_acti_desc],\r\n[invi_cust_isindividual],\r\n[invi_cust_atnumber],\r\n[invi_cust_created],\r\n[invi_cust_commercialTitle],\r\n[invi_cust_registerstarted],\r\n[invi_cust_registerstopped],\r\n[invi_cust_deactivatedafm],\r\n[invi_cust_activitycode],\r\n[invi_created],\r\n[invi_updated],\r\n[invi_customerdept_prev],\r\n[invi_customerdept_new],\r\n[invi_totaldiscount],\r\n[invi_net],\r\n[invi_totaltax],\r\n[invi_myfcategory]) VALUES ({0},\r\n'{5}',\r\n'898-1262 Ut Rd.\r\nParker JQ8 1OS\r\nGreece',\r\n'',\r\n'',\r\n2,\r\n56.50,\r\n505,\r\n10,\r\n0,\r\n'{3}',\r\n0.00,\r\n56.50,\r\n1,\r\nNULL,\r\n'',\r\n'2015-05-11 17:07:09',\r\n'1',\r\n'ΠΩΛΗΣΗ ΜΕΤΡΗΤΟΙΣ',\r\n'{1} {2}',\r\n'898-1262 Ut Rd.',\r\n'Parker',\r\n'JQ8 1OS',\r\n'',\r\n'',\r\n'',\r\n'',\r\n'{4}',\r\n'Greece',\r\n'',\r\n'',\r\n'',\r\n'',\r\n'{1}',\r\n'{2}',\r\n'256',\r\n'Customer Service',\r\n'',\r\n'1101 - Α΄ ΑΘΗΝΩΝ',\r\n'',\r\n1,\r\n1,\r\nNULL,\r\nNULL,\r\n1,\r\nNULL,\r\n'',\r\n1,\r\n'',\r\n'2015-05-11 17:08:03',\r\n'',\r\nNULL,\r\nNULL,\r\n0,\r\n'',\r\n'2015-05-11 17:10:15',\r\n'2015-05-11 17:07:09',\r\n0.00,\r\n0.00,\r\n0.00,\r\n50.00,\r\n6.50,\r\n0)", customer["cust_code"], SqlText(customer["cust_firstname"]), SqlText(customer["cust_lastname"]), SqlText("00" + prefix + i), SqlText(customer["cust_afm"]),startdate.ToString("yyyy-MM-dd HH:mm:ss")), null, true);

                    // Each invoice is dated 20 minutes after the previous one, so starting at
                    // 09:00 gives 09:00, 09:20, 09:40.
                    startdate = startdate.AddMinutes(20);

                    Console.WriteLine(startdate.ToString("yyyy-MM-dd HH:mm:ss"));
                    // One line of unit value 10.00 times quantity 5.00 gives the net of 50.00.
                    // Adding 6.50 tax, which is 0.13 of 50.00, gives the 56.50 total that the
                    // invoice, payment and debit rows repeat.
                    conn.ExecuteScript(String.Format("INSERT INTO [InvoiceItems] ([invi_code],\r\n[invt_quantity],\r\n[item_code],\r\n[invt_desc],\r\n[invt_uvalue],\r\n[invt_tax],\r\n[invt_total],\r\n[invt_discount],\r\n[invt_net],\r\n[invt_visible],\r\n[invt_quantity_dec]) VALUES ({0},\r\n0,\r\n1059,\r\n'ΦΑΓΓΡΙΑ\tPagrus pagrus  FAO 51 OMAN',\r\n10.00,\r\n0.13,\r\n56.50,\r\n0.00,\r\n50.00,\r\n1,\r\n5.00)", result), null);
                    conn.ExecuteScript(String.Format("INSERT INTO [InvoicePayments] ([invi_code],\r\n[ipay_amount],\r\n[ipay_type],\r\n[ipay_card_notranche],\r\n[ipay_cache_date],\r\n[ipay_visible],\r\n[ipay_number],\r\n[ipay_cache_bank]) VALUES ({0},\r\n56.50,\r\n1,\r\n0,\r\n'2015-05-11 17:07:09',\r\n1,\r\n'',\r\nNULL)", result), null);
                    conn.ExecuteScript(String.Format("INSERT INTO InvoiceSigning ( insi_signdate,\r\ninsi_sign,\r\ninvi_code,\r\nlval_code ) VALUES (  '2015-05-11 17:10:20',\r\n '',\r\n {0},\r\n 19 )", result), null);
                    // The debit and net rows take the same cust_code as the invoice, so each
                    // customer's balance rows follow the invoice chosen for them.
                    conn.ExecuteScript(String.Format("INSERT INTO T_CustomersDebit ( invi_code,\r\ntcud_credit,\r\ncust_code,\r\ntcud_date ) VALUES (  {0},\r\n 56.50,\r\n {1},\r\n '2015-05-11 17:07:09' )", result,customer["cust_code"]), null);
                    conn.ExecuteScript(String.Format(" INSERT INTO T_CustomersNet ( tcun_amount,\r\ncust_code,\r\ntcun_date,\r\ninvi_code ) VALUES (  50.00,\r\n {1},\r\n '2015-05-11 17:07:09',\r\n {0} )", result,customer["cust_code"]), null);
                    conn.ExecuteScript(String.Format(" INSERT INTO T_TaxCredit ( ttac_date,\r\ninvi_code,\r\nfpa_code,\r\nttac_rvalue,\r\nttac_fpavalue,\r\nttac_amount,\r\nttac_net ) VALUES (  '2015-05-11 17:07:09',\r\n {0},\r\n 2,\r\n 0,\r\n 0.13,\r\n 6.50,\r\n 50.00 )", result), null);

                    Console.WriteLine(i);

                }

            }

         

            sqlconn.Close();

        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, and each single quote is doubled so
        /// the text fits inside a quoted SQL literal: "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string SqlText(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

    }

}
