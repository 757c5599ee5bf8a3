/*
 * Turns an invoice into the InvoiceSource model sent to the Parochos provider. The two-argument
 * CreateInvoiceSource first builds an AadeBookInvoiceType through
 * Invoices.CreateAadeBookInvoiceType and then calls the three-argument overload. That overload
 * maps header, issuer, counterpart, line details, payments, summary, correlated invoices and tax
 * totals into one InvoiceSource. For B2G, SetPublishDetails adds authority, contract and budget
 * data from the customer's AAHT record, with SetBT44 supplying the name. Messages are merged into
 * the returned Result at each step, and a failed step returns without an Object.
 */
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.API.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.ProviderService;
using tornevo.Core.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using tornevo.Core.ORM.Model.External;
using tornevo.Core.ORM.Model.Logging;

using InvoiceItem = tornevo.Core.ORM.Model.InvoiceItem;
using tornevo.Core.ORM.Model.UBL;

namespace tornevo.Core.ORM.Model.Parochos {
	/// <summary>
	/// Create and send the invoice
	/// <para></para>
	/// 14-01-2022
	/// //https://www.gsis.gr/sites/default/files/2021-12/myDATA%20REST%20API%20v1.0.9_14.12.2021%20v1.pdf
	/// </summary>
	public static class InvoiceConverter {
		static string appversion = Configuration.PublishVersion;

		/// <summary>
		/// Builds a label from the record. With name and clearing service both set it joins them
		/// with " - " through ToText. Otherwise it joins the name with the first non-empty code,
		/// AHTCode before ClearingServiceCode. Failing that it returns the name alone, or an empty
		/// string when the name is empty.
		/// </summary>
		public static string? SetBT10(AAHTRecord record) {
			string name = record.AHTName;
			string clearing = record.ClearingService;
			string code1 = record.AHTCode;
			string code2 = record.ClearingServiceCode;

			if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(clearing)) {
				return new string[] { name, clearing }.ToText(" - ");
			}
			else if (!string.IsNullOrEmpty(name) && (!string.IsNullOrEmpty(code1) || !string.IsNullOrEmpty(code2))) {
				string code = !string.IsNullOrEmpty(code1) ? code1 : code2;
				return new string[] { name, code }.ToText(" - ");
			}
			else if (!string.IsNullOrEmpty(name)) {
				return name;
			}

			return string.Empty;
		
		}
		/// <summary>
		/// Never returns null: an empty or null Agency becomes an empty string.
		/// </summary>
		public static string? SetBT44(AAHTRecord record) {
			string agency = record.Agency;

			if (!string.IsNullOrEmpty(agency)) {
				return agency;
			}

			return string.Empty;

		}

		public static async Task<Result<InvoiceSource>> CreateInvoiceSource(PublishTypeEnum publishType, AadeBookInvoiceType invdoc, Invoice invorm) {

			Result<InvoiceSource> r = new();

			InvoiceHeaderConfig invheader_conf = new(false);
			InvoiceRowConfig invrow_conf = new(true, 300);

			if (Configuration.DebugLevel == DebugLevel.Debug) {
				string invdoc_xml = XML.SerializeObject(invdoc);
				Configuration.ConsoleOut.ShowInfo(invdoc_xml, OutChoices.None);
			}

			InvoiceHeader invoiceHeader = new(publishType, invdoc.invoiceHeader, invorm.GetInvoiceShortName());

			// The nested address is built only when the source entity has one, and its country is
			// read from entityData. When the header has no correlated entities the list stays
			// null.
			var otherCorrelatedEntities = invdoc.invoiceHeader.otherCorrelatedEntities?
				.Select(x => new OtherCorrelatedEntities() {
					type = x.type,
					entityData = new() {
						vatNumber = x.entityData.vatNumber,
						branch = x.entityData.branch,
						name = x.entityData.name,
						address = x.entityData.address == null ? null : new() {
							country = x.entityData.country.ToString(),
							city = x.entityData.address.city,
							street = x.entityData.address.street,
							number = x.entityData.address.number,
							postalCode = x.entityData.address.postalCode,
						},
					}
				}
			).ToList();

			invoiceHeader.otherCorrelatedEntities = otherCorrelatedEntities;

			Issuer issuer = null;
			PartyType partyType = invdoc.issuer;
			// The issuer's address comes from the invoice owner's AddressObject when present.
			// Otherwise the Issuer is built from the PartyType alone.
			if (partyType != null) {
				var address = invorm?.Owner?.AddressObject;
				if (address != null) {
					issuer = new(partyType.vatNumber, partyType.branch, address);
				}
				else issuer = new(partyType);
			}
			Counterpart counterpart = null;

			if (invdoc.counterpart != null)
				counterpart = new(invdoc.counterpart, invorm.CustomerFK);

			DeliveryAddress deliveryAddress = null;

			PublishDetails publishDetails = null;
			// Publish details are gathered only for B2G. Their messages are merged even on
			// failure, but the object is kept only when the lookup finished.
			if (publishType == PublishTypeEnum.B2G) {
				var res_publishDetails = await SetPublishDetails(invorm);
				r.MergeItems(res_publishDetails);
				if (res_publishDetails.Finished)
					publishDetails = res_publishDetails.Object;
			}

			List<InvoiceItem> lines = invorm.Items;
			List<InvoicePayment> paymentLines = invorm.Payments;
			// Payment-only documents match no invoice line, so each detail then gets null instead
			// of an item.
			bool ispayments = invorm.VType.IncludesPayments == IncludesPaymentEnum.OnlyPayments;

			// Otherwise each detail is paired with the ORM line at its one-based
			// Internal_InvoiceLineNumber, so number 3 picks lines[2].
			List<InvoiceDetail> invoiceDetails = invdoc.invoiceDetails
					.Select((value, idx) => new InvoiceDetail(ispayments ? null : lines[value.Internal_InvoiceLineNumber - 1], value)).ToList();

			List<PaymentMethod> paymentMethods = invdoc.paymentMethods?.SelectToList(x => new PaymentMethod(x)) ?? new();

			InvoiceSummary invoiceSummary = new InvoiceSummary(invdoc.invoiceSummary);

			var cp = invdoc.invoiceHeader.correlatedInvoices;
			var _correlatedInvoices = cp?.SelectToList(x => new CorrelatedInvoice(x, invorm.InitialOfThis?.GetExternalSystemId()));


			// GetTaxTotals over the ORM lines supplies taxesTotals. CreateTaxTotals runs on the
			// book document, but its Object is never read here, so it can only stop the method
			// through the merged result.
			var res_taxtotals2 = Invoices.GetTaxTotals(lines.ToArray());
			r.Merge(res_taxtotals2);
			if (!res_taxtotals2.Finished) return r;

			var res_taxtotals = Invoices.CreateTaxTotals(invdoc, invorm, true);
			r.Merge(res_taxtotals);
			if (!r.Finished) return r;

			var taxTotals = res_taxtotals2.Object?.ToList();

			InvoiceSource inv = new InvoiceSource(issuer, counterpart, invoiceHeader, invoiceDetails, paymentMethods, invoiceSummary, deliveryAddress, publishDetails, publishType) {
				correlatedInvoices = _correlatedInvoices,
				representative = null,
				messages = new(),
				taxesTotals = taxTotals,
				delayedProcessCode = null

			};
			inv.SetAdditionalProperties();
			r.Object = inv;

			return r;
		}

