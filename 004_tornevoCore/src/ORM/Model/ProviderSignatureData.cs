/*
 * Gathers the values of a payment signature: invoice UID, MARK, signing time, net, VAT and total
 * amounts, payment amount and terminal ID. The invoice-based constructor derives them from a
 * provider invoice and one of its payments, and GetArray returns them in one of two fixed orders.
 */
using System;
using tornevo.Core.API.External.POS;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model
{
    public class ProviderSignatureData : ISignatureData
    {
        /// <summary>
        /// Takes the invoice's UidmyData, computing one with CalculateUid(true) when it is null,
        /// and derives VAT as TotalAfterDTax minus TotalNet; a net of 100 and a total of 124 give
        /// VAT 24.
        /// </summary>
        public ProviderSignatureData(
            ProviderService.Invoice invorm,
            ProviderService.InvoicePayment p,
            DateTimeOffset creation,
            ValuesOrderEnum valuesOrder = ValuesOrderEnum.Default)
            :this(invorm.UidmyData ?? invorm.CalculateUid(true), p.InvoiceMARK, creation, p.Amount, invorm.TotalNet, invorm.TotalAfterDTax - invorm.TotalNet, invorm.TotalAfterDTax, p.TerminalId, valuesOrder)
        { }
        public ValuesOrderEnum ValuesOrder { get; set; }
        public ProviderSignatureData(
            string uID, 
            string mARK, 
            DateTimeOffset signatureDateTime, 
            decimal paymentAmount, 
            decimal invoiceNetValue, 
            decimal invoiceVAT, 
            decimal invoiceTotalValue, 
            string terminalID,
            ValuesOrderEnum valuesOrder)
        {
            UID = uID;
            MARK = mARK;
            SignatureDateTime = signatureDateTime;
            InvoiceNetValue = invoiceNetValue;
            InvoiceVAT = invoiceVAT;
            InvoiceTotalValue = invoiceTotalValue;
            // Stored as a fraction: 24 / 100 gives 0.24. A zero net value makes this decimal
            // division throw DivideByZeroException.
            InvoiceVATPercentage = invoiceVAT / invoiceNetValue;
            PaymentAmount = paymentAmount;
            TerminalID = terminalID;
            ValuesOrder = valuesOrder;
        }
        public ProviderSignatureData() { }

        public ProviderSignatureData(string terminalId) : this()
        {
            TerminalID = terminalId;
        }

        [Common("Receipt UID")]
        public string UID { get; set; }
        [Common("MARK")]
        public string MARK { get; set; }
        [Common("Date and time of the Signature")]
        public DateTimeOffset SignatureDateTime { get; set; }
        [Common("Sum Amount without TAX")]
        public decimal InvoiceNetValue { get; set; }
        [Common("VAT percentage")]
        public decimal InvoiceVATPercentage { get; set; }
        [Common("Total TAX amount")]
        public decimal InvoiceVAT { get; set; }
        [Common("Sum Amount with TAX")]
        public decimal InvoiceTotalValue { get; set; }
        [Common("Amount to be paid")]
        public decimal PaymentAmount { get; set; }
        [Common("TID")]
        public string TerminalID { get; set; }

        /// <summary>
        /// Order1 places PaymentAmount after the invoice totals; any other ValuesOrder, including
        /// Default, places it directly after the signature time.
        /// </summary>
        public object[] GetArray()
        {
            if (ValuesOrder == ValuesOrderEnum.Order1)
                return new object[] { UID, MARK, SignatureDateTime, InvoiceNetValue, InvoiceVAT, InvoiceTotalValue, PaymentAmount, TerminalID };
            else return new object[] { UID, MARK, SignatureDateTime, PaymentAmount, InvoiceNetValue, InvoiceVAT, InvoiceTotalValue, TerminalID };
        }
    }
}
