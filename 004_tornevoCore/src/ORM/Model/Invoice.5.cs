/*
 * Handles an invoice's myDATA state, its numbering, its payment summaries and its B2G fields, and
 * holds the SQL text builders for invoice listings. CollectUidValues takes identity values from
 * GetIssuer, which returns the owner pair or the counterparty pair. CalculateUid and
 * CalculateAuthenticationCode pass those six values, in order, to InvoicesDocDataObject.
 * GetActualProvider loads signing records when a mark or UID exists without them, and
 * GetProviderUrl and IsTransmissionFailed build on it. Payment and calculator results are cached
 * in properties until a reload flag or forceInit refreshes them. The nested Queries class builds
 * SQL by joining select, join and where fragments.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using tornevo.Core.API;
using alneria.Connectivity;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Interfaces;
using tornevo.Core.ORM.Model.AADE.B2G;
using tornevo.Core.API.InvoiceCalculations;
using System.Text.Json;
using tornevo.Core.API.mydata;
using tornevo.Core.API.mydata.Providers;
using static tornevo.Core.API.Utils.TextUtils;
using static System.Net.Mime.MediaTypeNames;
using static TimeZoneConverter.TZConvert;
using tornevo.Core.ORM.Model.AADE;
using static tornevo.Core.API.Invoices;
using System.Runtime.CompilerServices;
using static tornevo.Core.ORM.Model.Invoice.Queries;
using CsvHelper;

namespace tornevo.Core.ORM.Model
{
	public partial class Invoice: ORMObjectCustomFieldsSave, ISupportCustomFields, ITimeValue
	{

		/// <summary>
		/// The ! only silences the nullability warning; it does not guard anything, so a TaxType
		/// with no value fails at runtime instead of giving a default enum.
		/// </summary>
		public tornevo.Core.TaxTypeEnum GetTaxType() => (tornevo.Core.TaxTypeEnum)TaxType !.Value;

		//für MyData
		public bool IsmyDATA()
		{
			if (this.IsCancel) return false;
			if (!this.InvoiceTypeMyData.HasValue) return false;
			// A credit is rejected only when vd and its IsCreditVoucherOf are both present and the
			// credited voucher has no myDATA type; if either link is null the credit counts as
			// myDATA.
			if (this.IsCredit && null != vd && vd.IsCreditVoucherOf != null && !vd.IsCreditVoucherOf.MyDataInvoiceType.HasValue) return false;
			return true;
		}

		/// <summary>
		/// Primitive method to detect if the sending of the invoice has failed. 
		/// Uses only the property ObstructionCause and the existence of Uid and Mark
		/// </summary>
		/// <returns></returns>
		public ObstructionCauseEnum IsTransmissionFailed()
		{
			// A stored cause other than None wins at once, so a cause set earlier is never
			// recomputed here.
			if (ObstructionCause != null && ObstructionCause.Value != ObstructionCauseEnum.None) 
				return ObstructionCause.Value;
			// A UID with no positive mark means the invoice was identified but got no mark; this
			// counts as a provider failure only when a provider URL resolves. Note that
			// GetProviderUrl may load signing records first, and the assignment changes the
			// invoice's state.
			if (!string.IsNullOrEmpty(UidmyData) && !(MarkmyDataLong > 0) && GetProviderUrl() != null )
			  ObstructionCause = ObstructionCauseEnum.Failure_Provider_IARP;
			// With no stored cause and no detected failure, this returns the enum's default value.
			return ObstructionCause.GetValueOrDefault();
		}

		/// <summary>
		/// Human readable string for the existence or not of a signature for this invoice.
		/// Validity may be checked too, if the content exists 
		/// </summary>
		public string MyDataStatusIconCaption => ArrayExtensions.TupleExtensions.ToArray(MyDataStatus()).ToText("  ").Trim();

		/// <summary>
		/// Human readable string responsive to the existence or not of a proper signature for this invoice
		/// </summary>
		public string MyDataStatusCaption => MyDataStatus().informative;

		/// <summary>
		/// Human readable string responsive to the existence or not of the signature variables.
		/// </summary>
		public (string wax_symbol, string informative) MyDataStatus()
		{
			// The result is computed once and cached in mydatastatus, keyed on informative being
			// null, so later changes to MarkmyData or CancellationMark are not reflected until
			// that field is cleared.
			if (mydatastatus.informative == null)
				mydatastatus = InvoicesDocDataObject.MyDataStatus(InvoicesDocDataObject.GetMyDataStatus(MarkmyData, CancellationMark));
			return mydatastatus;
		}

		/// <summary>
		/// Informs if the type of the vouchertype (for example restrictions), its state, and the fact that the invoice has not been signed, 
		/// do not permit accessing AADE services.
		/// Therefore, if this method does not return MyDataSupported.Ready, there is no meaning to call any method related to MyData functions
		/// </summary>
		/// <returns></returns>
		public MyDataSupported MyDataInvoiceStatus()
		{
			// The order of checks matters. A cancel that is not yet final, or has Code <= 0
			// (InitValues sets -1), returns NotReady, because the IsCancel check comes only after
			// readiness.
			if (!InvoiceTypeMyData.HasValue || !SupportsmyDATA_1) return MyDataSupported.NotSupportedVoucherType;
			if (Code <= 0 || !IsFinal) return MyDataSupported.NotReady;
			if (IsCancel) return MyDataSupported.NotSupportedVoucherType;
			if (IsCredit && null != vd && vd.IsCreditVoucherOf != null && !vd.IsCreditVoucherOf.MyDataInvoiceType.HasValue) return MyDataSupported.NotSupportedVoucherType;
			return MyDataSupported.Ready;
		}

		// helper for creating UIDs
		public (string, DateTime, string, tornevo.Core.ORM.Model.myDATA.InvoiceType, string, string)? CollectUidValues(string series, MyDATAProviders? mydataProvider)
		{
			// Returns null for any invoice IsmyDATA rejects, and both UID and authentication code
			// then come back empty.
			if (!IsmyDATA() || !InvoiceTypeMyData.HasValue) return null;
			// The debug AFM is fetched for the given provider, but it replaces the real AFM only
			// when Configuration.define_admin_debuging is on and the lookup returned a value.
			var debugAFM = tornevo.Core.API.Invoices.GetAdminDebugOwnerAFM(true, mydataProvider);
			// For an owner-issued invoice both tuple items are GetOwner(), so customer here is the
			// owner. Otherwise it is the customer version of the counterparty.
			var (provider, customer) = GetIssuer();
			var afm = customer.AFM;
			if (tornevo.Core.Configuration.define_admin_debuging && debugAFM != null) afm = debugAFM;
			// The tuple order (AFM, date, branch id as text, myDATA type, series, IntCodeMydata)
			// is read positionally as Item1..Item6 by both callers below, so reordering it changes
			// every UID and code.
			return (
			afm,
			Date,
			customer.BranchId.ToString(),
			InvoiceTypeMyData.Value,
			series ?? SeriesMyDATA,
			IntCodeMydata
		);
		}

		/// <summary>
		/// Creates the UidmyData value of the invoice from AFM, date, provider branch, invoice type, series and serial numbers
		/// </summary>
		/// <returns>A string of 40 hex digits</returns>
		public string? CalculateUid(bool compute_sha1 = true, string series = null)
		{
			// GetActualProvider may trigger a load of signing records; its provider feeds only the
			// debug AFM lookup.
			var d = CollectUidValues(series, GetActualProvider()?.Provider);
			if (!d.HasValue) return null;
			return tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject.CalculateUid(d!.Value.Item1, d!.Value.Item2,
				d!.Value.Item3, d!.Value.Item4, d!.Value.Item5, d!.Value.Item6, compute_sha1);
		}

		/// <summary>
		/// Create the Authentication Code of the invoice.
		/// </summary>
		public (string code, string description) CalculateAuthenticationCode(bool compute_sha1 = true, string series = null)
		{
			var d = CollectUidValues(series, GetActualProvider()?.Provider);
			if (!d.HasValue) return (null, null);
			// Besides the six identity values, this adds the mark, the net and the after-tax
			// totals rounded with InvDocRounding, and the country/AFM code from CustomerFK (not
			// from GetIssuer).
			return InvoicesDocDataObject.CalculateAuthenticationCode(d!.Value.Item1, d!.Value.Item2, d!.Value.Item3, d!.Value.Item4, d!.Value.Item5, d!.Value.Item6,
				MarkmyData, API.Invoices.InvDocRounding(TotalNet), API.Invoices.InvDocRounding(TotalAfterDTax), CustomerFK.CountryCode_AFM, compute_sha1);
		}

		// This does not save a record to DB
		public InvoicesDocDataObject CreateInvoiceDocObject() =>
			new(new(),
				null,
				null,
				SigningMyDataMark,
				SigningMyDataCancel,
				SigningMyDataLatest,
				this,
				CancelRelative,
				null,
				ClassificationMarkmyData
			);

		/// <summary>
		/// Initializes default or empty values to properties
		/// </summary>
		public void InitValues()
		{
			// Code -1 marks the invoice as unsaved; MyDataInvoiceStatus treats Code <= 0 as
			// NotReady.
			Code = -1;
			VersionId = 0;
			ResetAuditProperties();
			ResetVoucherType();
			// Relatives are reset before GetRelatives reloads them, so no relation from earlier
			// state is kept.
			ResetRelatives();
			GetRelatives(true, true, true);
			SetB2GFields();
			FlowStep = Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_DRAFT");
			InvoiceGUID = NewGuid();
			// Manual numbering starts from "000000"; automatic numbering gets "*" until a code is
			// assigned.
			InternalCode = (Manual ? "000000" : "*");
			Signing = null;
			SigningMyData = null;
			// Both the backing field and the property are cleared. The myDATA fields below are
			// wiped too, so IsTransmissionFailed and GetActualProvider find no leftover mark, UID
			// or signing data.
			_ObstructionCause = null;
			ObstructionCause = null;
			MarkmyData = null;
			UidmyData = null;
			SigningMyDataCodeLatest = null;
			SigningPaymentMethodCodeLatest = null;
			SigningPayments = null;
			SigningMyData = null;
			ClassificationMarkmyData = null;
			ReverseDeliveryNotePurpose = null;
		}

		/// <summary>
		/// The owner has no separate version lookup here, so both items are the same GetOwner()
		/// result.
		/// </summary>
		private (Individual, Individual) owner_versions => (GetOwner(), GetOwner());
		/// <summary>
		/// Counterparty pair: the customer record, then its stored version.
		/// </summary>
		private (Individual, Individual) otherpart_versions => (GetCustomerFK(), GetCustomerVersion());

		/// <summary>
		/// Information if the other side of the invoice has a different registration on is own
		/// than the one with which we register any received invoice 
		/// </summary>

		public bool IsOtherMyDATAProvider => tornevo.Core.API.Invoices.IsOtherMyDATAProvider(VType) == null;

		/// <summary>
		/// Issuer side: the owner pair when the owner issued the invoice, otherwise the
		/// counterparty pair.
		/// </summary>
		internal (Individual, Individual) GetIssuer() =>
		IssuedByOwner() ?
		owner_versions :
		(otherpart_versions);


		/// <summary>
		/// The other-side data of the invoice, depending if is an incomimg or outgoing
		/// </summary>
		/// <returns>Returns the provider and customer in the first and second item of the tuple respectfully</returns>
		public (Individual who_issued, Individual who_received) GetCounterPart()
		{
			// The mirror of GetIssuer: it returns the pair for the side that did not issue the
			// invoice.
			return (!IssuedByOwner() ?
					owner_versions :
					otherpart_versions);
		}

		/// <summary>
		/// Normalises an internal code. For example "  000120 " becomes "120", and "0000" or a
		/// blank string becomes "0", because All is true on an empty sequence; a null argument
		/// throws on Trim.
		/// </summary>
		public static string TrimIntCode(string intcode)
		{
			intcode = intcode.Trim();
			if (intcode.All(x => x == '0')) return "0";
			return intcode.TrimStart('0', ' ');
		}

		internal string GetNextInvoiceCode(string value, bool use_nostart)
		{
			var vt = GetVoucherType();
			var seriescode = VoucherTypeSeriesCode;
			// The query leaves out this invoice's own Code, so re-numbering an invoice does not
			// count its current code.
			var sql = Queries.NextInternalCode(tornevo.Core.Configuration.conn, Configuration2.data.FinalStep, vt.Code, seriescode, Code);
			string nextvalue = ConnSql.CalculateNextEntry(value, sql, "invi_intcode");
			string nostart = vt.GetStartNumber(seriescode);
			// A blank start number from the series falls back to
			// VoucherTypeSeries.InitStartNumber.
			if (string.IsNullOrWhiteSpace(nostart)) nostart = VoucherTypeSeries.InitStartNumber;
			if (use_nostart && null != nostart)
			{
				// Both values are zero-padded to the same length so that string comparison works
				// like numeric comparison. Example: nostart "100" and nextvalue "57" compare as
				// "100" and "057", so "100" is returned; with nextvalue "101" the result is "101".
				int padleftlen = Math.Max(nostart.Length, nextvalue.Length);
				//Do not accept values equal or less to nostart
				if (0 <= nostart.PadLeft(padleftlen, '0').CompareTo(nextvalue.PadLeft(padleftlen, '0'))) return nostart;
			}
			return nextvalue;
		}

		/// <summary>
		/// A missing voucher type counts as not common.
		/// </summary>
		public bool IsCommon(VoucherTypeCommon vtcommon) => GetVoucherType()?.IsCommon(vtcommon) ?? false;

		internal string GetInvoiceShortNameWithMydataCode() => GetInvoiceShortName(false, true, true, null, true, false);

		public NotifySendMethod? DecideSendMethod()
		{
			//Monada apostolis
			NotifySendMethod? sendMethod = null;
			// A send method is chosen only when vt.ShowCustomer is true; otherwise, and when there
			// is no customer, the result is null.
			if (vt.ShowCustomer)
			{
				Individual customer = GetCustomerFK();
				if (customer != null)
				{
					sendMethod = MyDataUtils.GetSendMethod(customer.SendMethod);
					// Retail customers never get an email-based method; it is replaced by Archive.
					if (customer.IsRetailCustomer && MyDataUtils.RequiresEmail(sendMethod.Value))
						sendMethod = NotifySendMethod.Archive;   //No emails on retail
				}
			}
			return sendMethod;
		}

		public ProviderAttribute GetActualProvider()
		{
			// && binds tighter than ||. Signing data is loaded when a mark exists without its mark
			// signing, or when a UID exists without the signing list.
			if (MarkmyData != null && SigningMyDataMark == null || UidmyData != null && SigningMyData == null)
				LoadInvoiceSigningMyData(null,
					(InvRequestKind.myDATA_SendInvoices, MarkmyData));
			// The mark signing's provider is preferred; otherwise the first entry of SigningMyData
			// is used. When neither exists the result is null.
			var markprovider =  SigningMyDataMark?.GetProvider() ?? SigningMyData?.FirstOrDefault()?.GetProvider();
			ProviderAttribute prov = null;
			if (markprovider != null) prov = ProviderAttribute.GetInfo(markprovider.Value);
			return prov; 
		}

		public string GetProviderUrl(StageEnum? stageKind = null)
		{
			// The URL comes from the same source order as GetActualProvider, the mark signing
			// first, and is null when neither record exists.
			var markprovider = GetActualProvider()?.Provider;
			var s =
				 SigningMyDataMark?.GetProviderUrl(markprovider, stageKind) ??
				 SigningMyData?.FirstOrDefault()?.GetProviderUrl(markprovider, stageKind);
			return s;
		}

		/// <summary>
		/// Cached payment summaries, filled by GetPaymentsInfo and PaymentsPOSInfo and refreshed
		/// only when their reload argument is true or the cache is null.
		/// </summary>
		public Dictionary<PaymentMethodTypesEnum, PaymentInfo> PaymentsSummary { get; set; }
		public PaymentPOSSummary POSSummary { get; set; }

		/// <summary>
		/// Each B2G property maps to an invoice column for the Mydata API provider and carries an
		/// English and a Greek caption.
		/// </summary>
		[tornevo.Core.ORM.Model.Attributes.Common("B2G contract identifier", "Αναγνωριστικό σύμβασης B2G")]
		[ModelAttributes(Field = "invi_contract_id", ApiProvider = APIProviderEnum.Mydata)]
		public string? B2G_ContractIdentifier { get; set; }

		[tornevo.Core.ORM.Model.Attributes.Common("B2G budget type", "Τύπος προϋπολογισμού B2G")]
		[ModelAttributes(Field = "invi_budget_type", ApiProvider = APIProviderEnum.Mydata)]
		public tornevo.Core.API.mydata.Providers.BudgetType? B2G_BudgetType { get; set; }

		[tornevo.Core.ORM.Model.Attributes.Common("B2G budget identifier", "Αναγνωριστικό προϋπολογισμού B2G")]
		[ModelAttributes(Field = "invi_budget_id", ApiProvider = APIProviderEnum.Mydata)]
		public string? B2G_BudgetIdentifier { get; set; }

		[tornevo.Core.ORM.Model.Attributes.Common("B2G buyer reference", "Αναφορά αγοραστή B2G")]
		[ModelAttributes(Field = "invi_publish_buyerref", ApiProvider = APIProviderEnum.Mydata)]
		public string? B2G_BuyerReference { get; set; }
		/// <summary>
		/// Unlike the strings above, this has no ModelAttributes column mapping;
		/// BuildBT10BuyerReference assigns it.
		/// </summary>
		public InvoiceReferenceData? B2G_InvoiceReferenceData { get; set; }

		public string BuildBT10BuyerReference(InvoiceReferenceData referenceData)
		{
			// Besides returning the reference string, the method stores referenceData on the
			// invoice; a null argument throws before anything changes.
			if (referenceData == null)
				throw new ArgumentNullException(nameof(referenceData));
			B2G_InvoiceReferenceData = referenceData;
			return referenceData.BuildReferenceString();
		}

		/// <summary>
		/// Sets both B2G_InvoiceReferenceData and the built string in B2G_BuyerReference.
		/// </summary>
		public void SetBT10BuyerReference(InvoiceReferenceData referenceData) => B2G_BuyerReference = BuildBT10BuyerReference(referenceData);

		public Dictionary<PaymentMethodTypesEnum, PaymentInfo> GetPaymentsInfo(bool reload)
		{
			// The non-short-circuit | evaluates both operands; payments load when absent or when
			// reload is requested.
			if (Payments == null | reload) LoadPayments();
			if (Payments != null && Payments.Any())
			{
				// The POS summary is refreshed with the same reload flag, so both caches stay in
				// step.
				PaymentsPOSInfo(reload);
				if (reload || PaymentsSummary == null)
				{
					// Amounts are summed per mapped payment method type. For example, payments of
					// 10 and 5 that map to one type and 20 that maps to another give two entries,
					// 15 and 20.
					PaymentsSummary = Payments.GroupBy(x => POSPaymentTypes.ToPaymentMethodType(x.PaymentMethod))
						.ToDictionary(x => x.Key, x => new PaymentInfo(
								x.Key, 0, x.Sum(p => p.Amount), 0));
				}
			}
			// With no payments the previously cached value is returned, which may be null.
			return PaymentsSummary;
		}

		public PaymentPOSSummary PaymentsPOSInfo(bool reload = false)
		{
			if (Payments == null | reload) LoadPayments();
			if (Payments != null && Payments.Any())
			{
				var posType = PaymentMethodTypesEnum.PAYMENT_TYPE_POS;
				if (reload || POSSummary == null)
				{
					// If no POS payments are found, POSSummary is not assigned, so any earlier
					// summary stays even on reload.
					var posPayments = API.Invoices.GetPaymentsByType(Payments, posType, true);
					if (posPayments != null && posPayments.Any())
						POSSummary = new PaymentPOSSummary(posPayments, posType);
				}
			}
			return POSSummary;
		}

		//For data processing
		private InvoiceCalculator CalculationService { get; set; }
		public InvoiceCalculator GetCalculatorService(InvoiceCalculationsUse? usage = null, bool forceInit = false)
		{
			// The calculator is built once; usage (TestOnly by default) is ignored on later calls
			// unless forceInit is true.
			if (CalculationService == null | forceInit)
				CalculationService = new InvoiceCalculator(usage ?? InvoiceCalculationsUse.TestOnly, InvoicingValuesCreator.AllDefaultValuesList);
			return CalculationService;
		}

		/// <summary>
		/// Reuses the cached POS summary and gives 0 when there is none.
		/// </summary>
		public decimal PendingPOSAmount() { PaymentsPOSInfo(false); return POSSummary?.amount_pending ?? 0; }

		private static CustomField customfield_CustomerAmount = null;

		/// <summary>
		/// Greek captions for each B2G budget type. A lookup with a null key throws
		/// ArgumentNullException, since Dictionary rejects null keys.
		/// </summary>
		public static Dictionary<tornevo.Core.API.mydata.Providers.BudgetType?, string> BudgetTypeMap = new Dictionary<tornevo.Core.API.mydata.Providers.BudgetType?, string>()
		{
			{ tornevo.Core.API.mydata.Providers.BudgetType.RegularBudget, "Τακτικός προϋπολογισμός" },
			{ tornevo.Core.API.mydata.Providers.BudgetType.EPDE, "Πρόγραμμα δημοσίων επενδύσεων (e-ΠΔΕ)" },
			{ tornevo.Core.API.mydata.Providers.BudgetType.OtherBudget, "Λοιποί προϋπολογισμοί" }
		};

		/// <summary>
		/// Static SQL text builders for invoice listings, relative-invoice chains and internal code
		/// numbering.
		/// </summary>
		public static class Queries
		{

			/// <summary>
			/// Signing kinds treated as invoice-document submissions in the ISMark join of
			/// GetInvoicesForMyData.
			/// </summary>
			static int[] InvSignKind_myDATA_InvoiceDoc = new int[] { 10, 150, 300 };

			/// <summary>
			/// The single signing kind used for the cancel-mark join.
			/// </summary>
			static int InvSignKind_myDATA_CancelInvoice = 20;

			/// <summary>
			/// Relation types used by AllRelativesOfInit when the caller passes none.
			/// </summary>
			public static int[] AllTransformCodes = new int[] { 1, 2, 3, 5 };

			/// <summary>
			/// The list ends without a trailing comma; GetInvoicesForMyData starts its extra
			/// columns with one.
			/// </summary>
			static string invoicescommon_select = @"SELECT  vtyp_code, 
            I.invi_code,
            I.versionid,
            cust_code,
            invi_date,
            invi_signdate,
            invi_type,
            invi_variationtype,
            invi_specialcategory,
            flst_code,
            vtse_code,
            invi_manual,
            invi_intcode,
            invi_cust_isindividual,
            invi_cust_name,
            invi_cust_lastname,
            invi_cust_firstname,
            invi_cust_branch_id,
            invi_cust_address,
            invi_cust_area,
            invi_cust_zip,
            invi_cntr_iso3166_2,
            invi_cust_afm,
            invi_totalafterdtax,
            invi_issales,
            sale_code,
            invi_shippingpurpose,
            invi_isnotdeliverynote,
            invi_appversion,
            invi_opt_cust_version_id,
            invi_mydata_uid,
            invi_mydata_mark,
            invi_mydata_classmark,
            invi_taxtype,
            invi_email_date,
            cntr_code_dispatch,
            cntr_code_vat,
            RIC.invi_code as rel_inv,
            RIC.invr_type as rel_inv_type,
            RIC.invr_hasmore as rel_inv_hasmore,
            RIO.invi_code as rel_inv_other,
            RIO.invr_type as rel_inv_type_other,
            RIO.invr_hasmore as rel_inv_hasmore_other,
            ri_init.invi_code2 as rel_inv_init,
            ri_init.invr_type as rel_inv_init_type,
            invi_rel_multiple,
            -- invi_billto,
            invi_net,
            invi_totaltax,
            invi_totalwithheldamount,
            invi_totalfeesamount,
            invi_totalothertaxesamount,
            invi_totalstampdutyamount,
            invi_totaldeductionsamount,
            invi_totalwithheldamount_customer,
            invi_totalextraamount_customer,
            invi_totalafterdtax_customer,
            invi_totaldeductionsamount_customer,
            invi_totalstampdutyamount_customer,
            invi_obstruction_cause

";

			/// <summary>
			/// RIC and RIO pick the latest visible final relation where this invoice is the target
			/// (types &lt;= 3 and type 5). ri_init joins only when exactly one such relation starts
			/// from this invoice, so with several the rel_inv_init columns are null.
			/// </summary>
			static string invoicescommon_fromjoin = @"
FROM        [Invoices] as I
JOIN        [VoucherTypes] as VT
ON          VT.lval_code = I.invi_type 
LEFT JOIN   [RelativeInvoices] as RIC
            /* the latest cancel or credit */
