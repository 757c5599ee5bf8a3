/*
 * Builds a report row for one payment together with its position in a list of payments. The tuple
 * constructor loads the payment's related objects and children. It then copies the values into
 * settable properties, filling missing transaction, signature and timestamp data from the
 * payment's SignatureInfo. The language-only constructor leaves the payment null, and Description
 * then works from the properties set by the caller. Description shows a pending-POS caption, or
 * the translated payment method with a superscript index for paid card POS payments.
 */
#region Using
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using System;
using System.ComponentModel.DataAnnotations;

#pragma warning disable CS1591
#endregion

namespace tornevo.Core.ORM.Model
{    
    public class InvoicePaymentGroupForReport
    {
        private InvoicePayment payment { get; set; }
        public CultureNamesEnum Language { get;set;}
        public InvoicePaymentGroupForReport( CultureNamesEnum language)
        {
            this.Language = language;
        }
        public InvoicePaymentGroupForReport(ValueTuple<InvoicePayment, int> pay, CultureNamesEnum language) : this(language)
        {

            payment = pay.Item1;
            payment.LoadForeignKeyObjects();
            payment.LoadChildren();
            this.PaymentMethod = payment.PaymentMethod;
            // The tuple carries a zero-based position, so the first payment gets Index 1 and is
            // marked " [1]" in Description.
            this.Index = pay.Item2 + 1;
            this.Amount = payment.Amount;
            this.TransactionId = payment.TransactionId ?? payment.SignatureInfo?.TransactionId;
            this.TerminalId = payment.TerminalId;
            this.ProviderSignature = payment.ProviderSignature ?? payment.SignatureInfo?.Signature;
            this.PaymentMethodMark = payment.PaymentMethodMark;
            // Falls back to the signature's creation time, then to the current configured time, so
            // this value is always filled when built from a payment.
            this.PaymentPOSDateTime = payment.UTCPaymentPOSDateTime ?? payment.SignatureInfo?.CreationTimestamp.DateTime ?? Configuration.Now;
            this.TipAmount = payment.TipAmount;
        }

        public PaymentTypesEnum PaymentMethod { get; set; }
        public int Index { get; private set; } = 0;
        public decimal Amount { get; set; } = 0;
        public string TransactionId { get; internal set; }
        public string TerminalId { get; internal set; }
        public string ProviderSignature { get; internal set; }
        public string PaymentMethodMark { get; internal set; }
        public DateTime? PaymentPOSDateTime { get; internal set; }
        public decimal TipAmount { get; internal set; } = 0;
        public string Comments => InvoiceCardPayment.GetPOSInfo(payment,"<b>{0}: </b> {1}", false, true, "-").ToTextLines(true);

        public string Description
        {
            get
            {
                string s = null;
                // A card payment that has a provider signature but no transaction id yet is
                // treated as waiting for the POS, and gets a fixed bold caption instead of the
                // method name.
                if (payment?.PaymentMethod == PaymentTypesEnum.PAYMENT_TYPE_CREDITCARD &&
                    (payment?.ProviderSignature ?? ProviderSignature)?.Length > 0 &&
                    (payment?.TransactionId ?? TransactionId) == null)
                {
                    s = "Αναμονή Πληρωμής POS".Bold().Size(1, true);
                }
                else
                {
                    // The index superscript is added only when the payment is a card POS method
                    // and is marked paid.
                    bool isCard = payment?.IsCardPOSMethod == true && payment?.Paid == true;
                    // Without a payment, the method comes from the PaymentMethod property set by
                    // the caller.
                    var payMethod = ((payment?.PaymentMethod ?? PaymentMethod));
                    s = CommonAPI.GetTranslation(payMethod.ToString(),Language) + (isCard ? API.Utils.SimplifiedHTML.SimplifiedHTML.Sup($" [{Index}]") : "");
                }

                return s;
            }
        }
    }
}
