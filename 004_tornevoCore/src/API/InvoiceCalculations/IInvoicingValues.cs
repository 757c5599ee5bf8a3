namespace tornevo.Core.API.InvoiceCalculations
{
    using System;
    using tornevo.Core.Model;
    using tornevo.Core.ORM.Model;

    /// <summary>
    /// Quantity value wrapper whose default is zero with five decimal places, and which tags itself
    /// with the quantity usage so downstream formatting can tell it from amounts.
    /// </summary>
    public class InvoicingQuantity : InvoicingValue, IInvoicingValue
    {
        #region Constructors

        /// <summary>
        /// Initializes the <see cref="InvoicingQuantity"/> instance.
        /// </summary>
        public InvoicingQuantity() : this(0, InvoicingValuesEnum.ItemQuantity, 5) { }


        /// <summary>
        /// Initializes the <see cref="InvoicingQuantity"/> instance.
        /// </summary>
        /// <param name="value">Value of the quantity field.</param>
        /// <param name="valueKind">Kind of quantity value to be set.</param>
        /// <param name="decimalPlaces">How many decimal places should the quantity have.</param>
        /// <param name="description">Some description about the quantity.</param>
        public InvoicingQuantity(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
            : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description)
        {
            // The base constructor has already received the value; assigning again here means any
            // handling in the Value setter runs after construction.
            Value = value;
            Usage = CommonNumericUsage.quantity;
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Initializes a new <see cref="InvoicingQuantity"/> object with the specified values.
        /// </summary>
        /// <param name="value">Value of the quantity field</param>
        /// <param name="valueKind">Kind of quantity value to be set.</param>
        /// <returns>The new <see cref="InvoicingQuantity"/> object.</returns>
        public static InvoicingQuantity GetNew(decimal? value, InvoicingValuesEnum valueKind = InvoicingValuesEnum.ItemQuantity)
        {
            // A null input yields a null object rather than a zero quantity, so callers can tell
            // "not given" from zero.
            if (value.HasValue)
                return InvoicingValuesCreator.GetNew<InvoicingQuantity>(valueKind, value.Value);
            return null;
        }

        #endregion
        #region IInvoicingValue implementation

        /// <summary>
        /// Explicit interface members forward to the base, so code holding an IInvoicingValue reads
        /// and writes the same stored value and precision as code holding the concrete type.
        /// </summary>
        decimal IInvoicingValue.Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        int IInvoicingValue.DecimalPlaces
        {
            get { return base.DecimalPlaces; }
            set { base.DecimalPlaces = value; }
        }
        #endregion

    }

    /// <summary>
    /// Money value wrapper; the short constructor defaults to two decimal places and every
    /// constructor path tags the usage as amount.
    /// </summary>
    public class InvoicingAmount : AmountValue<InvoicingValuesEnum>, IInvoicingValue
    {
        /// <summary>
        /// Initializes the <see cref="InvoicingAmount"/> instance.
        /// </summary>
        public InvoicingAmount()
        {

        }
        /// <summary>
        /// Initializes the <see cref="InvoicingAmount"/> instance.
        /// </summary>
        /// <param name="value">Value of the amount field.</param>
        /// <param name="valueKind">Kind of amount value to be set.</param>
        /// <param name="decimalPlaces">How many decimal places should the amount have.</param>
        public InvoicingAmount(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces = 2) : this(value, valueKind, decimalPlaces, null, "")
        {
        }

        /// <summary>
        /// Initializes the <see cref="InvoicingAmount"/> instance.
        /// </summary>
        /// <param name="value">Value of the amount field.</param>
        /// <param name="valueKind">Kind of amount value to be set.</param>
        /// <param name="decimalPlaces">How many decimal places should the amount have.</param>
        /// <param name="MinimumDecimalPlaces">The minimum number of decimal places of the amount.</param>
        /// <param name="description">Description of that amount object.</param>
        public InvoicingAmount(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
            : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description)
        {
            Usage = CommonNumericUsage.amount;
        }

        #region Properties
        public string Message { get; set; }

        #endregion

        #region Static Methods
        /// <summary>
        /// Internal factory shared by the named GetNew_ helpers; returns null when no value is
        /// supplied.
        /// </summary>
        internal static InvoicingAmount GetNew(decimal? value, InvoicingValuesEnum valueKind)
        {
            if (value.HasValue)
                return InvoicingValuesCreator.GetNew<InvoicingAmount>(valueKind, value.Value);
            return null;
        }
        /// <summary>
        /// The GetNew_ helpers fix the value kind so callers cannot pair an amount with the wrong
        /// kind; each returns null for a null input.
        /// </summary>
        public static InvoicingAmount GetNew_UnitValue(decimal? value)
        {
            return value.HasValue ? GetNew(value, InvoicingValuesEnum.UnitPrice) : null;

        }

        /// <summary>
        /// Although declared on the amount class, this returns a quantity, not an amount.
        /// </summary>
        public static InvoicingQuantity GetNew_Quantity(decimal? value)
        {
            return value.HasValue ? InvoicingQuantity.GetNew(value, InvoicingValuesEnum.ItemQuantity) : null;

        }

        public static InvoicingAmount GetNew_VATAmount(decimal? value)
        {
            return value.HasValue ? GetNew(value, InvoicingValuesEnum.VATAmount) : null;

        }

        /// <summary>
        /// Returns a percent object built through InvoicingPercent, not an amount.
        /// </summary>
        public static InvoicingPercent GetNew_DiscountPercent(decimal? value)
        {
            return value.HasValue ? InvoicingPercent.GetNew(value, InvoicingValuesEnum.DiscountPercent) : null;
        }

        public static InvoicingAmount GetNew_GrossAmount(decimal? value)
        {
            return value.HasValue ? GetNew(value, InvoicingValuesEnum.GrossAmount) : null;
        }

        public static InvoicingAmount GetNew_NetAmount(decimal? value)
        {
            return value.HasValue ? GetNew(value, InvoicingValuesEnum.NetAmount) : null;
        }
        #endregion

        #region IInvoicingValue implementation

        decimal IInvoicingValue.Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        int IInvoicingValue.DecimalPlaces
        {
            get { return base.DecimalPlaces; }
            set { base.DecimalPlaces = value; }
        }

        #endregion
    }

    /// <summary>
    /// Common base for invoicing decimals; passes an empty string for the base class's last
    /// constructor argument.
    /// </summary>
    public class InvoicingValue : DecimalValue<InvoicingValuesEnum>, IInvoicingValue
    {
        #region Constructors
        /// <summary>
        /// Initializes the <see cref="InvoicingValue"/> instance.
        /// </summary>
        /// <param name="value">Value of the generic decimal field.</param>
        /// <param name="valueKind">Kind of value to be set.</param>
        /// <param name="decimalPlaces">How many decimal places should the generic decimal value have.</param>
        /// <param name="description">Description of that generic decimal object.</param>
        public InvoicingValue(decimal value, InvoicingValuesEnum valueKind, int decimalPlaces, int? MinimumDecimalPlaces = null, string description = "")
            : base(value, valueKind, decimalPlaces, MinimumDecimalPlaces, description, "")
        {
        }

        #endregion

        #region Properties
        public string Message { get; set; }
        #endregion
        #region IInvoicingValue implementation

        decimal IInvoicingValue.Value
        {
            get { return base.Value; }
            set { base.Value = value; }
        }

        int IInvoicingValue.DecimalPlaces
        {
            get { return base.DecimalPlaces; }
            set { base.DecimalPlaces = value; }
        }
        #endregion
    }

    /// <summary>
    /// VAT rate value; constructors that take no precision default to four decimal places, e.g. a
    /// rate of 24 held as 24.0000.
    /// </summary>
    public class InvoicingVATRate : InvoicingValue
    {
        #region Constructors
        /// <summary>
        /// Initializes the <see cref="InvoicingVATRate"/> instance.
        /// </summary>
        /// <param name="value">Rate value.</param>
        public InvoicingVATRate(decimal value, int decimalPlaces) : this("VAT Rate", value, decimalPlaces)
        {

        }

        /// <summary>
        /// Initializes the <see cref="InvoicingVATRate"/> instance.
        /// </summary>
        /// <param name="rateValue">Rate value.</param>
        /// <param name="description">Description of that vat rate object.</param>
        public InvoicingVATRate(decimal rateValue, string description) : this(description, rateValue, 4)
        {

        }

        /// <summary>
        /// Initializes the <see cref="InvoicingVATRate"/> instance.
        /// </summary>
        /// <param name="value">Value of the amount field.</param>
        /// <param name="decimalPlaces">How many decimal places should the decimal value support.</param>
        /// <param name="description">Description of that vat rate object.</param>
        public InvoicingVATRate(string description, decimal value, int decimalPlaces = 4) : base(value, InvoicingValuesEnum.VATRate, decimalPlaces, null, description) { }
        #endregion
        #region Static Methods
        /// <summary>
        /// Creates an InvoicingRate, not an InvoicingVATRate, and always uses the VATRate kind
        /// whatever value is passed as the first argument.
        /// </summary>
        internal static InvoicingRate GetNew(InvoicingValuesEnum vatRate, decimal value)
        {
            return InvoicingValuesCreator.GetNew<InvoicingRate>(InvoicingValuesEnum.VATRate, value);
        }

        #endregion
    }

    /// <summary>
    /// Per-rate totals bucket; the amounts and line count start at zero and are accumulated by
    /// callers.
    /// </summary>
    public class InvoicingVATSummary
    {
        #region Properties
        public InvoicingVATRate VATRate { get; set; }
        public decimal NetAmount { get; set; } = 0;
        public decimal VATAmount { get; set; } = 0;
        public decimal GrossAmount { get; set; } = 0;
        public int LineCount { get; set; } = 0;

        #endregion Properties

        #region Constructors
        public InvoicingVATSummary(InvoicingVATRate vatRate)
        {
            // A summary without a rate has no grouping key, so a null rate is refused at
            // construction.
            VATRate = vatRate ?? throw new ArgumentNullException(nameof(vatRate));
        }
        #endregion
    }
}
