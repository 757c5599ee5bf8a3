/*
 * Loads the options form, saves it and handles its editors' events. Load binds the owner's
 * Customers row and the Options row, and fills the voucher-type tree, the associates tree, the
 * sign-box switch and the inventory settings. It also shows the latest invoice in the viewer.
 * SaveAll writes in a fixed order: the company, the options row, the inventory option items,
 * voucher types, associates, then the English company record. It stops at the first failure and
 * shows that failure on the form. The myDATA, provider and sign-box settings are saved by their
 * own handlers, outside SaveAll. Metadata's modified state is the flag that handlers raise and
 * that SaveAll and closing check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using DevExpress.ApplicationUI.Demos;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.DataTypes.Utilities;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.Registration;
using DevExpress.Utils.Design;
using Resource1 = DaltaVio.Resource1;

namespace DaltaVio
{
	/// <summary>
	/// The options form's loading, saving and event handlers (the designer parts and OptionsForm.2.cs
	/// wire them).
	/// </summary>
	public partial class OptionsForm
	{
		/// <summary>The POS terminals group (payment providers and their terminals).</summary>
		OptionsFormPOSPayments PosPaymentForm { get; set; }

		/// <summary>Editors that stay usable in a trial installation, where the form is read-only.</summary>
		Control[] EnabledInTrial { get; set; }

		/// <summary>The owner's row of Customers that the company editors are bound to.</summary>
		DataRow CustomersDataRow => customersBindingSource?.GetDataRow();

		/// <summary>The row of Options that the speciality and VAT editors are bound to.</summary>
		DataRow OptionsDataRow => optionsBindingSource?.GetDataRow();

		/// <summary>
		/// The designer leaves two editors out (their layout items have no control): they are made
		/// here and put in their items.
		/// </summary>
		void FixLostControls()
		{
			// Each editor is created only if it does not exist yet, then placed in its layout
			// item.
			verifyEmailEdit2 ??= new VerifyEmailEdit { Name = "verifyEmailEdit2" };
			cust_email_verify.Control = verifyEmailEdit2;
			ucReportViewer1 ??= new ucReportViewer { Name = "ucReportViewer1" };
			lci_ucReportViewer.Control = ucReportViewer1;
		}

		#region Load and save

		private void Options_Load(object sender, EventArgs e)
		{
			// Nothing is loaded inside the designer.
			if (DesignMode) return;

			// Two bindings, one query each, provide the single rows that CustomersDataRow and
			// OptionsDataRow read.
			Metadata.FullBindQuery(ref customersBindingSource, "cust_code", Configuration.opt_cust_code, @"
SELECT    * 
FROM      [Customers]
WHERE     [cust_code] = {0}", null, MetaData.T_MASTER);
			Metadata.FullBindQuery(ref optionsBindingSource, "opt_code", opt_code, @"
SELECT    * 
FROM      [Options]
WHERE     [opt_code] = {0}", null, MetaData.T_DETAILS);

			// The name column shows each voucher type's lval_code by the voucher type's name.
			repositoryItemLookUpEdit3.DataSource = ObjectLists.VoucherTypes.Select(p => new { p.lval_code, lval_name = p.Name }).ToList();
			// A type's cancel and credit vouchers are set on its row (their start numbers' columns), not listed.
			voucherTypesBindingSource.DataSource = ObjectLists.VoucherTypes.Where(v => v.vtyp_relative == null).ToList();
			treeListVoucherTypes.ExpandAll();

			ResetAssociatesDatasource();
			tlResources.ExpandAll();

			tsBox.IsOn = Configuration.options.opt_boxrequired;
			// The switch matches the stored option at this point, so there is nothing to apply
			// yet.
			applyboxenable.Enabled = false;
			BoxDetailsMemoEdit.EditValue = tornevo.Core.SignBox.SignBox.BoxDetails?.ToString();

			lue_invperiodresolution.EditValue = options.GetItem(OptItems.InventoryItemsPeriodResolution).Value;
			te_invitem_salesprefix.EditValue = GetOptItem_Inventory_SalesPrefix.Value;
			te_invitem_purchprefix.EditValue = GetOptItem_Inventory_PurchasesPrefix.Value;

			// false shows the viewer without saving first.
			RefreshViewer(false);

			if (UserRegInfo.IsTrial() && EnabledInTrial != null)
				foreach (var c in EnabledInTrial)
					c.Enabled = true;
		}

		public override bool SaveAll()
		{
			// Clearing ActiveControl and calling Validate commit the focused editor's value and
			// run its Validating handler before the modified check.
			ActiveControl = null;
			Validate();
			// Returns false both when there is nothing to save and after a full save. It returns
			// true when a step failed and its error was shown.
			if (Metadata.IsModified != ModifiedEnum.MODIFIED_YES)
				return false;

			Out.WaitCursor();
			try
			{
				// EndEdit pushes pending editor values into the two rows that the objects below
				// are built from.
				customersBindingSource.EndEdit();
				optionsBindingSource.EndEdit();

				// The company (the owner's customer record)
				// Built from the edited row: every value of the row is written (the snapshot is empty).
				var owner = new Individual(CustomersDataRow, null);
				owner.AssignEmptyCurrent<Individual>(true);
				var res_owner = Customers.Edit(new Provider<Individual>(owner, CurrentVersion), EditOptions.Default);
				// A result that is unfinished but marked handled lets the save go on to the
				// options row.
				if (!res_owner.Finished && !res_owner.Handled)
				{
					// On the company's page only: the lists of the other pages hold other records, whose columns bear the
					// company's property names (the associates' Name).
					Metadata.Validate(tableLayoutPanel1ConvertedLayout, res_owner);
					if (!res_owner.Handled)
						Out.ShowDialog(res_owner.Items.First());
					return true;
				}

				// The options row
				var opt = new Options(OptionsDataRow);
				opt.AssignEmptyCurrent<Options>(true);
				var provider = new Provider<Options>(opt);
				// The options row is written only after its validation finishes; a failure in
				// either step ends the save.
				var res_opt = OptionsAPI.ValidateEdit(provider);
				if (res_opt.Finished)
					res_opt = OptionsAPI.Edit(provider);
				if (!res_opt.Finished)
				{
					Metadata.Validate(res_opt);
					return true;
				}

				// Inventory settings
				options.GetItem(OptItems.InventoryItemsPeriodResolution).SetValue(lue_invperiodresolution.EditValue);
				// The three inventory items are set from their editors and saved one by one; the
				// first failure stops the save.
				GetOptItem_Inventory_SalesPrefix.SetValue(te_invitem_salesprefix.EditValue as string);
				GetOptItem_Inventory_PurchasesPrefix.SetValue(te_invitem_purchprefix.EditValue as string);
				foreach (var item in new[] { options.GetItem(OptItems.InventoryItemsPeriodResolution), GetOptItem_Inventory_SalesPrefix, GetOptItem_Inventory_PurchasesPrefix })
				{
					var r = item.SaveChanges();
					if (!r.Finished)
					{
						Metadata.Validate(r);
						return true;
					}
				}

				// Voucher types (their series start numbers and per-user settings)
				treeListVoucherTypes.PostEditor();
				// Before this loop, PostEditor commits any cell still being edited. The tree's
				// rows are the same VoucherType objects held in ObjectLists.VoucherTypes, since
				// its source is a filtered list of them, so the edits made in the tree are what
				// gets written here. Related types not shown in the tree are written too. Codes of
				// 0 or less are skipped.
				foreach (var vt in ObjectLists.VoucherTypes.Where(p => p.Code > 0))
				{
					var r = tornevo.Core.API.VoucherTypes.Edit(new Provider<VoucherType>(vt));
					if (!r.Finished)
					{
						Metadata.Validate(r);
						return true;
					}
				}
				// The cached list is reloaded after the writes.
				ObjectLists.ResetVoucherTypes();

				// Resources (associates)
				tlResources.PostEditor();
				// Every associate in the list is written, including rows added by the header
				// button; a null list is skipped.
				foreach (var ass in resourceslist ?? Enumerable.Empty<Associate>())
				{
					var r = Associates.Edit(new Provider<Associate>(ass));
					if (!r.Finished)
					{
						Metadata.Validate(tlResources, r);
						return true;
					}
				}

				// The English details of the company
				if (owner_english != null && owner_english.Code != 0)
				{
					// Only an English record that exists and has a non-zero code is saved. When
					// that save finishes and options does not point to it yet, the link is stored.
					// A failed save of this record does not stop SaveAll.
					var res_en = Customers.Edit(new Provider<Individual>(owner_english), EditOptions.Default);
					if (res_en.Finished && options.cust_code_en != owner_english.Code)
					{
						options.cust_code_en = owner_english.Code;
						options.SaveChanges();
					}
				}

				// Reloading options and the current version makes later edits start from what was
				// just saved; the viewer then shows the saved details.
				Configuration.options = conn.ORMObject<Options>("opt_code = " + opt_code);
				this.CurrentVersion = conn.AskForCurrentVersion();
				Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_SAVED);
				RefreshViewer(false);
				return false;
			}
			finally
			{
				// The wait cursor is restored on every return, including the failure returns.
				Out.RestoreCursor();
			}
		}

		private void ModalForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The wizard's own buttons close it; unsaved changes are kept only on request.
			if (Metadata.IsModified == ModifiedEnum.MODIFIED_YES && e.CloseReason == CloseReason.UserClosing)
				e.Cancel = !Metadata.RequestClosing();
		}

		private void ModalForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			ucReportViewer1?.Dispose();
			PosPaymentForm = null;
		}

		#endregion

		#region Company details

		private void cust_afmTextEdit_Validating(object sender, CancelEventArgs e)
		{
			// Only a non-blank VAT number is checked, against the chosen country. A blank number
			// leaves any earlier error in place.
			if (cust_afmTextEdit.EditValue is string afm && !string.IsNullOrWhiteSpace(afm))
			{
				var r = Customers.ValidateVATIN(afm, cntr_codeSpinEdit.EditValue as int?, false);
				// When the check gives no error message, the generic invalid-number text is shown.
				if (!r.Finished)
					Metadata.SetError(cust_afmTextEdit, r.GetFirstError?.Message ?? Resource1.AFM_is_not_valid, ErrorType.Critical);
				else
					Metadata.SetError(cust_afmTextEdit, null);
			}
		}

		private void downloadgsis_Click(object sender, EventArgs e)
		{
			if (!(cust_afmTextEdit.EditValue is string afm) || string.IsNullOrWhiteSpace(afm))
				return;
			var result = WebRequests.AFMGSISWebRequest.gsisService(afm, false, FindForm());
			// The form is filled and marked modified only when processing the GSIS result reports
			// success.
			if (CustomerForm.DownloadFromGsisAndProcessResult(result, cust_afmTextEdit, Metadata))
			{
				MetaData.PopulateControls(this, CustomerForm.MapPropertiesToControls(result.Object));
				Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
			}
		}

		private void cntr_codeSpinEdit_EditValueChanged(object sender, EventArgs e)
		{
			// The VAT categories follow the company's country.
			var cntr = cntr_codeSpinEdit.EditValue as int?;
			// The editor offers only the visible VAT categories. The grid's repository item gets
			// every category for the country, hidden ones included.
			opt_fpalookUpEdit.Properties.DataSource = Configuration2.data.GetFPAForCountry(cntr).Where(p => p.Visible);
			repositoryItemLookUpEdit2.DataSource = Configuration2.data.GetFPAForCountry(cntr);
		}

		private void opt_fpalookUpEdit_EditValueChanged(object sender, EventArgs e)
		{
			// IsInitialized keeps changes made while the form loads from marking it modified.
			if (IsInitialized)
				Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
		}

		/// <summary>
		/// EditValueChanging runs before the new speciality is committed. The speciality row's
		/// spec_fpa, when the column exists and holds an int, becomes the VAT category.
		/// </summary>
		private void specialitiesLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// The speciality sets the default VAT category of the company.
			if (e.NewValue is int spec && specialitiesLookUpEdit.Properties.GetRowByKeyValue(spec) is DataRowView row
				&& row.Row.Table.Columns.Contains("spec_fpa") && row["spec_fpa"] is int fpa)
				opt_fpalookUpEdit.EditValue = fpa;
		}

		private void reducedtax_areaLookUpEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			if (IsInitialized)
				Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
		}

		private void taxa_codeLookUpEdit_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			// Shows IntCode and Name for a known authority: IntCode 12 with Name X shows "12 - X".
			// An unknown code keeps the default text.
			if (e.Value is int taxa && Data.TaxAuthorities.FirstOrDefault(p => p.Code == taxa) is TaxAuthority ta)
				e.DisplayText = $"{ta.IntCode} - {ta.Name}";
		}

		private void logo_pictureEdit_IsModifiedChanged(object sender, EventArgs e)
		{
			if (IsInitialized)
				Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
		}

		/// <summary>
		/// The null check on owner_english means the English tab is built only once per form.
		/// </summary>
		private void tabbedControlGroup2_SelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e)
		{
			// The English details are made the first time their tab is shown.
			if (e.Page == lcgSecondLang && owner_english == null && IsInitialized)
				HandleEnglishTab();
		}

		private void sb_refreshviewer_Click(object sender, EventArgs e) => RefreshViewer(true);

		/// <summary>
		/// Shows the invoice header with the company details; saves the pending changes first when
		/// asked.
		/// </summary>
		private void RefreshViewer(bool save)
		{
			// The viewer is refreshed whatever SaveAll returns.
			if (save && Metadata.IsModified == ModifiedEnum.MODIFIED_YES)
				SaveAll();
			// The latest invoice is shown with the saved company details and layout.
			var last = conn.ORMListObject<Invoice>("", null, new[] { "invi_code DESC" }, onlyone: true).FirstOrDefault();
			// With no invoice at all, the viewer shows its empty panel instead.
			if (last != null)
				ucReportViewer1?.Init(ReportTypeEnum.Invoice, new InvoiceDatasource(last), false);
			else
				ucReportViewer1?.ToggleEmptyPanel(true, true, Resource1.EmptyGridArea);
			sb_refreshviewer.Enabled = true;
		}

		#endregion

		#region My data and provider

		private void InitMydata()
		{
			// Range(0, 6) offers six grace periods, 0 to 5.
			lue_mydata_graceperiod.Properties.DataSource = Enumerable.Range(0, 6).Select(d => new { value = d, caption = d.ToString() }).ToList();
			lue_mydata_graceperiod.Properties.ValueMember = "value";
			lue_mydata_graceperiod.Properties.DisplayMember = "caption";
			lue_mydata_graceperiod.EditValue = options.GetItem(OptItems.InvoicemyDATASendGracePeriod).ValueInt;
			// Each handler is attached after its editor receives the stored value, so loading does
			// not save. Each later change is saved at once, outside SaveAll.
			lue_mydata_graceperiod.EditValueChanged += (o, e) =>
			{
				options.GetItem(OptItems.InvoicemyDATASendGracePeriod).SetValue(lue_mydata_graceperiod.EditValue);
				options.GetItem(OptItems.InvoicemyDATASendGracePeriod).SaveChanges();
			};

			// A stored 1 means on; the switch writes back 1 or 0.
			ts_record_otheramountvat.IsOn = options.GetItem(OptItems.InvoicemyDATAUseRecordForOtherAmountVat).ValueInt == 1;
			ts_record_otheramountvat.EditValueChanged += (o, e) =>
			{
				options.GetItem(OptItems.InvoicemyDATAUseRecordForOtherAmountVat).SetValue(ts_record_otheramountvat.IsOn ? 1 : 0);
				options.GetItem(OptItems.InvoicemyDATAUseRecordForOtherAmountVat).SaveChanges();
			};

			sb_mydata_credentials.Click += (o, e) =>
			{
				DX.Modules.Reports.InvoiceDocReport.CheckMyDataCredentials(true);
				UpdateMyDATAInfo();
			};
		}

		private void UpdateMyDATAInfo()
		{
			var res = tornevo.Core.WebRequests.MyData.MyDataRequest.GetmyDATASettings();
			// NullText, shown while the editor has no value, carries the stored myDATA user id or
			// a not-available message.
			lue_mydata_credentials.Properties.NullText = res.Finished && res.Object?.UserId != null
				? res.Object.UserId
				: Resource1.MyData_CredentialsNotAvailable;
		}

		private void InitProvider()
		{
			// None and SignBox are not offered. A provider V is captioned by the translation of
			// "V_Caption".
			lu_providers.Properties.DataSource = EnumUtils.GetAllValues<MyDATAProviders>()
				.Where(p => p != MyDATAProviders.Provider_None && p != MyDATAProviders.Provider_SignBox)
				.Select(p => new { value = p, caption = Translations.S(p.ToString() + "_Caption") }).ToList();
			lu_providers.Properties.ValueMember = "value";
			lu_providers.Properties.DisplayMember = "caption";
			lu_providers.EditValue = Invoices._UseMyDATAProvider;
			lu_providers.EditValueChanged += (o, e) =>
			{
				if (lu_providers.EditValue is MyDATAProviders provider)
				{
					// The provider is stored as its int value.
					Invoices.GetProviderOptionItem().SetValue((int)provider);
					Invoices.GetProviderOptionItem().SaveChanges();
				}
			};

			lue_prov_sendmethod.Properties.DataSource = EnumUtils.GetAllValues<NotifySendMethod>()
				.Select(p => new { value = (int)p, caption = TranslateUtils.TranslateEnum(p) }).ToList();
			lue_prov_sendmethod.Properties.ValueMember = "value";
			lue_prov_sendmethod.Properties.DisplayMember = "caption";
			lue_prov_sendmethod.EditValue = options.GetItem(OptItems.MyDataProvider_tornevo_SendMethod).ValueInt;
			lue_prov_sendmethod.EditValueChanged += (o, e) =>
			{
				options.GetItem(OptItems.MyDataProvider_tornevo_SendMethod).SetValue(lue_prov_sendmethod.EditValue);
				options.GetItem(OptItems.MyDataProvider_tornevo_SendMethod).SaveChanges();
			};

			sb_prov_credentials.Click += (o, e) =>
			{
				// Credentials are checked only when a provider is chosen, but the shown info is
				// refreshed either way.
				if (lu_providers.EditValue is MyDATAProviders provider)
					DX.Modules.Reports.InvoiceDocReport.CheckProviderCredentials(true, provider);
				UpdateProviderInfo();
			};
		}

		private void UpdateProviderInfo()
		{
			var res = tornevo.Core.WebRequests.ProviderCredentials.GetProviderCredentialsFromDb();
			lue_prov_credentials.Properties.NullText = res.Finished && res.Object != null
				? res.Object.UserId
				: Resource1.MyData_CredentialsNotAvailable;
		}

		#endregion

		#region Sign box

		private void radioGroup1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The switch is applied with the button, and only when it differs from the stored option.
			applyboxenable.Enabled = tsBox.IsOn != Configuration.options.opt_boxrequired;
		}

		private void applyboxenable_Click(object sender, EventArgs e)
		{
			var opts = Configuration.options;
			// The switch is saved into Configuration.options at once, and the main window's
			// sign-box state follows it. The button stays disabled until the switch differs from
			// the stored option again.
			opts.opt_boxrequired = tsBox.IsOn;
			opts.Save();
			Configuration.options = opts;
			_Program.mainFormNew?.EnableSignBox(tsBox.IsOn);
			applyboxenable.Enabled = false;
		}

		private void simpleButton1_Click(object sender, EventArgs e)
		{
			// The details dialog is disposed when the block ends. BoxDetails is read again
			// afterwards so the memo shows the current details.
			using (MySimpleForm f = MetaData.CreateModalForm())
			{
				f.Owner = FindForm();
				f.Text = Resource1.BoxDetails;
				MetaData.OpenUserControlInModal(typeof(BoxDetailsDesktop), f.MyPanel, null);
			}
			BoxDetailsMemoEdit.EditValue = tornevo.Core.SignBox.SignBox.BoxDetails?.ToString();
		}

		private void na_signbox_rte_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			e.DisplayText = "-";
		}

		#endregion

		#region Voucher types

		/// <summary>
		/// Null when the focused node's record is not a VoucherType.
		/// </summary>
		private VoucherType FocusedVoucherType => treeListVoucherTypes.GetDataRecordByNode(treeListVoucherTypes.FocusedNode) as VoucherType;

		private void treeList2_CustomNodeCellEdit(object sender, GetCustomNodeCellEditEventArgs e)
		{
			// Group rows (voucher type groups) have nothing to edit; machine signing is offered only
			// where the voucher type supports it.
			if (treeListVoucherTypes.GetDataRecordByNode(e.Node) is VoucherType vt)
			{
				// A code of 0 or less, or a node with children, marks a group row; it gets the
				// blank editor, which shows no text.
				if (vt.Code <= 0 || e.Node.HasChildren)
					e.RepositoryItem = na_vouchertype_rte;
				else if (e.Column == col_vtyp_machine_sign && vt.vtyp_machine_sign == MachineSignOptionEnum.NotApplicable)
					e.RepositoryItem = notsupported_rte;
			}
		}

		private void treeList2_ShowingEditor(object sender, CancelEventArgs e)
		{
			var vt = FocusedVoucherType;
			// Editing is refused on the same rows that get the blank editor, and when no voucher
			// type is focused.
			e.Cancel = vt == null || vt.Code <= 0 || treeListVoucherTypes.FocusedNode.HasChildren;
		}

		private void treeList2_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
		{
			// The groups stay expanded.
			e.CanCollapse = false;
		}

		private void treeList2_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
		{
			if (e.Node.HasChildren)
				e.Appearance.Font = AppAppearance.BoldFont;
		}

		private void na_vouchertype_rte_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			e.DisplayText = "";
		}

		private void be_alterseries_CustomDisplayText(object sender, CustomDisplayTextEventArgs e)
		{
			// The cell shows how many series the voucher type has.
			if (e.Value is int code)
			{
				// Counts the series by the cell's voucher-type code: three series show "3", and
				// none shows an empty cell.
				var count = ObjectLists.VoucherTypeSeries.Count(p => p.VoucherTypeCode == code);
				e.DisplayText = count > 0 ? count.ToString() : "";
			}
		}

		private void be_alterseries_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			var vt = FocusedVoucherType;
			if (vt == null || vt.Code <= 0) return;
			// The tree is refreshed after the series dialog closes so the count cells update.
			using (var f = new DX.Forms.frmVoucherTypeSeries(vt))
				f.ShowDialog(FindForm());
			treeListVoucherTypes.RefreshDataSource();
		}

		/// <summary>The copies each voucher type prints (VoucherCopies).</summary>
		private void UpdateVoucherCopies()
		{
			// VoucherCopies is replaced with a fresh list on each call.
			VoucherCopies = conn.QueryScriptList("SELECT * FROM [VoucherCopies]").ToList();
		}

		/// <summary>
		/// The three header buttons of the invoice comments group add, remove and edit the comment
		/// templates (template notes) offered in the invoice form.
		/// </summary>
		private async void lcg_inv_comments_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.BaseButtonEventArgs e)
		{
			// index is the position of the pressed header button, or -1 if it is not found. 0
			// adds, 1 deletes, and any other value edits.
			int index = -1;
			for (int i = 0; i < lcg_inv_comments.CustomHeaderButtons.Count; i++)
				if (lcg_inv_comments.CustomHeaderButtons[i] == e.Button) index = i;

			Note note = null;
			// Delete and edit first ask which template to use. A cancelled pick, or a template no
			// longer in the list, ends the click.
			if (index != 0)
			{
				var notes = ObjectLists.TemplateNotes.Select(n => new CodeCaptionPair { Code = n.Code, Caption = n.TemplateName ?? n.Text }).ToList();
				var pick = Out.ShowLookup(lcg_inv_comments.Text, notes, lcg_inv_comments.Text);
				if (pick.Item2 != OutResult.OK || pick.Item1 == null) return;
				note = ObjectLists.TemplateNotes.FirstOrDefault(n => n.Code == pick.Item1.Code);
				if (note == null) return;
			}

			Result res;
			if (index == 1)
			{
				if (Out.ShowWarning(Resource1.CONFIRM_DELETE, OutChoices.OKCancel) != OutResult.OK) return;
				res = Notes.Delete(note.Code, note.VersionId);
			}
			else
			{
				// The input box starts with the template's text, or empty when adding. A blank
				// answer ends the click.
				var text = await Out.ShowInputBox(lcg_inv_comments.Text, lcg_inv_comments.Text, note?.Text);
				if (string.IsNullOrWhiteSpace(text)) return;
				// A new template gets code -1 before its first save.
				note ??= new Note { Code = -1, Type = NotesTypeEnum.Template, Visible = true };
				note.Text = text;
				var firstline = text.Split('\n')[0];
				// A name is set only when the note has none: the first line of the text, cut to 50
				// characters. A 70-character first line keeps only its first 50.
				note.TemplateName ??= firstline.Length > 50 ? firstline.Substring(0, 50) : firstline;
				res = Notes.Edit(new Provider<Note>(note));
			}
			if (!res.Finished)
				Out.ShowDialog(res.GetFirstError);
			// The template cache is reset after every delete or save, whether it finished or not.
			ObjectLists.ResetTemplateNotes();
		}

		#endregion

		#region Resources (associates)

		private void ResetAssociatesDatasource()
		{
			// A BindingList makes rows added by the header button appear in the tree at once. Only
			// visible associates are loaded.
			resourceslist = new BindingList<Associate>(conn.ORMListObject<Associate>("sale_visible = 1").ToList());
			tlResources.KeyFieldName = nameof(Associate.Code);
			// The key and parent fields make the list a tree: an associate's ParentId names its
			// parent's Code.
			tlResources.ParentFieldName = nameof(Associate.ParentId);
			tlResources.DataSource = resourceslist;
		}

		private void SetResourcesButtonActions(LayoutControlGroup lcgheader)
		{
			// Add is disabled in a trial installation and delete is disabled with no focused node.
			// Both are re-evaluated when the focus moves.
			DXEditorButton.SetupCustomHeaderOptions(lcgheader,
				new ButtonOptions(IconType.Add_32x32, ImageType.Colored, null)
				{
					Caption = Translations.S("BarItem_new"),
					Enabled = o => !UserRegInfo.IsTrial(),
					PushAction = o =>
					{
						// A new blank associate goes into the list and is written by SaveAll with
						// the others.
						resourceslist.Add(new Associate { Name = "", Visible = true });
						Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
					}
				},
				new ButtonOptions(IconType.Remove_32x32, ImageType.GrayScaled, null)
				{
					Caption = Translations.S("BarItem_delete"),
					Enabled = o => tlResources.FocusedNode != null,
					PushAction = o =>
					{
						if (tlResources.GetDataRecordByNode(tlResources.FocusedNode) is Associate ass
							&& Out.ShowWarning(Resource1.CONFIRM_DELETE, OutChoices.OKCancel) == OutResult.OK)
						{
							var before = new DataChange<ORMObject>() { Object = ass };
							// The before-delete handler can stop the delete by leaving before
							// unfinished; its first error is then shown.
							Associate_RowDeleteBefore(tlResources, before);
							if (!before.Finished)
							{
								Out.ShowDialog(before.GetFirstError);
								return;
							}
							Associate_RowDelete(tlResources, ass.Delete(false));
						}
					}
				});
			tlResources.FocusedNodeChanged += (o, e) => DXEditorButton.InvokeEnabledCustomHeaderButtons(lcgheader);
		}

		#endregion

		#region Restore (first-run wizard)

		private void DisableRestore()
		{
			ChangeEnableRestore(false);
			// Restore is disabled, and its items are also hidden.
			lciRestoreCheck.Visibility = lciRestoreData.Visibility = esRestore.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
		}

		private void ChangeEnableRestore(bool disable)
		{
			// disable: the restore choice is taken away (trial, server, no backup).
			cbRestoreDB.Enabled = !disable;
			// The restore button needs the check box to be both enabled and checked; disabling
			// also unchecks it.
			bRestoreDB.Enabled = !disable && cbRestoreDB.Checked;
			if (disable) cbRestoreDB.Checked = false;
		}

		private void ceFirstTime_CheckedChanged(object sender, EventArgs e)
		{
			// A new installation and a restore exclude each other.
			if (ceFirstTime.Checked) cbRestoreDB.Checked = false;
		}

		private void cbRestoreDB_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking the other box raises that box's handler, which does nothing on uncheck,
			// so the two handlers do not loop.
			if (cbRestoreDB.Checked) ceFirstTime.Checked = false;
			bRestoreDB.Enabled = cbRestoreDB.Checked && cbRestoreDB.Enabled;
		}

		private void simpleButton1_Click_1(object sender, EventArgs e)
		{
			// The click does nothing without a cloud backup to restore, and nothing unless the
			// user answers Yes.
			if (latestclouddb == null) return;
			if (Out.ShowQuestion(Resource1.Confirm_DB_Restore) != OutResult.Yes) return;

			using (var f = new DX.Forms.frmSelectBackupInstance(latestclouddb, true))
				f.ShowDialog(FindForm());
			// Once the restored data holds the company, the wizard restarts the program's start.
			var owner = conn.ORMObject<Individual>("cust_code = " + Configuration.opt_cust_code);
			// A restored company is recognised by the owner's customer having a non-blank name.
			// Only then is the wizard's form closed with Retry.
			if (!string.IsNullOrWhiteSpace(owner?.Name) && Metadata.ModalForm != null)
			{
				Metadata.ModalForm.DialogResult = DialogResult.Retry;
				Metadata.ModalForm.Close();
			}
		}

		#endregion
	}
}
