/*
 * Validates invoices before they are sent to the myDATA service and holds shared static settings
 * for that work. Each check reads the invoice, usually from a Provider wrapper, and returns a
 * ResultItem for the first problem it finds, or null when the invoice passes. Because checks
 * return on the first failing field, a caller sees one message at a time.
 * ValidateProviderPosPayments applies the small per-line helpers to POS payment lines, choosing
 * which fields to demand by transmission type. The file also defines lookup rows and a list type
 * for POS terminals.
 */
using DevExpress.XtraReports.UI;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.External.POS.Viva.Models;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using tornevo.Core.WebRequests.MyData;
using MimeKit;
using Newtonsoft.Json;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Web;
using TimeZoneConverter;
using static tornevo.Core.ORM.Model.myDATA.AadeBookInvoiceType;
using static tornevo.Core.ORM.Model.myDATA.MyDataListTypesEnum;
using TextUtils = tornevo.Core.API.Utils.TextUtils;

using myDATA = tornevo.Core.ORM.Model.myDATA;
namespace tornevo.Core.API
{
	public partial class Invoices : APIClass
	{
		public static tornevo.Core.ORM.Model.ObstructionCauseEnum? ForceTransmissionFailure = null;
		public static bool _ENABLE_ECOSPROVIDER = false;
		/// <summary>
		/// Starts with a single provider; callers can test whether a provider appears in this
		/// array.
		/// </summary>
		public static MyDATAProviders[] AllowedToCancel = new MyDATAProviders[]
		{
			MyDATAProviders.Provider_IAPR
		};
		public static bool AdjustVatTotalAmount = false;

		/// <summary>
		/// A static field initializer, so the payment-method lookup values are loaded once, when
		/// the Invoices type is first used, and later changes to the lookup list are not picked up.
		/// </summary>
		static List<ORM.Model.myDATA.LOVValue_MyData> paymentmethods = ObjectLists_MyData.GetLOVs(MyDataListTypesEnum.PaymentMethod).ToList();

		/// <summary>
		/// The caption joins provider and terminal with one space, so provider "P" and terminal
		/// "T1" give the caption "P T1", while the value is passed in separately.
		/// </summary>
		public class POSTerminalCaptionValuePair : CaptionValuePair<string>
		{
			/// <summary>
			/// A POS terminal as a lookup row: captioned by its provider and terminal id.
			/// </summary>
			public POSTerminalCaptionValuePair(string? cashRegisterId, string terminalId, string providerName, string value)
				: base(providerName + " " + terminalId, value)
			{
				CashRegisterId = cashRegisterId;
				TerminalId = terminalId;
				ProviderName = providerName;
			}

			/// <summary>
			/// Unlike TerminalId and ProviderName, this can be reassigned after the row is built.
			/// </summary>
			public string? CashRegisterId { get; set; }
			public string TerminalId { get; }
			public string ProviderName { get; }
		}

		public class POSTerminalListCaptionValuePair<T> : List<POSTerminalCaptionValuePair>
		{
		}

		/// <summary>
		/// Non-generic list that adds terminals through AddTerminal.
		/// </summary>
		public class POSTerminalListCaptionValuePair : POSTerminalListCaptionValuePair<string>
		{
			/// <summary>
			/// Overwrites whatever CaptionFormat the item already had, including with null when no
			/// format is given.
			/// </summary>
			public void AddTerminal(POSTerminalCaptionValuePair item, string? translateFormat = null)
			{
				item.CaptionFormat = translateFormat;
				Add(item);
			}
		}

		// as per document: https://www.aade.gr/sites/default/files/2021-12/Web_Services__6-12-2021.pdf
		public static string Providers_Signature_DateFormat = "yyyy-MM-ddTHH:mm:ss";

		static string ProviderSerialNumber = "123";
		public static string POS_TID = "3C16DDA2-9F4F-4E15-A517-D1A692178211_VIVA";
		/// <summary>
		/// Evaluated once during type initialization; an attribute with a null Name yields an empty
		/// string.
		/// </summary>
		public static string SignatureAuthor = GetOtherProviderAttribute(MyDATAProviders.Provider_Welnevex).Name ?? "";

