using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraLayout;
using DevExpress.XtraReports.UI;
using Octokit;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, ISupportInitializeNotification, ISupportInitialize
    {
        #region Windows Form Designer generated code

        private void InitializeComponentPart5()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceForm));
            Σειρά.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            Σειρά.TextSize = new System.Drawing.Size(65, 13);
            Σειρά.TextToControlDistance = 2;
            __invi_intcode.Control = invi_intcodeTextEdit;
            resources.ApplyResources(__invi_intcode, "__invi_intcode");
            __invi_intcode.Location = new System.Drawing.Point(400, 0);
            __invi_intcode.MaxSize = new System.Drawing.Size(250, 24);
            __invi_intcode.MinSize = new System.Drawing.Size(180, 24);
            __invi_intcode.Name = "__invi_intcode";
            __invi_intcode.Size = new System.Drawing.Size(180, 24);
            __invi_intcode.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            __invi_intcode.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            __invi_intcode.TextSize = new System.Drawing.Size(60, 13);
            __invi_intcode.TextToControlDistance = 2;
            invi_relative.Control = invi_relativePopupContainerEdit;
            resources.ApplyResources(invi_relative, "invi_relative");
            invi_relative.Location = new System.Drawing.Point(200, 24);
            invi_relative.MaxSize = new System.Drawing.Size(0, 24);
            invi_relative.MinSize = new System.Drawing.Size(200, 24);
            invi_relative.Name = "invi_relative";
            invi_relative.Size = new System.Drawing.Size(200, 49);
            invi_relative.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            invi_relative.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            invi_relative.TextSize = new System.Drawing.Size(65, 13);
            invi_relative.TextToControlDistance = 2;
            invi_salesperson.Control = invi_salespersonTextEdit;
            resources.ApplyResources(invi_salesperson, "invi_salesperson");
            invi_salesperson.Location = new System.Drawing.Point(400, 24);
            invi_salesperson.Name = "invi_salesperson";
            invi_salesperson.Size = new System.Drawing.Size(180, 49);
            invi_salesperson.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            invi_salesperson.TextSize = new System.Drawing.Size(60, 13);
            invi_salesperson.TextToControlDistance = 2;
            lc_dispatch_date.Control = dt_dispatch_date;
            resources.ApplyResources(lc_dispatch_date, "lc_dispatch_date");
            lc_dispatch_date.Location = new System.Drawing.Point(0, 24);
            lc_dispatch_date.MaxSize = new System.Drawing.Size(250, 24);
            lc_dispatch_date.MinSize = new System.Drawing.Size(200, 24);
            lc_dispatch_date.Name = "lc_dispatch_date";
            lc_dispatch_date.Size = new System.Drawing.Size(200, 49);
            lc_dispatch_date.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            lc_dispatch_date.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            lc_dispatch_date.TextSize = new System.Drawing.Size(90, 13);
            lc_dispatch_date.TextToControlDistance = 2;
            lcg_header_middle.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3, layoutControlItem5 });
            lcg_header_middle.Location = new System.Drawing.Point(680, 45);
            lcg_header_middle.Name = "lcg_header_middle";
            lcg_header_middle.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            lcg_header_middle.Size = new System.Drawing.Size(145, 83);
            lcg_header_middle.TextVisible = false;
            layoutControlItem3.Control = timeEdit1;
            layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            layoutControlItem3.MaxSize = new System.Drawing.Size(200, 24);
            layoutControlItem3.MinSize = new System.Drawing.Size(135, 24);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(135, 24);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
            layoutControlItem3.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            layoutControlItem3.TextSize = new System.Drawing.Size(80, 13);
            layoutControlItem3.TextToControlDistance = 5;
            layoutControlItem5.Control = timeEdit2;
            layoutControlItem5.Location = new System.Drawing.Point(0, 24);
            layoutControlItem5.MaxSize = new System.Drawing.Size(200, 24);
            layoutControlItem5.MinSize = new System.Drawing.Size(135, 24);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(135, 49);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
            layoutControlItem5.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            layoutControlItem5.TextSize = new System.Drawing.Size(80, 13);
            layoutControlItem5.TextToControlDistance = 5;

            // printingSystem1
            // 
            this.printingSystem1.Links.AddRange(new object[] { this.printableComponentLink1 });

            // 
            // printableComponentLink1
            // 
            this.printableComponentLink1.Component = this.invoiceItemsGridControl;
            this.printableComponentLink1.PrintingSystemBase = this.printingSystem1;

            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";

            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.textEdit1, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.spinEdit1, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.label3, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.dateEdit1, 1, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";

            // 
            // textEdit1
            // 
            resources.ApplyResources(this.textEdit1, "textEdit1");
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.Appearance.Options.UseFont = true;

            //
            // spinEdit1
            // 
            resources.ApplyResources(this.spinEdit1, "spinEdit1");
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Appearance.Options.UseFont = true;
            this.spinEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit1.Properties.Mask.EditMask = resources.GetString("spinEdit1.Properties.Mask.EditMask");
            this.spinEdit1.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("spinEdit1.Properties.Mask.UseMaskAsDisplayFormat");

            // 
            // dateEdit1
            // 
            resources.ApplyResources(this.dateEdit1, "dateEdit1");
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Appearance.Options.UseFont = true;
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("dateEdit1.Properties.Buttons"))))});
            this.dateEdit1.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});

            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel5
            // 
            resources.ApplyResources(this.tableLayoutPanel5, "tableLayoutPanel5");
            this.tableLayoutPanel5.Controls.Add(this.radioButton2, 0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel6
            // 
            resources.ApplyResources(this.tableLayoutPanel6, "tableLayoutPanel6");
            this.tableLayoutPanel6.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.spinEdit2, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.textEdit2, 1, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            // 
            // spinEdit2
            // 
            resources.ApplyResources(this.spinEdit2, "spinEdit2");
            this.spinEdit2.Name = "spinEdit2";
            this.spinEdit2.Properties.Appearance.Options.UseFont = true;
            this.spinEdit2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spinEdit2.Properties.Mask.EditMask = resources.GetString("spinEdit2.Properties.Mask.EditMask");
            this.spinEdit2.Properties.Mask.UseMaskAsDisplayFormat = (bool)resources.GetObject("spinEdit2.Properties.Mask.UseMaskAsDisplayFormat");
            // 
            // textEdit2
            // 
            resources.ApplyResources(this.textEdit2, "textEdit2");
            this.textEdit2.Name = "textEdit2";
            this.textEdit2.Properties.Appearance.Options.UseFont = true;

            // 
            // invoicesCustomersBindingSource
            // 
            this.invoicesCustomersBindingSource.DataSource = this.customersBindingSource;



            // 
            // emptySpaceItem1
            // 
            resources.ApplyResources(emptySpaceItem4, "emptySpaceItem4");
            emptySpaceItem4.Location = new System.Drawing.Point(0, 306);
            emptySpaceItem4.MaxSize = new System.Drawing.Size(0, 11);
            emptySpaceItem4.MinSize = new System.Drawing.Size(10, 11);
            emptySpaceItem4.Name = "emptySpaceItem1";
            emptySpaceItem4.Size = new System.Drawing.Size(877, 11);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Default;
            emptySpaceItem7.Location = new System.Drawing.Point(737, 0);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new System.Drawing.Size(391, 10);
            layoutControlItem10.Location = new System.Drawing.Point(0, 698);
            layoutControlItem10.Name = "layoutControlItem10";
            layoutControlItem10.Size = new System.Drawing.Size(1130, 25);
            layoutControlItem10.TextSize = new System.Drawing.Size(50, 20);

            // InvoiceForm
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(layoutControl1);
            this.Controls.Add(flst_codeLabel);
            this.Controls.Add(barDockControlLeft);
            this.Controls.Add(barDockControlRight);
            this.Controls.Add(barDockControlBottom);
            this.Controls.Add(barDockControlTop);
            this.Name = "InvoiceForm";
            this.Load += new System.EventHandler(this.InvoiceForm_Load);
            (repositoryItemLookUpEdit3 as System.ComponentModel.ISupportInitialize).EndInit();
            (riic_cust_statusbygsis as System.ComponentModel.ISupportInitialize).EndInit();
            (totaltax_manualCheckEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControl1 as System.ComponentModel.ISupportInitialize).EndInit();
            layoutControl1.ResumeLayout(false);
            layoutControl1.PerformLayout();
            (od_reverseDeliveryNote.CheckEditControl.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (od_reverseDeliveryNote.LookupEditControl.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (od_reverseDeliveryNote.ToggleSwitchControl.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (lue_cust_branch_id.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (barManager1 as System.ComponentModel.ISupportInitialize).EndInit();
            (te_totalafterdtax_customer.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (te_totalextraamounts_vat.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (lue_cntr_code_dispatch.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (lue_series.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (tle_withheldcategory.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (treeListLookUpEdit1TreeList as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemMemoEdit2 as System.ComponentModel.ISupportInitialize).EndInit();
            (te_totalextraamounts.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (menu_templatenotes as System.ComponentModel.ISupportInitialize).EndInit();
            (timeEdit2.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (timeEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (customerDebtTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.pmethodsContainerControl as System.ComponentModel.ISupportInitialize).EndInit();
            this.pmethodsContainerControl.ResumeLayout(false);
            (this.pmethodsGridControl as System.ComponentModel.ISupportInitialize).EndInit();
            (this.invoicePaymentsBindingSource as System.ComponentModel.ISupportInitialize).EndInit();
            (this.pmethods_gridView as System.ComponentModel.ISupportInitialize).EndInit();
            (this.repositoryItemTextEdit2 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.ipay_typeLookUpEdit as System.ComponentModel.ISupportInitialize).EndInit();
            (this.repositoryItemDateEdit1.CalendarTimeProperties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.repositoryItemDateEdit1 as System.ComponentModel.ISupportInitialize).EndInit();
            (this.banksLookUpEdit as System.ComponentModel.ISupportInitialize).EndInit();
            (this.banksBindingSource as System.ComponentModel.ISupportInitialize).EndInit();

            (invi_totalafterdtaxTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dtax_amountTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (apply_dtax.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_taxtypeLookUpEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (taxTypesListOfValuesBindingSource3 as System.ComponentModel.ISupportInitialize).EndInit();
            (total_taxTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_notesTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_totalTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (total_discountTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invoiceItemsGridControl as System.ComponentModel.ISupportInitialize).EndInit();
            (invoiceItemsBindingSource as System.ComponentModel.ISupportInitialize).EndInit();
            (invoiceItemsGridView as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemSpinEdit3 as System.ComponentModel.ISupportInitialize).EndInit();
            (itemsGridLookUpEdit as System.ComponentModel.ISupportInitialize).EndInit();
            (itemsBindingSource as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemGridLookUpEdit1View as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemSpinEdit2 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemMemoExEdit1 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemSpinEdit4 as System.ComponentModel.ISupportInitialize).EndInit();
            (rlue_unitmeasurement as System.ComponentModel.ISupportInitialize).EndInit();
            (check_valuesign as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemTextEditCurrencyFiveDigits as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemSpinEdit1 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemTextEditCurrency as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemTextEdit1 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemToggleSwitch1 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemButtonEdit2 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItem_invt_desc as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemMemoEdit1 as System.ComponentModel.ISupportInitialize).EndInit();
            (repositoryItemButtonEdit1 as System.ComponentModel.ISupportInitialize).EndInit();

            (net_totalTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_intcodeTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dtaxSpinEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_billtoTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_manualTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (net_manualCheckEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dateDateEdit.Properties.CalendarTimeProperties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dateDateEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (total_before_discountTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_salespersonTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (salesPersonsBindingSource as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_salesGridView as System.ComponentModel.ISupportInitialize).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invi_shiptoTextEdit.Properties)).EndInit();
            (pmethodsanalysisTextEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_relativePopupContainerEdit.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (lue_shippingpurpose.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (cust_codeGridLookup.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (customersBindingSource as System.ComponentModel.ISupportInitialize).EndInit();
            (searchLookUpEdit1View as System.ComponentModel.ISupportInitialize).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBox1)).EndInit();
            (customer_afm_be as System.ComponentModel.ISupportInitialize).EndInit();
            (te_totaldeductionsamount.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (lue_countryvat.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (te_vouchertype_name.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (rg_transbyrecipient.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (me_mydata_status.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ce_isDeliveryNote.Properties)).EndInit();
            (dt_dispatch_date.Properties.CalendarTimeProperties as System.ComponentModel.ISupportInitialize).EndInit();
            (dt_dispatch_date.Properties as System.ComponentModel.ISupportInitialize).EndInit();

            (layoutControlGroup1 as System.ComponentModel.ISupportInitialize).EndInit();
            (invoiceformbasicgrid as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem1 as System.ComponentModel.ISupportInitialize).EndInit();
            (lciFinalStatus as System.ComponentModel.ISupportInitialize).EndInit();
            (lciSign as System.ComponentModel.ISupportInitialize).EndInit();
            (lcgBottomControls as System.ComponentModel.ISupportInitialize).EndInit();
            (pmethodsanalysis as System.ComponentModel.ISupportInitialize).EndInit();
            (lcg_customfieldspanel as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem6 as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlGroup2 as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_notes as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem9 as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem6 as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlGroup3 as System.ComponentModel.ISupportInitialize).EndInit();
            (empty_discount as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_net_manual as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_totaltax_manual as System.ComponentModel.ISupportInitialize).EndInit();
            (empty_totals_bottom_left as System.ComponentModel.ISupportInitialize).EndInit();
            (total_before_discount as System.ComponentModel.ISupportInitialize).EndInit();
            (total_discount as System.ComponentModel.ISupportInitialize).EndInit();
            (net_total as System.ComponentModel.ISupportInitialize).EndInit();
            (total_tax as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_total as System.ComponentModel.ISupportInitialize).EndInit();
            (__apply_dtax as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dtax_amount as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_dtax as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_totalafterdtax as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_extraamounts as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem7 as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_deductionsamount as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_extraamounts_vat as System.ComponentModel.ISupportInitialize).EndInit();
            (emptyspace_placeholder_totals as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_totalafterdtax_customer as System.ComponentModel.ISupportInitialize).EndInit();
            (customerDebt as System.ComponentModel.ISupportInitialize).EndInit();
            (lcgAddresses as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_billto as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_shipto as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem2 as System.ComponentModel.ISupportInitialize).EndInit();
            (emptyspace_abovegrid as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem8 as System.ComponentModel.ISupportInitialize).EndInit();
            (lcg_header_left as System.ComponentModel.ISupportInitialize).EndInit();
            (cust_code as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem8 as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_taxtype as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem2 as System.ComponentModel.ISupportInitialize).EndInit();
            (li_countryforvat as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem3 as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem5 as System.ComponentModel.ISupportInitialize).EndInit();
            (li_dispatchcountry as System.ComponentModel.ISupportInitialize).EndInit();
            (li_isDeliveryNote as System.ComponentModel.ISupportInitialize).EndInit();
            (li_reverseDeliveryNote as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem9 as System.ComponentModel.ISupportInitialize).EndInit();
            (lcg_mydata as System.ComponentModel.ISupportInitialize).EndInit();
            (li_vouvhertype_name as System.ComponentModel.ISupportInitialize).EndInit();
            (li_deviationtype as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem4 as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem11 as System.ComponentModel.ISupportInitialize).EndInit();
            (lci_mydata_status as System.ComponentModel.ISupportInitialize).EndInit();
            (lcg_header_right as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_date as System.ComponentModel.ISupportInitialize).EndInit();
            (Σειρά as System.ComponentModel.ISupportInitialize).EndInit();
            (__invi_intcode as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_relative as System.ComponentModel.ISupportInitialize).EndInit();
            (invi_salesperson as System.ComponentModel.ISupportInitialize).EndInit();
            (lc_dispatch_date as System.ComponentModel.ISupportInitialize).EndInit();
            (lcg_header_middle as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem3 as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem5 as System.ComponentModel.ISupportInitialize).EndInit();

            (this.printingSystem1 as System.ComponentModel.ISupportInitialize).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            (this.textEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.spinEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.dateEdit1.Properties.CalendarTimeProperties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.dateEdit1.Properties as System.ComponentModel.ISupportInitialize).EndInit();

            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            (this.spinEdit2.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.textEdit2.Properties as System.ComponentModel.ISupportInitialize).EndInit();
            (this.invoicesCustomersBindingSource as System.ComponentModel.ISupportInitialize).EndInit();

            (this.printingSystem2 as System.ComponentModel.ISupportInitialize).EndInit();

            (emptySpaceItem4 as System.ComponentModel.ISupportInitialize).EndInit();
            (emptySpaceItem7 as System.ComponentModel.ISupportInitialize).EndInit();
            (layoutControlItem10 as System.ComponentModel.ISupportInitialize).EndInit();
            (behaviorManager1 as System.ComponentModel.ISupportInitialize).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
