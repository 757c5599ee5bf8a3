/*
 * Drives an invoice grid for electronic invoice transmission. GetData loads final invoices of the
 * myDATA kind for a date range, batch-loads their payments and items, and turns each into an
 * InvoicesDocDataObject row, with detail levels for row types and request history. The constructor
 * declares columns, formats and in-place editors. InitAsync binds ribbon buttons whose enabled
 * state is recomputed from the selected rows after every selection change and reload. The send,
 * classify and cancel actions pair selected rows with their Invoice objects by code, pass them to
 * Invoices, show the outcome through ShowMyDataResults and reload. Static helpers ask for provider
 * or myDATA credentials in modal dialogs.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.LookAndFeel;
using DevExpress.XtraBars;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Designer;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.Utils;

using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Enums;

using alneria.Connectivity;


using tornevo.Core.Monitoring;
using DaltaVio.Mod.Registration;

using static tornevo.Core.Field;

using DevGridColumn = DevExpress.XtraGrid.Columns.GridColumn;

using ListView = tornevo.Core.ORM.ListViews.ListView;

using tornevo.Core.API;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.MyData;
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.ORM.Model.myDATA;
using DaltaVio.ORM;
using tornevo.Core.API.Utils;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Helpers;
using System.Drawing.Text;
using tornevo.Core.Registration;
using tornevo.Core.API.Utils.SimplifiedHTML;
using DevExpress.XtraPrintingLinks;
using DaltaVio.DX.Forms;
using alneria.ORM.Model;
using OptionsItem = alneria.ORM.Model.OptionsItem;
using DevExpress.Pdf;
using DevExpress.XtraPrinting.Export.Pdf;
using DevExpress.XtraExport;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.ProviderService.NSPs;

namespace DaltaVio.DX.Modules.Reports
{
	public partial class InvoiceDocReport : ListView_UI<InvoicesDocDataObject>, IListView_UITooltips
	{
		/// <summary>
		/// Both read Configuration on every access rather than caching it, so they always follow
		/// the connection and output sink that are current at the time of the call.
		/// </summary>
		alneria.Connectivity.ConnBase conn => Configuration.conn;
		IOut Out => Configuration.Out;

		/// <summary>
		/// Used when the application runs on a single-file connection, where there are no option
		/// items to edit. The modal form is disposed when the using block ends, after the dialog's
		/// values have been read. Returns null when the user cancels; otherwise returns a tuple of
		/// username then password.
		/// </summary>
		public static Tuple<string, string> GetCredentialsFromFile(Form parent)
		{
			// Owner is set before the user control opens so the modal form is tied to the calling
			// window. FixedSingle keeps the dialog from being resized.
			using (MySimpleForm f = MetaData.CreateModalForm())
			{
				f.FormBorderStyle = FormBorderStyle.FixedSingle;
				f.Focus();
				f.Owner = parent;
				var diag = MetaData.OpenUserControlInModal(typeof(AuthenticationDialog_myDATA), f.MyPanel, null, f) as AuthenticationDialog_myDATA;
				if (diag.Cancelled) return null;
				return new Tuple<string, string>(diag.Username, diag.Password);
			}
		}

		/// <summary>
		/// Fills the shared option-item dialog with the three myDATA option items (user id, API
		/// key, URL) and a description resource, so what the user types is edited straight into
		/// those items.
		/// </summary>
		public static Tuple<string, string> GetMyDATACredentialsFromDb(Form parent) => GetCredentialsFromDb(parent, Resource1.myDATA_CredentialsDescription, "https://player.vimeo.com/video/487858242",
			Configuration.options.GetItem(OptItems.MyData_Creds_UserId, false).Item,
			Configuration.options.GetItem(OptItems.MyData_Creds_ApiKey, false).Item,
			Configuration.options.GetItem(OptItems.MyData_Creds_Url, false).Item);

		/// <summary>The stored settings of an e-invoicing provider (Parochos or the e-welnevex provider).</summary>
		static Result GetProviderSettingsFromDb(MyDATAProviders provider) => provider == MyDATAProviders.Provider_ParochosGR
			? ParochosCredentials.GetParochosSettingsFromDb()
			: ProviderCredentials.GetProviderSettingsFromDb();

		/// <summary>Asks for a provider's credentials and keeps them in its option items.</summary>
		static Tuple<string, string> GetProviderCredentialsFromDb(MyDATAProviders provider, Form parent) => provider == MyDATAProviders.Provider_ParochosGR
			? GetCredentialsFromDb(parent, ParochosRequestDoc.CaptionStagingLabel(false, true), null,
				Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_UserId, false).Item,
				Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_ApiKey, false).Item,
				Configuration.options.GetItem(OptItems.MyDataProvider_Parochos_Creds_Url, false).Item)
			: GetCredentialsFromDb(parent, ProviderRequestDoc.NonProductionLabel(false, true), null,
				Configuration.options.GetItem(OptItems.MyDataProvider_tornevo_Creds_UserId, false).Item,
				Configuration.options.GetItem(OptItems.MyDataProvider_tornevo_Creds_ApiKey, false).Item,
				Configuration.options.GetItem(OptItems.MyDataProvider_tornevo_Creds_Url, false).Item);

		/// <summary>
		/// Looks up the four option items that the card-payment provider keeps under its enum
		/// value, plus the PaymentsNSPsAttribute on that value and its OtherDescription. The fifth
		/// item, the shopper reference, is returned as well, but CheckProviderCredentials discards
		/// it.
		/// </summary>
		public static (PaymentsNSPsAttribute attr, string desc, OptionsItemValue uname, OptionsItemValue pass, OptionsItemValue url, OptionsItemValue sellerinfo) GetOptoinsItemsForPaymentsNSPs(PaymentsNSPsEnum nspProvider)
		{
			var ops = Configuration2.options;
			var attr = nspProvider.GetEnumAttr<PaymentsNSPsAttribute, PaymentsNSPsEnum>();
			var desc = attr.OtherDescription;
			var opusername = ops.GetItem(nspProvider, OptCommonItems.PaymentsNSPUsername, false);
			var oppassword = ops.GetItem(nspProvider, OptCommonItems.PaymentsNSPPassword, false);
			var opurl = ops.GetItem(nspProvider, OptCommonItems.PaymentsNSPActualAPIURL, false);
			var opsellerinfo = ops.GetItem(nspProvider, OptCommonItems.PaymentsNSPShopperReference, false);
			return (attr, desc, opusername, oppassword, opurl, opsellerinfo);
		}

		/// <summary>
		/// Same modal pattern as GetCredentialsFromFile, but the dialog edits the three given
		/// option items and shows the description text. The last argument passed to the control is
		/// always true here. The result is null on cancel; otherwise it is username then password.
		/// </summary>
		public static Tuple<string, string> GetCredentialsFromDb(Form parent, string description, string descriptionurl, OptionsItem item_username, OptionsItem item_password, OptionsItem item_url)
		{
			using (MySimpleForm f = MetaData.CreateModalForm())
			{
				f.FormBorderStyle = FormBorderStyle.FixedSingle;
				f.Focus();
				f.Owner = parent;
				var diag = MetaData.OpenUserControlInModal(typeof(AuthenticationDialogOptionsItems), f.MyPanel, null, f, item_username, item_password, item_url, description, descriptionurl, true) as AuthenticationDialogOptionsItems;
				if (diag.Cancelled) return null;
				return new Tuple<string, string>(diag.Username, diag.Password);
			}
		}

		/// <summary>
		/// A variant for card-payment providers. optiontosave is passed through to the dialog, and
		/// the ISV-partner flag is taken from the provider attribute, with false when no attribute
		/// is given.
		/// </summary>
		public static Tuple<string, string> GetPOSPaymentsCredentialsFromDb(Form parent, string description, string descriptionurl, OptionsItem item_username, OptionsItem item_password, OptionsItem item_url, PaymentsNSPsAttribute payNsp, bool optiontosave = true)
		{
			using (MySimpleForm f = MetaData.CreateModalForm())
			{
				f.FormBorderStyle = FormBorderStyle.FixedSingle;
				f.Focus();
				f.Owner = parent;
				var diag = MetaData.OpenUserControlInModal(typeof(AuthenticationDialogPaymentsOptionsItems), f.MyPanel, null, f, item_username, item_password, item_url, description, descriptionurl, optiontosave, payNsp?.SupportsISVPartner ?? false) as AuthenticationDialogPaymentsOptionsItems;
				if (diag.Cancelled) return null;
				return new Tuple<string, string>(diag.Username, diag.Password);
			}
		}

		/// <summary>
		/// Builds the warning suffix for the report title. It is shown only when forced or when the
		/// API client's endpoint stage is Testing. For example, with the Testing stage and the
		/// Parochos provider the result is a leading space plus the bracketed staging label, passed
		/// through EmphasizeText with the warning style. The IAPR provider gets a label only when
		/// its stored settings are marked non-production, and any other provider yields an empty
		/// string.
		/// </summary>
		protected string CaptionNoticeForTitle(bool force = false)
		{
			bool show_credentials_notice = force || Configuration.APIClient?.EndpointInfo?.Stage == StageEnum.Testing;
			const string error = "@Warning";
			string txt = "";
			var provider = Invoices._UseMyDATAProvider;
			if (!show_credentials_notice)
			{
				return txt;
			}
			if (provider == MyDATAProviders.Provider_Welnevex) txt = $"[{ProviderRequestDoc.NonProductionLabel(true, true)}]";
			else if (provider == MyDATAProviders.Provider_ParochosGR) txt = $"[{ParochosRequestDoc.CaptionStagingLabel(true, true)}]";
			else if (provider == MyDATAProviders.Provider_IAPR && MyDataIsNonProduction()) txt = $"[{MyDataRequest.NonProductionLabel}]";
			else return "";
			return $" {txt.EmphasizeText(error)}";
		}

		/// <summary>
		/// The title is re-evaluated on each call, so a stage or provider change shows up in the
		/// title the next time it is read.
		/// </summary>
		public override string GetReportTitle() => Resource1.InvoiceDocReport + CaptionNoticeForTitle();

		/// <summary>
		/// Returns false when the settings cannot be loaded or hold no object, so a missing
		/// configuration never adds the non-production label.
		/// </summary>
		protected bool MyDataIsNonProduction()
		{
			var res = MyDataRequest.GetmyDATASettings();
			if (res.Finished && res.Object != null)
			{
				return res.Object.IsNonProduction;
			}
			return false;
		}

		protected override Result ValidateInit()
		{
			var res = base.ValidateInit();
			if (!res.Finished)
				return res;
			return res;
		}

		/// <summary>
		/// First rejects trial registrations. The dialog opens when forced, when the stored
		/// settings fail to load, or when they load without a UserId. Afterwards the settings are
		/// read again, because the dialog writes the values through the option items or the file.
		/// Only a failure of the latest settings read is merged into the result; a user who cancels
		/// is reflected only by that reread not happening.
		/// </summary>
		public static Result CheckMyDataCredentials(bool force_dialog)
		{
			var res = new Result();
			if (!res.Check(UserRegInfo.ValidateIfTrial()))
				return res;
			var mydatares = MyDataRequest.GetmyDATASettings();
			if (force_dialog || !mydatares.Finished || mydatares.Object?.UserId == null)
			{
				Log.WriteResult(mydatares);
				// Falls back to the main form when no top form is found, so the dialog always has
				// an owner.
				var f = FormUtils.GetTopForm() ?? _Program.mainFormNew;
				Tuple<string, string> credentials = null;
				// A single-file connection has no option items to edit, so the file-based dialog
				// is used there.
				if (Configuration.conn_singlefile != null)
					credentials = GetCredentialsFromFile(f);
				else
					credentials = GetMyDATACredentialsFromDb(f);
				if (credentials != null && !string.IsNullOrWhiteSpace(credentials.Item1) && !string.IsNullOrWhiteSpace(credentials.Item2))
				{
					mydatares = MyDataRequest.GetmyDATASettings();
					if (mydatares.Finished && ((ORMObject)mydatares.Object)?.UserId != null)
					{
					}
					else
					{
						Log.WriteResult(mydatares);
					}
				}
			}
			if (!mydatares.Finished)
				res.MergeItems(mydatares);
			return res;
		}

		/// <summary>
		/// The credentials of a card-payment provider: asked for when missing (or when forced) and put
		/// in the application's credential store; with saveToDb false they are not kept in the
		/// provider's option items.
		/// </summary>
		public static Result CheckProviderCredentials(bool force_dialog, PaymentsNSPsEnum nsp, bool saveToDb = true)
		{
			// Trial users are stopped before any dialog or store access.
			var res = new Result();
			if (!res.Check(UserRegInfo.ValidateIfTrial()))
				return res;
			// The stored credentials are reused unless the dialog is forced or loading them did
			// not finish.
			var stored = PaymentsProviderCredentials.GetProviderCredentialsFromDb(nsp, true);
			string userid = null, apikey = null;
			if (force_dialog || !stored.Finished)
			{
				var (attr, desc, uname, pass, url, _) = GetOptoinsItemsForPaymentsNSPs(nsp);
				var f = FormUtils.GetTopForm() ?? _Program.mainFormNew;
				// saveToDb becomes the dialog's optiontosave flag. Empty user or key input counts
				// as a cancel, and nothing is written to the store in that case.
				var credentials = GetPOSPaymentsCredentialsFromDb(f, desc, null, uname?.Item, pass?.Item, url?.Item, attr, saveToDb);
				if (credentials == null || string.IsNullOrWhiteSpace(credentials.Item1) || string.IsNullOrWhiteSpace(credentials.Item2))
				{
					res.UserCancelled = true;
					return res;
				}
				(userid, apikey) = (credentials.Item1, credentials.Item2);
			}
			else
				(userid, apikey) = (stored.Object.UserId, stored.Object.SecretKey);

			// The key is the enum value joined to the user id with a dash. For example, a provider
			// value P and user id u7 give the key P-u7. The stage follows the application's
			// testing-endpoint setting, and the result of the store write is merged into the
			// returned result.
			var creds = new PaymentsProviderCredentials(nsp, $"{nsp}-{userid}", userid, apikey,
				Configuration.APIClientTestingEndpoint ? StageEnum.Testing : StageEnum.Production, ServiceKindEnum.API);
			res.MergeItems(Configuration.AppCredentialsStore.Set(creds));
			return res;
		}

		/// <summary>
		/// Same flow as the myDATA check, but for an alternative e-invoicing provider. The provider
		/// must pass ValidateMyDATAProvider before anything else is checked.
		/// </summary>
		public static Result CheckProviderCredentials(bool force_dialog, MyDATAProviders provider)
		{
			var res = new Result();
			if (!res.Check(ValidateMyDATAProvider(provider)))
				return res;
			if (!res.Check(UserRegInfo.ValidateIfTrial()))
				return res;
			Result prov_settings_res = GetProviderSettingsFromDb(provider);
			// The settings object's type differs between providers, so UserId is read dynamically.
			// A settings load that finishes without a UserId still opens the dialog.
			if (force_dialog || !(prov_settings_res.Finished && prov_settings_res is IResultObject settingsobj && ((dynamic)settingsobj.GetObject())?.UserId != null))
			{
				Log.WriteResult(prov_settings_res);
				var f = FormUtils.GetTopForm() ?? _Program.mainFormNew;
				Tuple<string, string> credentials = GetProviderCredentialsFromDb(provider, f);
				if (credentials != null && !string.IsNullOrWhiteSpace(credentials.Item1) && !string.IsNullOrWhiteSpace(credentials.Item2))
				{
					// The settings are reread after the dialog because the dialog edited the
					// option items that this read uses.
					prov_settings_res = GetProviderSettingsFromDb(provider);
					if (prov_settings_res.Finished && prov_settings_res is IResultObject newsettingsobj && ((dynamic)newsettingsobj.GetObject())?.UserId != null)
					{
					}
					else
					{
						Log.WriteResult(prov_settings_res);
					}
				}
			}
			if (!prov_settings_res.Finished)
				res.MergeItems(prov_settings_res);
			return res;
		}

		/// <summary>
		/// A provider is valid when it carries an OtherProviderAttribute at all, enabled or not.
		/// Null means valid, and a ResultItem naming the provider means it is not.
		/// </summary>
		private static ResultItem ValidateMyDATAProvider(MyDATAProviders provider)
		{
			if (!GetAllOtherMyDATAProviders(false).Any(x => x == provider))
				return new ResultItem("Not valid Provider: " + provider.ToString());
			return null;
		}

		/// <summary>
		/// Get all MyDATAProviders with the current implementation (is other provider)
		/// </summary>
		public static List<MyDATAProviders> GetAllOtherMyDATAProviders(bool enabledOnly)
		{
			// Pairs each enum value with its OtherProviderAttribute and keeps the values that have
			// one. With enabledOnly set, a value is also kept only when IsEnabled is null and
			// EnabledForUsers is true.
			var list = EnumUtils.GetAllEnumAttrs<MyDATAProviders, OtherProviderAttribute>()
								.Where(x => x.Item2 != null)
								.Where(x => !enabledOnly || x.Item2.IsEnabled == null && x.Item2.EnabledForUsers)
								.SelectToList(x => x.Item1);
			return list;
		}

		/// <summary>
		/// Each entry is a list type, the column it edits, and the editor once it has been created.
		/// It starts empty, so the constructor loop and the DetailViewChanged loop act only on
		/// entries that are placed here.
		/// </summary>
		ValueTuple<MyDataListTypesEnum, string, RepositoryItemTreeListLookUpEdit>[] SameCategoryEditable = new ValueTuple<MyDataListTypesEnum, string, RepositoryItemTreeListLookUpEdit>[0];

		/// <summary>
		/// Template editor. Every lookup column gets its own clone of it, so each column can be
		/// bound to its own list of values.
		/// </summary>
		RepositoryItemTreeListLookUpEdit ri_mydatalov = null;

		protected FormButton fb_showonlypending = null;
		protected FormButton fb_sendinvoices = null;
		protected FormButton fb_sendclassifications = null;
		protected FormButton fb_cancelinvoices = null;
		protected FormButton fb_requestall = null;

		/// <summary>
		/// These buttons are never bound in this code. Their ribbon names are listed in
		/// HiddenBarItems so that they can be found and hidden.
		/// </summary>
		protected FormButton fb_showonlypendingfromothers = null;
		protected FormButton fb_sendclassificationsfromothers = null;
		protected FormButton fb_requestdocsfromothers = null;
		protected FormButton fb_cancelinvoicesexpenses = null;
		protected FormButton fb_sendinvoicesexpenses = null;

		/// <summary>
		/// Pairs a button with its ribbon name. The button part may be null until GetOtherBarItems
		/// resolves it by name.
		/// </summary>
		protected List<ValueTuple<FormButton, string>> HiddenBarItems = new List<(FormButton, string)>();
		internal InvoiceDocReport(DataEntityEnum dataEntity)
		{
			// When base initialisation failed, the rest of the setup is skipped and the report
			// keeps its defaults.
			if (!this.InitResult.Finished)
				return;

			// Sets a static text on InvoiceRowTypeObject, so it applies to every row-type object
			// in the process, not only the ones in this report.
			InvoiceRowTypeObject.ExtraAmount_BehaviourText = categ_behaviourtext;

			DefaultGridType = GridTypeEnum.Grid;
			DataEntity = dataEntity;
			GridEnabled = true;
			PivotEnabled = false;
			Name = dataEntity.ToString();
			IsGlobal = true;
			UseFullNameForColumnCaptions = true;

			// The top group is master-row data, and the lower groups belong to detail levels. The
			// format rules further down match on substrings of these names.
			Columns = new[]
			{
				//Master
				"master_uid",
				"master_statusicon",
				"master_status",
				"master_lastrequest",
				"master_markdate",
				"master_provider",
				"master_providersignature",
				"master_mark",
				"master_cancelmark",
				"master_cancelmarkdate",
				"master_transmissionfailure",
				"master_ormshortdesc",
				"master_invoiceType",
				"master_series",
				"master_aa",
				"master_issueDate",
				"master_invoiceVariationType",
				"master_counterPart_vatNumber",
				"master_counterPart_name",
				"master_totalNetValue",
				"master_totalVatAmount",
				"master_totalGrossValue",

				"vatNumber",
				"branch",
				"name",
				"address_street",
				"address_number",
				"address_postalCode",
				"address_city",
				"address_country",

				"invoiceHeader_invoiceType",
				"invoiceHeader_invoiceVariationType",
				"invoiceHeader_series",
				"invoiceHeader_aa",
				"invoiceHeader_issueDate",
				"invoiceHeader_dispatchDate",
				"invoiceHeader_dispatchTime",
				"invoiceHeader_movePurpose",
				"invoiceHeader_vehicleNumber",
				"invoiceHeader_exchangeRate",
				"invoiceHeader_correlatedInvoices",
				"invoiceHeader_selfPricing",
				"invoiceHeader_vatPaymentSuspension",
				"invoiceHeader_currency",

				"invoicerowtype_lineNumber",
				"invoicerowtype_incomeClassificationPair",
				"invoicerowtype_recType",
				"invoicerowtype_quantity",
				"invoicerowtype_measurementUnit",
				"invoicerowtype_notVAT195",
				"invoicerowtype_netValue",
				"invoicerowtype_vatCategory",
				"invoicerowtype_vatAmount",
				"invoicerowtype_vatExemptionCategory",
				"invoicerowtype_discountOption",
				"invoicerowtype_notVAT195",
				"invoicerowtype_withheldAmount",
				"invoicerowtype_withheldPercentCategory",
				"invoicerowtype_withheldSummary",
				"invoicerowtype_deductionsAmount",
				"invoicerowtype_otherTaxesAmount",
				"invoicerowtype_otherTaxesPercentCategory",
				"invoicerowtype_otherTaxesSummary",
				"invoicerowtype_feesAmount",
				"invoicerowtype_feesPercentCategory",
				"invoicerowtype_feesSummary",
				"invoicerowtype_stampDutyPercentCategory",
				"invoicerowtype_stampDutyAmount",
				"invoicerowtype_stampDutySummary",
				"invoicerowtype_invoiceDetailType",

				"invoicesummary_totalNetValue",
				"invoicesummary_totalVatAmount",
				"invoicesummary_totalWithheldAmount",
				"invoicesummary_totalFeesAmount",
				"invoicesummary_totalStampDutyAmount",
				"invoicesummary_totalOtherTaxesAmount",
				"invoicesummary_totalDeductionsAmount",
				"invoicesummary_totalGrossValue",

				"paymentmethoddetail_type",
				"paymentmethoddetail_amount",
				"paymentmethoddetail_info",

				"taxtotals_taxType",
				"taxtotals_taxCategory",
				"taxtotals_underlyingValue",
				"taxtotals_taxAmount",

				"incomeclass_classificationCategory",
				"incomeclass_classificationCategoryCode",
				"incomeclass_classificationType",
				"incomeclass_classificationTypeCode",
				"incomeclass_amount",

				//Detail
				"mydatarequest_kind",
				"mydatarequest_provider",
				"mydatarequest_providersignature",
				"mydatarequest_status",
				"mydatarequest_invoiceUid",
				"mydatarequest_batchUserId",
				"mydatarequest_batchStartedAt",
				"mydatarequest_mark",
				"mydatarequest_invoiceMark",
				"mydatarequest_classificationMark",
				"mydatarequest_cancellationMark",
				"mydatarequest_markconcerned",
				"mydatarequest_errorsText",
				"mydatarequest_requestData",
			};
			// These are merged back into Columns in InitAsync, so each one exists in the grid but
			// starts hidden. InitProvider can remove entries from this list.
			HiddenCollumns = new[]
			{
				//Hide the master columns
				"master_uid",
				"master_cancelmark",
				"master_cancelmarkdate",
				"master_series",
				"master_aa",
				"master_provider",
				"master_providersignature",
				"master_transmissionfailure",

				//Hide the detail columns
				"mydatarequest_invoiceMark",
				"master_lastrequest",

				// Hide detail -> InvoiceRowType columns

				"invoicerowtype_withheldAmount",
				"invoicerowtype_withheldPercentCategory",

				"invoicerowtype_feesAmount",
				"invoicerowtype_feesPercentCategory",

				"invoicerowtype_otherTaxesAmount",
				"invoicerowtype_otherTaxesPercentCategory",

				"invoicerowtype_stampDutyAmount",
				"invoicerowtype_stampDutyPercentCategory",

				"invoicerowtype_invoiceDetailType",
				"invoicerowtype_measurementUnit",
				"invoicerowtype_discountOption",
				// Hide detail -> InvoiceRowType columns ends

				// Hide detail -> aadebook_response columns
				"mydatarequest_batchId",
				// Hide detail -> aadebook_response columns ends
			};
			EnableRowSelection = RowSelectionKind.MultiRow;
			EnableMasterDetail = true;

			// Filtering and sorting are turned off for the grid as a whole; individual fields may
			// still set their own Sort flag.
			DisableGridFiltering = true;
			DisableGridSorting = true;

			Fields = new Dictionary<string, FieldView>();

			//Setup the custom fields
			var fields1 = Columns.Where(x => x.ToLower().Contains("date"))
								 .Select(x => new KeyValuePair<string, FieldView>(x, new FieldView {FormatInfo = dateonly}));
			var fields2 = Columns.Where(x => x.ToLower().Contains("time"))
								 .Select(x => new KeyValuePair<string, FieldView>(x, new FieldView {FormatInfo = timeonly}));
			var fields3 = Columns.Where(x => x.ToLower().Contains("amount"))
								 .Select(x => new KeyValuePair<string, FieldView>(x, new FieldView {FormatInfo = decimaltwo_five, GroupFooter = (x.ToLower().Contains("summary") ? DevExpress.Data.SummaryItemType.None : DevExpress.Data.SummaryItemType.Sum, null)}));
			var fields4 = Columns.Where(x => x.ToLower().Contains("value"))
								 .Select(x => new KeyValuePair<string, FieldView>(x, new FieldView {FormatInfo = decimaltwo_five, GroupFooter = (x.ToLower().Contains("summary") ? DevExpress.Data.SummaryItemType.None : DevExpress.Data.SummaryItemType.Sum, null)}));
			foreach (var field in fields1.Union(fields2).Union(fields3).Union(fields4))
			{
				Fields.Add(field.Key, field.Value);
			}
			// batchStartedAt contains none of the four words, so it gets the full date-time format
			// here without a key clash.
			Fields.Add("mydatarequest_batchStartedAt", new FieldView {FormatInfo = datetime});

			//Setup the status icon
			var repositoryStatusIcon = new RepositoryItemHypertextLabel();

			Fields.Add("master_status", new FieldView());

			//Setup the icon for the status
			Fields.Add("master_statusicon", new FieldView {FixedWidth = 40, AllowHtml = true});
			Fields.Add("master_lastrequest", new FieldView { AllowHtml = true });

			// These columns carry formatted text, so each is centred, wrapped to several lines and
			// allowed to render HTML.
			var AllowHtmls = new[] { "master_invoiceType", "mydatarequest_errorsText", "invoicerowtype_withheldSummary", "invoicerowtype_otherTaxesSummary", "invoicerowtype_feesSummary", "invoiceHeader_invoiceType", "paymentmethoddetail_info" };
			foreach (var x in AllowHtmls)
			{
				FieldView f = GetFieldView(x);
				f.HAligh = HAlign.Center;
				f.Multiline = true;
				f.AllowHtml = true;
			}
			GetFieldView("paymentmethoddetail_info").Editable = true;

			var fv3 = GetFieldView("invoiceHeader_vatPaymentSuspension");
			if (fv3 != null)
			{
				// The suspension flag is shown as an editable custom-style check box instead of
				// plain text.
				fv3.RepositoryItem = FieldView_UI.NewCheckEdit(CheckBoxStyle.Custom);
				fv3.Editable = true;
			}

			GetFieldView("invoicerowtype_notVAT195").Editable = true;
			var fv4 = GetFieldView("invoicerowtype_notVAT195");
			if (fv4 != null)
			{
				fv4.Editable = true;
				fv4.RepositoryItem = FieldView_UI.NewCheckEdit(CheckBoxStyle.Custom);
			}

			// The counterpart name and the address parts can be edited in place.
			GetFieldView("name").Editable = true;
			var others = new[] { "address_street", "address_number", "address_postalCode", "address_city", "address_country" };
			foreach (var other in others)
				GetFieldView(other).Editable = true;

			// Cloned from the shared hypertext label so that the handler is attached only to this
			// column's editor. Removing it before adding keeps a single subscription. The link
			// value is a request uid that Rpi_download_OpenHyperlink resolves.
			var rpi_download = FieldView_UI.RI_HypertextLabel.Clone() as RepositoryItemHypertextLabel;
			rpi_download.OpenHyperlink -= Rpi_download_OpenHyperlink;
			rpi_download.OpenHyperlink += Rpi_download_OpenHyperlink;
			rpi_download.SingleClick = true;
			Fields.Add("mydatarequest_requestData", new FieldView { RepositoryItem = rpi_download, FixedWidth = 150, Editable = true });

			// Clicking a provider cell opens its link through OpenWebsite.
			var rpi_provider = FieldView_UI.RI_HypertextLabel.Clone() as RepositoryItemHypertextLabel;
			rpi_provider.OpenHyperlink -= OpenWebsite;
			rpi_provider.OpenHyperlink += OpenWebsite;
			rpi_provider.SingleClick = true;
			Fields.Add("master_provider", new FieldView { RepositoryItem = rpi_provider, FixedWidth = 150, Editable = true });

			Fields.Add("mydatarequest_mark", new FieldView { Sort = true, AllowHtml = true });

			ri_mydatalov = DXLookup.CreateMyDataRepositoryItem(false, false);

			// No invoice type is given here, so no list is bound yet.
			// SetupClassificationFieldForDetailView binds the allowed pairs when a row-type detail
			// view opens. AnyRow is passed as ApplyValueAllRows.
			var ri = SetupEditorForClassificationPair(null, MyDataListTypesEnum.IncomeClassPair, false, null);
			Fields.Add("invoicerowtype_incomeClassificationPair", new FieldView { RepositoryItem = ri, ApplyValueAllRows = RowPositionEnum.AnyRow, Editable = true });

			//Setup the tax category
			var ri_itemtaxcategory = ri_mydatalov.Clone() as RepositoryItemTreeListLookUpEdit;
			// The tax category list is bound at once and is not nullable. The Tag records the list
			// type for later lookups.
			LOVValue_UI<LOVValue>.BindLOV(ri_itemtaxcategory, GetLOVs(MyDataListTypesEnum.TaxCategory), null, "MyDataCode", false, "-", null);
			ri_itemtaxcategory.Tag = MyDataListTypesEnum.TaxCategory;
			Fields.Add("invoicerowtype_vatCategory", new FieldView { RepositoryItem = ri_itemtaxcategory });

			foreach (var cat in SameCategoryEditable)
			{
				EnableSameCategoryEditing(cat);
			}

			//Setup the tax exemption category
			var ri_taxexemptioncategory = ri_mydatalov.Clone() as RepositoryItemTreeListLookUpEdit;
			// The exemption column accepts an empty value, and the payment method column below
			// does not.
			BindMyDataEntityToTreeList("invoicerowtype_vatExemptionCategory", ri_taxexemptioncategory, MyDataListTypesEnum.VatExemption, true, RowPositionEnum.AnyRow);

			//Setup the payment method
			var ri_paymentmethod = ri_mydatalov.Clone() as RepositoryItemTreeListLookUpEdit;
			BindMyDataEntityToTreeList("paymentmethoddetail_type", ri_paymentmethod, MyDataListTypesEnum.PaymentMethod, false, RowPositionEnum.AnyRow);

			DefaultProperties = new Tuple<string, bool>[]
			{
				new Tuple<string, bool>("PivotRowGrandTotals", true),
				new Tuple<string, bool>("PivotRowTotals", false),
			};

			RibbonGroups = new[] { "report_rpg_mydata" };
			HideTotalsRibbonGroups = true;

			// UserConfirmEnum.Once is set for the view, and in-place editing is allowed while
			// adding and deleting rows is not.
			UserConfirm = UserConfirmEnum.Once;
			ShowGroupedColumns = true;

			EditabilityState = tornevo.Core.ORM.ListViews.EditabilityState.EditableInplace;
			AddDeleteState = false;

			// Runs last because it edits the HiddenCollumns set above.
			InitProvider();
		}
		
		private void InitProvider()
		{
			// When IsOtherMyDATAProvider returns null, the provider name and signature columns are
			// taken out of the hidden list so they are shown.
			bool is_mydata = Invoices.IsOtherMyDATAProvider(null) == null;
			if (is_mydata)
			{
				HiddenCollumns = HiddenCollumns.Except(new[] { "master_provider", "master_providersignature" }).ToArray();
			}
		}

		private void OpenWebsite(object sender, OpenHyperlinkEventArgs e)
		{
			// Handled is set even when there is no link, so the grid does no click handling of its
			// own.
			if (e.Link != null)
				tornevo.Core.API.Utils.ProcessUtils.ShowWebSite(e.Link);

			e.Handled = true;
		}

		/// <summary>
		/// The link text is a request uid. The grid data is searched for the invoice whose request
		/// list holds that uid, and then for the request itself. Any failure, including no row
		/// matching the uid, is caught and logged instead of raised.
		/// </summary>
		private void Rpi_download_OpenHyperlink(object sender, OpenHyperlinkEventArgs e)
		{
			try
			{
				string uniquecode = e.Link;
				var inv = (GridControl.DataSource as IEnumerable<InvoicesDocDataObject>).FirstOrDefault(x => x.MyDataRequestList?.Any(b => b.mydatarequest_uid == uniquecode) == true);
				var request = inv.MyDataRequestList.FirstOrDefault(x => x.mydatarequest_uid == uniquecode);
				OpenRequestData(request, uniquecode);
			}
			catch (Exception ex)
			{
				Log.Exc(ex);
			}
		}

		/// <summary>
		/// Serialises the sent request and then the received response as XML into one text file in
		/// the temp folder, named by the uid. StreamWriter overwrites an existing file of that
		/// name. A missing request or response part is skipped, and the file is then opened with
		/// the system's associated program.
		/// </summary>
		public static void OpenRequestData(MyDataRequestObject request, string uniquecode = null)
		{
			var sendedrequest = request.GetActualRequest();
			var receivedresponse = request.GetActualResponse();
			var reqkind = request.InvoiceRequestKind;

			string filename = Path.Combine(Configuration.app_temp_dir, (uniquecode ?? request.mydatarequest_uid) + ".txt");
			using (StreamWriter file = new StreamWriter(filename))
			{
				if (sendedrequest != null)
				{
					string text = XML.SerializeObject(sendedrequest, sendedrequest.GetType());
					file.WriteLine(text);
				}
				if (receivedresponse != null)
				{
					string text2 = XML.SerializeObject(receivedresponse, receivedresponse.GetType());
					file.WriteLine(text2);
				}
			}
			ProcessUtils.StartProcess(filename);
		}

		/// <summary>
		/// Binds the list of the given type with MyDataCode as the value member. A FieldView is
		/// created when the field has none, and the field is then made editable and centred.
		/// </summary>
		private void BindMyDataEntityToTreeList(string fieldname, RepositoryItemTreeListLookUpEdit ri_mydatalov, MyDataListTypesEnum listtype, bool isnullable, RowPositionEnum? applyvalueallrows = null)
		{
			LOVValue_UI<LOVValue>.BindLOV(ri_mydatalov, GetLOVs(listtype), null, "MyDataCode", isnullable, "-", null);
			ri_mydatalov.Tag = listtype;

			if (!Fields.ContainsKey(fieldname))
				Fields.Add(fieldname, new FieldView());
			var fi = Fields[fieldname];
			fi.RepositoryItem = ri_mydatalov;
			fi.Editable = true;
			fi.HAligh = HAlign.Center;
			fi.ApplyValueAllRows = applyvalueallrows;
		}

		/// <summary>
		/// Editors in a detail view open only when the master row is eligible or when
		/// FocusedEditorAlwaysEditable returns true. Everything else falls back to the base
		/// behaviour.
		/// </summary>
		internal override void view_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GridView view = sender as GridView;
			if (view.IsDetailView && !MasterRowEligibleForEditing(view) && !FocusedEditorAlwaysEditable(view))
			{
				e.Cancel = true;
			}
			else
				base.view_ShowingEditor(sender, e);
		}

		/// <summary>
		/// Either condition replaces base drawing with the disabled cell colours.
		/// </summary>
		internal override void view_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			GridView view = sender as GridView;
			if (view.IsDetailView && (!MasterRowEligibleForEditing(view) || EditorAlwaysEditable(e.Column.ColumnEdit)))
			{
				ListView_UI.SetDisabledCellColors(e.Appearance);
			}
			else
				base.view_CustomDrawCell(sender, e);
		}

		/// <summary>
		/// Determines if editing/move of the focused row in the detailview is eligible based on master row.
		/// </summary>
		protected override bool MasterRowEligibleForEditing(GridView detailview)
		{
			// A detail row can be edited when its master has no required action (undefined status)
			// or when the master is among the selected rows. For example, an unselected invoice
			// with any other status locks its detail rows.
			if (detailview.IsDetailView)
			{
				var invdoc = detailview.SourceRow as InvoicesDocDataObject;
				MyDataActionRequired stat = invdoc.GetMyDataStatus();
				if (stat != MyDataActionRequired.undefined && !SelectedObjectCodes.Contains(invdoc.Code))
					return false;
			}
			return true;
		}

		private List<LOVValue> GetLOVs(MyDataListTypesEnum listtype)
		{
			// Entries with no LOVValue get a default one, so the result has one value per stored
			// entry.
			return tornevo.Core.PersistentData.ObjectLists_MyData.GetLOVs(listtype).Select(x => x.LOVValue ?? x.CreateDefaultLOVValue()).ToList();
		}

		/// <summary>
		/// Hides the code and name columns and shows CustomField01 and CustomField02 as category
		/// and classification, with captions chosen by income or expense type. Both use a contains
		/// match in the auto-filter row. A null editor is created with a third argument of 2. The
		/// list is bound only when an invoice type is given.
		/// </summary>
		public static RepositoryItemTreeListLookUpEdit SetupEditorForClassificationPair(RepositoryItemTreeListLookUpEdit ri, MyDataListTypesEnum mydatatype, bool isnullable = false, InvoiceType? invoicetype = null)
		{
			if (ri == null)
				ri = DXLookup.CreateMyDataRepositoryItem(false, false, 2);

			ri.TreeList.Columns["MyDataCode"].Visible = false;
			ri.TreeList.Columns["Name"].Visible = false;

			ri.TreeList.OptionsFilter.AllowAutoFilterConditionChange = DefaultBoolean.False;
			ri.TreeList.OptionsView.ShowAutoFilterRow = true;

			TreeListColumn tlCategory = ri.TreeList.Columns["CustomField01"];
			tlCategory.Caption = mydatatype == MyDataListTypesEnum.IncomeClassPair ? tornevo.Core.API.Resource1.InvoiceDocReportSalesinvoicerowtype_incomeClassificationCategory : tornevo.Core.API.Resource1.InvoiceDocReportSalesinvoicerowtype_expensesClassificationCategory;
			tlCategory.OptionsFilter.AutoFilterCondition = DevExpress.XtraTreeList.Columns.AutoFilterCondition.Contains;
			tlCategory.Visible = true;

			TreeListColumn tlDescription = ri.TreeList.Columns["CustomField02"];
			tlDescription.Caption = mydatatype == MyDataListTypesEnum.IncomeClassPair ? tornevo.Core.API.Resource1.InvoiceDocReportSalesinvoicerowtype_incomeClassification : tornevo.Core.API.Resource1.InvoiceDocReportSalesinvoicerowtype_expensesClassification;
			tlDescription.OptionsFilter.AutoFilterCondition = DevExpress.XtraTreeList.Columns.AutoFilterCondition.Contains;
			tlDescription.Visible = true;

			if (invoicetype.HasValue)
			{
				LOVValue_UI<LOVValue>.BindLOV(ri, GetLOVsFromClassificationPair(mydatatype, invoicetype.Value), null, "MyDataCode", isnullable, "-", null);
				ri.Tag = mydatatype;
			}

			return ri;
		}

		protected RepositoryItemTreeListLookUpEdit SetupEditorForClassification(RepositoryItemTreeListLookUpEdit ri, MyDataListTypesEnum mydatatype, bool isnullable, InvoiceType? invoicetype)
		{
			// Binding and filtering happen only when an invoice type is known; without one, the
			// editor is returned unbound.
			if (ri == null)
				ri = DXLookup.CreateMyDataRepositoryItem(false, false);
			{
				if (invoicetype.HasValue)
				{
					LOVValue_UI<LOVValue>.BindLOV(ri, GetLOVs(mydatatype), null, "MyDataCode", isnullable, "-", null);
					ri.Tag = mydatatype;

					var rows = ri.DataSource as List<LOVValue>;

					// IncomeClassCategory keeps the Invoice entity, the same as the default; the
					// other three list types map to their classification entities.
					EntityEnum entity = EntityEnum.Invoice;
					if (mydatatype == MyDataListTypesEnum.IncomeClassCategory)
						entity = EntityEnum.Invoice;
					else if (mydatatype == MyDataListTypesEnum.IncomeClassType)
						entity = EntityEnum.IncomeClassificationType;
					else if (mydatatype == MyDataListTypesEnum.ExpensesClassCategory)
						entity = EntityEnum.ExpensesClassificationCategory;
					else if (mydatatype == MyDataListTypesEnum.ExpensesClassType)
						entity = EntityEnum.ExpensesClassificationType;

					var rules = tornevo.Core.PersistentData.ObjectLists_MyData.EntityRules.Where(x => x.Entity == entity).ToArray();
					var invoicetyperules = rules.Where(x => x.InvoiceType == invoicetype);

					// Drops codes that an Exclude rule for this invoice type names. If every code
					// would be dropped, the unfiltered list is used instead, so the editor is
					// never left empty. For example, with rows A and B and Exclude rules for both,
					// both rows stay.
					var filtered = rows.Where(x => !invoicetyperules.Any(r => r.EntityValue != null && r.EntityValue.ToString() == x.MyDataCode && r.Condition == RuleEnum.Exclude)).ToList();
					if (filtered.Count == 0)
						ri.DataSource = rows.ToList();
					else
						ri.DataSource = filtered;
				}
			}
			return ri;
		}

		/// <summary>
		/// Builds one LOV per allowed category and type pair for the invoice type, using the
		/// category and type values and the pair's code. A pair with no type passes null for the
		/// type lookup. List types other than the two pair types return an empty list.
		/// </summary>
		public static List<LOVValue> GetLOVsFromClassificationPair(MyDataListTypesEnum classpair, InvoiceType invoicetype)
		{
			var datasource = new List<LOVValue>();

			if (classpair == MyDataListTypesEnum.IncomeClassPair)
			{
				var classpairs = tornevo.Core.PersistentData.ObjectLists_MyData.GetAllowedIncomeClassificationPairs(invoicetype);

				foreach (var catg in classpairs)
				{
					var LOVValueCategory = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassCategory, catg.Item1.ToString());
					var LOVValueClassification = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.IncomeClassType, catg.Item2?.ToString());

					var LOVValue = tornevo.Core.PersistentData.ObjectLists_MyData.GetClassificationLOV(LOVValueCategory, LOVValueClassification, tornevo.Core.PersistentData.ObjectLists_MyData.IncomeClassificationPairToCode(catg), catg.Item1.ToString());
					datasource.Add(LOVValue);
				}
			}
			else if (classpair == MyDataListTypesEnum.ExpensesClassPair)
			{
				var classpairs = tornevo.Core.PersistentData.ObjectLists_MyData.GetAllowedExpensesClassificationPairs(invoicetype);
				foreach (var catg in classpairs)
				{
					var LOVValueCategory = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassCategory, catg.Item1.ToString());
					var LOVValueClassification = tornevo.Core.PersistentData.ObjectLists_MyData.GetFromMydata(MyDataListTypesEnum.ExpensesClassType, catg.Item2?.ToString());

					var LOVValue = tornevo.Core.PersistentData.ObjectLists_MyData.GetClassificationLOV(LOVValueCategory, LOVValueClassification, tornevo.Core.PersistentData.ObjectLists_MyData.ExpensesClassificationPairToCode(catg), catg.Item1.ToString());
					datasource.Add(LOVValue);
				}
			}
			return datasource;
		}

		protected MetaData metadata { get; set; }

		public override void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
		{
			// The setup binds ribbon buttons and reads their controls, so it runs on the UI thread
			// (beside the other reports' Init, which bind to the same MetaData); the await at the
			// end only makes the method async.
			_ = InitAsync(metadata, gc, pc);
		}

		public async Task InitAsync(MetaData metadata, GridControl gc, PivotGridControl pc)
		{
			// Hidden columns must be part of Columns before base.Init builds the grid, or they
			// could not be hidden or shown later.
			Columns = Columns.Union(HiddenCollumns).ToArray();
			base.Init(metadata, gc, pc);

			this.metadata = metadata;

			// The button fields here are still null at this point. Only the names matter, and
			// HideOtherBarItems resolves them on first use.
			HiddenBarItems.AddRange(new[]
									{
			(fb_sendclassificationsfromothers, "mydata_sendclassificationsfromothers"),
			(fb_requestdocsfromothers, "mydata_requestdocsfromothers"),
			(fb_showonlypendingfromothers, "mydata_onlypendingfromothers"),

			(fb_sendinvoicesexpenses, "mydata_sendinvoices_expenses"),
			(fb_cancelinvoicesexpenses, "mydata_cancelinvoices_expenses"),
			});

			// Each button is enabled only when CommonEnabled (not a trial) and the action's own
			// check both pass.
			fb_sendinvoices = metadata.BindRibbonButton("mydata_sendinvoices", async item =>
							  {
								  await SendInvoices();
							  }
							  , o => CommonEnabled(o) && SendInvoicesEnabled(o));

			fb_sendclassifications = metadata.BindRibbonButton("mydata_sendclassifications", item =>
								   {
									   SendIncomeClass();
								   }
								   , o => CommonEnabled(o) && SendIncomeClassEnabled(o));

			fb_cancelinvoices = metadata.BindRibbonButton("mydata_cancelinvoices", async item =>
								  {
									  await CancelInvoice(MyDATAProviders.Provider_IAPR);
								  }
								  , o => CommonEnabled(o) && CancelInvoiceEnabled(o));

			fb_requestall = metadata.BindRibbonButton("mydata_requestall", item =>
							  {
								  RequestAllDocs(MyDATAProviders.Provider_IAPR);
							  }
							  , o => CommonEnabled(o) && RequestAllEnabled(o));

			// The pending toggle is always enabled, and its Down state is read by SynchProperties.
			fb_showonlypending = metadata.BindRibbonButton("mydata_onlypending", item =>
								  {
									  TogglePendingFilter(item);
								  }
								  , metadata.AlwaysTrue);

			metadata.PrepareBarItems();

			// Must follow the binding of fb_showonlypending, since it reads that button's control.
			SynchProperties();

			// Selection changes and reloads both recompute the button states, so they follow the
			// rows that are currently chosen.
			SelectedObjectCodes.CollectionChanged += SelectedObjectCodes_CollectionChanged;

			OnReload += InvoiceDocReport_OnReload;

			await Task.FromResult(0);

		}

		private void InvoiceDocReport_OnReload()
		{
			SetBarItemsState();
		}

		private void SelectedObjectCodes_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			SetBarItemsState();
			EnableCalculatedObjectsForSelected();
		}

		/// <summary>
		/// For selected codes, a row that has a signing mark and no cancellation is replaced by its
		/// calculated-on-demand version. For unselected codes, a row with no cancel mark is
		/// replaced by its submitted-with-mark version. Only the first matching row per code is
		/// swapped. Details are collapsed after a swap so that no expanded detail stays bound to
		/// the replaced object.
		/// </summary>
		private void EnableCalculatedObjectsForSelected()
		{
			if (data == null) return;

			var datacodes = data.Select(x => x.Code).ToArray();
			foreach (var code in datacodes)
			{
				if (SelectedObjectCodes.Contains(code))
				{
					//CalculatedOnDemand
					var item_signed = data.FirstOrDefault(x => x.Code == code && x.HasSigningMarkAndNoCancel && x.InvoicesDocDataObject_CalculatedOnDemand != null);
					if (item_signed != null)
					{
						//Showing the updated one
						var index = data.IndexOf(item_signed);
						data[index] = item_signed.InvoicesDocDataObject_CalculatedOnDemand;
						CollapseAllDetails();
					}
				}
				else
				{
					//WithMark
					var item_unsigned = data.FirstOrDefault(x => x.Code == code && x.SigningCancelMark == null && x.InvoicesDocDataObject_SubmittedWithMark != null);
					if (item_unsigned != null)
					{
						//Showing the updated one
						var index = data.IndexOf(item_unsigned);
						data[index] = item_unsigned.InvoicesDocDataObject_SubmittedWithMark;
						CollapseAllDetails();
					}
				}
			}
		}

		private void CollapseAllDetails()
		{
			if (GridControl != null && GridControl.MainView is GridView view)
			{
				var grd = GridControl.MainView as GridView;
				grd.CollapseAllDetails();
			}
		}

		/// <summary>
		/// Shows the main buttons and recomputes their enabled state from the selection. Enabled is
		/// written only when it differs from the current value.
		/// </summary>
		protected virtual void SetBarItemsState()
		{
			HideOtherBarItems();

			fb_showonlypending.control.Visibility = BarItemVisibility.Always;

			fb_requestall.control.Visibility = BarItemVisibility.Always;

			fb_sendinvoices.control.Visibility = BarItemVisibility.Always;
			var sendinvoicesenabled = SendInvoicesEnabled(fb_sendinvoices.control);
			if (sendinvoicesenabled != fb_sendinvoices.control.Enabled)
				fb_sendinvoices.control.Enabled = sendinvoicesenabled;

			fb_sendclassifications.control.Visibility = BarItemVisibility.Always;
			var sendincomeclassenabled = SendIncomeClassEnabled(fb_sendclassifications.control);
			if (sendincomeclassenabled != fb_sendclassifications.control.Enabled)
				fb_sendclassifications.control.Enabled = sendincomeclassenabled;

			fb_cancelinvoices.control.Visibility = BarItemVisibility.Always;
			var cancelinvoiceenabled = CancelInvoiceEnabled(fb_cancelinvoices.control);
			if (cancelinvoiceenabled != fb_cancelinvoices.control.Enabled)
				fb_cancelinvoices.control.Enabled = cancelinvoiceenabled;
		}

		protected void HideOtherBarItems()
		{
			//Get the barbutton to check 
			if (HiddenBarItems.Any(x => x.Item1 == null))
				GetOtherBarItems();
			//Hide the barbutton for competitors
			HiddenBarItems.ForEach(x =>
			{
				if (x.Item1 != null) x.Item1.control.Visibility = BarItemVisibility.Never;
			});
		}

		protected void GetOtherBarItems()
		{
			HiddenBarItems = HiddenBarItems.Select(x => (metadata.GetButtonByName(x.Item2), x.Item2)).ToList();
		}

		protected void TogglePendingFilter(BarButtonItem item)
		{
			// Reads the toggle state first so that the GetData run triggered by the reload sees
			// the new filter.
			SynchProperties();
			InvokeOnReload();
		}

		protected virtual void SynchProperties()
		{
			ShowOnlyPending = (fb_showonlypending.control as BarButtonItem).Down;
		}

		protected bool ShowOnlyPending { get; set; }

		/// <summary>
		/// Keeps the items whose Code is in the selection, in the data's own order.
		/// </summary>
		private List<K> SelectedORMObjects<K>(IEnumerable<K> data, ObservableCollection<int> selectedcodes) where K : ORMObject => data.Where(x => selectedcodes.Contains(x.Code)).ToList();

		public async Task CancelInvoice(MyDATAProviders useMydataProvider)
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Count >= 1)
			{
				// Both lists are sorted by code so that index i pairs an Invoice with the row of
				// the same code. Differing counts would break that pairing, so the action stops
				// with an error instead.
				var selected_invorm = SelectedORMObjects(orminvoices, SelectedObjectCodes).OrderBy(x => x.Code).ToArray();
				var selected_invdoc = SelectedORMObjects(data).OrderBy(x => x.Code).ToArray();
				if (selected_invdoc.Count() != selected_invorm.Count())
				{
					Configuration.Out.ShowError($"Selected records count mismatch: {selected_invorm} <> {selected_invdoc}.");
					return;
				}
				var invoices = new List<(Invoice, InvoicesDocDataObject)>();
				for (var i = 0; i < selected_invorm.Length; i++)
					invoices.Add((selected_invorm[i], selected_invdoc[i]));

				var res = await Invoices.CancelInvoice(invoices.ToArray(), useMydataProvider);

				// Results are not shown after a user cancel.
				if (!res.UserCancelled)
				{
					ShowMyDataResults(res);
				}

				// The grid reloads when the call finished without cancel and either returned no
				// per-invoice results or at least one completed request.
				if (res.Finished && (!res.UserCancelled && (res.Object == null || res.Object.Any(x => x.MyDataStatus == InvRequestStatus.Completed))))
					InvokeOnReload();
			}
		}

		protected virtual async void RequestAllDocs(MyDATAProviders myDATAProviders)
		{
			await Task.FromResult(true);
		}

		protected async Task SendInvoices()
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Any())
			{
				var selectedmydata = SelectedORMObjects(data).ToList();
				var selectedorminvoices = SelectedORMObjects(orminvoices, SelectedObjectCodes);

				// Set myDATA codes before sending
				selectedorminvoices.ForEach(x => x.PrepareForMydata());
				var res = await Invoices.SendInvoices<Invoice>(selectedorminvoices, selectedmydata, null, null);
				var res_mydata = res as MyDataResult<InvoiceSigning[]>;
				// A myDATA result is shown directly. Any other result goes to
				// HandleParochosResult, which shows it when it has the provider's result shape.
				if (res_mydata != null && !res_mydata.UserCancelled)
				{
					ShowMyDataResults(res_mydata);
				}
				else if (HandleParochosResult(res))
				{
				}

				if (res.Finished && (res.Object == null || res.Object.Any(x => x.MyDataStatus == InvRequestStatus.Completed)))
					InvokeOnReload();
			}
		}

		/// <summary>
		/// A plain Result of signings is wrapped in a new ParochosResult that copies its items and
		/// object, so that ShowMyDataResults can display it. Returns false, without showing
		/// anything, when the result is neither kind.
		/// </summary>
		public static bool HandleParochosResult(Result res)
		{
			MyDataResultCommon<InvoiceSigning[]> res_mydata = null;
			if(res is ParochosResult<InvoiceSigning[]> parochos_res)
			{
				res_mydata = res as MyDataResultCommon<InvoiceSigning[]>;
			}
			else if(res is Result<InvoiceSigning[]> result)
			{
				var parochos = new ParochosResult<InvoiceSigning[]>();
				parochos.Merge(res);
				parochos.Object = result.Object;
				res_mydata = parochos;
			}
			if (res_mydata != null)
			{
				ShowMyDataResults(res_mydata);
				return true;
			}
			else return false;
		}

		/// <summary>
		/// An unfinished result with an error is rebuilt to hold only the technical error, or else
		/// the first error, and shown as an error or warning according to that item's kind. A
		/// result with signings is shown as information, and the user's choice is returned. Any
		/// other unfinished, uncancelled result shows its first error. All other cases return the
		/// default OutResult.
		/// </summary>
		public static OutResult ShowMyDataResults(MyDataResultCommon<InvoiceSigning[]> res)
		{
			var mydataprovider = res.RequestKind?.GetProvider();
			if (!res.Finished && res.GetFirstError != null)
			{
				var error = MyDataRequest.GetTechnicalError(res) ?? res.GetFirstError;
				//never show gerror, show only item_error
				res = new MyDataResultCommon<InvoiceSigning[]>(res.RequestKind);
				if (error != null)
					res.Items.Add(error);
				var detail = new ucMyDATAResults(res);
				Configuration.Out.ShowDialog(
					"",
					GetCommonResultsText(mydataprovider),
					OutChoices.OK, error.Kind == ResultItemKindEnum.Error ? DialogType.Error : DialogType.Warning, true, false, false, default, null, null, new[] { detail });
			}
			else if (res.Object != null && res.Object.Any())
			{
				var detail = new ucMyDATAResults(res);
				return Configuration.Out.ShowDialog(
					"",
					GetCommonResultsText(mydataprovider),
					OutChoices.OK, DialogType.Information, true, false, false, default, null, null, new[] { detail });
			}
			else if (!res.Finished && !res.UserCancelled)
			{
				Configuration.Out.ShowDialog(res.GetFirstError);
			}
			return default;
		}

		/// <summary>
		/// For a provider marked as other, the title and the provider name are joined as separate
		/// text lines; otherwise the myDATA title is used.
		/// </summary>
		private static string GetCommonResultsText(MyDATAProviders? mydataprovider)
		{
			var attr = mydataprovider.HasValue ? Invoices.GetOtherProviderAttribute(mydataprovider.Value) : null;
			if (attr?.IsOtherProvider == true)
			{
				var color = ColorHelper.GetByName(attr.Symbol);
				return new[]
				{
					tornevo.Core.API.Resource1.Provider_Common_Results_Title ?? "",
					attr.Name ?? "",
				}.ToTextLines();
			}
			else
				return tornevo.Core.API.Resource1.MyData_Common_Results_Title;
		}

		private void SendIncomeClass()
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Any())
			{
				// Only invoices that already have a myDATA mark are sent, and the doc rows are
				// narrowed to the same codes. The grid reloads whatever the outcome.
				var selectedorminvoices = SelectedORMObjects(orminvoices, SelectedObjectCodes).Where(x => x.MarkmyData != null);
				var selectedmydata = SelectedORMObjects(data).Where(x => selectedorminvoices.Any(o => o.Code == x.Code)).ToList();
				Invoices.SendIncomeClass(selectedorminvoices, selectedmydata);

				InvokeOnReload();
			}
		}

		/// <summary>
		/// Enabled only when every selected row allows sending; an empty selection returns false.
		/// </summary>
		protected virtual bool SendInvoicesEnabled(object o)
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Any())
			{
				return SelectedORMObjects(data).All(x => Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_SendInvoices, x, askuserifnotrequired: false, allowifnotrequired: true).Finished);
			}
			return false;
		}

		public bool SendIncomeClassEnabled(object o)
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Any())
			{
				return SelectedORMObjects(data).All(x => Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_SendIncomeClassification, x, askuserifnotrequired: false, allowifnotrequired: true).Finished);
			}
			return false;
		}

		/// <summary>
		/// Common logic for the display visibility.
		/// </summary>
		public bool CommonEnabled(object o)
		{
			return !UserRegInfo.IsTrial();
		}

		public bool RequestAllEnabled(object o)
		{
			return false;
		}

		/// <summary>
		/// Each selected row must allow cancellation, its invoice's provider must be a myDATA
		/// provider, and that provider must be listed in AllowedToCancel.
		/// </summary>
		public bool CancelInvoiceEnabled(object o)
		{
			if (SelectedObjectCodes != null && SelectedObjectCodes.Count >= 1)
			{
				return SelectedORMObjects(data).All(x =>
				{
					Invoice invorm = orminvoices.FirstOrDefault(i => i.Code == x.Code);
					VoucherType vt = invorm?.VType;
					bool myDataState = Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_CancelInvoice, x, askuserifnotrequired: false, allowifnotrequired: true).Finished;
					if (!myDataState)
						return false;
					var providerAttr = invorm.GetActualProvider();
					var valid_provider = providerAttr != null && providerAttr.IsMyDataProvider;
					if (!valid_provider)
						return false;
					var valid_cancel = Invoices.AllowedToCancel.Contains(providerAttr.Provider);
					if (!valid_cancel)
						return false;	// provider does not support cancellation
					return true;
				});
			}
			return false;
		}

		/// <summary>
		/// The request-history level loads the invoice's request list and refreshes the view. The
		/// row-type level rebinds the classification editor for this invoice and filters
		/// same-category columns. Value-for-all editing is turned on only for TaxCategory on
		/// invoices whose app version supports Clear20.
		/// </summary>
		protected override void DetailViewChanged(GridView masterview, GridView detailview, InvoicesDocDataObject masterrow)
		{
			if (detailview == null || masterview == null)
				return;
			var invdoc = masterrow;
			if (detailview.LevelName == "MyDataRequestList")
			{
				//MyDataRequestList
				invdoc.LoadMyDataRequestList(false);
				detailview.RefreshData();
			}
			else if (detailview.LevelName == "InvoiceRowTypeList")
			{
				//InvoiceRowTypesList
				SetupClassificationFieldForDetailView(invdoc);

				foreach (var cat in SameCategoryEditable)
				{
					if (detailview.Columns.Any(x => x.FieldName == cat.Item2))
					{
						//check eligibility for category editing once per detailview level, detail rows will be usccessfully checked in view_showingeditor/view_customdraccell events
						var enabledIfApplyValue = cat.Item1 == MyDataListTypesEnum.TaxCategory && InvoiceEditVersion.IsSupported(masterrow.AppVersion, InvoiceSchemasEnum.Clear20);
						DXLookup.FilterDatasourceSameValue(enabledIfApplyValue, detailview, cat.Item2, Fields.FirstOrDefault(x => x.Key == cat.Item2).Value, cat.Item1);
					}
				}
			}
		}

		/// <summary>
		/// The classification editor is a single repository item shared by all rows, so it is
		/// rebound each time a row-type detail opens. A correlated invoice's type takes precedence,
		/// with the header's invoice type used as the fallback.
		/// </summary>
		protected virtual void SetupClassificationFieldForDetailView(InvoicesDocDataObject inv)
		{
			//Modify the category picker according to the invoice header type
			//Investigate if it is CreditInvoice or CorrelatedInvoices
			var invtypes = inv.CorrelatedInfo?.FirstOrDefault();

			var invoicetype = Invoices.CheckCorrelatedTypeForClassification(invtypes);
			if (invoicetype == null)
				invoicetype = inv.AadeBookInvoiceType.invoiceHeader.invoiceType;

			var ri = Fields["invoicerowtype_incomeClassificationPair"].RepositoryItem as RepositoryItemTreeListLookUpEdit;
			SetupEditorForClassificationPair(ri, MyDataListTypesEnum.IncomeClassPair, true, invoicetype);
		}

		private void EnableSameCategoryEditing(ValueTuple<MyDataListTypesEnum, string, RepositoryItemTreeListLookUpEdit> cat)
		{
			// An entry whose editor is already set is left as it is.
			if (cat.Item3 != null)
				return;
			var ri_rowcategory = ri_mydatalov.Clone() as RepositoryItemTreeListLookUpEdit;
			LOVValue_UI<LOVValue>.BindLOV(ri_rowcategory, GetLOVs(cat.Item1), null, "MyDataCode", true, "-", null);
			ri_rowcategory.Tag = cat.Item1;

			var colname = cat.Item2;
			var fv = GetFieldView(colname);
			fv.RepositoryItem = ri_rowcategory;
			fv.Editable = true;
			fv.HAligh = HAlign.Center;
			(fv.RepositoryItem as RepositoryItem).CustomDisplayText += DXLookup.MyDataRepositoryItem_CustomDisplayText;
			cat.Item3 = ri_rowcategory;
		}

		readonly string tooltip_suffix = "_tooltip";
		ValueTuple<string, PropertyInfo>[] tooltip_properties = null;

		/// <summary>
		/// The property list is built by reflection once and cached. A column's tooltip comes from
		/// a property named after it with a _tooltip suffix; for example, master_status is read
		/// from master_status_tooltip. Columns without such a property use the base tooltip.
		/// </summary>
		public override bool GetToolTip(GridView view, int rowHandle, DevGridColumn column, ToolTipControlInfo info)
		{
			if (!view.IsDataRow(rowHandle))
				return false;
			if (tooltip_properties == null)
			{
				tooltip_properties = typeof(InvoicesDocDataObject).GetProperties(BindingFlags.Instance | BindingFlags.Public)
																  .Where(x => x.Name.EndsWith(tooltip_suffix))
																  .Select(x => (x.Name, x))
																  .ToArray();
			}
			var tooltip_property_info = tooltip_properties.FirstOrDefault(x => x.Item1 == column.FieldName + tooltip_suffix);
			if (tooltip_property_info.Item2 != null)
			{
				var invoicedoc = view.GetRow(rowHandle) as InvoicesDocDataObject;
				if (invoicedoc == null) return false;
				var val = tooltip_property_info.Item2.GetValue(invoicedoc);
				info.Text = val?.ToString();
				info.AllowHtmlText = DefaultBoolean.True;
				return true;
			}
			else return base.GetToolTip(view, rowHandle, column, info);
		}

		/// <summary>
		/// Checks each selected row for sending and counts the rows whose status is SignAndSend. If
		/// there are any and the user answers No, those rows are removed from the result. For
		/// example, handles 3, 4 and 5 with codes 10, 11 and 12, where only 11 is SignAndSend, give
		/// 3 and 5 on No and all three on Yes.
		/// </summary>
		public override Result<int[]> CheckAllRowsForSelection((int, ORMObject)[] selectedrows)
		{
			var res = new Result<int[]>();
			var allowed = new List<ActionStatusDetails>();
			foreach (var selectedrow in selectedrows)
			{
				var check = Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_SendInvoices, selectedrow.Item2 as InvoicesDocDataObject, askuserifnotrequired: false, allowifnotrequired: true);
				allowed.Add(check.Object);
			}
			var eligible = allowed.Where(x => x.status == MyDataActionRequired.SignAndSend).ToList();
			var count = eligible.Count();
			var eligibleselectedrows = selectedrows.Select(x => (x.Item1, (x.Item2 as InvoicesDocDataObject).Code));
			var codesonly = eligibleselectedrows.Select(x => x.Item1).ToArray();
			if (count > 0)
			{
				var msg = string.Format(Translations.S("MyData_ConfirmToSelectAllSubmittedInvoice"), count);
				if (Configuration.Out.ShowWarning(msg, OutChoices.YesNo, null, true) == OutResult.No)
				{
					var selected = eligible.Select(x => x.code);
					var eligiblecodes = eligibleselectedrows.Select(x => x.Item2).Except(selected).ToArray();
					codesonly = eligibleselectedrows.Where(x => eligiblecodes.Contains(x.Item2)).Select(x => x.Item1).ToArray();
				}
			}
			res.Object = codesonly;
			return res;
		}

		public override Result AllowEnabledRowSelection(ORMObject obj, bool issingeselection, bool askifnotrequired, bool allowifnotrequired, bool forTooltip)
		{
			var le = (obj as InvoicesDocDataObject);
			if (le == null)
				return new Result("Error", LogStrategies.LogDefault);
			var status = le.GetMyDataStatus();
			var b2g = le.IsB2G;

			var check = new Result(LogStrategies.IgnoreSameMessage);
			// For a single selection or a tooltip, a row in SignAndSend, Resend or Sending state
			// is refused when it is B2G. Otherwise a single selection asks for confirmation,
			// showing the mark and its timestamp, and a tooltip falls through to the general
			// check.
			if ((forTooltip || issingeselection) && (status is MyDataActionRequired.SignAndSend or MyDataActionRequired.Resend or MyDataActionRequired.Sending))
			{
				if (b2g)
				{
					check.AddError(string.Format(tornevo.Core.API.Resource1.MyData_SendInvoices_NotAllowedForB2G, le.ShortDescription));
					return check;
				}
				if (!forTooltip)
				{
					if (Configuration.Out.ShowWarning(string.Format(tornevo.Core.API.Resource1.MyData_ConfirmToResendAlreadySubmittedInvoice, le?.SigningMark?.insi_sign, le?.SigningMark?.EnsureTimestamp()), OutChoices.YesNo, null, false) != OutResult.Yes)
						return new Result("Already submitted invoice, not confirmed by user");
					else return check;
				}
			}
			var res = Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_SendInvoices, le, askuserifnotrequired: askifnotrequired, allowifnotrequired: allowifnotrequired);
			check.Check(res);
			// For a single selection, the row also passes when cancellation is allowed, and the
			// user may be asked about that.
			var send = res.Finished && !res.UserCancelled;
			if (issingeselection)
			{
				var checkclass = Invoices.IsMyDataActionAllowed(InvRequestKind.myDATA_CancelInvoice, le, askuserifnotrequired: issingeselection, allowifnotrequired: false);
				send = send || checkclass.Finished && !checkclass.UserCancelled;
			}
			if (!send)
				check.AddError($"Action not allowed");
			return check;
		}

		/// <summary>
		/// Rows are not built from data rows here; GetData builds them directly.
		/// </summary>
		public override ITimeValue CreateDataObject(System.Data.DataRow d, Dict[] custom, Dict dict)
		{
			return null;
		}

		public override object CreateBindingList(IEnumerable<ITimeValue> data)
		{
			var data2 = data.Cast<InvoicesDocDataObject>();
			return data2;
		}

		protected virtual bool CreateReport()
		{
			return true;
		}

		protected OptimizedList<InvoicesDocDataObject> data { get; private set; }

		protected OptimizedList<Invoice> orminvoices { get; private set; }

		public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
		{
			taskmeas?.AddConfig("ShowOnlyPending", ShowOnlyPending);

			// A missing credential only produces a warning and a log entry, and loading goes on.
			var mydatares = Invoices.IsOtherMyDATAProvider(null) == null ? CheckProviderCredentials(false, Invoices._UseMyDATAProvider) : CheckMyDataCredentials(false);
			if (!mydatares.Finished)
			{
				Configuration.Out.ShowWarning(tornevo.Core.API.Resource1.MyData_CredentialsNotAvailable);
				Configuration.LogfileOut?.ShowDialog(mydatares.GetFirstError);
			}

			// The start date is raised to the fixed floor in the code whenever it is earlier,
			// including the SQL minimum used when no date is given.
			from = from ?? System.Data.SqlTypes.SqlDateTime.MinValue.Value;
			//Ignore records before 01/10/2020
			from = new DateTime(Math.Max(new DateTime(2020, 10, 1).Ticks, from.Value.Ticks));
			// The default end date is the SQL maximum minus one day, so that the AddDays(1) below
			// stays within DateTime's range.
			to = to ?? System.Data.SqlTypes.SqlDateTime.MaxValue.Value.AddDays(-1);

			data = new OptimizedList<InvoicesDocDataObject>();

			string wherestr = @" I.invi_date >= '{0}'
          and   I.invi_date < '{1}' ";
			// Both bounds are cut to midnight and the upper one is exclusive. For example, an end
			// date of day D becomes the start of day D+1, so all of day D is included.
			string wheret = string.Format(wherestr, from.Value.ToString("yyyy-MM-dd 00:00:00"), to.Value.AddDays(1).ToString("yyyy-MM-dd 00:00:00"));

			var customvalues = ORMObject.GetCustomFieldValuesDict("Invoices", Invoice.CustomField_CustomerAmount?.Code);

			taskmeas?.StartCustomTimer("DB-Execution", false, null);
			var queryRes = conn.QueryScriptList(
				tornevo.Core.PersistentData.ObjectLists.SetupQueryForInvoices(
					Invoice.Queries.GetInvoicesForMyData(), activity, null, null, wheret, null));
			taskmeas?.StopCustomTimer("DB-Execution", false, null);
			taskmeas?.AddMetric("DB-TotalRecords", queryRes.Length);
			// Builds each Invoice with its custom fields and makes sure it has a signing list.
			// Joined columns add the main mark signing, and columns ending in _mydata_latest or
			// _mydata_cancel have the suffix stripped to form their own signing. For example,
			// X_mydata_latest becomes key X. The cancel signing gets kind 20, and a signing is
			// added only when the invoice does not already report one of that role.
			orminvoices = queryRes.Select(x =>
			{
				var invorm = new Invoice(x, ORMObject.JoinCustomFields(customvalues, (int)x["invi_code"]));
				if (invorm.SigningMyData == null)
					invorm.SigningMyData = new List<InvoiceSigning>();
				if (invorm.MarkmyDataLong.HasValue && invorm.MarkmyDataLong.Value > 0)
				{
					var invsignmark = new InvoiceSigning(x);
					object obj = x["insi_kind"];
					if (obj is int invsigninfkind)
						invsignmark.insi_kind = invsigninfkind;
					if (!invorm.SigningMyData.Any(o => o.Code == invsignmark.Code))
						invorm.SigningMyData.Add(invsignmark);
				}

				if (invorm.SigningMyDataCodeLatest != null)
				{
					var res = new Dict();
					foreach (var line in x.Where(l => l.Key.EndsWith("_mydata_latest")))
					{
						res.Add(line.Key.Replace("_mydata_latest", ""), line.Value);
					}
					var sign_latest = new InvoiceSigning(res);
					if (invorm.SigningMyDataLatest == null)
						invorm.SigningMyData.Add(sign_latest);
				}

				if (invorm.CancellationMarkLong.HasValue && invorm.CancellationMarkLong.Value > 0)
				{
					var res = new Dict();
					foreach (var line in x.Where(l => l.Key.EndsWith("_mydata_cancel")))
					{
						res.Add(line.Key.Replace("_mydata_cancel", ""), line.Value);
					}
					var sign_cancel = new InvoiceSigning(res);
					sign_cancel.insi_kind = 20;
					if (invorm.SigningMyDataCancel == null)
						invorm.SigningMyData.Add(sign_cancel);
				}
				return invorm;
			}).ToOptimizedList().Where(x =>
			{
				// Only invoices of the myDATA kind that are not provisional clearing and are final
				// are kept.
				if (x.IsmyDATA() && !x.IsCommon(VoucherTypeCommon.ClearingProvisional))
				{
					//Only final invoices are shown
					return x.IsFinal;
				}
				return false;
			}).ToOptimizedList();

			taskmeas?.AddMetric("TotalRecordsFiltered_1", orminvoices.Count);
			taskmeas?.AddMetric("TotalRecordsFiltered_1-CodeRange", ArrayExtensions.TupleExtensions.ToArray(GetCodeRanges(orminvoices)).ToDefaultString(false, null, false, true));

			if (orminvoices.Any())
			{
				// The temporary invoice and relation caches are filled for the pending checks and
				// the doc building, and are cleared again before GetData returns.
				tornevo.Core.PersistentData.ObjectLists.ResetTempInvoices(orminvoices, CustomFields.BatchLoad(orminvoices));
				tornevo.Core.PersistentData.ObjectLists.ResetTempRelativeInvoices(tornevo.Core.PersistentData.ObjectLists.BatchGetInvoiceRelations(orminvoices, taskmeas));
				if (ShowOnlyPending)
				{
					//ignores payment status (fully paid or not) to investigate whether mydata status is pending or not
					orminvoices = FilterPendingInvoices(orminvoices, ignorePaymentStatus: true);
					taskmeas?.AddMetric("TotalRecordsFiltered_2", orminvoices.Count);
				}
			}
			if (orminvoices.Any())
			{
				BatchLoadPayments(orminvoices);
				if (ShowOnlyPending)
				{
					orminvoices = FilterPendingInvoices(orminvoices, ignorePaymentStatus: false);
					taskmeas?.AddMetric("TotalRecordsFiltered_3", orminvoices.Count);
				}
			}
			if (orminvoices.Any())
			{
				BatchLoadItems(orminvoices);
			}

			foreach (var d in orminvoices)
			{
				//Get the doc
				var invdoc = Invoices.CreateInvoiceDocObject(d, false, Invoices._UseMyDATAProvider, null).Object;

				data.Add(invdoc);
			}
			tornevo.Core.PersistentData.ObjectLists.ResetTempInvoices(null, null);
			tornevo.Core.PersistentData.ObjectLists.ResetTempRelativeInvoices(null);

			return data;
		}

		private OptimizedList<Invoice> FilterPendingInvoices(OptimizedList<Invoice> invoices, bool ignorePaymentStatus)
		{
			// With ignorePaymentStatus, no payment status is passed. Otherwise the POS payment
			// status is used, or None when there is no POS info.
			Func<Invoice, SignatureStatus?> statusByPayment = x => ignorePaymentStatus ? null : x.PaymentsPOSInfo(false)?.GetPaymentStatus() ?? SignatureStatus.None;
			return invoices.Where(x => InvoicesDocDataObject.AnyPendingAction(InvoicesDocDataObject.GetMyDataStatus(x.MarkmyData, x.CancellationMark, x.CancelRelativeCode, x.IsValidForB2G().Finished, statusByPayment(x)))).ToOptimizedList();
		}

		/// <summary>
		/// Returns the lowest and highest code, or (0, 0) when there are no records.
		/// </summary>
		private (int, int) GetCodeRanges<T>(OptimizedList<T> records) where T : ORMObject
		{
			var codes = records.Select(x => x.Code).ToList();
			if (codes.Any())
			{
				return (codes.Min(), codes.Max());
			}
			return default;
		}

		/// <summary>
		/// GetMeasurement's result is cast on each access, and every use is null-conditional so
		/// that loading works when no measurement is active.
		/// </summary>
		TaskMeasurement taskmeas => (TaskMeasurement) Configuration.Out.GetMeasurement();

		/// <summary>
		/// A single query fetches all visible payments within the code range, grouped by invoice
		/// code. Codes in the gaps may be fetched but are never assigned. Invoices whose Payments
		/// are already set are left alone, and the rest get their group or an empty list.
		/// </summary>
		private void BatchLoadPayments(OptimizedList<Invoice> invoices)
		{
			var codes = invoices.Select(x => x.Code).ToList();
			if (codes.Any())
			{
				var range = (codes.Min(), codes.Max());

				taskmeas?.LogBatchLoadBegin("InvoicePayments");
				var dict = conn.QueryScriptList($@"
SELECT      *
FROM        [InvoicePayments]
WHERE       ipay_visible = 1
AND         invi_code >= {range.Item1}
AND         invi_code <= {range.Item2}
ORDER BY    invi_code, ipay_code").GroupBy(x => Convert.ToInt32(x["invi_code"])).ToOptimizedDictionary(x => x.Key, x => x.ToList());
				taskmeas?.LogBatchLoadFinish("InvoicePayments", range, dict);
				foreach (var invoice in invoices)
				{
					if (invoice.Payments == null)
					{
						if (dict.TryGetValue(invoice.Code, out var eligble))
							invoice.LoadPayments(eligble);
						else invoice.LoadPayments(new List<Dict>());
					}
				}
			}
		}

		/// <summary>
		/// Same batching as BatchLoadPayments, but for visible invoice items. Invoices with no item
		/// rows get an empty list.
		/// </summary>
		private void BatchLoadItems(OptimizedList<Invoice> invoices)
		{
			var codes = invoices.Select(x => x.Code).ToList();
			if (codes.Any())
			{
				var range = (codes.Min(), codes.Max());

				taskmeas?.LogBatchLoadBegin("InvoiceItems");
				var dict = conn.QueryScriptList($@"
SELECT      *
FROM        [InvoiceItems]
WHERE       invt_visible = 1
AND         invi_code >= {range.Item1}
AND         invi_code <= {range.Item2}
ORDER BY    invi_code, invt_code").GroupBy(x => Convert.ToInt32(x["invi_code"])).ToOptimizedDictionary(x => x.Key, x => x.ToList());
				taskmeas?.LogBatchLoadFinish("InvoiceItems", range, dict);
				foreach (var invoice in invoices)
				{
					if (invoice.Items == null)
					{
						if (dict.TryGetValue(invoice.Code, out var eligble))
							invoice.LoadItems(false, eligble);
						else invoice.LoadItems(false, new List<Dict>());
					}
				}
			}
		}

		private static void CheckAmounts(string name, decimal mydata_amount, decimal app_amount)
		{
			if(mydata_amount != Invoices.InvDocRounding(app_amount))
			{
				var mismatch = false;
			}
		}

		/// <summary>
		/// Bold text in the skin's warning colour, assigned in the constructor to
		/// InvoiceRowTypeObject.ExtraAmount_BehaviourText.
		/// </summary>
		public static string categ_behaviourtext = SimplifiedHTML.Color(SimplifiedHTML.Bold($" {Resource1.ExtraAmountsCategoryKind_IncludesVAT} "), DXSkinColors.ForeColors.Warning.Name);

		/// <summary>
		/// Same styling as categ_behaviourtext, applied to the third-party entity text.
		/// </summary>
		public static string categ_entitytext = SimplifiedHTML.Color(SimplifiedHTML.Bold($" {Resource1.ExtraAmountsEntity_ForThirdParty} "), DXSkinColors.ForeColors.Warning.Name);
	}
}
