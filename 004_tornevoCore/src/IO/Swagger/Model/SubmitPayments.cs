/*
 * Tightens the payment constructor for submitting payments: the nested InvoicePayment requires a
 * non-null amount and non-blank terminal id, provider signature, invoice MARK and transaction id,
 * throwing InvalidDataException otherwise.
 */
using System.IO;
using Newtonsoft.Json;
using tornevo.Core.ORM.Model;

namespace IO.Swagger.Model
{
    public class SubmitPayments
    {
        public SubmitPayments()
        {

        }

        /// <summary>
        /// Inside SubmitPayments this name refers to the nested subclass, not the base type it
        /// extends.
        /// </summary>
        public class InvoicePayment : IO.Swagger.Model.InvoicePayment
        {

            /// <summary>
            /// With no explicit base call, this runs the base's protected parameterless constructor
            /// first.
            /// </summary>
            public InvoicePayment(decimal? amount, PaymentMethodEnum paymentMethod, string terminalId, string providerSignature, 
                string transactionId, string invoiceMARK, string comments, decimal? tipAmount)
            {
                // to ensure "amount" is required (not null)
                if (amount == null)
                {
                    throw new InvalidDataException("amount is a required property for InvoicePayment and cannot be null");
                }
                else
                {
                    this.Amount = amount;
                }

                // Setting PaymentMethod through the base setter also recomputes PaymentType.
                this.PaymentMethod = paymentMethod;

                // IsNullOrWhiteSpace also rejects a value like "   ", not just null or empty.
                if (string.IsNullOrWhiteSpace(terminalId))
                {
                    throw new InvalidDataException("terminalId is a required property for InvoicePayment and cannot be null or empty");
                }
                else
                {
                    this.TerminalId = terminalId;
                }

                if (string.IsNullOrWhiteSpace(providerSignature))
                {
                    throw new InvalidDataException("providerSignature is a required property for InvoicePayment and cannot be null or empty");
                }
                else
                {
                    this.ProviderSignature = providerSignature;
                }

                if (string.IsNullOrWhiteSpace(invoiceMARK))
                {
                    throw new InvalidDataException("invoiceMARK is a required property for InvoicePayment and cannot be null or empty");
                }
                else
                {
                    this.InvoiceMARK = invoiceMARK;
                }

                // The invoice MARK is checked before the transaction id, so a call missing both
                // reports the MARK.
                if (string.IsNullOrWhiteSpace(transactionId))
                {
                    throw new InvalidDataException("TransactionId is a required property for InvoicePayment and cannot be null or empty");
                }
                else
                {
                    this.TransactionId = transactionId;
                }
                // Comments and TipAmount are optional and copied without checks.
                this.Comments = comments;
                this.TipAmount = tipAmount;
            }

        }

    }

}
