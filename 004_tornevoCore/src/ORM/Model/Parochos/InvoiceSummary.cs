/*
 * Carries the invoice totals, with the payable amount also kept as money-formatted text; a myDATA
 * summary maps its gross value to the payable amount.
 */
using System;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class InvoiceSummary
	{
		public InvoiceSummary()
		{
		}

		public InvoiceSummary(decimal totalValue)
		{
			this.totalValue = totalValue;
			// totalValueStr is set only here, so later changes to totalValue do not update it and
			// the parameterless constructor leaves it null.
			this.totalValueStr = totalValue.ToDefaultMoney();
		}

		public InvoiceSummary(tornevo.Core.ORM.Model.myDATA.InvoiceSummaryType x) : this(x.totalGrossValue)
		{
			this.totalNetValue = x.totalNetValue;
			this.totalVatAmount = x.totalVatAmount;
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._106, "Total net amount of the invoice")]
		public System.Nullable<decimal> totalNetValue { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, tornevo.Core.ORM.Model.UBL.BT._110, "Total VAT amount of the invoice")]
		public System.Nullable<decimal> totalVatAmount { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, tornevo.Core.ORM.Model.UBL.BT._112, "Invoice's Payable Amount")]
		public decimal totalValue { get; set; }

		public string totalValueStr { get; set; }
	}
}
