using DaltaVio.DX.Forms;
using DaltaVio.DX.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace DevExpress.MailClient.Win
{
    partial class Invoices
    {
        private DevExpress.XtraGrid.Columns.GridColumn gcIsFinal;
        private DevExpress.Utils.ImageCollection icEditors;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Invoices));
            DevExpress.XtraGrid.GridFormatRule gridFormatRule1 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleDataBar formatConditionRuleDataBar1 = new DevExpress.XtraEditors.FormatConditionRuleDataBar();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule2 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleIconSet formatConditionRuleIconSet1 = new DevExpress.XtraEditors.FormatConditionRuleIconSet();
            DevExpress.XtraEditors.FormatConditionIconSet formatConditionIconSet1 = new DevExpress.XtraEditors.FormatConditionIconSet();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon1 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon2 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon3 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon4 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            DevExpress.XtraGrid.GridFormatRule gridFormatRule3 = new DevExpress.XtraGrid.GridFormatRule();
            DevExpress.XtraEditors.FormatConditionRuleIconSet formatConditionRuleIconSet2 = new DevExpress.XtraEditors.FormatConditionRuleIconSet();
            DevExpress.XtraEditors.FormatConditionIconSet formatConditionIconSet2 = new DevExpress.XtraEditors.FormatConditionIconSet();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon5 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            DevExpress.XtraEditors.FormatConditionIconSetIcon formatConditionIconSetIcon6 = new DevExpress.XtraEditors.FormatConditionIconSetIcon();
            this.gcPaid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcVoucherType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gcIsFinal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicIsFinal = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.icEditors = new DevExpress.Utils.ImageCollection(this.components);
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ucReportViewer1 = new DaltaVio.DX.Controls.ucReportViewer();
            this.rangeControl1 = new DevExpress.XtraEditors.RangeControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DaltaVio.DX.Helpers.MyGridView();
            this.gcContactType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicContactType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcManual = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riicManual = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcSeries = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustomer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcShippingPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCustomerAFM = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTotalAfterDtax = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTransforms = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemHypertextLabel1 = new DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel();
            this.gcmydatamark = new DevExpress.XtraGrid.Columns.GridColumn();
            this.ilColumns = new System.Windows.Forms.ImageList(this.components);
            this.repositoryItemImageComboBox5 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lcList = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lci_DocumentViewer = new DevExpress.XtraLayout.LayoutControlItem();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.gcEmailSentDate = new DevExpress.XtraGrid.Columns.GridColumn();

            ((System.ComponentModel.ISupportInitialize)this.repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.riicIsFinal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.icEditors).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemCheckEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.rangeControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.riicContactType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.riicManual).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemHypertextLabel1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemImageComboBox5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.splitterItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lci_DocumentViewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.behaviorManager1).BeginInit();
            this.SuspendLayout();
            // 
            // gcPaid
            // 
            this.gcPaid.AppearanceHeader.Options.UseTextOptions = true;
            this.gcPaid.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcPaid, "gcPaid");
            this.gcPaid.DisplayFormat.FormatString = "P0";
            this.gcPaid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.gcPaid.FieldName = "PaidPercentage";
            this.gcPaid.Name = "gcPaid";
            this.gcPaid.OptionsColumn.AllowEdit = false;
            this.gcPaid.OptionsColumn.AllowFocus = false;
            this.gcPaid.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcVoucherType
            // 
            this.gcVoucherType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcVoucherType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcVoucherType, "gcVoucherType");
            this.gcVoucherType.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcVoucherType.FieldName = "VoucherTypeName";
            this.gcVoucherType.Name = "gcVoucherType";
            this.gcVoucherType.OptionsColumn.AllowEdit = false;
            this.gcVoucherType.OptionsColumn.AllowFocus = false;
            this.gcVoucherType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // repositoryItemTextEdit1
            // 
            this.repositoryItemTextEdit1.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            this.repositoryItemTextEdit1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // gcIsFinal
            // 
            this.gcIsFinal.AppearanceHeader.Options.UseTextOptions = true;
            this.gcIsFinal.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcIsFinal, "gcIsFinal");
            this.gcIsFinal.ColumnEdit = this.riicIsFinal;
            this.gcIsFinal.FieldName = "IsFinal";
            this.gcIsFinal.Name = "gcIsFinal";
            this.gcIsFinal.OptionsColumn.AllowEdit = false;
            this.gcIsFinal.OptionsColumn.AllowFocus = false;
            // 
            // riicIsFinal
            // 
            resources.ApplyResources(this.riicIsFinal, "riicIsFinal");
            this.riicIsFinal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicIsFinal.Buttons"))))});
            this.riicIsFinal.Name = "riicIsFinal";
            // 
            // icEditors
            // 
            resources.ApplyResources(this.icEditors, "icEditors");
            this.icEditors.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("icEditors.ImageStream")));
            this.icEditors.Images.SetKeyName(0, "Low.png");
            this.icEditors.Images.SetKeyName(1, "High.png");
            this.icEditors.Images.SetKeyName(2, "ReadMessage_13x13.png");
            this.icEditors.Images.SetKeyName(3, "UnreadMessage_13x13.png");
            this.icEditors.Images.SetKeyName(4, "Attachment.png");
            this.icEditors.Images.SetKeyName(5, "Unread.png");
            this.icEditors.Images.SetKeyName(6, "Read.png");
            // 
            // repositoryItemCheckEdit1
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.ucReportViewer1);
            this.layoutControl1.Controls.Add(this.rangeControl1);
            this.layoutControl1.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(385, 1, 450, 1040);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // ucReportViewer1
            // 
            this.ucReportViewer1.Activity = tornevo.Core.ActivityEnum.All;
            this.ucReportViewer1.Appearance.Options.UseBackColor = true;
            this.ucReportViewer1.Args = null;
            resources.ApplyResources(this.ucReportViewer1, "ucReportViewer1");
            this.ucReportViewer1.Cancelled = false;
            this.ucReportViewer1.Changed = null;
            this.ucReportViewer1.CultureName = tornevo.Core.ORM.Model.CultureNamesEnum._default;
            this.ucReportViewer1.CurrentVersion = 0L;
            this.ucReportViewer1.EmptyTile = null;
            this.ucReportViewer1.EnableDesigner = false;
            this.ucReportViewer1.ErrorDialogOpened = false;
            this.ucReportViewer1.HasFixedSize = false;
            this.ucReportViewer1.MainReportType = tornevo.Core.ORM.Model.ReportTypeEnum.Invoice;
            this.ucReportViewer1.Metadata = null;
            this.ucReportViewer1.Name = "ucReportViewer1";
            this.ucReportViewer1.ObjectDatasource = null;
            this.ucReportViewer1.OrigSize = new System.Drawing.Size(0, 0);
            this.ucReportViewer1.ReportSettings = null;
            this.ucReportViewer1.ShowSettings = false;
            this.ucReportViewer1.Title = "";
            this.ucReportViewer1.TitlePrefix = null;
            this.ucReportViewer1.ToolTip = null;
            this.ucReportViewer1.UCElements = null;
            // 
            // rangeControl1
            // 
            this.rangeControl1.AllowSelection = false;
            resources.ApplyResources(this.rangeControl1, "rangeControl1");
            this.rangeControl1.Name = "rangeControl1";
            this.rangeControl1.ShowToolTips = false;
            this.rangeControl1.ShowZoomScrollBar = false;
            this.rangeControl1.StyleController = this.layoutControl1;
            this.rangeControl1.VisibleRangeMaximumScaleFactor = 1D;
            // 
            // gridControl1
            // 
            this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemTextEdit1,
            this.repositoryItemImageComboBox5,
            this.riicIsFinal,
            this.riicContactType,
            this.riicManual,
            this.repositoryItemHypertextLabel1});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcContactType,
            this.gcStatus,
            this.gcIsFinal,
            this.gcManual,
            this.gcSeries,
            this.gcIntCode,
            this.gcCustomer,
            this.gcShippingPurpose,
            this.gcCustomerAFM,
            this.gcTotalAfterDtax,
            this.gcDate,
            this.gcVoucherType,
            this.gcTransforms,
            this.gcPaid,
            this.gcmydatamark,
            this.gcEmailSentDate});
            this.gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gridFormatRule1.Column = this.gcPaid;
            gridFormatRule1.Name = "FormatPaidPercentage";
            formatConditionRuleDataBar1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            formatConditionRuleDataBar1.MaximumType = DevExpress.XtraEditors.FormatConditionValueType.Number;
            formatConditionRuleDataBar1.MinimumType = DevExpress.XtraEditors.FormatConditionValueType.Number;
            formatConditionRuleDataBar1.PredefinedName = "Blue";
            gridFormatRule1.Rule = formatConditionRuleDataBar1;
            gridFormatRule2.Column = this.gcVoucherType;
            gridFormatRule2.Name = "FormatCancelCredit";
            formatConditionIconSet1.CategoryName = "Shapes";
            formatConditionIconSetIcon1.PredefinedName = "TrafficLights4_1.png";
            formatConditionIconSetIcon1.Value = new decimal(new int[] {
            75,
            0,
            0,
            0});
            formatConditionIconSetIcon1.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSetIcon2.PredefinedName = "TrafficLights4_2.png";
            formatConditionIconSetIcon2.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            formatConditionIconSetIcon2.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSetIcon3.PredefinedName = "TrafficLights4_3.png";
            formatConditionIconSetIcon3.Value = new decimal(new int[] {
            25,
            0,
            0,
            0});
            formatConditionIconSetIcon3.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSetIcon4.PredefinedName = "TrafficLights4_4.png";
            formatConditionIconSetIcon4.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSet1.Icons.Add(formatConditionIconSetIcon1);
            formatConditionIconSet1.Icons.Add(formatConditionIconSetIcon2);
            formatConditionIconSet1.Icons.Add(formatConditionIconSetIcon3);
            formatConditionIconSet1.Icons.Add(formatConditionIconSetIcon4);
            formatConditionIconSet1.Name = "TrafficLights4";
            formatConditionIconSet1.ValueType = DevExpress.XtraEditors.FormatConditionValueType.Number;
            formatConditionRuleIconSet1.IconSet = formatConditionIconSet1;
            gridFormatRule2.Rule = formatConditionRuleIconSet1;
            gridFormatRule3.Column = this.gcIsFinal;
            gridFormatRule3.ColumnApplyTo = this.gcIsFinal;
            gridFormatRule3.Name = "FormatFinalStatus";
            formatConditionIconSet2.CategoryName = "Shapes";
            formatConditionIconSetIcon5.PredefinedName = "RedToBlack4_2.png";
            formatConditionIconSetIcon5.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSetIcon6.PredefinedName = "RedToBlack4_3.png";
            formatConditionIconSetIcon6.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            formatConditionIconSetIcon6.ValueComparison = DevExpress.XtraEditors.FormatConditionComparisonType.GreaterOrEqual;
            formatConditionIconSet2.Icons.Add(formatConditionIconSetIcon5);
            formatConditionIconSet2.Icons.Add(formatConditionIconSetIcon6);
            formatConditionIconSet2.Name = "RedToBlack";
            formatConditionIconSet2.ValueType = DevExpress.XtraEditors.FormatConditionValueType.Number;
            formatConditionRuleIconSet2.IconSet = formatConditionIconSet2;
            gridFormatRule3.Rule = formatConditionRuleIconSet2;
            this.gridView1.FormatRules.Add(gridFormatRule1);
            this.gridView1.FormatRules.Add(gridFormatRule2);
            this.gridView1.FormatRules.Add(gridFormatRule3);
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.GroupCount = 1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary"))), resources.GetString("gridView1.GroupSummary1"), this.gcTotalAfterDtax, resources.GetString("gridView1.GroupSummary2"))});
            this.gridView1.Images = this.ilColumns;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AllowPixelScrolling = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridView1.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this.gridView1.OptionsDetail.EnableMasterViewMode = false;
            this.gridView1.OptionsFind.AlwaysVisible = true;
            this.gridView1.OptionsFind.SearchInPreview = true;
            this.gridView1.OptionsScrollAnnotations.ShowCustomAnnotations = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsScrollAnnotations.ShowFocusedRow = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupedColumns = true;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.PreviewFieldName = "PlainText";
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView1.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView1_RowCellClick);
            this.gridView1.CustomScrollAnnotation += new EventHandler<GridCustomScrollAnnotationsEventArgs>(this.gridView1_CustomScrollAnnotation);
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.CalcPreviewText += new DevExpress.XtraGrid.Views.Grid.CalcPreviewTextEventHandler(this.gridView1_CalcPreviewText);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.ColumnPositionChanged += new System.EventHandler(this.gridView1_ColumnPositionChanged);
            this.gridView1.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.GridView1_CustomRowFilter);
            this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
            this.gridView1.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // gcContactType
            // 
            this.gcContactType.AppearanceHeader.Options.UseTextOptions = true;
            this.gcContactType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcContactType, "gcContactType");
            this.gcContactType.ColumnEdit = this.riicContactType;
            this.gcContactType.FieldName = "CustomerContactType";
            this.gcContactType.ImageOptions.Alignment = ((System.Drawing.StringAlignment)(resources.GetObject("gcContactType.ImageOptions.Alignment")));
            this.gcContactType.Name = "gcContactType";
            this.gcContactType.OptionsColumn.AllowEdit = false;
            this.gcContactType.OptionsColumn.AllowFocus = false;
            // 
            // riicContactType
            // 
            resources.ApplyResources(this.riicContactType, "riicContactType");
            this.riicContactType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicContactType.Buttons"))))});
            this.riicContactType.Name = "riicContactType";
            // 
            // gcStatus
            // 
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.Name = "gcStatus";
            this.gcStatus.OptionsColumn.AllowEdit = false;
            this.gcStatus.OptionsColumn.AllowFocus = false;
            this.gcStatus.OptionsColumn.AllowSize = false;
            this.gcStatus.OptionsColumn.ShowInCustomizationForm = false;
            this.gcStatus.OptionsColumn.ShowInExpressionEditor = false;
            // 
            // gcManual
            // 
            this.gcManual.AppearanceHeader.Options.UseTextOptions = true;
            this.gcManual.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcManual, "gcManual");
            this.gcManual.ColumnEdit = this.riicManual;
            this.gcManual.FieldName = "Manual";
            this.gcManual.Name = "gcManual";
            this.gcManual.OptionsColumn.AllowEdit = false;
            this.gcManual.OptionsColumn.AllowFocus = false;
            // 
            // riicManual
            // 
            resources.ApplyResources(this.riicManual, "riicManual");
            this.riicManual.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riicManual.Buttons"))))});
            this.riicManual.Name = "riicManual";
            // 
            // gcSeries
            // 
            resources.ApplyResources(this.gcSeries, "gcSeries");
            this.gcSeries.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcSeries.FieldName = "Series";
            this.gcSeries.Name = "gcSeries";
            this.gcSeries.OptionsColumn.AllowEdit = false;
            this.gcSeries.OptionsColumn.AllowFocus = false;
            this.gcSeries.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcIntCode
            // 
            this.gcIntCode.AppearanceCell.Options.UseTextOptions = true;
            this.gcIntCode.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcIntCode.AppearanceHeader.Options.UseTextOptions = true;
            this.gcIntCode.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcIntCode, "gcIntCode");
            this.gcIntCode.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcIntCode.FieldName = "IntCode";
            this.gcIntCode.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.Alphabetical;
            this.gcIntCode.Name = "gcIntCode";
            this.gcIntCode.OptionsColumn.AllowEdit = false;
            this.gcIntCode.OptionsColumn.AllowFocus = false;
            this.gcIntCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcCustomer
            // 
            this.gcCustomer.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCustomer.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcCustomer, "gcCustomer");
            this.gcCustomer.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcCustomer.FieldName = "CustomerName";
            this.gcCustomer.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DisplayText;
            this.gcCustomer.Name = "gcCustomer";
            this.gcCustomer.OptionsColumn.AllowEdit = false;
            this.gcCustomer.OptionsColumn.AllowFocus = false;
            this.gcCustomer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcShippingPurpose
            // 
            this.gcShippingPurpose.AppearanceHeader.Options.UseTextOptions = true;
            this.gcShippingPurpose.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcShippingPurpose, "gcShippingPurpose");
            this.gcShippingPurpose.FieldName = "ShippingPurposeName";
            this.gcShippingPurpose.Name = "gcShippingPurpose";
            this.gcShippingPurpose.OptionsColumn.AllowEdit = false;
            this.gcShippingPurpose.OptionsColumn.AllowFocus = false;
            this.gcShippingPurpose.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcCustomerAFM
            // 
            this.gcCustomerAFM.AppearanceHeader.Options.UseTextOptions = true;
            this.gcCustomerAFM.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcCustomerAFM, "gcCustomerAFM");
            this.gcCustomerAFM.FieldName = "CustomerAFM";
            this.gcCustomerAFM.Name = "gcCustomerAFM";
            this.gcCustomerAFM.OptionsColumn.AllowEdit = false;
            this.gcCustomerAFM.OptionsColumn.AllowFocus = false;
            this.gcCustomerAFM.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcTotalAfterDtax
            // 
            this.gcTotalAfterDtax.AppearanceCell.Options.UseTextOptions = true;
            this.gcTotalAfterDtax.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcTotalAfterDtax.AppearanceHeader.Options.UseTextOptions = true;
            this.gcTotalAfterDtax.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcTotalAfterDtax, "gcTotalAfterDtax");
            this.gcTotalAfterDtax.DisplayFormat.FormatString = "c2";
            this.gcTotalAfterDtax.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTotalAfterDtax.FieldName = "TotalAfterDTaxWithSign";
            this.gcTotalAfterDtax.Name = "gcTotalAfterDtax";
            this.gcTotalAfterDtax.OptionsColumn.AllowEdit = false;
            this.gcTotalAfterDtax.OptionsColumn.AllowFocus = false;
            this.gcTotalAfterDtax.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTotalAfterDtax.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gcTotalAfterDtax.Summary"))), resources.GetString("gcTotalAfterDtax.Summary1"), resources.GetString("gcTotalAfterDtax.Summary2"))});
            // 
            // gcDate
            // 
            this.gcDate.AppearanceCell.Options.UseTextOptions = true;
            this.gcDate.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gcDate.AppearanceHeader.Options.UseTextOptions = true;
            this.gcDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcDate, "gcDate");
            this.gcDate.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.gcDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcDate.FieldName = "Date";
            this.gcDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
            this.gcDate.Name = "gcDate";
            this.gcDate.OptionsColumn.AllowEdit = false;
            this.gcDate.OptionsColumn.AllowFocus = false;
            this.gcDate.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcTransforms
            // 
            this.gcTransforms.AppearanceHeader.Options.UseTextOptions = true;
            this.gcTransforms.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcTransforms, "gcTransforms");
            this.gcTransforms.ColumnEdit = this.repositoryItemHypertextLabel1;
            this.gcTransforms.FieldName = "TransformRelationsDesc_Unbound";
            this.gcTransforms.Name = "gcTransforms";
            this.gcTransforms.OptionsColumn.AllowEdit = false;
            this.gcTransforms.OptionsColumn.AllowFocus = false;
            this.gcTransforms.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gcTransforms.UnboundType = DevExpress.Data.UnboundColumnType.String;
            // 
            // repositoryItemHypertextLabel1
            // 
            this.repositoryItemHypertextLabel1.Name = "repositoryItemHypertextLabel1";
            // 
            // gcmydatamark
            // 
            this.gcmydatamark.AppearanceHeader.Options.UseTextOptions = true;
            this.gcmydatamark.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.gcmydatamark, "gcmydatamark");
            this.gcmydatamark.FieldName = "MarkmyData";
            this.gcmydatamark.Name = "gcmydatamark";
            this.gcmydatamark.OptionsColumn.AllowEdit = false;
            this.gcmydatamark.OptionsColumn.AllowFocus = false;
            this.gcmydatamark.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcmydatamark.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ilColumns
            // 
            this.ilColumns.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilColumns.ImageStream")));
            this.ilColumns.TransparentColor = System.Drawing.Color.Transparent;
            this.ilColumns.Images.SetKeyName(0, "Importance.png");
            this.ilColumns.Images.SetKeyName(1, "Icon.png");
            this.ilColumns.Images.SetKeyName(2, "Attach.png");
            this.ilColumns.Images.SetKeyName(3, "Whatched.png");
            // 
            // repositoryItemImageComboBox5
            // 
            this.repositoryItemImageComboBox5.Appearance.Options.UseTextOptions = true;
            this.repositoryItemImageComboBox5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.repositoryItemImageComboBox5, "repositoryItemImageComboBox5");
            this.repositoryItemImageComboBox5.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((object)(resources.GetString("repositoryItemImageComboBox5.Items"))), resources.GetObject("repositoryItemImageComboBox5.Items1"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(((object)(resources.GetString("repositoryItemImageComboBox5.Items3"))), resources.GetObject("repositoryItemImageComboBox5.Items4"), ((int)(resources.GetObject("repositoryItemImageComboBox5.Items5"))))});
            this.repositoryItemImageComboBox5.Name = "repositoryItemImageComboBox5";
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lcList,
            this.splitterItem1,
            this.layoutControlItem1,
            this.lci_DocumentViewer});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(6, 6, 6, 6);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1226, 621);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lcList
            // 
            this.lcList.Control = this.gridControl1;
            resources.ApplyResources(this.lcList, "lcList");
            this.lcList.Location = new System.Drawing.Point(0, 42);
            this.lcList.Name = "lcList";
            this.lcList.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lcList.Size = new System.Drawing.Size(993, 567);
            this.lcList.TextSize = new System.Drawing.Size(0, 0);
            this.lcList.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            resources.ApplyResources(this.splitterItem1, "splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(993, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 609);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.rangeControl1;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(0, 42);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(50, 42);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(993, 42);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lci_DocumentViewer
            // 
            this.lci_DocumentViewer.Control = this.ucReportViewer1;
            this.lci_DocumentViewer.Location = new System.Drawing.Point(1003, 0);
            this.lci_DocumentViewer.Name = "lci_DocumentViewer";
            this.lci_DocumentViewer.Size = new System.Drawing.Size(211, 609);
            this.lci_DocumentViewer.TextSize = new System.Drawing.Size(0, 0);
            this.lci_DocumentViewer.TextVisible = false;
            // 
            // gcEmailSentDate
            // 
            this.gcEmailSentDate.AppearanceHeader.Options.UseTextOptions = true;
            this.gcEmailSentDate.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcEmailSentDate, "gcEmailSentDate");
            this.gcEmailSentDate.DisplayFormat.FormatString = "dd/MM/yyyy";
            this.gcEmailSentDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gcEmailSentDate.FieldName = "invi_email_date";
            this.gcEmailSentDate.Name = "gcEmailSentDate";
            this.gcEmailSentDate.OptionsColumn.AllowEdit = false;
            this.gcEmailSentDate.OptionsColumn.AllowFocus = false;
            // 
            // Invoices
            // 
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "Invoices";
            this.Load += new System.EventHandler(this.Invoices_Load);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicIsFinal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.icEditors)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rangeControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicContactType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riicManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemHypertextLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_DocumentViewer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraLayout.LayoutControlItem lcList;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraGrid.Columns.GridColumn gcManual;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn gcTotalAfterDtax;
        private DevExpress.XtraGrid.Columns.GridColumn gcDate;
        private DevExpress.XtraGrid.Columns.GridColumn gcContactType;
        private MyGridView gridView1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn gcVoucherType;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntCode;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemTextEdit1;
        private ImageList ilColumns;
        private DevExpress.XtraEditors.RangeControl rangeControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox5;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicIsFinal;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicContactType;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riicManual;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraGrid.Columns.GridColumn gcCustomerAFM;
        private DaltaVio.DX.Controls.ucReportViewer ucReportViewer1;
        private DevExpress.XtraLayout.LayoutControlItem lci_DocumentViewer;
        
        private DevExpress.XtraGrid.Columns.GridColumn gcTransforms;
        private DevExpress.XtraGrid.Columns.GridColumn gcPaid;
        private DevExpress.XtraEditors.Repository.RepositoryItemHypertextLabel repositoryItemHypertextLabel1;
        private DevExpress.XtraGrid.Columns.GridColumn gcmydatamark;
        private DevExpress.XtraGrid.Columns.GridColumn gcShippingPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gcSeries;
        private DevExpress.XtraGrid.Columns.GridColumn gcEmailSentDate;
    }
}