		static IEnumerable<ORM.Model.ObstructionCauseEnum> forced_failure = new ORM.Model.ObstructionCauseEnum[]
		{
			ORM.Model.ObstructionCauseEnum.Force_Failure
		};

		/// <summary>
		/// Maps a request kind to the group of kinds it stands for, with the key itself listed
		/// first; myDATA_SendInvoices expands to four kinds, and kinds other than the three keys
		/// have no entry.
		/// </summary>
		static Dictionary<InvRequestKind?, InvRequestKind[]> invreqmap = new()
		{
			{ InvRequestKind.myDATA_RequestTrasmittedDocs, new InvRequestKind[]{ InvRequestKind.myDATA_RequestTrasmittedDocs, InvRequestKind.myDATAParochos_RequestTrasmittedDocs } },
			{ InvRequestKind.myDATA_SendInvoices, new InvRequestKind[]{ InvRequestKind.myDATA_SendInvoices, InvRequestKind.myDATAtornevo_SendInvoices, InvRequestKind.myDATAProvider_SendInvoices, InvRequestKind.myDATAParochos_SendInvoices } },
			{ InvRequestKind.myDATAProvider_SendPayments, new InvRequestKind[]{ InvRequestKind.myDATAProvider_SendPayments, InvRequestKind.myDATAtornevo_SendPayments } }
		};

		public static SessionResponse? TestPOSSessionResponse = null;

		/// <summary>
		/// Only invoices that IsValidForDeliveryNote accepts are checked; they must carry a
		/// ShippingPurpose and a move purpose with a non-empty myDATA code, and the result is tied
		/// to the MovePurpose property.
		/// </summary>
		public static ResultItem? CheckDeliveryNote<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object;
			var vt = inv.GetVoucherTypeOfFirstInitial();
			bool isvalid = inv.IsValidForDeliveryNote(true);
			if (isvalid)
			{
				// The conditions short-circuit left to right, so MyDataCode is read only after
				// MovePurposeMyData is known to be non-null.
				if (!inv.ShippingPurpose.HasValue || inv.MovePurposeMyData == null || TextUtils.IsEmpty(inv.MovePurposeMyData.MyDataCode))
					return ResultItem.GetForProperty<Invoice>(Resource1.Common_MissingRequiredArgumentWithPlaceholder, x => x.MovePurpose);

			}

			return null;
		}

		static myDATA.InvoiceType[] ForeignCountryVat_InvoiceTypes = new myDATA.InvoiceType[] { myDATA.InvoiceType.Item111, myDATA.InvoiceType.Item112 };

		/// <summary>
		/// Skips invoices that are not myDATA, do not support it, or have no myDATA type; the
		/// address checks run only when IsDeliveryNote(true) returns null.
		/// </summary>
		public static ResultItem? CheckCounterPartAddress<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object;

			if (!inv.IsmyDATA() || !inv.SupportsmyDATA_1 || !inv.InvoiceTypeMyData.HasValue)
				return null;

			var isnashipment = inv.IsDeliveryNote(true) == null;


