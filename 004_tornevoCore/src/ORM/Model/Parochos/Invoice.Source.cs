/*
 * Holds one invoice in the provider's schema as a tree of parties, header, lines, payments and
 * totals, with each property's attribute tying it to UBL business terms. SetAdditionalProperties
 * pushes derived values down into the header, lines and payment methods. CalculateUid builds the
 * invoice uid from issuer and header fields. GetProviderSignatureData stamps the terminal on the
 * POS payment methods and gathers the uid and amounts a provider signature needs.
 */
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.SignBox;

namespace tornevo.Core.ORM.Model.Parochos
{
	public class InvoiceSource : tornevo.Core.API.External.POS.Services.InvoiceExternalBase
	{
		public System.Collections.Generic.List<tornevo.Core.ORM.Model.myDATA.Payment> Payments { get; set; }

		public System.Nullable<tornevo.Core.ORM.Model.myDATA.InvoiceType> GetInvoiceType() => invoiceHeader.GetInvoiceType();
		
		public string CreateExternalSystemId() => invoiceHeader.CreateExternalSystemId();

		public InvoiceSource()
		{
		}

		/// <summary>
		/// Fills only the parts passed in; representative, taxesTotals, correlatedInvoices,
		/// messages, delayedProcessCode and Payments stay null until set separately.
		/// </summary>
		public InvoiceSource(Issuer issuer, 
			Counterpart counterpart, 
			InvoiceHeader invoiceHeader, 
			System.Collections.Generic.List<InvoiceDetail> invoiceDetails, 
			System.Collections.Generic.List<PaymentMethod> paymentMethods, 
			InvoiceSummary invoiceSummary,
			DeliveryAddress deliveryAddress,
			PublishDetails publishDetails,
			tornevo.Core.API.mydata.Providers.PublishTypeEnum publishType)
		{
			this.issuer = issuer;
			this.counterpart = counterpart;
			this.invoiceHeader = invoiceHeader;
			this.invoiceDetails = invoiceDetails;
			this.paymentMethods = paymentMethods;
			this.invoiceSummary = invoiceSummary;
			this.deliveryAddress = deliveryAddress;
			this.publishDetails = publishDetails;
			this.publishType = publishType;
		}

		public Issuer issuer { get; set; }

		public Counterpart counterpart { get; set; }

		public Representative representative { get; set; }

		public DeliveryAddress deliveryAddress { get; set; }

		public InvoiceHeader invoiceHeader { get; set; }

		public System.Collections.Generic.List<InvoiceDetail> invoiceDetails { get; set; }

		public System.Collections.Generic.List<PaymentMethod> paymentMethods { get; set; }

		public System.Collections.Generic.List<TaxTotal> taxesTotals { get; set; }

		public System.Collections.Generic.List<CorrelatedInvoice> correlatedInvoices { get; set; }

		public InvoiceSummary invoiceSummary { get; set; }

		/// <summary>
		/// Serialized by Newtonsoft.Json as the enum's integer value rather than its name.
		/// </summary>
		[Newtonsoft.Json.JsonConverter(typeof(tornevo.Core.API.Utils.Serialization.EnumToIntConverter<tornevo.Core.API.mydata.Providers.PublishTypeEnum>))]
		public System.Nullable<tornevo.Core.API.mydata.Providers.PublishTypeEnum> publishType { get; set; }

		public PublishDetails publishDetails { get; set; }

		public System.Collections.Generic.List<Message> messages { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "In case of real time transmission failure, authenticated code must be included, as it was provided at issue to mobile application")]
		public string delayedProcessCode { get; set; }

		/// <summary>
		/// Null when invoiceSummary is null; otherwise totalValue formatted by decimal's
		/// current-culture ToString.
		/// </summary>
		public string TotalAmount { get => invoiceSummary?.totalValue.ToString(); }

		/// <summary>
		/// Cascades derived values to each line, each payment method and the header; a null list or
		/// header is skipped rather than failing.
		/// </summary>
		internal void SetAdditionalProperties()
		{
			invoiceDetails?.ForEach(x => x.SetAdditionalProperties());
			paymentMethods?.ForEach(x => x.SetAdditionalProperties());
			invoiceHeader?.SetAdditionalProperties();
		}

		public System.String CalculateUid()
		{
			// With no invoice type the uid cannot be built and null is returned. A null branch is
			// passed as "0", so branch 3 gives "3" and no branch gives "0".
			if (invoiceHeader.GetInvoiceType() is { } invoiceType)
			{
				return tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject.CalculateUid(
					issuer.vatNumber,
					invoiceHeader.issueDate,
					issuer.branch?.ToString() ?? "0",
					invoiceType,
					invoiceHeader.series,
					invoiceHeader.aa.ToString(),
					true);
			}

			return null;
		}
		
		public ProviderSignatureData GetProviderSignatureData(tornevo.Core.Model.POS.ISignPaymentData signedpaymentdata, string terminalId)
		{
			// IsPOSPayment(false) does not limit the pick to cards, so every POS-type method is
			// taken; each one is changed in place, so terminalId stays on the invoice's own
			// paymentMethods after this call.
			var card_paymentmethods = paymentMethods.Where(x => x.IsPOSPayment(false)).ToList();
			card_paymentmethods.ForEach(x => x.terminalId = terminalId);

			var uid = signedpaymentdata?.Uid ?? CalculateUid();

			// The uid and timestamp of an existing signed payment win; otherwise the uid is
			// computed here and the time is the configured current time. The amount sums only the
			// picked methods, e.g. POS methods of 20 and 30 beside cash of 10 give 50, and null
			// net or VAT totals go out as 0.
			return new ProviderSignatureData(uid, string.Empty,
				signedpaymentdata?.PaymentToken?.Timestamp ?? Configuration.NowInfo.DateTimeOffset,
				card_paymentmethods.Sum(x => x.amount),
				invoiceSummary.totalNetValue.GetValueOrDefault(),
				invoiceSummary.totalVatAmount.GetValueOrDefault(),
				invoiceSummary.totalValue,
				terminalId,
				ValuesOrderEnum.Default);
		}
	}
}
