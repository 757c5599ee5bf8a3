/*
 * Fills the local SQL CE database with sample data by running INSERT scripts built as strings.
 * Each customer gets fixed field values except the two name fields, which are built from the
 * prefix and the loop index. For invoices, visible non-owner customers are loaded once. Each
 * invoice then takes a random one of them and copies its code, names and tax number into the
 * invoice's customer columns.
 */
using System;
using System.Data.SqlServerCe;
using System.Linq;
using tornevo.Core.ORM;
using alneria.Connectivity;

namespace tornevo.Core
{
	public static class PopulateSampleData
	{
		/// <summary>
		/// Doubles single quotes so the value fits inside a SQL string literal, e.g. O'Brien
		/// becomes O''Brien; a null object becomes an empty string.
		/// </summary>
		private static string Esc(object value)
		{
			return Convert.ToString(value).Replace("'", "''");
		}

		public static void Do(string prefix, int newcontacts, int newinvoices, DateTime startdate)
		{
			Random rand = new Random();
			string cs = Configuration.conn.GetCS();
			ConnBase conn = Configuration.ConnCreate();
			SqlCeConnection connection = new SqlCeConnection(cs);
			connection.Open();

			for (int i = 0; i < newcontacts; i++)
			{
				// With prefix "A" and i = 3, the generated name values are "FirstA3" and "LastA3".
				// These are the only per-row values, so every other column is identical across the
				// inserted customers.
				int result = conn.ExecuteScript($@"INSERT INTO [Customers] ([cust_name],
[cust_address],
[cust_area],
[cust_zip],
[cust_phone1],
[cust_phone2],
[cust_phone3],
[cust_email],
[cust_amka],
[cust_afm],
[cntr_code],
[cust_shippaddress],
[cust_shipparea],
[cust_shippzip],
[cust_shippcountry],
[cust_notes],
[cust_taxtype],
[cust_lastname],
[cust_firstname],
[cust_isowner],
[cust_visible],
[cust_intcode],
[cust_occupation],
[cust_website],
[taxa_code],
[cust_fax],
[prof_code],
[cust_comments],
[cust_type],
[cust_issales],
[cust_reducedtax_area],
[acti_code],
[cust_isindividual],
[cust_atnumber],
[cust_created],
[cust_commercialTitle],
[cust_registerstarted],
[cust_registerstopped],
[cust_deactivatedafm],
[cust_activitycode],
[cust_internal],
[cust_updated],
[cust_gender],
[cust_title],
[cust_agreedigital],
[cust_priority],
[cust_logo]) VALUES ('Kalia Patel',
'898-1262 Ut Rd.',
'Parker',
'JQ8 1OS',
'',
'',
'',
'',
'',
'000000000',
1,
'',
'',
'',
'',
'',
10,
'{Esc("First" + prefix + i)}',
'{Esc("Last" + prefix + i)}',
0,
1,
'256',
'Customer Service',
'',
1,
'',
NULL,
'id,
ante. Nunc mauris sapien,
cursus in,',
1,
1,
NULL,
NULL,
1,
'',
'2015-05-11 17:08:03',
'',
NULL,
NULL,
0,
'',
0,
'2015-05-11 17:07:28',
0,
0,
0,
0,
NULL)");
				Console.WriteLine(i);
			}
			if (newinvoices > 0)
			{
				// Only visible customers that are not owners can be invoiced. If none exist,
				// rand.Next(0, -1) throws ArgumentOutOfRangeException.
				var c = conn.SelectLocalRecords("Customers", "cust_visible = 1 and cust_isowner = 0", new Dict()).ToList();
				for (int i = 0; i < newinvoices; i++)
				{
					var v = c[rand.Next(0, c.Count - 1)];
					// The customer code goes in unquoted, while the customer's text fields pass
					// through Esc. invi_date comes from startdate as "yyyy-MM-dd HH:mm:ss", and
					// invi_intcode is "00" plus prefix plus index, e.g. "00A3". The fixed totals
					// agree: net 50.00 plus tax 6.50 gives 56.50.
					int result = conn.ExecuteScript($@"INSERT INTO [Invoices] ([cust_code],
[invi_date],
[invi_billto],
[invi_shipto],
[invi_notes],
[flst_code],
[invi_total],
[invi_type],
[invi_taxtype],
[invi_manual],
[invi_intcode],
[invi_dtax],
[invi_totalafterdtax],
[invi_visible],
[sale_code],
[invi_sign],
[invi_signdate],
[invi_sale_intcode],
[invi_sale_name],
[invi_cust_name],
[invi_cust_address],
[invi_cust_area],
[invi_cust_zip],
[invi_cust_phone1],
[invi_cust_phone2],
[invi_cust_phone3],
[invi_cust_email],
[invi_cust_afm],
[invi_cntr_name],
[invi_cust_shippaddress],
[invi_cust_shipparea],
[invi_cust_shippzip],
[invi_cust_shippcountry],
[invi_cust_lastname],
[invi_cust_firstname],
[invi_cust_intcode],
[invi_cust_occupation],
[invi_cust_website],
[invi_taxa_name],
[invi_cust_fax],
[invi_cust_type],
[invi_issales],
[invi_net_manual],
[invi_totaltax_manual],
[invi_cust_issales],
[invi_cust_reducedtax_area],
[invi_acti_desc],
[invi_cust_isindividual],
[invi_cust_atnumber],
[invi_cust_created],
[invi_cust_commercialTitle],
[invi_cust_registerstarted],
[invi_cust_registerstopped],
[invi_cust_deactivatedafm],
[invi_cust_activitycode],
[invi_created],
[invi_updated],
[invi_customerdept_prev],
[invi_customerdept_new],
[invi_totaldiscount],
[invi_net],
[invi_totaltax],
[invi_myfcategory]) VALUES ({v["cust_code"]},
'{startdate.ToString("yyyy-MM-dd HH:mm:ss")}',
'898-1262 Ut Rd.
Parker JQ8 1OS
Greece',
'',
'',
2,
56.50,
505,
10,
0,
'{Esc("00" + prefix + i)}',
0.00,
56.50,
1,
NULL,
'',
'2015-05-11 17:07:09',
'1',
'ΠΩΛΗΣΗ ΜΕΤΡΗΤΟΙΣ',
'{Esc(v["cust_lastname"])} {Esc(v["cust_firstname"])}',
'898-1262 Ut Rd.',
'Parker',
'JQ8 1OS',
'',
'',
'',
'',
'{Esc(v["cust_afm"])}',
'Greece',
'',
'',
'',
'',
'{Esc(v["cust_lastname"])}',
'{Esc(v["cust_firstname"])}',
'256',
'Customer Service',
'',
'1101 - Α''ΑΘΗΝΩΝ',
'',
1,
1,
NULL,
NULL,
1,
NULL,
'',
1,
'',
'2015-05-11 17:08:03',
'',
NULL,
NULL,
0,
'',
'2015-05-11 17:10:15',
'2015-05-11 17:07:09',
0.00,
0.00,
0.00,
50.00,
6.50,
0)");
					throw new Exception("TODO inv_code = Get latest inserted code!");
				}
			}
			connection.Close();
		}
	}
}
