/*
 * A customer detail form, used for both the sales and the purchases side: it binds its editors to
 * a single-row customer BindingSource, configures the lookups, grids and form buttons through a
 * MetaData instance, and filters the customer's transactions grid by a date range. The
 * three-argument constructor does the setup in a fixed order. It runs the designer initialisation,
 * binds the editors, sets the activity, then creates Metadata, and only after that configures the
 * buttons, the mandatory fields and the EditorHelper. The smart-paste and digital-client ribbon
 * buttons share one rule: they are enabled only while Metadata.IsDisabled is false.
 */
using DaltaVio.DX;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Helpers;
using DaltaVio.Mod.DigitalClients;
using DaltaVio.Properties;
using DevExpress.Charts.Model;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.MailClient.Win;
using DevExpress.Spreadsheet;
using DevExpress.Utils;
using DevExpress.Utils.Helpers;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraPrinting;
using DevExpress.XtraSpreadsheet.Tables.Native;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Microsoft.VisualBasic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Mail;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Windows.Forms;
using Win32 = Microsoft.Win32;

namespace DaltaVio
{
    public partial class CustomerForm : MyUserControlCustomer, IUCExtension, IAISupported
    {
        // the filter criteria manager that handles all the range filters of ranges
        private DevExpress.MailClient.Win.FilterCriteriaManager FilterCriteriaManager;

        private TextEdit cust_nameTextEdit;
        private TextEdit cust_lastnameTextEdit;
        private TextEdit cust_faxTextEdit;
        private TextEdit cust_emailTextEdit;
        private MemoEdit cust_addressTextEdit;
        private TextEdit cust_phone1TextEdit;
        private LookUpEdit cntr_codeComboBoxEdit;
        private TextEdit cust_firstnameTextEdit;
        private BindingSource t_CustomersDebitBindingSource;
        private TextEdit cust_occupationTextEdit;
        private TextEdit cust_websiteTextEdit;
        private MemoEdit cust_commentsMemoEdit;
        private TextEdit cust_zipTextEdit;
        private TextEdit cust_areaTextEdit;
        private TextEdit cust_amkaTextEdit;
        private Helpers.CustomGridLookUpEdit taxa_codeLookUpEdit;
        private Helpers.CustomGridView gridLookUpEdit1View;
        private GridColumn taxa_intcode;
        private GridColumn taxa_name;
        private RadioGroup cust_isindividualRadioGroup;
        private TextEdit cust_atnumberTextEdit;
        private TextEdit cust_commercialTitleTextEdit;
        private TextEdit cust_activitycodeTextEdit;
        private BindingSource salesPersonsBindingSource;
        private LayoutControlItem cust_activitycode;
        private LayoutControlItem cust_commercialTitle;
        private LayoutControlItem cust_atnumber;
        private LayoutControlItem cust_amka;
        private LayoutControlItem cust_occupation;
        private LayoutControlItem cust_firstname;
        private LayoutControlItem cust_comments;
        private LayoutControlItem cust_lastname;
        private LayoutControlItem cust_afm;
        private DevExpress.XtraLayout.Converter.LayoutConverter layoutConverter1;
        private LayoutControlItem taxa_code;
        private LayoutControlItem cust_name;
        private LayoutControlItem layoutControlItem20;
        private LayoutControlGroup layoutControlGroup3;
        private TabbedControlGroup tabbedControlGroup1;
        private LayoutControlGroup AddressTabPage;
        private LayoutControlItem cust_address;
        private LayoutControlItem cust_area;
        private LayoutControlItem cust_zip;
        private LayoutControlItem cust_country;
        private LayoutControlGroup FinanceTabPage;
        private LayoutControlItem cust_phone1;
        private LayoutControlItem cust_email;
        private LayoutControlItem cust_website;
        private LayoutControlItem cust_fax;
        private LayoutControlGroup contactPersonsTabPage;
        private DevExpress.XtraGrid.GridControl t_CustomersDebitGridControl;
        private GridView gridView1;
        private GridColumn coltcud_code;
        private GridColumn tcud_date;
        private GridColumn invi_type;
        private GridColumn invi_code;
        private GridColumn invi_code_manual;
        private GridColumn tcud_debit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private GridColumn colcust_code;
        private GridColumn coltcud_visible;
        private GridColumn tcud_credit;
        private GridColumn tcud_sum;
        private DevExpress.XtraGrid.GridControl contactPersonsGridControl;
        private GridView salesPersonsGridView;
        private GridColumn sale_intcode;
        private GridColumn colsale_name;
        private GridColumn sale_phone;
        private GridColumn sale_email;
        private LayoutControlItem layoutControlItem5;
        private ucPicture pictureEdit1;
        private LayoutControlItem layoutControlItem6;
        private TextEdit cust_shippzipTextEdit;
        private LookUpEdit cust_taxtypeLookUpEdit;
        private TextEdit cust_shippareaTextEdit;
        private MemoEdit cust_shippaddressTextEdit;
        private LayoutControlItem cust_shippaddress;
        private LayoutControlItem cust_taxtype;
        private LayoutControlItem cust_previousBalance;
        private LayoutControlItem cust_shipparea;
        private LayoutControlItem cust_shipzip;
        private LayoutControlItem cust_shipcountry;
        private TextEdit textEdit1;
        private LayoutControlGroup TransactionsTabPage;
        private LayoutControlItem layoutControlItem25;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup4;
        private TextEdit cust_intcodeTextEdit;
        private LayoutControlItem layoutControlItem14;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlGroup layoutControlGroup2;
        private EmptySpaceItem emptySpaceItem9;
        private EmptySpaceItem emptySpaceItem10;
        private ToggleSwitch cust_afmgsisToggleSwitch;
        private SimpleButton customer_downloadgsis;
        private ucDateRange ucDateRange1;
        private LayoutControlItem layoutControlItem1;
        private GridColumn taxa_area;
        private GridColumn taxa_enabled;
        private CustomFields_UI_Customer customFields_UI_Customer1;
        private LayoutControlItem layoutControlItem3;
        private ButtonEdit cust_afmTextEdit;
        private GridColumn gc_seriesname;
        private LayoutControlGroup layoutControlGroup5;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlGroup layoutControlGroup7;
        private LayoutControlGroup layoutControlGroup8;
        private EmptySpaceItem emptySpaceItem1;
        private LookUpEdit lue_cntr_code_dispatch;
        private LayoutControlItem cust_afmgsis;
        private LayoutControlItem layoutControlItem2;
        private LookUpEdit lue_branch;
        private LayoutControlItem lci_branch_id;
        private GridColumn invoicename;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit rih_invoicename;
        private ucToggleOptionItem ucToggleOptionItem1;
        private LayoutControlItem layoutControlItem4;
        private EmptySpaceItem emptySpaceItem3;
        private LookUpEdit lue_sendmethod;
        private LayoutControlItem lci_sendmethod;
        private GridLookUpEdit gle_aaht;
        private GridView gridView2;
        private LayoutControlItem lci_aaht;
        private SpinEdit cust_previousBalanceTextEdit;
        private ComboBoxEdit comboBoxEdit1;
        private LayoutControlItem lci_cust_type;
        private LookUpEdit lue_cust_type;

