/*
 * Builds the designer-made editor for a digital client record. A LayoutControl at offset (0,56)
 * hosts the vehicle fields, a four-stage StepProgressBar and a two-page tab group. The submit,
 * cancel and completion buttons sit directly on the user control above it. Each component is
 * created first, then BeginInit is called on every initializable part, properties are set, and
 * EndInit plus ResumeLayout close the batch. Several groups start hidden with
 * LayoutVisibility.Never, and clicks are routed to btn_create_Click, btn_cancelClick and
 * btn_completion_Click.
 */
using DaltaVio.ORM;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

// ======================================================================
// DigitalClients
//
// ΣΤΟΧΟΣ: Διαχείριση πελατολογίου ψηφιακού τύπου.
//
// Contains:
// DCLClientControlBase
// ======================================================================

namespace DaltaVio.Mod.DigitalClients
{
	//----------------------------------------------------------------------
	// Χρήση
	// ψηφιακού πελατολογίου
	//----------------------------------------------------------------------
	public partial class DCLClientControlBase : MyUserControl, IUIControlChanges
	{
		private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlGroup layoutControlGroup2;
		/// <summary>
		/// Holds the ClientServiceType combo and the Branch spin edit; it is set to
		/// LayoutVisibility.Never, so both editors are laid out but not shown.
		/// </summary>
		private LayoutControlGroup lcg_fortesting;
		private LayoutControlGroup lcgBasic;
		private LayoutControlGroup lcg_common_foreign;
		/// <summary>
		/// The UpdateUniqueId and InitialDclId labels both start hidden with Visibility Never.
		/// </summary>
		private SimpleLabelItem l_UpdateUniqueId;
		private SimpleLabelItem l_InitialDclId;
		private EmptySpaceItem emptySpaceItem10;
		private LayoutControlItem lci_toggle_foreign;
		/// <summary>
		/// Its off text means domestic and its on text means foreign; it is hosted by
		/// lci_toggle_foreign at the left of lcg_main.
		/// </summary>
		private DevExpress.XtraEditors.ToggleSwitch ts_foreign;
		private DevExpress.XtraEditors.SearchLookUpEdit searchLookUpEdit1;
		private EmptySpaceItem emptySpaceItem12;
		private LayoutControlItem lci_invoice;
		private EmptySpaceItem emptySpaceItem14;
		private DevExpress.XtraEditors.StepProgressBar stepProgressBar1;
		private DevExpress.XtraEditors.StepProgressBarItem stepProgressBarItem1;
		private DevExpress.XtraEditors.StepProgressBarItem stepProgressBarItem2;
		private DevExpress.XtraEditors.StepProgressBarItem stepProgressBarItem3;
		private DevExpress.XtraEditors.StepProgressBarItem stepProgressBarItem4;
		private LayoutControlItem layoutControlItem11;
		private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEdit1;
		private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEdit2;
		private DevExpress.XtraEditors.TextEdit textEdit5;
		private LayoutControlGroup lcg_main;
		/// <summary>
		/// Masked by a regular expression of three uppercase letters from a fixed Greek/Latin set,
		/// a dash and four digits, for example "ABE-1234". Placeholders are shown, autocomplete is
		/// on, and MaximumSize caps the width at 170.
		/// </summary>
		private DaltaVio.DX.Controls.ConditionalButtonEdit te_licensePlate;
		private DaltaVio.DX.Controls.ConditionalButtonEdit te_foreignLicensePlate;
		private DevExpress.XtraLayout.LayoutControlGroup lcg_TabPage_1;
		private DevExpress.XtraEditors.SimpleButton btn_submit;
		private DevExpress.XtraEditors.SimpleButton btm_cancelclient;
		private DevExpress.XtraLayout.TabbedControlGroup tabcontrol1;
		private DevExpress.XtraLayout.LayoutControlGroup lcg_TabPage_3;
		private DevExpress.XtraEditors.ImageComboBoxEdit comboBoxEdit1;
		private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
		/// <summary>
		/// Spin edit starting at 0 with MaxValue 999 and mask "d"; with IsFloatValue false it holds
		/// whole numbers.
		/// </summary>
		private DevExpress.XtraEditors.SpinEdit textEdit3;
		private DevExpress.Data.RealTimeSource realTimeSource1;
		private LayoutControlGroup layoutControlGroup3;
		private LayoutControlGroup lcg_ContinuousLeaseService;
		private LayoutControlGroup lcg_ContinuousRightsAcquisition;
		private LayoutControlGroup lcg_Recurring;
		private EmptySpaceItem emptySpaceItem2;
		private EmptySpaceItem emptySpaceItem5;
		private EmptySpaceItem emptySpaceItem7;
		private LayoutControlGroup layoutControlGroup4;
		private LayoutControlGroup lcg_parkingcarwash;
		private LayoutControlGroup lcg_garage;
		private LayoutControlGroup lcg_rental;
		/// <summary>
		/// Starts hidden with Visibility Never, in the bottom row of the first tab page below the
		/// parking, garage and rental cards.
		/// </summary>
		private LayoutControlGroup lcg_invoiceKind;
		private EmptySpaceItem emptySpaceItem4;
		private EmptySpaceItem emptySpaceItem8;
		private EmptySpaceItem emptySpaceItem9;
		private EmptySpaceItem emptySpaceItem3;
		private LayoutControlGroup lcg_complete;
		private DevExpress.XtraEditors.SimpleButton btn_completion;
		private EmptySpaceItem emptySpaceItem6;
		private LayoutControlGroup lcg_completeRecurring;
		private LayoutControlGroup lcg_completeContinuousLeaseService;
		private LayoutControlGroup lcg_completeContinuousRightsAcquisition;
		private EmptySpaceItem emptySpaceItem1;
		private EmptySpaceItem emptySpaceItem11;
		private EmptySpaceItem emptySpaceItem13;

