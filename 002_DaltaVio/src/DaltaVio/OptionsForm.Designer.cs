namespace DaltaVio {
    partial class OptionsForm {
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

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            OptionsTabControl = new DevExpress.XtraTab.XtraTabControl();
            CompanyDetailsTabPage = new DevExpress.XtraTab.XtraTabPage();
            tableLayoutPanel1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            label_dboncloud = new DevExpress.XtraEditors.LabelControl();
            signature_pictureEdit = new DX.Controls.ucPicture();
            textEdit1 = new DevExpress.XtraEditors.TextEdit();
            cust_websiteTextEdit = new DevExpress.XtraEditors.TextEdit();
            sb_resetEnglish = new DevExpress.XtraEditors.SimpleButton();
            sb_refreshviewer = new DevExpress.XtraEditors.SimpleButton();
            helpheader = new DevExpress.XtraEditors.SimpleButton();
            pictureEdit1 = new DX.Controls.ucPicture();
            testheader = new DevExpress.XtraEditors.SimpleButton();
            memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            ceFirstTime = new DevExpress.XtraEditors.CheckEdit();
            cbRestoreDB = new DevExpress.XtraEditors.CheckEdit();
            bRestoreDB = new DevExpress.XtraEditors.SimpleButton();
            logo_pictureEdit = new DX.Controls.ucPicture();
            downloadgsis = new DevExpress.XtraEditors.SimpleButton();
            cust_commercialTitleTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_activitycodeTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_afmTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_faxTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_firstnameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_lastnameTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_areaTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_zipTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_phone1TextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_occupationEdit = new DevExpress.XtraEditors.TextEdit();
            specialitiesLookUpEdit = new DevExpress.XtraEditors.GridLookUpEdit();
            specialitiesBindingSource = new System.Windows.Forms.BindingSource(components);
            gridLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            colspec_name = new DevExpress.XtraGrid.Columns.GridColumn();
            colspec_fpa = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemLookUpEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            cntr_codeSpinEdit = new DevExpress.XtraEditors.LookUpEdit();
            cust_addressEdit = new DevExpress.XtraEditors.MemoEdit();
            taxa_codeLookUpEdit = new Helpers.CustomGridLookUpEdit();
            customGridLookUpEdit1View = new Helpers.CustomGridView();
            taxa_intcode = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_name = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_area = new DevExpress.XtraGrid.Columns.GridColumn();
            taxa_enabled = new DevExpress.XtraGrid.Columns.GridColumn();
            textEdit2 = new DevExpress.XtraEditors.TextEdit();
            textEdit4 = new DevExpress.XtraEditors.TextEdit();
            textEdit6 = new DevExpress.XtraEditors.TextEdit();
            textEdit11 = new DevExpress.XtraEditors.TextEdit();
            textEdit5 = new DevExpress.XtraEditors.TextEdit();
            textEdit7 = new DevExpress.XtraEditors.TextEdit();
            textEdit10 = new DevExpress.XtraEditors.TextEdit();
            textEdit8 = new DevExpress.XtraEditors.TextEdit();
            cb_cust_branch_id = new DevExpress.XtraEditors.ComboBoxEdit();
            te_gencommreg = new DevExpress.XtraEditors.TextEdit();
            textEdit3 = new DevExpress.XtraEditors.TextEdit();
            te_cust_english_doy = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            tabbedControlGroup2 = new DevExpress.XtraLayout.TabbedControlGroup();
            lcg_greekLang = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_firstname = new DevExpress.XtraLayout.LayoutControlItem();
            cust_lastname = new DevExpress.XtraLayout.LayoutControlItem();
            cust_afm = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_name = new DevExpress.XtraLayout.LayoutControlItem();
            commonname = new DevExpress.XtraLayout.LayoutControlItem();
            cust_occupation = new DevExpress.XtraLayout.LayoutControlItem();
            cust_doy = new DevExpress.XtraLayout.LayoutControlItem();
            cust_phone1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_fax = new DevExpress.XtraLayout.LayoutControlItem();
            cust_address = new DevExpress.XtraLayout.LayoutControlItem();
            cust_area = new DevExpress.XtraLayout.LayoutControlItem();
            cust_zip = new DevExpress.XtraLayout.LayoutControlItem();
            cntr_code = new DevExpress.XtraLayout.LayoutControlItem();
            logoimage = new DevExpress.XtraLayout.LayoutControlItem();
            cust_activitycode = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            logosignature = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            lci_gencommreg = new DevExpress.XtraLayout.LayoutControlItem();
            spec_code = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_email_verify = new DevExpress.XtraLayout.LayoutControlItem();
            lcgSecondLang = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_name1 = new DevExpress.XtraLayout.LayoutControlItem();
            commonname1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_doy1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_email1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_phone2 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_fax1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_area1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_zip1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_occupation1 = new DevExpress.XtraLayout.LayoutControlItem();
            cust_activitycode1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            lcg_refreshviewer = new DevExpress.XtraLayout.LayoutControlItem();
            lci_ucReportViewer = new DevExpress.XtraLayout.LayoutControlItem();
            lciRestoreCheck = new DevExpress.XtraLayout.LayoutControlItem();
            lciRestoreData = new DevExpress.XtraLayout.LayoutControlItem();
            esRestore = new DevExpress.XtraLayout.EmptySpaceItem();
            simpleSeparator1 = new DevExpress.XtraLayout.SimpleSeparator();
            lciFirstTime = new DevExpress.XtraLayout.LayoutControlItem();
            lci_dboncloud = new DevExpress.XtraLayout.LayoutControlItem();
            FinanceTabPage = new DevExpress.XtraTab.XtraTabPage();
            tableLayoutPanel2ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            gc_posmanagers = new DevExpress.XtraGrid.GridControl();
            tileView1 = new DevExpress.XtraGrid.Views.Tile.TileView();
            lu_providers = new DevExpress.XtraEditors.LookUpEdit();
            sb_prov_credentials = new DevExpress.XtraEditors.SimpleButton();
            lue_prov_credentials = new DevExpress.XtraEditors.LookUpEdit();
            lue_prov_sendmethod = new DevExpress.XtraEditors.LookUpEdit();
            lue_invperiodresolution = new DevExpress.XtraEditors.LookUpEdit();
            ts_record_otheramountvat = new DevExpress.XtraEditors.ToggleSwitch();
            tle_vatexemption = new DevExpress.XtraEditors.TreeListLookUpEdit();
            treeList2 = new DevExpress.XtraTreeList.TreeList();
            lue_mydata_credentials = new DevExpress.XtraEditors.LookUpEdit();
            sb_mydata_credentials = new DevExpress.XtraEditors.SimpleButton();
            lue_mydata_graceperiod = new DevExpress.XtraEditors.LookUpEdit();
            tle_withheldcategory = new DevExpress.XtraEditors.TreeListLookUpEdit();
            treeListLookUpEdit1TreeList = new DevExpress.XtraTreeList.TreeList();
            tlc_withheld_name = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlc_withheld_value = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            tlResources = new DevExpress.XtraTreeList.TreeList();
            treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            Shmei = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemSearchLookUpEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit();
            repositoryItemSearchLookUpEdit1View = new DevExpress.XtraGrid.Views.Grid.GridView();
            te_boxggpskey = new DevExpress.XtraEditors.TextEdit();
            BoxDetailsMemoEdit = new DevExpress.XtraEditors.MemoEdit();
            tsBox = new DevExpress.XtraEditors.ToggleSwitch();
            applyboxenable = new DevExpress.XtraEditors.SimpleButton();
            reducedtax_areaLookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            cust_amkaTextEdit = new DevExpress.XtraEditors.TextEdit();
            cust_taxtypeSpinEdit = new DevExpress.XtraEditors.LookUpEdit();
            opt_dtaxSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            opt_fpalookUpEdit = new DevExpress.XtraEditors.LookUpEdit();
            BoxDetailsButton = new DevExpress.XtraEditors.SimpleButton();
            te_invitem_salesprefix = new DevExpress.XtraEditors.TextEdit();
            te_invitem_purchprefix = new DevExpress.XtraEditors.TextEdit();
            layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            lcgBoxSign = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            BoxDetailsButtonitem = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            cust_taxtype = new DevExpress.XtraLayout.LayoutControlItem();
            opt_fpa = new DevExpress.XtraLayout.LayoutControlItem();
            cust_reducedtax_area = new DevExpress.XtraLayout.LayoutControlItem();
            opt_dtax = new DevExpress.XtraLayout.LayoutControlItem();
            li_withheldcategory = new DevExpress.XtraLayout.LayoutControlItem();
            cust_amka = new DevExpress.XtraLayout.LayoutControlItem();
            li_vatexemption = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_resources = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            lci_mydata_graceperiod = new DevExpress.XtraLayout.LayoutControlItem();
            li_mydata_credentials_button = new DevExpress.XtraLayout.LayoutControlItem();
            li_mydata_credentials = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_inventory = new DevExpress.XtraLayout.LayoutControlGroup();
            lci_invperiodresolution = new DevExpress.XtraLayout.LayoutControlItem();
            lci_invitem_salesprefix = new DevExpress.XtraLayout.LayoutControlItem();
            lci_invitem_purchprefix = new DevExpress.XtraLayout.LayoutControlItem();
            sli_invitem_codename_prefix = new DevExpress.XtraLayout.SimpleLabelItem();
            lcg_mydataprovider = new DevExpress.XtraLayout.LayoutControlGroup();
            lci_prov_sendmethod = new DevExpress.XtraLayout.LayoutControlItem();
            lci_prov_credentials = new DevExpress.XtraLayout.LayoutControlItem();
            li_prov_credentials_button = new DevExpress.XtraLayout.LayoutControlItem();
            lci_providers = new DevExpress.XtraLayout.LayoutControlItem();
            lcg_posmanagers = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            simpleSeparator2 = new DevExpress.XtraLayout.SimpleSeparator();
            lcg_inv_comments = new DevExpress.XtraLayout.LayoutControlGroup();
            VouchersTabPage = new DevExpress.XtraTab.XtraTabPage();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            treeListVoucherTypes = new DevExpress.XtraTreeList.TreeList();
            col_lval_code = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemLookUpEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            col_alterseries = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            be_alterseries = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            col_vtyp_nostart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            nostart_init_rte = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            col_vtyp_nostart_credit = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            col_vtyp_nostart_cancel = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            col_vtyp_notactive_user = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemToggleSwitch2 = new DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch();
            col_vtyp_machine_sign = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemToggleSwitch1 = new DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch();
            col_vtyp_ggpsid = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            repositoryItemTextEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            colOtherMyDataProvider = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            te_mydataproviders = new DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit();
            voucherTypesBindingSource = new System.Windows.Forms.BindingSource(components);
            notsupported_rte = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            na_vouchertype_rte = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            SalesPersonsTabPage = new DevExpress.XtraTab.XtraTabPage();
            xtraTabPage1 = new DevExpress.XtraTab.XtraTabPage();
            treeList1 = new DevExpress.XtraTreeList.TreeList();
            colicat_desc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            simpleButton3 = new DevExpress.XtraEditors.SimpleButton();
            ucPicture2 = new DX.Controls.ucPicture();
            simpleButton4 = new DevExpress.XtraEditors.SimpleButton();
            layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            tabbedControlGroup3 = new DevExpress.XtraLayout.TabbedControlGroup();
            layoutControlGroup10 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlGroup11 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            tabbedControlGroup4 = new DevExpress.XtraLayout.TabbedControlGroup();
            layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            simpleSeparator4 = new DevExpress.XtraLayout.SimpleSeparator();
            simpleSeparator5 = new DevExpress.XtraLayout.SimpleSeparator();
            layoutControlGroup13 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutConverter1 = new DevExpress.XtraLayout.Converter.LayoutConverter(components);
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)OptionsTabControl).BeginInit();
            OptionsTabControl.SuspendLayout();
            CompanyDetailsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tableLayoutPanel1ConvertedLayout).BeginInit();
            tableLayoutPanel1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)textEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_websiteTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)memoEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ceFirstTime.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbRestoreDB.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_commercialTitleTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_activitycodeTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_afmTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_faxTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_nameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_firstnameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_lastnameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_areaTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_zipTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_phone1TextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_occupationEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)specialitiesLookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)specialitiesBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemLookUpEdit2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cntr_codeSpinEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_addressEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)taxa_codeLookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)customGridLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit4.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit6.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit11.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit5.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit7.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit10.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit8.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cb_cust_branch_id.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_gencommreg.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)textEdit3.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_cust_english_doy.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem28).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_greekLang).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_firstname).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_lastname).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_afm).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem26).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_name).BeginInit();
            ((System.ComponentModel.ISupportInitialize)commonname).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_occupation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_doy).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_phone1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_fax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_address).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_area).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_zip).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cntr_code).BeginInit();
            ((System.ComponentModel.ISupportInitialize)logoimage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_activitycode).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)logosignature).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_gencommreg).BeginInit();
            ((System.ComponentModel.ISupportInitialize)spec_code).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_email_verify).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgSecondLang).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_name1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)commonname1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_doy1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_email1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_phone2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_fax1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_area1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_zip1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_occupation1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_activitycode1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_refreshviewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_ucReportViewer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRestoreCheck).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciRestoreData).BeginInit();
            ((System.ComponentModel.ISupportInitialize)esRestore).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciFirstTime).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_dboncloud).BeginInit();
            FinanceTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)tableLayoutPanel2ConvertedLayout).BeginInit();
            tableLayoutPanel2ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gc_posmanagers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tileView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lu_providers.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_prov_credentials.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_prov_sendmethod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_invperiodresolution.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ts_record_otheramountvat.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tle_vatexemption.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)treeList2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_mydata_credentials.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lue_mydata_graceperiod.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tle_withheldcategory.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)treeListLookUpEdit1TreeList).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tlResources).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSearchLookUpEdit1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemSearchLookUpEdit1View).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_boxggpskey.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BoxDetailsMemoEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tsBox.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)reducedtax_areaLookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_amkaTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_taxtypeSpinEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)opt_dtaxSpinEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)opt_fpalookUpEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_invitem_salesprefix.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_invitem_purchprefix.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcgBoxSign).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)BoxDetailsButtonitem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_taxtype).BeginInit();
            ((System.ComponentModel.ISupportInitialize)opt_fpa).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_reducedtax_area).BeginInit();
            ((System.ComponentModel.ISupportInitialize)opt_dtax).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_withheldcategory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cust_amka).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_vatexemption).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_resources).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_mydata_graceperiod).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_mydata_credentials_button).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_mydata_credentials).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_inventory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_invperiodresolution).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_invitem_salesprefix).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_invitem_purchprefix).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sli_invitem_codename_prefix).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_mydataprovider).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_prov_sendmethod).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_prov_credentials).BeginInit();
            ((System.ComponentModel.ISupportInitialize)li_prov_credentials_button).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lci_providers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_posmanagers).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem22).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lcg_inv_comments).BeginInit();
            VouchersTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treeListVoucherTypes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemLookUpEdit3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)be_alterseries).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nostart_init_rte).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemToggleSwitch2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemToggleSwitch1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemTextEdit3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)te_mydataproviders).BeginInit();
            ((System.ComponentModel.ISupportInitialize)voucherTypesBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)notsupported_rte).BeginInit();
            ((System.ComponentModel.ISupportInitialize)na_vouchertype_rte).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem6).BeginInit();
            xtraTabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)treeList1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControl2).BeginInit();
            layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitterItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)tabbedControlGroup4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleSeparator5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem21).BeginInit();
            SuspendLayout();
            // 
            // OptionsTabControl
            // 
            resources.ApplyResources(OptionsTabControl, "OptionsTabControl");
            OptionsTabControl.Name = "OptionsTabControl";
            OptionsTabControl.SelectedTabPage = CompanyDetailsTabPage;
            OptionsTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] { CompanyDetailsTabPage, FinanceTabPage, VouchersTabPage, SalesPersonsTabPage, xtraTabPage1 });
            // 
            // CompanyDetailsTabPage
            // 
            resources.ApplyResources(CompanyDetailsTabPage, "CompanyDetailsTabPage");
            CompanyDetailsTabPage.Controls.Add(tableLayoutPanel1ConvertedLayout);
            CompanyDetailsTabPage.Name = "CompanyDetailsTabPage";
            CompanyDetailsTabPage.Tag = "optionstabpage1";
            // 
            // tableLayoutPanel1ConvertedLayout
            // 
            tableLayoutPanel1ConvertedLayout.Controls.Add(label_dboncloud);
            tableLayoutPanel1ConvertedLayout.Controls.Add(signature_pictureEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit1);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_websiteTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(sb_resetEnglish);
            tableLayoutPanel1ConvertedLayout.Controls.Add(sb_refreshviewer);
            tableLayoutPanel1ConvertedLayout.Controls.Add(helpheader);
            tableLayoutPanel1ConvertedLayout.Controls.Add(pictureEdit1);
            tableLayoutPanel1ConvertedLayout.Controls.Add(testheader);
            tableLayoutPanel1ConvertedLayout.Controls.Add(memoEdit1);
            tableLayoutPanel1ConvertedLayout.Controls.Add(ceFirstTime);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cbRestoreDB);
            tableLayoutPanel1ConvertedLayout.Controls.Add(bRestoreDB);
            tableLayoutPanel1ConvertedLayout.Controls.Add(logo_pictureEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(downloadgsis);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_commercialTitleTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_activitycodeTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_afmTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_faxTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_nameTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_firstnameTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_lastnameTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_areaTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_zipTextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_phone1TextEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_occupationEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(specialitiesLookUpEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cntr_codeSpinEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cust_addressEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(taxa_codeLookUpEdit);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit2);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit4);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit6);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit11);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit5);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit7);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit10);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit8);
            tableLayoutPanel1ConvertedLayout.Controls.Add(cb_cust_branch_id);
            tableLayoutPanel1ConvertedLayout.Controls.Add(te_gencommreg);
            tableLayoutPanel1ConvertedLayout.Controls.Add(textEdit3);
            tableLayoutPanel1ConvertedLayout.Controls.Add(te_cust_english_doy);
            resources.ApplyResources(tableLayoutPanel1ConvertedLayout, "tableLayoutPanel1ConvertedLayout");
            tableLayoutPanel1ConvertedLayout.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlGroup6 });
            tableLayoutPanel1ConvertedLayout.Name = "tableLayoutPanel1ConvertedLayout";
            tableLayoutPanel1ConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(944, 109, 777, 890);
            tableLayoutPanel1ConvertedLayout.Root = layoutControlGroup1;
            // 
            // label_dboncloud
            // 
            resources.ApplyResources(label_dboncloud, "label_dboncloud");
            label_dboncloud.Name = "label_dboncloud";
            label_dboncloud.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // signature_pictureEdit
            // 
            signature_pictureEdit.EditValue = null;
            signature_pictureEdit.EmptyImage = null;
            signature_pictureEdit.Image = null;
            resources.ApplyResources(signature_pictureEdit, "signature_pictureEdit");
            signature_pictureEdit.Name = "signature_pictureEdit";
            signature_pictureEdit.SetCommonEmptyImage = false;
            signature_pictureEdit.ShowButtons = true;
            signature_pictureEdit.ShowPicture = false;
            signature_pictureEdit.ToolTip = "";
            // 
            // textEdit1
            // 
            resources.ApplyResources(textEdit1, "textEdit1");
            textEdit1.Name = "textEdit1";
            textEdit1.StyleController = tableLayoutPanel1ConvertedLayout;
            textEdit1.Tag = "[cust_website]";
            // 
            // cust_websiteTextEdit
            // 
            resources.ApplyResources(cust_websiteTextEdit, "cust_websiteTextEdit");
            cust_websiteTextEdit.Name = "cust_websiteTextEdit";
            cust_websiteTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // sb_resetEnglish
            // 
            resources.ApplyResources(sb_resetEnglish, "sb_resetEnglish");
            sb_resetEnglish.Name = "sb_resetEnglish";
            sb_resetEnglish.StyleController = tableLayoutPanel1ConvertedLayout;
            sb_resetEnglish.Click += sb_resetEnglish_Click;
            // 
            // sb_refreshviewer
            // 
            sb_refreshviewer.AutoWidthInLayoutControl = true;
            resources.ApplyResources(sb_refreshviewer, "sb_refreshviewer");
            sb_refreshviewer.Name = "sb_refreshviewer";
            sb_refreshviewer.StyleController = tableLayoutPanel1ConvertedLayout;
            sb_refreshviewer.Click += sb_refreshviewer_Click;
            // 
            // helpheader
            // 
            resources.ApplyResources(helpheader, "helpheader");
            helpheader.Name = "helpheader";
            helpheader.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // pictureEdit1
            // 
            pictureEdit1.EditValue = null;
            pictureEdit1.EmptyImage = null;
            pictureEdit1.Image = null;
            resources.ApplyResources(pictureEdit1, "pictureEdit1");
            pictureEdit1.Name = "pictureEdit1";
            pictureEdit1.SetCommonEmptyImage = false;
            pictureEdit1.ShowButtons = false;
            pictureEdit1.ShowPicture = true;
            pictureEdit1.StyleController = tableLayoutPanel1ConvertedLayout;
            pictureEdit1.ToolTip = "";
            // 
            // testheader
            // 
            resources.ApplyResources(testheader, "testheader");
            testheader.Name = "testheader";
            testheader.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // memoEdit1
            // 
            resources.ApplyResources(memoEdit1, "memoEdit1");
            memoEdit1.Name = "memoEdit1";
            memoEdit1.StyleController = tableLayoutPanel1ConvertedLayout;
            memoEdit1.Tag = "[cust_address] mandatory";
            // 
            // ceFirstTime
            // 
            resources.ApplyResources(ceFirstTime, "ceFirstTime");
            ceFirstTime.Name = "ceFirstTime";
            ceFirstTime.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            ceFirstTime.Properties.Caption = resources.GetString("ceFirstTime.Properties.Caption");
            ceFirstTime.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            ceFirstTime.StyleController = tableLayoutPanel1ConvertedLayout;
            ceFirstTime.CheckedChanged += ceFirstTime_CheckedChanged;
            // 
            // cbRestoreDB
            // 
            resources.ApplyResources(cbRestoreDB, "cbRestoreDB");
            cbRestoreDB.Name = "cbRestoreDB";
            cbRestoreDB.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            cbRestoreDB.Properties.Appearance.Options.UseTextOptions = true;
            cbRestoreDB.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            cbRestoreDB.Properties.Caption = resources.GetString("cbRestoreDB.Properties.Caption");
            cbRestoreDB.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            cbRestoreDB.StyleController = tableLayoutPanel1ConvertedLayout;
            cbRestoreDB.CheckedChanged += cbRestoreDB_CheckedChanged;
            // 
            // bRestoreDB
            // 
            resources.ApplyResources(bRestoreDB, "bRestoreDB");
            bRestoreDB.Name = "bRestoreDB";
            bRestoreDB.StyleController = tableLayoutPanel1ConvertedLayout;
            bRestoreDB.Click += simpleButton1_Click_1;
            // 
            // logo_pictureEdit
            // 
            logo_pictureEdit.AllowDrop = true;
            logo_pictureEdit.EditValue = null;
            logo_pictureEdit.EmptyImage = null;
            logo_pictureEdit.Image = null;
            resources.ApplyResources(logo_pictureEdit, "logo_pictureEdit");
            logo_pictureEdit.Name = "logo_pictureEdit";
            logo_pictureEdit.SetCommonEmptyImage = false;
            logo_pictureEdit.ShowButtons = true;
            logo_pictureEdit.ShowPicture = false;
            logo_pictureEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            logo_pictureEdit.ToolTip = "";
            // 
            // downloadgsis
            // 
            downloadgsis.Appearance.Options.UseTextOptions = true;
            downloadgsis.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            downloadgsis.AutoWidthInLayoutControl = true;
            resources.ApplyResources(downloadgsis, "downloadgsis");
            downloadgsis.Name = "downloadgsis";
            downloadgsis.StyleController = tableLayoutPanel1ConvertedLayout;
            downloadgsis.TabStop = false;
            downloadgsis.Click += downloadgsis_Click;
            // 
            // cust_commercialTitleTextEdit
            // 
            resources.ApplyResources(cust_commercialTitleTextEdit, "cust_commercialTitleTextEdit");
            cust_commercialTitleTextEdit.Name = "cust_commercialTitleTextEdit";
            cust_commercialTitleTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_activitycodeTextEdit
            // 
            resources.ApplyResources(cust_activitycodeTextEdit, "cust_activitycodeTextEdit");
            cust_activitycodeTextEdit.Name = "cust_activitycodeTextEdit";
            cust_activitycodeTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_afmTextEdit
            // 
            resources.ApplyResources(cust_afmTextEdit, "cust_afmTextEdit");
            cust_afmTextEdit.Name = "cust_afmTextEdit";
            cust_afmTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_afmTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_faxTextEdit
            // 
            resources.ApplyResources(cust_faxTextEdit, "cust_faxTextEdit");
            cust_faxTextEdit.Name = "cust_faxTextEdit";
            cust_faxTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_faxTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_nameTextEdit
            // 
            resources.ApplyResources(cust_nameTextEdit, "cust_nameTextEdit");
            cust_nameTextEdit.Name = "cust_nameTextEdit";
            cust_nameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_nameTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_firstnameTextEdit
            // 
            resources.ApplyResources(cust_firstnameTextEdit, "cust_firstnameTextEdit");
            cust_firstnameTextEdit.Name = "cust_firstnameTextEdit";
            cust_firstnameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_firstnameTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_lastnameTextEdit
            // 
            resources.ApplyResources(cust_lastnameTextEdit, "cust_lastnameTextEdit");
            cust_lastnameTextEdit.Name = "cust_lastnameTextEdit";
            cust_lastnameTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_lastnameTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_areaTextEdit
            // 
            resources.ApplyResources(cust_areaTextEdit, "cust_areaTextEdit");
            cust_areaTextEdit.Name = "cust_areaTextEdit";
            cust_areaTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_areaTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_zipTextEdit
            // 
            resources.ApplyResources(cust_zipTextEdit, "cust_zipTextEdit");
            cust_zipTextEdit.Name = "cust_zipTextEdit";
            cust_zipTextEdit.Properties.Appearance.Options.UseFont = true;
            cust_zipTextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_phone1TextEdit
            // 
            resources.ApplyResources(cust_phone1TextEdit, "cust_phone1TextEdit");
            cust_phone1TextEdit.Name = "cust_phone1TextEdit";
            cust_phone1TextEdit.Properties.Appearance.Options.UseFont = true;
            cust_phone1TextEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // cust_occupationEdit
            // 
            resources.ApplyResources(cust_occupationEdit, "cust_occupationEdit");
            cust_occupationEdit.Name = "cust_occupationEdit";
            cust_occupationEdit.Properties.Appearance.Options.UseFont = true;
            cust_occupationEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // specialitiesLookUpEdit
            // 
            resources.ApplyResources(specialitiesLookUpEdit, "specialitiesLookUpEdit");
            specialitiesLookUpEdit.Name = "specialitiesLookUpEdit";
            specialitiesLookUpEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            specialitiesLookUpEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("specialitiesLookUpEdit.Properties.Buttons")) });
            specialitiesLookUpEdit.Properties.DataSource = specialitiesBindingSource;
            specialitiesLookUpEdit.Properties.DisplayMember = "spec_name";
            specialitiesLookUpEdit.Properties.NullText = resources.GetString("specialitiesLookUpEdit.Properties.NullText");
            specialitiesLookUpEdit.Properties.PopupView = gridLookUpEdit1View;
            specialitiesLookUpEdit.Properties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemLookUpEdit2 });
            specialitiesLookUpEdit.Properties.ValueMember = "spec_code";
            specialitiesLookUpEdit.StyleController = tableLayoutPanel1ConvertedLayout;
            // 
            // gridLookUpEdit1View
            // 
            gridLookUpEdit1View.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colspec_name, colspec_fpa });
            gridLookUpEdit1View.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            gridLookUpEdit1View.Name = "gridLookUpEdit1View";
            gridLookUpEdit1View.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridLookUpEdit1View.OptionsView.ShowGroupPanel = false;
            // 
            // colspec_name
            // 
            resources.ApplyResources(colspec_name, "colspec_name");
            colspec_name.FieldName = "spec_name";
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }

        #endregion
    }
}
