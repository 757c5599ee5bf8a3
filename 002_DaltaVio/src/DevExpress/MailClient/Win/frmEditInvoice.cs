/*
 * Builds the modal editor for one invoice. The constructor embeds an InvoiceForm control in the
 * layout in place of a placeholder, after checks on read-only mode, the voucher type and the
 * myDATA rule; a failed check leaves DialogResult as Abort and nothing is embedded. The OK,
 * "create new" and "copy" commands all run the embedded control's save-and-close routine. Only
 * when that succeeds do they set DialogResult to OK, and the last two also raise a public flag.
 * OnClosing re-reads the saved row into ChangedInvoice, so the caller can read the result and the
 * flags after the dialog closes.
 */
using DaltaVio;
using DaltaVio.DX.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Reports;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using Resource1 = DaltaVio.Resource1;

namespace DevExpress.MailClient.Win {
    /// <summary>
    /// Ribbon dialog that hosts the invoice editing control. Callers tell apart Abort (the editor
    /// was never built), Cancel and OK through DialogResult, then read ChangedInvoice and the
    /// create_* flags.
    /// </summary>
    public class frmEditInvoice : MyRibbonForm {
        /// <summary>
        /// Backing delegate for the SaveMessage event; RaiseSaveMessage invokes it.
        /// </summary>
        private EventHandler onSaveMessage;

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl;
        private DevExpress.XtraBars.Ribbon.ApplicationMenu applicationMenu;
        private DevExpress.XtraBars.Ribbon.RibbonStatusBar statusBar;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup1;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup2;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup3;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup4;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup5;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup6;
        private DevExpress.XtraBars.BarButtonGroup barButtonGroup7;
        private DevExpress.XtraBars.BarButtonItem recordBarItem;
        private DevExpress.XtraBars.BarButtonItem saveBarItem;
        private DevExpress.XtraBars.BarButtonItem deleteBarItem;
        private DevExpress.XtraBars.BarButtonItem copiesBarItem;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton sbOK;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraBars.BarButtonItem bbEditCustomer;
        private DevExpress.XtraBars.BarButtonItem bbnewcustomer;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup contactsPageGroup;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage1;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup5;
        private DevExpress.XtraBars.BarButtonItem bbiNewItem;
        private DevExpress.XtraBars.BarButtonItem bbiCancelInvoice;
        private DevExpress.XtraBars.BarButtonItem bbiCreditInvoice;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup relativePageGroup;
        private BarButtonItem sendButtonItem;
        private BarButtonItem bbnewcustomerpurchases;
        private BarButtonItem barButtonItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private BarButtonItem bbiReportView;
        private BarButtonItem bb_copyinvoice;
        private BarButtonItem bb_createnew;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private BarButtonItem bi_sendmydata;
        /// <summary>
        /// Layout placeholder that fills the area above the buttons; the constructor swaps it for
        /// the InvoiceForm control at the same spot.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem invoiceformspace;
        private BarButtonItem bbi_linktoprovider;
        DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup1;

