/*
 * Presents one InvoicePayment to reports through read-only properties. The constructor loads the
 * payment's foreign-key objects. The language used for the payment-method caption starts as Greek
 * and changes only through Translate.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using static tornevo.Core.ORM.Model.ModelAttributes;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes()]
    public class InvoicePaymentForReport
    {
        private InvoicePayment payment = null;
        private CultureNamesEnum language = CultureNamesEnum.el;
        public InvoicePaymentForReport(InvoicePayment payment)
        {
            this.payment = payment;
            this.payment.LoadForeignKeyObjects();

        }

        public void Translate(CultureNamesEnum language)
        {
            this.language = language;
        }
        [AmountWithCurrency]
        public decimal Amount
        {
            get { return payment.Amount; }
        }

        public string PaymentMethod
        {
            get
            {
                // The caption goes through a one-element list so that it gets the same ToTextLines
                // rendering as multi-line text.
                List<String> txtBuild = new List<String>
                {
                    payment.GetCaption(language)
                };

                return txtBuild.ToTextLines(true);
            }
        }
        public string TerminalId => payment.TerminalId;

        public string ProviderSignature => payment.ProviderSignature;

        public string PaymentMethodMark => payment.PaymentMethodMark;

        public DateTime? PaymentPOSDateTime => payment.UTCPaymentPOSDateTime;
        public decimal TipAmount => payment.TipAmount;
        public string TransactionId => payment.TransactionId;

        /// <summary>
        /// Each POS detail is rendered as a bold label followed by its value, using the template
        /// passed to GetPOSInfo.
        /// </summary>
        public string Comments => InvoiceCardPayment.GetPOSInfo(payment, "<b>{0}: </b> {1}", false, true, "-").ToTextLines(true);

        public int? Installments
        {
            get 
            {
                // Zero or negative installment counts become null, so only real installment plans
                // carry a value.
                if (payment.Installments > 0)
                    return payment.Installments;
                else
                    return null;
            }
        }
        [Date]
        public DateTime? PaymentDueDate
        {
            get
            {
                return payment.PaymentDueDate;
            }
        }
        public string Number 
        {
            get
            {
                return payment.Number;
            }
        }
        public string Bank
        {
            get
            {
                // Looks up the payment's bank code in the configured bank list. It returns null
                // when no bank matches.
                Bank bank = Configuration2.data.Banks.FirstOrDefault(p => p.Code == payment.Bank);                
                return bank?.Name;
            }
        }
    }
}
