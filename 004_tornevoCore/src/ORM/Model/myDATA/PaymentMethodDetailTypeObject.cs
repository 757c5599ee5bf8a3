/*
 * Wraps a PaymentMethodDetailType and exposes its fields as flat properties. The getters read
 * straight from the wrapped object, and the info and type setters write back into it, normalising
 * the input first.
 */
using System;
using tornevo.Core.API.Utils;

namespace tornevo.Core.ORM.Model.myDATA {
    
    public class PaymentMethodDetailTypeObject {
        
        private PaymentMethodDetailType paymentmethoddetail = null;

        public PaymentMethodDetailTypeObject(PaymentMethodDetailType p) {
            paymentmethoddetail = p;
        }

        /// <summary>
        /// A missing signature or transaction id is passed on as null, and a missing wrapped object
        /// gives an amount of 0m. The last argument is always null here.
        /// </summary>
        public SignatureStatus PaymentStatus {
            get => PaymentSignatureInfo.GetPaymentCommonStatus(paymentmethoddetail?.ProvidersSignature?.Signature, paymentmethoddetail?.transactionId , paymentmethoddetail?.amount??0m, null);
        }

        public string paymentmethoddetail_transactionId {
            get => paymentmethoddetail.transactionId;
        }

        public string paymentmethoddetail_provider_signature {
            get => paymentmethoddetail.ProvidersSignature?.Signature;
        }

        public string paymentmethoddetail_provider_signatureAuthor {
            get => paymentmethoddetail.ProvidersSignature?.SigningAuthor;
        }

        public string paymentmethoddetail_ecr_sessionNumber {
            get => paymentmethoddetail.ECRToken?.SessionNumber;
        }

        public string paymentmethoddetail_ecr_signatureAuthor {
            get => paymentmethoddetail.ECRToken?.SigningAuthor;
        }

        public decimal paymentmethoddetail_amount {
            get => paymentmethoddetail.amount;
        }

        public string paymentmethoddetail_info {
            get { 
                return paymentmethoddetail.paymentMethodInfo; 
            }
            // Empty or whitespace-only text, such as "  ", is stored as null rather than kept.
            set {
                if(!String.IsNullOrWhiteSpace(value))
                    paymentmethoddetail.paymentMethodInfo = value;
                else
                    paymentmethoddetail.paymentMethodInfo = null;
            }
        }

        public string paymentmethoddetail_type {
            get {
                // Zero or negative types display as "-", while 3 displays as "3".
                var v = paymentmethoddetail.type;
                return v>0?v.ToString():"-";
            }
            // Null resets the type to 0. Text that does not parse as an int, including the "-" the
            // getter returns, leaves the type unchanged.
            set { 
                if(value!=null) {
                    int n = 0;
                    if(int.TryParse(value, out n)) {
                        paymentmethoddetail.type = n;
                    }
                }
                else
                    paymentmethoddetail.type = 0;
            }
        }
    }
}
