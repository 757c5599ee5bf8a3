/*
 * Describes one charge or allowance category on an invoice line, in both the Tax Authorities'
 * integer code and the UBL code, with its percent and taxable amount. Only the InvoiceLineCharges
 * constructor fills anything; the others leave every field null.
 */
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class TaxInfo
	{
		public TaxInfo()
		{

		}

		public TaxInfo(InvoiceRowType x)
		{
		}

		public TaxInfo(InvoiceLineCharges x)
		{
			var alw = x.AllowanceCharges;
			// Without AllowanceCharges nothing is set and all four values stay null; the percent
			// is the effective percentage from GetEffectivePerc, and the underlying value is the
			// line's taxable amount.
			if (alw != null)
			{
				taxCategory = alw.MyDataCodeInt;
				taxCategoryUbl = TaxCategoryMappings.GetUBLCode(alw);
				taxPercent = x.GetEffectivePerc(PercentageType.Percentage);
				underlyingValue = x.TaxableAmount;
			}
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Charge/allowance category according to Tax Authorities' documentation")]
		public int? taxCategory { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._98, tornevo.Core.ORM.Model.UBL.BT._105 }, "Charge/allowance category according to UBL 2.1 documentation")]
		public string taxCategoryUbl { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._93, tornevo.Core.ORM.Model.UBL.BT._100 }, "Total amount subject to a specific charge/allowance category")]
		public decimal? underlyingValue { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._94, tornevo.Core.ORM.Model.UBL.BT._101 }, "Charge/allowance percent applied")]
		public decimal? taxPercent { get; set; }
	}
}
