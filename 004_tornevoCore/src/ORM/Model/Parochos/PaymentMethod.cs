/*
 * Describes one payment of an invoice by its numeric method code and amount, built directly or
 * copied from a myDATA payment detail. The code is read as PaymentMethodTypesEnum to decide
 * whether the method goes through a POS terminal, and SetAdditionalProperties copies it as text
 * into paymenttype.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class PaymentMethod
	{
		public PaymentMethod()
		{

		}

		/// <summary>
		/// Copies signature, transaction id, tip and terminal from the detail; the signature is
		/// null when the detail has no provider signature, and nspCode is not copied.
		/// </summary>
		public PaymentMethod(PaymentMethodDetailType x) : this(x.type, x.amount)
		{
			this.signature = x.ProvidersSignature?.Signature;
			this.transactionId = x.transactionId;
			this.tipAmount = x.tipAmount;
			this.terminalId = x.tid;
		}

		public PaymentMethod(int type, decimal amount)
		{
			this.type = type;
			this.amount = amount;
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, "Payment method code according to Tax Authorities' documentation")]
		public int type { get; set; }
		
		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, (tornevo.Core.ORM.Model.UBL.BT[])null, "Payment method code (Addition schema property)")]
		public System.String paymenttype { get; set; }

		public PaymentMethodTypesEnum PaymentMethodType => type.ToEnum<PaymentMethodTypesEnum>();
		public bool IsPOSPayment(bool cardPaymentsOnly) => POSPaymentTypes.IsPOSPayment(PaymentMethodType, cardPaymentsOnly);
		
		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, "Portion of net amount")]
		public decimal amount { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Provider's payment signature returned by RequestPayment method")]
		public System.String signature { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Bank transaction identifier returned by the POS terminal")]
		public System.String transactionId { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Tip amount paid alongside the payable amount")]
		public System.Nullable<decimal> tipAmount { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Code identifier of the EFT-POS service provider")]
		public System.String nspCode { get; set; }
		
		public System.String nspCodeHack { get; set; }
		
		public System.String terminalId { get; set; }

		internal void SetAdditionalProperties()
		{
			// paymenttype stays null until this runs; type 3 gives "3".
			this.paymenttype = type.ToString();
		}
	}
}
