/*
 * Sets up the invoice form's editors, lookups and payment and item grids, mostly from resources,
 * and hooks their events to handlers.
 */
using DevExpress.Utils.Menu;
using System.Formats.Asn1;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using System.Transactions;
using DevExpress.XtraEditors.Repository;
using Newtonsoft.Json.Linq;


namespace DaltaVio
{
	public partial class InvoiceForm : MyUserControlInvoice, IUCExtension

	{

		/// <summary>
		/// Captions, masks and lookup columns fetched through resources are stored in the form's
		/// resource file rather than in this code.
		/// </summary>
		private void InitializeComponentPart2()
		{
			//
			// Generated Code
			//
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceForm));
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions2 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject5 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject6 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject7 = new DevExpress.Utils.SerializableAppearanceObject();
			DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject8 = new DevExpress.Utils.SerializableAppearanceObject();

			this.lue_cntr_code_dispatch.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns1")),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns2"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns3")),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns4"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns5")),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns6"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns7"))});
			this.lue_cntr_code_dispatch.StyleController = this.layoutControl1;
			this.lue_cntr_code_dispatch.EditValueChanged += lue_cntr_code_dispatch_EditValueChanged;

			//
			// lue_series
			// 
			resources.ApplyResources(this.lue_series, "lue_series");
			this.lue_series.MenuManager = this.barManager1;
			this.lue_series.Name = "lue_series";
			this.lue_series.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.lue_series.Properties.Appearance.FontSizeDelta = ((int)(resources.GetObject("lue_series.Properties.Appearance.FontSizeDelta")));
			this.lue_series.Properties.Appearance.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("lue_series.Properties.Appearance.FontStyleDelta")));
			this.lue_series.Properties.Appearance.Options.UseFont = true;
			this.lue_series.Properties.Appearance.Options.UseTextOptions = true;
			this.lue_series.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lue_series.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lue_series.Properties.Buttons"))))});
			
			this.lue_series.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_series.Properties.Columns"), resources.GetString("lue_series.Properties.Columns1"))});
			this.lue_series.Properties.NullText = resources.GetString("lue_series.Properties.NullText");
			this.lue_series.Properties.ShowFooter = false;
			this.lue_series.StyleController = this.layoutControl1;
			//
			// tle_withheldcategory
			//
			resources.ApplyResources(this.tle_withheldcategory, "tle_withheldcategory");
			this.tle_withheldcategory.MenuManager = this.barManager1;
			this.tle_withheldcategory.Name = "tle_withheldcategory";
			this.tle_withheldcategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("tle_withheldcategory.Properties.Buttons"))))});
			this.tle_withheldcategory.Properties.PopupFormMinSize = new System.Drawing.Size(500, 0);
			this.tle_withheldcategory.Properties.PopupWidthMode = DevExpress.XtraEditors.PopupWidthMode.ContentWidth;
			this.tle_withheldcategory.Properties.TreeList = this.treeListLookUpEdit1TreeList;
			this.tle_withheldcategory.StyleController = this.layoutControl1;
			//
			// treeListLookUpEdit1TreeList
			//
			this.treeListLookUpEdit1TreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlc_withheld_mydatacode,
            this.tlc_withhleld_name,
            this.tlc_withheld_value});
			resources.ApplyResources(this.treeListLookUpEdit1TreeList, "treeListLookUpEdit1TreeList");
			this.treeListLookUpEdit1TreeList.Name = "treeListLookUpEdit1TreeList";
			this.treeListLookUpEdit1TreeList.OptionsView.ShowButtons = false;
			this.treeListLookUpEdit1TreeList.OptionsView.ShowIndentAsRowStyle = true;
			this.treeListLookUpEdit1TreeList.OptionsView.ShowIndicator = false;
			this.treeListLookUpEdit1TreeList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemMemoEdit2});
			// 
			// tlc_withheld_mydatacode
			// 
			resources.ApplyResources(this.tlc_withheld_mydatacode, "tlc_withheld_mydatacode");
			this.tlc_withheld_mydatacode.FieldName = "MyDataCode";
			this.tlc_withheld_mydatacode.Name = "tlc_withheld_mydatacode";
			this.tlc_withheld_mydatacode.OptionsColumn.FixedWidth = true;

			//
			// tlc_withhleld_name
			//
			resources.ApplyResources(this.tlc_withhleld_name, "tlc_withhleld_name");
			this.tlc_withhleld_name.ColumnEdit = this.repositoryItemMemoEdit2;
			this.tlc_withhleld_name.FieldName = "Name";
			this.tlc_withhleld_name.Name = "tlc_withhleld_name";
			//
			// repositoryItemMemoEdit2
			// 
			this.repositoryItemMemoEdit2.Name = "repositoryItemMemoEdit2";
			//
			// tlc_withheld_value
			//
			resources.ApplyResources(this.tlc_withheld_value, "tlc_withheld_value");
			this.tlc_withheld_value.FieldName = "ValueDecimal";
			this.tlc_withheld_value.Format.FormatString = "p";
			this.tlc_withheld_value.Format.FormatType = DevExpress.Utils.FormatType.Custom;
			this.tlc_withheld_value.Name = "tlc_withheld_value";
			
			
			//
			// te_totalextraamounts
			// 
			resources.ApplyResources(this.te_totalextraamounts, "te_totalextraamounts");
			this.te_totalextraamounts.MenuManager = this.barManager1;
			this.te_totalextraamounts.Name = "te_totalextraamounts";
			this.te_totalextraamounts.Properties.Appearance.Options.UseTextOptions = true;
			this.te_totalextraamounts.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.te_totalextraamounts.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.te_totalextraamounts.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.te_totalextraamounts.Properties.Mask.EditMask = resources.GetString("te_totalextraamounts.Properties.Mask.EditMask");
			this.te_totalextraamounts.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("te_totalextraamounts.Properties.Mask.MaskType")));
			this.te_totalextraamounts.Properties.ReadOnly = true;
			this.te_totalextraamounts.StyleController = this.layoutControl1;
			//
			// ddb_templatenotes
			//
			this.ddb_templatenotes.AllowFocus = false;
			this.ddb_templatenotes.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.SplitButton;
			this.ddb_templatenotes.DropDownControl = this.menu_templatenotes;
			resources.ApplyResources(this.ddb_templatenotes, "ddb_templatenotes");
			this.ddb_templatenotes.Name = "ddb_templatenotes";
			this.ddb_templatenotes.StyleController = this.layoutControl1;
			//
			// menu_templatenotes
			//
			this.menu_templatenotes.Manager = this.barManager1;
			this.menu_templatenotes.Name = "menu_templatenotes";
			
			//
			// timeEdit2
			// 
			resources.ApplyResources(this.timeEdit2, "timeEdit2");
			this.timeEdit2.Name = "timeEdit2";
			this.timeEdit2.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.timeEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.timeEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.timeEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("timeEdit2.Properties.Buttons"))), resources.GetString("timeEdit2.Properties.Buttons1"), ((int)(resources.GetObject("timeEdit2.Properties.Buttons2"))), ((bool)(resources.GetObject("timeEdit2.Properties.Buttons3"))), ((bool)(resources.GetObject("timeEdit2.Properties.Buttons4"))), ((bool)(resources.GetObject("timeEdit2.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("timeEdit2.Properties.Buttons6"), resources.GetObject("timeEdit2.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("timeEdit2.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("timeEdit2.Properties.Buttons9"))))});
			this.timeEdit2.Properties.Mask.EditMask = resources.GetString("timeEdit2.Properties.Mask.EditMask");
			this.timeEdit2.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("timeEdit2.Properties.Mask.MaskType")));
			this.timeEdit2.StyleController = this.layoutControl1;
			//
			// timeEdit1
			// 
			resources.ApplyResources(this.timeEdit1, "timeEdit1");
			this.timeEdit1.Name = "timeEdit1";
			this.timeEdit1.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
			this.timeEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.timeEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.timeEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("timeEdit1.Properties.Buttons"))), resources.GetString("timeEdit1.Properties.Buttons1"), ((int)(resources.GetObject("timeEdit1.Properties.Buttons2"))), ((bool)(resources.GetObject("timeEdit1.Properties.Buttons3"))), ((bool)(resources.GetObject("timeEdit1.Properties.Buttons4"))), ((bool)(resources.GetObject("timeEdit1.Properties.Buttons5"))), editorButtonImageOptions2, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, resources.GetString("timeEdit1.Properties.Buttons6"), resources.GetObject("timeEdit1.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("timeEdit1.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("timeEdit1.Properties.Buttons9"))))});
			this.timeEdit1.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.DateTimeMaskManager));
			this.timeEdit1.Properties.MaskSettings.Set("useAdvancingCaret", true);
			this.timeEdit1.Properties.MaskSettings.Set("mask", "HH:mm");
			this.timeEdit1.StyleController = this.layoutControl1;
			this.timeEdit1.Tag = "[SignDate_Time]";
			//
			// lcSign
			//
			this.lcSign.AllowHtmlString = true;
			this.lcSign.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.lcSign.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("lcSign.Appearance.BackColor2")));
			this.lcSign.Appearance.BorderColor = System.Drawing.Color.Transparent;
			this.lcSign.Appearance.Options.UseBackColor = true;
			this.lcSign.Appearance.Options.UseBorderColor = true;
			this.lcSign.Appearance.Options.UseTextOptions = true;
			this.lcSign.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.lcSign, "lcSign");
			this.lcSign.Name = "lcSign";
			this.lcSign.StyleController = this.layoutControl1;
			//
			// lcFinalStatus
			//
			this.lcFinalStatus.AllowHtmlString = true;
			resources.ApplyResources(this.lcFinalStatus, "lcFinalStatus");
			this.lcFinalStatus.Name = "lcFinalStatus";
			this.lcFinalStatus.StyleController = this.layoutControl1;
			//
			// customerDebtTextEdit
			//
			resources.ApplyResources(this.customerDebtTextEdit, "customerDebtTextEdit");
			this.customerDebtTextEdit.Name = "customerDebtTextEdit";
			this.customerDebtTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.customerDebtTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.customerDebtTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.customerDebtTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.customerDebtTextEdit.Properties.Mask.EditMask = resources.GetString("customerDebtTextEdit.Properties.Mask.EditMask");
			this.customerDebtTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("customerDebtTextEdit.Properties.Mask.MaskType")));
			this.customerDebtTextEdit.Properties.ReadOnly = true;
			this.customerDebtTextEdit.StyleController = this.layoutControl1;
			this.customerDebtTextEdit.Tag = "print";
			//
			// pmethodsContainerControl
			//
			resources.ApplyResources(this.pmethodsContainerControl, "pmethodsContainerControl");
			this.pmethodsContainerControl.Controls.Add(this.pmethodsGridControl);
			this.pmethodsContainerControl.Name = "pmethodsContainerControl";
			//
			// pmethodsGridControl
			//
			this.pmethodsGridControl.DataSource = this.invoicePaymentsBindingSource;
			resources.ApplyResources(this.pmethodsGridControl, "pmethodsGridControl");
			this.pmethodsGridControl.MainView = this.pmethods_gridView;
			this.pmethodsGridControl.Name = "pmethodsGridControl";
			this.pmethodsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit2,
            this.repositoryItemDateEdit1,
            this.ipay_typeLookUpEdit, 
            this.banksLookUpEdit});
			this.pmethodsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.pmethods_gridView});
			//
			// invoicePaymentsBindingSource
			//
			this.invoicePaymentsBindingSource.DataMember = "InvoicePayments";
			//
			// pmethods_gridView
			//
			this.pmethods_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colipay_code,
            this.colinvi_code1,
            this.ipay_amount, 
            this.ipay_type,
            this.ipay_card_notranche,
            this.ipay_cache_date,
            this.ipay_number, 
            this.ipay_cache_bank,
            this.colipay_visible,
            this.PaymentPosStatus
           });
			this.pmethods_gridView.GridControl = this.pmethodsGridControl;
			this.pmethods_gridView.Name = "pmethods_gridView";
			this.pmethods_gridView.ShowingEditor += pmethods_gridView_ShowningEditor;
			this.pmethods_gridView.InitNewRow += invoicePayments_InitNewRow;
			this.pmethods_gridView.CellValueChanged += pmethods_gridView_CellValueChanged;
			//
			// colipay_code
			//
			this.colipay_code.FieldName = "ipay_code";
			this.colipay_code.Name = "colipay_code";
			//
			// colinvi_code1
			//
			this.colinvi_code1.FieldName = "invi_code";
			this.colinvi_code1.Name = "colinvi_code1";
			//
			// ipay_amount
			//
			this.ipay_amount.AppearanceCell.Options.UseTextOptions = true;
			this.ipay_amount.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ipay_amount.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_amount.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_amount, "ipay_amount");
			this.ipay_amount.ColumnEdit = this.repositoryItemTextEdit2;
			this.ipay_amount.FieldName = "ipay_amount";
			this.ipay_amount.Name = "ipay_amount";
			//
			// repositoryItemTextEdit2
			//
			this.repositoryItemTextEdit2.Appearance.Options.UseTextOptions = true;
			this.repositoryItemTextEdit2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
			this.repositoryItemTextEdit2.Mask.EditMask = resources.GetString("repositoryItemTextEdit2.Mask.EditMask");
			this.repositoryItemTextEdit2.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEdit2.Mask.UseMaskAsDisplayFormat")));
			this.repositoryItemTextEdit2.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
			this.repositoryItemTextEdit2.ValidateOnEnterKey = true;
			//
			// ipay_type
			//
			this.ipay_type.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_type.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_type, "ipay_type");
			this.ipay_type.ColumnEdit = this.ipay_typeLookUpEdit;
			this.ipay_type.FieldName = "ipay_type";
			this.ipay_type.Name = "ipay_type";
			//
			// ipay_typeLookUpEdit
			// 
			this.ipay_typeLookUpEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			resources.ApplyResources(this.ipay_typeLookUpEdit, "ipay_typeLookUpEdit");
			this.ipay_typeLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFit;
			this.ipay_typeLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ipay_typeLookUpEdit.Buttons"))))});
			this.ipay_typeLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("ipay_typeLookUpEdit.Columns"), resources.GetString("ipay_typeLookUpEdit.Columns1"), ((int)(resources.GetObject("ipay_typeLookUpEdit.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("ipay_typeLookUpEdit.Columns3"))), resources.GetString("ipay_typeLookUpEdit.Columns4"), ((bool)(resources.GetObject("ipay_typeLookUpEdit.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("ipay_typeLookUpEdit.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("ipay_typeLookUpEdit.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("ipay_typeLookUpEdit.Columns8"))))});
			this.ipay_typeLookUpEdit.DisplayMember = "Caption";
			this.ipay_typeLookUpEdit.Name = "ipay_typeLookUpEdit";
			this.ipay_typeLookUpEdit.ShowHeader = false;
			this.ipay_typeLookUpEdit.ValidateOnEnterKey = true;
			this.ipay_typeLookUpEdit.ValueMember = "Code";
			//
			// ipay_card_notranche
			//
			this.ipay_card_notranche.AppearanceCell.Options.UseTextOptions = true;
			this.ipay_card_notranche.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ipay_card_notranche.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_card_notranche.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_card_notranche, "ipay_card_notranche");
			this.ipay_card_notranche.FieldName = "ipay_card_notranche";
			this.ipay_card_notranche.MaxWidth = 100;
			this.ipay_card_notranche.Name = "ipay_card_notranche";
			//
			// ipay_cache_date
			//
			this.ipay_cache_date.AppearanceCell.Options.UseTextOptions = true;
			this.ipay_cache_date.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.ipay_cache_date.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_cache_date.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_cache_date, "ipay_cache_date");
			this.ipay_cache_date.ColumnEdit = this.repositoryItemDateEdit1;
			this.ipay_cache_date.FieldName = "ipay_cache_date";
			this.ipay_cache_date.Name = "ipay_cache_date";
			//
			// repositoryItemDateEdit1
			//
			this.repositoryItemDateEdit1.Appearance.Options.UseTextOptions = true;
			this.repositoryItemDateEdit1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
			this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
			this.repositoryItemDateEdit1.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
			this.repositoryItemDateEdit1.ShowToday = false;
			this.repositoryItemDateEdit1.ValidateOnEnterKey = true;
			//
			// ipay_number
			//
			this.ipay_number.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_number.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_number, "ipay_number");
			this.ipay_number.FieldName = "ipay_number";
			this.ipay_number.Name = "ipay_number";
			//
			// ipay_cache_bank
			//
			this.ipay_cache_bank.AppearanceHeader.Options.UseTextOptions = true;
			this.ipay_cache_bank.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.ipay_cache_bank, "ipay_cache_bank");
			this.ipay_cache_bank.ColumnEdit = this.banksLookUpEdit;
			this.ipay_cache_bank.FieldName = "ipay_cache_bank";
			this.ipay_cache_bank.Name = "ipay_cache_bank";
			//
			// banksLookUpEdit
			//
			resources.ApplyResources(this.banksLookUpEdit, "banksLookUpEdit");
			this.banksLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("banksLookUpEdit.Buttons"))))});
			this.banksLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("banksLookUpEdit.Columns"), resources.GetString("banksLookUpEdit.Columns1"), ((int)(resources.GetObject("banksLookUpEdit.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("banksLookUpEdit.Columns3"))), resources.GetString("banksLookUpEdit.Columns4"), ((bool)(resources.GetObject("banksLookUpEdit.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("banksLookUpEdit.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("banksLookUpEdit.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("banksLookUpEdit.Columns8"))))});
			this.banksLookUpEdit.DataSource = this.banksBindingSource;
			this.banksLookUpEdit.DisplayMember = "Name";
			this.banksLookUpEdit.Name = "banksLookUpEdit";
			this.banksLookUpEdit.ValueMember = "Code";
			//
			// colipay_visible
			//
			this.colipay_visible.FieldName = "ipay_visible";
			this.colipay_visible.Name = "colipay_visible";
			this.colipay_visible.OptionsColumn.ReadOnly = true;
			//
			// PaymentPosStatus
			//
			this.PaymentPosStatus.AppearanceCell.Options.UseTextOptions = true;
			this.PaymentPosStatus.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.PaymentPosStatus.AppearanceHeader.Options.UseTextOptions = true;
			this.PaymentPosStatus.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.PaymentPosStatus, "PaymentPosStatus");
			this.PaymentPosStatus.FieldName = "ipay_pos_refnum";
			this.PaymentPosStatus.Name = "PaymentPosStatus";
			this.PaymentPosStatus.OptionsColumn.AllowEdit = false;
			//
			// invi_totalafterdtaxTextEdit
			//
			resources.ApplyResources(this.invi_totalafterdtaxTextEdit, "invi_totalafterdtaxTextEdit");
			this.invi_totalafterdtaxTextEdit.Name = "invi_totalafterdtaxTextEdit";
			this.invi_totalafterdtaxTextEdit.Properties.Appearance.Options.UseFont = true;
			this.invi_totalafterdtaxTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.invi_totalafterdtaxTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_totalafterdtaxTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.invi_totalafterdtaxTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_totalafterdtaxTextEdit.Properties.Mask.EditMask = resources.GetString("invi_totalafterdtaxTextEdit.Properties.Mask.EditMask");
			this.invi_totalafterdtaxTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("invi_totalafterdtaxTextEdit.Properties.Mask.MaskType")));
			this.invi_totalafterdtaxTextEdit.Properties.ReadOnly = true;
			this.invi_totalafterdtaxTextEdit.StyleController = this.layoutControl1;
			this.invi_totalafterdtaxTextEdit.Tag = "print";
			//
			// invi_dtax_amountTextEdit
			//
			resources.ApplyResources(this.invi_dtax_amountTextEdit, "invi_dtax_amountTextEdit");
			this.invi_dtax_amountTextEdit.Name = "invi_dtax_amountTextEdit";
			this.invi_dtax_amountTextEdit.Properties.Appearance.Options.UseFont = true;
			this.invi_dtax_amountTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.invi_dtax_amountTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_dtax_amountTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.invi_dtax_amountTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_dtax_amountTextEdit.Properties.Mask.EditMask = resources.GetString("invi_dtax_amountTextEdit.Properties.Mask.EditMask");
			this.invi_dtax_amountTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("invi_dtax_amountTextEdit.Properties.Mask.MaskType")));
			this.invi_dtax_amountTextEdit.Properties.ReadOnly = true;
			this.invi_dtax_amountTextEdit.StyleController = this.layoutControl1;
			this.invi_dtax_amountTextEdit.Tag = "print";
			//
			// apply_dtax
			//
			resources.ApplyResources(this.apply_dtax, "apply_dtax");
			this.apply_dtax.Name = "apply_dtax";
			this.apply_dtax.Properties.Caption = resources.GetString("apply_dtax.Properties.Caption");
			this.apply_dtax.StyleController = this.layoutControl1;
			this.apply_dtax.CheckedChanged += apply_dtax_CheckedChanged;
			this.apply_dtax.EditValueChanging += apply_dtax_EditValueChanging;
			//
			// invi_taxtypeLookUpEdit
			//
			resources.ApplyResources(this.invi_taxtypeLookUpEdit, "invi_taxtypeLookUpEdit");
			this.invi_taxtypeLookUpEdit.Name = "invi_taxtypeLookUpEdit";
			this.invi_taxtypeLookUpEdit.Properties.Appearance.Options.UseFont = true;
			this.invi_taxtypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Buttons"))))});
			this.invi_taxtypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
			new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("invi_taxtypeLookUpEdit.Properties.Columns"), resources.GetString("invi_taxtypeLookUpEdit.Properties.Columns1"), ((int)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns3"))), resources.GetString("invi_taxtypeLookUpEdit.Properties.Columns4"), ((bool)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("invi_taxtypeLookUpEdit.Properties.Columns8"))))});
			this.invi_taxtypeLookUpEdit.Properties.DataSource = this.taxTypesListOfValuesBindingSource3;
			this.invi_taxtypeLookUpEdit.Properties.DisplayMember = "lval_name";
			this.invi_taxtypeLookUpEdit.Properties.ValidateOnEnterKey = true;
			this.invi_taxtypeLookUpEdit.Properties.ValueMember = "lval_code";
			this.invi_taxtypeLookUpEdit.StyleController = this.layoutControl1;
			this.invi_taxtypeLookUpEdit.Tag = "invi_taxtype";
			this.invi_taxtypeLookUpEdit.EditValueChanged += invi_taxtypeLookUpEdit_EditValueChanged;
			this.invi_taxtypeLookUpEdit.EditValueChanging += invi_taxtypeLookUpEdit_EditValueChanging;
			//
			// taxTypesListOfValuesBindingSource3
			//
			this.taxTypesListOfValuesBindingSource3.DataMember = "ListOfValues";
			//
			// total_taxTextEdit
			//
			resources.ApplyResources(this.total_taxTextEdit, "total_taxTextEdit");
			this.total_taxTextEdit.Name = "total_taxTextEdit";
			this.total_taxTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.total_taxTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.total_taxTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.total_taxTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.total_taxTextEdit.Properties.Mask.EditMask = resources.GetString("total_taxTextEdit.Properties.Mask.EditMask");
			this.total_taxTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("total_taxTextEdit.Properties.Mask.MaskType")));
			this.total_taxTextEdit.Properties.ReadOnly = true;
			this.total_taxTextEdit.StyleController = this.layoutControl1;
			this.total_taxTextEdit.Tag = "print";
			//
			// invi_notesTextEdit
			//
			resources.ApplyResources(this.invi_notesTextEdit, "invi_notesTextEdit");
			this.invi_notesTextEdit.Name = "invi_notesTextEdit";
			this.invi_notesTextEdit.Properties.Appearance.Options.UseFont = true;
			this.invi_notesTextEdit.Properties.LinesCount = 6;
			this.invi_notesTextEdit.StyleController = this.layoutControl1;
			this.invi_notesTextEdit.Tag = "print";
			this.invi_notesTextEdit.TextChanged += new System.EventHandler(this.invi_notesTextEdit_TextChanged_1);
			//
			// invi_totalTextEdit
			//
			resources.ApplyResources(this.invi_totalTextEdit, "invi_totalTextEdit");
			this.invi_totalTextEdit.Name = "invi_totalTextEdit";
			this.invi_totalTextEdit.Properties.Appearance.Options.UseFont = true;
			this.invi_totalTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.invi_totalTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_totalTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.invi_totalTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.invi_totalTextEdit.Properties.Mask.EditMask = resources.GetString("invi_totalTextEdit.Properties.Mask.EditMask");
			this.invi_totalTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("invi_totalTextEdit.Properties.Mask.MaskType")));
			this.invi_totalTextEdit.Properties.ReadOnly = true;
			this.invi_totalTextEdit.StyleController = this.layoutControl1;
			this.invi_totalTextEdit.Tag = "print";
			//
			// total_discountTextEdit
			//
			resources.ApplyResources(this.total_discountTextEdit, "total_discountTextEdit");
			this.total_discountTextEdit.Name = "total_discountTextEdit";
			this.total_discountTextEdit.Properties.Appearance.Options.UseFont = true;
			this.total_discountTextEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.total_discountTextEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.total_discountTextEdit.Properties.AppearanceDisabled.Options.UseTextOptions = true;
			this.total_discountTextEdit.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.total_discountTextEdit.Properties.Mask.EditMask = resources.GetString("total_discountTextEdit.Properties.Mask.EditMask");
			this.total_discountTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("total_discountTextEdit.Properties.Mask.MaskType")));
			this.total_discountTextEdit.Properties.ReadOnly = true;
			this.total_discountTextEdit.StyleController = this.layoutControl1;
			this.total_discountTextEdit.Tag = "print";
			//
			// invoiceItemsGridControl
			//
			resources.ApplyResources(this.invoiceItemsGridControl, "invoiceItemsGridControl");
			this.invoiceItemsGridControl.DataSource = this.invoiceItemsBindingSource;
			this.invoiceItemsGridControl.MainView = this.invoiceItemsGridView;
			this.invoiceItemsGridControl.Name = "invoiceItemsGridControl";
			this.invoiceItemsGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditCurrency,
            this.repositoryItemSpinEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItem_invt_desc,
            this.itemsGridLookUpEdit,
            this.repositoryItemMemoEdit1,
            this.repositoryItemMemoExEdit1,
            this.repositoryItemSpinEdit3,
            this.repositoryItemSpinEdit4, 
            this.repositoryItemTextEditCurrencyFiveDigits,
            this.rlue_unitmeasurement, 
            this.repositoryItemButtonEdit1,
            this.repositoryItemButtonEdit2,
            this.check_valuesign,
            this.repositoryItemToggleSwitch1
            });
			this.invoiceItemsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.invoiceItemsGridView});

			this.invoiceItemsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colinvt_code,
            this.colinvi_code,
            this.colinvt_quantity,
            this.colitem_code,
            this.colinvt_desc,
            this.colinvt_quantity_dec,
            this.colinvt_umeasurement,

            this.colinvt_valuesign,
            this.colinvt_uvalue,
            this.colinvt_discount,
            this.colinvt_net,
            this.colinvt_tax,
            this.colinvt_total,
            this.colinvt_withheldCategory,
            this.colinvt_withheldAmount,
            this.colinvt_withheldamount_final,
            this.colinvt_withheldAmount_forcustomer,
            this.colinvt_deductionsAmount_forcustomer,
                this.colinvt_deductionsAmount,
                this.colinvt_extraamount_final,
                this.colinvt_extraamounttotalvat,
            this.colinvt_stampDutyAmount,
            this.colinvt_feesAmount,
            this.colinvt_feesPercentCategory,
            this.colinvt_otherTaxesAmount,
            this.colinvt_otherTaxesPercentCategory,
            this.colinvt_stampDutyPercentCategory,
            this.colivt_vatexemptioncategory,
            this.colinvt_novat195,
            this.colinvt_cpvcode,
            this.col_extra
            });
			this.invoiceItemsGridView.GridControl = this.invoiceItemsGridControl;
			this.invoiceItemsGridView.Name = "invoiceItemsGridView";
			this.invoiceItemsGridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.Inplace;
			this.invoiceItemsGridView.OptionsEditForm.EditFormColumnCount = 1;
			this.invoiceItemsGridView.OptionsEditForm.FormCaptionFormat = "Λεπτομέρειες Γραμμής Παραστατικού";
			this.invoiceItemsGridView.OptionsEditForm.ShowOnDoubleClick = DevExpress.Utils.DefaultBoolean.False;
			this.invoiceItemsGridView.OptionsEditForm.ShowOnEnterKey = DevExpress.Utils.DefaultBoolean.False;
			this.invoiceItemsGridView.OptionsEditForm.ShowOnF2Key = DevExpress.Utils.DefaultBoolean.False;
			this.invoiceItemsGridView.OptionsView.RowAutoHeight = true;
			this.invoiceItemsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.invoiceitems_gridView_ShowningEditor);
			this.invoiceItemsGridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.invoiceItems_InitNewRow);
			this.invoiceItemsGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
			this.invoiceItemsGridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.invoiceItemsGridView_CustomUnboundColumnData);
			//
			// colinvt_code
			//
			this.colinvt_code.AppearanceCell.Options.UseTextOptions = true;
			this.colinvt_code.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colinvt_code.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvt_code.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colinvt_code.FieldName = "invt_code";
			this.colinvt_code.Name = "colinvt_code";
			this.colinvt_code.OptionsColumn.FixedWidth = true;
			//
			// colinvi_code
			//
			this.colinvi_code.AppearanceCell.Options.UseTextOptions = true;
			this.colinvi_code.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colinvi_code.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvi_code.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colinvi_code.FieldName = "invi_code";
			this.colinvi_code.Name = "colinvi_code";
			resources.ApplyResources(this.colinvi_code, "colinvi_code");
			//
			// colinvt_quantity
			//
			this.colinvt_quantity.AppearanceCell.Options.UseTextOptions = true;
			this.colinvt_quantity.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colinvt_quantity.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvt_quantity.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.colinvt_quantity, "colinvt_quantity");
			this.colinvt_quantity.ColumnEdit = this.repositoryItemSpinEdit3;
			this.colinvt_quantity.FieldName = "invt_quantity";
			this.colinvt_quantity.MaxWidth = 100;
			this.colinvt_quantity.MinWidth = 60;
			this.colinvt_quantity.Name = "colinvt_quantity";
			this.colinvt_quantity.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
			//
			// repositoryItemSpinEdit3
			//
			this.repositoryItemSpinEdit3.Appearance.Options.UseTextOptions = true;
			this.repositoryItemSpinEdit3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.repositoryItemSpinEdit3, "repositoryItemSpinEdit3");
			this.repositoryItemSpinEdit3.IsFloatValue = false;
			this.repositoryItemSpinEdit3.Mask.EditMask = resources.GetString("repositoryItemSpinEdit3.Mask.EditMask");
			this.repositoryItemSpinEdit3.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.repositoryItemSpinEdit3.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
			//
			// colitem_code
			//
			this.colitem_code.AppearanceCell.Options.UseTextOptions = true;
			this.colitem_code.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colitem_code.AppearanceHeader.Options.UseTextOptions = true;
			this.colitem_code.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.colitem_code, "colitem_code");
			this.colitem_code.ColumnEdit = this.itemsGridLookUpEdit;
			this.colitem_code.FieldName = "item_code";
			this.colitem_code.MaxWidth = 130;
			this.colitem_code.MinWidth = 75;
			this.colitem_code.Name = "colitem_code";
			this.colitem_code.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
			//
			// itemsGridLookUpEdit
			//
			this.itemsGridLookUpEdit.Appearance.Options.UseTextOptions = true;
			this.itemsGridLookUpEdit.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.itemsGridLookUpEdit, "itemsGridLookUpEdit");
			this.itemsGridLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
			this.itemsGridLookUpEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("itemsGridLookUpEdit.Buttons"))))});
			this.itemsGridLookUpEdit.DataSource = this.itemsBindingSource;
			this.itemsGridLookUpEdit.DisplayMember = "item_codename";
			this.itemsGridLookUpEdit.Name = "itemsGridLookUpEdit";
			this.itemsGridLookUpEdit.PopupView = this.repositoryItemGridLookUpEdit1View;
			this.itemsGridLookUpEdit.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit2});
			this.itemsGridLookUpEdit.SearchMode = DevExpress.XtraEditors.Repository.GridLookUpSearchMode.OnEveryKeyPress;
			this.itemsGridLookUpEdit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this.itemsGridLookUpEdit.ValueMember = "item_code";
			this.itemsGridLookUpEdit.Validating += new System.ComponentModel.CancelEventHandler(this.itemsGridLookUpEdit_Validating);
			//
			// itemsBindingSource
			//
			this.itemsBindingSource.DataMember = "Items";
			//
			// repositoryItemGridLookUpEdit1View
			//
			this.repositoryItemGridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.item_codename,
            this.item_desc,
            this.inventory_status,
            this.item_unitvalue,
            this.item_fpa,
            this.inventory_quantity,
            this.item_ggpsid});
			this.repositoryItemGridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.repositoryItemGridLookUpEdit1View.Name = "repositoryItemGridLookUpEdit1View";
			this.repositoryItemGridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.repositoryItemGridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			this.repositoryItemGridLookUpEdit1View.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(repositoryItemGridLookUpEdit1View_CustomUnboundColumnData);
			this.repositoryItemGridLookUpEdit1View.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.itemsGridLookUpEditView_CustomColumnDisplayText);
			//
			// item_codename
			//
			resources.ApplyResources(this.item_codename, "item_codename");
			this.item_codename.FieldName = "item_codename";
			this.item_codename.Name = "item_codename";
			//
			// item_desc
			//
			resources.ApplyResources(this.item_desc, "item_desc");
			this.item_desc.FieldName = "item_desc";
			this.item_desc.Name = "item_desc";
			//
			// inventory_status
			//
			resources.ApplyResources(this.inventory_status, "inventory_status");
			this.inventory_status.FieldName = "inventory_status";
			this.inventory_status.Name = "inventory_status";
			this.inventory_status.UnboundDataType = typeof(string);
			//
			// item_unitvalue
			//
			resources.ApplyResources(this.item_unitvalue, "item_unitvalue");
			this.item_unitvalue.ColumnEdit = this.repositoryItemSpinEdit2;
			this.item_unitvalue.FieldName = "item_unitvalue";
			this.item_unitvalue.Name = "item_unitvalue";
			//
			// repositoryItemSpinEdit2
			//
			this.repositoryItemSpinEdit2.Appearance.Options.UseTextOptions = true;
			this.repositoryItemSpinEdit2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.repositoryItemSpinEdit2, "repositoryItemSpinEdit2");
			this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemSpinEdit2.Mask.EditMask = resources.GetString("repositoryItemSpinEdit2.Mask.EditMask");
			this.repositoryItemSpinEdit2.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEdit2.Mask.UseMaskAsDisplayFormat")));
			this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
			//
			// item_fpa
			//
			resources.ApplyResources(this.item_fpa, "item_fpa");
			this.item_fpa.FieldName = "item_fpa";
			this.item_fpa.Name = "item_fpa";
			//
			// inventory_quantity
			//
			resources.ApplyResources(this.inventory_quantity, "inventory_quantity");
			this.inventory_quantity.DisplayFormat.FormatString = "D0";
			this.inventory_quantity.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.inventory_quantity.FieldName = "Inventory_Quantity";
			this.inventory_quantity.Name = "inventory_quantity";
			this.inventory_quantity.UnboundDataType = typeof(decimal);
			//
			// item_ggpsid
			//
			resources.ApplyResources(this.item_ggpsid, "item_ggpsid");
			this.item_ggpsid.FieldName = "item_ggpsid";
			this.item_ggpsid.Name = "item_ggpsid";
			//
			// colinvt_desc
			//
			this.colinvt_desc.AppearanceCell.Options.UseTextOptions = true;
			this.colinvt_desc.AppearanceCell.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.colinvt_desc.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvt_desc.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colinvt_desc.AppearanceHeader.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.colinvt_desc, "colinvt_desc");
			this.colinvt_desc.ColumnEdit = this.repositoryItemMemoExEdit1;
			this.colinvt_desc.FieldName = "invt_desc";
			this.colinvt_desc.Name = "colinvt_desc";
			this.colinvt_desc.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
			//
			// repositoryItemMemoExEdit1
			//
			this.repositoryItemMemoExEdit1.AcceptsReturn = false;            
			this.repositoryItemMemoExEdit1.Name = "repositoryItemMemoExEdit1";
			this.repositoryItemMemoExEdit1.ValidateOnEnterKey = true;
			 
			//
			// colinvt_quantity_dec
			//
			this.colinvt_quantity_dec.AppearanceCell.Options.UseTextOptions = true;
			this.colinvt_quantity_dec.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.colinvt_quantity_dec.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvt_quantity_dec.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.colinvt_quantity_dec, "colinvt_quantity_dec");
			this.colinvt_quantity_dec.ColumnEdit = this.repositoryItemSpinEdit4;
			this.colinvt_quantity_dec.FieldName = "invt_quantity_dec";

			this.colinvt_quantity_dec.MinWidth = 75;
			this.colinvt_quantity_dec.Name = "colinvt_quantity_dec";
			this.colinvt_quantity_dec.OptionsEditForm.Visible = DevExpress.Utils.DefaultBoolean.False;
			//
			// repositoryItemSpinEdit4
			//
			this.repositoryItemSpinEdit4.Appearance.Options.UseTextOptions = true;
			this.repositoryItemSpinEdit4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			resources.ApplyResources(this.repositoryItemSpinEdit4, "repositoryItemSpinEdit4");
			this.repositoryItemSpinEdit4.Mask.EditMask = resources.GetString("repositoryItemSpinEdit4.Mask.EditMask");
			this.repositoryItemSpinEdit4.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEdit4.Mask.UseMaskAsDisplayFormat")));
			this.repositoryItemSpinEdit4.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            0});
			this.repositoryItemSpinEdit4.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            327680});
			this.repositoryItemSpinEdit4.Name = "repositoryItemSpinEdit4";
			this.repositoryItemSpinEdit4.Validating += new System.ComponentModel.CancelEventHandler(this.repositoryItemSpinEdit1_Validating);
			//
			// colinvt_umeasurement
			//
			this.colinvt_umeasurement.AppearanceHeader.Options.UseTextOptions = true;
			this.colinvt_umeasurement.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.colinvt_umeasurement, "colinvt_umeasurement");
			this.colinvt_umeasurement.ColumnEdit = this.rlue_unitmeasurement;
			this.colinvt_umeasurement.FieldName = "invt_unitmeasurement";
			this.colinvt_umeasurement.MinWidth = 75;
			this.colinvt_umeasurement.Name = "colinvt_umeasurement";
		}

	}
}
