/*
 * Flattens an InvoiceSigning and the first of its payment signatures into a record of strings for
 * storage, turning empty identifiers into null.
 */
using Newtonsoft.Json;
using System.Linq;

namespace tornevo.Core.ORM.Model
{
    [ClassAttributes(IsApiProviderReady = false)]
    public class ProviderPaymentSave
    {
        [ModelImmutable]
        public string Signature { get; set; }
        [ModelImmutable]
        public string OwnerVatNumber { get; set; }
        [ModelImmutable]
        public string SignatureTimestamp { get; set; }
        [ModelImmutable]
        public string InvoiceGuid { get; set; }
        [ModelImmutable]
        public string TransactionId { get; set; }
        public string Data { get; set; }
        public string SignatureResult { get; set; }
        public string PaymentNSP { get; set; }
        public string TerminalId { get; set; }
        public string MyDataUid { get; set; }
        public string PaymentTimestamp { get; set; }
        public string PaymentResult { get; set; }
        public ProviderPaymentSave() { }
        public ProviderPaymentSave(InvoiceSigning invsign, string ownerVatNumber, string paymentTimestamp = null, string paymentResult = null)
        {
            // Only the first payment signature is used; when the list is null or empty, psigninfo
            // is null and every field drawn from it stays null.
            var psigninfo = invsign.PaymentSignaturesFK?.FirstOrDefault();

            Signature = psigninfo?.Signature;
            OwnerVatNumber = string.IsNullOrEmpty(ownerVatNumber) ? null : ownerVatNumber;
            // Fixed-width text with milliseconds, so stored values sort as strings in time order.
            SignatureTimestamp = psigninfo?.CreationTimestamp.ToString("yyyyMMdd-HHmmss.fff");
            InvoiceGuid = string.IsNullOrEmpty(invsign.InvoiceGuid) ? null : invsign.InvoiceGuid;
            TransactionId = string.IsNullOrEmpty(psigninfo?.TransactionId) ? null : psigninfo.TransactionId;
            // Keeps the whole first signature as JSON, alongside the individual fields picked from
            // it below.
            Data = psigninfo == null ? null : JsonConvert.SerializeObject(psigninfo);
            SignatureResult = psigninfo?.statusCode;
            PaymentNSP = psigninfo?.NSPType;
            TerminalId = psigninfo?.TerminalId;
            MyDataUid = invsign.MyDataUid;
            PaymentTimestamp = paymentTimestamp;
            // An explicit paymentResult wins; otherwise the signature's PaymentStatus is stored as
            // text, or null when there is no signature.
            PaymentResult = paymentResult ?? psigninfo?.PaymentStatus.ToString();
        }
    }

}
