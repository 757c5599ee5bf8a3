/*
 * Builds the customer editor screen by creating its editors, grids and tabbed layout, binding the
 * grids to their binding sources, and hooking up event handlers.
 */
#pragma warning disable IDE0058 // Expression value is never used

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using DaltaVio.DX.Controls;
using tornevo.Core;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout;
using Spectre.Console;
using Helpers;


namespace DaltaVio
{
    public partial class CustomerForm : MyUserControlCustomer, IUCExtension, IAISupported
    {
        /// <summary>
        /// Settings are applied between BeginInit/SuspendLayout and EndInit/ResumeLayout, so each
        /// control takes them as one batch.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerForm));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            salesPersonsBindingSource = new BindingSource(components);
            t_CustomersDebitGridControl = new DevExpress.XtraGrid.GridControl();
            t_CustomersDebitBindingSource = new BindingSource(components);
            gridView1 = new GridView();
            coltcud_code = new DevExpress.XtraGrid.Columns.GridColumn();
            tcud_date = new DevExpress.XtraGrid.Columns.GridColumn();
            invi_type = new DevExpress.XtraGrid.Columns.GridColumn();
            invoicename = new DevExpress.XtraGrid.Columns.GridColumn();
            rih_invoicename = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            gc_seriesname = new DevExpress.XtraGrid.Columns.GridColumn();
            invi_code = new DevExpress.XtraGrid.Columns.GridColumn();
            invi_code_manual = new DevExpress.XtraGrid.Columns.GridColumn();
            tcud_debit = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colcust_code = new DevExpress.XtraGrid.Columns.GridColumn();
            coltcud_visible = new DevExpress.XtraGrid.Columns.GridColumn();
            tcud_credit = new DevExpress.XtraGrid.Columns.GridColumn();
            tcud_sum = new DevExpress.XtraGrid.Columns.GridColumn();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            gle_aaht = new DevExpress.XtraEditors.GridLookUpEdit();
            gridView2 = new GridView();
            lue_sendmethod = new DevExpress.XtraEditors.LookUpEdit();
            ucToggleOptionItem1 = new DaltaVio.DX.Controls.ucToggleOptionItem();
            lue_branch = new DevExpress.XtraEditors.LookUpEdit();
            customFields_UI_Customer1 = new DaltaVio.DX.Controls.CustomFields_UI_Customer();
            ucDateRange1 = new DaltaVio.DX.Controls.ucDateRange();
            customer_downloadgsis = new SimpleButton();
            cust_afmgsisToggleSwitch = new DevExpress.XtraEditors.ToggleSwitch();
            cust_intcodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_firstnameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_lastnameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_commercialTitleTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_occupationTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_activitycodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_addressTextEdit = new DevExpress.XtraEditors.MemoEdit();
            cust_areaTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_zipTextEdit = new DevExpress.XtraEditors.TextEdit();
            cntr_codeComboBoxEdit = new DevExpress.XtraEditors.LookUpEdit();
            cust_phone1TextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_emailTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_websiteTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_faxTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_atnumberTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_amkaTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_taxtypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            contactPersonsGridControl = new DevExpress.XtraGrid.GridControl();
            salesPersonsGridView = new GridView();
            sale_intcode = new DevExpress.XtraGrid.Columns.GridColumn();
            colsale_name = new DevExpress.XtraGrid.Columns.GridColumn();
            sale_phone = new DevExpress.XtraGrid.Columns.GridColumn();
            sale_email = new DevExpress.XtraGrid.Columns.GridColumn();
            cust_shippaddressTextEdit = new DevExpress.XtraEditors.MemoEdit();
            cust_shippareaTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_shippzipTextEdit = new DevExpress.XtraEditors.TextEdit();
            pictureEdit1 = new DaltaVio.DX.Controls.ucPicture();
            cust_commentsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            cust_isindividualRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            taxa_codeLookUpEdit = new CustomGridLookUpEdit();
            gridLookUpEdit1View = new CustomGridView();
            taxa_intcode = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_name = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_area = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_enabled = new DevExpress.XtraGrid.Columns.GridColumn();
            cust_afmTextEdit = new DevExpress.XtraEditors.ButtonEdit();
            lue_cntr_code_dispatch = new DevExpress.XtraEditors.LookUpEdit();
            cust_previousBalanceTextEdit = new DevExpress.XtraEditors.SpinEdit();
            lue_cust_type = new DevExpress.XtraEditors.LookUpEdit();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_firstname = new DevExpress.XtraLayout.LayoutControlItem();
            cust_lastname = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            AddressTabPage = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_address = new DevExpress.XtraLayout.LayoutControlItem();
            cust_zip = new DevExpress.XtraLayout.LayoutControlItem();
            cust_area = new DevExpress.XtraLayout.LayoutControlItem();
            taxa_code = new DevExpress.XtraLayout.LayoutControlItem();
            lci_branch_id = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_shippaddress = new DevExpress.XtraLayout.LayoutControlItem();
            cust_shipzip = new DevExpress.XtraLayout.LayoutControlItem();
            cust_shipparea = new DevExpress.XtraLayout.LayoutControlItem();
            cust_shipcountry = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_taxtype = new DevExpress.XtraLayout.LayoutControlItem();
            cust_previousBalance = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lci_aaht = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_phone1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_email = new DevExpress.XtraLayout.LayoutControlItem();
            cust_website = new DevExpress.XtraLayout.LayoutControlItem();
            cust_fax = new DevExpress.XtraLayout.LayoutControlItem();
            lci_sendmethod = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_comments = new DevExpress.XtraLayout.LayoutControlItem();
            FinanceTabPage = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            contactPersonsTabPage = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            TransactionsTabPage = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            cust_afm = new DevExpress.XtraLayout.LayoutControlItem();
            cust_name = new DevExpress.XtraLayout.LayoutControlItem();
            cust_country = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_commercialTitle = new DevExpress.XtraLayout.LayoutControlItem();
            cust_occupation = new DevExpress.XtraLayout.LayoutControlItem();
            cust_activitycode = new DevExpress.XtraLayout.LayoutControlItem();
            cust_amka = new DevExpress.XtraLayout.LayoutControlItem();
            cust_atnumber = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            cust_afmgsis = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            lci_cust_type = new DevExpress.XtraLayout.LayoutControlItem();
            layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(components);
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup4 = new LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.salesPersonsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_CustomersDebitGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_CustomersDebitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rih_invoicename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gle_aaht.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_sendmethod.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_branch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmgsisToggleSwitch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_intcodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_firstnameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_lastnameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commercialTitleTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_occupationTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_activitycodeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_addressTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_areaTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_zipTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cntr_codeComboBoxEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_phone1TextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_emailTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_websiteTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_faxTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_atnumberTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_amkaTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_taxtypeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactPersonsGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesPersonsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippaddressTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippareaTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippzipTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commentsMemoEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_isindividualRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxa_codeLookUpEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1View)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_cntr_code_dispatch.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_previousBalanceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_cust_type.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_firstname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_lastname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressTabPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_address)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_zip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_area)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxa_code)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_branch_id)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippaddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipzip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipparea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipcountry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_taxtype)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_previousBalance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_aaht)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_phone1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_email)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_website)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_fax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_sendmethod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_comments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FinanceTabPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactPersonsTabPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransactionsTabPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_name)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_country)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commercialTitle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_occupation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_activitycode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_amka)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_atnumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmgsis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_cust_type)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            SuspendLayout();
            // 
            // t_CustomersDebitGridControl
            // 
            resources.ApplyResources(t_CustomersDebitGridControl, "t_CustomersDebitGridControl");
            t_CustomersDebitGridControl.DataSource = this.t_CustomersDebitBindingSource;
            t_CustomersDebitGridControl.MainView = gridView1;
            t_CustomersDebitGridControl.Name = "t_CustomersDebitGridControl";
            t_CustomersDebitGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemSpinEdit1, this.rih_invoicename });
            t_CustomersDebitGridControl.Tag = " rowfocus ";
            t_CustomersDebitGridControl.ViewCollection.AddRange(new BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { coltcud_code, tcud_date, this.invi_type, this.invoicename, this.gc_seriesname, this.invi_code, this.invi_code_manual, tcud_debit, colcust_code, coltcud_visible, tcud_credit, tcud_sum });
            gridView1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            gridView1.GridControl = t_CustomersDebitGridControl;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsCustomization.AllowFilter = false;
            gridView1.OptionsCustomization.AllowSort = false;
            gridView1.OptionsFilter.AllowColumnMRUFilterList = false;
            gridView1.OptionsFilter.AllowFilterEditor = false;
            gridView1.OptionsFilter.AllowMRUFilterList = false;
            gridView1.OptionsView.ShowFooter = true;
            gridView1.CustomUnboundColumnData += gridView1_CustomUnboundColumnData;
            gridView1.CustomRowFilter += gridView1_CustomRowFilter;
            // 
            // coltcud_code
            // 
            coltcud_code.FieldName = "tcud_code";
            coltcud_code.Name = "coltcud_code";
            coltcud_code.OptionsColumn.ReadOnly = true;
            // 
            // tcud_date
            // 
            tcud_date.AppearanceCell.Options.UseTextOptions = true;
            tcud_date.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            tcud_date.AppearanceHeader.Options.UseTextOptions = true;
            tcud_date.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(tcud_date, "tcud_date");
            tcud_date.DisplayFormat.FormatString = "dd/MM/yyyy";
            tcud_date.DisplayFormat.FormatType = FormatType.DateTime;
            tcud_date.FieldName = "tcud_date";
            tcud_date.Name = "tcud_date";
            tcud_date.OptionsColumn.AllowEdit = false;
            tcud_date.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem((DevExpress.Data.SummaryItemType)resources.GetObject("tcud_date.Summary")) });
            // 
            // invi_type
            // 
            invi_type.AppearanceCell.Options.UseTextOptions = true;
            invi_type.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Near;
            invi_type.AppearanceHeader.Options.UseTextOptions = true;
            invi_type.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.invi_type, "invi_type");
            invi_type.FieldName = "vouchertypename";
            invi_type.Name = "invi_type";
            invi_type.OptionsColumn.AllowEdit = false;
            invi_type.UnboundDataType = typeof(string);
            // 
            // invoicename
            // 
            invoicename.AppearanceCell.FontStyleDelta = ((System.Drawing.FontStyle)(resources.GetObject("invoicename.AppearanceCell.FontStyleDelta")));
            invoicename.AppearanceCell.Options.UseFont = true;
            invoicename.AppearanceCell.Options.UseTextOptions = true;
            invoicename.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            invoicename.AppearanceHeader.Options.UseTextOptions = true;
            invoicename.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(invoicename, "invoicename");
            invoicename.ColumnEdit = rih_invoicename;
            invoicename.FieldName = "invoicename";
            invoicename.Name = "invoicename";
            invoicename.UnboundDataType = typeof(string);
            // 
            // rih_invoicename
            // 
            rih_invoicename.AllowHtmlDraw = DefaultBoolean.True;
            resources.ApplyResources(this.rih_invoicename, "rih_invoicename");
            rih_invoicename.LinkColor = SystemColors.ControlText;
            rih_invoicename.Name = "rih_invoicename";
            rih_invoicename.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.rih_invoicename_OpenLink);
            // 
            // gc_seriesname
            // 
            gc_seriesname.AppearanceCell.Options.UseTextOptions = true;
            resources.ApplyResources(this.gc_seriesname, "gc_seriesname");
            gc_seriesname.FieldName = "vtse_name";
            gc_seriesname.Name = "gc_seriesname";
            gc_seriesname.OptionsColumn.AllowEdit = false;
            gc_seriesname.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            // 
            // invi_code
            // 
            invi_code.AppearanceCell.Options.UseTextOptions = true;
            resources.ApplyResources(this.invi_code, "invi_code");
            invi_code.FieldName = "invi_intcode";
            invi_code.Name = "invi_code";
            invi_code.OptionsColumn.AllowEdit = false;
            invi_code.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            // 
            // invi_code_manual
            // 
            invi_code_manual.AppearanceHeader.Options.UseTextOptions = true;
            invi_code_manual.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.invi_code_manual, "invi_code_manual");
            invi_code_manual.FieldName = "invi_manual";
            invi_code_manual.Name = "invi_code_manual";
            invi_code_manual.OptionsColumn.AllowEdit = false;
            // 
            // tcud_debit
            // 
            tcud_debit.AppearanceHeader.Options.UseTextOptions = true;
            tcud_debit.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.tcud_debit, "tcud_debit");
            tcud_debit.ColumnEdit = this.repositoryItemSpinEdit1;
            tcud_debit.FieldName = "tcud_debit";
            tcud_debit.Name = "tcud_debit";
            tcud_debit.OptionsColumn.AllowEdit = false;
            tcud_debit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem((DevExpress.Data.SummaryItemType)resources.GetObject("tcud_debit.Summary"), resources.GetString("tcud_debit.Summary1"), resources.GetString("tcud_debit.Summary2")) });
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            repositoryItemSpinEdit1.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemSpinEdit1.Mask.UseMaskAsDisplayFormat")));
            repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // colcust_code
            // 
            colcust_code.FieldName = "cust_code";
            colcust_code.Name = "colcust_code";
            // 
            // coltcud_visible
            // 
            coltcud_visible.FieldName = "tcud_visible";
            coltcud_visible.Name = "coltcud_visible";
            // 
            // tcud_credit
            // 
            tcud_credit.AppearanceHeader.Options.UseTextOptions = true;
            tcud_credit.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.tcud_credit, "tcud_credit");
            tcud_credit.ColumnEdit = this.repositoryItemSpinEdit1;
            tcud_credit.FieldName = "tcud_credit";
            tcud_credit.Name = "tcud_credit";
            tcud_credit.OptionsColumn.AllowEdit = false;
            tcud_credit.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem((DevExpress.Data.SummaryItemType)resources.GetObject("tcud_credit.Summary"), resources.GetString("tcud_credit.Summary1"), resources.GetString("tcud_credit.Summary2")) });
            // 
            // tcud_sum
            // 
            tcud_sum.AppearanceHeader.Options.UseTextOptions = true;
            tcud_sum.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            resources.ApplyResources(this.tcud_sum, "tcud_sum");
            tcud_sum.ColumnEdit = this.repositoryItemSpinEdit1;
            tcud_sum.FieldName = "tcud_sum";
            tcud_sum.Name = "tcud_sum";
            tcud_sum.OptionsColumn.AllowEdit = false;
            tcud_sum.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridColumnSummaryItem((DevExpress.Data.SummaryItemType)resources.GetObject("tcud_sum.Summary"), resources.GetString("tcud_sum.Summary1"), resources.GetString("tcud_sum.Summary2")) });
            tcud_sum.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(this.gle_aaht);
            layoutControl1.Controls.Add(this.lue_sendmethod);
            layoutControl1.Controls.Add(this.ucToggleOptionItem1);
            layoutControl1.Controls.Add(this.lue_branch);
            layoutControl1.Controls.Add(this.customFields_UI_Customer1);
            layoutControl1.Controls.Add(this.ucDateRange1);
            layoutControl1.Controls.Add(customer_downloadgsis);
            layoutControl1.Controls.Add(cust_afmgsisToggleSwitch);
            layoutControl1.Controls.Add(cust_intcodeTextEdit);
            layoutControl1.Controls.Add(cust_firstnameTextEdit);
            layoutControl1.Controls.Add(cust_lastnameTextEdit);
            layoutControl1.Controls.Add(cust_commercialTitleTextEdit);
            layoutControl1.Controls.Add(cust_occupationTextEdit);
            layoutControl1.Controls.Add(cust_nameTextEdit);
            layoutControl1.Controls.Add(cust_activitycodeTextEdit);
            layoutControl1.Controls.Add(cust_addressTextEdit);
            layoutControl1.Controls.Add(cust_areaTextEdit);
            layoutControl1.Controls.Add(cust_zipTextEdit);
            layoutControl1.Controls.Add(cntr_codeComboBoxEdit);
            layoutControl1.Controls.Add(cust_phone1TextEdit);
            layoutControl1.Controls.Add(cust_emailTextEdit);
            layoutControl1.Controls.Add(cust_websiteTextEdit);
            layoutControl1.Controls.Add(cust_faxTextEdit);
            layoutControl1.Controls.Add(cust_atnumberTextEdit);
            layoutControl1.Controls.Add(cust_amkaTextEdit);
            layoutControl1.Controls.Add(cust_taxtypeLookUpEdit);
            layoutControl1.Controls.Add(contactPersonsGridControl);
            layoutControl1.Controls.Add(cust_shippaddressTextEdit);
            layoutControl1.Controls.Add(cust_shippareaTextEdit);
            layoutControl1.Controls.Add(cust_shippzipTextEdit);
            layoutControl1.Controls.Add(t_CustomersDebitGridControl);
            layoutControl1.Controls.Add(pictureEdit1);
            layoutControl1.Controls.Add(cust_commentsMemoEdit);
            layoutControl1.Controls.Add(cust_isindividualRadioGroup);
            layoutControl1.Controls.Add(taxa_codeLookUpEdit);
            layoutControl1.Controls.Add(cust_afmTextEdit);
            layoutControl1.Controls.Add(lue_cntr_code_dispatch);
            layoutControl1.Controls.Add(cust_previousBalanceTextEdit);
            layoutControl1.Controls.Add(lue_cust_type);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1003, 362, 650, 400);
            layoutControl1.OptionsFocus.AllowFocusGroups = false;
            layoutControl1.Root = layoutControlGroup3;
            // 
            // gle_aaht
            // 
            resources.ApplyResources(this.gle_aaht, "gle_aaht");
            gle_aaht.Name = "gle_aaht";
            gle_aaht.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("gle_aaht.Properties.Buttons"))});
            gle_aaht.Properties.PopupView = gridView2;
            gle_aaht.StyleController = layoutControl1;
            // 
            // gridView2
            // 
            gridView2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            gridView2.Name = "gridView2";
            gridView2.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // lue_sendmethod
            // 
            resources.ApplyResources(this.lue_sendmethod, "lue_sendmethod");
            lue_sendmethod.Name = "lue_sendmethod";
            lue_sendmethod.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("lue_sendmethod.Properties.Buttons"))});
            lue_sendmethod.StyleController = layoutControl1;
            // 
            // ucToggleOptionItem1
            // 
            ucToggleOptionItem1.Appearance.BackColor = System.Drawing.Color.Transparent;
            ucToggleOptionItem1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(ucToggleOptionItem1, "ucToggleOptionItem1");
            ucToggleOptionItem1.Name = "ucToggleOptionItem1";
            // 
            // lue_branch
            // 
            resources.ApplyResources(this.lue_branch, "lue_branch");
            lue_branch.Name = "lue_branch";
            lue_branch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("lue_branch.Properties.Buttons"))});
            lue_branch.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_branch.Properties.Columns"), resources.GetString("lue_branch.Properties.Columns1")) });
            lue_branch.Properties.NullText = resources.GetString("lue_branch.Properties.NullText");
            lue_branch.StyleController = layoutControl1;
            // 
            // customFields_UI_Customer1
            // 
            this.customFields_UI_Customer1.Activity = tornevo.Core.ActivityEnum.None;
            this.customFields_UI_Customer1.Appearance.Options.UseBackColor = true;
            this.customFields_UI_Customer1.Args = null;
            resources.ApplyResources(this.customFields_UI_Customer1, "customFields_UI_Customer1");
            this.customFields_UI_Customer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customFields_UI_Customer1.Cancelled = false;
            this.customFields_UI_Customer1.Changed = null;
            this.customFields_UI_Customer1.CurrentVersion = 0L;
            this.customFields_UI_Customer1.EmptyTile = null;
            this.customFields_UI_Customer1.ErrorDialogOpened = false;
            this.customFields_UI_Customer1.HasFixedSize = false;
            this.customFields_UI_Customer1.Metadata = null;
            this.customFields_UI_Customer1.Name = "customFields_UI_Customer1";
            this.customFields_UI_Customer1.OrigSize = new System.Drawing.Size(0, 0);
            this.customFields_UI_Customer1.Title = "";
            this.customFields_UI_Customer1.TitlePrefix = null;
            this.customFields_UI_Customer1.ToolTip = null;
            // 
            // ucDateRange1
            // 
            ucDateRange1.BarEnd = null;
            ucDateRange1.BarStart = null;
            ucDateRange1.DateEditEnd = new System.DateTime(9999, 12, 31, 23, 59, 59, 999);
            ucDateRange1.DateEditorsVisible = true;
            ucDateRange1.DateEditStart = new System.DateTime(0L);
            ucDateRange1.End = null;
            resources.ApplyResources(this.ucDateRange1, "ucDateRange1");
            ucDateRange1.Module = null;
            ucDateRange1.Name = "ucDateRange1";
            ucDateRange1.RangeControl = null;
            ucDateRange1.Start = null;
            ucDateRange1.TimeValues = null;
            // 
            // customer_downloadgsis
            // 
            resources.ApplyResources(this.customer_downloadgsis, "customer_downloadgsis");
            customer_downloadgsis.Name = "customer_downloadgsis";
            customer_downloadgsis.StyleController = layoutControl1;
            customer_downloadgsis.TabStop = false;
            customer_downloadgsis.Click += customer_downloadgsis_Click;
            // 
            // cust_afmgsisToggleSwitch
            // 
            resources.ApplyResources(this.cust_afmgsisToggleSwitch, "cust_afmgsisToggleSwitch");
            cust_afmgsisToggleSwitch.Name = "cust_afmgsisToggleSwitch";
            cust_afmgsisToggleSwitch.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            cust_afmgsisToggleSwitch.Properties.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("cust_afmgsisToggleSwitch.Properties.Appearance.BackColor2")));
            cust_afmgsisToggleSwitch.Properties.Appearance.BorderColor = System.Drawing.Color.Transparent;
            cust_afmgsisToggleSwitch.Properties.Appearance.Options.UseBackColor = true;
            cust_afmgsisToggleSwitch.Properties.Appearance.Options.UseBorderColor = true;
            cust_afmgsisToggleSwitch.Properties.AutoWidth = true;
            cust_afmgsisToggleSwitch.Properties.OffText = resources.GetString("cust_afmgsisToggleSwitch.Properties.OffText");
            cust_afmgsisToggleSwitch.Properties.OnText = resources.GetString("cust_afmgsisToggleSwitch.Properties.OnText");
            cust_afmgsisToggleSwitch.StyleController = layoutControl1;
            cust_afmgsisToggleSwitch.TabStop = false;
            // 
            // cust_intcodeTextEdit
            // 
            resources.ApplyResources(cust_intcodeTextEdit, "cust_intcodeTextEdit");
            cust_intcodeTextEdit.Name = "cust_intcodeTextEdit";
            cust_intcodeTextEdit.StyleController = layoutControl1;
            // 
            // cust_firstnameTextEdit
            // 
            resources.ApplyResources(cust_firstnameTextEdit, "cust_firstnameTextEdit");
            cust_firstnameTextEdit.Name = "cust_firstnameTextEdit";
            cust_firstnameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_firstnameTextEdit.StyleController = layoutControl1;
            cust_firstnameTextEdit.Tag = "";
            // 
            // cust_lastnameTextEdit
            // 
            resources.ApplyResources(cust_lastnameTextEdit, "cust_lastnameTextEdit");
            cust_lastnameTextEdit.Name = "cust_lastnameTextEdit";
            cust_lastnameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_lastnameTextEdit.StyleController = layoutControl1;
            cust_lastnameTextEdit.Tag = "";
            // 
            // cust_commercialTitleTextEdit
            // 
            resources.ApplyResources(cust_commercialTitleTextEdit, "cust_commercialTitleTextEdit");
            cust_commercialTitleTextEdit.Name = "cust_commercialTitleTextEdit";
            cust_commercialTitleTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_commercialTitleTextEdit.StyleController = layoutControl1;
            // 
            // cust_occupationTextEdit
            // 
            resources.ApplyResources(cust_occupationTextEdit, "cust_occupationTextEdit");
            cust_occupationTextEdit.Name = "cust_occupationTextEdit";
            cust_occupationTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_occupationTextEdit.StyleController = layoutControl1;
            // 
            // cust_nameTextEdit
            // 
            resources.ApplyResources(cust_nameTextEdit, "cust_nameTextEdit");
            cust_nameTextEdit.Name = "cust_nameTextEdit";
            cust_nameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_nameTextEdit.StyleController = layoutControl1;
            // 
            // cust_activitycodeTextEdit
            // 
            resources.ApplyResources(cust_activitycodeTextEdit, "cust_activitycodeTextEdit");
            cust_activitycodeTextEdit.Name = "cust_activitycodeTextEdit";
            cust_activitycodeTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_activitycodeTextEdit.StyleController = layoutControl1;
            // 
            // cust_addressTextEdit
            // 
            resources.ApplyResources(cust_addressTextEdit, "cust_addressTextEdit");
            cust_addressTextEdit.Name = "cust_addressTextEdit";
            cust_addressTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_addressTextEdit.StyleController = layoutControl1;
            cust_addressTextEdit.Tag = "";
            // 
            // cust_areaTextEdit
            // 
            resources.ApplyResources(cust_areaTextEdit, "cust_areaTextEdit");
            cust_areaTextEdit.Name = "cust_areaTextEdit";
            cust_areaTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_areaTextEdit.StyleController = layoutControl1;
            // 
            // cust_zipTextEdit
            // 
            resources.ApplyResources(cust_zipTextEdit, "cust_zipTextEdit");
            cust_zipTextEdit.Name = "cust_zipTextEdit";
            cust_zipTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_zipTextEdit.StyleController = layoutControl1;
            cust_zipTextEdit.Tag = "";
            // 
            // cntr_codeComboBoxEdit
            // 
            resources.ApplyResources(cntr_codeComboBoxEdit, "cntr_codeComboBoxEdit");
            cntr_codeComboBoxEdit.Name = "cntr_codeComboBoxEdit";
            cntr_codeComboBoxEdit.Properties.Appearance.Options.UseFont = true;
            cntr_codeComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cntr_codeComboBoxEdit.Properties.Buttons"))});
            cntr_codeComboBoxEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cntr_codeComboBoxEdit.Properties.Columns"), resources.GetString("cntr_codeComboBoxEdit.Properties.Columns1"), ((int)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns3"))), resources.GetString("cntr_codeComboBoxEdit.Properties.Columns4"), ((bool)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("cntr_codeComboBoxEdit.Properties.Columns8")))), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cntr_codeComboBoxEdit.Properties.Columns9"), resources.GetString("cntr_codeComboBoxEdit.Properties.Columns10")), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cntr_codeComboBoxEdit.Properties.Columns11"), resources.GetString("cntr_codeComboBoxEdit.Properties.Columns12")), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cntr_codeComboBoxEdit.Properties.Columns13"), resources.GetString("cntr_codeComboBoxEdit.Properties.Columns14")) });
            cntr_codeComboBoxEdit.StyleController = layoutControl1;
            cntr_codeComboBoxEdit.EditValueChanged += cntr_codeComboBoxEdit_EditValueChanged;
            // 
            // cust_phone1TextEdit
            // 
            resources.ApplyResources(cust_phone1TextEdit, "cust_phone1TextEdit");
            cust_phone1TextEdit.Name = "cust_phone1TextEdit";
            cust_phone1TextEdit.Properties.Appearance.Options.UseFont = true;
            cust_phone1TextEdit.StyleController = layoutControl1;
            // 
            // cust_emailTextEdit
            // 
            resources.ApplyResources(cust_emailTextEdit, "cust_emailTextEdit");
            cust_emailTextEdit.Name = "cust_emailTextEdit";
            cust_emailTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_emailTextEdit.StyleController = layoutControl1;
            cust_emailTextEdit.Validating += cust_emailTextEdit_Validating;
            // 
            // cust_websiteTextEdit
            // 
            resources.ApplyResources(cust_websiteTextEdit, "cust_websiteTextEdit");
            cust_websiteTextEdit.Name = "cust_websiteTextEdit";
            cust_websiteTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_websiteTextEdit.StyleController = layoutControl1;
            // 
            // cust_faxTextEdit
            // 
            resources.ApplyResources(cust_faxTextEdit, "cust_faxTextEdit");
            cust_faxTextEdit.Name = "cust_faxTextEdit";
            cust_faxTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_faxTextEdit.StyleController = layoutControl1;
            // 
            // cust_atnumberTextEdit
            // 
            resources.ApplyResources(cust_atnumberTextEdit, "cust_atnumberTextEdit");
            cust_atnumberTextEdit.Name = "cust_atnumberTextEdit";
            cust_atnumberTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_atnumberTextEdit.StyleController = layoutControl1;
            // 
            // cust_amkaTextEdit
            // 
            resources.ApplyResources(cust_amkaTextEdit, "cust_amkaTextEdit");
            cust_amkaTextEdit.Name = "cust_amkaTextEdit";
            cust_amkaTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_amkaTextEdit.StyleController = layoutControl1;
            // 
            // cust_taxtypeLookUpEdit
            // 
            resources.ApplyResources(cust_taxtypeLookUpEdit, "cust_taxtypeLookUpEdit");
            cust_taxtypeLookUpEdit.Name = "cust_taxtypeLookUpEdit";
            cust_taxtypeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cust_taxtypeLookUpEdit.Properties.Buttons"))});
            cust_taxtypeLookUpEdit.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("cust_taxtypeLookUpEdit.Properties.Columns"), resources.GetString("cust_taxtypeLookUpEdit.Properties.Columns1"), ((int)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns2"))), ((DevExpress.Utils.FormatType)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns3"))), resources.GetString("cust_taxtypeLookUpEdit.Properties.Columns4"), ((bool)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns5"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns6"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns7"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("cust_taxtypeLookUpEdit.Properties.Columns8"))))});
            cust_taxtypeLookUpEdit.Properties.DisplayMember = "lval_name";
            cust_taxtypeLookUpEdit.Properties.ValueMember = "lval_code";
            cust_taxtypeLookUpEdit.StyleController = layoutControl1;
            // 
            // contactPersonsGridControl
            // 
            contactPersonsGridControl.DataSource = this.salesPersonsBindingSource;
            resources.ApplyResources(contactPersonsGridControl, "contactPersonsGridControl");
            contactPersonsGridControl.MainView = salesPersonsGridView;
            contactPersonsGridControl.Name = "contactPersonsGridControl";
            contactPersonsGridControl.ViewCollection.AddRange(new BaseView[] { salesPersonsGridView });
            // 
            // salesPersonsGridView
            // 
            salesPersonsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { sale_intcode, colsale_name, sale_phone, sale_email });
            salesPersonsGridView.GridControl = contactPersonsGridControl;
            salesPersonsGridView.Name = "salesPersonsGridView";
            // 
            // sale_intcode
            // 
            resources.ApplyResources(sale_intcode, "sale_intcode");
            sale_intcode.FieldName = "sale_intcode";
            sale_intcode.Name = "sale_intcode";
            // 
            // colsale_name
            // 
            resources.ApplyResources(colsale_name, "colsale_name");
            colsale_name.FieldName = "sale_name";
            colsale_name.Name = "colsale_name";
            // 
            // sale_phone
            // 
            resources.ApplyResources(sale_phone, "sale_phone");
            sale_phone.FieldName = "sale_phone";
            sale_phone.Name = "sale_phone";
            // 
            // sale_email
            // 
            resources.ApplyResources(sale_email, "sale_email");
            sale_email.FieldName = "sale_email";
            sale_email.Name = "sale_email";
            // 
            // cust_shippaddressTextEdit
            // 
            resources.ApplyResources(cust_shippaddressTextEdit, "cust_shippaddressTextEdit");
            cust_shippaddressTextEdit.Name = "cust_shippaddressTextEdit";
            cust_shippaddressTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_shippaddressTextEdit.StyleController = layoutControl1;
            // 
            // cust_shippareaTextEdit
            // 
            resources.ApplyResources(cust_shippareaTextEdit, "cust_shippareaTextEdit");
            cust_shippareaTextEdit.Name = "cust_shippareaTextEdit";
            cust_shippareaTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_shippareaTextEdit.StyleController = layoutControl1;
            // 
            // cust_shippzipTextEdit
            // 
            resources.ApplyResources(cust_shippzipTextEdit, "cust_shippzipTextEdit");
            cust_shippzipTextEdit.Name = "cust_shippzipTextEdit";
            cust_shippzipTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_shippzipTextEdit.StyleController = layoutControl1;
            // 
            // pictureEdit1
            // 
            pictureEdit1.EditValue = DaltaVio.Properties.Resources.Unknown_user;
            pictureEdit1.EmptyImage = null;
            pictureEdit1.Image = DaltaVio.Properties.Resources.Unknown_user;
            resources.ApplyResources(pictureEdit1, "pictureEdit1");
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.SetCommonEmptyImage = false;
            pictureEdit1.ShowButtons = true;
            pictureEdit1.ShowPicture = true;
            pictureEdit1.StyleController = layoutControl1;
            pictureEdit1.ToolTip = "";
            //
            // cust_commentsMemoEdit
            // 
            resources.ApplyResources(cust_commentsMemoEdit, "cust_commentsMemoEdit");
            cust_commentsMemoEdit.Name = "cust_commentsMemoEdit";
            cust_commentsMemoEdit.StyleController = layoutControl1;
            // 
            // cust_isindividualRadioGroup
            // 
            resources.ApplyResources(cust_isindividualRadioGroup, "cust_isindividualRadioGroup");
            cust_isindividualRadioGroup.Name = "cust_isindividualRadioGroup";
            cust_isindividualRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("cust_isindividualRadioGroup.Properties.Items"), resources.GetString("cust_isindividualRadioGroup.Properties.Items1")), new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("cust_isindividualRadioGroup.Properties.Items2"), resources.GetString("cust_isindividualRadioGroup.Properties.Items3")), new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("cust_isindividualRadioGroup.Properties.Items4"), resources.GetString("cust_isindividualRadioGroup.Properties.Items5")) });
            cust_isindividualRadioGroup.StyleController = layoutControl1;
            // 
            // taxa_codeLookUpEdit
            // 
            resources.ApplyResources(taxa_codeLookUpEdit, "taxa_codeLookUpEdit");
            taxa_codeLookUpEdit.Name = "taxa_codeLookUpEdit";
            taxa_codeLookUpEdit.Properties.Appearance.Options.UseFont = true;
            taxa_codeLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("taxa_codeLookUpEdit.Properties.Buttons"))});
            taxa_codeLookUpEdit.Properties.DisplayMember = "Name";
            taxa_codeLookUpEdit.Properties.PopupView = gridLookUpEdit1View;
            taxa_codeLookUpEdit.Properties.SearchMode = DevExpress.XtraEditors.Repository.GridLookUpSearchMode.OnEachKeyPress;
            taxa_codeLookUpEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            taxa_codeLookUpEdit.Properties.ValueMember = "Code";
            taxa_codeLookUpEdit.StyleController = layoutControl1;
            // 
            // gridLookUpEdit1View
            // 
            gridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { taxa_intcode, taxa_name, taxa_area, taxa_enabled });
            gridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            gridLookUpEdit1View.Name = "gridLookUpEdit1View";
            gridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // taxa_intcode
            // 
            resources.ApplyResources(taxa_intcode, "taxa_intcode");
            taxa_intcode.FieldName = "IntCode";
            taxa_intcode.Name = "taxa_intcode";
            // 
            // taxa_name
            // 
            resources.ApplyResources(taxa_name, "taxa_name");
            taxa_name.FieldName = "Name";
            taxa_name.Name = "taxa_name";
            // 
            // taxa_area
            // 
            resources.ApplyResources(taxa_area, "taxa_area");
            taxa_area.FieldName = "Area";
            taxa_area.Name = "taxa_area";
            // 
            // taxa_enabled
            // 
            resources.ApplyResources(taxa_enabled, "taxa_enabled");
            taxa_enabled.FieldName = "Enabled";
            taxa_enabled.Name = "taxa_enabled";
            // 
            // cust_afmTextEdit
            // 
            resources.ApplyResources(cust_afmTextEdit, "cust_afmTextEdit");
            cust_afmTextEdit.Name = "cust_afmTextEdit";
            cust_afmTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_afmTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("cust_afmTextEdit.Properties.Buttons"), resources.GetString("cust_afmTextEdit.Properties.Buttons1"), ((int)(resources.GetObject("cust_afmTextEdit.Properties.Buttons2"))), ((bool)(resources.GetObject("cust_afmTextEdit.Properties.Buttons3"))), ((bool)(resources.GetObject("cust_afmTextEdit.Properties.Buttons4"))), ((bool)(resources.GetObject("cust_afmTextEdit.Properties.Buttons5"))), editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("cust_afmTextEdit.Properties.Buttons6"), resources.GetObject("cust_afmTextEdit.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("cust_afmTextEdit.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("cust_afmTextEdit.Properties.Buttons9"))))});
            cust_afmTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("cust_afmTextEdit.Properties.Mask.SaveLiteral")));
            cust_afmTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("cust_afmTextEdit.Properties.Mask.ShowPlaceHolders")));
            cust_afmTextEdit.StyleController = layoutControl1;
            cust_afmTextEdit.Tag = "";
            // 
            // lue_cntr_code_dispatch
            // 
            resources.ApplyResources(lue_cntr_code_dispatch, "lue_cntr_code_dispatch");
            lue_cntr_code_dispatch.Name = "lue_cntr_code_dispatch";
            lue_cntr_code_dispatch.Properties.Appearance.Options.UseFont = true;
            lue_cntr_code_dispatch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("lue_cntr_code_dispatch.Properties.Buttons"))});
            lue_cntr_code_dispatch.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns1")), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns2"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns3"), ((int)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns4"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns5"))), resources.GetString("lue_cntr_code_dispatch.Properties.Columns6"), ((bool)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns7"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns8"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns9"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns10")))), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns11"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns12"), ((int)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns13"))), ((DevExpress.Utils.FormatType)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns14"))), resources.GetString("lue_cntr_code_dispatch.Properties.Columns15"), ((bool)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns16"))), ((DevExpress.Utils.HorzAlignment)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns17"))), ((DevExpress.Data.ColumnSortOrder)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns18"))), ((DevExpress.Utils.DefaultBoolean)(resources.GetObject("lue_cntr_code_dispatch.Properties.Columns19")))), new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cntr_code_dispatch.Properties.Columns20"), resources.GetString("lue_cntr_code_dispatch.Properties.Columns21"))});
            lue_cntr_code_dispatch.Properties.NullText = resources.GetString("lue_cntr_code_dispatch.Properties.NullText");
            lue_cntr_code_dispatch.StyleController = layoutControl1;
            // 
            // cust_previousBalanceTextEdit
            // 
            resources.ApplyResources(cust_previousBalanceTextEdit, "cust_previousBalanceTextEdit");
            cust_previousBalanceTextEdit.Name = "cust_previousBalanceTextEdit";
            cust_previousBalanceTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_previousBalanceTextEdit.Properties.Appearance.Options.UseTextOptions = true;
            cust_previousBalanceTextEdit.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            cust_previousBalanceTextEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("cust_previousBalanceTextEdit.Properties.Buttons"))});
            cust_previousBalanceTextEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            cust_previousBalanceTextEdit.Properties.Mask.EditMask = resources.GetString("cust_previousBalanceTextEdit.Properties.Mask.EditMask");
            cust_previousBalanceTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("cust_previousBalanceTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            cust_previousBalanceTextEdit.StyleController = layoutControl1;
            // 
            // lue_cust_type
            // 
            resources.ApplyResources(lue_cust_type, "lue_cust_type");
            lue_cust_type.Name = "lue_cust_type";
            lue_cust_type.Properties.NullText = resources.GetString("lue_cust_type.Properties.NullText");
            lue_cust_type.Properties.PopupSizeable = false;
            lue_cust_type.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines) resources.GetObject("lue_cust_type.Properties.Buttons"))});
            lue_cust_type.StyleController = layoutControl1;
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(layoutControlGroup3, "layoutControlGroup3");
            layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_firstname, cust_lastname, layoutControlItem6, tabbedControlGroup1, cust_afm, cust_name, cust_country, layoutControlItem20, cust_commercialTitle, cust_occupation, cust_activitycode, cust_amka, cust_atnumber, emptySpaceItem2, cust_afmgsis, layoutControlItem2, lci_cust_type });
            layoutControlGroup3.Name = "Root";
            layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup3.Size = new System.Drawing.Size(951, 587);
            layoutControlGroup3.TextVisible = false;
            // 
            // cust_firstname
            // 
            cust_firstname.Control = cust_firstnameTextEdit;
            resources.ApplyResources(cust_firstname, "cust_firstname");
            cust_firstname.Location = new System.Drawing.Point(206, 74);
            cust_firstname.MaxSize = new System.Drawing.Size(0, 44);
            cust_firstname.MinSize = new System.Drawing.Size(1, 44);
            cust_firstname.Name = "cust_firstname";
            cust_firstname.Size = new System.Drawing.Size(175, 44);
            cust_firstname.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_firstname.TextLocation = DevExpress.Utils.Locations.Top;
            cust_firstname.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_lastname
            // 
            cust_lastname.Control = cust_lastnameTextEdit;
            resources.ApplyResources(cust_lastname, "cust_lastname");
            cust_lastname.Location = new System.Drawing.Point(381, 74);
            cust_lastname.MaxSize = new System.Drawing.Size(0, 44);
            cust_lastname.MinSize = new System.Drawing.Size(1, 44);
            cust_lastname.Name = "cust_lastname";
            cust_lastname.Size = new System.Drawing.Size(191, 44);
            cust_lastname.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_lastname.TextLocation = DevExpress.Utils.Locations.Top;
            cust_lastname.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Control = pictureEdit1;
            resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
            layoutControlItem6.Location = new System.Drawing.Point(0, 0);
            layoutControlItem6.MaxSize = new System.Drawing.Size(206, 0);
            layoutControlItem6.MinSize = new System.Drawing.Size(206, 58);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(206, 206);
            layoutControlItem6.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem6.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            resources.ApplyResources(tabbedControlGroup1, "tabbedControlGroup1");
            tabbedControlGroup1.Location = new System.Drawing.Point(0, 208);
            tabbedControlGroup1.Name = "tabbedControlGroup1";
            tabbedControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            tabbedControlGroup1.SelectedTabPage = AddressTabPage;
            tabbedControlGroup1.Size = new System.Drawing.Size(949, 377);
            tabbedControlGroup1.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { AddressTabPage, FinanceTabPage, contactPersonsTabPage, TransactionsTabPage });
            // 
            // AddressTabPage
            // 
            resources.ApplyResources(AddressTabPage, "AddressTabPage");
            AddressTabPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup5, layoutControlGroup6, layoutControlGroup8, layoutControlGroup7, layoutControlGroup2 });
            AddressTabPage.Location = new System.Drawing.Point(0, 0);
            AddressTabPage.Name = "AddressTabPage";
            AddressTabPage.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            AddressTabPage.Size = new System.Drawing.Size(939, 340);
            AddressTabPage.Spacing = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            // 
            // layoutControlGroup5
            // 
            layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_address, cust_zip, cust_area, taxa_code, lci_branch_id });
            layoutControlGroup5.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup5.Name = "layoutControlGroup5";
            layoutControlGroup5.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup5.Size = new System.Drawing.Size(480, 123);
            resources.ApplyResources(layoutControlGroup5, "layoutControlGroup5");
            // 
            // cust_address
            // 
            cust_address.Control = cust_addressTextEdit;
            resources.ApplyResources(cust_address, "cust_address");
            cust_address.Location = new System.Drawing.Point(0, 0);
            cust_address.MaxSize = new System.Drawing.Size(0, 88);
            cust_address.MinSize = new System.Drawing.Size(1, 88);
            cust_address.Name = "cust_address";
            cust_address.Size = new System.Drawing.Size(208, 88);
            cust_address.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_address.TextLocation = DevExpress.Utils.Locations.Top;
            cust_address.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_zip
            // 
            cust_zip.Control = cust_zipTextEdit;
            resources.ApplyResources(cust_zip, "cust_zip");
            cust_zip.Location = new System.Drawing.Point(208, 0);
            cust_zip.MinSize = new System.Drawing.Size(1, 44);
            cust_zip.Name = "cust_zip";
            cust_zip.Size = new System.Drawing.Size(113, 44);
            cust_zip.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_zip.TextLocation = DevExpress.Utils.Locations.Top;
            cust_zip.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_area
            // 
            cust_area.Control = cust_areaTextEdit;
            resources.ApplyResources(cust_area, "cust_area");
            cust_area.Location = new System.Drawing.Point(321, 0);
            cust_area.MinSize = new System.Drawing.Size(1, 44);
            cust_area.Name = "cust_area";
            cust_area.Size = new System.Drawing.Size(149, 44);
            cust_area.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_area.TextLocation = DevExpress.Utils.Locations.Top;
            cust_area.TextSize = new System.Drawing.Size(220, 13);
            // 
            // taxa_code
            // 
            taxa_code.Control = taxa_codeLookUpEdit;
            resources.ApplyResources(taxa_code, "taxa_code");
            taxa_code.Location = new System.Drawing.Point(321, 44);
            taxa_code.MaxSize = new System.Drawing.Size(0, 44);
            taxa_code.MinSize = new System.Drawing.Size(1, 44);
            taxa_code.Name = "taxa_code";
            taxa_code.Size = new System.Drawing.Size(149, 44);
            taxa_code.SizeConstraintsType = SizeConstraintsType.Custom;
            taxa_code.TextLocation = DevExpress.Utils.Locations.Top;
            taxa_code.TextSize = new System.Drawing.Size(220, 13);
            // 
            // lci_branch_id
            // 
            lci_branch_id.Control = lue_branch;
            lci_branch_id.Location = new System.Drawing.Point(208, 44);
            lci_branch_id.MaxSize = new System.Drawing.Size(0, 44);
            lci_branch_id.MinSize = new System.Drawing.Size(1, 44);
            lci_branch_id.Name = "lci_branch_id";
            lci_branch_id.Size = new System.Drawing.Size(113, 44);
            lci_branch_id.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(lci_branch_id, "lci_branch_id");
            lci_branch_id.TextLocation = DevExpress.Utils.Locations.Top;
            lci_branch_id.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlGroup6
            // 
            layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_shippaddress, cust_shipzip, cust_shipparea, cust_shipcountry });
            layoutControlGroup6.Location = new System.Drawing.Point(480, 0);
            layoutControlGroup6.Name = "layoutControlGroup6";
            layoutControlGroup6.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup6.Size = new System.Drawing.Size(459, 123);
            resources.ApplyResources(layoutControlGroup6, "layoutControlGroup6");
            // 
            // cust_shippaddress
            // 
            cust_shippaddress.Control = cust_shippaddressTextEdit;
            resources.ApplyResources(cust_shippaddress, "cust_shippaddress");
            cust_shippaddress.Location = new System.Drawing.Point(0, 0);
            cust_shippaddress.MinSize = new System.Drawing.Size(1, 44);
            cust_shippaddress.Name = "cust_shippaddress";
            cust_shippaddress.Size = new System.Drawing.Size(229, 88);
            cust_shippaddress.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_shippaddress.TextLocation = DevExpress.Utils.Locations.Top;
            cust_shippaddress.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_shipzip
            // 
            cust_shipzip.Control = cust_shippzipTextEdit;
            resources.ApplyResources(cust_shipzip, "cust_shipzip");
            cust_shipzip.Location = new System.Drawing.Point(229, 0);
            cust_shipzip.MaxSize = new System.Drawing.Size(0, 44);
            cust_shipzip.MinSize = new System.Drawing.Size(1, 44);
            cust_shipzip.Name = "cust_shipzip";
            cust_shipzip.Size = new System.Drawing.Size(115, 44);
            cust_shipzip.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_shipzip.TextLocation = DevExpress.Utils.Locations.Top;
            cust_shipzip.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_shipparea
            // 
            cust_shipparea.Control = cust_shippareaTextEdit;
            resources.ApplyResources(cust_shipparea, "cust_shipparea");
            cust_shipparea.Location = new System.Drawing.Point(344, 0);
            cust_shipparea.MaxSize = new System.Drawing.Size(0, 44);
            cust_shipparea.MinSize = new System.Drawing.Size(1, 44);
            cust_shipparea.Name = "cust_shipparea";
            cust_shipparea.Size = new System.Drawing.Size(105, 44);
            cust_shipparea.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_shipparea.TextLocation = DevExpress.Utils.Locations.Top;
            cust_shipparea.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_shipcountry
            // 
            cust_shipcountry.Control = lue_cntr_code_dispatch;
            resources.ApplyResources(cust_shipcountry, "cust_shipcountry");
            cust_shipcountry.Location = new System.Drawing.Point(229, 44);
            cust_shipcountry.MinSize = new System.Drawing.Size(50, 25);
            cust_shipcountry.Name = "cust_shipcountry";
            cust_shipcountry.Size = new System.Drawing.Size(220, 44);
            cust_shipcountry.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_shipcountry.TextLocation = DevExpress.Utils.Locations.Top;
            cust_shipcountry.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlGroup8
            // 
            layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_taxtype, cust_previousBalance, emptySpaceItem1, lci_aaht });
            layoutControlGroup8.Location = new System.Drawing.Point(480, 123);
            layoutControlGroup8.Name = "layoutControlGroup8";
            layoutControlGroup8.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup8.Size = new System.Drawing.Size(459, 129);
            resources.ApplyResources(layoutControlGroup8, "layoutControlGroup8");
            // 
            // cust_taxtype
            // 
            cust_taxtype.Control = cust_taxtypeLookUpEdit;
            resources.ApplyResources(cust_taxtype, "cust_taxtype");
            cust_taxtype.Location = new System.Drawing.Point(0, 40);
            cust_taxtype.MaxSize = new System.Drawing.Size(0, 44);
            cust_taxtype.MinSize = new System.Drawing.Size(1, 44);
            cust_taxtype.Name = "cust_taxtype";
            cust_taxtype.Size = new System.Drawing.Size(229, 44);
            cust_taxtype.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_taxtype.TextLocation = DevExpress.Utils.Locations.Top;
            cust_taxtype.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_previousBalance
            // 
            cust_previousBalance.Control = cust_previousBalanceTextEdit;
            resources.ApplyResources(cust_previousBalance, "cust_previousBalance");
            cust_previousBalance.Location = new System.Drawing.Point(229, 40);
            cust_previousBalance.MinSize = new System.Drawing.Size(50, 25);
            cust_previousBalance.Name = "cust_previousBalance";
            cust_previousBalance.Size = new System.Drawing.Size(220, 44);
            cust_previousBalance.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_previousBalance.TextLocation = DevExpress.Utils.Locations.Top;
            cust_previousBalance.TextSize = new System.Drawing.Size(220, 13);
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.Location = new System.Drawing.Point(0, 84);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(449, 10);
            // 
            // lci_aaht
            // 
            lci_aaht.Control = this.gle_aaht;
            lci_aaht.Location = new System.Drawing.Point(0, 0);
            lci_aaht.Name = "lci_aaht";
            lci_aaht.Size = new System.Drawing.Size(449, 40);
            resources.ApplyResources(lci_aaht, "lci_aaht");
            lci_aaht.TextLocation = DevExpress.Utils.Locations.Top;
            lci_aaht.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlGroup7
            // 
            layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_phone1, cust_email, cust_website, cust_fax, lci_sendmethod });
            layoutControlGroup7.Location = new System.Drawing.Point(0, 123);
            layoutControlGroup7.Name = "layoutControlGroup7";
            layoutControlGroup7.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            layoutControlGroup7.Size = new System.Drawing.Size(480, 129);
            resources.ApplyResources(layoutControlGroup7, "layoutControlGroup7");
            // 
            // cust_phone1
            // 
            cust_phone1.Control = cust_phone1TextEdit;
            resources.ApplyResources(cust_phone1, "cust_phone1");
            cust_phone1.Location = new System.Drawing.Point(0, 0);
            cust_phone1.MaxSize = new System.Drawing.Size(0, 44);
            cust_phone1.MinSize = new System.Drawing.Size(1, 44);
            cust_phone1.Name = "cust_phone1";
            cust_phone1.Size = new System.Drawing.Size(211, 44);
            cust_phone1.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_phone1.TextLocation = DevExpress.Utils.Locations.Top;
            cust_phone1.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_email
            // 
            cust_email.Control = cust_emailTextEdit;
            resources.ApplyResources(cust_email, "cust_email");
            cust_email.Location = new System.Drawing.Point(0, 44);
            cust_email.MaxSize = new System.Drawing.Size(0, 44);
            cust_email.MinSize = new System.Drawing.Size(1, 44);
            cust_email.Name = "cust_email";
            cust_email.Size = new System.Drawing.Size(211, 50);
            cust_email.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_email.TextLocation = DevExpress.Utils.Locations.Top;
            cust_email.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_website
            // 
            cust_website.Control = cust_websiteTextEdit;
            resources.ApplyResources(cust_website, "cust_website");
            cust_website.Location = new System.Drawing.Point(326, 0);
            cust_website.MinSize = new System.Drawing.Size(1, 44);
            cust_website.Name = "cust_website";
            cust_website.Size = new System.Drawing.Size(144, 44);
            cust_website.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_website.TextLocation = DevExpress.Utils.Locations.Top;
            cust_website.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_fax
            // 
            cust_fax.Control = cust_faxTextEdit;
            resources.ApplyResources(cust_fax, "cust_fax");
            cust_fax.Location = new System.Drawing.Point(211, 0);
            cust_fax.MinSize = new System.Drawing.Size(1, 44);
            cust_fax.Name = "cust_fax";
            cust_fax.Size = new System.Drawing.Size(115, 44);
            cust_fax.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_fax.TextLocation = DevExpress.Utils.Locations.Top;
            cust_fax.TextSize = new System.Drawing.Size(220, 13);
            // 
            // lci_sendmethod
            // 
            lci_sendmethod.Control = lue_sendmethod;
            lci_sendmethod.Location = new System.Drawing.Point(211, 44);
            lci_sendmethod.MaxSize = new System.Drawing.Size(0, 44);
            lci_sendmethod.MinSize = new System.Drawing.Size(159, 44);
            lci_sendmethod.Name = "lci_sendmethod";
            lci_sendmethod.Size = new System.Drawing.Size(259, 50);
            lci_sendmethod.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(lci_sendmethod, "lci_sendmethod");
            lci_sendmethod.TextLocation = DevExpress.Utils.Locations.Top;
            lci_sendmethod.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(layoutControlGroup2, "layoutControlGroup2");
            layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { cust_comments });
            layoutControlGroup2.Location = new System.Drawing.Point(0, 252);
            layoutControlGroup2.Name = "layoutControlGroup2";
            layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup2.Size = new System.Drawing.Size(939, 88);
            layoutControlGroup2.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // cust_comments
            // 
            cust_comments.Control = cust_commentsMemoEdit;
            resources.ApplyResources(cust_comments, "cust_comments");
            cust_comments.Location = new System.Drawing.Point(0, 0);
            cust_comments.MinSize = new System.Drawing.Size(1, 24);
            cust_comments.Name = "cust_comments";
            cust_comments.Size = new System.Drawing.Size(937, 61);
            cust_comments.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_comments.TextLocation = DevExpress.Utils.Locations.Top;
            cust_comments.TextVisible = false;
            // 
            // FinanceTabPage
            // 
            resources.ApplyResources(FinanceTabPage, "FinanceTabPage");
            FinanceTabPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3, layoutControlItem14 });
            FinanceTabPage.Location = new System.Drawing.Point(0, 0);
            FinanceTabPage.Name = "FinanceTabPage";
            FinanceTabPage.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            FinanceTabPage.Size = new System.Drawing.Size(939, 340);
            FinanceTabPage.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = customFields_UI_Customer1;
            layoutControlItem3.Location = new System.Drawing.Point(0, 24);
            layoutControlItem3.MinSize = new System.Drawing.Size(1, 100);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(939, 316);
            layoutControlItem3.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
            layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem3.TextSize = new System.Drawing.Size(220, 13);
            layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem14
            // 
            layoutControlItem14.Control = cust_intcodeTextEdit;
            resources.ApplyResources(layoutControlItem14, "layoutControlItem14");
            layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            layoutControlItem14.MaxSize = new System.Drawing.Size(0, 24);
            layoutControlItem14.MinSize = new System.Drawing.Size(1, 24);
            layoutControlItem14.Name = "layoutControlItem14";
            layoutControlItem14.Size = new System.Drawing.Size(939, 24);
            layoutControlItem14.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem14.TextSize = new System.Drawing.Size(220, 13);
            layoutControlItem14.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // contactPersonsTabPage
            // 
            resources.ApplyResources(contactPersonsTabPage, "contactPersonsTabPage");
            contactPersonsTabPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem5 });
            contactPersonsTabPage.Location = new System.Drawing.Point(0, 0);
            contactPersonsTabPage.Name = "contactPersonsTabPage";
            contactPersonsTabPage.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            contactPersonsTabPage.Size = new System.Drawing.Size(939, 340);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Control = contactPersonsGridControl;
            resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
            layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            layoutControlItem5.MinSize = new System.Drawing.Size(1, 24);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(939, 340);
            layoutControlItem5.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem5.TextVisible = false;
            // 
            // TransactionsTabPage
            // 
            resources.ApplyResources(TransactionsTabPage, "TransactionsTabPage");
            TransactionsTabPage.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem25,
            layoutControlGroup1,
            emptySpaceItem10});
            TransactionsTabPage.Location = new System.Drawing.Point(0, 0);
            TransactionsTabPage.Name = "TransactionsTabPage";
            TransactionsTabPage.Size = new System.Drawing.Size(939, 340);
            // 
            // layoutControlItem25
            // 
            layoutControlItem25.Control = this.t_CustomersDebitGridControl;
            resources.ApplyResources(layoutControlItem25, "layoutControlItem25");
            layoutControlItem25.Location = new System.Drawing.Point(0, 96);
            layoutControlItem25.MinSize = new System.Drawing.Size(1, 20);
            layoutControlItem25.Name = "layoutControlItem25";
            layoutControlItem25.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlItem25.Size = new System.Drawing.Size(939, 244);
            layoutControlItem25.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem25.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(layoutControlGroup1, "layoutControlGroup1");
            layoutControlGroup1.ExpandButtonMode = DevExpress.Utils.Controls.ExpandButtonMode.Inverted;
            layoutControlGroup1.ExpandButtonVisible = true;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            layoutControlItem1,
            layoutControlItem4,
            emptySpaceItem3,
            emptySpaceItem9});
            layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            layoutControlGroup1.Size = new System.Drawing.Size(939, 86);
            layoutControlGroup1.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = ucDateRange1;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.MaxSize = new System.Drawing.Size(216, 0);
            layoutControlItem1.MinSize = new System.Drawing.Size(216, 52);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(216, 59);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Far;
            layoutControlItem4.Control = ucToggleOptionItem1;
            layoutControlItem4.Location = new System.Drawing.Point(216, 0);
            layoutControlItem4.MaxSize = new System.Drawing.Size(230, 35);
            layoutControlItem4.MinSize = new System.Drawing.Size(230, 35);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(230, 35);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
            layoutControlItem4.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.CustomSize;
            layoutControlItem4.TextSize = new System.Drawing.Size(144, 13);
            layoutControlItem4.TextToControlDistance = 30;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.Location = new System.Drawing.Point(446, 0);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(491, 35);
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.Location = new System.Drawing.Point(216, 35);
            emptySpaceItem9.MaxSize = new System.Drawing.Size(0, 24);
            emptySpaceItem9.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new System.Drawing.Size(721, 24);
            resources.ApplyResources(emptySpaceItem9, "emptySpaceItem9");
            emptySpaceItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.Location = new System.Drawing.Point(0, 86);
            emptySpaceItem10.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem10.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new System.Drawing.Size(939, 10);
            resources.ApplyResources(emptySpaceItem10, "emptySpaceItem10");
            emptySpaceItem10.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            // 
            // cust_afm
            // 
            cust_afm.Control = cust_afmTextEdit;
            resources.ApplyResources(cust_afm, "cust_afm");
            cust_afm.Location = new System.Drawing.Point(381, 0);
            cust_afm.MaxSize = new System.Drawing.Size(0, 44);
            cust_afm.MinSize = new System.Drawing.Size(1, 44);
            cust_afm.Name = "cust_afm";
            cust_afm.Size = new System.Drawing.Size(191, 44);
            cust_afm.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_afm.TextLocation = DevExpress.Utils.Locations.Top;
            cust_afm.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_name
            // 
            cust_name.Control = cust_nameTextEdit;
            resources.ApplyResources(cust_name, "cust_name");
            cust_name.Location = new System.Drawing.Point(381, 162);
            cust_name.MaxSize = new System.Drawing.Size(0, 44);
            cust_name.MinSize = new System.Drawing.Size(1, 44);
            cust_name.Name = "cust_name";
            cust_name.Size = new System.Drawing.Size(568, 44);
            cust_name.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_name.TextLocation = DevExpress.Utils.Locations.Top;
            cust_name.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_country
            // 
            cust_country.Control = cntr_codeComboBoxEdit;
            resources.ApplyResources(cust_country, "cust_country");
            cust_country.Location = new System.Drawing.Point(206, 0);
            cust_country.MaxSize = new System.Drawing.Size(0, 44);
            cust_country.MinSize = new System.Drawing.Size(1, 44);
            cust_country.Name = "cust_country";
            cust_country.Size = new System.Drawing.Size(175, 44);
            cust_country.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_country.TextLocation = DevExpress.Utils.Locations.Top;
            cust_country.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlItem20
            // 
            layoutControlItem20.Control = cust_isindividualRadioGroup;
            resources.ApplyResources(layoutControlItem20, "layoutControlItem20");
            layoutControlItem20.Location = new System.Drawing.Point(206, 44);
            layoutControlItem20.MaxSize = new System.Drawing.Size(0, 30);
            layoutControlItem20.MinSize = new System.Drawing.Size(54, 30);
            layoutControlItem20.Name = "layoutControlItem20";
            layoutControlItem20.Size = new System.Drawing.Size(743, 30);
            layoutControlItem20.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem20.TextVisible = false;
            // 
            // cust_commercialTitle
            // 
            cust_commercialTitle.Control = cust_commercialTitleTextEdit;
            resources.ApplyResources(cust_commercialTitle, "cust_commercialTitle");
            cust_commercialTitle.Location = new System.Drawing.Point(206, 162);
            cust_commercialTitle.MaxSize = new System.Drawing.Size(0, 44);
            cust_commercialTitle.MinSize = new System.Drawing.Size(1, 44);
            cust_commercialTitle.Name = "cust_commercialTitle";
            cust_commercialTitle.Size = new System.Drawing.Size(175, 44);
            cust_commercialTitle.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_commercialTitle.TextLocation = DevExpress.Utils.Locations.Top;
            cust_commercialTitle.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_occupation
            // 
            cust_occupation.Control = cust_occupationTextEdit;
            resources.ApplyResources(cust_occupation, "cust_occupation");
            cust_occupation.Location = new System.Drawing.Point(381, 118);
            cust_occupation.MinSize = new System.Drawing.Size(1, 40);
            cust_occupation.Name = "cust_occupation";
            cust_occupation.Size = new System.Drawing.Size(446, 44);
            cust_occupation.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_occupation.TextLocation = DevExpress.Utils.Locations.Top;
            cust_occupation.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_activitycode
            // 
            cust_activitycode.Control = cust_activitycodeTextEdit;
            resources.ApplyResources(cust_activitycode, "cust_activitycode");
            cust_activitycode.Location = new System.Drawing.Point(827, 118);
            cust_activitycode.MaxSize = new System.Drawing.Size(0, 44);
            cust_activitycode.MinSize = new System.Drawing.Size(1, 44);
            cust_activitycode.Name = "cust_activitycode";
            cust_activitycode.Size = new System.Drawing.Size(122, 44);
            cust_activitycode.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_activitycode.TextLocation = DevExpress.Utils.Locations.Top;
            cust_activitycode.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_amka
            // 
            cust_amka.Control = cust_amkaTextEdit;
            resources.ApplyResources(cust_amka, "cust_amka");
            cust_amka.Location = new System.Drawing.Point(572, 74);
            cust_amka.MinSize = new System.Drawing.Size(1, 44);
            cust_amka.Name = "cust_amka";
            cust_amka.Size = new System.Drawing.Size(255, 44);
            cust_amka.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_amka.TextLocation = DevExpress.Utils.Locations.Top;
            cust_amka.TextSize = new System.Drawing.Size(220, 13);
            // 
            // cust_atnumber
            // 
            cust_atnumber.Control = cust_atnumberTextEdit;
            resources.ApplyResources(cust_atnumber, "cust_atnumber");
            cust_atnumber.Location = new System.Drawing.Point(827, 74);
            cust_atnumber.MinSize = new System.Drawing.Size(1, 44);
            cust_atnumber.Name = "cust_atnumber";
            cust_atnumber.Size = new System.Drawing.Size(122, 44);
            cust_atnumber.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_atnumber.TextLocation = DevExpress.Utils.Locations.Top;
            cust_atnumber.TextSize = new System.Drawing.Size(220, 13);
            // 
            // emptySpaceItem2
            // 
            resources.ApplyResources(emptySpaceItem2, "emptySpaceItem2");
            emptySpaceItem2.Location = new System.Drawing.Point(0, 206);
            emptySpaceItem2.MaxSize = new System.Drawing.Size(0, 2);
            emptySpaceItem2.MinSize = new System.Drawing.Size(104, 2);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(949, 2);
            emptySpaceItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            // 
            // cust_afmgsis
            // 
            cust_afmgsis.Control = cust_afmgsisToggleSwitch;
            cust_afmgsis.Location = new System.Drawing.Point(766, 0);
            cust_afmgsis.MaxSize = new System.Drawing.Size(0, 44);
            cust_afmgsis.MinSize = new System.Drawing.Size(1, 44);
            cust_afmgsis.Name = "cust_afmgsis";
            cust_afmgsis.Size = new System.Drawing.Size(183, 44);
            cust_afmgsis.SizeConstraintsType = SizeConstraintsType.Custom;
            cust_afmgsis.Tag = "lefttooltip_cust_afmgsis";
            resources.ApplyResources(cust_afmgsis, "cust_afmgsis");
            cust_afmgsis.TextLocation = DevExpress.Utils.Locations.Top;
            cust_afmgsis.TextSize = new System.Drawing.Size(220, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = customer_downloadgsis;
            layoutControlItem2.Location = new System.Drawing.Point(572, 0);
            layoutControlItem2.MaxSize = new System.Drawing.Size(194, 44);
            layoutControlItem2.MinSize = new System.Drawing.Size(194, 44);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(194, 44);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(layoutControlItem2, "layoutControlItem2");
            layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Top;
            layoutControlItem2.TextSize = new System.Drawing.Size(220, 13);
            // 
            // lci_cust_type
            // 
            lci_cust_type.Control = lue_cust_type;
            lci_cust_type.Location = new System.Drawing.Point(206, 118);
            lci_cust_type.MaxSize = new System.Drawing.Size(0, 44);
            lci_cust_type.MinSize = new System.Drawing.Size(124, 44);
            lci_cust_type.Name = "lci_cust_type";
            lci_cust_type.Size = new System.Drawing.Size(175, 44);
            lci_cust_type.SizeConstraintsType = SizeConstraintsType.Custom;
            resources.ApplyResources(lci_cust_type, "lci_cust_type");
            lci_cust_type.TextLocation = DevExpress.Utils.Locations.Top;
            lci_cust_type.TextSize = new System.Drawing.Size(220, 13);
            // 
            // textEdit1
            // 
            resources.ApplyResources(textEdit1, "textEdit1");
            textEdit1.Name = "textEdit1";
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup4.Name = "layoutControlGroup4";
            this.layoutControlGroup4.Size = new System.Drawing.Size(194, 352);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // CustomerForm
            // 
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(layoutControl1);
            Name = "CustomerForm";
            Load += FCustomer_Load;
            ((System.ComponentModel.ISupportInitialize)(this.salesPersonsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_CustomersDebitGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.t_CustomersDebitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rih_invoicename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gle_aaht.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_sendmethod.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_branch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmgsisToggleSwitch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_intcodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_firstnameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_lastnameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commercialTitleTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_occupationTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_activitycodeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_addressTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_areaTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_zipTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cntr_codeComboBoxEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_phone1TextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_emailTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_websiteTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_faxTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_atnumberTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_amkaTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_taxtypeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactPersonsGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.salesPersonsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippaddressTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippareaTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippzipTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commentsMemoEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_isindividualRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxa_codeLookUpEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLookUpEdit1View)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_cntr_code_dispatch.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_previousBalanceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lue_cust_type.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_firstname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_lastname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AddressTabPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_address)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_zip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_area)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.taxa_code)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_branch_id)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shippaddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipzip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipparea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_shipcountry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_taxtype)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_previousBalance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_aaht)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_phone1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_email)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_website)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_fax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_sendmethod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_comments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FinanceTabPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contactPersonsTabPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TransactionsTabPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_name)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_country)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_commercialTitle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_occupation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_activitycode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_amka)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_atnumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cust_afmgsis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lci_cust_type)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ResumeLayout(false);
        }
    }
}
