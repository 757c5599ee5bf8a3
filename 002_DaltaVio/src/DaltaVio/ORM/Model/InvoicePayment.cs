/*
 * Represents one payment row of the InvoicePayments table, linked to an invoice through invi_code.
 * An instance is either built empty for a new record or built from a Dict or DataRow that is
 * passed to the base constructor. Each property names its column through ModelAttributes.
 */
using DaltaVio.Model;
using System;
using System.Data;

namespace DaltaVio.ORM.Model
{
    [ClassAttributes(TableName = "InvoicePayments")]
    public class InvoicePayment : ORMObject
    {
        private int _ipay_code;

        public InvoicePayment()
        {
            // initialisation for save a new record
            Code = -1;
        }

        public InvoicePayment(Dict row)
            : base(row)
        {
        }

        public InvoicePayment(DataRow row)
            : base(row)
        {
        }

        [ModelAttributes(Field = "ipay_code", PreviewOrder = -1)]
        public override int Code
        {
            get { return _ipay_code; }
            set { _ipay_code = value; }
        }

        [ModelAttributes(Field = "invi_code", PreviewOrder = -1)]
        public int invi_code { get; protected set; }

        [ModelAttributes(Field = "ipay_amount", PreviewOrder = -1)]
        public decimal ipay_amount { get; set; }

        /// <summary>
        /// Casts ipay_type on each read without a range check, so a stored value with no matching
        /// enum member is not rejected and yields an unnamed enum value.
        /// </summary>
        public PaymentTypesEnum PaymentType
        {
            get { return (PaymentTypesEnum)ipay_type; }
        }

        [ModelAttributes(Field = "ipay_type", PreviewOrder = -1)]
        public int ipay_type { get; set; }

        [ModelAttributes(Field = "ipay_card_notranche", PreviewOrder = -1)]
        public int ipay_card_notranche { get; protected set; }

        [ModelAttributes(Field = "ipay_cache_date", PreviewOrder = -1)]
        public DateTime ipay_cache_date { get; protected set; }

        /// <summary>
        /// Kept out of the API by ApiProvider No, unlike the other mapped fields here.
        /// </summary>
        [ModelAttributes(Field = "ipay_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "ipay_number", PreviewOrder = -1)]
        public string ipay_number { get; protected set; }

        [ModelAttributes(Field = "ipay_cache_bank", PreviewOrder = -1)]
        public int ipay_cache_bank { get; protected set; }

        /// <summary>
        /// Has no child records to load, so the ondemand flag is ignored.
        /// </summary>
        public override void LoadChildren(bool ondemand) { }
    }
}
