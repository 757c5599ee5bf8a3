/*
 * Represents a document in the JSON shape written for the sign box: receiver, details, lines,
 * payments and footer are serialized, while provider-side members are marked JsonIgnore. Each
 * instance picks its own temporary input file at construction, and PrepareForSignBox wraps the
 * document and writes it there. GetInvTypeExt caches the external invoice type looked up from the
 * numeric invoice type, and AddOnCreditPayment uses it to add an on-credit payment for any unpaid
 * remainder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using tornevo.Core.API;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.DataTypes.Entities.Interfaces;
using tornevo.Core.External;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.POS;
using Newtonsoft.Json;
using tornevo.Core.PersistentData;
using tornevo.Core.ProviderService;
using tornevo.Core.API.External.POS.Services;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.ORM.Model.myDATA
{
	public class Doc : tornevo.Core.API.External.POS.Services.InvoiceExternalBase, tornevo.Core.SignBox.ISignBoxInvoiceData
	{
		public InvoiceType? GetInvoiceType() => this.InvoiceDetails.InvoiceType.ToEnum<InvoiceType>();

		public TransmissionTypes RequestType { get; set; }

		public string CreateExternalSystemId() => this.InvoiceDetails.InvoiceUID;

		[JsonIgnore]
		public List<tornevo.Core.ORM.Model.Parochos.PaymentMethod> paymentMethods { get; set; }

		[JsonIgnore]
		public PublishTypeEnum? publishType { get; set; }

		[JsonIgnore]
		public List<global::FiscalBoxToken> EcrTokens { get; set; }

		[JsonIgnore]
		public string TotalAmount { get => this.InvoiceDetails.InvoiceTotal.ToDefaultString(); }

		public Doc()
		{
			// Reserves a temporary JSON file path for this document; publishType starts as B2B.
			InputFilename = TextUtils.GetTempFile("algobox_doc", null, FileExt.json, false);
			
			publishType = PublishTypeEnum.B2B;
		}

		[JsonIgnore]
		InvoiceTypeExternal _InvTypeExt = null;

		public InvoiceTypeExternal GetInvTypeExt()
		{
			int invtype;
			if (_InvTypeExt == null)
			{
				// When InvoiceType is null nothing is cached, so each later call looks again; once
				// cached, the value is returned without checking InvoiceType again.
				if (this.InvoiceDetails?.InvoiceType is int x)
				{
					invtype = x;
					_InvTypeExt = DocumentListInfo.GetById(invtype);
				}
			}
			return _InvTypeExt;
		}

		public ReceiverHeader ReceiverHeader { get; set; }

		public InvoiceDetails InvoiceDetails { get; set; }

		public List<TransactionLine> TransactionLines { get; set; }

		public List<Payment> Payments { get; set; }

		[JsonIgnore]
		public List<Payment> PayWithPOS => Payments.Where(x => x.IsCardPayment && x.Value != 0).ToList();

		[JsonIgnore]
		public List<InvoiceCardPayment> CardPayments { get; set; }

		public InvoiceFooter InvoiceFooter { get; set; }

		[Core.API.Utils.Serialization.JsonIgnoreSerialization]
		[JsonIgnore]
		public string InputFilename { get; set; }


		public Result PrepareForSignBox()
		{
			var res = new Result();
			try
			{
				var jsondoc = new AlgoBoxDoc
				{
					Doc = this,
				};

				var json = jsondoc.JSONCommon(true);

				// Any exception from serializing or writing is caught and added to the returned
				// Result instead of being thrown.
				File.WriteAllText(InputFilename, json, Configuration.enc_ansi);
			}
			catch (Exception ex)
			{
				res.AddException(ex);
			}
			return res;
		}


		internal void AddOnCreditPayment(InvoiceTypeExternal invext)
		{
			invext = invext ?? GetInvTypeExt();
			// The ?? applies to the whole difference, so a missing InvoiceDetails or Payments
			// gives 0. For example, a total of 100 with payments of 60 gives 40, which is added as
			// an on-credit payment when invext.Change(40) is positive.
			decimal totalAmount = InvoiceDetails?.InvoiceTotal - Payments?.Sum(x => x.Value) ?? 0;
			
			if (invext.Change(totalAmount) > 0)
			{
				Payments.Add(new Payment(PaymentTypesEnum.PAYMENT_TYPE_ONCREDIT, totalAmount, null, this.InvoiceDetails.IsCredit, this.InvoiceDetails.IsCancel, this.RequestType));
			}
		}
	}
}
