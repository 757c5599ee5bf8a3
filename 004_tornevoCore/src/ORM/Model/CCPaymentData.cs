using System;

namespace tornevo.Core.ORM.Model
{
	public partial class CCPaymentData:ORMObject
	{
		/// <summary>
		/// Empty constructor calling base class one and leaving the Code
		/// </summary>
        public CCPaymentData() : base()
        {
            // -1 marks a payment record not yet stored.
            Code = -1;
        }

		public CCPaymentData(Core.Dict row):base(row) { }

        public CCPaymentData(System.Data.DataRow row) : base(row) { }
    }

    public partial class CCPaymentData : ORMObject
	{
        [ModelAttributes(Field = "ccpd_code", ApiProvider = APIProviderEnum.Integration_Business)]
        public override int Code { get; set; }

        [ModelAttributes(Field = "ccpd_visible", ApiProvider = APIProviderEnum.Pocket)]
        public override bool Visible { get; set; }

        /// <summary>
        /// No field mapping, unlike Code and Visible.
        /// </summary>
        public int InvoiceCode { get; set; }

        /// <summary>
        /// Invoice number (ex. 'PIREO-12')
        /// </summary>
        public string InvoiceNum { get; set; }

        /// <summary>
        /// The requested amount
        /// </summary>
        public decimal AmountRequested { get; set; }

        /// <summary>
        /// Reference Number (CHARGE TRANSACTION ID) assigned by Viva to the original payment transaction.
        /// </summary>
        public string InitRefNum { get; set; }

        /// <summary>
        /// The authorized amount. If value is empty then that means transaction was cancelled
        /// </summary>
        public decimal AmountApproved { get; set; }

        /// <summary>
        /// Specific transaction ID Assigned by Viva (RETRIEVAL REFERENCE NUMBER (RRN)
        /// </summary>
        public string RefNum { get; set; }

        /// <summary>
        /// Batch Number
        /// </summary>
        public string BatchNum { get; set; }

        /// <summary>
        /// Authorization code
        /// </summary>
        public string AuthCode { get; set; }

        /// <summary>
        /// Card bank ID, ex. 23231
        /// </summary>
        public string BankId { get; set; }

        /// <summary>
        /// The Promotional Name if exists (ex. MASTERCARD CREDIT)
        /// </summary>
        public string AcquirerName { get; set; }

        /// <summary>
        /// Transaction type
        /// </summary>
        public string TransactionType { get; set; }

        /// <summary>
        /// Card Type (ex. 'VISA', 'MASTERCARD')
        /// </summary>
        public string CardType { get; set; }

        /// <summary>
        /// Transaction Code from processor
        /// </summary>
        public string RespCode { get; set; }

        /// <summary>
        /// Transaction description from processor
        /// </summary>
        public string RespMessage { get; set; }

        /// <summary>
        /// Number of installments
        /// </summary>
        public int NumOfInstallments { get; set; }

		/// <summary>
		/// Check for successful payment transaction
		/// </summary>
		/// <returns></returns>
        public bool IsSuccessful()
        {
            // An ordinal-like string comparison, not a numeric one: "0" or an empty string fails,
            // while any text sorting after "0" passes, e.g. "123456" or "A1".
            return this.RefNum != null && this.RefNum.CompareTo("0") > 0;
        }
    }
}