ON          i.invi_code = RIC.invi_code2
AND         RIC.invr_type <= 3
AND         RIC.invr_visible = 1
AND         RIC.invr_islatestfinal = 1
LEFT JOIN   [RelativeInvoices] as RIO
            /* the latest from other relatives (except credit or cancel) */
ON          i.invi_code = RIO.invi_code2
AND         RIO.invr_type = 5
AND         RIO.invr_visible = 1
AND         RIO.invr_islatestfinal = 1
LEFT JOIN   [RelativeInvoices] as ri_init
            /* join if only one init record */
ON          (1) IN 
  (SELECT     COUNT(*)  
  FROM        [RelativeInvoices] as r_init_count 
  WHERE       i.invi_code = r_init_count.invi_code
  AND         r_init_count.invr_visible = 1
  AND         r_init_count.invr_islatestfinal = 1)
AND         i.invi_code = ri_init.invi_code
AND         ri_init.invr_visible = 1 
AND         ri_init.invr_islatestfinal = 1";

			static string invoicescommon_where = @"
WHERE       invi_visible = 1";


			/// <summary>
			/// Returns an empty group-by; callers pass the pieces to GetInvoicesQuery with their
			/// own order-by.
			/// </summary>
			public static (string select, string fromjoin, string where, string groupby)
				GetInvoicesOfVoucherType()
			{

				return (
				invoicescommon_select,
				invoicescommon_fromjoin,
				invoicescommon_where, "");
			}

			public static string GetInvoicesQuery(
				string select,
				string fromjoin,
				string where,
				string groupby,
				string orderby)
			{
				// Plain concatenation: each fragment must carry its own leading whitespace, and
				// orderby must include the ORDER BY keywords.
				return select + fromjoin + where + groupby + orderby;
			}

			public static (string select, string fromjoin, string where, string groupby)
				GetInvoicesForMyData()
			{
				// The cancel request text is selected as NULL. The added WHERE drops any invoice
				// whose mark or cancel mark is set (not '0') but has no signing row whose
				// insi_sign equals it.
				return (
				invoicescommon_select + @"
      ,
     ISMarkJoin.insi_request_text,
     ISMarkJoin.insi_response_text,
     ISMark.insi_status,
     ISMark.insi_code,
     IsMark.insi_kind,
     ISMarkJoin.insi_request_version,
     ISMarkJoin.insi_response_version,
     ISMark.insi_signdate,
     ISMarkJoin.insi_sign,
     ISMarkJoin.insi_sign2,

      I.invi_mydata_cancelmark,
      NULL as insi_request_text_mydata_cancel,
      ISCancelMarkJoin.insi_response_text as insi_response_text_mydata_cancel,
      ISCancelMark.insi_status as insi_status_mydata_cancel,
      ISCancelMark.insi_code as insi_code_mydata_cancel,
      ISCancelMarkJoin.insi_request_version as insi_request_version_mydata_cancel,
      ISCancelMarkJoin.insi_response_version as insi_response_version_mydata_cancel,
      ISCancelMark.insi_signdate as insi_signdate_mydata_cancel,
      ISCancelMarkJoin.insi_sign as insi_sign_mydata_cancel,
      ISCancelMarkJoin.insi_mydata_mark_concerned as insi_mydata_mark_concerned_mydata_cancel,

      I.insi_code_mydata_latest,
      ISLatest.insi_response_text as insi_response_text_mydata_latest,
      ISLatest.insi_status as insi_status_mydata_latest,
      ISLatest.insi_response_version as insi_response_version_mydata_latest,
      ISLatest.insi_kind as insi_kind_mydata_latest,
      ISLatest.insi_signdate as insi_signdate_mydata_latest  ",
			invoicescommon_fromjoin + $@"
LEFT JOIN   [InvoiceSigning] as ISLatest
ON          ISLatest.insi_code = I.insi_code_mydata_latest
LEFT JOIN   [InvoiceSigning] as ISMark
ON          I.invi_mydata_mark IS NOT NULL
AND         I.invi_mydata_mark <> '0'
AND         ISMark.insi_visible = 1
AND         ISMark.insi_kind in ({string.Join(',', InvSignKind_myDATA_InvoiceDoc)})
AND 	    ISMark.invi_code = I.invi_code
LEFT JOIN   [InvoiceSigning] as ISCancelMark
ON          I.invi_mydata_cancelmark IS NOT NULL
AND         I.invi_mydata_cancelmark <> '0'
AND         ISCancelMark.insi_visible = 1
AND         ISCancelMark.insi_kind = {InvSignKind_myDATA_CancelInvoice}
AND	    ISCancelMark.invi_code = I.invi_code
LEFT JOIN   [InvoiceSigning] as ISMarkJoin
ON	    ISMarkJoin.insi_code = ISMark.insi_code
AND         ISMarkJoin.insi_sign = I.invi_mydata_mark
LEFT JOIN   [InvoiceSigning] as ISCancelMarkJoin
ON	    ISCancelMarkJoin.insi_code = ISCancelMark.insi_code
AND         ISCancelMarkJoin.insi_sign = I.invi_mydata_cancelmark
",
				invoicescommon_where + @"
AND         (invi_mydata_cancelmark IS NULL 
OR	    invi_mydata_cancelmark = '0'
OR 	    invi_mydata_cancelmark = ISCancelMarkJoin.insi_sign)
AND	    (invi_mydata_mark IS NULL
OR          invi_mydata_mark = '0'
OR	    invi_mydata_mark = ISMarkJoin.insi_sign)
", "");
			}

			public static string AllRelativesOfInit(int? invoiceCode, (int min, int max)? invoiceCodeRange = null, bool onlythelatestfinal = false, int[] invr_types = null)
			{
				//if onlythelatestfinal=true must be in all the relatives lists as final
				string experimentalonlyfinal = onlythelatestfinal ? "" : "-- ";
				// A null or empty invr_types falls back to AllTransformCodes, giving "1,2,3,5".
				// The values are ints, so they are inserted into the SQL directly.
				string invr_types_values =
					string.Join(",", (invr_types != null && invr_types.Length > 0 ? invr_types : AllTransformCodes).SelectToArray(x => x.ToString()));
				// When onlythelatestfinal is false, the "-- " prefix turns the islatestfinal lines
				// into SQL comments. The optional code and range filters become null pieces, which
				// removempty drops.
				return tornevo.Core.API.Utils.TextUtils.ToTextLines(new string[]
				{
@$"
SELECT      ri.invr_code,
            ri.invi_code as rel_inv,
            ri_init.invi_code2 as rel_inv_init,
            ri.invr_date,
            ri.invr_islatestfinal,
            ri.invr_type as invr_type,
            ri_init.invr_type as invr_type_init,
            I.invi_code as invi_code_init
FROM        [invoices] as I
LEFT JOIN   [RelativeInvoices] as ri
ON              I.invi_code = ri.invi_code2 and 
                ri.invr_visible = 1 and 
                ri.invr_type in ({invr_types_values})
{experimentalonlyfinal} AND      ri.invr_islatestfinal = 1
LEFT JOIN    [RelativeInvoices] as ri_init 
ON              I.invi_code = ri_init.invi_code and
                ri_init.invr_visible = 1 and
                ri_init.invr_type in ({invr_types_values})
{experimentalonlyfinal} AND      ri_init.invr_islatestfinal = 1
WHERE           invi_visible = 1",
invoiceCode.HasValue?
$@"
AND             I.invi_code = {invoiceCode.Value} " : null,
invoiceCodeRange.HasValue ?
$@"
AND             I.invi_code >= {invoiceCodeRange.Value.min}
AND             I.invi_code <= {invoiceCodeRange.Value.max} " : null,
@"
ORDER BY      I.invi_code"
},
					removempty: true);
			}

			internal static string NextInternalCode(ConnBase c, int finalstepcode, int vouchertypeCode, int? vtse_code, int invi_code_exclude)
			{
				// LimitRecordsSQLText supplies the provider's top-1 prefix and suffix. Padding to
				// 12 digits orders codes numerically, so "99" sorts below "100". The doubled
				// braces emit a literal {0} before the LIKE wildcard.
				return $@"
SELECT      {c.LimitRecordsSQLText(1).Item1} 
            rtrim(invi_intcode) as invi_intcode, 
            ({(c.PadLeftText("0", 12, "invi_intcode"))}) as paddedcode 
FROM        [Invoices]
WHERE       invi_manual = 0
AND         invi_visible = 1 
AND         flst_code = {finalstepcode}
AND         invi_type = {vouchertypeCode}
AND         vtse_code {(vtse_code.HasValue ? ($" = {vtse_code}") : " IS NULL ")}
AND         rtrim(invi_intcode) like '{{0}}%'
AND         invi_code <> {invi_code_exclude}
ORDER BY    paddedcode desc
            {c.LimitRecordsSQLText(1).Item2}";
			}
		}
	}
}