        public override DaltaVio.PageType PageType { get { return DaltaVio.PageType.DETAIL; } }

        /// <summary>
        /// Snapshot of Metadata.MandatoryControls, taken at the end of the main constructor, after
        /// the purchases side has relaxed the non-basic mandatory fields, so it holds the reduced
        /// set for purchases.
        /// </summary>
        Control[] Mandatories = null;

        /// <summary>
        /// Customer handed over by a parent frmEditCustomer; when it lists DisableCustomerTypes,
        /// the matching choices of the individual/company radio group are disabled.
        /// </summary>
        tornevo.Core.ORM.Model.Customer initialcustomer = null;

        /// <summary>
        /// Filled by BindFormControls through its ref parameter, so after the main constructor runs
        /// it is the source that all the editors are bound to.
        /// </summary>
        BindingSource customersBindingSource = null;

        /// <summary>
        /// Created in the main constructor and given Metadata, so it is only usable once Metadata
        /// exists.
        /// </summary>
        EditorHelper EditorHelper = null;

        decimal sum = 0m;

        CustomerTypeEnum? isindividual = null;

        bool GsisRequestInProgress = false;

        bool test_autorun_once = false;

        bool invoicesloaded = false;

        bool include_cancelled = true;

        private IContainer components = null;

        /// <summary>
        /// Only runs the designer setup and styles the GSIS download button; unlike the
        /// three-argument constructor it binds no data, creates no Metadata and registers no event
        /// handlers.
        /// </summary>
        public CustomerForm()
        {
            InitializeComponent();

            customer_downloadgsis.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            // In DevExpress appearances a BackColor takes effect only when UseBackColor is set, so
            // both lines are needed for the skin's primary fill colour to show.
            customer_downloadgsis.Appearance.Options.UseBackColor = true;

            layoutControlItem1.Enabled = true;
        }

