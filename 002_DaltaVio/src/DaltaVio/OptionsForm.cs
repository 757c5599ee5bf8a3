/*
 * Binds the options screen's editors to two data sources: the Customers row whose cust_code equals
 * the configured opt_cust_code, and the Options row selected by opt_code. Every constructor chains
 * into one three-argument overload; the four-argument form then also passes extra form data to
 * Metadata.ProcessFormExtraData once that chain has finished. BindFormControls does all the data
 * wiring in a fixed order. It marks initialization in progress, builds and binds the customer
 * BindingSource that it returns through its ref parameter, then builds and binds the options
 * BindingSource, and hands control to the base class last. The form always reports itself as a
 * detail page and exposes a flag and a wizard host that callers can set.
 */
using tornevo.Core;
using System;
using System.Windows.Forms;
using CoreConfiguration = tornevo.Core.Configuration;
namespace DaltaVio
{
    public partial class OptionsForm : MyUserControlOwner, IUCExtension
    {       
        /// <summary>
        /// Passed by ref to MetaData.SchemaFromQuery together with the Customers query for the
        /// configured customer code, so that helper may assign or replace this reference.
        /// </summary>
        private BindingSource customersBindingSource;
        /// <summary>
        /// Replaced by a new instance on each BindFormControls call and added to the form's
        /// component container. The speciality, opt_dtax and opt_fpa editors bind to it rather than
        /// to the customer source.
        /// </summary>
        private BindingSource optionsBindingSource;
        private DevExpress.XtraTab.XtraTabControl OptionsTabControl;
        private DevExpress.XtraTab.XtraTabPage CompanyDetailsTabPage;
        private DevExpress.XtraTab.XtraTabPage FinanceTabPage;
        /// <summary>
        /// Multi-line memo editor whose EditValue BindFormControls binds to the cust_address column
        /// of the customer source.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit cust_addressEdit;
        private DevExpress.XtraEditors.TextEdit cust_nameTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_firstnameTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_lastnameTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_areaTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_zipTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_phone1TextEdit;
        /// <summary>
        /// Declared as a LookUpEdit despite the SpinEdit suffix in its name. BindFormControls binds
        /// its EditValue to the customer's cntr_code column.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit cntr_codeSpinEdit;
        /// <summary>
        /// Also a LookUpEdit despite its name, bound to cust_taxtype on the customer source.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit cust_taxtypeSpinEdit;
        /// <summary>
        /// Bound to opt_dtax, which belongs to the options source and not to the customer source.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit opt_dtaxSpinEdit;
        private DevExpress.XtraEditors.TextEdit cust_amkaTextEdit;
        private DevExpress.XtraTab.XtraTabPage SalesPersonsTabPage;
        private DevExpress.XtraTab.XtraTabPage VouchersTabPage;
        private System.Windows.Forms.BindingSource voucherTypesBindingSource;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colicat_desc;
        /// <summary>
        /// Bound to the opt_fpa column of the options row.
        /// </summary>
        private DevExpress.XtraEditors.LookUpEdit opt_fpalookUpEdit;
        private DevExpress.XtraEditors.TextEdit cust_occupationEdit;
        private DevExpress.XtraEditors.TextEdit cust_afmTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_faxTextEdit;
        private System.Windows.Forms.BindingSource specialitiesBindingSource;
        /// <summary>
        /// Grid-style lookup whose EditValue follows spec_code on the options row, not the customer
        /// row.
        /// </summary>
        private DevExpress.XtraEditors.GridLookUpEdit specialitiesLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn colspec_name;
        private DevExpress.XtraGrid.Columns.GridColumn colspec_fpa;
        private DevExpress.XtraEditors.LookUpEdit reducedtax_areaLookUpEdit;
        private DevExpress.XtraEditors.SimpleButton BoxDetailsButton;
        private DevExpress.XtraLayout.LayoutControl tableLayoutPanel1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private DevExpress.XtraLayout.LayoutControl tableLayoutPanel2ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem cust_reducedtax_area;
        private DevExpress.XtraLayout.LayoutControlItem cust_amka;
        private DevExpress.XtraLayout.LayoutControlItem cust_taxtype;
        private DevExpress.XtraLayout.LayoutControlItem opt_dtax;
        private DevExpress.XtraLayout.LayoutControlItem opt_fpa;
        private DevExpress.XtraEditors.TextEdit cust_activitycodeTextEdit;
        private DevExpress.XtraEditors.TextEdit cust_commercialTitleTextEdit;
        private DevExpress.XtraEditors.SimpleButton downloadgsis;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        /// <summary>
        /// Helper-defined grid lookup bound to taxa_code on the customer source.
        /// </summary>
        private Helpers.CustomGridLookUpEdit taxa_codeLookUpEdit;
        private Helpers.CustomGridView customGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn taxa_intcode;
        private DevExpress.XtraGrid.Columns.GridColumn taxa_name;
        private DevExpress.XtraEditors.SimpleButton testheader;
        private DevExpress.XtraEditors.SimpleButton applyboxenable;
        private DevExpress.XtraLayout.LayoutControlItem BoxDetailsButtonitem;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraEditors.SimpleButton bRestoreDB;
        private DevExpress.XtraEditors.CheckEdit cbRestoreDB;
        private DevExpress.XtraEditors.CheckEdit ceFirstTime;
        private DevExpress.XtraTreeList.TreeList treeListVoucherTypes;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_lval_code;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_nostart;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator2;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBoxSign;
        private DaltaVio.DX.Controls.ucPicture pictureEdit1;
        private DaltaVio.DX.Controls.ucPicture logo_pictureEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_machine_sign;
        private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch repositoryItemToggleSwitch1;
        private DevExpress.XtraEditors.ToggleSwitch tsBox;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_resources;
        private DevExpress.XtraEditors.MemoEdit BoxDetailsMemoEdit;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton helpheader;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit notsupported_rte;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_ggpsid;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit3;
        private DevExpress.XtraEditors.TextEdit te_boxggpskey;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraGrid.Columns.GridColumn taxa_area;
        private DevExpress.XtraGrid.Columns.GridColumn taxa_enabled;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup2;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_greekLang;
        private DevExpress.XtraLayout.LayoutControlItem lciRestoreCheck;
        private DevExpress.XtraLayout.LayoutControlItem lciRestoreData;
        private DevExpress.XtraLayout.EmptySpaceItem esRestore;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator1;
        private DevExpress.XtraLayout.LayoutControlItem lciFirstTime;
        private DevExpress.XtraLayout.LayoutControlItem cust_firstname;
        private DevExpress.XtraLayout.LayoutControlItem cust_lastname;
        private DevExpress.XtraLayout.LayoutControlItem cust_afm;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlItem cust_name;
        private DevExpress.XtraLayout.LayoutControlItem commonname;
        private DevExpress.XtraLayout.LayoutControlItem cust_occupation;
        private DevExpress.XtraLayout.LayoutControlItem cust_activitycode;
        private DevExpress.XtraLayout.LayoutControlItem spec_code;
        private DevExpress.XtraLayout.LayoutControlItem cust_doy;
        private DevExpress.XtraLayout.LayoutControlItem cust_phone1;
        private DevExpress.XtraLayout.LayoutControlItem cust_fax;
        private DevExpress.XtraLayout.LayoutControlItem cust_address;
        private DevExpress.XtraLayout.LayoutControlItem cust_area;
        private DevExpress.XtraLayout.LayoutControlItem cust_zip;
        private DevExpress.XtraLayout.LayoutControlItem cntr_code;
        private DevExpress.XtraLayout.LayoutControlItem logoimage;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private DevExpress.XtraEditors.TextEdit textEdit4;
        private DevExpress.XtraEditors.TextEdit textEdit6;
        private DevExpress.XtraEditors.TextEdit textEdit11;
        private DevExpress.XtraEditors.TextEdit textEdit5;
        private DevExpress.XtraEditors.TextEdit textEdit7;
        private DevExpress.XtraEditors.TextEdit textEdit10;
        private DevExpress.XtraEditors.TextEdit textEdit8;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DaltaVio.DX.Controls.ucPicture ucPicture2;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup3;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup4;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator4;
        private DevExpress.XtraLayout.SimpleSeparator simpleSeparator5;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup13;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSecondLang;
        private DevExpress.XtraLayout.LayoutControlItem cust_name1;
        private DevExpress.XtraLayout.LayoutControlItem commonname1;
        private DevExpress.XtraLayout.LayoutControlItem cust_occupation1;
        private DevExpress.XtraLayout.LayoutControlItem cust_activitycode1;
        private DevExpress.XtraLayout.LayoutControlItem cust_doy1;
        private DevExpress.XtraLayout.LayoutControlItem cust_email1;
        private DevExpress.XtraLayout.LayoutControlItem cust_phone2;
        private DevExpress.XtraLayout.LayoutControlItem cust_fax1;
        private DevExpress.XtraLayout.LayoutControlItem cust_area1;
        private DevExpress.XtraLayout.LayoutControlItem cust_zip1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraEditors.SimpleButton sb_refreshviewer;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.LayoutControlItem lcg_refreshviewer;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraEditors.SimpleButton sb_resetEnglish;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        /// <summary>
        /// Has no access modifier, so C# makes it private like the fields around it.
        /// BindFormControls binds it to cust_website.
        /// </summary>
        DevExpress.XtraEditors.TextEdit cust_websiteTextEdit;
        DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DaltaVio.DX.Controls.ucPicture signature_pictureEdit;
        private DevExpress.XtraLayout.LayoutControlItem logosignature;
        private DevExpress.XtraEditors.LabelControl label_dboncloud;
        private DevExpress.XtraLayout.LayoutControlItem lci_dboncloud;
        private DevExpress.XtraTreeList.TreeList tlResources;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit repositoryItemSearchLookUpEdit1;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemSearchLookUpEdit1View;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Shmei;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_inv_comments;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_withheldcategory;
        private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList;
        private DevExpress.XtraLayout.LayoutControlItem li_withheldcategory;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_value;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_name;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit nostart_init_rte;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_nostart_credit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_nostart_cancel;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit na_vouchertype_rte;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_alterseries;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit be_alterseries;
        private DevExpress.XtraTreeList.Columns.TreeListColumn col_vtyp_notactive_user;
        private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch repositoryItemToggleSwitch2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraEditors.ComboBoxEdit cb_cust_branch_id;
        private DevExpress.XtraEditors.LookUpEdit lue_mydata_graceperiod;
        private DevExpress.XtraLayout.LayoutControlItem lci_mydata_graceperiod;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraEditors.SimpleButton sb_mydata_credentials;
        private DevExpress.XtraLayout.LayoutControlItem li_mydata_credentials_button;
        private DevExpress.XtraEditors.LookUpEdit lue_mydata_credentials;
        private DevExpress.XtraLayout.LayoutControlItem li_mydata_credentials;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_vatexemption;
        private DevExpress.XtraTreeList.TreeList treeList2;
        private DevExpress.XtraLayout.LayoutControlItem li_vatexemption;
        private DevExpress.XtraEditors.ToggleSwitch ts_record_otheramountvat;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.TextEdit te_gencommreg;
        /// <summary>
        /// Private by default because it has no modifier, the same as the cust_websiteTextEdit
        /// field.
        /// </summary>
        DevExpress.XtraLayout.LayoutControlItem lci_gencommreg;
        private DevExpress.XtraEditors.TextEdit textEdit3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraEditors.LookUpEdit lue_invperiodresolution;
        private DevExpress.XtraLayout.LayoutControlItem lci_invperiodresolution;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_inventory;
        private DevExpress.XtraEditors.TextEdit te_invitem_salesprefix;
        private DevExpress.XtraLayout.LayoutControlItem lci_invitem_salesprefix;
        private DevExpress.XtraEditors.TextEdit te_invitem_purchprefix;
        private DevExpress.XtraLayout.LayoutControlItem lci_invitem_purchprefix;
        private DevExpress.XtraLayout.SimpleLabelItem sli_invitem_codename_prefix;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_mydataprovider;
        private DevExpress.XtraEditors.LookUpEdit lue_prov_sendmethod;
        private DevExpress.XtraLayout.LayoutControlItem lci_prov_sendmethod;
        private DevExpress.XtraEditors.SimpleButton sb_prov_credentials;
        private DevExpress.XtraEditors.LookUpEdit lue_prov_credentials;
        private DevExpress.XtraLayout.LayoutControlItem lci_prov_credentials;
        private DevExpress.XtraLayout.LayoutControlItem li_prov_credentials_button;
        private DevExpress.XtraEditors.TextEdit te_cust_english_doy;
        private DevExpress.XtraEditors.LookUpEdit lu_providers;
        private DevExpress.XtraLayout.LayoutControlItem lci_providers;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOtherMyDataProvider;
        private DevExpress.XtraEditors.Repository.RepositoryItemTokenEdit te_mydataproviders;
        /// <summary>
        /// Public, unlike every other control field declared here, so code outside the form can
        /// reach this grid directly.
        /// </summary>
        public DevExpress.XtraGrid.GridControl gc_posmanagers;
        private DevExpress.XtraGrid.Views.Tile.TileView tileView1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_posmanagers;
        /// <summary>
        /// Custom email editor bound to cust_email. It is the only control that BindFormControls
        /// may create itself when the field is still unassigned.
        /// </summary>
        private DaltaVio.DX.Controls.VerifyEmailEdit verifyEmailEdit2;
        private DevExpress.XtraLayout.LayoutControlItem cust_email_verify;
        private DaltaVio.DX.Controls.ucReportViewer ucReportViewer1;
        private DevExpress.XtraLayout.LayoutControlItem lci_ucReportViewer;
        /// <summary>
        /// Returns PageType.DETAIL regardless of which constructor ran or what data is bound.
        /// </summary>
        public override PageType PageType
        {
            get { return PageType.DETAIL;}
        }
        /// <summary>
        /// Plain get and set over the ensuremandatoryfill field. Setting it runs no validation and
        /// has no side effect here.
        /// </summary>
        public bool EnsureMandatoryFill
        {
            get { return ensuremandatoryfill; }
            set { ensuremandatoryfill = value; }
        }
        /// <summary>
        /// Starts the form with code 0, not in wizard mode and with no parent form, by delegating
        /// to the three-argument overload.
        /// </summary>
        public OptionsForm() : this(0, false, null)
        {
        }
        /// <summary>
        /// Behaves like the three-argument overload with a null parent form, so no extra form data
        /// is processed.
        /// </summary>
        public OptionsForm(int code, bool iswizard): this(code, iswizard, null)
        {
        }
        /// <summary>
        /// The chained three-argument constructor finishes before this body runs. This is the only
        /// constructor that processes edata; the shorter overloads never do.
        /// </summary>
        public OptionsForm(int code, bool iswizard, Form parentform,string edata) : this(code, iswizard, parentform)
        {
            // Receives edata exactly as the caller passed it, and only after the chained
            // constructor has completed.
            Metadata.ProcessFormExtraData(edata);
        }
        /// <summary>
        /// Auto-property with a public setter and no extra logic, so it stays null until a caller
        /// assigns a wizard control.
        /// </summary>
        public DevExpress.XtraWizard.WizardControl WizardControl
        {
            get;set;
        }
        /// <summary>
        /// The ref parameter is always overwritten. Whatever BindingSource the caller passes is
        /// discarded, and after the call the caller holds the new source that the customer editors
        /// are bound to. Customer binding happens before options binding, and the base call comes
        /// last, so base logic sees both sets of bindings in place.
        /// </summary>
        public override void BindFormControls(ref BindingSource source)
        {

            // Runs first, before either BindingSource is created, so the in-progress state covers
            // all the binding work below.
            InitInProgress();
            //Customers
            source = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)source).BeginInit();
            // Loads the Customers query into customersBindingSource while the new source is still
            // inside BeginInit. The configured customer code is concatenated as text into the
            // WHERE clause. For example, a code of 5 yields WHERE [cust_code] = 5, so only rows
            // for that one code are selected.
            MetaData.SchemaFromQuery(ref customersBindingSource, false, @"
SELECT    * 
FROM      [Customers]
WHERE     [cust_code] = " + tornevo.Core.Configuration.opt_cust_code.ToString());


            // Each Binding ties an editor's EditValue to the named column of source. Passing true
            // enables formatting, so values are converted between the column's type and the editor
            // when displayed and again when written back.
            this.cust_websiteTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_website", true));
            this.cust_commercialTitleTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_commercialTitle", true));
            this.cust_activitycodeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_activitycode", true));
            this.cust_afmTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_afm", true));
            this.cust_faxTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_fax", true));
            this.cust_nameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_name", true));
            this.cust_firstnameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_firstname", true));
            this.cust_lastnameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_lastname", true));
            this.cust_areaTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_area", true));
            this.cust_zipTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_zip", true));
            this.cust_phone1TextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_phone1", true));
            // Creates the email editor when the field is still null, so the DataBindings.Add on
            // the next line never dereferences null. A control created here is not placed into any
            // layout by this method.
            if (verifyEmailEdit2 == null) verifyEmailEdit2 = new DaltaVio.DX.Controls.VerifyEmailEdit();
            // Binds the email editor to cust_email on the customer source, the same way as the
            // text editors above it.
            this.verifyEmailEdit2.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_email", true));
            this.cust_occupationEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_occupation", true));
            // For the lookup editors bound in this block (cntr_code, taxa_code,
            // cust_reducedtax_area, cust_taxtype), EditValue holds the key value stored in the
            // column, not the text the lookup displays.
            this.cntr_codeSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cntr_code", true));
            this.cust_addressEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_address", true));
            this.taxa_codeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "taxa_code", true));
            this.reducedtax_areaLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_reducedtax_area", true));
            this.cust_amkaTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_amka", true));
            // This is the last customer binding. EndInit on the next line closes the
            // initialization that BeginInit opened for source.
            this.cust_taxtypeSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_taxtype", true));
            ((System.ComponentModel.ISupportInitialize)source).EndInit();

            //Options
            optionsBindingSource = new BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)optionsBindingSource).BeginInit();
            // Loads the Options row selected by this form's opt_code, concatenated into the query
            // the same way as the customer code. For example, opt_code 1 gives WHERE [opt_code] =
            // 1. It runs inside optionsBindingSource's BeginInit/EndInit pair.
            MetaData.SchemaFromQuery(ref optionsBindingSource, false, @"
SELECT    * 
FROM      [Options]
WHERE     [opt_code] = " + this.opt_code);

 
            // These three editors bind to optionsBindingSource. Moving one of them to source would
            // make it read and write the Customers row instead of the Options row.
            this.specialitiesLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", optionsBindingSource, "spec_code", true));
            this.opt_dtaxSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", optionsBindingSource, "opt_dtax", true));
            this.opt_fpalookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", optionsBindingSource, "opt_fpa", true));
            ((System.ComponentModel.ISupportInitialize)optionsBindingSource).EndInit();
            // Called only after EndInit, and only for the options source; the customer source gets
            // no such call in this method.
            MetaData.SetDefaultEmptyValues(optionsBindingSource);

            // Called last and given the new customer source. Calling it earlier would run base
            // logic before any editor in this method is bound.
            base.BindFormControls(ref source);
        }
    }
}
