/*
 * Maps one row of the GroupedInvoices table, an aggregated invoice record that points to its
 * MYFList through myfl_code. It serves as an ITimeValue by taking the period start as its time and
 * the amount as its value. Save fills in the derived columns before it hands the row to the ORM
 * base class.
 */
using DaltaVio.ORM;
using System;
using System.Data;

namespace DaltaVio.Model
{ 
	[ClassAttributes(TableName = "GroupedInvoices")]
	public class GroupedInvoices : ORMObject, ITimeValue
	{

		#region Constructors

		/// <summary>
		/// A new instance starts with Code -1; the row constructors take Code from the row.
		/// </summary>
		public GroupedInvoices() : base() {
			this.Code = -1;
		}

		public GroupedInvoices(Dict row) : base(row, null)
		{
		}
		
		public GroupedInvoices(DataRow row) : base(row, null)
		{
		}

		#endregion

		public override void LoadChildren(bool ondemand)
		{
		}

		/// <summary>
		/// This uses the period start, while Save takes ginv_month and ginv_year from the period
		/// end.
		/// </summary>
		public DateTime TimeStamp
		{
			get { return ginv_periodbegin; }
		}

		public decimal Value
		{
			get { return ginv_amount; }
		}

		#region Properties
		[ModelAttributes(Field = "ginv_code", PreviewOrder = -1)]
		public override int Code { get; set; }

		[ModelAttributes(Field = "myfl_code", PreviewOrder = -1)]
		public int myfl_code { get; set; }

		[ModelAttributes(Field = "ginv_issales", PreviewOrder = -1)]
		public bool ginv_issales { get; set; }

		[ModelAttributes(Field = "ginv_type", PreviewOrder = -1)]
		public int ginv_type { get; set; } //See ginvTypeEnum...

		public string ginv_type_str
		{
			// The MetaData key follows the type number, so type 2 reads "myfcategory_2".
			get { return MetaData.S("myfcategory_" + ginv_type); }
		}

		[ModelAttributes(Field = "ginv_periodbegin", PreviewOrder = -1)]
		public DateTime ginv_periodbegin { get; set; }

		[ModelAttributes(Field = "ginv_periodend", PreviewOrder = -1)]
		public DateTime ginv_periodend { get; set; }

		[ModelAttributes(Field = "ginv_period", PreviewOrder = -1)]
		public int ginv_period { get; set; }

		[ModelAttributes(Field = "ginv_customer", PreviewOrder = -1)]
		public string ginv_customer { get; set; }

		[ModelAttributes(Field = "ginv_amount", PreviewOrder = -1)]
		public decimal ginv_amount { get; set; }

		[ModelAttributes(Field = "ginv_tax", PreviewOrder = -1)]
		public decimal ginv_tax { get; set; }

		[ModelAttributes(Field = "ginv_invoices", PreviewOrder = -1)]
		public int ginv_invoices { get; set; }

		[ModelAttributes(Field = "ginv_invoicetype", PreviewOrder = -1)]
		public int ginv_invoicetype { get; set; }

		public string ginv_invoicetype_str
		{
			// The cast gives the enum member's name, or the number as text when the value is not
			// defined. The exporter lowercases this for its "note" element.
			get { return ((InvoiceTypeEnum)this.ginv_invoicetype).ToString(); }
		}

		[ModelAttributes(Field = "ginv_nonobligation", PreviewOrder = -1)]
		public bool ginv_nonobligation { get; set; }

		[ModelAttributes(Field = "ginv_machine", PreviewOrder = -1)]
		public string ginv_machine { get; set; }

		[ModelAttributes(Field = "ginv_month", PreviewOrder = -1)]
		public int ginv_month { get; protected set; }

		[ModelAttributes(Field = "ginv_year", PreviewOrder = -1)]
		public int ginv_year { get; protected set; }

		[ModelAttributes(Field = "ginv_notes1", PreviewOrder = -1)]
		public string ginv_notes1 { get; set; }

		[ModelAttributes(Field = "ginv_notes2", PreviewOrder = -1)]
		public string ginv_notes2 { get; set; }

		[ModelAttributes(Field = "ginv_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
		public override bool Visible { get; set; }

		#endregion

		/// <summary>
		/// Before saving, a null machine id becomes an empty string, and month and year are copied
		/// from ginv_periodend. A period ending in March therefore stores month 3. Every save also
		/// sets Visible to true.
		/// </summary>
		public override DataChange Save(bool updateonlychanged = false, bool customfieldsonly = false)
		{
			this.ginv_machine = ginv_machine ?? "";
			this.ginv_month = this.ginv_periodend.Month;
			this.ginv_year = this.ginv_periodend.Year;

			this.Visible = true;
			DataChange ret = base.Save(customfieldsonly);
			return ret;
		}



	}
}