			var rule = ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.CounterPart);
			if (isnashipment)
			{
				var customer = inv.GetCustomerFK();
				if (customer == null)
					return new ResultItem("Δεν βρέθηκαν τα στοιχεία συναλλασσόμενου.", MessageVisibility.User);

				// Retail customers pass at once, before any address lookup.
				if (customer.IsRetailCustomer)
					// no address is required for retail customer;
					return null;

				// Prefers the shipping address but falls back to billing when shipping is missing
				// or lacks city, postal code or street. For example, a shipping address with a
				// blank street switches to billing, and billing's own gaps are then the ones
				// reported.
				var adr = customer.GetShippingAddressType();
				if (adr == null || string.IsNullOrWhiteSpace(adr.city) || string.IsNullOrWhiteSpace(adr.postalCode) || string.IsNullOrWhiteSpace(adr.street))
					adr = customer.GetBillingAddressType();

				if (adr == null)
					return new ResultItem("Δεν βρέθηκαν τα στοιχεία αποστολής συναλλασσόμενου.", MessageVisibility.User);

				// Fields are checked in the order city, postal code, street; only the first blank
				// one is reported.
				if (string.IsNullOrWhiteSpace(adr.city))
					return new ResultItem("Το πεδίο `πόλη` πρέπει να είναι συμπληρωμένο, στα στοιχεία αποστολής συναλλασσόμενου.", MessageVisibility.User);
			
				if (string.IsNullOrWhiteSpace(adr.postalCode))
					return new ResultItem("Το πεδίο `T.K.` πρέπει να είναι συμπληρωμένο, στα στοιχεία αποστολής συναλλασσόμενου.", MessageVisibility.User);

				if (string.IsNullOrWhiteSpace(adr.street))
					return new ResultItem("Το πεδίο `διεύθυνση` πρέπει να είναι συμπληρωμένο, στα στοιχεία αποστολής συναλλασσόμενου.", MessageVisibility.User);
			}

			return null;
		}

		/// <summary>
		/// Repeats the move-purpose check for non-cancel vouchers valid for a delivery note, then
		/// applies the counterpart-Greece rule of the invoice's myDATA type.
		/// </summary>
		public static ResultItem? CheckCounterPartCountry<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object;

			if (!inv.IsmyDATA() || !inv.SupportsmyDATA_1)
				return null;
			var vt = inv.GetVoucherTypeOfFirstInitial();
			var isnashipment = !inv.IsCancelVoucher && inv.IsValidForDeliveryNote(true);
			if (isnashipment)
			{
				if (!inv.ShippingPurpose.HasValue || inv.MovePurposeMyData == null || string.IsNullOrWhiteSpace(inv.MovePurposeMyData.MyDataCode))
					return ResultItem.GetForProperty<Invoice>(Resource1.Common_MissingRequiredArgumentWithPlaceholder, x => x.MovePurpose);
			}


			var rulecountry = ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData.Value, myDATA.EntityEnum.CounterPartGreece);

			if (rulecountry == RuleEnum.Required)
			{
				// A Greek customer with no dispatch country passes; a Greek customer with a
				// non-Greek dispatch country fails, as does a missing customer country.
				if ((inv.CustomerCountry == null || !inv.CustomerCountry.IsGreek) || (inv.DispatchCountry != null && !inv.DispatchCountry.IsGreek))
					return new ResultItem()
					{
						Message = Resource1.MyData_CounterPartCountryGreece
					};
			}


			return null;
		}

		/// <summary>
		/// Applies only when the type's ExtraAmounts rule is Empty, and returns that rule's own
		/// result item.
		/// </summary>
		public static ResultItem? AllowExtraAmounts<T>(Provider<T> provider) where T : Invoice, new()
		{
			if (provider.Object.IsmyDATA())
			{
				var rule_others = ObjectLists_MyData.GetEntityRule(provider.Object.InvoiceTypeMyData!.Value, EntityEnum.ExtraAmounts);
				var rule_othertaxes = ObjectLists_MyData.GetEntityRule(provider.Object.InvoiceTypeMyData!.Value, EntityEnum.OtherTaxes);
				var rule_stampdutytaxes = ObjectLists_MyData.GetEntityRule(provider.Object.InvoiceTypeMyData!.Value, EntityEnum.StampDuty);

				// Any positive fees, withheld or deductions amount fails. Other taxes fail only
				// when the OtherTaxes rule is missing or not Required, and stamp duty only when
				// the StampDuty rule is missing or Empty. For example, stamp duty 2 with a
				// Required StampDuty rule is allowed.
				if (rule_others != null && rule_others.Condition == RuleEnum.Empty)
					if ((provider.Object.TotalFeesAmount > 0) || (provider.Object.TotalOtherTaxesAmount > 0 && !(rule_othertaxes != null && rule_othertaxes.Condition == RuleEnum.Required)) ||
						(provider.Object.TotalStampDutyAmount > 0 && !((rule_stampdutytaxes != null && rule_stampdutytaxes.Condition != RuleEnum.Empty))) ||
						(provider.Object.TotalWithheldAmount > 0) || (provider.Object.TotalDeductionsAmount > 0)
						)
						return rule_others.GetResultItem();
			}

			return null;
		}

		static ResultItem? CheckCorrelatedRequired<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object;
			if (inv.IsmyDATA())
			{
				var rule_x = ObjectLists_MyData.GetRule(inv.InvoiceTypeMyData!.Value, myDATA.EntityEnum.CorrelatedInvoices);
				// Either correlated reference, InitialOfThis or InitialOfThis_2, is enough to
				// satisfy a Required rule.
				if (rule_x == RuleEnum.Required && inv.InitialOfThis == null && inv.InitialOfThis_2 == null)
				{
					return new ResultItem(Resource1.InvoiceEdit_CorrelatedInvoiceIsRequiredForThisType, MessageVisibility.User);
				}
			}

			return null;
		}

		/// <summary>
		/// Runs the country-code check, then the invoice-type check, then the currency check,
		/// returning the first error; the currency must exist and have a CurrencyType.
		/// </summary>
		static ResultItem? CheckInvoiceHeader<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object;

			var countryerror = CheckCountryCode(provider);
			if (countryerror != null)
				return countryerror;


			var toptyperesult = CheckInvoiceTypeAllowed(inv);

			if (toptyperesult != null)
				return toptyperesult;

			if (inv.Currency == null || !inv.Currency.CurrencyType.HasValue)
			{
				return new ResultItem()
				{
					Message = string.Format(Resource1.MyData_FieldMissing, "mydata.InvoiceTypeHeader.currency")
				};
			}


			return null;
		}

		/// <summary>
		/// Checks for a null address, then an empty city, then an empty postal code; each message
		/// is given in Greek and English. The street is not checked here.
		/// </summary>
		public static ResultItem? CheckForDeliveryNote(myDATA.AddressType? deliveryAddress)
		{
			if (deliveryAddress == null)
				return new ResultItem(
					Str.El("Η διεύθυνση παράδοσης πρέπει να είναι συμπληρωμένη."),
					message2: Str.En("The delivery address must be provided.")
				);
			if (TextUtils.IsEmpty(deliveryAddress.city))
				return new ResultItem(
					Str.El("Η πόλη της διεύθυνσης παράδοσης πρέπει να είναι συμπληρωμένη."),
					message2: Str.En("The city of the delivery address must be provided.")
				);
			if (TextUtils.IsEmpty(deliveryAddress.postalCode))
				return new ResultItem(
					Str.El("Ο ταχυδρομικός κώδικας της διεύθυνσης παράδοσης πρέπει να είναι συμπληρωμένος."),
					message2: Str.En("The postal code of the delivery address must be provided.")
				);

			return null;
		}

		public static ResultItem? CheckIfMarkExists(Invoice inv)
		{
			// Any positive mark means the invoice already has a mark; zero or negative passes.
			if (inv.MarkmyDataLong > 0)
				return new ResultItem(Resource1.Provider_Ecos_MarkAlreadyExists, MessageVisibility.User);
			return null;
		}



		public Invoices()
		{
		}

		/// <summary>
		/// Same rule as CheckCorrelatedRequired, but read from a ProviderService.Invoice through
		/// InvoiceType and correlatedInvoiceInfo; invoices without an InvoiceType are skipped.
		/// </summary>
		static ResultItem? Provider_CheckCorrelatedRequired<T>(Provider<T> provider) where T : Invoice, new()
		{
			var inv = provider.Object as tornevo.Core.ProviderService.Invoice;
			if (!inv!.IsmyDATA())
				return null;

			if (!inv.InvoiceType.HasValue)
				return null;


			var rule_x = ObjectLists_MyData.GetRule(inv.InvoiceType!.Value, myDATA.EntityEnum.CorrelatedInvoices);
			if (rule_x == RuleEnum.Required && inv.correlatedInvoiceInfo == null)
			{
				return new ResultItem(Resource1.InvoiceEdit_CorrelatedInvoiceIsRequiredForThisType, MessageVisibility.User);
			}

			return null;

		}


		public static ResultItem? CheckSendMethodEmail(NotifySendMethod sendmethod, Invoice inv)
		{
			// A missing CustomerFK counts as non-retail because of the null-coalescing default.
			bool isretail = inv.CustomerFK?.RetailCustomer ?? false;
			// An email is demanded only when all three hold: the customer is not retail, the
			// voucher type shows the customer, and the send method requires email.
			bool send_email = !isretail && inv.GetVoucherType().ShowCustomer && sendmethod.RequiresEmail();
			if ((send_email && TextUtils.IsEmpty(inv.GetCustomerFK()!.Email)))
				return new ResultItem(Resource1.Provider_Any_SendMethodEmail_Missing, MessageVisibility.User);

			return null;
		}


		/// <summary>
		/// Each of these helpers reports the 1-based line number passed in by the caller.
		/// </summary>
		static ResultItem? CheckProviderSignature(string? providerSignature, int i)
		{
			if (String.IsNullOrWhiteSpace(providerSignature))
				return new ResultItem($"Required `Provider's Signature` is missing (line: {i})", MessageVisibility.User);

			return null;
		}

		static ResultItem? CheckTransactionId(string? transactionId, int i)
		{
			if (String.IsNullOrWhiteSpace(transactionId))
				return new ResultItem($"Required `Transaction Id` is missing (line: {i})", MessageVisibility.User);

			return null;
		}

		static ResultItem? CheckTermninalId(string? terminalId, int i)
		{
			if (String.IsNullOrWhiteSpace(terminalId))
				return new ResultItem($"Required `TerminalId` is missing (line: {i})", MessageVisibility.User);

			return null;
		}

		static ResultItem? CheckInvoiceMark(string? invoiceMark, int i)
		{
			if (String.IsNullOrWhiteSpace(invoiceMark))
				return new ResultItem($"Required `invoiceMark` is missing (line: {i})", MessageVisibility.User);

			return null;
		}

		/// <summary>
		/// For SubmitPayments it first requires that GetPOSPaymentLines finds at least one line, or
		/// it returns code 10200. Every line then needs a terminal id. IssueInvoice with a required
		/// signature adds transaction id and signature checks, and SubmitPayments adds those plus
		/// the invoice mark. Other types check only the terminal id.
		/// </summary>
		public static ResultItem? ValidateProviderPosPayments(bool providersignature_required, TransmissionTypes transmissionType, tornevo.Core.ProviderService.InvoicePayment[] pospayments)
		{
			try
			{
				ConsoleOut.LogInfo("89", nameof(ValidateProviderPosPayments));

				if (transmissionType == TransmissionTypes.SubmitPayments)
				{
					if (!ConsoleOut.RunOne(() => GetPOSPaymentLines(pospayments.ToList()).Any(), nameof(GetPOSPaymentLines), true))
					{
						return new ResultItem("No POS Payments provided", MessageVisibility.User, null, null, "10200");
					}
				}

				for (int i = 0; i < pospayments.Length; i++)
				{
					var current_pospay = pospayments[i];
					// Converts to 1-based numbering, so the third element is reported as "line:
					// 3".
					var lineno = i + 1;
					var terminalIdError = CheckTermninalId(current_pospay.TerminalId, lineno);
					if (terminalIdError != null)
						return terminalIdError;


					if (transmissionType == TransmissionTypes.IssueInvoice && providersignature_required)
					{
						var transactionIdError = CheckTransactionId(current_pospay.TransactionId, lineno);
						if (transactionIdError != null)
							return transactionIdError;

						var providerSignatureError = CheckProviderSignature(current_pospay.ProviderSignature, lineno);
						if (providerSignatureError != null)
							return providerSignatureError;
					}
					else if (transmissionType == TransmissionTypes.SubmitPayments)
					{
						var transactionIdError = CheckTransactionId(current_pospay.TransactionId, lineno);
						if (transactionIdError != null)
							return transactionIdError;

						var providerSignatureError = CheckProviderSignature(current_pospay.ProviderSignature, lineno);
						if (providerSignatureError != null)
							return providerSignatureError;

						var invoiceMarkError = CheckInvoiceMark(current_pospay.InvoiceMARK, lineno);
						if (invoiceMarkError != null)
							return invoiceMarkError;
					}
				}

			}
			catch (Exception bt)
			{
				// Any exception, such as one from a null array, is returned as a ResultItem
				// carrying its message and stack trace instead of being propagated.
				return new ResultItem(bt.Message + ": " + bt.StackTrace);
			}

			return null; // OK

		}
	}
}
