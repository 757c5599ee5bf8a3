/*
 * Presents an InvoiceHeaderType as flat, mostly read-only display properties. Coded enum values
 * are turned into caption-plus-code text through the myDATA lookup lists. Optional or empty values
 * are shown as "-".
 */
using tornevo.Core.PersistentData;

namespace tornevo.Core.ORM.Model.myDATA
{
    public class InvoiceHeaderTypeObject
    {
        /// <summary>
        /// Private wrapped header, assigned once in the constructor and read by every property, so
        /// it must not be null.
        /// </summary>
        InvoiceHeaderType invoiceHeader { get; set; }

        public InvoiceHeaderTypeObject(InvoiceHeaderType header)
        {
            invoiceHeader = header;
        }

        public string invoiceHeader_series => invoiceHeader.series;
        public string invoiceHeader_aa => invoiceHeader.aa;

        public DateTime invoiceHeader_issueDate => invoiceHeader.issueDate;

        /// <summary>
        /// Enum values are looked up by their myDATA code in the myDATA lists and formatted as caption
        /// plus code.
        /// </summary>
        public string invoiceHeader_invoiceType => Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.InvoiceType, ObjectLists_MyData.InvoiceTypeCodeName[invoiceHeader.invoiceType]));

        /// <summary>
        /// The only writable property; it writes straight through to the wrapped header.
        /// </summary>
        public bool invoiceHeader_vatPaymentSuspension { get => invoiceHeader.vatPaymentSuspension; set => invoiceHeader.vatPaymentSuspension = value; }

        /// <summary>
        /// When currencySpecified is false, "-" is shown rather than the enum's default value.
        /// </summary>
        public string invoiceHeader_currency => invoiceHeader.currencySpecified ? invoiceHeader.currency.ToString() : "-";

        public decimal invoiceHeader_exchangeRate => invoiceHeader.exchangeRate;

        /// <summary>
        /// Marks are joined with ", ", so two marks A and B give "A, B". Null gives "-", while an
        /// empty array gives an empty string.
        /// </summary>
        public string invoiceHeader_correlatedInvoices => invoiceHeader.correlatedInvoices != null ? string.Join(", ", invoiceHeader.correlatedInvoices) : "-";
        public bool invoiceHeader_selfPricing => invoiceHeader.selfPricing;
        public DateTime invoiceHeader_dispatchDate => invoiceHeader.dispatchDate;
        public DateTime invoiceHeader_dispatchTime => invoiceHeader.dispatchTime;
        public string invoiceHeader_vehicleNumber => invoiceHeader.vehicleNumber;

        /// <summary>
        /// The enum name is passed as the lookup code. This and the next two lookups run without
        /// the zero check used for invoiceVariationType.
        /// </summary>
        public string invoiceHeader_movePurpose => Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ShippingPurpose, invoiceHeader.movePurpose.ToString()));

        public bool invoiceHeader_reverseDeliveryNote => invoiceHeader.reverseDeliveryNote;
        public string invoiceHeader_reverseDeliveryNotePurpose => Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ReverseDeliveryNotePurpose, invoiceHeader.reverseDeliveryNotePurpose.ToString()));
        public string invoiceHeader_specialInvoiceCategory => Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.SpecialInvoiceCategory, invoiceHeader.specialInvoiceCategory.ToString()));

        /// <summary>
        /// A value of 0 is treated as "not set" and shown as "-" without any list lookup.
        /// </summary>
        public string invoiceHeader_invoiceVariationType => invoiceHeader.invoiceVariationType == 0 ? "-" : Utils.CaptionCode(ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.DocumentDeviationType, invoiceHeader.invoiceVariationType.ToString()));




    }
}
