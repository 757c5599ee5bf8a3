/*
 * Holds one charge or allowance on an invoice line, built from a myDATA list value. The first
 * constructor stores the base and charge amounts and derives Kind and a TaxDetails from the
 * category's own value. The second constructor then replaces that TaxDetails with explicit VAT
 * figures. The VAT-named members read through TaxDetails, and percentage conversion goes through
 * the static TaxDetails.GetEffectivePerc.
 */
using System;
using System.Xml.Serialization;
using tornevo.aws.myDATAProvider.UBL;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// Δαπάνες/Επιβαρύνσεις
    /// </summary>
    public class InvoiceLineCharges
    {
        /// <summary>
        /// Ίδιο με <see cref="AllowanceCharges"/>.ListType
        /// </summary>
        public MyDataListTypesEnum Kind2 => AllowanceCharges.ListType;

        /// <summary>
        /// Φορολογητέο μέρος της επιβάρυνσης
        /// </summary>
        public decimal TaxableAmount { get; }
        public decimal TaxAmount { get; }
        public LOVValue_MyData AllowanceCharges { get; }
        /// <summary>
        /// Converts the category's ValueDecimal between percentage kinds: the same kind returns it
        /// unchanged, a Percentage target multiplies by 100, and any other target divides by 100,
        /// so 0.13 as a decimal percentage read as Percentage gives 13.
        /// </summary>
        public decimal? GetEffectivePerc(PercentageType effective) => TaxDetails.GetEffectivePerc(this.AllowanceCharges.ValueDecimal, AllowanceCharges.PercentageType, effective);

        public Core.ProviderService.AllowanceChargesKind Kind { get; set; }

        public TaxDetails TaxDetails { get; private set; }

        /// <summary>
        /// από <see cref="TaxDetails"/>
        /// </summary>
        public decimal? VATPercentage => TaxDetails?.Percentage;

        /// <summary>
        /// Με διαφορετικό <see cref="PercentageType"/>
        /// </summary>
        public decimal? GetEffectiveVATPerc(PercentageType percentageType) => TaxDetails?.GetEffectivePerc(percentageType);

        /// <summary>
        /// από <see cref="TaxDetails"/>
        /// </summary>
        public decimal? VATAmount => TaxDetails?.TaxAmount;

        /// <summary>
        /// από <see cref="TaxDetails"/>
        /// </summary>
        public decimal TaxableVATAmount => TaxDetails?.TaxableAmount ?? 0;

        /// <summary>
        /// Stays false unless the second constructor sets it.
        /// </summary>
        public bool AmountHasVat { get; }

        /// <summary>
        /// True only for the IncludesVAT behaviour; every other behaviour counts as not taxable.
        /// </summary>
        public bool IsTaxable => this.AllowanceCharges.CategoryKind == ExtraAmountBehaviour.IncludesVAT;

        public string Caption => this.AllowanceCharges.Caption;

        public string Codename => this.AllowanceCharges.MyDataCode;

        /// <summary>
        /// ctor
        /// </summary>
        public InvoiceLineCharges(decimal baseamount, decimal amount, LOVValue_MyData category)
        {
            this.TaxableAmount = baseamount;
            this.TaxAmount = amount;
            this.AllowanceCharges = category;
            // Kind2 reads AllowanceCharges, so this step must come after that assignment or it
            // would dereference null.
            this.Kind = Kind2.Convert();
            // Uses the category's value as the percentage and the charge amount as the tax amount.
            this.TaxDetails = new(baseamount, category.LOVValue.ValueDecimal, category.PercentageType, amount);
        }

        /// <summary>
        /// ctor
        /// </summary>
        public InvoiceLineCharges(decimal baseamount, decimal amount, LOVValue_MyData category, bool amountHasVat, decimal? vatPercentage, decimal? taxAmount)
            : this(baseamount, amount, category)
        {
            this.AmountHasVat = amountHasVat;
            // Overwrites the TaxDetails from the chained constructor, so the VAT members report
            // the passed VAT figures while TaxAmount keeps the charge amount.
            this.TaxDetails = new(baseamount, vatPercentage, category.PercentageType, taxAmount);
        }
    }
}
