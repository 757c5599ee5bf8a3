/*
 * Defines a global appointments report for grid and pivot display. The constructor fixes the
 * columns, formatting and confirmation behaviour. GetData puts a date window into a SQL template
 * and runs it on the shared connection, and CreateDataObject and CreateBindingList turn the
 * returned rows into AppointmentsDataObject instances for binding. The SQL template is a static
 * string formatted with positional placeholders, so the query text and the argument order in
 * GetData must change together.
 */
#region using

using System;
using System.Collections.Generic;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Enums;
using tornevo.Core.Utils;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using alneria.Connectivity;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;
using System.Data.SqlTypes;

#endregion

namespace tornevo.Core.ORM.ListViews
{
	public class AppointmentsView : ListView<AppointmentsDataObject>
	{
		public AppointmentsView(): base()
		{
			DefaultGridType = GridTypeEnum.Grid;
			DataEntity = DataEntityEnum.AppointmentsReport;
			GridEnabled = true;
			PivotEnabled = true;
			Name = "AppointmentsReport";
			IsGlobal = true;
			Columns = 
				new string[]{
					"AppointmentStart",
					"AppointmentEnd",
					"AppointmentCustomer",
					"AppointmentCustomerAFM",
					"AppointmentCustomerATNumber",
					"AppointmentCustomerAMKA",
					"AppointmentCustomerAddress",
					"AppointmentCustomerArea",
					"AppointmentCustomerZIP",
					"AppointmentCustomerCountry",
					"AppointmentCustomerPhone",
					"AppointmentResourceParent",
					"AppointmentResource",
					"ResourcePath",
					"AppointmentDescription",
					"AppointmentLocation",
					"AppointmentSubject",
					"AppointmentInvoiceDescription",
					"AppointmentInvoiceTotalAfterDTax"
				};
			DisableGridFiltering = DisableGridSorting = false;
			// Only the start and end columns (date-time without seconds) and the invoice total
			// (money format, summed in each group footer) get explicit field settings; the other
			// listed columns use defaults.
			Fields = new Dictionary<string, FieldView>{
{"AppointmentStart", new FieldView{FormatInfo = Core.Field.datetime_noseconds}},
{"AppointmentEnd", new FieldView{FormatInfo = Core.Field.datetime_noseconds}},
{"AppointmentInvoiceTotalAfterDTax", new FieldView{FormatInfo = Core.Field.fimoney, GroupFooter = (DevExpress.Data.SummaryItemType.Sum, null)}}
};
			DefaultProperties = new Tuple<string,bool>[]{};
			RibbonGroups = new string[]{};
			HideTotalsRibbonGroups = true;
			UserConfirm = UserConfirmEnum.Always;
			ShowGroupedColumns = true;
		}

		/// <summary>
		/// Each DataRow becomes one AppointmentsDataObject; the custom and dict arguments play no
		/// part.
		/// </summary>
		public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
        {
            var a = new AppointmentsDataObject(d);
            return a;
        }

        public override object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            // Cast throws InvalidCastException during ToList if any item is not an
            // AppointmentsDataObject; ToList materializes the whole sequence at once.
            return data.Cast<AppointmentsDataObject>().ToList();
        }
		
		protected virtual bool CreateReport()
		{
			return true;
		}
		
		public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
		{
			// A missing upper bound is set one day below SqlDateTime's maximum because the query
			// adds a day to it, and SqlDateTime.MaxValue plus one day would pass DateTime.MaxValue
			// and throw.
			from = from ?? SqlDateTime.MinValue.Value;
			to = to ?? SqlDateTime.MaxValue.Value.AddDays(-1);
			// Placeholders {1} and {3} can prefix a bound line with the SQL comment marker. The
			// lower bound is cut to midnight, and the upper bound becomes midnight of the
			// following day so the whole last day is included, e.g. to = 2024-03-10 14:00 gives
			// appo_end <= '2024-03-11 00:00:00'.
			return Configuration.conn.QueryScriptToDataRows(string.Format(appointments, Data.InternalCustomer.FullName, from == null? "-- " : "", from == null ? "" : from.Value.ToString("yyyy-MM-dd 00:00:00"), to == null ? "-- " : "", to == null ? "" : to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00")));
		}

		#region Queries
		/// <summary>
		/// Built once at type initialization using the connection's concatenation operator. LEFT
		/// JOINs keep appointments lacking a resource, customer or invoice, the three SalesPersons
		/// joins climb two levels of resource parents, and individual customers show as last name
		/// plus first name. Any literal brace added here would need doubling because the string
		/// goes through string.Format.
		/// </summary>
		public static string appointments = @"SELECT
		appo_code,
		S3.sale_name as resource_parent_parent,
		S2.sale_name as resource_parent,
		S.sale_name as resource,
		appo_resourceid,
		CASE when C.cust_isindividual > 0 then 
                  C.cust_lastname " + Configuration.conn.ConcatOp + @" ' ' " + Configuration.conn.ConcatOp + @" 
                  C.cust_firstname else C.cust_name end as customername,
                C.cust_address,
                C.cust_area,
                C.cust_zip,
                Cn.cntr_name,
                C.cust_phone1,
                C.cust_afm,
                C.cust_atnumber,
		appo_start,
		appo_end,
		appo_subject,
		appo_status,
		appo_description,
		appo_location,
		appo_allday,
		appo_type,
		appo_recurrenceinfo,
		A.cust_code,
		A.sale_code,
		appo_sourceid,
                Inv.invi_code,
                Inv.invi_type,
                Inv.invi_date,
                VTS.vtse_name,
                Inv.invi_intcode,
                Inv.invi_totalafterdtax

FROM	[Appointments] as A
LEFT JOIN [SalesPersons] as S on S.sale_code = A.appo_resourceid
LEFT JOIN [SalesPersons] as S2 on S.sale_code_parent = S2.sale_code
LEFT JOIN [SalesPersons] as S3 on S2.sale_code_parent = S3.sale_code
LEFT JOIN [Customers] as C on C.cust_code = A.cust_code
LEFT JOIN [Countries] as Cn on C.cntr_code = Cn.cntr_code
LEFT JOIN [Invoices] as Inv on Inv.invi_code = A.invi_code
LEFT JOIN [VoucherTypeSeries] as VTS on Inv.vtse_code = VTS.vtse_code
WHERE	appo_visible = 1 
{1}and appo_start >= '{2}'
{3}and appo_end <= '{4}'

";
		#endregion
	}
}
