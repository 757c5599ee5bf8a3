/*
 * Represents a stored row of the GroupedInvoices table: a summary of invoices for one period, with
 * amount, tax, invoice count and types. Through ITimeValue it pairs the period start with the
 * amount. Save fills the derived month, year, machine and visibility columns before handing off to
 * the base ORM save.
 */
using static tornevo.Core.ORM.APIProviderEnum;
using Microsoft.VisualBasic;
using System;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
	[ClassAttributes(TableName = "GroupedInvoices")]
	public class GroupedInvoices : ORMObject, ITimeValue
	{
		/// <summary>
		/// A parameterless instance starts with Code -1 instead of the default 0.
		/// </summary>
		public GroupedInvoices()
		{
			Code = -1;
		}
		public GroupedInvoices(Dict row) : base(row) { }
		public GroupedInvoices(System.Data.DataRow row) : base(row) { }

		
        public DateTime TimeStamp => ginv_periodbegin;
        public decimal Value => ginv_amount;

        //ginv_code
        [ModelAttributes(Field = "ginv_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "myfl_code")]
        public int myfl_code { get; set; }

		[ModelAttributes(Field = "ginv_issales")]
		public bool ginv_issales { get; set; }

		[ModelAttributes(Field = "ginv_type")]
		public int ginv_type { get; set; }
		/// <summary>
		/// Display text comes from the translation key "myfcategory_" plus the type number, so type
		/// 3 looks up myfcategory_3.
		/// </summary>
		public string ginv_type_str => Translations.S("myfcategory_" + ginv_type.ToString());

		[ModelAttributes(Field = "ginv_periodbegin")]
		public DateTime ginv_periodbegin { get; set; }

		[ModelAttributes(Field = "ginv_periodend")]
		public DateTime ginv_periodend { get; set; }

		[ModelAttributes(Field = "ginv_period")]
		public int ginv_period { get; set; }

		[ModelAttributes(Field = "ginv_customer")]
		public string ginv_customer { get; set; }

		[ModelAttributes(Field = "ginv_amount")]
		public decimal ginv_amount { get; set; }

		[ModelAttributes(Field = "ginv_tax")]
		public decimal ginv_tax { get; set; }

		[ModelAttributes(Field = "ginv_invoices")]
		public int ginv_invoices { get; set; }

		[ModelAttributes(Field = "ginv_invoicetype")]
		public int ginv_invoicetype { get; set; }
		/// <summary>
		/// Casts the stored int to InvoiceTypeEnum; a value with no named member prints as its
		/// number.
		/// </summary>
		public string ginv_invoicetype_str => ((InvoiceTypeEnum)ginv_invoicetype).ToString();

		[ModelAttributes(Field = "ginv_nonobligation")]
		public bool ginv_nonobligation { get; set; }

		[ModelAttributes(Field = "ginv_machine")]
		public string ginv_machine { get; set; }

		/// <summary>
		/// Protected setters; Save recomputes month and year from ginv_periodend, so a period
		/// ending in March stores month 3.
		/// </summary>
		[ModelAttributes(Field = "ginv_month")]
		public int ginv_month { get; protected set; }

		[ModelAttributes(Field = "ginv_year")]
		public int ginv_year { get; protected set; }

		[ModelAttributes(Field = "ginv_notes1")]
		public string ginv_notes1 { get; set; }

		[ModelAttributes(Field = "ginv_notes2")]
		public string ginv_notes2 { get; set; }

		/// <summary>
		/// ApiProvider No excludes this field from the API provider; Save forces it to true.
		/// </summary>
		[ModelAttributes(ApiProvider = APIProviderEnum.No, Field = "ginv_visible")]
		public override bool Visible { get; set; }


        /// <summary>
        /// Before the base save, a null machine becomes an empty string, month and year are taken
        /// from the period end, and the row is marked visible. The base result is returned
        /// unchanged.
        /// </summary>
        public override DataChange Save(bool customfieldsonly = false, bool donttouch = false, bool foreinsert = false, string sdf = null, ConnBase conn = null)
        {
			ginv_machine = ginv_machine ?? "";
			ginv_month = ginv_periodend.Month;
			ginv_year = ginv_periodend.Year;
			Visible = true;
            var result = base.Save(customfieldsonly, donttouch, foreinsert, sdf, conn);
			return result;
        }

    }

}
