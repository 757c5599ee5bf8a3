using System;
using tornevo.aws.myDATAProvider.UBL;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Λεπτομέρεια μιας επιβάρυνσης στο παραστατικό
    /// </summary>
    public class TaxDetails
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="taxableAmount">Διαφορετικό από το <paramref name="taxAmount"/></param>
        /// <param name="percentage">π.χ. 13%</param>
        /// <param name="taxAmount">π.χ. 390 <em>(3000 * 0.13)</em></param>
        public TaxDetails(decimal taxableAmount, decimal? percentage = 0, PercentageType percentageType = PercentageType.DecimalPercentage, decimal? taxAmount = 0)
            : this(taxableAmount)
        {
            // Percentage and TaxAmount are nullable; an explicit null stays null rather than
            // taking the default of 0.
            Percentage = percentage;
            TaxAmount = taxAmount;
            this.PercentageType = percentageType;
        }
        /// <param name="taxableAmount">Διαφορετικό από το <see cref="TaxAmount"/></param>
        public TaxDetails(decimal taxableAmount)
        {
            // Percentage and TaxAmount remain null and PercentageType remains its default when
            // only this constructor is used.
            this.TaxableAmount = taxableAmount;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="taxableAmount">Διαφορετικό από το <paramref name="taxAmount"/></param>
        /// <param name="uniqueid"><see cref="UniqueId"/></param>
        /// <param name="taxCategory"></param>
        /// <param name="percentage">π.χ. 13%</param>
        /// <param name="taxAmount">π.χ. 390 <em>(3000 * 0.13)</em></param>
        public TaxDetails(decimal taxableAmount, decimal? percentage = 0, PercentageType percentageType = PercentageType.DecimalPercentage, decimal? taxAmount = 0, string uniqueid = null, VATCategoryCode? taxCategory = null)
            : this(taxableAmount, percentage, percentageType, taxAmount)
        {
            UniqueId = uniqueid;
            // Without a category, TaxCategory keeps the enum default value.
            if (taxCategory.HasValue)
                TaxCategory = taxCategory.Value;
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="taxableAmount">Διαφορετικό από το <paramref name="taxAmount"/></param>
        /// <param name="uniqueid"><see cref="UniqueId"/></param>
        /// <param name="taxCategoryId"></param>
        /// <param name="percentage">π.χ. 13%</param>
        /// <param name="taxAmount">π.χ. 390 <em>(3000 * 0.13)</em></param>
        public TaxDetails(decimal taxableAmount, decimal? percentage = 0, PercentageType percentageType = PercentageType.DecimalPercentage, decimal? taxAmount = 0, string uniqueid = null, string taxCategoryId = null)
            : this(taxableAmount, percentage, percentageType, taxAmount, uniqueid, string.IsNullOrEmpty(taxCategoryId) ? (VATCategoryCode?)null : Enum.Parse<VATCategoryCode>(taxCategoryId))
        {
        }

        /// <summary>
        /// Δεν πειράζουμε
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// Διαφορετικό από το <see cref="TaxAmount"/>
        /// </summary>
        public decimal TaxableAmount { get; }

        /// <inheritdoc cref="VATCodeRow.Percentage"/>
        public decimal? Percentage { get; }
        /// <summary>
        /// <see cref="TaxableAmount"/> * <see cref="VATCodeRow.Percentage"/>
        /// </summary>
        public decimal? TaxAmount { get; }
        public PercentageType PercentageType { get; }
        public VATCategoryCode TaxCategory { get; }

        /// <summary>
        /// Uses this instance's own percentage type as the source form.
        /// </summary>
        internal decimal? GetEffectivePerc(PercentageType effective) => GetEffectivePerc(this.Percentage, this.PercentageType, effective);

        /// <inheritdoc cref="VATCategory.GetEffectivePerc(PercentageType)"/>
        public static decimal? GetEffectivePerc(decimal? sourceValue, PercentageType sourcePercentageType, PercentageType effective) => effective == sourcePercentageType
            ? sourceValue
            : effective == PercentageType.Percentage
            ? sourceValue * 100.0m
            : sourceValue / 100.0m;
    }
}
