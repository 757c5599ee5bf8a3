/*
 * Sets up the company options editor. The constructor fills the lookups for tax authority, VAT
 * kind, tax type, withheld category and inventory period resolution, prepares the voucher-type and
 * associates tree lists, and wires validation and change handlers. The wizard flag switches
 * between first-run mode, which may look for cloud backups to restore, and normal mode, which
 * disables restore. Associates edited in tlResources are run through Associates.Edit when a node
 * is validated, and through Associates.ValidateDelete before they are deleted. English company
 * details are kept in owner_english, which is either loaded by code or copied from the customer
 * row. In the wizard, ContentIsLoaded has to be called once the page shows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.Registration;
using tornevo.Core.PersistentData;

using DaltaVio;
using DaltaVio.DX.Controls;
using DaltaVio.ORM;
using DevExpress.Data;
using DevExpress.XtraReports.UI;
using DevExpress.XtraEditors;
using Resource1 = DaltaVio.Resource1;
using System.Data;
using DevExpress.XtraReports.Parameters;
using System.Collections.Generic;
using System.Threading.Tasks;
using DevExpress.XtraEditors.Repository;
using tornevo.Core.ORM.Model.myDATA;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout.Adapters;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Utils.Drawing;
using DevExpress.XtraTreeList;
using System.ComponentModel;

namespace DaltaVio
{
	public partial class OptionsForm : MyUserControlOwner, IUCExtension
	{
		bool ensuremandatoryfill = false;

		/// <summary>
		/// Every transmission channel except None; these are the token choices given to the voucher
		/// types tree.
		/// </summary>
		TransmissionChannelEnum[] mydataproviders = EnumUtils.GetAllValues<TransmissionChannelEnum>()
																			.Where(x => x != TransmissionChannelEnum.None)
																			.ToArray();

		/// <summary>
		/// Last backup returned by GetAvailableBackupsOnCloud. It stays null when the list is empty
		/// or the query fails, and it drives the first-time and restore check boxes.
		/// </summary>
		private BackupInstance latestclouddb = null;

		/// <summary>
		/// Company details in English, bound to lcgSecondLang and shared by HandleEnglishTab,
		/// BindEnglishControl and CopyGreekDataToEnglish.
		/// </summary>
		private Individual owner_english = null;

		BindingList<Associate> resourceslist = null;

		List<Dict> VoucherCopies = new List<Dict>();
		CultureNamesEnum culturename = CultureNamesEnum.en;

		/// <summary>
		/// Δημιουργία του αντικειμένου.
		/// </summary>
		/// <param name="code">Ο κωδικός της επιχείρησης. Αν είναι 0 χρησιμοποιείται ο τρέχων κωδικός των ρυθμίσεων.
		/// </param>
		/// <param name="iswizard">Αν η φόρμα ανοίγει μέσα από τον οδηγό πρώτης εγκατάστασης</param>
		/// <param name="parentform">Η φόρμα ανάκλησης</param>
		public OptionsForm(int code, bool iswizard, Form parentform)
		{
			InitializeComponent();

			this.FixLostControls();

			// Returns before any data access, so the designer only gets the initialized
			// components.
			if (DesignMode)
				return;

			// Only a registered first run upgrades the voucher-type extras through the connection
			// string; ObjectLists.ResetVoucherTypes runs right after the upgrade.
			if (iswizard && !UserRegInfo.IsTrial())
			{
				var conn_string = conn.GetCS();
				Upgrade.Upgrade_VoucherTypeExtra(conn_string);
				ObjectLists.ResetVoucherTypes();
			}

			conn.AskForCurrentVersion();

			this.ucPicture2.ShowPicture = false;

			// Only visible tax authorities are listed, ordered by IntCode; the editor shows Name
			// and stores Code.
			this.taxa_codeLookUpEdit.Properties.DataSource = Data.TaxAuthorities
														.Where(p => p.Visible)
														.OrderBy(p => p.IntCode)
														.ToList();
			this.taxa_codeLookUpEdit.Properties.DisplayMember = "Name";
			this.taxa_codeLookUpEdit.Properties.ValueMember = "Code";

			// The company's tax type, from the tax types as the customer form lists them.
			LOVValue_UI<LOVValue>.BindLOVCaption(this.cust_taxtypeSpinEdit.Properties, ObjectLists.GetListOfValues("taxtype").Where(x => x.Name != "TaxTypeNone"));

			this.colOtherMyDataProvider.Tag = this.te_mydataproviders;

			treeListVoucherTypes.SetupTreeListGrid<TransmissionChannelEnum>("TransmissionChannel", mydataproviders);
			te_mydataproviders.ApplyColors<TransmissionChannelEnum>();

			// Adding a channel that fails validation for the focused voucher type cancels the
			// edit.
			te_mydataproviders.EditValueChanging += RepositoryItemTokenEdit_EditValueChanging;

			//	Hide mydata custom element
			this.col_vtyp_machine_sign.Visible = false;
			this.col_vtyp_machine_sign.VisibleIndex = -1;


			this.AllowDrop = true;

			// Adds the deletebutton entry to the Tag metadata string of tlResources before the
			// button actions of lcg_resources are set.
			tlResources.Tag = MetaData.AppendString(tlResources.Tag, GridRowButtonsEnum.deletebutton.ToString(), null);
			SetResourcesButtonActions(this.lcg_resources);

			treeListVoucherTypes.PrepareTreeList(GridOptions.HeaderAlign);


			tlResources.PrepareTreeList(GridOptions.HeaderAlign);

			this.BindFormControls(ref customersBindingSource);

			SetEndInitOnFormShown(parentform);

			// Basic options
			this.Metadata = new MetaData(this, parentform);

			this.lcg_refreshviewer.HighlightFocusedItem = DevExpress.Utils.DefaultBoolean.False;


			if (code != 0)
				Metadata.SelectedCode = code;
			else
				code = this.opt_code;


			this.HasFixedSize = false;

			// Filtering on taxa_code also searches taxa_name and taxa_intcode.
			Metadata.MultipleFilters = new Dictionary<string, List<string>>()
			{
				{ "taxa_code", new List<string>(){ "taxa_name", "taxa_intcode" } }
			};

			Metadata.ApplyDefaultFormButtons("save");

			if (iswizard)
			{
				UserRegInfo.SetReadOnlyMode();

				// Trial installations and remote databases cannot restore; otherwise the cloud is
				// queried for backups.
				if (UserRegInfo.IsTrial() || alneria.Connectivity.ConnBase.RemoteDB)
				{
					DisableRestore();
				}
				else
				{
					//	Λαμβάνουμε αντίγραφα από το cloud για ανάκτηση
					GetAvailableBackupsOnCloud();
				}

				// The wizard drives navigation, so the save-and-close and close buttons are
				// removed.
				Metadata.FormButtons.RemoveAll(p => p.name == "saveclose" || p.name == "close_detail");

				// ceFirstTime starts checked when latestclouddb holds no backup at this point.
				if (latestclouddb == null)
					ceFirstTime.Checked = true;

				//	Αποθηκεύουμε το wizard για να δώσει επόμενο βήμα στο τέλος
				WizardControl = Metadata.ModalForm.Controls[0].Controls["wizardControl1"] as DevExpress.XtraWizard.WizardControl;

				Metadata.ModalForm.FormClosing += ModalForm_FormClosing;
			}
			else
			{
				DisableRestore();

				//	Το πεδίο ΑΦΜ είναι επεξεργάσιμο μόνο όταν υπάρχει server
				var enable_cust_afm = false;
				if (Configuration.conn_server != null) enable_cust_afm = true;

				cust_afmTextEdit.Properties.ReadOnly = !enable_cust_afm;

			}


			// The tax authority must be filled before saving.
			Metadata.SetMandatory(taxa_codeLookUpEdit, true);



			//	Είδη ΦΠΑ
			this.opt_fpalookUpEdit.Properties.Columns.Clear();
			// The drop-down shows four columns with translated headers, while the closed editor
			// shows Descr and stores Code.
			this.opt_fpalookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("Name", Translations.S("FPAName")));
			this.opt_fpalookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("DescrUpper", Translations.S("NormalFPA")));
			this.opt_fpalookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("DescrLower", Translations.S("ReducedFPA")));
			this.opt_fpalookUpEdit.Properties.Columns.Add(new LookUpColumnInfo("Obsolete", Translations.S("EnabledFPA")));
			this.opt_fpalookUpEdit.Properties.ShowHeader = true;

			// The options editor offers only visible VAT kinds, while repositoryItemLookUpEdit2
			// gets the full list, so a value holding a hidden kind can still be displayed there.
			this.opt_fpalookUpEdit.Properties.DataSource =
				Configuration2.data
				.GetFPAForCountry(null)
				.Where(p => p.Visible);

			this.opt_fpalookUpEdit.Properties.DisplayMember = "Descr";
			this.opt_fpalookUpEdit.Properties.ValueMember = "Code";

			this.repositoryItemLookUpEdit2.DataSource = Configuration2.data.GetFPAForCountry(null);

			// Caps the registry text at the database length of Customers.cust_gencommregistry.
			var max_gencommreg = conn.GetMaxFieldLength("Customers", "cust_gencommregistry");
			this.te_gencommreg.Properties.MaxLength = (int)max_gencommreg;
			this.Title = Resource1.Options;

			UpdateVoucherCopies();


			cust_afmTextEdit.Validating += cust_afmTextEdit_Validating;

			//	Monitor changes to control
			specialitiesLookUpEdit.EditValueChanging += specialitiesLookUpEdit_EditValueChanging;

			EnabledInTrial = new Control[] { this.specialitiesLookUpEdit };

			// Once the configured current time is more than a day past a fixed cutoff, the
			// reduced-tax area field is hidden; before that, changes to it are only monitored.
			if ((Configuration.Now - new DateTime(2015, 10, 01)).TotalDays > 1)
			{
				//	Hide reduced tax for country (if not greek)          
				MetaData.Visible(this.tableLayoutPanel2ConvertedLayout, this.reducedtax_areaLookUpEdit, false);
			}
			else
			{
				//	Monitor changes to control
				this.reducedtax_areaLookUpEdit.EditValueChanging += reducedtax_areaLookUpEdit_EditValueChanging;
			}

			//	Hide dtax
			MetaData.Visible(this.tableLayoutPanel2ConvertedLayout, this.opt_dtaxSpinEdit, false);

			// Lists withheld_mydata values that have a decimal rate, keyed by Code.
			LOVValue_UI<LOVValue>.BindLOV(this.tle_withheldcategory.Properties, "withheld_mydata", "lval_value_dec is not null", "Code");

			this.tle_withheldcategory.CustomDisplayText += (o, e) =>
			{
				//	If a number is in
				if (e.Value is int)
				{
					LOVValue_MyData lov_item = ObjectLists_MyData.GetFromORM(MyDataListTypesEnum.Withheld, (int)e.Value);

					// Shows the rate as a percent, then the caption; e.g. a ValueDecimal of 0.2
					// formatted with ##.##% gives "20%", so the text reads "20% - " followed by
					// the caption.
					e.DisplayText = string.Format("{0:##.##%}", lov_item.ValueDecimal) + " - " + lov_item.Caption;
				}
			};

			this.InitMydata();
			UpdateMyDATAInfo();

			this.InitProvider();
			UpdateProviderInfo();



			this.PosPaymentForm = new OptionsFormPOSPayments(lcg_posmanagers, gc_posmanagers, this.ParentForm, this.Metadata);
			// Payment providers load on a thread-pool task, so the constructor does not wait for
			// them.
			Task.Run(() => this.PosPaymentForm.InitPaymentProviders());



			// Each of the three resolution choices is wrapped in OptionsItemValue only to read its
			// value and its translated caption through S<OptItems>(); they are then bound as
			// value/caption pairs.
			var optInventoryPeriodResolution = options.GetORMItem(OptItems.InventoryItemsPeriodResolution);
			var lueinvtype_values = new OptionsItemValue[]
			{
				new OptionsItemValue(this.opt_code, optInventoryPeriodResolution, InventoryPeriodResolution.ByTransformation),
				new OptionsItemValue(this.opt_code, optInventoryPeriodResolution, InventoryPeriodResolution.ByAcceptance),
				new OptionsItemValue(this.opt_code, optInventoryPeriodResolution, InventoryPeriodResolution.ByFinancial),
			}
			.Select(x => new { value = x.Value, caption = x.S<OptItems>() })
			.ToList();

			lue_invperiodresolution.Properties.BindLookupEdit(lueinvtype_values, "value", "caption");

			lue_invperiodresolution.Properties.PrepareColumns();


			Metadata.SetMandatory(te_invitem_salesprefix);
			te_invitem_salesprefix.Validating += (object o, CancelEventArgs e) =>
			{
				// When Validate returns a ResultItem, its message becomes a critical error on the
				// edit; a null or non-string value skips the check.
				if (o is TextEdit tte && tte?.EditValue is string value && GetOptItem_Inventory_SalesPrefix.Item.Validate(value) is ResultItem validation_result)
				{
					Metadata.SetError(tte, validation_result.Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
				}
			};

			Metadata.SetMandatory(te_invitem_purchprefix);
			te_invitem_purchprefix.Validating += (object o, CancelEventArgs e) =>
			{
				// Same check as the sales prefix, using the purchases prefix rule.
				if (o is TextEdit tte && tte?.EditValue is string value && GetOptItem_Inventory_PurchasesPrefix.Item.Validate(value) is ResultItem validation_result)
				{
					Metadata.SetError(tte, validation_result.Message, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical);
				}
			};


			//	Τύπος εξαίρεσης από φΠα
			DXLookup.CreateMyDataListEditor(MyDataListTypesEnum.VatExemption, this.tle_vatexemption, true);

			this.taxa_codeLookUpEdit.CustomDisplayText += this.taxa_codeLookUpEdit_CustomDisplayText;

			this.tsBox.EditValueChanged += radioGroup1_SelectedIndexChanged;


			// Creates the viewer if the designer did not, so the handler can always attach.
			ucReportViewer1 ??= new DX.Controls.ucReportViewer(); ucReportViewer1.ReportLayoutChanged += ucReportViewer1_SelectionChanged;


			Metadata.ModalForm.FormClosed += ModalForm_FormClosed;

			this.applyboxenable.Enabled = false;

			// RowDeleteBefore checks whether the associate may be deleted; RowDelete then acts on
			// the outcome.
			Metadata.RowDelete += Associate_RowDelete;
			Metadata.RowDeleteBefore += Associate_RowDeleteBefore;




			if (UserRegInfo.IsTrial())
			{
				// Trial mode turns off the box controls and the second-language tab.
				this.BoxDetailsButton.Enabled = this.applyboxenable.Enabled = this.tsBox.Enabled = false;

				this.lcgSecondLang.PageEnabled = false;

				ChangeEnableRestore(true);
			}


			this.logo_pictureEdit.IsModifiedChanged += this.logo_pictureEdit_IsModifiedChanged;
			this.logo_pictureEdit.Picture.Properties.NullText = "80pixels x 80pixels";

			this.signature_pictureEdit.IsModifiedChanged += this.logo_pictureEdit_IsModifiedChanged;

			this.repositoryItemToggleSwitch1.AllowFocused = false;

			this.verifyEmailEdit2 ??= new VerifyEmailEdit();

			// After verification the current version is fetched again, and the new version ids are
			// copied into the options and customer rows so that they match the reloaded records.
			this.verifyEmailEdit2.VerifiedChanged += delegate
			{
				//	Force update in order to reload options in UDT
				this.CurrentVersion = conn.AskForCurrentVersion();

				if (options is Options opt)
				{
					this.OptionsDataRow["versionid"] = opt.VersionId;
					this.OptionsDataRow["opt_verifiedemail"] = opt.opt_verifiedemail;
				}

				if (options.OwnerBase is Customer customer)
					this.CustomersDataRow["versionid"] = customer.VersionId;
			};


			// English details exist only when the options name an English customer code above
			// zero.
			if (options is not null && options.cust_code_en > 0)
			{
				this.HandleEnglishTab();
			}
			// Until the English details are made (their tab shown), nothing of them is saved, so their fields are not required.
			else
			{
				this.SetEnglishDetailsMandatory(false);
			}


			// A backup found in the cloud preselects restore and moves focus to its button.
			if (latestclouddb != null)
			{
				this.cbRestoreDB.Checked = true;
				this.bRestoreDB.Focus();
			}
		}



		private void RepositoryItemTokenEdit_EditValueChanging(object sender, ChangingEventArgs e)
		{
			// Runs only when both values are token strings and the focused node is a VoucherType.
			if (e.OldValue is string oldvalue && e.NewValue is string newvalue && treeListVoucherTypes.GetDataRecordByNode(treeListVoucherTypes.FocusedNode) is VoucherType vt)
			{
				var oldvalues = VoucherTypeExtra.ParseTokensValue(oldvalue);
				var newvalues = VoucherTypeExtra.ParseTokensValue(newvalue);

				// Only added tokens are checked: e.g. old {A,B} and new {A,B,C} checks C alone.
				// Removing tokens is never checked.
				var except = newvalues.Except(oldvalues).ToArray();

				if (except != null && except.Length != 0)
				{
					foreach (var item in except)
					{
						var check = tornevo.Core.API.VoucherTypeExtras.Validate_TransmissionChannel(vt, item);

						// Any non-null result from Validate_TransmissionChannel cancels the whole
						// change.
						if (check != null)
						{
							e.Cancel = true;
						}
					}
				}
			}
		}


		/// <summary>
		/// Both prefix items are read from the current options on every access.
		/// </summary>
		private OptionsItemValue GetOptItem_Inventory_SalesPrefix => options.GetItem(OptItems.InventoryItemsCodeName_SalesPrefix);
		private OptionsItemValue GetOptItem_Inventory_PurchasesPrefix => options.GetItem(OptItems.InventoryItemsCodeName_PurchasesPrefix);


		#region Resources - Associates Grid

		private void tlResources_ValidateNode(object sender, ValidateNodeEventArgs e)
		{
			if (tlResources.GetDataRecordByNode(e.Node) is Associate ass)
			{
				// IntCode is overwritten with Name before the edit, so the two match for every
				// associate validated here.
				ass.IntCode = ass.Name;

				var result = Associates.Edit(new Provider<Associate>(ass));

				// On failure the grid marks the errors and the node stays invalid, which keeps the
				// user on it; on success every column's issue mark is cleared and the tab's error
				// state is checked again.
				if (!result.Finished)
				{
					Metadata.Validate(tlResources, result);
					e.Valid = false;
				}
				else
				{
					tlResources.Columns.ToList().ForEach(x => Metadata.ClearColumnWithIssues(x));

					e.Valid = true;

					Metadata.CheckTabPageForError(tlResources);
				}
			}
		}


		private void Associate_RowDeleteBefore(object sender, Result result)
		{
			if (result != null)
			{
				// Runs only for a finished DataChange. Delete-validation failures are merged into
				// the same result object, so the failure travels with it.
				if (result is DataChange<ORMObject> _dc && _dc.Finished)
				{
					var provider = new Provider<Associate>(_dc.Object as Associate);

					var valdelete = Associates.ValidateDelete(provider);
					//	Εμφάνιση μηνυμάτων σφάλματος
					if (!valdelete.Finished)
					{
						result.MergeItems(valdelete);
					}
					else
						tlResources.Columns.ToList().ForEach(x => Metadata.ClearColumnWithIssues(x));


					Metadata.CheckTabPageForError(tlResources);
				}
			}

		}


		private void Associate_RowDelete(object sender, Result result)
		{
			// An unfinished result shows its first error and stops; a finished one marks the form
			// as modified unless it already is.
			if (!result.Finished)
			{
				Out.ShowDialog(result.GetFirstError);
				return;
			}
			else
			{
				if (Metadata.IsModified != ModifiedEnum.MODIFIED_YES)
					Metadata.SetModifiedIfNotDisabled(ModifiedEnum.MODIFIED_YES);
			}


			if (result is DataChange<ORMObject> _dc)
			{
				if (_dc.ExecutionType != TypeOfChange.Delete || _dc.ExecutionType != TypeOfChange.Undeleted)
				{
					// Reloads the associates data source and expands every node.
					ResetAssociatesDatasource();

					tlResources.ExpandAll();
				}
			}
		}

		#endregion


		#region Restore


		/// <summary>
		/// Skipped when a server connection is configured. Being async void, it hands control back
		/// to the constructor at the first await.
		/// </summary>
		private async void GetAvailableBackupsOnCloud()
		{
			if (Configuration.conn_server != null)
				return;

			var owner = UserRegInfo.InstallationName;
			var res = await tornevo.Core.API.DBTasks.Backup.GetDBBackupFilesOnCloud();

			var label = "";
			// On failure the result is logged and the label shows the connection error text.
			if (!res.Finished)
			{

				Log.WriteResult(res);
				label += tornevo.Core.API.Resource1.Backup_ErrorConnecting;

			}
			else
			{

				if (res.Object != null && res.Object.Count() > 0)
				{
					// Takes the last item in the order the call returned it.
					latestclouddb = res.Object.LastOrDefault();

					latestclouddb.BackupTime.ToString("yyyy-MM-dd HH:mm:ss");
				}
				else
					label += "";


			}

			label_dboncloud.Text = label;
		}
		#endregion

		#region Handle English control

		//		Used in wizard to help user insert english data for customer details

		void HandleEnglishTab(bool dontsave = false)
		{
			// When options are null no lookup runs and the company counts as existing; otherwise
			// owner_english is loaded by cust_code_en, and a missing record means it must be
			// built.
			var thecompanyexists = true;

			if (tornevo.Core.Configuration.options is not null)
			{
				owner_english = conn.ORMObject<Individual>("cust_code = " + options.cust_code_en.ToString());

				if (owner_english is null)
				{
					thecompanyexists = false;
				}
			}

			// copy from greek
			if (!thecompanyexists)
			{
				// The copy runs twice. First it creates owner_english from the customer row so
				// there is an object to bind; after binding, the second run takes the
				// existing-object path, assigns a fresh copy and binds again. RefreshViewer
				// receives the inverse of dontsave.
				CopyGreekDataToEnglish();

				BindEnglishControl();

				CopyGreekDataToEnglish();

				RefreshViewer(!dontsave);
			}
			else
			{
				BindEnglishControl();
			}
		}


		private void BindEnglishControl()
		{
			// Binding inside BeginUpdate/EndUpdate batches the layout changes; once bound, the
			// English fields become mandatory.
			layoutControl1.BeginUpdate();

			var ddw = new ORM.ORMObject_UI<Individual>(this.lcgSecondLang, owner_english);
			ddw.BindControls(false);

			layoutControl1.EndUpdate();

			SetEnglishDetailsMandatory(true);
		}

		private void SetEnglishDetailsMandatory(bool mandatory)
		{
			// These six controls make up the English details whose mandatory state is switched
			// together.
			foreach (var c in new Control[] { textEdit2, textEdit6, te_cust_english_doy, memoEdit1, textEdit10, textEdit8 })
				Metadata.SetMandatory(c, mandatory);
		}


		private void CopyGreekDataToEnglish()
		{
			var dr = CustomersDataRow;

			// Builds a new Individual from the current customer row; the registry value comes from
			// the edit box and is null unless the box holds a string.
			var copy_temp_orm = new Individual(dr, null);

			copy_temp_orm.GenCommRegistry = (te_gencommreg.EditValue is string s) ? s : null;

			// Code starts at -1 and is replaced by owner_english.Code when an English record
			// already exists.
			copy_temp_orm.Code = -1;

			// Country and tax authority texts come from the row's codes; a code with no match
			// leaves its text unset.
			var _tileCountry = Data.Countries.FirstOrDefault(p => p.Code == copy_temp_orm.cntr_code);

			if (_tileCountry is not null)
				copy_temp_orm.CountryText = _tileCountry.GetTranslation(CultureNamesEnum._default);

			var taxa = Data.TaxAuthorities.FirstOrDefault(p => p.Code == copy_temp_orm.taxa_code);

			if (taxa is not null)
			{
				copy_temp_orm.TaxAuthorityText = taxa.Name;
			}


			if (owner_english == null)
				owner_english = copy_temp_orm;
			else
			{
				// Keeping the existing code and version id means Assign replaces the contents of
				// owner_english but not its identity.
				copy_temp_orm.Code = owner_english.Code;
				copy_temp_orm.VersionId = owner_english.VersionId;

				owner_english.Assign(copy_temp_orm);

				BindEnglishControl();
			}
		}


		private void sb_resetEnglish_Click(object sender, EventArgs e)
		{
			// Cancel leaves the English details unchanged.
			if (Out.ShowWarning(Resource1.Confirm_Populate_English_Options_Details, OutChoices.OKCancel) == OutResult.Cancel)
				return;

			CopyGreekDataToEnglish();
		}

		#endregion

		#region ucReportViewer1_SelectionChanged 

		private void ucReportViewer1_SelectionChanged(object o, System.EventArgs e)
		{
			// Any report layout change disables the refresh button.
			this.sb_refreshviewer.Enabled = false;
		}

		#endregion

		/// <summary>
		/// Called by the first-run wizard once its page shows the options (the host form was shown
		/// already, so SetEndInitOnFormShown never fires there): changes count from now on.
		/// </summary>
		public void ContentIsLoaded()
		{
			EndInit();
			// Metadata may be null here, so the toolbar check is guarded.
			Metadata?.CheckAllToolStripIfEnabled();
		}

	}
}