		//Αριθμός αποφαινόμενου φορέα
		public static async Task<ResultPair<PublishDetails, AAHTRecord>> SetPublishDetails(Invoice invorm) {

			// Object2 carries the customer's AAHT record, even when it is null, so callers can
			// inspect it next to the PublishDetails.
			ResultPair<PublishDetails, AAHTRecord> r = new();

			string? contractingAuthorityID = null;
			string? organizationalUnitName = null;
			string? name = null;

			Individual cust = invorm.CustomerFK;

			if (cust != null) {
				var aaht = await cust.GetAAHTRecord();
				r.Object2 = aaht;
				if (aaht != null) {
					contractingAuthorityID = aaht.AHTCode;
					name = SetBT44(aaht);
				}
				if (!string.IsNullOrWhiteSpace(invorm.B2G_BuyerReference))
					organizationalUnitName = invorm.B2G_BuyerReference;

				PublishDetails publishDetails = new PublishDetails(contractingAuthorityID, null, organizationalUnitName, null);
				// name is non-null only when an AAHT record was found. SetBT44 then gives either
				// the Agency or an empty string.
				if (name != null) publishDetails.Set_44(name);
				r.Object = publishDetails;
				publishDetails.contractIdentifier = invorm.B2G_ContractIdentifier;
				// A missing budget type falls back to RegularBudget. The identifier is copied as
				// is.
				Budget budget = new(invorm.B2G_BudgetType ?? tornevo.Core.API.mydata.Providers.BudgetType.RegularBudget, invorm.B2G_BudgetIdentifier);
				publishDetails.budget = budget;

			}
			else r.AddError("Customer details are missing");


			return r;
		}

		public static async Task<Result<InvoiceSource>> CreateInvoiceSource(PublishTypeEnum publishType, tornevo.Core.ProviderService.Invoice _invorm) {

			Result<InvoiceSource> r = new();

			InvoiceHeaderConfig invheader_conf = new(false);
			InvoiceRowConfig invrow_conf = new(true, 300);

			var res_invdoc = Invoices.CreateAadeBookInvoiceType(_invorm, invheader_conf, invrow_conf, MyDATAProviders.Provider_ParochosGR);
			r.Merge(res_invdoc);
			if (!res_invdoc.Finished) return r;

			AadeBookInvoiceType invdoc = res_invdoc.Object;

			if (Configuration.DebugLevel == DebugLevel.Debug) {
				string invdoc_xml = XML.SerializeObject(invdoc);
				Configuration.ConsoleOut.ShowInfo(invdoc_xml, OutChoices.None);
			}

			var source = await CreateInvoiceSource(publishType, invdoc, (Invoice)_invorm);

			return source;
		}

	}
}
