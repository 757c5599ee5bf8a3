/*
 * Holds one invoice line as a data contract that Newtonsoft.Json writes and reads under the
 * DataMember names. The public constructor demands VATRate, UnitValue and Quantity and copies
 * every other argument unchecked, while JSON reading uses the protected parameterless constructor
 * plus the setters, so those three checks only guard code that builds items directly. ToString,
 * Equals and GetHashCode walk the same nineteen properties in the same order. Discount,
 * UseTaxCategory, OtherMeasurementUnitTitle, OtherMeasurementUnitQuantity, ClassificationCategory,
 * ClassificationType, DiscountOption and NotVAT195 take no part in them.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.IO;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Invoice Record
    /// </summary>
    [DataContract]
    public class InvoiceItem :  IEquatable<InvoiceItem>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceItem" /> class.
        /// </summary>
        [Newtonsoft.Json.JsonConstructorAttribute]
        protected InvoiceItem() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceItem" /> class.
        /// </summary>
        /// <param name="vATRate">vATRate (required).</param>
        /// <param name="unitValue">unitValue (required).</param>
        /// <param name="quantity">quantity (required).</param>
        public InvoiceItem(decimal? vATRate = default, decimal? unitValue = default, decimal? quantity = default, decimal? discountPercentage = default, 
            string itemCodename = default, bool? useTaxCategory = false, int? vatExemptionCategory = default, int? feesPercentCategory = default, int? 
            otherTaxesPercentCategory = default, int? withheldPercentCategory = default, int? stampDutyPercentCategory = default, int? measurementUnit = default, 
            string description = default, decimal? withheldAmount = default, decimal? feesAmount = default, decimal? feesVatAmount = default, decimal? 
            otherTaxesAmount = default, decimal? otherTaxesVatAmount = default, decimal? stampDutyAmount = default, decimal? extraAmountTotalVat = default, 
            decimal? deductionsAmount = default, string classificationCategory = default, string classificationType = default, bool? discountOption = default, bool? notVAT195 = default)
        {
            // to ensure "vatRate" is required (not null)
            if (vATRate == null)
            {
                // The three required values are checked in order VATRate, UnitValue, Quantity, so
                // when several are null the exception names only the first one; because all three
                // parameters default to null, a call that leaves VATRate out always ends here.
                throw new InvalidDataException("vATRate is a required property for InvoiceItem and cannot be null");
            }
            else
            {
                // Assigned only after the null check passes, so an instance built through this
                // constructor always starts with a non-null VATRate, though the public setter can
                // still put null back later.
                this.VATRate = vATRate;
            }

            // to ensure "unitValue" is required (not null)
            if (unitValue == null)
            {
                // Reached only once VATRate has passed; a missing UnitValue aborts construction
                // before Quantity is looked at.
                throw new InvalidDataException("unitValue is a required property for InvoiceItem and cannot be null");
            }
            else
            {
                // Zero and negative unit values pass, since the check is for null only.
                this.UnitValue = unitValue;
            }

            // to ensure "quantity" is required (not null)
            if (quantity == null)
            {
                // Last of the required checks; from here on the constructor cannot throw.
                throw new InvalidDataException("quantity is a required property for InvoiceItem and cannot be null");
            }
            else
            {
                // As with the other two required values, any non-null decimal is accepted,
                // including zero.
                this.Quantity = quantity;
            }

            // The parameter is named discountPercentage but lands in Discount; nothing here scales
            // or limits it, so 10 stays 10 and 0.1 stays 0.1.
            Discount = discountPercentage;
            ItemCodename = itemCodename;
            // Unlike the other optional arguments, useTaxCategory defaults to false rather than
            // null, so an item built without it carries an explicit false, not null.
            UseTaxCategory = useTaxCategory;
            // The category fields are stored as raw integers with no range check; whatever meaning
            // the numbers have is decided by code that reads them.
            VatExemptionCategory = vatExemptionCategory;
            FeesPercentCategory = feesPercentCategory;
            OtherTaxesPercentCategory = otherTaxesPercentCategory;
            WithheldPercentCategory = withheldPercentCategory;
            StampDutyPercentCategory = stampDutyPercentCategory;
            MeasurementUnit = measurementUnit;
            Description = description;
            // The amount fields are copied as given and are not derived from UnitValue, Quantity
            // or VATRate here, so keeping them consistent with those values is up to the caller.
            WithheldAmount = withheldAmount;
            FeesAmount = feesAmount;
            FeesVatAmount = feesVatAmount;
            OtherTaxesAmount = otherTaxesAmount;
            OtherTaxesVatAmount = otherTaxesVatAmount;
            StampDutyAmount = stampDutyAmount;
            ExtraAmountTotalVat = extraAmountTotalVat;
            DeductionsAmount = deductionsAmount;
            // Classification strings are stored unchecked; null and empty are both accepted.
            ClassificationCategory = classificationCategory;
            ClassificationType = classificationType;
            DiscountOption = discountOption;
            // OtherMeasurementUnitTitle and OtherMeasurementUnitQuantity have no constructor
            // parameter and stay null unless set afterwards through their setters or JSON.
            NotVAT195 = notVAT195;
        }
        
        /// <summary>
        /// (Required) VATRate
        /// </summary>
        /// <value>(Required) VATRate</value>
        [DataMember(Name="VATRate", EmitDefaultValue=false)]
        public decimal? VATRate { get; set; }

        /// <summary>
        /// (Required) UnitValue
        /// </summary>
        /// <value>(Required) UnitValue</value>
        [DataMember(Name="UnitValue", EmitDefaultValue=false)]
        public decimal? UnitValue { get; set; }

        /// <summary>
        /// (Required) Quantity
        /// </summary>
        /// <value>(Required) Quantity</value>
        [DataMember(Name="Quantity", EmitDefaultValue=false)]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// Gets or Sets Discount
        /// </summary>
        [DataMember(Name="Discount", EmitDefaultValue=false)]
        public decimal? Discount { get; set; }

        /// <summary>
        /// Gets or Sets ItemCodename
        /// </summary>
        [DataMember(Name="ItemCodename", EmitDefaultValue=false)]
        public string ItemCodename { get; set; }

        /// <summary>
        /// Gets or Sets UseTaxCategory
        /// </summary>
        [DataMember(Name="UseTaxCategory", EmitDefaultValue=false)]
        public bool? UseTaxCategory { get; set; }

        /// <summary>
        /// Gets or Sets VatExemptionCategory
        /// </summary>
        [DataMember(Name="VatExemptionCategory", EmitDefaultValue=false)]
        public int? VatExemptionCategory { get; set; }

        /// <summary>
        /// Gets or Sets FeesPercentCategory
        /// </summary>
        [DataMember(Name="FeesPercentCategory", EmitDefaultValue=false)]
        public int? FeesPercentCategory { get; set; }

        /// <summary>
        /// Gets or Sets OtherTaxesPercentCategory
        /// </summary>
        [DataMember(Name="OtherTaxesPercentCategory", EmitDefaultValue=false)]
        public int? OtherTaxesPercentCategory { get; set; }

        /// <summary>
        /// Gets or Sets WithheldPercentCategory
        /// </summary>
        [DataMember(Name="WithheldPercentCategory", EmitDefaultValue=false)]
        public int? WithheldPercentCategory { get; set; }

        /// <summary>
        /// Gets or Sets StampDutyPercentCategory
        /// </summary>
        [DataMember(Name="StampDutyPercentCategory", EmitDefaultValue=false)]
        public int? StampDutyPercentCategory { get; set; }

        /// <summary>
        /// Gets or Sets MeasurementUnit
        /// </summary>
        [DataMember(Name="MeasurementUnit", EmitDefaultValue=false)]
        public int? MeasurementUnit { get; set; }

        /// <summary>
        /// Gets or Sets OtherMeasurementUnitTitle
        /// </summary>
        [DataMember(Name="OtherMeasurementUnitTitle", EmitDefaultValue=false)]
        public string OtherMeasurementUnitTitle { get; set; }
        
        /// <summary>
        /// Gets or Sets OtherMeasurementUnitQuantity
        /// </summary>
        [DataMember(Name="OtherMeasurementUnitQuantity", EmitDefaultValue=false)]
        public int? OtherMeasurementUnitQuantity { get; set; }

        /// <summary>
        /// Gets or Sets Description
        /// </summary>
        [DataMember(Name="Description", EmitDefaultValue=false)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or Sets ClassificationCategory
        /// </summary>
        [DataMember(Name="ClassificationCategory", EmitDefaultValue=false)]
        public string ClassificationCategory { get; set; }

        /// <summary>
        /// Gets or Sets ClassificationType
        /// </summary>
        [DataMember(Name="ClassificationType", EmitDefaultValue=false)]
        public string ClassificationType { get; set; }

        /// <summary>
        /// Amount withheld from tax.
        /// </summary>
        [DataMember(Name="WithheldAmount", EmitDefaultValue=false)]
        public decimal? WithheldAmount { get; set; }

        /// <summary>
        /// Amount of state fees.
        /// </summary>
        [DataMember(Name="FeesAmount", EmitDefaultValue=false)]
        public decimal? FeesAmount { get; set; }

        /// <summary>
        /// Amount of state fee VAT.
        /// </summary>
        [DataMember(Name="FeesVatAmount", EmitDefaultValue=false)]
        public decimal? FeesVatAmount { get; set; }

        /// <summary>
        /// Amount of other taxes.
        /// </summary>
        [DataMember(Name="OtherTaxesAmount", EmitDefaultValue=false)]
        public decimal? OtherTaxesAmount { get; set; }

        /// <summary>
        /// Amount of other taxes VAT.
        /// </summary>
        [DataMember(Name="OtherTaxesVatAmount", EmitDefaultValue=false)]
        public decimal? OtherTaxesVatAmount { get; set; }

        /// <summary>
        /// Amount of stamp duty.
        /// </summary>
        [DataMember(Name="StampDutyAmount", EmitDefaultValue=false)]
        public decimal? StampDutyAmount { get; set; }

        /// <summary>
        /// Amount of extra VAT.
        /// </summary>
        [DataMember(Name="ExtraAmountTotalVat", EmitDefaultValue=false)]
        public decimal? ExtraAmountTotalVat { get; set; }

        /// <summary>
        /// Amount of deductions.
        /// </summary>
        [DataMember(Name="DeductionsAmount", EmitDefaultValue=false)]
        public decimal? DeductionsAmount { get; set; }

        /// <summary>
        /// Gets or Sets DiscountOption
        /// </summary>
        [DataMember(Name="DiscountOption", EmitDefaultValue=false)]
        public bool? DiscountOption { get; set; }

        /// <summary>
        /// Gets or Sets NotVAT195
        /// </summary>
        [DataMember(Name="NotVAT195", EmitDefaultValue=false)]
        public bool? NotVAT195 { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Builds a multi-line, human-readable dump of the nineteen compared properties, one "
            // Name: value" line each.
            StringBuilder sb = new StringBuilder();
            sb.Append("class InvoiceItem {\n");
            // A null nullable value appends nothing, so an unset field prints as "  VATRate: "
            // with an empty value; decimals are formatted with the current culture, so 24.5 may
            // appear as 24,5.
            sb.Append("  VATRate: ").Append(VATRate).Append("\n");
            sb.Append("  UnitValue: ").Append(UnitValue).Append("\n");
            sb.Append("  Quantity: ").Append(Quantity).Append("\n");
            // Discount and UseTaxCategory sit between Quantity and ItemCodename in the class but
            // are not printed.
            sb.Append("  ItemCodename: ").Append(ItemCodename).Append("\n");            
            sb.Append("  VatExemptionCategory: ").Append(VatExemptionCategory).Append("\n");
            sb.Append("  FeesPercentCategory: ").Append(FeesPercentCategory).Append("\n");
            sb.Append("  OtherTaxesPercentCategory: ").Append(OtherTaxesPercentCategory).Append("\n");
            sb.Append("  WithheldPercentCategory: ").Append(WithheldPercentCategory).Append("\n");
            sb.Append("  StampDutyPercentCategory: ").Append(StampDutyPercentCategory).Append("\n");
            sb.Append("  MeasurementUnit: ").Append(MeasurementUnit).Append("\n");
            // A Description containing line breaks is appended as is and will split this entry
            // across several lines.
            sb.Append("  Description: ").Append(Description).Append("\n");
            sb.Append("  WithheldAmount: ").Append(WithheldAmount).Append("\n");
            sb.Append("  FeesAmount: ").Append(FeesAmount).Append("\n");
            sb.Append("  FeesVatAmount: ").Append(FeesVatAmount).Append("\n");
            sb.Append("  OtherTaxesAmount: ").Append(OtherTaxesAmount).Append("\n");
            sb.Append("  OtherTaxesVatAmount: ").Append(OtherTaxesVatAmount).Append("\n");
            sb.Append("  StampDutyAmount: ").Append(StampDutyAmount).Append("\n");
            sb.Append("  ExtraAmountTotalVat: ").Append(ExtraAmountTotalVat).Append("\n");
            // The classification, discount-option and NotVAT195 properties are not printed, so two
            // items that differ only there produce identical text.
            sb.Append("  DeductionsAmount: ").Append(DeductionsAmount).Append("\n");
            sb.Append("}\n");
            // Ends with a closing brace and a trailing newline.
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Names come from the DataMember attributes and, with EmitDefaultValue set to false,
            // properties holding null are left out of the output rather than written as null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as-cast yields null both for a null argument and for an object of another type,
            // and the typed overload turns that null into false.
            return this.Equals(input as InvoiceItem);
        }

        /// <summary>
        /// Returns true if InvoiceItem instances are equal
        /// </summary>
        /// <param name="input">Instance of InvoiceItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InvoiceItem input)
        {
            // An item is never equal to null; comparing an item with itself still walks every
            // field below.
            if (input == null)
                return false;

            // Each pair of parentheses treats a field as matching when both sides are null or both
            // hold equal values; decimals compare numerically, so 1.0 and 1.00 match, and strings
            // compare ordinally and case-sensitively. The chain stops at the first mismatch.
            return 
                (
                    this.VATRate == input.VATRate ||
                    (this.VATRate != null &&
                    this.VATRate.Equals(input.VATRate))
                ) && 
                (
                    this.UnitValue == input.UnitValue ||
                    (this.UnitValue != null &&
                    this.UnitValue.Equals(input.UnitValue))
                ) && 
                (
                    this.Quantity == input.Quantity ||
                    (this.Quantity != null &&
                    this.Quantity.Equals(input.Quantity))
                ) && 
                (
                    this.ItemCodename == input.ItemCodename ||
                    (this.ItemCodename != null &&
                    this.ItemCodename.Equals(input.ItemCodename))
                ) && 
                (
                    this.VatExemptionCategory == input.VatExemptionCategory ||
                    (this.VatExemptionCategory != null &&
                    this.VatExemptionCategory.Equals(input.VatExemptionCategory))
                ) && 
                (
                    this.FeesPercentCategory == input.FeesPercentCategory ||
                    (this.FeesPercentCategory != null &&
                    this.FeesPercentCategory.Equals(input.FeesPercentCategory))
                ) && 
                (
                    this.OtherTaxesPercentCategory == input.OtherTaxesPercentCategory ||
                    (this.OtherTaxesPercentCategory != null &&
                    this.OtherTaxesPercentCategory.Equals(input.OtherTaxesPercentCategory))
                ) && 
                (
                    this.WithheldPercentCategory == input.WithheldPercentCategory ||
                    (this.WithheldPercentCategory != null &&
                    this.WithheldPercentCategory.Equals(input.WithheldPercentCategory))
                ) && 
                (
                    this.StampDutyPercentCategory == input.StampDutyPercentCategory ||
                    (this.StampDutyPercentCategory != null &&
                    this.StampDutyPercentCategory.Equals(input.StampDutyPercentCategory))
                ) && 
                (
                    this.MeasurementUnit == input.MeasurementUnit ||
                    (this.MeasurementUnit != null &&
                    this.MeasurementUnit.Equals(input.MeasurementUnit))
                ) && 
                (
                    this.Description == input.Description ||
                    (this.Description != null &&
                    this.Description.Equals(input.Description))
                ) && 
                (
                    this.WithheldAmount == input.WithheldAmount ||
                    (this.WithheldAmount != null &&
                    this.WithheldAmount.Equals(input.WithheldAmount))
                ) && 
                (
                    this.FeesAmount == input.FeesAmount ||
                    (this.FeesAmount != null &&
                    this.FeesAmount.Equals(input.FeesAmount))
                ) && 
                (
                    this.FeesVatAmount == input.FeesVatAmount ||
                    (this.FeesVatAmount != null &&
                    this.FeesVatAmount.Equals(input.FeesVatAmount))
                ) && 
                (
                    this.OtherTaxesAmount == input.OtherTaxesAmount ||
                    (this.OtherTaxesAmount != null &&
                    this.OtherTaxesAmount.Equals(input.OtherTaxesAmount))
                ) && 
                (
                    this.OtherTaxesVatAmount == input.OtherTaxesVatAmount ||
                    (this.OtherTaxesVatAmount != null &&
                    this.OtherTaxesVatAmount.Equals(input.OtherTaxesVatAmount))
                ) && 
                (
                    this.StampDutyAmount == input.StampDutyAmount ||
                    (this.StampDutyAmount != null &&
                    this.StampDutyAmount.Equals(input.StampDutyAmount))
                ) && 
                (
                    this.ExtraAmountTotalVat == input.ExtraAmountTotalVat ||
                    (this.ExtraAmountTotalVat != null &&
                    this.ExtraAmountTotalVat.Equals(input.ExtraAmountTotalVat))
                ) && 
                (
                    this.DeductionsAmount == input.DeductionsAmount ||
                    (this.DeductionsAmount != null &&
                    this.DeductionsAmount.Equals(input.DeductionsAmount))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Hashes exactly the fields Equals compares, so equal items always share a hash code,
            // as dictionaries and hash sets require.
            unchecked // Overflow is fine, just wrap
            {
                // The running value starts at 41 and each non-null field multiplies it by 59
                // before adding its own hash; overflow wraps instead of throwing because of the
                // unchecked block.
                int hashCode = 41;
                // A null field is skipped entirely, so with only VATRate set (hash h) the result
                // is 41 × 59 + h = 2419 + h.
                if (this.VATRate != null)
                {
                    hashCode = hashCode * 59 + this.VATRate.GetHashCode();
                }
                if (this.UnitValue != null)
                {
                    // With UnitValue also set (hash u) the value becomes (2419 + h) × 59 + u; each
                    // step scales the earlier fields, so order matters.
                    hashCode = hashCode * 59 + this.UnitValue.GetHashCode();
                }
                if (this.Quantity != null)
                {
                    hashCode = hashCode * 59 + this.Quantity.GetHashCode();
                }
                if (this.ItemCodename != null)
                {
                    // String hashes can differ between process runs in .NET, so this code should
                    // not be stored or compared across runs.
                    hashCode = hashCode * 59 + this.ItemCodename.GetHashCode();
                }
                if (this.VatExemptionCategory != null)
                {
                    hashCode = hashCode * 59 + this.VatExemptionCategory.GetHashCode();
                }
                if (this.FeesPercentCategory != null)
                {
                    hashCode = hashCode * 59 + this.FeesPercentCategory.GetHashCode();
                }
                if (this.OtherTaxesPercentCategory != null)
                {
                    hashCode = hashCode * 59 + this.OtherTaxesPercentCategory.GetHashCode();
                }
                if (this.WithheldPercentCategory != null)
                {
                    hashCode = hashCode * 59 + this.WithheldPercentCategory.GetHashCode();
                }
                if (this.StampDutyPercentCategory != null)
                {
                    hashCode = hashCode * 59 + this.StampDutyPercentCategory.GetHashCode();
                }
                if (this.MeasurementUnit != null)
                {
                    hashCode = hashCode * 59 + this.MeasurementUnit.GetHashCode();
                }
                if (this.Description != null)
                {
                    // Description hashes its exact text, matching the ordinal, case-sensitive
                    // comparison in Equals.
                    hashCode = hashCode * 59 + this.Description.GetHashCode();
                }
                if (this.WithheldAmount != null)
                {
                    hashCode = hashCode * 59 + this.WithheldAmount.GetHashCode();
                }
                if (this.FeesAmount != null)
                {
                    hashCode = hashCode * 59 + this.FeesAmount.GetHashCode();
                }
                if (this.FeesVatAmount != null)
                {
                    hashCode = hashCode * 59 + this.FeesVatAmount.GetHashCode();
                }
                if (this.OtherTaxesAmount != null)
                {
                    hashCode = hashCode * 59 + this.OtherTaxesAmount.GetHashCode();
                }
                if (this.OtherTaxesVatAmount != null)
                {
                    hashCode = hashCode * 59 + this.OtherTaxesVatAmount.GetHashCode();
                }
                if (this.StampDutyAmount != null)
                {
                    hashCode = hashCode * 59 + this.StampDutyAmount.GetHashCode();
                }
                if (this.ExtraAmountTotalVat != null)
                {
                    hashCode = hashCode * 59 + this.ExtraAmountTotalVat.GetHashCode();
                }
                if (this.DeductionsAmount != null)
                {
                    // DeductionsAmount is the last field folded in; adding a field to Equals means
                    // adding it here too, or equal items could hash differently.
                    hashCode = hashCode * 59 + this.DeductionsAmount.GetHashCode();
                }

                // The result combines only the nineteen compared fields.
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // Yields no results, so data-annotation validation always reports this item as valid;
            // the only checks on an item are the three null tests in the public constructor.
            yield break;
        }
    }
}
