/*
 * Holds the state of a partial invoice-detail user control: it works out the invoice's voucher
 * type, whether the invoice counts as final, running per-line totals and payment amounts, and
 * declares the DevExpress editors, grid columns and layout items it shows. VoucherType is looked
 * up on first read from invoice_type and then cached. IsFinalStatus combines flst_code with the
 * loaded ORM object's manual-final flag, and IsFinal adds the row's manual flag. Field
 * initializers run before either constructor body, so STEP_INVOICES_FINAL and the empty lists
 * exist before InitializeComponent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using tornevo.Core;
using tornevo.Core.ORM;
using System.Data.Common;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DaltaVio;
using DevExpress.XtraBars;
using Microsoft.VisualBasic;
using DaltaVio.DX;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DaltaVio
{
    public partial class InvoiceForm : MyUserControlInvoice, IUCExtension, System.ComponentModel.ISupportInitializeNotification, System.ComponentModel.ISupportInitialize
    {
        /// <summary>
        /// Returns 0 when Metadata is null, so a caller cannot tell a missing Metadata from a
        /// selected code of 0.
        /// </summary>
        private int SelectedCode
        {
            get => Metadata?.SelectedCode ?? 0;
        }

        /// <summary>
        /// Always DETAIL, whatever invoice is loaded or what state it is in.
        /// </summary>
        public override PageType PageType
        {
            get { return PageType.DETAIL; }
        }
        /// <summary>
        /// Lazily resolved: the first read calls GetVoucherType(invoice_type) and stores the result
        /// in vouchertype, and later reads return that stored object. If invoice_type changes after
        /// the first read, the stale type is returned unless vouchertype is reset to null.
        /// </summary>
        public tornevo.Core.ORM.Model.VoucherType VoucherType
        {
            get
            {
                // The null test does two jobs. It triggers the first lookup, and it also means a
                // null lookup result is never cached, so each later read repeats the lookup until
                // one succeeds.
                if (vouchertype == null) vouchertype = PersistentData.ObjectLists.GetVoucherType(invoice_type);
                return vouchertype;
            }
        }
        /// <summary>
        /// Backing field for VoucherType. Null means not yet resolved, or resolved to nothing.
        /// </summary>
        tornevo.Core.ORM.Model.VoucherType vouchertype = null;
        /// <summary>
        /// Shorthand for invoicesBindingSource. Because it is read on every access, it follows the
        /// field if the field is reassigned.
        /// </summary>
        private BindingSource invbs { get => invoicesBindingSource; }


        public int invoice_taxtype;
        /// <summary>
        /// Compared with STEP_INVOICES_FINAL in IsFinalStatus. When it equals that key, the invoice
        /// is final regardless of the ORM object.
        /// </summary>
        public int flst_code;
        /// <summary>
        /// Starts as an empty list rather than null, so it can be read or appended to right after
        /// construction. As a List, it allows the same enum value twice.
        /// </summary>
        public List<tornevo.Core.ORM.Model.VoucherCopiesEnum> VoucherCopies = new List<tornevo.Core.ORM.Model.VoucherCopiesEnum>();
        /// <summary>
        /// The key passed to the voucher-type lookup. It is read only on the first VoucherType
        /// access.
        /// </summary>
        public int invoice_type;

        /// <summary>
        /// Resolved once per instance, in the field initializer before the constructor body runs.
        /// It does a reverse lookup from the FlowSteps value to its key, and the result is compared
        /// with flst_code.
        /// </summary>
        private int STEP_INVOICES_FINAL = tornevo.Core.Configuration2.data.FlowSteps.GetKeyFromValue("STEP_INVOICES_FINAL");
        /// <summary>
        /// The literal 0 converts implicitly to any enum type, so this starts at the enum's zero
        /// value even if no named member has that value.
        /// </summary>
        private ActivityEnum Activity_CounterPart = 0;

        private Dictionary<string, object> owner;
        private BindingSource invoicesBindingSource;
        private int invi_type_relative;
        private tornevo.Core.ORM.Model.myDATA.InvoicesDocDataObject invdocdataobj;
        /// <summary>
        /// A two-level map: a bool selects an inner dictionary keyed by int, which holds
        /// T_TaxCredit entries.
        /// </summary>
        private Dictionary<bool, Dictionary<int, tornevo.Core.ORM.Model.T_TaxCredit>> rfpa_credit;
        /// <summary>
        /// Same shape as rfpa_credit, kept in a separate map.
        /// </summary>
        private Dictionary<bool, Dictionary<int, tornevo.Core.ORM.Model.T_TaxCredit>> rfpa_credit_extra;
        /// <summary>
        /// Reads the configuration options on every access rather than keeping a copy, so a change
        /// to the options is seen on the next read.
        /// </summary>
        private decimal opt_dtax { get { return tornevo.Core.Configuration.options.opt_dtax; } }
        /// <summary>
        /// Nullable, so "no category configured" is kept apart from any numeric category. Like
        /// opt_dtax, it is read live from the options.
        /// </summary>
        private int? opt_withheldcategory { get { return tornevo.Core.Configuration.options.opt_withheldcategory; } }
        /// <summary>
        /// Starts null.
        /// </summary>
        private FormButton editcustomer_fm = null;
        private DevExpress.XtraEditors.DateEdit invi_dateDateEdit;
        private BindingSource invoiceItemsBindingSource;
        private DevExpress.XtraEditors.MemoEdit invi_billtoTextEdit;
        private DevExpress.XtraEditors.MemoEdit invi_shiptoTextEdit;
        private DevExpress.XtraEditors.MemoEdit invi_notesTextEdit;
        private BindingSource customersBindingSource;
        private BindingSource itemsBindingSource;
        private Helpers.CustomGridView invoiceItemsGridView;
        private GridColumn colinvt_code;
        private GridColumn colinvi_code;
        private GridColumn colinvt_quantity;
        private GridColumn colitem_code;
        private GridColumn colinvt_uvalue;
        private GridColumn colinvt_tax;
        private GridColumn colinvt_total;
        /// <summary>
        /// Declared as RepositoryItemSpinEdit despite its name, so code that uses it gets spin-edit
        /// behaviour and API.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemTextEditCurrency;
        /// <summary>
        /// Public, so code outside this class can reach the printing system directly.
        /// </summary>
        public DevExpress.XtraPrinting.PrintingSystem printingSystem1;
        private DevExpress.XtraPrinting.PrintableComponentLink printableComponentLink1;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private DevExpress.XtraEditors.TextEdit textEdit1;
        private DevExpress.XtraEditors.SpinEdit spinEdit1;
        private DevExpress.XtraEditors.DateEdit dateEdit1;
        private RadioButton radioButton1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private RadioButton radioButton2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private DevExpress.XtraEditors.SpinEdit spinEdit2;
        private DevExpress.XtraEditors.TextEdit textEdit2;
        private BindingSource invoicesCustomersBindingSource;
        private GridColumn colinvt_discount;
        private DevExpress.XtraEditors.LookUpEdit invi_taxtypeLookUpEdit;
        private BindingSource taxTypesListOfValuesBindingSource3;
        private DevExpress.XtraEditors.TextEdit invi_intcodeTextEdit;
        private DevExpress.XtraEditors.TextEdit invi_totalafterdtaxTextEdit;
        private DevExpress.XtraEditors.TextEdit invi_dtax_amountTextEdit;
        private DevExpress.XtraEditors.TextEdit total_before_discountTextEdit;
        private DevExpress.XtraEditors.TextEdit total_discountTextEdit;
        private DevExpress.XtraEditors.TextEdit total_taxTextEdit;
        private DevExpress.XtraEditors.TextEdit net_totalTextEdit;
        private GridColumn colinvt_net;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItem_invt_desc;
        private BindingSource invoicePaymentsBindingSource;
        private DevExpress.XtraEditors.PopupContainerControl pmethodsContainerControl;
        private DevExpress.XtraGrid.GridControl pmethodsGridControl;
        private DX.Helpers.MyGridView pmethods_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colipay_code;
        private DevExpress.XtraGrid.Columns.GridColumn colinvi_code1;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_amount;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_type;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_number;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_card_notranche;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_cache_date;
        private DevExpress.XtraGrid.Columns.GridColumn ipay_cache_bank;
        private DevExpress.XtraEditors.Repository.PersistentRepository persistentRepository1;
        /// <summary>
        /// Also a RepositoryItemSpinEdit, not a text edit, whatever its name suggests.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemTextEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit ipay_typeLookUpEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colipay_visible;
        /// <summary>
        /// Typed as ComboBoxEdit although named like a text edit.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit invi_manualTextEdit;
        /// <summary>
        /// Read from the invi_manual column of the invoices binding source's current row on every
        /// access. It therefore changes when the current row or that column's value changes.
        /// </summary>
        public bool Manual
        {
            get
            {
                return invbs.GetDataRowValue<bool>("invi_manual");
            }
        }
        private Helpers.RepositoryItemCustomGridLookUpEdit itemsGridLookUpEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView repositoryItemGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn item_codename;
        private DevExpress.XtraGrid.Columns.GridColumn item_desc;
        private DevExpress.XtraGrid.Columns.GridColumn item_unitvalue;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit banksLookUpEdit;
        private BindingSource banksBindingSource;
        /// <summary>
        /// Public, so other classes can reach the items grid control.
        /// </summary>
        public Helpers.CustomGridControl invoiceItemsGridControl;
        private BindingSource salesPersonsBindingSource;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit1;
        /// <summary>
        /// A GridLookUpEdit despite its name. Its dropdown view is invi_salesGridView, with the
        /// intcode and name columns declared below.
        /// </summary>
        private DevExpress.XtraEditors.GridLookUpEdit invi_salespersonTextEdit;
        private DevExpress.XtraGrid.Views.Grid.GridView invi_salesGridView;
        private DevExpress.XtraGrid.Columns.GridColumn colsale_intcode;
        private DevExpress.XtraGrid.Columns.GridColumn colsale_name;
        /// <summary>
        /// Protected, so derived controls can read or toggle it.
        /// </summary>
        protected DevExpress.XtraEditors.CheckEdit apply_dtax;
        /// <summary>
        /// Public, so code outside the class can read the invoice total editor.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit invi_totalTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraPrinting.PrintingSystem printingSystem2;
        private GridColumn colinvt_desc;
        /// <summary>
        /// Declared as a plain RepositoryItemMemoEdit even though its name suggests another editor
        /// type.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoExEdit1;
        private DevExpress.XtraEditors.SpinEdit invi_dtaxSpinEdit;
        /// <summary>
        /// Public popup editor. pmethodsContainerControl and its grid are declared above with the
        /// payment-method columns.
        /// </summary>
        public DevExpress.XtraEditors.PopupContainerEdit pmethodsanalysisTextEdit;
        private DevExpress.XtraEditors.CheckEdit totaltax_manualCheckEdit;
        private DevExpress.XtraEditors.CheckEdit net_manualCheckEdit;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem li_vouvhertype_name;
        private DevExpress.XtraLayout.LayoutControlItem cust_code;
        private DevExpress.XtraLayout.LayoutControlItem invi_taxtype;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem __invi_intcode;
        private DevExpress.XtraLayout.LayoutControlItem invi_date;
        private DevExpress.XtraLayout.LayoutControlItem invi_salesperson;
        private DevExpress.XtraLayout.LayoutControlItem invi_relative;
        private DevExpress.XtraLayout.LayoutControlItem invi_billto;
        private DevExpress.XtraLayout.LayoutControlItem invi_shipto;
        private DevExpress.XtraLayout.LayoutControlItem invoiceformbasicgrid;
        private DevExpress.XtraLayout.LayoutControlItem pmethodsanalysis;
        private DevExpress.XtraLayout.LayoutControlItem total_before_discount;
        private DevExpress.XtraLayout.LayoutControlItem total_discount;
        private DevExpress.XtraLayout.LayoutControlItem net_total;
        private DevExpress.XtraLayout.LayoutControlItem total_tax;
        private DevExpress.XtraLayout.LayoutControlItem invi_total;
        private DevExpress.XtraLayout.LayoutControlItem lci_totaltax_manual;
        private DevExpress.XtraLayout.LayoutControlItem lci_net_manual;
        private DevExpress.XtraLayout.LayoutControlItem invi_dtax_amount;
        private DevExpress.XtraLayout.LayoutControlItem invi_dtax;
        private DevExpress.XtraLayout.LayoutControlItem __apply_dtax;
        private DevExpress.XtraLayout.LayoutControlItem invi_totalafterdtax;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private Helpers.LabelIconControl flst_codeLabel;
        private Helpers.LabelIconControl label1;
        private Helpers.LabelIconControl label2;
        private Helpers.LabelIconControl label3;
        private Helpers.LabelIconControl label4;
        private Helpers.LabelIconControl label5;
        /// <summary>
        /// Starts null.
        /// </summary>
        private FormButton fb_sendinvoices = null;
        private DevExpress.XtraEditors.TextEdit customerDebtTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem customerDebt;
        private DevExpress.XtraLayout.EmptySpaceItem empty_discount;
        private DevExpress.XtraLayout.EmptySpaceItem empty_totals_bottom_left;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        /// <summary>
        /// Starts null, as does re_withoutextra below.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit re_withextra = null;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit re_withoutextra = null;
        /// <summary>
        /// A HyperLinkEdit despite its name.
        /// </summary>
        private DevExpress.XtraEditors.HyperLinkEdit invi_relativePopupContainerEdit;
        private DevExpress.XtraEditors.LabelControl lcFinalStatus;
        private DevExpress.XtraLayout.LayoutControlItem lciFinalStatus;
        private DevExpress.XtraEditors.LabelControl lcSign;
        private DevExpress.XtraLayout.LayoutControlItem lciSign;
        private DevExpress.XtraLayout.LayoutControlGroup lcgBottomControls;
        private DevExpress.XtraLayout.LayoutControlGroup lcgAddresses;
        private DevExpress.XtraGrid.Columns.GridColumn colinvt_quantity_dec;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit4;
        private DevExpress.XtraGrid.Columns.GridColumn item_fpa;
        /// <summary>
        /// True if either condition holds. For example, when flst_code equals STEP_INVOICES_FINAL
        /// the result is true and Current_ORMObject is never examined. When it does not, the result
        /// depends on IsFinalManual, and it is false when Current_ORMObject is null.
        /// </summary>
        private bool IsFinalStatus
        {
            get
            {
                // The null check comes before the member access, so the property is usable before
                // any ORM object is loaded.
                return flst_code == STEP_INVOICES_FINAL ||
                        (Current_ORMObject != null && Current_ORMObject.IsFinalManual);
            }
        }
        /// <summary>
        /// Widens IsFinalStatus with the Manual flag. Because || short-circuits, the binding-source
        /// read in Manual happens only when IsFinalStatus is false.
        /// </summary>
        private bool IsFinal
        {
            get
            {
                return IsFinalStatus || Manual;
            }
        }
        private DevExpress.XtraLayout.EmptySpaceItem emptyspace_abovegrid;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;

        /// <summary>
        /// Read from the configuration on every access, not cached in the instance.
        /// </summary>
        private int OwnerCountry
        {
            get
            {
                return tornevo.Core.Configuration.OptionsOwnerCountryCode;
            }
        }

        /// <summary>
        /// Another RepositoryItemSpinEdit. Its name sets it apart from
        /// repositoryItemTextEditCurrency.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemTextEditCurrencyFiveDigits;
        private DevExpress.XtraGrid.Columns.GridColumn PaymentPosStatus;

        #region B2G MyData

        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.LookUpEdit lue_shippingpurpose;
        private DevExpress.XtraEditors.TimeEdit timeEdit1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraEditors.TimeEdit timeEdit2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DaltaVio.DX.Controls.CustomFields_UI_Invoice customFields_UI_Invoice1;
        private DevExpress.XtraEditors.SearchLookUpEdit cust_codeGridLookup;
        private DevExpress.XtraGrid.Views.Grid.GridView searchLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riic_cust_statusbygsis;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn item_ggpsid;
        private GridColumn colinvt_umeasurement;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit rlue_unitmeasurement;
        /// <summary>
        /// Starts null. b2g_caption_edit below is the caption string kept alongside it.
        /// </summary>
        private FormButton fb_b2gdetails = null;
        /// <summary>
        /// A fixed caption held in a field rather than inline, so one value can be reused wherever
        /// that caption is set.
        /// </summary>
        private string b2g_caption_edit = "Στοιχεία B2G";

        #endregion
        private DevExpress.XtraEditors.DropDownButton ddb_templatenotes;
        private DevExpress.XtraBars.PopupMenu menu_templatenotes;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_customfieldspanel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem invi_notes;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        #region VAT195
        private DevExpress.XtraLayout.LayoutControlGroup lcg_header_left;
        private GridColumn colinvt_withheldCategory;
        private GridColumn colinvt_withheldAmount;
        private GridColumn col_extra;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private GridColumn colinvt_feesAmount;
        private GridColumn colinvt_feesPercentCategory;
        private GridColumn colinvt_otherTaxesAmount;
        private GridColumn colinvt_otherTaxesPercentCategory;
        private GridColumn colinvt_stampDutyPercentCategory;
        private GridColumn colinvt_deductionsAmount;
        private DevExpress.XtraEditors.TextEdit te_totalextraamounts;
        private DevExpress.XtraLayout.LayoutControlItem lci_extraamounts;
        private DevExpress.XtraEditors.TreeListLookUpEdit tle_withheldcategory;
        private DevExpress.XtraTreeList.TreeList treeListLookUpEdit1TreeList;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withhleld_name;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_value;
        private GridColumn colinvt_withheldamount_final;
        private GridColumn colinvt_extraamount_final;
        private DevExpress.XtraEditors.LookUpEdit lue_series;
        /// <summary>
        /// C# allows non-ASCII identifiers, so this layout item really is declared and referenced
        /// under this name.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControlItem Σειρά;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlc_withheld_mydatacode;
        private DevExpress.XtraEditors.LookUpEdit lue_cntr_code_dispatch;
        private DevExpress.XtraLayout.LayoutControlItem li_dispatchcountry;
        private TextEdit te_totaldeductionsamount;
        private DevExpress.XtraLayout.LayoutControlItem lci_deductionsamount;
        private GridColumn colivt_vatexemptioncategory;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_mydata;
        private DevExpress.XtraEditors.TextEdit te_totalextraamounts_vat;
        private DevExpress.XtraLayout.LayoutControlItem lci_extraamounts_vat;
        private GridColumn colinvt_extraamounttotalvat;
        #endregion
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit customer_afm_be;
        private DevExpress.XtraLayout.LayoutControlItem li_countryforvat;
        private DevExpress.XtraLayout.EmptySpaceItem emptyspace_placeholder_totals;
        private DevExpress.XtraEditors.LookUpEdit lue_countryvat;
        private DevExpress.XtraEditors.TextEdit te_totalafterdtax_customer;
        private DevExpress.XtraLayout.LayoutControlItem lci_totalafterdtax_customer;
        private GridColumn colinvt_deductionsAmount_forcustomer;
        private GridColumn colinvt_withheldAmount_forcustomer;
        private GridColumn colinvt_stampDutyAmount;
        private GridColumn colinvt_valuesign;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit check_valuesign;
        private DevExpress.XtraLayout.LayoutControlItem li_deviationtype;
        private DevExpress.XtraEditors.TextEdit te_vouchertype_name;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraEditors.LookUpEdit lue_cust_branch_id;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        /// <summary>
        /// Starts empty. As a list of pairs rather than a dictionary, it allows the same string key
        /// more than once and keeps insertion order.
        /// </summary>
        private List<KeyValuePair<string, long>> fk_versions = new List<KeyValuePair<string, long>>();
        private DevExpress.XtraEditors.LabelControl lc_emailsent;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraEditors.LookUpEdit rg_transbyrecipient;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_header_right;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_header_middle;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraLayout.LayoutControlItem lci_mydata_status;
        private DevExpress.XtraEditors.ButtonEdit me_mydata_status;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private GridColumn inventory_quantity;
        private GridColumn colinvt_novat195;
        private DevExpress.XtraEditors.Repository.RepositoryItemToggleSwitch repositoryItemToggleSwitch1;
        private GridColumn colinvt_cpvcode;
        private GridColumn inventory_status;
        /// <summary>
        /// A control type from the application's own DX.Controls namespace, placed by the layout
        /// item li_reverseDeliveryNote.
        /// </summary>
        private DaltaVio.DX.Controls.OptionalDropdown od_reverseDeliveryNote;
        private DevExpress.XtraLayout.LayoutControlItem li_reverseDeliveryNote;
        private DevExpress.XtraEditors.CheckEdit ce_isDeliveryNote;
        private DevExpress.XtraLayout.LayoutControlItem li_isDeliveryNote;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraEditors.DateEdit dt_dispatch_date;
        private DevExpress.XtraLayout.LayoutControlItem lc_dispatch_date;
        private DevExpress.XtraEditors.SearchLookUpEdit otherEntity_codeGridLookup;
        private DevExpress.XtraEditors.TextEdit te_otherentity_fullname;
        private DevExpress.XtraEditors.MemoEdit te_otherentity_fulladdress;
        private DevExpress.XtraLayout.TabbedControlGroup tcg_customfields_otherentity;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_tab_customfields;
        private DevExpress.XtraLayout.LayoutControlGroup lcg_tab_otherentity;
        private DevExpress.XtraLayout.LayoutControlItem lci_otherentity_code;
        private DevExpress.XtraLayout.LayoutControlItem lci_otherentity_fullname;
        private DevExpress.XtraLayout.LayoutControlItem lci_otherentity_fulladdress;
        private DevExpress.XtraGrid.Views.Grid.GridView otherEntityLookupView;
        private DevExpress.XtraGrid.Columns.GridColumn otherEntityCol_code;
        private DevExpress.XtraGrid.Columns.GridColumn otherEntityCol_name;

        /// <summary>
        /// Starts as the literal "*" rather than null or empty, so it is non-null from
        /// construction.
        /// </summary>
        private string next_intcode = "*";
        /// <summary>
        /// Starts false, as does test_autorun_once below.
        /// </summary>
        private bool Disabled_VersionIncompatible = false;
        private bool test_autorun_once = false;
        /// <summary>
        /// Starts null, so readers must allow for null until it is assigned.
        /// </summary>
        private string invoicesign = null;
        /// <summary>
        /// Nullable, so "no handle" is distinct from every int value, including the negative
        /// handles DevExpress grids use for special rows.
        /// </summary>
        private int? newrowhandle = null;
        /// <summary>
        /// Running totals start at zero. Decimal keeps currency amounts in base ten, so sums such
        /// as 0.1 plus 0.2 come out exactly 0.3.
        /// </summary>
        private decimal totalquantity = 0;
        private decimal sum_lines_withheldamount = 0;
        /// <summary>
        /// The paired "forcustomer" fields keep a separate sum from their base fields, so the two
        /// totals can differ.
        /// </summary>
        private decimal sum_lines_withheldamountforcustomer = 0;
        private decimal sum_lines_feesamount = 0;
        private decimal sum_lines_othertaxesamount = 0;
        private decimal sum_lines_stampdutyamount = 0;
        private decimal sum_lines_stampdutyamountforcustomer = 0;
        private decimal sum_lines_deductionsamount = 0;
        private decimal sum_lines_deductionsamountforcustomer = 0;
        /// <summary>
        /// Starts at zero, as does total below.
        /// </summary>
        private decimal total_tax_extra = 0;
        private decimal total = 0;
        /// <summary>
        /// Nullable for the same reason as newrowhandle, but used for the payments grid.
        /// </summary>
        private int? newrowhandle_payments = null;
        /// <summary>
        /// Public and created empty. Because Dictionary keys are unique, Add with an existing key
        /// throws, while the indexer overwrites the earlier amount.
        /// </summary>
        public Dictionary<int, decimal> payments = new Dictionary<int, decimal>();
        /// <summary>
        /// Starts at zero.
        /// </summary>
        private decimal total_payments_amount = 0;
        /// <summary>
        /// Starts null.
        /// </summary>
        private tornevo.Core.ORM.Model.myDATA.ProviderAttribute actualMydataProvider = null;
        /// <summary>
        /// Starts null rather than as an empty array, so code reading it must check for null before
        /// using Length or iterating.
        /// </summary>
        private tornevo.Core.ORM.Model.myDATA.ProviderAttribute[] allAllowedMyDataProviders = null;
        /// <summary>
        /// Typed object and holds a boxed int 0, so comparisons with it need Equals. On object, ==
        /// compares references, and two separately boxed 0 values are not the same reference.
        /// </summary>
        private object lastcust = 0;
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool ignoredtaxchecks = false;
        /// <summary>
        /// Stays null unless assigned, so any disposal of it has to allow for null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Calls the base constructor first and then InitializeComponent. The control fields
        /// declared above stay null until InitializeComponent has run.
        /// </summary>
        public InvoiceForm() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the two-argument constructor with null as the second argument, and adds no
        /// logic of its own.
        /// </summary>
        public InvoiceForm(tornevo.Core.ORM.Model.Invoice invoice) : this(invoice, null) { }
    }
}