        /// <summary>
        /// Chains to the main constructor with no parent form, so initialcustomer stays null and no
        /// customer type is disabled.
        /// </summary>
        public CustomerForm(tornevo.Core.ActivityEnum activity, int code) : this(activity, code, null)
        {
          
        }

        /// <summary>
        /// Replaces the caller's BindingSource with a new one owned by the components container and
        /// wires every data-bound editor to a column of the Customers schema. The caller's field is
        /// overwritten through ref.
        /// </summary>
        public override void BindFormControls(ref BindingSource source)
        {
            InitInProgress();

            // Any source the caller passed in is discarded here; the new instance is disposed
            // together with components.
            source = new BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)source).BeginInit();

            // The query text is built with default(int), so its WHERE clause reads [cust_code] =
            // 0; the call loads the Customers columns into the source so that the bindings below
            // have named properties to attach to.
            MetaData.SchemaFromQuery(ref source, false, @"
SELECT    * 
FROM      [Customers]
WHERE     [cust_code] = " + default(int).ToString());

            // Each binding ties an editor's EditValue to one column, with formatting enabled. The
            // column names must match the schema loaded above. The send-method lookup is tied to
            // cust_agreedigital, and lue_cntr_code_dispatch is wired later through
            // CountryEditor.Init instead of here.
            lue_sendmethod.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_agreedigital", true));
            this.cust_firstnameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_firstname", true));
            this.cust_lastnameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_lastname", true));
            this.cust_commercialTitleTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_commercialTitle", true));
            this.cust_occupationTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_occupation", true));
            this.cust_nameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_name", true));
            this.cust_activitycodeTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_activitycode", true));
            this.cust_addressTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_address", true));
            this.cust_areaTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_area", true));
            this.cust_zipTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_zip", true));
            this.cntr_codeComboBoxEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cntr_code", true));
            this.cust_phone1TextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_phone1", true));
            this.cust_emailTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_email", true));
            this.cust_websiteTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_website", true));
            this.cust_faxTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_fax", true));
            this.cust_atnumberTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_atnumber", true));
            this.cust_amkaTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_amka", true));
            this.cust_taxtypeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_taxtype", true));
            this.cust_shippaddressTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_shippaddress", true));
            this.cust_shippareaTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_shipparea", true));
            this.cust_shippzipTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_shippzip", true));
            this.cust_commentsMemoEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_comments", true));
            this.cust_isindividualRadioGroup.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_isindividual", true));
            this.taxa_codeLookUpEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "taxa_code", true));
            this.cust_afmTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_afm", true));
            this.lue_branch.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", source, "cust_branch_id", true));

            ((System.ComponentModel.ISupportInitialize)source).EndInit();
        }

        /// <summary>
        /// The main constructor. The order of its steps matters: the editors must exist before
        /// binding, Activity is set before Metadata is created, and the mandatory relaxation runs
        /// before the Mandatories snapshot.
        /// </summary>
        public CustomerForm(tornevo.Core.ActivityEnum activity, int code, Form parentform)
        {
            // An empty activity (Main's New customer) is the sales side, as the contacts list makes a
            // new contact when no side is chosen.
            if (activity == tornevo.Core.ActivityEnum.Activity_Empty) activity = tornevo.Core.ActivityEnum.Sales;
            // The designer controls must exist before BindFormControls adds bindings to them.
            InitializeComponent();

            BindFormControls(ref this.customersBindingSource);

            // bind the tax authority lookup
            this.taxa_codeLookUpEdit.Properties.DataSource = tornevo.Core.Data.TaxAuthorities.Where(p => p.Visible).OrderByDescending(p => p.Enabled).ThenBy(p => p.IntCode).ToList();
            this.taxa_codeLookUpEdit.Properties.DisplayMember = "Name";
            this.taxa_codeLookUpEdit.Properties.ValueMember = "Code";
            // The editor shows Name but stores Code, and the user cannot clear it to null.
            this.taxa_codeLookUpEdit.Properties.AllowNullInput = DefaultBoolean.False;

            // set up data grid properties
            this.t_CustomersDebitGridControl.Tag = MetaData.AppendString(this.t_CustomersDebitGridControl.Tag, "nofindpanel");
            this.salesPersonsGridView.Tag = MetaData.AppendString(this.salesPersonsGridView.Tag, GridRowButtonsEnum.deletebutton.ToString());

            this.tabbedControlGroup1.SelectedPageChanged += tabbedControlGroup1_SelectedPageChanged;

            this.Activity = activity;            

            // setup include cancelled invoices
            ucToggleOptionItem1.Tag += " nosave ";
            var opt = tornevo.Core.Configuration.options.GetItem(tornevo.Core.ORM.Model.OptItems.Reports_IncludeCancelledInvoices);
            ucToggleOptionItem1.Init(opt);

            // Applies the configured option once now. The ValueChanged handler is attached only
            // afterwards, so later user toggles re-run the same method.
            IncludeCancelledInvoices();

            ucToggleOptionItem1.ValueChanged += (o, e) => IncludeCancelledInvoices();

            // create the metadata
            Metadata = new MetaData(this, parentform);
            Metadata.DetailGridViews.Add(new KeyValuePair<string, GridView>("sale_code", this.salesPersonsGridView));
            // The code passed by the caller selects which customer record Metadata works on; the
            // activity travels to detail rows through DetailRowArguments.
            Metadata.SelectedCode = code;
            Metadata.DetailRowArguments = new object[] { activity };

            // Registers the transactions grid as a detail grid keyed on invi_code, next to the
            // contacts grid keyed on sale_code.
            Metadata.DetailGridViews.Add(new KeyValuePair<string, GridView>("invi_code", this.gridView1));

            HasFixedSize = false;
            Metadata.EditForm = typeof(CustomerForm);

            // Since Activity_Empty was already mapped to Sales, only the other activities get the
            // purchases title and empty-tile text.
            TitlePrefix = activity == tornevo.Core.ActivityEnum.Sales ? Resource1.Customer : Resource1.Customer_Purchases;
            EmptyTile = activity == tornevo.Core.ActivityEnum.Sales ? Resource1.NewCustomer : Resource1.NewCustomer_Purchases;

            // add the additional buttons to the form
            Metadata.ApplyDefaultFormButtons("delete", "line", "save", "edit", "export");

            // Each button lookup is null-checked, since GetButtonByName may find nothing. Delete
            // stays off the grid and is enabled through CheckCustomerInternalForDelete.
            FormButton btndelete = Metadata.GetButtonByName("Delete");
            if (btndelete != null)
            {
                btndelete.ShowOnGrid = false;
                btndelete.methodenabled = CheckCustomerInternalForDelete;
            }
            
            FormButton btnedit = Metadata.GetButtonByName("Edit");
            if (btnedit != null)
            {
                // Edit appears only on grid rows, not on the top bar, and runs EditInvoice after
                // its own action.
                btnedit.ShowOnGrid = true;
                btnedit.HideOnTopBar = true;
                btnedit.postevent = EditInvoice;
            }


            // The async click lambda is awaited inside the handler; the second lambda decides
            // whether the button is enabled.
            FormButton btnsmartpaste = Metadata.BindRibbonButton("smartpaste", async (item) => await SmartPasteClicked(item), (item) => SmartPasteEnabled(item));

            FormButton btndigitalclientcreate = Metadata.BindRibbonButton("digitalclientcreate", (item) => DigitalClientCreateClicked(item), (item) => DigitalClientEnabled(item));

            // A filter on the taxa_code column is matched against both the authority name and its
            // IntCode.
            Metadata.MultipleFilters = new Dictionary<string, List<string>>()
            {
                { "taxa_code", new List<string> (new string [] { "taxa_name", "taxa_intcode" })}
            };

            CountryEditor.Init(this.lue_cntr_code_dispatch, nameof(Customer.DispatchCountryCode));
            DXLookup.BindEnum<EntityTypeEnum>(lue_cust_type);

            // if we just did a cust_afmTextEdit.Focus(), this would trigger validating before the textbox is even initialized, causing mayhem later with the layout 
            this.cust_afmTextEdit.Select(); 

            this.gridView1.CustomRowCellEdit += gridView1_CustomRowCellEdit;
            // The transactions grid keeps its own order, and users cannot sort or filter it; the
            // date range below is its filter.
            this.gridView1.OptionsCustomization.AllowSort = gridView1.OptionsCustomization.AllowFilter = false;

            // Editing the name, first name or last name each runs TitleChanged.
            this.cust_nameTextEdit.EditValueChanged += TitleChanged;
            this.cust_firstnameTextEdit.EditValueChanged += TitleChanged;
            this.cust_lastnameTextEdit.EditValueChanged += TitleChanged;

            this.cust_afmTextEdit.Validating += cust_afmTextEdit_Validating;

            this.taxa_codeLookUpEdit.CustomDisplayText += taxa_codeLookUpEdit_CustomDisplayText;

            this.cust_isindividualRadioGroup.SelectedIndexChanged += cust_isindividualRadioGroup_SelectedIndexChanged;

            this.salesPersonsGridView.InitNewRow += salesPersonsGridView_InitNewRow;

            // These four editors stay mandatory on the purchases side; any other editor tagged
            // mandatory in the main group is relaxed below.
            List<string> customerBasicMandatories = new List<string>()
            {
                nameof(cust_nameTextEdit),
                nameof(cust_firstnameTextEdit),
                nameof(cust_lastnameTextEdit),
                nameof(cust_afmTextEdit),
            };

            // not all items are mandatory
            if (activity == tornevo.Core.ActivityEnum.Purchases)
            {
                // Only the direct children of layoutControlGroup3 are examined; subgroups fail the
                // LayoutControlItem test and their items are left as they are.
                foreach (var item in layoutControlGroup3.Items)
                {
                    if (item is LayoutControlItem) 
                    {
                        Control control = (item as LayoutControlItem).Control;
                        // Matches "mandatory" as a substring of the Tag text. For example, a
                        // tagged cust_emailTextEdit is made optional, while a tagged
                        // cust_afmTextEdit is kept because it is in the basic list.
                        if (control != null && control.Tag != null && control.Tag.ToString().Contains("mandatory") && !customerBasicMandatories.Contains(control.Name))
                            Metadata.SetMandatory(control, false);
                    }
                }
            }

            if (parentform is DX.Forms.frmEditCustomer)
            {
                initialcustomer = (parentform as DX.Forms.frmEditCustomer).contact;
            }

            if(initialcustomer != null && initialcustomer.DisableCustomerTypes != null)
            {
                // Each disabled type is looked up by its int value among the radio group's items,
                // and that choice is greyed out.
                initialcustomer.DisableCustomerTypes.ForEach(p => this.cust_isindividualRadioGroup.Properties.Items.GetItemByValue((int)p).Enabled = false);
            }

            // This must run after the purchases relaxation above; otherwise the snapshot would
            // still include the relaxed controls.
            Mandatories = Metadata.MandatoryControls.ToArray();

            gridView1.CustomSummaryCalculate += gridView1_CustomSummaryCalculate;

            Metadata.PrintableCompositeLink.CreateReportHeaderArea += PrintableComponentLink_CreateReportHeaderArea;

            ucDateRange1.DateEditorsVisible = true;
            ucDateRange1.Module = this;
            ucDateRange1.UpdateData(new List<ITimeValue>());
            ucDateRange1.Start = ucDateRange1.GetDateTimeValueStart;
            // The end of the range is clamped to today. If the range would end after
            // Configuration.Now, End becomes the last second of the current day, midnight plus one
            // day minus one second.
            ucDateRange1.End = ucDateRange1.GetDateTimeValueEnd <= Configuration.Now ? ucDateRange1.GetDateTimeValueEnd : Configuration.Now.Date.Add(TimeSpan.FromDays(1)).Subtract(TimeSpan.FromSeconds(1));

            // The date editors are filled only when the range produced a value, so a missing start
            // or end leaves its editor unchanged.
            if(ucDateRange1.Start.HasValue)
                ucDateRange1.DateEditStart = ucDateRange1.Start.Value;

            if(ucDateRange1.End.HasValue)
                ucDateRange1.DateEditEnd = ucDateRange1.End.Value;

            // bind date changing filters
            this.ucDateRange1.DatesChanged += ucDateRange1_DatesChanged;

            ucDateRange1.Enabled = true;

            layoutControlItem1.Enabled = true;

            FilterCriteriaManager = new DevExpress.MailClient.Win.FilterCriteriaManager(gridView1)
            {
                DontApplyFiltersOnView = true
            };

            // Ties the date range to the tcud_date column of the transactions grid.
            FilterCriteriaManager.AdducDateRange(ucDateRange1, gridView1.Columns["tcud_date"], null);

            pictureEdit1.IsModifiedChanged += pictureEdit1_IsModifiedChanged;

            pictureEdit1.SetCommonEmptyImage = true;

            // EditorHelper depends on Metadata, so it must be created after the Metadata block
            // above.
            EditorHelper = new EditorHelper();
            EditorHelper.MetaData = Metadata;
            this.InitProvider();

            // The customers' custom fields: their tab shows them, with the new / edit field buttons on its header.
            FinanceTabPage.Visibility = layoutControlItem3.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            layoutControlItem3.TextVisible = false;
            customFields_UI_Customer1.SetEnableNewAction(o => true);
            customFields_UI_Customer1.SetEnableEditAction(o => true);
            // The custom-field buttons are placed on the header of the FinanceTabPage group, and
            // both actions are always enabled.
            customFields_UI_Customer1.SetButtonActions(FinanceTabPage);

            // The handler is detached while the toggle is loaded from the cust_afmgsis auto
            // option, so loading the default does not run it, and is attached again afterwards.
            this.cust_afmgsisToggleSwitch.EditValueChanged -= cust_afmgsisToggleSwitch_EditValueChanged;
            this.cust_afmgsisToggleSwitch.EditValue = Configuration.options.opt_auto_afmgsis;
            this.cust_afmgsisToggleSwitch.EditValueChanged += cust_afmgsisToggleSwitch_EditValueChanged;

            this.InitAAHTList();

            lue_branch.Properties.ShowHeader = true;
            DXLookup.BindLookupEdit<CodeCaptionPair>(this.lue_branch, tornevo.Core.PersistentData.ObjectLists.Branches);
            // If the binding left no branch, the first known branch code is used; with no branches
            // at all, ?. keeps the value null.
            if (this.lue_branch.EditValue == null) this.lue_branch.EditValue = tornevo.Core.PersistentData.ObjectLists.Branches.FirstOrDefault()?.Code;
        }

        /// <summary>
        /// The transactions tab is always excluded, along with any exclusions the caller passes in.
        /// All other arguments go unchanged to AttachToUserControlInner.
        /// </summary>
        public void AttachToUserControl<TBehavior>(IEnumerable<IComponent> excludedItems = null, bool includeLayoutControls = true, bool includeGridControls = false, bool forceDetach = false) where TBehavior : DevExpress.Utils.Behaviors.Behavior
        {
            List<IComponent> comps = new List<IComponent>() { this.TransactionsTabPage };
            if (excludedItems != null)
                comps.AddRange(excludedItems);

            base.AttachToUserControlInner<TBehavior>(comps, includeLayoutControls, includeGridControls, forceDetach);
        }

        private void DigitalClientCreateClicked(DevExpress.XtraBars.BarButtonItem item)
        {
            // Opens the digital-client creation form for the customer currently shown, passing 0
            // as the first argument.
            DCLClientControlBase.ShowCreateClientForm<Customer>(0, Current_ORMObject);
        }

        /// <summary>
        /// Checks run before the input box opens: a ValidateSmartPaste error takes priority, then a
        /// disabled form is refused. Either error is shown in a dialog and nothing is pasted.
        /// </summary>
        private async Task SmartPasteClicked(DevExpress.XtraBars.BarButtonItem item)
        {
            ResultItem error = null;
            var res_val = ValidateSmartPaste();
            if (res_val != null)
                error = res_val;
            else if (Metadata.IsDisabled)
                error = new ResultItem("Form is not editable", MessageVisibility.ShowAllButtons);

            if (error != null)
            {
                Configuration.Out.ShowDialog(error);
                return;
            }

            // Smart paste works on the whole main layout control, so it can reach every editor
            // placed in it.
            await DX.Controls.DXLayout.AILayoutControlIntegration.InputBoxForSmartPaste(this, this.layoutControl1);
        }

        /// <summary>
        /// Enabled exactly when the form is editable, the same rule that SmartPasteClicked enforces
        /// again on click.
        /// </summary>
        private bool SmartPasteEnabled(DevExpress.XtraBars.BarButtonItem item)
        {
            if (!Metadata.IsDisabled)
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same rule as SmartPasteEnabled: the digital-client button is available only
        /// while Metadata is not disabled.
        /// </summary>
        private bool DigitalClientEnabled(DevExpress.XtraBars.BarButtonItem item)
        {
            if (!Metadata.IsDisabled)
                return true;

            return false;
        }
    }
}