        /// <summary>
        /// Filled in OnClosing from the stored row when the control reports a saved code above
        /// zero, and null otherwise.
        /// </summary>
        public Invoice ChangedInvoice = null;
        /// <summary>
        /// Stays null when the constructor stops early, which is why the Load handler uses
        /// null-conditional access.
        /// </summary>
        public MyUserControl<Invoice> myc = null;
        /// <summary>
        /// Among the shown handlers, only bb_createnew_ItemClick sets create_new and only
        /// bb_copyinvoice_ItemClick sets create_copy, each after a successful save. The caller
        /// reads them after an OK result.
        /// </summary>
        public bool create_new= false;
        public bool create_copy = false;
        public bool create_cancel = false;
        public bool create_credit = false;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Designer constructor: nothing is embedded, and the result defaults to Cancel.
        /// </summary>
        public frmEditInvoice() {
            InitializeComponent();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Editor constructor. The args pairs become a dictionary, and for a new invoice the
        /// "invi_type" entry picks the voucher type.
        /// </summary>
        public frmEditInvoice(Invoice invoice,  DevExpress.Utils.Menu.IDXMenuManager menuManager, params KeyValuePair<string, object>[] args) {
            InitializeComponent();
            Owner = FormUtils.GetTopForm();      
            Shown += FrmEditInvoice_Shown;
            Load += FrmEditInvoice_Load;
            // A read-only invoice stops construction here: the message is shown and the result
            // stays Abort.
            ResultItem _ri = CommonAPI_core.CheckForReadonlyMode<Invoice>(invoice);
           
            if(_ri != null) {
                Out.RestoreApp();           
                Out.ShowDialog(_ri, "", OutChoices.OK, true, new TimeSpan());
                DialogResult = DialogResult.Abort;
                return;
            }
            // Report storage for invoice reports is set up before the control is created, so the
            // report viewer opened later finds it registered.
            ReportsApi.reportStorage = new ORMReportStorage(ReportTypeEnum.Invoice, null);
            DevExpress.XtraReports.Extensions.ReportStorageExtension.RegisterExtensionGlobal((ORMReportStorage)_Configuration.reportStorage);

            Dictionary<string, object> argsd = null;
            // Each pair is copied into argsd. A repeated key makes Dictionary.Add throw.
            if(args!= null && args.Length > 0) {
                argsd = new Dictionary<string, object>();
                if(args.Length>0) {
                    foreach(KeyValuePair<string, object> item in args) {
                        object arg = item;
                        if(arg is KeyValuePair<string, object>) {
                            var _arg = (KeyValuePair<string, object>)arg;
                            argsd.Add(_arg.Key, _arg.Value);                            
                        }                        
                    }
                }             
            }
            
            // A code of -1 marks an invoice that has not been stored yet; only then are the
            // voucher type and myDATA checks run.
            if(invoice.Code == -1) {                
                if(argsd == null)
                    argsd = new Dictionary<string, object>();
                // Without a caller-supplied type, the invoice's own VoucherTypeLval is used.
                if(!argsd.ContainsKey("invi_type")) {
                    argsd.Add("invi_type", "");
                    argsd["invi_type"] = invoice.VoucherTypeLval;
                }
               
                // The unboxing cast needs an int. A caller value of any other type throws
                // InvalidCastException.
                int invi_type=(int)argsd["invi_type"];

                VoucherDetail vd = ObjectLists.GetVoucherDetail(invi_type);
                // Voucher types whose main grid lists items need at least one allowed item.
                // Otherwise the form aborts with an error.
                if (vd.MainGrid == tornevo.Core.ORM.Model.VoucherGrids.Items) {
                    Item[] items = tornevo.Core.API.Items.GetAllAllowedInvoiceTypeItems(invoice.IsSales, invi_type, true);
                    if(items==null || items.Length<1) {
                        Out.ShowError(Resource1.NoItemsForInvoiceType);
                        DialogResult = DialogResult.Abort;
                        return;
                    }
                }
                if(invoice.DocumentType == tornevo.Core.ORM.Model.DocumentTypeEnum.Invoices) {
                    tornevo.Core.API.Invoices.SetRequiredTaxType(invoice);
                }
                if(vd.MyDataInvoiceType != null) {                    
                    tornevo.Core.ORM.Model.myDATA.RuleEnum _rule = ObjectLists_MyData.GetRule(vd.MyDataInvoiceType.Value, tornevo.Core.ORM.Model.myDATA.EntityEnum.InvoicesDoc);
                    // When the myDATA rule for this type at the InvoicesDoc level is M, creating
                    // it here is refused with an error and Abort.
                    if(_rule == tornevo.Core.ORM.Model.myDATA.RuleEnum.M) {
                        Out.ShowError(tornevo.Core.API.Resource1.InvoiceEdit_CreateInvoiceOnlyFromInitial);
                        DialogResult = DialogResult.Abort;
                        return;
                    }
                }
            }
      
            // Read-only mode is checked again before the control is built. A non-null result
            // leaves Abort without embedding anything.
            ResultItem ri = CommonAPI_core.CheckForReadonlyMode<Invoice>(invoice);
            if(ri != null) {               
                    this.DialogResult = DialogResult.Abort;
            } else {
                // Purchase-side counterparts get the purchase captions on the two contact buttons.
                if(!invoice.CounterPartIsSales) {
                    this.bbnewcustomer.Caption = Resource1.NewCustomer_Purchases;
                    this.bbEditCustomer.Caption = Resource1.EditCustomer_Purchases;
                }
                // BeginUpdate/EndUpdate batch the insert of the control and the removal of the
                // placeholder into one layout pass.
                this.layoutControl1.BeginUpdate();
                myc = new InvoiceForm(invoice, this);
                // The control is inserted on top of the placeholder, which is then removed, so the
                // control takes over its space.
                var _item = this.layoutControl1.AddItem("", this.myc, invoiceformspace, DevExpress.XtraLayout.Utils.InsertType.Top);
                this.layoutControl1.Remove(invoiceformspace, true);
                _item.TextVisible = false;
                this.layoutControl1.EndUpdate();
                // Cancel is the default outcome; only a successful save sets OK.
                this.DialogResult = DialogResult.Cancel;
                // Adds culture-name items to the far-aligned report group; the report viewer
                // handler refreshes their checked state.
                culturenamebaritem_creator = new CultureNameBarItemCreator(this.Ribbon, this.ribbonPageGroup5);
                this.FormClosed += frmEditInvoice_FormClosed;
            }
        }

        /// <summary>
        /// The ribbon items (by Tag) call the invoice's commands (record, save, send to myDATA, B2G status, ...).
        /// </summary>
        private void FrmEditInvoice_Load(object sender, EventArgs e) {
            FormUtils.LogFormStatus(this, "Load");
            // Ribbon items are prepared at Load, once the ribbon and the embedded control exist.
            myc?.Metadata?.PrepareBarItems();
        }

        private void FrmEditInvoice_Shown(object sender, EventArgs e) {
            FormUtils.LogFormStatus(this, "Shown");
        }     
        
        private void frmEditInvoice_FormClosed(object sender, FormClosedEventArgs e) {
        }
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);
            // A code above zero means the control holds a stored invoice. Its row is read back
            // from the local database so ChangedInvoice shows the persisted state.
            if (this.myc.Metadata.SelectedCode > 0) {
                var dict = Configuration.conn.SelectLocalRecord("Invoices", "invi_code = " + this.myc.Metadata.SelectedCode.ToString());
                if(dict != null) {
                    ChangedInvoice = new Invoice(dict);
                    // The draft warning is shown only when the row has a boolean invi_visible set
                    // to true and the invoice is neither manual nor final.
                    if(!ChangedInvoice.Manual && !ChangedInvoice.IsFinal && dict.ContainsKey("invi_visible") && dict["invi_visible"] is bool && ((bool)dict["invi_visible"] == true)) {
                        Out.LoadingApp();
                        Out.ShowWarning(Resource1.Invoice_Is_Only_A_Draft);                     
                    }
                }
            }            
        }
        /// <summary>
        /// Called when the control needs saving.
        /// </summary>
        public event EventHandler SaveMessage {
            add {
                this.onSaveMessage += value;
            }
            remove {
                this.onSaveMessage -= value;
            }
        }