		/// <summary>
		/// Every BeginInit call near the top has a matching EndInit near the bottom, and layout
		/// stays suspended in between, so property changes apply as one batch. A newly added
		/// component needs both calls. The layoutControlItem11 row holding the progress bar is
		/// pinned to 106 pixels high because its MinSize and MaxSize heights are equal.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DCLClientControlBase));
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			ts_foreign = new DevExpress.XtraEditors.ToggleSwitch();
			searchLookUpEdit1 = new DevExpress.XtraEditors.SearchLookUpEdit();
			searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
			stepProgressBar1 = new DevExpress.XtraEditors.StepProgressBar();
			stepProgressBarItem1 = new DevExpress.XtraEditors.StepProgressBarItem();
			stepProgressBarItem2 = new DevExpress.XtraEditors.StepProgressBarItem();
			stepProgressBarItem3 = new DevExpress.XtraEditors.StepProgressBarItem();
			stepProgressBarItem4 = new DevExpress.XtraEditors.StepProgressBarItem();
			te_licensePlate = new DaltaVio.DX.Controls.ConditionalButtonEdit();
			te_foreignLicensePlate = new DaltaVio.DX.Controls.ConditionalButtonEdit();
			comboBoxEdit1 = new DevExpress.XtraEditors.ImageComboBoxEdit();
			textEdit3 = new DevExpress.XtraEditors.SpinEdit();
			imageComboBoxEdit1 = new DevExpress.XtraEditors.ImageComboBoxEdit();
			imageComboBoxEdit2 = new DevExpress.XtraEditors.ImageComboBoxEdit();
			textEdit5 = new DevExpress.XtraEditors.TextEdit();
			Root = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
			lcg_fortesting = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			lcgBasic = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
			tabcontrol1 = new DevExpress.XtraLayout.TabbedControlGroup();
			lcg_TabPage_1 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
			lcg_ContinuousLeaseService = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_ContinuousRightsAcquisition = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_Recurring = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
			lcg_parkingcarwash = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_garage = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_rental = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_invoiceKind = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_TabPage_3 = new DevExpress.XtraLayout.LayoutControlGroup();
			lcg_complete = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_completeRecurring = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_completeContinuousLeaseService = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
			lcg_completeContinuousRightsAcquisition = new DevExpress.XtraLayout.LayoutControlGroup();
			emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
			lcg_main = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			lci_invoice = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
			l_UpdateUniqueId = new DevExpress.XtraLayout.SimpleLabelItem();
			l_InitialDclId = new DevExpress.XtraLayout.SimpleLabelItem();
			lcg_common_foreign = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
			lci_toggle_foreign = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
			btn_submit = new DevExpress.XtraEditors.SimpleButton();
			btm_cancelclient = new DevExpress.XtraEditors.SimpleButton();
			dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(components);
			dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(components);
			realTimeSource1 = new DevExpress.Data.RealTimeSource();
			btn_completion = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).BeginInit();
			layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(ts_foreign.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(searchLookUpEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(searchLookUpEdit1View)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(stepProgressBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(te_licensePlate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(textEdit3.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(imageComboBoxEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(te_foreignLicensePlate.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(imageComboBoxEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(textEdit5.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_fortesting)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcgBasic)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(tabcontrol1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_TabPage_1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_ContinuousLeaseService)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_ContinuousRightsAcquisition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_Recurring)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_parkingcarwash)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_garage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_rental)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_invoiceKind)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_TabPage_3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_complete)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeRecurring)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeContinuousLeaseService)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeContinuousRightsAcquisition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_main)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lci_invoice)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem14)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(l_UpdateUniqueId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(l_InitialDclId)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lcg_common_foreign)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(lci_toggle_foreign)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dxValidationProvider1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(dxErrorProvider1)).BeginInit();
			SuspendLayout();
			// 
			// layoutControl1
			// 
			layoutControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			layoutControl1.Controls.Add(ts_foreign);
			layoutControl1.Controls.Add(searchLookUpEdit1);
			layoutControl1.Controls.Add(stepProgressBar1);
			layoutControl1.Controls.Add(te_licensePlate);
			layoutControl1.Controls.Add(comboBoxEdit1);
			layoutControl1.Controls.Add(textEdit3);
			layoutControl1.Controls.Add(imageComboBoxEdit1);
			layoutControl1.Controls.Add(te_foreignLicensePlate);
			layoutControl1.Controls.Add(imageComboBoxEdit2);
			layoutControl1.Controls.Add(textEdit5);
			layoutControl1.Location = new System.Drawing.Point(0, 56);
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(916, 366, 650, 400);
			layoutControl1.OptionsCustomizationForm.ShowPropertyGrid = true;
			layoutControl1.Root = Root;
			layoutControl1.Size = new System.Drawing.Size(1080, 746);
			layoutControl1.TabIndex = 0;
			layoutControl1.Text = "layoutControl1";
			// 
			// ts_foreign
			// 
			ts_foreign.Location = new System.Drawing.Point(36, 77);
			ts_foreign.Name = "ts_foreign";
			ts_foreign.Properties.Appearance.FontSizeDelta = 3;
			ts_foreign.Properties.Appearance.Options.UseFont = true;
			ts_foreign.Properties.ContentAlignment = DevExpress.Utils.HorzAlignment.Center;
			ts_foreign.Properties.OffText = "Ημεδαπής";
			ts_foreign.Properties.OnText = "Αλλοδαπής";
			ts_foreign.Size = new System.Drawing.Size(164, 25);
			ts_foreign.StyleController = layoutControl1;
			ts_foreign.TabIndex = 12;
			// 
			// searchLookUpEdit1
			// 
			searchLookUpEdit1.Location = new System.Drawing.Point(346, 121);
			searchLookUpEdit1.Name = "searchLookUpEdit1";
			searchLookUpEdit1.Properties.Appearance.FontSizeDelta = 3;
			searchLookUpEdit1.Properties.Appearance.Options.UseFont = true;
			searchLookUpEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			searchLookUpEdit1.Properties.PopupView = searchLookUpEdit1View;
			searchLookUpEdit1.Size = new System.Drawing.Size(532, 24);
			searchLookUpEdit1.StyleController = layoutControl1;
			searchLookUpEdit1.TabIndex = 6;
			// 
			// searchLookUpEdit1View
			// 
			searchLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			searchLookUpEdit1View.Name = "searchLookUpEdit1View";
			searchLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
			searchLookUpEdit1View.OptionsView.ShowGroupPanel = false;
			// 
			// stepProgressBar1
			// 
			stepProgressBar1.Appearances.FirstContentBlockAppearance.CaptionActive.FontSizeDelta = 2;
			stepProgressBar1.Appearances.FirstContentBlockAppearance.CaptionActive.FontStyleDelta = System.Drawing.FontStyle.Bold;
			stepProgressBar1.Appearances.FirstContentBlockAppearance.CaptionActive.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.Question;
			stepProgressBar1.Appearances.FirstContentBlockAppearance.CaptionActive.Options.UseFont = true;
			stepProgressBar1.Appearances.FirstContentBlockAppearance.CaptionActive.Options.UseForeColor = true;
			stepProgressBar1.ConnectorLineThickness = 5;
			stepProgressBar1.DistanceBetweenContentBlockElements = 3;
			stepProgressBar1.IndentBetweenItems = 40;
			stepProgressBar1.IndicatorLineThickness = 4;
			stepProgressBar1.IndicatorToContentBlockDistance = 4;
			stepProgressBar1.ItemOptions.Indicator.InactiveStateDrawMode = DevExpress.XtraEditors.IndicatorDrawMode.Gradient;
			stepProgressBar1.Items.Add(stepProgressBarItem1);
			stepProgressBar1.Items.Add(stepProgressBarItem2);
			stepProgressBar1.Items.Add(stepProgressBarItem3);
			stepProgressBar1.Items.Add(stepProgressBarItem4);
			stepProgressBar1.Location = new System.Drawing.Point(24, 183);
			stepProgressBar1.Name = "stepProgressBar1";
			stepProgressBar1.ScrollMode = DevExpress.XtraEditors.Controls.StepProgressBar.ScrollMode.Auto;
			stepProgressBar1.ShadowSize = 2;
			stepProgressBar1.Size = new System.Drawing.Size(1032, 102);
			stepProgressBar1.StyleController = layoutControl1;
			stepProgressBar1.TabIndex = 7;
			// 
			// stepProgressBarItem1
			// 
			stepProgressBarItem1.ContentBlock2.Caption = "Φάση 1";
			stepProgressBarItem1.ContentBlock2.Description = "Είσοδος/Αναχώρηση";
			stepProgressBarItem1.Name = "stepProgressBarItem1";
			stepProgressBarItem1.Options.Indicator.InactiveStateDrawMode = DevExpress.XtraEditors.IndicatorDrawMode.Gradient;
			// 
			// stepProgressBarItem2
			// 
			stepProgressBarItem2.ContentBlock2.Caption = "Φάση 2";
			stepProgressBarItem2.ContentBlock2.Description = "Στοιχεία Υπηρεσίας";
			stepProgressBarItem2.Name = "stepProgressBarItem2";
			stepProgressBarItem2.Options.Indicator.AutoCropImage = DevExpress.Utils.DefaultBoolean.False;
			// 
			// stepProgressBarItem3
			// 
			stepProgressBarItem3.ContentBlock2.Caption = "Φάση 3";
			stepProgressBarItem3.ContentBlock2.Description = "Ολοκλήρωση";
			stepProgressBarItem3.Name = "stepProgressBarItem3";
			stepProgressBarItem3.Options.Indicator.AutoCropImage = DevExpress.Utils.DefaultBoolean.False;
			// 
			// stepProgressBarItem4
			// 
			stepProgressBarItem4.ContentBlock2.Caption = "Φάση 4";
			stepProgressBarItem4.ContentBlock2.Description = "Συσχετισμός Παραστατικού";
			stepProgressBarItem4.Name = "stepProgressBarItem4";
			stepProgressBarItem4.Options.Indicator.AutoCropImage = DevExpress.Utils.DefaultBoolean.False;
			// 
			// te_licensePlate
			// 
			te_licensePlate.ButtonIcon = (SvgImage)resources.GetObject("te_licensePlate.ButtonIcon");
			te_licensePlate.Location = new System.Drawing.Point(204, 77);
			te_licensePlate.MaximumSize = new System.Drawing.Size(170, 0);
			te_licensePlate.Name = "te_licensePlate";
			te_licensePlate.Properties.Appearance.FontSizeDelta = 3;
			te_licensePlate.Properties.Appearance.Options.UseFont = true;
			te_licensePlate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph) });
			te_licensePlate.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
			te_licensePlate.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
			te_licensePlate.Properties.MaskSettings.Set("mask", "[ΑΒΕΖΗΙΚΜΝΟΡΤΥΧABEZHIKMNOPTYX]{3}-\\d{4}");
			te_licensePlate.Properties.MaskSettings.Set("showPlaceholders", true);
			te_licensePlate.Properties.MaskSettings.Set("isAutoComplete", true);
			te_licensePlate.Properties.UseMaskAsDisplayFormat = true;
			te_licensePlate.Size = new System.Drawing.Size(170, 24);
			te_licensePlate.StyleController = layoutControl1;
			te_licensePlate.TabIndex = 0;
			// 
			// te_foreignLicensePlate
			// 
			te_foreignLicensePlate.Location = new System.Drawing.Point(378, 77);
			te_foreignLicensePlate.MaximumSize = new System.Drawing.Size(170, 0);
			te_foreignLicensePlate.Name = "te_foreignLicensePlate";
			te_foreignLicensePlate.Properties.Appearance.FontSizeDelta = 3;
			te_foreignLicensePlate.Properties.Appearance.Options.UseFont = true;
			te_foreignLicensePlate.Size = new System.Drawing.Size(164, 24);
			te_foreignLicensePlate.StyleController = layoutControl1;
			te_foreignLicensePlate.TabIndex = 2;
			// 
			// comboBoxEdit1
			// 
			comboBoxEdit1.Location = new System.Drawing.Point(48, 654);
			comboBoxEdit1.Name = "comboBoxEdit1";
			comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			comboBoxEdit1.Properties.UseAdvancedMode = DevExpress.Utils.DefaultBoolean.True;
			comboBoxEdit1.Size = new System.Drawing.Size(196, 20);
			comboBoxEdit1.StyleController = layoutControl1;
			comboBoxEdit1.TabIndex = 10;
			// 
			// textEdit3
			// 
			textEdit3.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
			textEdit3.Location = new System.Drawing.Point(248, 654);
			textEdit3.Name = "textEdit3";
			textEdit3.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			textEdit3.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
			textEdit3.Properties.IsFloatValue = false;
			textEdit3.Properties.MaskSettings.Set("mask", "d");
			textEdit3.Properties.MaskSettings.Set("culture", null);
			textEdit3.Properties.MaxValue = new decimal(new int[] { 999, 0, 0, 0 });
			textEdit3.Size = new System.Drawing.Size(197, 20);
			textEdit3.StyleController = layoutControl1;
			textEdit3.TabIndex = 11;
			// 
			// imageComboBoxEdit1
			// 
			imageComboBoxEdit1.Location = new System.Drawing.Point(36, 121);
			imageComboBoxEdit1.Name = "imageComboBoxEdit1";
			imageComboBoxEdit1.Properties.Appearance.FontSizeDelta = 3;
			imageComboBoxEdit1.Properties.Appearance.Options.UseFont = true;
			imageComboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			imageComboBoxEdit1.Size = new System.Drawing.Size(306, 24);
			imageComboBoxEdit1.StyleController = layoutControl1;
			imageComboBoxEdit1.TabIndex = 5;
			// 
			// imageComboBoxEdit2
			// 
			imageComboBoxEdit2.Location = new System.Drawing.Point(546, 77);
			imageComboBoxEdit2.Name = "imageComboBoxEdit2";
			imageComboBoxEdit2.Properties.Appearance.FontSizeDelta = 3;
			imageComboBoxEdit2.Properties.Appearance.Options.UseFont = true;
			imageComboBoxEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
			imageComboBoxEdit2.Size = new System.Drawing.Size(164, 24);
			imageComboBoxEdit2.StyleController = layoutControl1;
			imageComboBoxEdit2.TabIndex = 3;
			// 
			// textEdit5
			// 
			textEdit5.Location = new System.Drawing.Point(714, 77);
			textEdit5.Name = "textEdit5";
			textEdit5.Properties.Appearance.FontSizeDelta = 3;
			textEdit5.Properties.Appearance.Options.UseFont = true;
			textEdit5.Size = new System.Drawing.Size(164, 24);
			textEdit5.StyleController = layoutControl1;
			textEdit5.TabIndex = 4;
			// 
			// Root
			// 
			Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup2 });
			Root.Name = "Root";
			Root.Size = new System.Drawing.Size(1080, 746);
			Root.TextVisible = false;
			// 
			// layoutControlGroup2
			// 
			layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_fortesting, tabcontrol1, layoutControlItem11, lcg_main, emptySpaceItem12 });
			layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup2.Name = "layoutControlGroup2";
			layoutControlGroup2.Size = new System.Drawing.Size(1060, 726);
			layoutControlGroup2.Text = "Επεξεργασία εγγραφής ψηφ. πελατολογίου";
			// 
			// lcg_fortesting
			// 
			lcg_fortesting.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup1, lcgBasic });
			lcg_fortesting.Location = new System.Drawing.Point(0, 539);
			lcg_fortesting.Name = "lcg_fortesting";
			lcg_fortesting.Size = new System.Drawing.Size(1036, 114);
			lcg_fortesting.Text = "Πρόσθετα Στοιχεία";
			lcg_fortesting.TextVisible = false;
			lcg_fortesting.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.ExpandButtonVisible = true;
			layoutControlGroup1.GroupStyle = DevExpress.Utils.GroupStyle.Card;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem4 });
			layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Size = new System.Drawing.Size(425, 90);
			layoutControlGroup1.Text = "FOR TESTING PURPOSES ONLY";
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = comboBoxEdit1;
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(200, 40);
			layoutControlItem1.Tag = "ClientServiceType";
			layoutControlItem1.Text = "ClientServiceType";
			layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem1.TextSize = new System.Drawing.Size(164, 13);
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = textEdit3;
			layoutControlItem4.Location = new System.Drawing.Point(200, 0);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new System.Drawing.Size(201, 40);
			layoutControlItem4.Tag = "Branch";
			layoutControlItem4.Text = "Branch";
			layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem4.TextSize = new System.Drawing.Size(164, 13);
			// 
			// lcgBasic
			// 
			lcgBasic.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem10 });
			lcgBasic.Location = new System.Drawing.Point(425, 0);
			lcgBasic.Name = "lcgBasic";
			lcgBasic.Size = new System.Drawing.Size(587, 90);
			lcgBasic.Text = "Βασικά Στοιχεία";
			lcgBasic.TextVisible = false;
			lcgBasic.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem10
			// 
			emptySpaceItem10.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem10.Name = "emptySpaceItem10";
			emptySpaceItem10.Size = new System.Drawing.Size(563, 66);
			// 
			// tabcontrol1
			// 
			tabcontrol1.HeaderOrientation = DevExpress.XtraTab.TabOrientation.Horizontal;
			tabcontrol1.Location = new System.Drawing.Point(0, 240);
			tabcontrol1.Name = "tabcontrol1";
			tabcontrol1.SelectedTabPage = lcg_TabPage_1;
			tabcontrol1.Size = new System.Drawing.Size(1036, 299);
			tabcontrol1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_TabPage_1, lcg_TabPage_3 });
			// 
			// lcg_TabPage_1
			// 
			lcg_TabPage_1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup3, layoutControlGroup4 });
			lcg_TabPage_1.Location = new System.Drawing.Point(0, 0);
			lcg_TabPage_1.Name = "lcg_TabPage_1";
			lcg_TabPage_1.Size = new System.Drawing.Size(1012, 248);
			lcg_TabPage_1.Text = "Στοιχεία Υπηρεσίας";
			// 
			// layoutControlGroup3
			// 
			layoutControlGroup3.GroupBordersVisible = false;
			layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_ContinuousLeaseService, lcg_ContinuousRightsAcquisition, lcg_Recurring });
			layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			layoutControlGroup3.Name = "layoutControlGroup3";
			layoutControlGroup3.Size = new System.Drawing.Size(1012, 95);
			layoutControlGroup3.TextVisible = false;
			// 
			// lcg_ContinuousLeaseService
			// 
			lcg_ContinuousLeaseService.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem2 });
			lcg_ContinuousLeaseService.Location = new System.Drawing.Point(0, 0);
			lcg_ContinuousLeaseService.Name = "lcg_ContinuousLeaseService";
			lcg_ContinuousLeaseService.Size = new System.Drawing.Size(350, 95);
			lcg_ContinuousLeaseService.Text = "Διαρκής μίσθωση/υπηρεσία";
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(326, 46);
			// 
			// lcg_ContinuousRightsAcquisition
			// 
			lcg_ContinuousRightsAcquisition.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem5 });
			lcg_ContinuousRightsAcquisition.Location = new System.Drawing.Point(350, 0);
			lcg_ContinuousRightsAcquisition.Name = "lcg_ContinuousRightsAcquisition";
			lcg_ContinuousRightsAcquisition.Size = new System.Drawing.Size(273, 95);
			lcg_ContinuousRightsAcquisition.Text = "Λήψη δικαιώματος";
			// 
			// emptySpaceItem5
			// 
			emptySpaceItem5.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem5.Name = "emptySpaceItem5";
			emptySpaceItem5.Size = new System.Drawing.Size(249, 46);
			// 
			// lcg_Recurring
			// 
			lcg_Recurring.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem7 });
			lcg_Recurring.Location = new System.Drawing.Point(623, 0);
			lcg_Recurring.Name = "lcg_Recurring";
			lcg_Recurring.Size = new System.Drawing.Size(389, 95);
			lcg_Recurring.Text = "Επαναλαμβανόμενες υπηρεσίες";
			// 
			// emptySpaceItem7
			// 
			emptySpaceItem7.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem7.Name = "emptySpaceItem7";
			emptySpaceItem7.Size = new System.Drawing.Size(365, 46);
			// 
			// layoutControlGroup4
			// 
			layoutControlGroup4.GroupBordersVisible = false;
			layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_parkingcarwash, lcg_garage, lcg_rental, lcg_invoiceKind });
			layoutControlGroup4.Location = new System.Drawing.Point(0, 95);
			layoutControlGroup4.Name = "layoutControlGroup4";
			layoutControlGroup4.Size = new System.Drawing.Size(1012, 153);
			layoutControlGroup4.TextVisible = false;
			// 
			// lcg_parkingcarwash
			// 
			lcg_parkingcarwash.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem4 });
			lcg_parkingcarwash.Location = new System.Drawing.Point(0, 0);
			lcg_parkingcarwash.Name = "lcg_parkingcarwash";
			lcg_parkingcarwash.Size = new System.Drawing.Size(330, 71);
			lcg_parkingcarwash.Text = "Χώροι στάθμευσης ή πλυντήρια οχημάτων";
			// 
			// emptySpaceItem4
			// 
			emptySpaceItem4.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem4.Name = "emptySpaceItem4";
			emptySpaceItem4.Size = new System.Drawing.Size(306, 22);
			// 
			// lcg_garage
			// 
			lcg_garage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem8 });
			lcg_garage.Location = new System.Drawing.Point(330, 0);
			lcg_garage.Name = "lcg_garage";
			lcg_garage.Size = new System.Drawing.Size(326, 71);
			lcg_garage.Text = "Συνεργεία οχημάτων";
			// 
			// emptySpaceItem8
			// 
			emptySpaceItem8.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem8.Name = "emptySpaceItem8";
			emptySpaceItem8.Size = new System.Drawing.Size(302, 22);
			// 
			// lcg_rental
			// 
			lcg_rental.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem9 });
			lcg_rental.Location = new System.Drawing.Point(656, 0);
			lcg_rental.Name = "lcg_rental";
			lcg_rental.Size = new System.Drawing.Size(356, 71);
			lcg_rental.Text = "Ενοικίαση οχημάτων";
			// 
			// emptySpaceItem9
			// 
			emptySpaceItem9.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem9.Name = "emptySpaceItem9";
			emptySpaceItem9.Size = new System.Drawing.Size(332, 22);
			// 
			// lcg_invoiceKind
			// 
			lcg_invoiceKind.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem3 });
			lcg_invoiceKind.Location = new System.Drawing.Point(0, 71);
			lcg_invoiceKind.Name = "lcg_invoiceKind";
			lcg_invoiceKind.Size = new System.Drawing.Size(1012, 82);
			lcg_invoiceKind.Text = "Τιμολόγηση";
			lcg_invoiceKind.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// emptySpaceItem3
			// 
			emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem3.Name = "emptySpaceItem3";
			emptySpaceItem3.Size = new System.Drawing.Size(988, 33);
			// 
			// lcg_TabPage_3
			// 
			lcg_TabPage_3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { lcg_complete, lcg_completeRecurring, lcg_completeContinuousLeaseService, lcg_completeContinuousRightsAcquisition });
			lcg_TabPage_3.Location = new System.Drawing.Point(0, 0);
			lcg_TabPage_3.Name = "lcg_TabPage_3";
			lcg_TabPage_3.Size = new System.Drawing.Size(1012, 248);
			lcg_TabPage_3.Text = "Ολοκλήρωση";
			// 
			// lcg_complete
			// 
			lcg_complete.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem6 });
			lcg_complete.Location = new System.Drawing.Point(0, 0);
			lcg_complete.Name = "lcg_complete";
			lcg_complete.Size = new System.Drawing.Size(1012, 103);
			lcg_complete.TextVisible = false;
			// 
			// emptySpaceItem6
			// 
			emptySpaceItem6.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem6.Name = "emptySpaceItem6";
			emptySpaceItem6.Size = new System.Drawing.Size(988, 79);
			// 
			// lcg_completeRecurring
			// 
			lcg_completeRecurring.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem1 });
			lcg_completeRecurring.Location = new System.Drawing.Point(601, 103);
			lcg_completeRecurring.Name = "lcg_completeRecurring";
			lcg_completeRecurring.Size = new System.Drawing.Size(411, 145);
			lcg_completeRecurring.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(387, 121);
			// 
			// lcg_completeContinuousLeaseService
			// 
			lcg_completeContinuousLeaseService.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem11 });
			lcg_completeContinuousLeaseService.Location = new System.Drawing.Point(302, 103);
			lcg_completeContinuousLeaseService.Name = "lcg_completeContinuousLeaseService";
			lcg_completeContinuousLeaseService.Size = new System.Drawing.Size(299, 145);
			lcg_completeContinuousLeaseService.TextVisible = false;
			// 
			// emptySpaceItem11
			// 
			emptySpaceItem11.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem11.Name = "emptySpaceItem11";
			emptySpaceItem11.Size = new System.Drawing.Size(275, 121);
			// 
			// lcg_completeContinuousRightsAcquisition
			// 
			lcg_completeContinuousRightsAcquisition.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { emptySpaceItem13 });
			lcg_completeContinuousRightsAcquisition.Location = new System.Drawing.Point(0, 103);
			lcg_completeContinuousRightsAcquisition.Name = "lcg_completeContinuousRightsAcquisition";
			lcg_completeContinuousRightsAcquisition.Size = new System.Drawing.Size(302, 145);
			lcg_completeContinuousRightsAcquisition.TextVisible = false;
			// 
			// emptySpaceItem13
			// 
			emptySpaceItem13.Location = new System.Drawing.Point(0, 0);
			emptySpaceItem13.Name = "emptySpaceItem13";
			emptySpaceItem13.Size = new System.Drawing.Size(278, 121);
			// 
			// layoutControlItem11
			// 
			layoutControlItem11.Control = stepProgressBar1;
			layoutControlItem11.Location = new System.Drawing.Point(0, 134);
			layoutControlItem11.MaxSize = new System.Drawing.Size(0, 106);
			layoutControlItem11.MinSize = new System.Drawing.Size(54, 106);
			layoutControlItem11.Name = "layoutControlItem11";
			layoutControlItem11.Size = new System.Drawing.Size(1036, 106);
			layoutControlItem11.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem11.TextVisible = false;
			// 
			// lcg_main
			// 
			lcg_main.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, layoutControlItem5, lci_invoice, emptySpaceItem14, l_UpdateUniqueId, l_InitialDclId, lcg_common_foreign, lci_toggle_foreign });
			lcg_main.Location = new System.Drawing.Point(0, 0);
			lcg_main.Name = "lcg_main";
			lcg_main.Size = new System.Drawing.Size(1036, 134);
			lcg_main.TextVisible = false;
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = te_licensePlate;
			layoutControlItem2.Location = new System.Drawing.Point(168, 0);
			layoutControlItem2.MaxSize = new System.Drawing.Size(0, 44);
			layoutControlItem2.MinSize = new System.Drawing.Size(174, 44);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size(174, 44);
			layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem2.Tag = "VehicleRegistrationNumber";
			layoutControlItem2.Text = "VehicleRegistrationNumber";
			layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem2.TextSize = new System.Drawing.Size(164, 13);
			// 
			// layoutControlItem5
			// 
			layoutControlItem5.Control = imageComboBoxEdit1;
			layoutControlItem5.Location = new System.Drawing.Point(0, 44);
			layoutControlItem5.MaxSize = new System.Drawing.Size(0, 47);
			layoutControlItem5.MinSize = new System.Drawing.Size(142, 47);
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.Size = new System.Drawing.Size(310, 47);
			layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem5.Tag = "ServicingType";
			layoutControlItem5.Text = "ServicingType";
			layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem5.TextSize = new System.Drawing.Size(164, 13);
			// 
			// lci_invoice
			// 
			lci_invoice.Control = searchLookUpEdit1;
			lci_invoice.Location = new System.Drawing.Point(310, 44);
			lci_invoice.MinSize = new System.Drawing.Size(132, 40);
			lci_invoice.Name = "lci_invoice";
			lci_invoice.Size = new System.Drawing.Size(536, 47);
			lci_invoice.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lci_invoice.Text = "Συσχετιζόμενο παραστατικό";
			lci_invoice.TextLocation = DevExpress.Utils.Locations.Top;
			lci_invoice.TextSize = new System.Drawing.Size(164, 13);
			// 
			// emptySpaceItem14
			// 
			emptySpaceItem14.Location = new System.Drawing.Point(846, 0);
			emptySpaceItem14.Name = "emptySpaceItem14";
			emptySpaceItem14.Size = new System.Drawing.Size(166, 110);
			// 
			// l_UpdateUniqueId
			// 
			l_UpdateUniqueId.Location = new System.Drawing.Point(0, 91);
			l_UpdateUniqueId.MinSize = new System.Drawing.Size(132, 17);
			l_UpdateUniqueId.Name = "l_UpdateUniqueId";
			l_UpdateUniqueId.Size = new System.Drawing.Size(432, 19);
			l_UpdateUniqueId.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			l_UpdateUniqueId.Tag = "UpdateUniqueId";
			l_UpdateUniqueId.Text = "UpdateUniqueId";
			l_UpdateUniqueId.TextSize = new System.Drawing.Size(164, 13);
			l_UpdateUniqueId.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// l_InitialDclId
			// 
			l_InitialDclId.Location = new System.Drawing.Point(432, 91);
			l_InitialDclId.MinSize = new System.Drawing.Size(132, 17);
			l_InitialDclId.Name = "l_InitialDclId";
			l_InitialDclId.Size = new System.Drawing.Size(414, 19);
			l_InitialDclId.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			l_InitialDclId.Tag = "InitialDclId";
			l_InitialDclId.Text = "InitialDclId";
			l_InitialDclId.TextSize = new System.Drawing.Size(164, 13);
			l_InitialDclId.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
			// 
			// lcg_common_foreign
			// 
			lcg_common_foreign.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			lcg_common_foreign.GroupBordersVisible = false;
			lcg_common_foreign.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem6, layoutControlItem7, layoutControlItem8 });
			lcg_common_foreign.Location = new System.Drawing.Point(342, 0);
			lcg_common_foreign.Name = "lcg_common_foreign";
			lcg_common_foreign.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			lcg_common_foreign.Size = new System.Drawing.Size(504, 44);
			lcg_common_foreign.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			layoutControlItem6.Control = te_foreignLicensePlate;
			layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			layoutControlItem6.MaxSize = new System.Drawing.Size(174, 44);
			layoutControlItem6.MinSize = new System.Drawing.Size(168, 44);
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.Size = new System.Drawing.Size(168, 44);
			layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem6.Tag = "ForeignVehicleRegistrationNumber";
			layoutControlItem6.Text = "ForeignVehicleRegistrationNumber";
			layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem6.TextSize = new System.Drawing.Size(164, 13);
			// 
			// layoutControlItem7
			// 
			layoutControlItem7.Control = imageComboBoxEdit2;
			layoutControlItem7.Location = new System.Drawing.Point(168, 0);
			layoutControlItem7.Name = "layoutControlItem7";
			layoutControlItem7.Size = new System.Drawing.Size(168, 44);
			layoutControlItem7.Tag = "VehicleCategory";
			layoutControlItem7.Text = "VehicleCategory";
			layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem7.TextSize = new System.Drawing.Size(164, 13);
			// 
			// layoutControlItem8
			// 
			layoutControlItem8.Control = textEdit5;
			layoutControlItem8.Location = new System.Drawing.Point(336, 0);
			layoutControlItem8.Name = "layoutControlItem8";
			layoutControlItem8.Size = new System.Drawing.Size(168, 44);
			layoutControlItem8.Tag = "VehicleFactory";
			layoutControlItem8.Text = "VehicleFactory";
			layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Top;
			layoutControlItem8.TextSize = new System.Drawing.Size(164, 13);
			// 
			// lci_toggle_foreign
			// 
			lci_toggle_foreign.Control = ts_foreign;
			lci_toggle_foreign.Location = new System.Drawing.Point(0, 0);
			lci_toggle_foreign.MinSize = new System.Drawing.Size(168, 43);
			lci_toggle_foreign.Name = "lci_toggle_foreign";
			lci_toggle_foreign.Size = new System.Drawing.Size(168, 44);
			lci_toggle_foreign.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			lci_toggle_foreign.Tag = "IsForeignVehicleRegistrationNumber";
			lci_toggle_foreign.Text = "Προέλευση οχήματος";
			lci_toggle_foreign.TextLocation = DevExpress.Utils.Locations.Top;
			lci_toggle_foreign.TextSize = new System.Drawing.Size(164, 13);
			// 
			// emptySpaceItem12
			// 
			emptySpaceItem12.Location = new System.Drawing.Point(0, 653);
			emptySpaceItem12.Name = "emptySpaceItem12";
			emptySpaceItem12.Size = new System.Drawing.Size(1036, 24);
			// 
			// btn_submit
			// 
			btn_submit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btn_submit.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
			btn_submit.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			btn_submit.Appearance.Options.UseBackColor = true;
			btn_submit.Appearance.Options.UseFont = true;
			btn_submit.Location = new System.Drawing.Point(913, 15);
			btn_submit.Name = "btn_submit";
			btn_submit.Size = new System.Drawing.Size(143, 31);
			btn_submit.TabIndex = 4;
			btn_submit.Text = "Δημιουργία Εγγραφής";
			btn_submit.Click += btn_create_Click;
			// 
			// btm_cancelclient
			// 
			btm_cancelclient.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Danger;
			btm_cancelclient.Appearance.Options.UseBackColor = true;
			btm_cancelclient.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
			btm_cancelclient.Location = new System.Drawing.Point(15, 17);
			btm_cancelclient.Margin = new System.Windows.Forms.Padding(5);
			btm_cancelclient.Name = "btm_cancelclient";
			btm_cancelclient.Padding = new System.Windows.Forms.Padding(5);
			btm_cancelclient.Size = new System.Drawing.Size(101, 29);
			btm_cancelclient.TabIndex = 3;
			btm_cancelclient.Text = "Ακύρωση";
			btm_cancelclient.Click += btn_cancelClick;
			// 
			// dxErrorProvider1
			// 
			dxErrorProvider1.ContainerControl = this;
			// 
			// realTimeSource1
			// 
			realTimeSource1.DisplayableProperties = null;
			// 
			// btn_completion
			// 
			btn_completion.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			btn_completion.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Warning;
			btn_completion.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			btn_completion.Appearance.ForeColor = DevExpress.LookAndFeel.DXSkinColors.ForeColors.WindowText;
			btn_completion.Appearance.Options.UseBackColor = true;
			btn_completion.Appearance.Options.UseFont = true;
			btn_completion.Appearance.Options.UseForeColor = true;
			btn_completion.Location = new System.Drawing.Point(456, 15);
			btn_completion.Name = "btn_completion";
			btn_completion.Size = new System.Drawing.Size(229, 31);
			btn_completion.TabIndex = 6;
			btn_completion.Text = "Ολοκλήρωση Υπηρεσίας";
			btn_completion.Click += btn_completion_Click;
			// 
			// DCLClientControlBase
			// 
			Appearance.Options.UseBackColor = true;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(btn_completion);
			Controls.Add(layoutControl1);
			Controls.Add(btn_submit);
			Controls.Add(btm_cancelclient);
			Name = "DCLClientControlBase";
			Size = new System.Drawing.Size(1080, 802);
			((System.ComponentModel.ISupportInitialize)(layoutControl1)).EndInit();
			layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(ts_foreign.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(searchLookUpEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(searchLookUpEdit1View)).EndInit();
			((System.ComponentModel.ISupportInitialize)(stepProgressBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(te_licensePlate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(comboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(textEdit3.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(imageComboBoxEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(te_foreignLicensePlate.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(imageComboBoxEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(textEdit5.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_fortesting)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcgBasic)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).EndInit();
			((System.ComponentModel.ISupportInitialize)(tabcontrol1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_TabPage_1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_ContinuousLeaseService)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_ContinuousRightsAcquisition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_Recurring)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlGroup4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_parkingcarwash)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_garage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_rental)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_invoiceKind)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_TabPage_3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_complete)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeRecurring)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeContinuousLeaseService)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_completeContinuousRightsAcquisition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem11)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_main)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lci_invoice)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem14)).EndInit();
			((System.ComponentModel.ISupportInitialize)(l_UpdateUniqueId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(l_InitialDclId)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lcg_common_foreign)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(lci_toggle_foreign)).EndInit();
			((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dxValidationProvider1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(dxErrorProvider1)).EndInit();
			ResumeLayout(false);
		}
	}
}
