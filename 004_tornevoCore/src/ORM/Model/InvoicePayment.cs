/*
 * Maps an invoice payment to the InvoicePayments table, extending InvoiceCardPayment with a link
 * to its invoice plus installments, due date, number and bank. When bank and installments are not
 * set locally, they fall back to the POS values from the base class. SetDuplicateValues copies
 * those resolved values back into the stored fields.
 */
using System;
using System.Data;
using alneria.Connectivity;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(TableName = "InvoicePayments")]
    public class InvoicePayment : InvoiceCardPayment, ICaption, ICaption<int>
    {
        public InvoicePayment()
        {
            // Only the parameterless constructor sets Code to -1; the row constructors leave it to
            // the base.
            this.Code = -1;
        }

        public InvoicePayment(Dict row)
            : base(row)
        {
        }

        public InvoicePayment(DataRow row)
            : base(row)
        {
        }


        public override string ShortDescription => GetShortDescription();

        [ModelAttributes(Field = "ipay_code", ApiProvider = APIProviderEnum.AWSS3)]
        public override int Code { get; set; }

        /// <summary>
        /// A many-to-one link to the owning Invoice through the invi_code column.
        /// </summary>
        [ModelAttributes(
            Field = "invi_code",
            ApiProvider = APIProviderEnum.Database,
            ReferencedEntityType = typeof(Invoice),
            RelationshipType = RelationshipType.ManyToOne)]
        public int invi_code { get; set; }

        [ModelAttributesAPINo(Field = "ipay_card_notranche")]
        public int Installments { get; set; }

        [ModelAttributesAPINo(Field = "ipay_cache_date")]
        public DateTime? PaymentDueDate { get; set; }

        [ModelAttributesAPINo(Field = "ipay_visible")]
        public override bool Visible { get; set; }

        [ModelAttributesAPINo(Field = "ipay_number")]
        public string Number { get; set; }

        [ModelAttributesAPINo(Field = "ipay_cache_bank")]
        public int? Bank { get; set; }

        /// <summary>
        /// Null when SignatureInfo is null.
        /// </summary>
        public string PaymentMethodMark => this.SignatureInfo?.PaymentMethodMark;

        public override DataChange Save(bool customfieldsonly = false, bool donttouch = false, bool forceinsert = false, string sdf = null, ConnBase conn = null)
        {
            // Replaces a null Number with an empty string before the base save writes ipay_number.
            Number = this.Number ?? "";
            var dt = base.Save(customfieldsonly, donttouch, forceinsert, sdf, conn);
            return dt;
        }

        public override bool IsCardPOSMethod => PaymentMethod == PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD || PaymentMethod == PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD;
        public override bool IsIRISPOSMethod => PaymentMethod == PaymentTypesEnum.PAYMENT_TYPE_IRIS;

        internal void SetDuplicateValues()
        {
            // Takes the resolved count, so an Installments of zero or less is replaced by the POS
            // installment count.
            this.Installments = this.AnyIstalments;
            // Stores only a bank id that parses as an int; a non-numeric or null id leaves Bank
            // unchanged.
            if (this.AnyBankId != null && int.TryParse(this.AnyBankId, out var bankid))
                this.Bank = bankid;
        }

        /// <summary>
        /// Uses Bank when it has a value, otherwise the POS bank id string, which may be null.
        /// </summary>
        public string AnyBankId => Bank.HasValue ? Bank.ToString() : this.PaymentPOSNumBankId;
        /// <summary>
        /// A positive local Installments wins; zero or a negative value falls back to the POS
        /// count.
        /// </summary>
        public int AnyIstalments => Installments > 0 ? Installments : this.PaymentPOSNumInstallments;
    }
}
