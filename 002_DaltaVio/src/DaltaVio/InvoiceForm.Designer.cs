namespace DaltaVio
{
    public partial class InvoiceForm
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceForm));
            repositoryItemLookUpEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            riic_cust_statusbygsis = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            flst_codeLabel = new Helpers.LabelIconControl();
            label1 = new Helpers.LabelIconControl();
            label2 = new Helpers.LabelIconControl();
            label3 = new Helpers.LabelIconControl();
            label4 = new Helpers.LabelIconControl();
            label5 = new Helpers.LabelIconControl();
            totaltax_manualCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            od_reverseDeliveryNote = new DX.Controls.OptionalDropdown();
            lc_emailsent = new DevExpress.XtraEditors.LabelControl();
            lue_cust_branch_id = new DevExpress.XtraEditors.LookUpEdit();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            customFields_UI_Invoice1 = new DX.Controls.CustomFields_UI_Invoice();
            te_totalafterdtax_customer = new DevExpress.XtraEditors.TextEdit();
            te_totalextraamounts_vat = new DevExpress.XtraEditors.TextEdit();
            lue_cntr_code_dispatch = new DevExpress.XtraEditors.LookUpEdit();
            lue_series = new DevExpress.XtraEditors.LookUpEdit();
            tle_withheldcategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            tlc_withheld_mydatacode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlc_withhleld_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            tlc_withheld_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            te_totalextraamounts = new DevExpress.XtraEditors.TextEdit();
            ddb_templatenotes = new DevExpress.XtraEditors.DropDownButton();
            menu_templatenotes = new DevExpress.XtraBars.PopupMenu(components);
            timeEdit2 = new DevExpress.XtraEditors.TimeEdit();
            timeEdit1 = new DevExpress.XtraEditors.TimeEdit();
            lcSign = new DevExpress.XtraEditors.LabelControl();
            lcFinalStatus = new DevExpress.XtraEditors.LabelControl();
            customerDebtTextEdit = new DevExpress.XtraEditors.TextEdit();
            pmethodsContainerControl = new DevExpress.XtraEditors.PopupContainerControl();
            pmethodsGridControl = new DevExpress.XtraGrid.GridControl();
            invoicePaymentsBindingSource = new System.Windows.Forms.BindingSource(components);
            pmethods_gridView = new DX.Helpers.MyGridView();
            colipay_code = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvi_code1 = new DevExpress.XtraGrid.Columns.GridColumn();
            ipay_amount = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            ipay_type = new DevExpress.XtraGrid.Columns.GridColumn();
            ipay_typeLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            ipay_card_notranche = new DevExpress.XtraGrid.Columns.GridColumn();
            ipay_cache_date = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            ipay_number = new DevExpress.XtraGrid.Columns.GridColumn();
            ipay_cache_bank = new DevExpress.XtraGrid.Columns.GridColumn();
            banksLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            banksBindingSource = new System.Windows.Forms.BindingSource(components);
            colipay_visible = new DevExpress.XtraGrid.Columns.GridColumn();
            PaymentPosStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            invi_totalafterdtaxTextEdit = new DevExpress.XtraEditors.TextEdit();
            invi_dtax_amountTextEdit = new DevExpress.XtraEditors.TextEdit();
            apply_dtax = new DevExpress.XtraEditors.CheckEdit();
            invi_taxtypeLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            taxTypesListOfValuesBindingSource3 = new System.Windows.Forms.BindingSource(components);
            total_taxTextEdit = new DevExpress.XtraEditors.TextEdit();
            invi_notesTextEdit = new DevExpress.XtraEditors.MemoEdit();
            invi_totalTextEdit = new DevExpress.XtraEditors.TextEdit();
            total_discountTextEdit = new DevExpress.XtraEditors.TextEdit();
            invoiceItemsGridControl = new Helpers.CustomGridControl();
            invoiceItemsBindingSource = new System.Windows.Forms.BindingSource(components);
            invoiceItemsGridView = new Helpers.CustomGridView();
            colinvt_code = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvi_code = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_quantity = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colitem_code = new DevExpress.XtraGrid.Columns.GridColumn();
            itemsGridLookUpEdit = new Helpers.RepositoryItemCustomGridLookUpEdit();
            itemsBindingSource = new System.Windows.Forms.BindingSource(components);
            repositoryItemGridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            item_codename = new DevExpress.XtraGrid.Columns.GridColumn();
            item_desc = new DevExpress.XtraGrid.Columns.GridColumn();
            inventory_status = new DevExpress.XtraGrid.Columns.GridColumn();
            item_unitvalue = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            item_fpa = new DevExpress.XtraGrid.Columns.GridColumn();
            inventory_quantity = new DevExpress.XtraGrid.Columns.GridColumn();
            item_ggpsid = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_desc = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemMemoExEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            colinvt_quantity_dec = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemSpinEdit4 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colinvt_umeasurement = new DevExpress.XtraGrid.Columns.GridColumn();
            rlue_unitmeasurement = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            colinvt_valuesign = new DevExpress.XtraGrid.Columns.GridColumn();
            check_valuesign = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            colinvt_uvalue = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEditCurrencyFiveDigits = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colinvt_discount = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colinvt_net = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEditCurrency = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            colinvt_tax = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colinvt_total = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_withheldCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_withheldAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_withheldamount_final = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_withheldAmount_forcustomer = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_deductionsAmount_forcustomer = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_deductionsAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_extraamount_final = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_extraamounttotalvat = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_stampDutyAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_feesAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_feesPercentCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_otherTaxesAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_otherTaxesPercentCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_stampDutyPercentCategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colivt_vatexemptioncategory = new DevExpress.XtraGrid.Columns.GridColumn();
            colinvt_novat195 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemToggleSwitch1 = new DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch();
            colinvt_cpvcode = new DevExpress.XtraGrid.Columns.GridColumn();
            col_extra = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemButtonEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            repositoryItem_invt_desc = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            net_totalTextEdit = new DevExpress.XtraEditors.TextEdit();
            invi_intcodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            invi_dtaxSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            invi_billtoTextEdit = new DevExpress.XtraEditors.MemoEdit();
            invi_manualTextEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            net_manualCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            invi_dateDateEdit = new DevExpress.XtraEditors.DateEdit();
            total_before_discountTextEdit = new DevExpress.XtraEditors.TextEdit();
            invi_salespersonTextEdit = new DevExpress.XtraEditors.GridLookUpEdit();
            salesPersonsBindingSource = new System.Windows.Forms.BindingSource(components);
            invi_salesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colsale_intcode = new DevExpress.XtraGrid.Columns.GridColumn();
            colsale_name = new DevExpress.XtraGrid.Columns.GridColumn();
            invi_shiptoTextEdit = new DevExpress.XtraEditors.MemoEdit();
            pmethodsanalysisTextEdit = new DevExpress.XtraEditors.PopupContainerEdit();
            invi_relativePopupContainerEdit = new DevExpress.XtraEditors.HyperLinkEdit();
            lue_shippingpurpose = new DevExpress.XtraEditors.LookUpEdit();
            cust_codeGridLookup = new DevExpress.XtraEditors.SearchLookUpEdit();
            customersBindingSource = new System.Windows.Forms.BindingSource(components);
            searchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemImageComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            customer_afm_be = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            te_totaldeductionsamount = new DevExpress.XtraEditors.TextEdit();
            lue_countryvat = new DevExpress.XtraEditors.LookUpEdit();
            te_vouchertype_name = new DevExpress.XtraEditors.TextEdit();
            rg_transbyrecipient = new DevExpress.XtraEditors.LookUpEdit();
            me_mydata_status = new DevExpress.XtraEditors.ButtonEdit();
            ce_isDeliveryNote = new DevExpress.XtraEditors.CheckEdit();
            dt_dispatch_date = new DevExpress.XtraEditors.DateEdit();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            invoiceformbasicgrid = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciFinalStatus = new DevExpress.XtraLayout.LayoutControlItem();
            lciSign = new DevExpress.XtraLayout.LayoutControlItem();
            lcgBottomControls = new DevExpress.XtraLayout.LayoutControlGroup();
            pmethodsanalysis = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_customfieldspanel = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            invi_notes = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            empty_discount = new DevExpress.XtraLayout.EmptySpaceItem();
            lci_net_manual = new DevExpress.XtraLayout.LayoutControlItem();
            lci_totaltax_manual = new DevExpress.XtraLayout.LayoutControlItem();
            empty_totals_bottom_left = new DevExpress.XtraLayout.EmptySpaceItem();
            total_before_discount = new DevExpress.XtraLayout.LayoutControlItem();
            total_discount = new DevExpress.XtraLayout.LayoutControlItem();
            net_total = new DevExpress.XtraLayout.LayoutControlItem();
            total_tax = new DevExpress.XtraLayout.LayoutControlItem();
            invi_total = new DevExpress.XtraLayout.LayoutControlItem();
            __apply_dtax = new DevExpress.XtraLayout.LayoutControlItem();
            invi_dtax_amount = new DevExpress.XtraLayout.LayoutControlItem();
            invi_dtax = new DevExpress.XtraLayout.LayoutControlItem();
            invi_totalafterdtax = new DevExpress.XtraLayout.LayoutControlItem();
            lci_extraamounts = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            lci_deductionsamount = new DevExpress.XtraLayout.LayoutControlItem();
            lci_extraamounts_vat = new DevExpress.XtraLayout.LayoutControlItem();
            emptyspace_placeholder_totals = new DevExpress.XtraLayout.EmptySpaceItem();
            lci_totalafterdtax_customer = new DevExpress.XtraLayout.LayoutControlItem();
            customerDebt = new DevExpress.XtraLayout.LayoutControlItem();
            lcgAddresses = new DevExpress.XtraLayout.LayoutControlGroup();
            invi_billto = new DevExpress.XtraLayout.LayoutControlItem();
            invi_shipto = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptyspace_abovegrid = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            lcg_header_left = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_code = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            invi_taxtype = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            li_countryforvat = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            li_dispatchcountry = new DevExpress.XtraLayout.LayoutControlItem();
            li_isDeliveryNote = new DevExpress.XtraLayout.LayoutControlItem();
            li_reverseDeliveryNote = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            lcg_mydata = new DevExpress.XtraLayout.LayoutControlGroup();
            li_vouvhertype_name = new DevExpress.XtraLayout.LayoutControlItem();
            li_deviationtype = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            lci_mydata_status = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_header_right = new DevExpress.XtraLayout.LayoutControlGroup();
            invi_date = new DevExpress.XtraLayout.LayoutControlItem();
            Σειρά = new DevExpress.XtraLayout.LayoutControlItem();
            __invi_intcode = new DevExpress.XtraLayout.LayoutControlItem();
            invi_relative = new DevExpress.XtraLayout.LayoutControlItem();
            invi_salesperson = new DevExpress.XtraLayout.LayoutControlItem();
            lc_dispatch_date = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_header_middle = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            printingSystem1 = new DevExpress.XtraPrinting.PrintingSystem(components);
            printableComponentLink1 = new DevExpress.XtraPrinting.PrintableComponentLink(components);
            tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            spinEdit1 = new DevExpress.XtraEditors.SpinEdit();
            dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            radioButton1 = new System.Windows.Forms.RadioButton();
            tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            radioButton2 = new System.Windows.Forms.RadioButton();
            tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            spinEdit2 = new DevExpress.XtraEditors.SpinEdit();
            textEdit2 = new DevExpress.XtraEditors.TextEdit();
            invoicesCustomersBindingSource = new System.Windows.Forms.BindingSource(components);
            persistentRepository1 = new DevExpress.XtraEditors.Repository.PersistentRepository(components);
            printingSystem2 = new DevExpress.XtraPrinting.PrintingSystem(components);
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(components);
            ((System.ComponentModel.ISupportInitialize)repositoryItemLookUpEdit3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)riic_cust_statusbygsis).BeginInit();
            ((System.ComponentModel.ISupportInitialize)totaltax_manualCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)od_reverseDeliveryNote.CheckEditControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)od_reverseDeliveryNote.LookupEditControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)od_reverseDeliveryNote.ToggleSwitchControl.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_cust_branch_id.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_totalafterdtax_customer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_totalextraamounts_vat.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_cntr_code_dispatch.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_series.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tle_withheldcategory.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)treeListLookUpEdit1TreeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_totalextraamounts.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)menu_templatenotes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)timeEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)timeEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customerDebtTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmethodsContainerControl).BeginInit();
            pmethodsContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pmethodsGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoicePaymentsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmethods_gridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ipay_typeLookUpEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemDateEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemDateEdit1.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)banksLookUpEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)banksBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_totalafterdtaxTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dtax_amountTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)apply_dtax.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_taxtypeLookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)taxTypesListOfValuesBindingSource3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_taxTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_notesTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_totalTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_discountTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoiceItemsGridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoiceItemsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoiceItemsGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)itemsGridLookUpEdit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)itemsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemGridLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoExEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rlue_unitmeasurement).BeginInit();
            ((System.ComponentModel.ISupportInitialize)check_valuesign).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEditCurrencyFiveDigits).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSpinEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEditCurrency).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemToggleSwitch1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItem_invt_desc).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemMemoEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)net_totalTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_intcodeTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dtaxSpinEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_billtoTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_manualTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)net_manualCheckEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dateDateEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dateDateEdit.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_before_discountTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_salespersonTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)salesPersonsBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_salesGridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_shiptoTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmethodsanalysisTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_relativePopupContainerEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_shippingpurpose.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_codeGridLookup.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customersBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)searchLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemImageComboBox1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customer_afm_be).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_totaldeductionsamount.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_countryvat.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_vouchertype_name.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)rg_transbyrecipient.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)me_mydata_status.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ce_isDeliveryNote.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dt_dispatch_date.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dt_dispatch_date.Properties.CalendarTimeProperties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoiceformbasicgrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciFinalStatus).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciSign).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgBottomControls).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pmethodsanalysis).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_customfieldspanel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_notes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)empty_discount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_net_manual).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_totaltax_manual).BeginInit();
            ((System.ComponentModel.ISupportInitialize)empty_totals_bottom_left).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_before_discount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_discount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)net_total).BeginInit();
            ((System.ComponentModel.ISupportInitialize)total_tax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_total).BeginInit();
            ((System.ComponentModel.ISupportInitialize)__apply_dtax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dtax_amount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_dtax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_totalafterdtax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_extraamounts).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_deductionsamount).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_extraamounts_vat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptyspace_placeholder_totals).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_totalafterdtax_customer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customerDebt).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgAddresses).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_billto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_shipto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptyspace_abovegrid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_header_left).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_code).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_taxtype).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_countryforvat).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_dispatchcountry).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_isDeliveryNote).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_reverseDeliveryNote).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_mydata).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_vouvhertype_name).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_deviationtype).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_mydata_status).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_header_right).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_date).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Σειρά).BeginInit();
            ((System.ComponentModel.ISupportInitialize)__invi_intcode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_relative).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invi_salesperson).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lc_dispatch_date).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_header_middle).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)printingSystem1).BeginInit();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spinEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dateEdit1.Properties.CalendarTimeProperties).BeginInit();
            tableLayoutPanel5.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)spinEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)invoicesCustomersBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)printingSystem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)behaviorManager1).BeginInit();
            SuspendLayout();
            // 
            // repositoryItemLookUpEdit3
            // 
            repositoryItemLookUpEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("repositoryItemLookUpEdit3.Buttons"))) });
            repositoryItemLookUpEdit3.DisplayMember = "lval_name";
            repositoryItemLookUpEdit3.Name = "repositoryItemLookUpEdit3";
            repositoryItemLookUpEdit3.ValueMember = "lval_code";
            // 
            // riic_cust_statusbygsis
            // 
            riic_cust_statusbygsis.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("riic_cust_statusbygsis.Buttons"))) });
            riic_cust_statusbygsis.Name = "riic_cust_statusbygsis";
            // 
            // flst_codeLabel
            // 
            resources.ApplyResources(flst_codeLabel, "flst_codeLabel");
            flst_codeLabel.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            flst_codeLabel.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            flst_codeLabel.Name = "flst_codeLabel";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            label1.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            label2.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            label3.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            label4.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.IconState = Helpers.LabelIconControl.IconStateEnum.Enabled;
            label5.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            label5.Name = "label5";
            // 
            // totaltax_manualCheckEdit
            // 
            resources.ApplyResources(totaltax_manualCheckEdit, "totaltax_manualCheckEdit");
            totaltax_manualCheckEdit.Name = "totaltax_manualCheckEdit";
            totaltax_manualCheckEdit.Properties.Caption = resources.GetString("totaltax_manualCheckEdit.Properties.Caption");
            totaltax_manualCheckEdit.StyleController = layoutControl1;
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(od_reverseDeliveryNote);
            layoutControl1.Controls.Add(lc_emailsent);
            layoutControl1.Controls.Add(lue_cust_branch_id);
            layoutControl1.Controls.Add(customFields_UI_Invoice1);
            layoutControl1.Controls.Add(te_totalafterdtax_customer);
            layoutControl1.Controls.Add(te_totalextraamounts_vat);
            layoutControl1.Controls.Add(lue_cntr_code_dispatch);
            layoutControl1.Controls.Add(lue_series);
            layoutControl1.Controls.Add(tle_withheldcategory);
            layoutControl1.Controls.Add(te_totalextraamounts);
            layoutControl1.Controls.Add(ddb_templatenotes);
            layoutControl1.Controls.Add(timeEdit2);
            layoutControl1.Controls.Add(timeEdit1);
            layoutControl1.Controls.Add(lcSign);
            layoutControl1.Controls.Add(lcFinalStatus);
            layoutControl1.Controls.Add(customerDebtTextEdit);
            layoutControl1.Controls.Add(pmethodsContainerControl);
            layoutControl1.Controls.Add(invi_totalafterdtaxTextEdit);
            layoutControl1.Controls.Add(invi_dtax_amountTextEdit);
            layoutControl1.Controls.Add(apply_dtax);
            layoutControl1.Controls.Add(totaltax_manualCheckEdit);
            layoutControl1.Controls.Add(invi_taxtypeLookUpEdit);
            layoutControl1.Controls.Add(total_taxTextEdit);
            layoutControl1.Controls.Add(invi_notesTextEdit);
            layoutControl1.Controls.Add(invi_totalTextEdit);
            layoutControl1.Controls.Add(total_discountTextEdit);
            layoutControl1.Controls.Add(invoiceItemsGridControl);
            layoutControl1.Controls.Add(net_totalTextEdit);
            layoutControl1.Controls.Add(invi_intcodeTextEdit);
            layoutControl1.Controls.Add(invi_dtaxSpinEdit);
            layoutControl1.Controls.Add(invi_billtoTextEdit);
            layoutControl1.Controls.Add(invi_manualTextEdit);
            layoutControl1.Controls.Add(net_manualCheckEdit);
            layoutControl1.Controls.Add(invi_dateDateEdit);
            layoutControl1.Controls.Add(total_before_discountTextEdit);
            layoutControl1.Controls.Add(invi_salespersonTextEdit);
            layoutControl1.Controls.Add(invi_shiptoTextEdit);
            layoutControl1.Controls.Add(pmethodsanalysisTextEdit);
            layoutControl1.Controls.Add(invi_relativePopupContainerEdit);
            layoutControl1.Controls.Add(lue_shippingpurpose);
            layoutControl1.Controls.Add(cust_codeGridLookup);
            layoutControl1.Controls.Add(te_totaldeductionsamount);
            layoutControl1.Controls.Add(lue_countryvat);
            layoutControl1.Controls.Add(te_vouchertype_name);
            layoutControl1.Controls.Add(rg_transbyrecipient);
            layoutControl1.Controls.Add(me_mydata_status);
            layoutControl1.Controls.Add(ce_isDeliveryNote);
            layoutControl1.Controls.Add(dt_dispatch_date);
            resources.ApplyResources(layoutControl1, "layoutControl1");
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(925, 281, 868, 638);
            layoutControl1.OptionsFocus.AllowFocusGroups = false;
            layoutControl1.Root = layoutControlGroup1;
            // 
            // od_reverseDeliveryNote.CheckEditControl
            // 
            od_reverseDeliveryNote.CheckEditControl.Dock = ((System.Windows.Forms.DockStyle)resources.GetObject("od_reverseDeliveryNote.CheckEditControl.Dock"));
            od_reverseDeliveryNote.CheckEditControl.Location = ((System.Drawing.Point)resources.GetObject("od_reverseDeliveryNote.CheckEditControl.Location"));
            od_reverseDeliveryNote.CheckEditControl.Name = "checkEdit";
            od_reverseDeliveryNote.CheckEditControl.Properties.Caption = resources.GetString("od_reverseDeliveryNote.CheckEditControl.Properties.Caption");
            od_reverseDeliveryNote.CheckEditControl.Size = ((System.Drawing.Size)resources.GetObject("od_reverseDeliveryNote.CheckEditControl.Size"));
            od_reverseDeliveryNote.CheckEditControl.TabIndex = ((int)resources.GetObject("od_reverseDeliveryNote.CheckEditControl.TabIndex"));
            resources.ApplyResources(od_reverseDeliveryNote, "od_reverseDeliveryNote");
            // 
            // od_reverseDeliveryNote.LookupEditControl
            // 
            od_reverseDeliveryNote.LookupEditControl.Dock = ((System.Windows.Forms.DockStyle)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Dock"));
            od_reverseDeliveryNote.LookupEditControl.Location = ((System.Drawing.Point)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Location"));
            od_reverseDeliveryNote.LookupEditControl.Name = "lookupEdit";
            od_reverseDeliveryNote.LookupEditControl.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Properties.Buttons"))), new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Properties.Buttons1"))), new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Properties.Buttons2"))), new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Properties.Buttons3"))), new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Properties.Buttons4"))) });
            od_reverseDeliveryNote.LookupEditControl.Size = ((System.Drawing.Size)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.Size"));
            od_reverseDeliveryNote.LookupEditControl.TabIndex = ((int)resources.GetObject("od_reverseDeliveryNote.LookupEditControl.TabIndex"));
            od_reverseDeliveryNote.Name = "od_reverseDeliveryNote";
            od_reverseDeliveryNote.ShowControl = true;
            od_reverseDeliveryNote.ToggleKind = DX.Controls.ToggleKindEnum.Checkbox;
            // 
            // od_reverseDeliveryNote.ToggleSwitchControl
            // 
            od_reverseDeliveryNote.ToggleSwitchControl.Dock = ((System.Windows.Forms.DockStyle)resources.GetObject("od_reverseDeliveryNote.ToggleSwitchControl.Dock"));
            od_reverseDeliveryNote.ToggleSwitchControl.Location = ((System.Drawing.Point)resources.GetObject("od_reverseDeliveryNote.ToggleSwitchControl.Location"));
            od_reverseDeliveryNote.ToggleSwitchControl.Name = "toggleSwitch";
            od_reverseDeliveryNote.ToggleSwitchControl.Properties.OffText = resources.GetString("od_reverseDeliveryNote.ToggleSwitchControl.Properties.OffText");
            od_reverseDeliveryNote.ToggleSwitchControl.Properties.OnText = resources.GetString("od_reverseDeliveryNote.ToggleSwitchControl.Properties.OnText");
            od_reverseDeliveryNote.ToggleSwitchControl.Size = ((System.Drawing.Size)resources.GetObject("od_reverseDeliveryNote.ToggleSwitchControl.Size"));
            od_reverseDeliveryNote.ToggleSwitchControl.TabIndex = ((int)resources.GetObject("od_reverseDeliveryNote.ToggleSwitchControl.TabIndex"));
            od_reverseDeliveryNote.ToggleSwitchControl.Visible = ((bool)resources.GetObject("od_reverseDeliveryNote.ToggleSwitchControl.Visible"));
            // 
            // lc_emailsent
            // 
            resources.ApplyResources(lc_emailsent, "lc_emailsent");
            lc_emailsent.Name = "lc_emailsent";
            lc_emailsent.StyleController = layoutControl1;
            // 
            // lue_cust_branch_id
            // 
            resources.ApplyResources(lue_cust_branch_id, "lue_cust_branch_id");
            lue_cust_branch_id.MenuManager = barManager1;
            lue_cust_branch_id.Name = "lue_cust_branch_id";
            lue_cust_branch_id.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lue_cust_branch_id.Properties.Buttons"))) });
            lue_cust_branch_id.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] { new DevExpress.XtraEditors.Controls.LookUpColumnInfo(resources.GetString("lue_cust_branch_id.Properties.Columns"), resources.GetString("lue_cust_branch_id.Properties.Columns1")) });
            lue_cust_branch_id.Properties.DisplayMember = "Caption";
            lue_cust_branch_id.Properties.ValueMember = "Code";
            lue_cust_branch_id.StyleController = layoutControl1;
            // 
            // barManager1
            // 
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            resources.ApplyResources(barDockControlTop, "barDockControlTop");
            barDockControlTop.Manager = barManager1;
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(barDockControlBottom, "barDockControlBottom");
            barDockControlBottom.Manager = barManager1;
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(barDockControlLeft, "barDockControlLeft");
            barDockControlLeft.Manager = barManager1;
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            resources.ApplyResources(barDockControlRight, "barDockControlRight");
            barDockControlRight.Manager = barManager1;
            // 
            // customFields_UI_Invoice1
            // 
            customFields_UI_Invoice1.Activity = tornevo.Core.ActivityEnum.None;
            customFields_UI_Invoice1.Appearance.BackColor = System.Drawing.Color.Transparent;
            customFields_UI_Invoice1.Appearance.Options.UseBackColor = true;
            customFields_UI_Invoice1.Args = null;
            resources.ApplyResources(customFields_UI_Invoice1, "customFields_UI_Invoice1");
            customFields_UI_Invoice1.Cancelled = false;
            customFields_UI_Invoice1.Changed = null;
            customFields_UI_Invoice1.CurrentVersion = 0L;
            customFields_UI_Invoice1.EmptyTile = null;
            customFields_UI_Invoice1.ErrorDialogOpened = false;
            customFields_UI_Invoice1.HasFixedSize = false;
            customFields_UI_Invoice1.Metadata = null;
            customFields_UI_Invoice1.Name = "customFields_UI_Invoice1";
            customFields_UI_Invoice1.OrigSize = new System.Drawing.Size(0, 0);
            customFields_UI_Invoice1.Title = "";
            customFields_UI_Invoice1.TitlePrefix = null;
            customFields_UI_Invoice1.ToolTip = null;
            // 
            // te_totalafterdtax_customer
            // 
            resources.ApplyResources(te_totalafterdtax_customer, "te_totalafterdtax_customer");
            te_totalafterdtax_customer.Name = "te_totalafterdtax_customer";
            te_totalafterdtax_customer.Properties.Appearance.Options.UseTextOptions = true;
            te_totalafterdtax_customer.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            te_totalafterdtax_customer.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            te_totalafterdtax_customer.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            te_totalafterdtax_customer.Properties.Mask.EditMask = resources.GetString("te_totalafterdtax_customer.Properties.Mask.EditMask");
            te_totalafterdtax_customer.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("te_totalafterdtax_customer.Properties.Mask.MaskType"));
            te_totalafterdtax_customer.Properties.ReadOnly = true;
            te_totalafterdtax_customer.StyleController = layoutControl1;
            te_totalafterdtax_customer.Tag = "print";
            // 
            // te_totalextraamounts_vat
            // 
            resources.ApplyResources(te_totalextraamounts_vat, "te_totalextraamounts_vat");
            te_totalextraamounts_vat.MenuManager = barManager1;
            te_totalextraamounts_vat.Name = "te_totalextraamounts_vat";
            te_totalextraamounts_vat.Properties.Appearance.Options.UseTextOptions = true;
            te_totalextraamounts_vat.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            te_totalextraamounts_vat.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            te_totalextraamounts_vat.Properties.AppearanceDisabled.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            te_totalextraamounts_vat.Properties.Mask.EditMask = resources.GetString("te_totalextraamounts_vat.Properties.Mask.EditMask");
            te_totalextraamounts_vat.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)resources.GetObject("te_totalextraamounts_vat.Properties.Mask.MaskType"));
            te_totalextraamounts_vat.Properties.ReadOnly = true;
            te_totalextraamounts_vat.StyleController = layoutControl1;
            // 
            // lue_cntr_code_dispatch
            // 
            resources.ApplyResources(lue_cntr_code_dispatch, "lue_cntr_code_dispatch");
            lue_cntr_code_dispatch.MenuManager = barManager1;
            lue_cntr_code_dispatch.Name = "lue_cntr_code_dispatch";
            lue_cntr_code_dispatch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("lue_cntr_code_dispatch.Properties.Buttons"))) });
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
