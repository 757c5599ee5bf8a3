/*
 * Summarizes one tax, charge or allowance total of an invoice, storing the kind and category as
 * text codes next to their amount, percent and base. The constructor derives the text forms and
 * the UBL category from the kind and the integer category, and fixes PercentageType to Percentage.
 */
namespace tornevo.Core.ORM.Model.Parochos
{
	using tornevo.Core.ProviderService;
	using tornevo.Core.ORM.Model.UBL;

	public class TaxTotal
	{
		public TaxTotal(AllowanceChargesKind taxType,
			decimal taxAmount,
			int taxCategoryInt,
			decimal? taxPercent,
			decimal underlyingValue)
		{
			this.PercentageType = PercentageType.Percentage;
			// The kind is stored as its underlying integer in text, so a kind whose value is 2
			// becomes "2", not its name; taxCategory is converted the same way.
			this.taxType = ((int)taxType).ToString();
			this.taxAmount = taxAmount;
			this.taxCategory = taxCategoryInt.ToString();
			this.taxCategoryUbl = TaxCategoryMappings.GetUBLCode(taxType, taxCategoryInt);
			this.taxPercent = taxPercent;
			this.underlyingValue = underlyingValue;
		}

		/// <summary>
		/// Private setter: only the constructor assigns it, and it always gives Percentage.
		/// </summary>
		public PercentageType PercentageType { get; private set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Type of the charge/allowance according to Tax Authorities' documentation")]
		public string taxType { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Charge/allowance category according to Tax Authorities' documentation")]
		public string taxCategory { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._98, tornevo.Core.ORM.Model.UBL.BT._105 }, "Charge/allowance category according to UBL 2.1 documentation")]
		public string taxCategoryUbl { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._93, tornevo.Core.ORM.Model.UBL.BT._100 }, "Total amount subject to a specific charge/allowance category")]
		public decimal? underlyingValue { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._92, tornevo.Core.ORM.Model.UBL.BT._99 }, "Charge/allowance amount")]
		public decimal? taxAmount { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, new tornevo.Core.ORM.Model.UBL.BT[] { tornevo.Core.ORM.Model.UBL.BT._94, tornevo.Core.ORM.Model.UBL.BT._101 }, "Charge/allowance percent applied")]
		public decimal? taxPercent { get; set; }
	}
}