        /// <summary>
        /// Raises the SaveMessage event.
        /// </summary>
        protected internal virtual void RaiseSaveMessage() {
            // Invokes the handlers only when at least one is attached; with none, nothing happens.
            if(this.onSaveMessage != null)
                this.onSaveMessage(this, System.EventArgs.Empty);
        }

        private void sbOK_Click(object sender, EventArgs e) {
            // The save routine returns false when saving fails, and the dialog then stays open.
            if(myc.Metadata.toolsaveclosedetail_Click(null, null))
                DialogResult = DialogResult.OK;
        }
        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Bound to bbiReportView. It stops if the customer check fails or if saving everything
            // fails, so the report settings viewer only opens on a saved invoice.
            if (!InvoiceForm.CheckForCustomerAFM(this.myc.Current_ORMObject))
                return;
            if (!this.myc.SaveAll())
                return;            
            using(frmReportSettingsViewer reportSettings = new frmReportSettingsViewer(this.myc.Current_ORMObject)) {
                reportSettings.PlaceFormCenter(null, _Program.mainFormNew, 9, 9, false, new Size(1024, 805));
                reportSettings.ShowDialog(this);
            }
            // The viewer may change culture settings, so the culture items' checked state is
            // refreshed after it closes.
            culturenamebaritem_creator.UpdateCheckedState();            
        }
        private void bb_createnew_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                // Saves and closes with OK, and marks create_new so the caller can start another
                // invoice.
                if(myc.Metadata.toolsaveclosedetail_Click(null, null)) {
                    DialogResult = DialogResult.OK;
                    this.create_new = true;
                }
        }
        private void bb_copyinvoice_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
                // Same as create-new, except it marks create_copy.
                if(myc.Metadata.toolsaveclosedetail_Click(null, null)) {
                    DialogResult = DialogResult.OK;
                    this.create_copy = true;
                }
        }

        /// <summary>
        /// Created in the editor constructor; it stays null after an early abort or with the
        /// designer constructor.
        /// </summary>
        private CultureNameBarItemCreator culturenamebaritem_creator=null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only when called from Dispose, not from the
            // finalizer.
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEditInvoice));
            this.ribbonControl = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonGroup1 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup4 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup5 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup6 = new DevExpress.XtraBars.BarButtonGroup();
            this.barButtonGroup7 = new DevExpress.XtraBars.BarButtonGroup();
            this.recordBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.copiesBarItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbEditCustomer = new DevExpress.XtraBars.BarButtonItem();
            this.bbnewcustomer = new DevExpress.XtraBars.BarButtonItem();
            this.bbiNewItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCancelInvoice = new DevExpress.XtraBars.BarButtonItem();
            this.bbiCreditInvoice = new DevExpress.XtraBars.BarButtonItem();
            this.sendButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.bbnewcustomerpurchases = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem3 = new DevExpress.XtraBars.BarButtonItem();
            this.bbiReportView = new DevExpress.XtraBars.BarButtonItem();
            this.bb_copyinvoice = new DevExpress.XtraBars.BarButtonItem();
            this.bb_createnew = new DevExpress.XtraBars.BarButtonItem();
            this.bi_sendmydata = new DevExpress.XtraBars.BarButtonItem();
            this.bbi_linktoprovider = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage1 = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup5 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonPageGroup1 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.contactsPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.relativePageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.statusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            this.applicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.sbOK = new DevExpress.XtraEditors.SimpleButton();
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.invoiceformspace = new DevExpress.XtraLayout.EmptySpaceItem();
            this.bbi_b2gstatus = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceformspace)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl
            // 
            resources.ApplyResources(this.ribbonControl, "ribbonControl");
            this.ribbonControl.DrawGroupCaptions = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl.ExpandCollapseItem.Id = 0;
            this.ribbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl.ExpandCollapseItem,
            this.barButtonGroup1,
            this.barButtonGroup2,
            this.barButtonGroup3,
            this.barButtonGroup4,
            this.barButtonGroup5,
            this.barButtonGroup6,
            this.barButtonGroup7,
            this.recordBarItem,
            this.saveBarItem,
            this.deleteBarItem,
            this.copiesBarItem,
            this.bbEditCustomer,
            this.bbnewcustomer,
            this.bbiNewItem,
            this.bbiCancelInvoice,
            this.bbiCreditInvoice,
            this.sendButtonItem,
            this.bbnewcustomerpurchases,
            this.barButtonItem3,
            this.bbiReportView,
            this.bb_copyinvoice,
            this.bb_createnew,
            this.bi_sendmydata,
            this.bbi_linktoprovider,
            this.bbi_b2gstatus});
            this.ribbonControl.MaxItemId = 184;
            this.ribbonControl.Name = "ribbonControl";
            this.ribbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage1});
            this.ribbonControl.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonControlStyle.Office365;
            this.ribbonControl.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl.StatusBar = this.statusBar;
            // 
            // barButtonGroup1
            // 
            this.barButtonGroup1.Id = 10;
            this.barButtonGroup1.Name = "barButtonGroup1";
            this.barButtonGroup1.Tag = "{97BBE334-159B-44d9-A168-0411957565E8}";
            // 
            // barButtonGroup2
            // 
            this.barButtonGroup2.Id = 11;
            this.barButtonGroup2.Name = "barButtonGroup2";
            this.barButtonGroup2.Tag = "{433DA7F0-03E2-4650-9DB5-66DD92D16E39}";
            // 
            // barButtonGroup3
            // 
            this.barButtonGroup3.Id = 12;
            this.barButtonGroup3.Name = "barButtonGroup3";
            this.barButtonGroup3.Tag = "{DF8C5334-EDE3-47c9-A42C-FE9A9247E180}";
            // 
            // barButtonGroup4
            // 
            this.barButtonGroup4.Id = 13;
            this.barButtonGroup4.Name = "barButtonGroup4";
            this.barButtonGroup4.Tag = "{0B3A7A43-3079-4ce0-83A8-3789F5F6DC9F}";
            // 
            // barButtonGroup5
            // 
            this.barButtonGroup5.Id = 14;
            this.barButtonGroup5.Name = "barButtonGroup5";
            this.barButtonGroup5.Tag = "{4747D5AB-2BEB-4ea6-9A1D-8E4FB36F1B40}";
            // 
            // barButtonGroup6
            // 
            this.barButtonGroup6.Id = 15;
            this.barButtonGroup6.Name = "barButtonGroup6";
            this.barButtonGroup6.Tag = "{8E89E775-996E-49a0-AADA-DE338E34732E}";
            // 
            // barButtonGroup7
            // 
            this.barButtonGroup7.Id = 16;
            this.barButtonGroup7.Name = "barButtonGroup7";
            this.barButtonGroup7.Tag = "{9A8DEAD8-3890-4857-A395-EC625FD02217}";
            // 
            // recordBarItem
            // 
            resources.ApplyResources(this.recordBarItem, "recordBarItem");
            this.recordBarItem.Id = 150;
            this.recordBarItem.ImageOptions.ImageUri.Uri = "checkbox;Office2013";
            this.recordBarItem.Name = "recordBarItem";
            this.recordBarItem.Tag = "record";
            // 
            // saveBarItem
            // 
            resources.ApplyResources(this.saveBarItem, "saveBarItem");
            this.saveBarItem.Id = 151;
            this.saveBarItem.ImageOptions.ImageUri.Uri = "Save;Office2013";
            this.saveBarItem.Name = "saveBarItem";
            this.saveBarItem.Tag = "save";
            // 
            // deleteBarItem
            // 
            resources.ApplyResources(this.deleteBarItem, "deleteBarItem");
            this.deleteBarItem.Id = 152;
            this.deleteBarItem.ImageOptions.ImageUri.Uri = "delete;Office2013";
            this.deleteBarItem.Name = "deleteBarItem";
            this.deleteBarItem.Tag = "delete";
            // 
            // copiesBarItem
            // 
            resources.ApplyResources(this.copiesBarItem, "copiesBarItem");
            this.copiesBarItem.Id = 153;
            this.copiesBarItem.ImageOptions.ImageUri.Uri = "print;Office2013";
            this.copiesBarItem.Name = "copiesBarItem";
            this.copiesBarItem.Tag = "OriginalCopy";
            // 
            // bbEditCustomer
            // 
            resources.ApplyResources(this.bbEditCustomer, "bbEditCustomer");
            this.bbEditCustomer.Id = 156;
            this.bbEditCustomer.ImageOptions.ImageUri.Uri = "EditContact;Office2013";
            this.bbEditCustomer.Name = "bbEditCustomer";
            this.bbEditCustomer.Tag = "editcontact";
            // 
            // bbnewcustomer
            // 
            resources.ApplyResources(this.bbnewcustomer, "bbnewcustomer");
            this.bbnewcustomer.Id = 157;
            this.bbnewcustomer.ImageOptions.ImageUri.Uri = "NewContact;Office2013";
            this.bbnewcustomer.Name = "bbnewcustomer";
            this.bbnewcustomer.Tag = "newcontact";
            // 
            // bbiNewItem
            // 
            resources.ApplyResources(this.bbiNewItem, "bbiNewItem");
            this.bbiNewItem.Id = 158;
            this.bbiNewItem.ImageOptions.ImageUri.Uri = "NewTask;Office2013";
            this.bbiNewItem.Name = "bbiNewItem";
            this.bbiNewItem.Tag = "newitem";
            // 
            // bbiCancelInvoice
            // 
            resources.ApplyResources(this.bbiCancelInvoice, "bbiCancelInvoice");
            this.bbiCancelInvoice.Id = 160;
            this.bbiCancelInvoice.ImageOptions.ImageUri.Uri = "cancel;Office2013";
            this.bbiCancelInvoice.Name = "bbiCancelInvoice";
            this.bbiCancelInvoice.Tag = "cancelinvoice";
            this.bbiCancelInvoice.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // bbiCreditInvoice
            // 
            resources.ApplyResources(this.bbiCreditInvoice, "bbiCreditInvoice");
            this.bbiCreditInvoice.Id = 161;
            this.bbiCreditInvoice.ImageOptions.ImageUri.Uri = "cards;Office2013";
            this.bbiCreditInvoice.Name = "bbiCreditInvoice";
            this.bbiCreditInvoice.Tag = "creditinvoice";
            this.bbiCreditInvoice.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // sendButtonItem
            // 
            resources.ApplyResources(this.sendButtonItem, "sendButtonItem");
            this.sendButtonItem.Id = 162;
            this.sendButtonItem.ImageOptions.ImageUri.Uri = "emailtemplate;Office2013";
            this.sendButtonItem.Name = "sendButtonItem";
            this.sendButtonItem.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)(DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large));
            this.sendButtonItem.Tag = "SendEmail";
            // 
            // bbnewcustomerpurchases
            // 
            resources.ApplyResources(this.bbnewcustomerpurchases, "bbnewcustomerpurchases");
            this.bbnewcustomerpurchases.Id = 163;
            this.bbnewcustomerpurchases.Name = "bbnewcustomerpurchases";
            // 
            // barButtonItem3
            // 
            resources.ApplyResources(this.barButtonItem3, "barButtonItem3");
            this.barButtonItem3.Id = 164;
            this.barButtonItem3.Name = "barButtonItem3";
            // 
            // bbiReportView
            // 
            resources.ApplyResources(this.bbiReportView, "bbiReportView");
            this.bbiReportView.Id = 176;
            this.bbiReportView.ImageOptions.ImageUri.Uri = "design;Office2013";
            this.bbiReportView.Name = "bbiReportView";
            this.bbiReportView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem1_ItemClick);
            // 
            // bb_copyinvoice
            // 
            resources.ApplyResources(this.bb_copyinvoice, "bb_copyinvoice");
            this.bb_copyinvoice.Id = 179;
            this.bb_copyinvoice.ImageOptions.ImageUri.Uri = "copy;Office2013";
            this.bb_copyinvoice.Name = "bb_copyinvoice";
            this.bb_copyinvoice.Tag = "createcopy";
            this.bb_copyinvoice.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb_copyinvoice_ItemClick);
            // 
            // bb_createnew
            // 
            resources.ApplyResources(this.bb_createnew, "bb_createnew");
            this.bb_createnew.Id = 180;
            this.bb_createnew.ImageOptions.ImageUri.Uri = "template;Office2013";
            this.bb_createnew.Name = "bb_createnew";
            this.bb_createnew.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bb_createnew_ItemClick);
            // 
            // bi_sendmydata
            // 
            resources.ApplyResources(this.bi_sendmydata, "bi_sendmydata");
            this.bi_sendmydata.Id = 181;
            this.bi_sendmydata.ImageOptions.ImageUri.Uri = "snap/finishmerge";
            this.bi_sendmydata.Name = "bi_sendmydata";
            this.bi_sendmydata.Tag = "sendmydata";
            // 
            // bbi_linktoprovider
            // 
            resources.ApplyResources(this.bbi_linktoprovider, "bbi_linktoprovider");
            this.bbi_linktoprovider.Id = 182;
            this.bbi_linktoprovider.ImageOptions.ImageUri.Uri = "pdf%20viewer/openfromweb;Svg";
            this.bbi_linktoprovider.Name = "bbi_linktoprovider";
            this.bbi_linktoprovider.Tag = "linktoprovider";
            // 
            // ribbonPage1
            // 
            this.ribbonPage1.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonPageGroup3,
            this.ribbonPageGroup5,
            this.ribbonPageGroup1,
            this.contactsPageGroup,
            this.relativePageGroup});
            this.ribbonPage1.Name = "ribbonPage1";
            resources.ApplyResources(this.ribbonPage1, "ribbonPage1");
            // 
            // ribbonPageGroup3
            // 
            this.ribbonPageGroup3.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup3.ItemLinks.Add(this.recordBarItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.saveBarItem);
            this.ribbonPageGroup3.ItemLinks.Add(this.deleteBarItem);
            this.ribbonPageGroup3.Name = "ribbonPageGroup3";
            resources.ApplyResources(this.ribbonPageGroup3, "ribbonPageGroup3");
            // 
            // ribbonPageGroup5
            // 
            this.ribbonPageGroup5.Alignment = DevExpress.XtraBars.Ribbon.RibbonPageGroupAlignment.Far;
            this.ribbonPageGroup5.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonPageGroup5.ItemLinks.Add(this.bbiReportView, true);
            this.ribbonPageGroup5.Name = "ribbonPageGroup5";
            resources.ApplyResources(this.ribbonPageGroup5, "ribbonPageGroup5");
            // 
            // ribbonPageGroup1
            // 
            this.ribbonPageGroup1.ItemLinks.Add(this.bi_sendmydata);
            this.ribbonPageGroup1.ItemLinks.Add(this.bbi_linktoprovider);
            this.ribbonPageGroup1.ItemLinks.Add(this.bbi_b2gstatus);
            this.ribbonPageGroup1.ItemLinks.Add(this.copiesBarItem, true);
            this.ribbonPageGroup1.ItemLinks.Add(this.sendButtonItem);
            this.ribbonPageGroup1.Name = "ribbonPageGroup1";
            resources.ApplyResources(this.ribbonPageGroup1, "ribbonPageGroup1");
            // 
            // contactsPageGroup
            // 
            this.contactsPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.contactsPageGroup.ItemLinks.Add(this.bbnewcustomer, true);
            this.contactsPageGroup.ItemLinks.Add(this.bbEditCustomer);
            this.contactsPageGroup.ItemLinks.Add(this.bbiNewItem, true);
            this.contactsPageGroup.Name = "contactsPageGroup";
            resources.ApplyResources(this.contactsPageGroup, "contactsPageGroup");
            // 
            // relativePageGroup
            // 
            this.relativePageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
            this.relativePageGroup.ItemLinks.Add(this.bbiCancelInvoice);
            this.relativePageGroup.ItemLinks.Add(this.bbiCreditInvoice);
            this.relativePageGroup.ItemLinks.Add(this.bb_createnew);
            this.relativePageGroup.ItemLinks.Add(this.bb_copyinvoice);
            this.relativePageGroup.Name = "relativePageGroup";
            resources.ApplyResources(this.relativePageGroup, "relativePageGroup");
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.Ribbon = this.ribbonControl;
            // 
            // applicationMenu
            // 
            this.applicationMenu.Name = "applicationMenu";
            this.applicationMenu.Ribbon = this.ribbonControl;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.sbOK);
            this.layoutControl1.Controls.Add(this.sbCancel);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(768, 395, 997, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // sbOK
            // 
            this.sbOK.Appearance.BackColor = DevExpress.LookAndFeel.DXSkinColors.FillColors.Primary;
            this.sbOK.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.sbOK, "sbOK");
            this.sbOK.Name = "sbOK";
            this.sbOK.StyleController = this.layoutControl1;
            this.sbOK.Click += new System.EventHandler(this.sbOK_Click);
            // 
            // sbCancel
            // 
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.sbCancel, "sbCancel");
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.StyleController = this.layoutControl1;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.emptySpaceItem3,
            this.emptySpaceItem2,
            this.invoiceformspace});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(1180, 604);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem1, "emptySpaceItem1");
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 557);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(104, 24);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(832, 43);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.sbCancel;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(1036, 557);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(100, 43);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(100, 43);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 5);
            this.layoutControlItem2.Size = new System.Drawing.Size(100, 43);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.sbOK;
            resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
            this.layoutControlItem3.Location = new System.Drawing.Point(832, 557);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(164, 43);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(164, 43);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 5);
            this.layoutControlItem3.Size = new System.Drawing.Size(164, 43);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(996, 557);
            this.emptySpaceItem3.MaxSize = new System.Drawing.Size(40, 43);
            this.emptySpaceItem3.MinSize = new System.Drawing.Size(40, 43);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(40, 43);
            this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(1136, 557);
            this.emptySpaceItem2.MaxSize = new System.Drawing.Size(40, 43);
            this.emptySpaceItem2.MinSize = new System.Drawing.Size(40, 43);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(40, 43);
            this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // invoiceformspace
            // 
            this.invoiceformspace.AllowHotTrack = false;
            this.invoiceformspace.Location = new System.Drawing.Point(0, 0);
            this.invoiceformspace.Name = "invoiceformspace";
            this.invoiceformspace.Size = new System.Drawing.Size(1176, 557);
            this.invoiceformspace.TextSize = new System.Drawing.Size(0, 0);
            // 
            // bbi_b2gstatus
            // 
            this.bbi_b2gstatus.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.bbi_b2gstatus, "bbi_b2gstatus");
            this.bbi_b2gstatus.Id = 183;
            this.bbi_b2gstatus.ImageOptions.ImageUri.Uri = "SvgImages/Icon Builder/Business_Bank";
            this.bbi_b2gstatus.Name = "bbi_b2gstatus";
            this.bbi_b2gstatus.Tag = "b2gstatus";
            // 
            // frmEditInvoice
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.sbCancel;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.ribbonControl);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("frmEditInvoice.IconOptions.Icon")));
            this.KeyPreview = true;
            this.Name = "frmEditInvoice";
            this.Ribbon = this.ribbonControl;
            this.StatusBar = this.statusBar;
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceformspace)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// The B2G status ribbon button, created and tagged "b2gstatus" in InitializeComponent; its
        /// caption allows HTML text.
        /// </summary>
        private BarButtonItem bbi_b2gstatus;
        #endregion
    }
}
