/*
 * Holds one row of a cashier report. Database columns are mapped to properties through
 * ModelAttributes, and rows can be built from a DataRow or a Dict through the base constructors.
 * Further read-only properties derive display values from the mapped ones, using configuration and
 * translated resources.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Data;
using System.Security.Principal;
using System;


using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
	public class CashierDataObject : ReportDataObject
	{
		public CashierDataObject()
		{ }

		public CashierDataObject(DataRow row) : base(row)
		{ }

		public CashierDataObject(Dict row) : base(row)
		{ }

		/// <summary>
		/// Reports the current time, not a value read from the row.
		/// </summary>
		public override System.DateTime TimeStamp
			=> Configuration.Now;

		[ModelAttributes(Field = "invi_code")]
		public int RecordCode { get; set; }

		[ModelAttributes(Field = $"{nameof(Collections)}")]
		public decimal? Collections { get; set; }

		[ModelAttributes(Field = $"{nameof(Payments)}")]
		public decimal? Payments { get; set; }

		/// <summary>
		/// Null when either side is null; for example, 100 collected and 30 paid gives 70.
		/// </summary>
		public decimal? CashierAmount => Collections - Payments;

		[ModelAttributes(Field = "cntr_code")]
		public int CountryCode { get; set; }

		[ModelAttributes(Field = "cntr_inEU")]
		public bool CountryInEU { get; set; }

		[ModelAttributes(Field = "paymenttype")]
		public int PaymentTypeCode { get; set; }
		public PaymentTypesEnum PaymentType => (PaymentTypesEnum)PaymentTypeCode;
		public string PaymentTypeName => Translations.S(PaymentType.ToString(), resourcemanage: Resource1.ResourceManager);
		/// <summary>
		/// Check payments form their own group, and every other payment type falls into
		/// PAYMENT_TYPE_ALL.
		/// </summary>
		public string PaymentTypeGroup => (PaymentType == PaymentTypesEnum.PAYMENT_TYPE_CHECK) ? PaymentTypesEnum.PAYMENT_TYPE_CHECK.ToString() : PaymentTypesEnum.PAYMENT_TYPE_ALL.ToString();

		[ModelAttributes(Field = "customer")]
		public string CustomerCashierReport { get; set; }

		[ModelAttributes(Field = "paymentbank")]
		public int? PaymentBankCode { get; set; }
		/// <summary>
		/// Null when no configured bank has this code, including when the code is null.
		/// </summary>
		public string PaymentBank => Configuration2.data.Banks.FirstOrDefault(p => p.Code == PaymentBankCode)?.Name;

		[ModelAttributes(Field = "invi_issales")]
		public bool IsSales { get; set; }
		/// <summary>
		/// An invi_type of 0 gives an empty name; otherwise a sales or purchases prefix comes
		/// before the short invoice name.
		/// </summary>
		public string InvoiceName => invi_type == 0 ? "" : (IsSales ? Resource1.CashierReport_SalesGen : Resource1.CashierReport_PurchasesGen) + " " + VoucherDetail.GetInvoiceShortName(invi_type);
		/// <summary>
		/// For example, series "A" and code 15 give "&lt;name&gt; A-15"; a blank series drops the
		/// dash, and Trim removes the leading space when the name is empty.
		/// </summary>
		public string Invoice => $"{InvoiceName} {(string.IsNullOrWhiteSpace(SeriesName) ? "" : $"{SeriesName}-")}{InvoiceCode}".Trim();

		[ModelAttributes(Field = "ipay_number")]
		public string Number { get; set; }

		[ModelAttributes(Field = "ipay_pos_refnum")]
		public string PaymentPOSRefNum { get; set; }

		[ModelAttributes(Field = "ipay_cache_date")]
		public DateTime? PaymentDueDate { get; set; }
	}
}
