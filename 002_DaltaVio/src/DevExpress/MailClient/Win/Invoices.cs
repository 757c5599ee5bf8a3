/*
 * Shows invoices in a grouped, read-only grid, previews the focused invoice as a report in a
 * right-hand panel, and offers ribbon actions to create, edit, copy, cancel, credit, transform,
 * print and email them. Rows arrive through RecordsDataChanged from the tree control that sends
 * them; it sets the grid's data source and fills the date range timeline. Focus changes go through
 * UpdateCurrentRecord, which sets CurrentInvoice, reloads the preview and updates the delete
 * state. On its first run ShowModule builds the metadata, buttons, filters and menus, and it reads
 * the ribbon field that InitModule sets. EditInvoice runs the edit form, then reloads the tree and
 * refocuses the changed record.
 */
using DaltaVio;
using DaltaVio.DX.Controls;
using DaltaVio.DX.Forms;
using DaltaVio.DX.Helpers;
using DaltaVio.DX.Modules;
using DaltaVio.ORM;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout.Utils;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace DevExpress.MailClient.Win {
    public partial class Invoices : BaseModuleInvoice {
        public override string ModuleName { get { return DaltaVio.Properties.Resources.InvoicesName; } }
        #region Fields
        /// <summary>
        /// Created on the first show that finds the grid's find panel, then reused; the CloseSearch
        /// button calls it.
        /// </summary>
        FindControlManager findControlManager = null;
        /// <summary>
        /// Voucher type from the last RecordsDataChanged call, cast to int there to decide whether
        /// the timeline counts sales or purchases.
        /// </summary>
        object invoicetype = null;
        /// <summary>
        /// The tree that last raised RecordsDataChanged; null until the first data arrives, and
        /// both reload methods skip the tree while it is null.
        /// </summary>
        ucInvoicesTree uctree = null;
        /// <summary>
        /// Saved by HideModule and restored by ShowModule through FocusRow; its starting value 0
        /// makes the first show focus the top row.
        /// </summary>
        int focusedRowHandle = 0;
        /// <summary>
        /// Backing field of CurrentInvoice; GetSelectedInvoices, RaiseEnablePreview and the delete
        /// check read the field directly.
        /// </summary>
        tornevo.Core.ORM.Model.Invoice currentInvoice;
        /// <summary>
        /// While true, UpdateCurrentRecord returns without changing CurrentInvoice or the preview;
        /// HideModule sets it, and ShowModule and the first-load timer clear it.
        /// </summary>
        bool lockUpdateCurrentMessage = false;
        /// <summary>
        /// Read by GridView1_CustomRowFilter; only IncludeCancelledInvoices changes it, from the
        /// HideCancelledInvoices option.
        /// </summary>
        bool include_cancelled = true;
        /// <summary>
        /// Transformations of the two dispatch kinds, filtered once per instance. Their NewVT
        /// values become the items of the DA transform menu, and AllowTrans compares each selected
        /// invoice's type with their InitVT.
        /// </summary>
        tornevo.Core.API.TransformationDetails[] TransFromDA = tornevo.Core.API.VoucherTypes.Transformations.Where(x => x.Kind == RelationInvoiceEnum.InvoicePreparationDocument_GoodsDispatchNotice || x.Kind == RelationInvoiceEnum.DeltioApostolis_Timologio).ToArray();
        /// <summary>
        /// This array and the next two each hold the transformations of one kind; AllowTrans and
        /// the Trans methods take them, and only the first entry's NewVT is used as the target.
        /// </summary>
        tornevo.Core.API.TransformationDetails[] TransToForosDiamonis = tornevo.Core.API.VoucherTypes.Transformations.Where(x => x.Kind == RelationInvoiceEnum.GoodsDispatchNotice_WithholdStatement).ToArray();
        tornevo.Core.API.TransformationDetails[] TransToESAETA = tornevo.Core.API.VoucherTypes.Transformations.Where(x => x.Kind == RelationInvoiceEnum.Invoice_DeliveryAcceptanceDeclaration).ToArray();
        tornevo.Core.API.TransformationDetails[] TransToAplopoiimeno = tornevo.Core.API.VoucherTypes.Transformations.Where(x => x.Kind == RelationInvoiceEnum.Invoice_PlainInvoice).ToArray();
        /// <summary>
        /// Last date filter string seen by gridView1_ColumnFilterChanged; the tree is reloaded only
        /// when the current string differs from it.
        /// </summary>
        string gcdatefilter = null;
        /// <summary>
        /// Popup menus built on first use and cached, so later shows pass the same menu objects to
        /// OwnerForm.
        /// </summary>
        PopupMenu priorityMenu, dateFilterMenu, invoiceTransformMenuDA, invoiceTransformMenuPayment, invoiceTransformMenuApodEispraxisForou;
        RibbonControl ribbon;
        /// <summary>
        /// Links the date-from and date-to bar items and the range control to the date filter on
        /// gcDate.
        /// </summary>
        ucDateRange daterange;

        #endregion Fields

        /// <summary>
        /// Builds the designer controls, hooks the preview colour fix, and finds the right-panel
        /// toggle in the main ribbon by its "rightpanel" tag.
        /// </summary>
        public Invoices() {
            InitializeComponent();
            gridView1.CustomDrawRowPreview += MetaData.FixRowPreviewColors;
            EditorHelper = new EditorHelper();
            daterange = new ucDateRange();
            daterange.Module = this;
            // Static assignment: while this module exists, report storage for the whole process
            // points at invoice reports.
            tornevo.Core.API.ReportsApi.reportStorage = new tornevo.Core.API.Reports.ORMReportStorage(ReportTypeEnum.Invoice,null);
            RightPanel = lci_DocumentViewer;
            // FirstOrDefault gives null when no ribbon item has that tag; the viewer's close
            // handler in ShowModule checks for null before using it.
            RightPanelToggleButton = ((BarManager)_Program.mainFormNew.Ribbon.Manager).Items.FirstOrDefault(x => x.Tag as string == "rightpanel") as BarButtonItem;
        }
        public EditorHelper EditorHelper { get; set; }

        /// <summary>
        /// ForceInitialize creates the grid view before the preview indent is set.
        /// TogglePreview(false) starts with the preview rows hidden and also clears
        /// OwnerForm.ShowPreview if it is set.
        /// </summary>
        private void Invoices_Load(object sender, EventArgs e) {
            gridControl1.ForceInitialize();
            CalcPreviewIndent();
            TogglePreview(false);
            Configuration.Out.RestoreCursor();
        }
        /// <summary>
        /// For null it shows the empty panel with the preview message and returns. Otherwise it
        /// sets the viewer culture and, for invoices from another myDATA provider, awaits a local
        /// copy of the provider's PDF and passes its file name. The viewer is then initialised with
        /// an InvoiceDatasource. Exceptions are logged, not shown.
        /// </summary>
        async Task ShowDocumentReport(ORMObject ormobject) {
            if (ormobject == null) {
                ucReportViewer1.ToggleEmptyPanel(true, true, tornevo.Core.API.Resource1.Invoices_EmptyPreview);
                return;
            }
            // Paired with RestoreApp at the end, which runs whether Init succeeded or threw,
            // because the catch swallows the exception.
            tornevo.Core.Configuration.Out.LoadingApp();
            try {
                tornevo.Core.ORM.Model.Invoice invoice = ormobject as tornevo.Core.ORM.Model.Invoice;
                
                ucReportViewer1.CultureName = Configuration2.Language;
                // Null for the program's own invoices, so the viewer renders the report from the
                // data source; otherwise the provider's PDF is shown.
                string pdffilename = invoice.IsOtherMyDATAProvider ? await invoice.EnsureLocal_ProviderInvoiceUrl() : null;
                
                ucReportViewer1.Init(ReportTypeEnum.Invoice, invoice!=null? new InvoiceDatasource(invoice): null,false, pdffilename);
            } catch (Exception exc) { tornevo.Core.Log.Exc(exc); }
            // Runs after the catch as well, so the viewer panel is made visible even when loading
            // failed.
            ucReportViewer1.ToggleEmptyPanel(false);
            lci_DocumentViewer.Visibility = LayoutVisibility.Always; 
            tornevo.Core.Configuration.Out.RestoreApp();
        }
        protected override DevExpress.XtraGrid.GridControl Grid {
            get { return gridControl1; }
        }
        /// <summary>
        /// The base runs first; then the image combo boxes of the IsFinal, Manual and contact type
        /// columns get their items from EditorHelper.
        /// </summary>
        internal override void InitModule(IDXMenuManager manager, object data) {
            base.InitModule(manager, data);


            EditorHelper.InitInvoiceStatusFinalDraftComboBox(riicIsFinal);
            EditorHelper.InitInvoiceManualComboBox(riicManual);
            EditorHelper.InitContactTypeComboBox(riicContactType);

            // Exports take the cell's display text, so the CANCELED and CREDITED suffixes added in
            // gridView1_CustomColumnDisplayText appear in exported files as well.
            gcVoucherType.ColumnEdit.ExportMode = DevExpress.XtraEditors.Repository.ExportMode.DisplayText;
            // The as-cast leaves ribbon null when the manager is not a RibbonControl;
            // BarItemsVisibility and the menu builders dereference it later.
            ribbon = manager as RibbonControl;

            ShowAboutRow();
        }
        /// <summary>
        /// Defers the first focus through a 100 ms WinForms timer, so FocusRow(0) runs later on the
        /// UI thread, after the current initialisation has returned.
        /// </summary>
        void ShowAboutRow() {
            // Default on select first time load
            System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
            tmr.Interval = 100;
            tmr.Tick += tmr_Tick;
            tmr.Start();
        }
        /// <summary>
        /// Clears the lock so the focus change updates CurrentInvoice, focuses the top row, then
        /// stops the timer so it fires once.
        /// </summary>
        void tmr_Tick(object sender, EventArgs e) {
            lockUpdateCurrentMessage = false;
            FocusRow(0);
            (sender as System.Windows.Forms.Timer).Stop();
        }
        /// <summary>
        /// Setting FocusedRowHandle fires FocusedRowChanged, which runs UpdateCurrentRecord unless
        /// it is locked. Clearing the selection first makes the given row the only selected one, so
        /// EnableDelete and the selection-based checks see a single row.
        /// </summary>
        void FocusRow(int rowHandle) {
            gridView1.FocusedRowHandle = rowHandle;
            gridView1.ClearSelection();
            gridView1.SelectRow(rowHandle);
        }
        /// <summary>
        /// Its first branch builds everything once; later shows only rebind bar items. The common
        /// tail refreshes custom-field columns, the find panel, focus and action buttons.
        /// </summary>
        internal override void ShowModule(bool firstShow, DevExpress.XtraNavBar.NavBarGroup group) {
            base.ShowModule(firstShow, group);

            if (firstShow) {
                // Metadata is created once, on the first show, with a fresh MyUserControl and the
                // owner form.
                metadata = new MetaData(new MyUserControl(), OwnerForm);
                metadata.Gridview = gridView1;

                // Key column and table used by the shared metadata for the invoice records.
                metadata.PrimaryKey = "invi_code";
                metadata.MasterTable = "Invoices";

                metadata.DoGridControlSize(gridControl1);
                EditorHelper.MetaData = metadata;

                //Add Default Buttons
                metadata.ApplyDefaultFormButtons("line", "new#NewMail", "edit#EditMail", "delete#DeleteItem", "line", "export", "line");
                // Each BindRibbonButton pairs a ribbon button name with a click action and the
                // predicate that decides its enabled state.
                BindManualRefreshButton();
                //Add COntextual Buttons;
                metadata.BindRibbonButton("copyinvoice",  item => { CopyVoucher(); }, AllowCopy_All);
                // The click actions of this button and the next are empty, so they act only
                // through their enabled state; AllowTrans_Axeiako_Eispraxh also shows or hides
                // each payment menu item.
                metadata.BindRibbonButton("trans_axeiako_eispraxh", item => { }, AllowTrans_Axeiako_Eispraxh);
                metadata.BindRibbonButton("trans_deltioapostolis", item => { }, AllowTrans_Deltio_Timologio);
                //Πολυτελειακός Φόρος Διαμονής και Α Σ ΑΕΤΗΤ 16.2//
                metadata.BindRibbonButton("trans_forosdiamonis", item => { }, o => AllowTrans_Foros_Diamonis(o)||AllowTrans_ASAETA(o));
                metadata.BindRibbonButton("trans_apodforosdiamonis", item => { TransForosDiamonis(TransToForosDiamonis); }, AllowTrans_Foros_Diamonis);
                //Πολυτελειακός Φόρος Διαμονής και Α Σ ΑΕΤΗΤ 16.2//
                metadata.BindRibbonButton("trans_asaeta", item => { TransForosDiamonis(TransToESAETA); }, AllowTrans_ASAETA);
                metadata.BindRibbonButton("trans_aplo45", item => { TransAplo45(TransToAplopoiimeno); }, AllowTrans_Aplopoiimeno);
                
                // Cancel and credit share one handler and one check; the trailing
                // TransformInvoiceEnum is the bar item argument that both read back with
                // GetArgsOfBarItem(...)[0].
                metadata.FormButtons.Add(new FormButton("cancelinvoice", "cancelinvoice", true, true, CreateRelativeVoucher, CheckRowForRelativeVoucher, typeof(InvoiceForm), TransformInvoiceEnum.Cancel) { DisableIfInReadOnly = true, ShowOnGrid = true });
                metadata.FormButtons.Add(new FormButton("creditinvoice", "creditinvoice", true, true, CreateRelativeVoucher, CheckRowForRelativeVoucher, typeof(InvoiceForm), TransformInvoiceEnum.Credit) { DisableIfInReadOnly = true, ShowOnGrid = true });
                // Enabled only when every selected invoice is final and not manual; the click
                // validates and opens the email form.
                metadata.BindRibbonButton("sendemail", async item => { await sendEmail_Click(); },CheckForRecordedInvoice);
                // printpreview merges the selected invoices into one file and opens it; preview
                // hands the same full records to InvoiceForm.PrintPreviewInvoices.
                metadata.BindRibbonButton("printpreview", async item => { await PrintCopy(); }, metadata.AlwaysTrue);
                metadata.BindRibbonButton("preview", item => { InvoiceForm.PrintPreviewInvoices(GetSelectedInvoices(), false); }, metadata.AlwaysTrue);
                metadata.BindRibbonButton("linktoprovider",   item => { OpenProviderLink(); }, CheckInvoiceForProviderUrl);
                // Enabled only for a single selection whose customer is not retail and has a code
                // above 0.
                metadata.FormButtons.Add(new FormButton("viewcontact", "viewcontact", true, true, ViewContact, CheckforRealCustomerPresent, typeof(CustomerForm)) { DisableIfInReadOnly = false });


                // CheckForDigitalClients returns true, so this button is always enabled.
                metadata.BindRibbonButton("digitalclients", item => { OpenDigitalClients(); },CheckForDigitalClients);

                // Replaces the default delete check. Example: a manual invoice that is not
                // final-manual, or any draft, can be deleted; a final invoice that is not manual
                // cannot; with multi-select on nothing can.
                FormButton delbutton = metadata.GetButtonByName("Delete");
                if (delbutton != null) delbutton.methodenabled = i => {
                        if (ListPresenter.IsMultiRowSelectionEnabled()) return false;
                        return CurrentInvoice != null && ((CurrentInvoice.Manual && !currentInvoice.IsFinalManual) || CurrentInvoice.IsDraft);
                    };

                // Edit is enabled whenever multi-row selection is off, whether or not a row is
                // focused.
                FormButton dets = metadata.GetButtonByName("edit");
                if (dets != null) dets.methodenabled = i => {
                        if (ListPresenter.IsMultiRowSelectionEnabled()) return false;
                        return true;
                    };

                // Date bar items with no click action and always enabled; their controls are read
                // as BarEditItems after PrepareBarItems.
                metadata.FormButtons.Add(new FormButton("datefrom", "datefrom", true, true, null, metadata.AlwaysTrue, typeof(object)) { DisableIfInReadOnly = false });
                metadata.FormButtons.Add(new FormButton("dateto", "dateto", true, true, null, metadata.AlwaysTrue, typeof(object)) { DisableIfInReadOnly = false });

                // The presenter is created and PrepareBarItems runs after every FormButton has
                // been added; the .control lookups below read the bar items this step creates.
                ListPresenter = new ListPresenter<tornevo.Core.ORM.Model.Invoice>(gridControl1, null, this);
                ListPresenter.SetEvents(metadata);
                metadata.PrepareBarItems();

                // The multiselect button's click enables or disables the single-row buttons
                // through EnableMultiRowSelection.
                metadata.GetButtonByName("multiselect").control.ItemClick += EnableMultiRowSelection;

                BarItemsVisibility();
                BarItemsStates();

                //Date Filter
                DevExpress.XtraBars.BarEditItem beistart = metadata.GetButtonByName("datefrom").control as DevExpress.XtraBars.BarEditItem;
                DevExpress.XtraBars.BarEditItem beiend = metadata.GetButtonByName("dateto").control as DevExpress.XtraBars.BarEditItem;

                if (beistart != null) ((ucDateRange)daterange).BarStart = beistart;
                if (beiend != null) ((ucDateRange)daterange).BarEnd = beiend;

                ((ucDateRange)daterange).BarStart.EditValue = ObjectLists.initial_starting_date;

                // Filter bar items: draft-only maps to "[IsFinal] = False" on gcIsFinal,
                // manual-only maps to "[Manual] = True" on gcManual, the date range filters
                // gcDate, and one button clears them.
                this.FilterCriteriaManager = new FilterCriteriaManager(gridView1);
                this.FilterCriteriaManager.AddBarItem(OwnerForm.ShowDraftInvoices, gcIsFinal, "[IsFinal] = False");
                this.FilterCriteriaManager.AddBarItem(OwnerForm.IsManualInvoices, gcManual, "[Manual] = True");
                this.FilterCriteriaManager.AdducDateRange(daterange, gcDate, null);
                this.FilterCriteriaManager.AddClearFilterButton(OwnerForm.ClearFilterItem);

                // SetDateFilterMenu needs FilterCriteriaManager, which is created just above. The
                // transform menus are built once and handed to OwnerForm; each Set call does
                // nothing while OwnerForm is null.
                SetPriorityMenu();
                SetDateFilterMenu();
                SetTransformMenuDA();
                SetTransformMenuPayment();
                SetTransformApodEispraxisForou();
                OwnerForm.FilterColumnManager.InitGridView(gridView1);


                // The panel is first made visible, then toggled off if the saved
                // INVOICES_RIGHT_PANEL setting is false, so it opens the way it was last left.
                // PrepareRightPanel positions the splitter and writes the setting back if it
                // differs.
                RightPanel.Visibility = LayoutVisibility.Always;
                if (!tornevo.Core.Properties.Settings.Default.INVOICES_RIGHT_PANEL) { 
                    ToggleRightPanel();
                }
                PrepareRightPanel();
                SyncToggleButton(RightPanelToggleButton, RightPanel);


                RaiseUpdateTreeViewMessages();
                // The tree read the invoices when the main window was built; the first show reads them again, as
                // Ανανέωση does, so invoices recorded since then are listed.
                ManualReload();
                // Expands all tree nodes after the reload, but only once the tree has sent data
                // and been stored in uctree.
                if (uctree != null) uctree.ExpandAllNodesNow();

                // When the viewer asks to close, the right panel is hidden and the toggle button
                // is synced to it.
                ucReportViewer1.OnCloseRequest += (o, e) => { if (RightPanel!=null && RightPanelToggleButton!=null) { RightPanel.Visibility = LayoutVisibility.Never; SyncToggleButton(RightPanelToggleButton, RightPanel); } };
            } else {
                // On later shows the buttons are re-shown and rebound to the same metadata,
                // without rebuilding menus or filters.
                BarItemsVisibility();
                ListPresenter.SetEvents(metadata);
                metadata.PrepareBarItems();
            }

            // Runs on each show so captions of hidden columns and custom-field columns for the
            // "invoices" table follow the current settings.
            ListPresenter.UpdateHiddenColumnsCaption();
            ORMObject_UI<tornevo.Core.ORM.Model.Invoice>.UpdateColumnsForCustomFields("invoices", ListPresenter);



            // The saved layout is restored only on the first show, after the custom-field columns
            // exist, so their saved positions can apply.
            if (firstShow) ListPresenter.RestoreLayout(false);

            // The find control exists only after the grid has created its find panel; the manager
            // is created once and only shows the search ribbon page afterwards.
            if (FindControl != null) {
                if (findControlManager == null) findControlManager = new FindControlManager(ribbon, FindControl);
                findControlManager.ShowSearchToolsRibbonPage();
            }

            ListPresenter.EnableCellMarkers();
            // The lock is cleared before FocusRow so the refocus updates CurrentInvoice and the
            // preview; the saved row handle from HideModule is restored.
            lockUpdateCurrentMessage = false;
            FocusRow(focusedRowHandle);
            UpdateActionButtons();
            gridControl1.Focus();
            this.gridControl1.UseWaitCursor = false;
            tornevo.Core.Configuration.Out.RestoreCursor();
        }

        /// <summary>
        /// Enablement check for the digital clients button; it returns true in every case.
        /// </summary>
        bool CheckForDigitalClients(DevExpress.XtraBars.BarButtonItem obj) {
            bool allowed = true;

            return allowed;
        }

        /// <summary>
        /// Errors from opening the view are logged, not shown to the user.
        /// </summary>
        void OpenDigitalClients() {
            try {
                DaltaVio.Mod.DigitalClients.DCLClientControlBase.ShowDigitalClientsView(); //open digital clients view
            } catch (Exception exc) { tornevo.Core.Log.Exc(exc); }
        }
        /// <summary>
        /// Shows trans_forosdiamonis unless voucher types 583 and 658 are both inactive for the
        /// user. Example: 583 inactive and 658 active gives Always. trans_aplo45 follows type 656
        /// alone. The filter-data ribbon group is hidden, and linktoprovider is shown only when
        /// IsOtherMyDATAProvider(null) returns null.
        /// </summary>
        void BarItemsVisibility() {

            DevExpress.XtraBars.BarItem basicbaritemblockme =  DaltaVio.DX.Controls.DXRibbonControl.GetBarItemByName<DevExpress.XtraBars.BarItem>(ribbon, null, "trans_forosdiamonis").FirstOrDefault();
            basicbaritemblockme.Visibility = ObjectLists.GetVoucherType(583).IsNotActiveByUser && ObjectLists.GetVoucherType(658).IsNotActiveByUser ? BarItemVisibility.Never : BarItemVisibility.Always;
            FormButton fb = metadata.GetButtonByName("trans_aplo45");
            fb.control.Visibility = ObjectLists.GetVoucherType(656).IsNotActiveByUser ? BarItemVisibility.Never : BarItemVisibility.Always;
            ribbon.GetGroupByName("rpgInvoicesFilterData").Visible = false;

            FormButton link = metadata.GetButtonByName("linktoprovider");
            if(link!=null) link.control.Visibility = FormUtils.ToDXVisibility(tornevo.Core.API.Invoices.IsOtherMyDATAProvider(null) == null);
        }
        void BarItemsStates() {
        }
        /// <summary>
        /// When the panel is visible, it places the splitter at the layout width minus the viewer
        /// height divided by 1.294, plus 80. Example: width 1226 and height 609 give 609/1.294 =
        /// 470 (truncated), so x = 1226 - 470 + 80 = 836. The setting is saved only when it
        /// differs, which avoids a write on every call.
        /// </summary>
        void PrepareRightPanel() {
            if (IsRightPanelVisible) {
                var mainitemswidth = layoutControl1.Width;
                var minimumwidth = (int)(lci_DocumentViewer.Height / 1.294);
                this.splitterItem1.Location = new Point(mainitemswidth - minimumwidth + 80, 0);
            }
            if (tornevo.Core.Properties.Settings.Default.INVOICES_RIGHT_PANEL != IsRightPanelVisible) {
                tornevo.Core.Properties.Settings.Default.INVOICES_RIGHT_PANEL = IsRightPanelVisible;
                tornevo.Core.Properties.Settings.Default.Save();
            }
        }
        /// <summary>
        /// Gives gcContactType and gcManual to the base's touch UI handling.
        /// </summary>
        internal override GridColumn[] ColumnsHideTouchUI { get { return new GridColumn[] { gcContactType, gcManual}; } }
        /// <summary>
        /// Hides the range control while a touch UI is attached and shows it again otherwise.
        /// </summary>
        internal override bool UpdateTouchUIMode() {
            var isTouchAttached = base.UpdateTouchUIMode();
            MetaData.Visible(layoutControl1, rangeControl1,!isTouchAttached);
            return isTouchAttached;
        }
        /// <summary>
        /// Sets the GroupingSummaries button down while group footers are shown and always hides
        /// FlipLayout for this module.
        /// </summary>
        void UpdateActionButtons() {
            if (OwnerForm != null) {
                (OwnerForm.AllowCustomizationMenuList.Find(p => p.Tag is string && (string)p.Tag == "GroupingSummaries") as BarButtonItem).Down = gridView1.OptionsView.GroupFooterShowMode != GroupFooterShowMode.Hidden;
                (OwnerForm.AllowCustomizationMenuList.Find(p => p.Tag is string && (string)p.Tag == "FlipLayout") as BarButtonItem).Visibility = BarItemVisibility.Never;
            }
        }
        /// <summary>
        /// CustomerCode is nullable; a null code compared with 0 gives false, so such rows keep the
        /// button disabled.
        /// </summary>
        public bool CheckforRealCustomerPresent(object o) {
            if (ListPresenter.IsMultiRowSelectionEnabled()) return false;
            return CurrentInvoice != null && CurrentInvoice.CustomerContactType != ContactType.Retail && CurrentInvoice.CustomerCode > 0;
        }
        /// <summary>
        /// Builds an Individual with only the code and sales side, sets its customer types from the
        /// invoice's voucher type, then opens the contact editor; the grid is not reloaded
        /// afterwards.
        /// </summary>
        public void ViewContact(object sender, ItemClickEventArgs e) {
            if (CurrentInvoice != null) {
                var customer = new Individual() { Code = CurrentInvoice.CustomerCode.Value, IsSales = CurrentInvoice.IsSales };
                customer.SetCustomerTypes(CurrentInvoice.GetVoucherType(null));
                Contacts.EditContact(customer, ParentForm as MyRibbonForm, null, false);
            }
        }
        /// <summary>
        /// Reads the multi-select state after the click and turns the six single-row buttons off
        /// while it is on, back on when off; names with no button are skipped.
        /// </summary>
        void EnableMultiRowSelection(object sender, ItemClickEventArgs e) {
            bool multiselect = ListPresenter.IsMultiRowSelectionEnabled();
            string[] buttons = new string[] { "copyinvoice", "cancelinvoice", "creditinvoice", "viewcontact", "Delete", "edit" };
            foreach (string name in buttons) {
                if (metadata.GetButtonByName(name) != null) metadata.EnableBarItem(metadata.GetButtonByName(name).control, !multiselect);
            }
        }
        /// <summary>
        /// Loads the selected invoices as full records, exports them merged into one file, and
        /// opens the first returned file only if it exists on disk. An empty or null selection does
        /// nothing.
        /// </summary>
        public async Task PrintCopy() {
            tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
            if (invoices == null || invoices.Length == 0) return;
            var resmerged = await InvoiceForm.ExportAllInvoices(invoices, CombinationMethod.MergeContents);
            var final = resmerged?.Object;
            string filename_final = final != null && final.Any() ? final.First().Item1 : null;
            if (filename_final != null && System.IO.File.Exists(filename_final)) tornevo.Core.API.Utils.ProcessUtils.ShowWebSite(filename_final);
        }
        /// <summary>
        /// Validation covers all selected invoices; on failure the first error is shown and nothing
        /// else happens. Otherwise the form is initialised asynchronously, centred at 950x730 over
        /// the modal form, and the invoices are reloaded only if the form reports Touched.
        /// </summary>
        async Task sendEmail_Click() {
            tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
            if (invoices == null || invoices.Length == 0) return;
            var res = tornevo.Core.API.Invoices.ValidateSendEmail(invoices.Select(x => new Provider<tornevo.Core.ORM.Model.Invoice>(x, null)).ToArray());
            if (!res.Finished) {
                tornevo.Core.Configuration.Out.ShowDialog(res.GetFirstError, "", OutChoices.OK);
                return;
            }
            tornevo.Core.Configuration.Out.LoadingApp();
            frmEditMailInvoice frm = new frmEditMailInvoice(invoices, this);
            await frm.InitializeAsync();
            FormUtils.PlaceFormCenter(frm, new Size(950, 730), metadata.ModalForm, 9, 9, true);
            frm.ShowDialog(metadata.ModalForm);
            if (frm.Touched) {
                ReloadRecordsAfterChanges(invoices.ToList());
            }
        }
        /// <summary>
        /// The option is a nullable bool: its negation stays null when the option is missing, and
        /// ?? true then keeps cancelled rows. Example: HideCancelledInvoices true gives
        /// include_cancelled false. RefreshData re-runs GridView1_CustomRowFilter with the new
        /// value.
        /// </summary>
        void IncludeCancelledInvoices() {
            include_cancelled = (!tornevo.Core.Configuration2.options.GetItemValueBoolean(OptItems.HideCancelledInvoices)) ?? true;
            gridView1.RefreshData();
        }
        /// <summary>
        /// Rows are hidden only while include_cancelled is false: a row stays visible when it is
        /// not a cancel voucher and its CancelRelativeCode is 0 or null. Handled is set on every
        /// call.
        /// </summary>
        void GridView1_CustomRowFilter(object sender, RowFilterEventArgs e) {
            if (!include_cancelled) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(gridView1.GetRowHandle(e.ListSourceRow)) as tornevo.Core.ORM.Model.Invoice;
                if (invoice != null) {
                    e.Visible = !invoice.IsCancel && invoice.CancelRelativeCode.GetValueOrDefault() == 0;
                }
            }
            e.Handled = true;
        }
        /// <summary>
        /// Uses the multi-selected rows, or falls back to the focused invoice. Returns null only
        /// when the presenter gives null and nothing is focused; an empty list with no focus yields
        /// an empty array. The rows are reloaded by code, so callers get full records, not grid
        /// rows.
        /// </summary>
        tornevo.Core.ORM.Model.Invoice[] GetSelectedInvoices() {
            List<tornevo.Core.ORM.Model.Invoice> selected = ListPresenter.GetMultipleSelectedObjects<tornevo.Core.ORM.Model.Invoice>();
            if (selected == null || selected.Count == 0) {
                if (currentInvoice != null) selected = new List<tornevo.Core.ORM.Model.Invoice>() { currentInvoice };
                else if (selected == null) return null;
            }
            return LoadInvoices(selected.Select(x => x.Code));
        }
        /// <summary>
        /// Keeps one entry per code in input order: codes of 0 or less and failed loads add null.
        /// Example: [5, -1] gives [invoice 5, null]. A cached invoice is used only if it was fully
        /// fetched; freshly loaded ones are written back to the cache.
        /// </summary>
        tornevo.Core.ORM.Model.Invoice[] LoadInvoices(IEnumerable<int> selectedrows_codes) {
            List<tornevo.Core.ORM.Model.Invoice> invoices = new List<tornevo.Core.ORM.Model.Invoice>();
            foreach (int code in selectedrows_codes) {
                if (code <= 0) {
                    invoices.Add(null);
                    continue;
                }
                tornevo.Core.ORM.Model.Invoice cached = ObjectLists.GetFromTempInvoices(code);
                if (cached != null && cached.DataFetchKind == DataFetchKind.FullRecordFetch) {
                    invoices.Add(cached);
                } else {
                    tornevo.Core.ORM.Model.Invoice loaded = conn.ORMObject<tornevo.Core.ORM.Model.Invoice>(code, null, false);
                    if (loaded != null) {
                        ObjectLists.UpdateOtherInvoice(loaded, null, false);
                        invoices.Add(loaded);
                    } else invoices.Add(null);
                }
            }
            return invoices.ToArray();
        }
        /// <summary>
        /// Without multi-select, a one-item list holding CurrentInvoice, which may be null; the
        /// grid objects are not reloaded here.
        /// </summary>
        List<tornevo.Core.ORM.Model.Invoice> GetMultipleRowsSelected {
            get {
                if (!ListPresenter.IsMultiRowSelectionEnabled()) return new List<tornevo.Core.ORM.Model.Invoice>() { CurrentInvoice };
                return ListPresenter.GetMultipleSelectedObjects<tornevo.Core.ORM.Model.Invoice>();
            }
        }
        /// <summary>
        /// Non-null only for exactly one selected invoice; that entry is still null when its load
        /// failed.
        /// </summary>
        tornevo.Core.ORM.Model.Invoice GetSingleSelected {
            get {
                tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
                if (invoices != null && invoices.Length == 1) return invoices.FirstOrDefault();
                return null;
            }
        }
        /// <summary>
        /// Opens the provider URL of the single selected invoice; nothing happens when there is
        /// none.
        /// </summary>
        void OpenProviderLink() {
            string url = GetSelectedProviderUrl();
            if (url != null) tornevo.Core.API.Utils.ProcessUtils.ShowWebSite(url);
        }
        string GetSelectedProviderUrl() {
            tornevo.Core.ORM.Model.Invoice invoice = GetSingleSelected;
            return invoice != null ? invoice.GetProviderUrl(null) : null;
        }
        /// <summary>
        /// Enables the link button only when a URL exists; each check goes through LoadInvoices,
        /// which uses the cache when it holds a full record.
        /// </summary>
        bool CheckInvoiceForProviderUrl(object item) => GetSelectedProviderUrl() != null;
        /// <summary>
        /// Null entries are dropped first. Every remaining invoice must be final and not manual,
        /// and an empty list gives false. Example: two selected invoices where one is a draft give
        /// false.
        /// </summary>
        bool CheckForRecordedInvoice(object item) {
            List<tornevo.Core.ORM.Model.Invoice> invoices = GetMultipleRowsSelected;
            if (invoices == null) return false;
            invoices.RemoveAll(x => x == null);
            foreach (tornevo.Core.ORM.Model.Invoice invoice in invoices) {
                if (!invoice.IsFinal || invoice.Manual) return false;
            }
            return invoices.Count > 0;
        }
        /// <summary>
        /// Works on one invoice; a longer selection returns at once and an empty one fails
        /// AllowTrans. On success the new invoice opens with force_touch, so the list is reloaded
        /// if the form returns a changed invoice; errors not already handled show their first
        /// message.
        /// </summary>
        public void TransAplo45(tornevo.Core.API.TransformationDetails[] transdetail) {
            tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
            if (invoices == null || invoices.Length > 1) return;
            tornevo.Core.ORM.Model.Invoice invoice = invoices.FirstOrDefault();
            if (AllowTrans(invoices, transdetail)) {
                var result = tornevo.Core.API.Invoices.Transform(new Provider<tornevo.Core.ORM.Model.Invoice>(invoice, 0L), TransformInvoiceEnum.CopyChangeType, transdetail.First().NewVT, null, null);
                if (result.Finished) {
                    EditInvoice(result.Object, true);
                } else if (!result.Handled) {
                    tornevo.Core.Configuration.Out.ShowDialog(result.GetFirstError, "", OutChoices.OK);
                }
            }
        }
        /// <summary>
        /// Same gating as TransAplo45, but the transform goes through TransformMultiple with the
        /// target type of the first transformation.
        /// </summary>
        public void TransForosDiamonis(tornevo.Core.API.TransformationDetails[] transdetail) {
            tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
            if (invoices == null || invoices.Length > 1) return;
            if (AllowTrans(invoices, transdetail)) {
                var result = tornevo.Core.API.Invoices.TransformMultiple(invoices, TransformInvoiceEnum.CopyChangeType, transdetail.First().NewVT);
                if (result.Finished) {
                    EditInvoice(result.Object, true);
                } else if (!result.Handled) {
                    tornevo.Core.Configuration.Out.ShowDialog(result.GetFirstError, "", OutChoices.OK);
                }
            }
        }
        /// <summary>
        /// Called by transform menu items with the target type code. For a DA target, one selected
        /// invoice goes through CopyVoucher with its confirmation, and several go through
        /// TransformMultiple once AllowTrans passes. Any other target copies the focused invoice.
        /// </summary>
        public void CopyMultipleVouchers(int? invi_type = null) {
            if (invi_type.HasValue && TransFromDA.Any(x => x.NewVT == invi_type.Value)) {
                tornevo.Core.ORM.Model.Invoice[] invoices = GetSelectedInvoices();
                if (invoices != null && invoices.Length == 1) {
                    CopyVoucher(invi_type);
                } else if (AllowTrans(invoices, TransFromDA)) {
                    var result = tornevo.Core.API.Invoices.TransformMultiple(invoices, TransformInvoiceEnum.CopyChangeType, invi_type);
                    if (result.Finished) {
                        EditInvoice(result.Object, true);
                    } else if (!result.Handled) {
                        tornevo.Core.Configuration.Out.ShowDialog(result.GetFirstError, "", OutChoices.OK);
                    }
                }
            } else {
                CopyVoucher(invi_type);
            }
        }
        /// <summary>
        /// Copies the focused invoice, not the whole selection.
        /// </summary>
        public void CopyVoucher(int? invi_type = null) {
            CopyVoucher(CurrentInvoice, invi_type);
        }
        /// <summary>
        /// No target type means a plain Copy, otherwise CopyChangeType. The confirmation text comes
        /// from key "ConfirmTransformInvoiceEnum_" + kind, formatted with the target's display
        /// name, or with "" for a plain copy. The transform reads the invoice by code, and success
        /// opens the result for editing.
        /// </summary>
        public void CopyVoucher(tornevo.Core.ORM.Model.Invoice inv, int? invi_type = null) {
            if (inv == null) return;
            TransformInvoiceEnum kind = invi_type.HasValue ? TransformInvoiceEnum.CopyChangeType : TransformInvoiceEnum.Copy;
            string target = invi_type.HasValue ? tornevo.Core.ORM.Model.VoucherType.GetDisplayName(invi_type.Value, false) : "";
            if (tornevo.Core.Configuration.Out.ShowWarning(string.Format(Translations.S("ConfirmTransformInvoiceEnum_" + kind.ToString()), target), OutChoices.OKCancel) == OutResult.Cancel) return;
            var result = tornevo.Core.API.Invoices.Transform(new Provider<tornevo.Core.ORM.Model.Invoice>(inv.Code, 0L), kind, invi_type, null, null);
            if (result.Finished) {
                EditInvoice(result.Object, true);
            } else if (!result.Handled) {
                tornevo.Core.Configuration.Out.ShowDialog(result.GetFirstError, "", OutChoices.OK);
            }
        }
        /// <summary>
        /// The kind comes from the bar item's first argument, using sender when e is null. A final,
        /// non-manual invoice dated other than today asks for an extra Yes/No before the usual
        /// OK/Cancel confirmation. Example: cancelling yesterday's final invoice shows both
        /// prompts.
        /// </summary>
        public void CreateRelativeVoucher(object sender, ItemClickEventArgs e) {
            if (CurrentInvoice == null) return;
            TransformInvoiceEnum kind = (TransformInvoiceEnum)metadata.GetArgsOfBarItem(e != null ? e.Item : sender)[0];
            if (kind == TransformInvoiceEnum.Cancel && !CurrentInvoice.Manual && CurrentInvoice.IsFinal && CurrentInvoice.Date.Date != tornevo.Core.Configuration.Now.Date) {
                if (tornevo.Core.Configuration.Out.ShowWarning(tornevo.Core.API.Resource1.InvoiceEdit_ConfirmCancelOtherDate, OutChoices.YesNo) == OutResult.No) return;
            }
            if (CurrentInvoice != null) {
                if (tornevo.Core.Configuration.Out.ShowWarning(Translations.S("ConfirmTransformInvoiceEnum_" + kind.ToString()), OutChoices.OKCancel) == OutResult.Cancel) return;
                var result = tornevo.Core.API.Invoices.Transform(new Provider<tornevo.Core.ORM.Model.Invoice>(CurrentInvoice.Code, 0L), kind, null, null, null);
                if (result.Finished) {
                    EditInvoice(result.Object, true);
                } else if (!result.Handled) {
                    tornevo.Core.Configuration.Out.ShowDialog(result.GetFirstError, "", OutChoices.OK);
                }
            }
        }
        /// <summary>
        /// False for null or empty input. Each invoice must pass the copy check and match some
        /// transformation's InitVT; &amp;&amp; stops checking once one fails. AllowCopy_All(inv)
        /// binds to the static Invoice overload, so the multi-select state is not checked here.
        /// </summary>
        public bool AllowTrans(tornevo.Core.ORM.Model.Invoice[] invoices, tornevo.Core.API.TransformationDetails[] transdetails) {
            if (invoices == null || invoices.Length == 0) return false;
            bool allowed = true;
            foreach (tornevo.Core.ORM.Model.Invoice inv in invoices) {
                allowed = allowed && AllowCopy_All(inv) && transdetails.Any(x => x.InitVT == inv.VoucherType);
            }
            return allowed;
        }
        public bool AllowTrans_Deltio_Timologio(object o) {
            return AllowTrans(GetSelectedInvoices(), TransFromDA);
        }
        public bool AllowTrans_Aplopoiimeno(object o) {
            return AllowTrans(GetSelectedInvoices(), TransToAplopoiimeno);
        }
        public bool AllowTrans_Foros_Diamonis(object o) {
            return AllowTrans(GetSelectedInvoices(), TransToForosDiamonis);
        }
        public bool AllowTrans_ASAETA(object o) {
            return AllowTrans(GetSelectedInvoices(), TransToESAETA);
        }
        /// <summary>
        /// False until the payment menu exists. It then needs a single selection, a copyable
        /// invoice, and a voucher detail that includes payments. It also shows or hides each
        /// payment menu item. Example: for a sales invoice with net Debit to the customer, only
        /// sales items whose TransactionToCustomer is Credit stay visible. It returns true if any
        /// item stays visible.
        /// </summary>
        public bool AllowTrans_Axeiako_Eispraxh(object o) {
            if (invoiceTransformMenuPayment == null) return false;
            bool allowed = AllowCopy_All(o) && CurrentInvoice != null && CurrentInvoice.VDetail.IncludesPayments == IncludesPaymentEnum.Yes;
            if (!allowed) return false;
            bool anyvisible = false;
            foreach (BarItem item in invoiceTransformMenuPayment.ItemLinks.Cast<BarItemLink>().Select(x => x.Item)) {
                VoucherDetail detail = item.Tag as VoucherDetail;
                if (detail.IsSales != CurrentInvoice.IsSales) {
                    item.Visibility = BarItemVisibility.Never;
                    continue;
                }
                TransactionTypeEnum transaction = CurrentInvoice.TransactionNetToCustomer;
                bool hide = transaction == TransactionTypeEnum.None
                    || (transaction == TransactionTypeEnum.Debit && detail.TransactionToCustomer != TransactionTypeEnum.Credit)
                    || (transaction == TransactionTypeEnum.Credit && detail.TransactionToCustomer != TransactionTypeEnum.Debit);
                if (hide) {
                    item.Visibility = BarItemVisibility.Never;
                } else {
                    item.Visibility = BarItemVisibility.Always;
                    anyvisible = true;
                }
            }
            return anyvisible;
        }
        /// <summary>
        /// Needs single selection and a focused invoice; the static overload below decides the
        /// rest.
        /// </summary>
        public bool AllowCopy_All(object o) {
            if (ListPresenter.IsMultiRowSelectionEnabled()) return false;
            if (CurrentInvoice != null) return AllowCopy_All(CurrentInvoice);
            return false;
        }
        /// <summary>
        /// A null result from CheckAllowCopy_General means no objection, so the copy is allowed.
        /// </summary>
        public static bool AllowCopy_All(tornevo.Core.ORM.Model.Invoice inv) {
            return tornevo.Core.API.Invoices.CheckAllowCopy_General(inv) == null;
        }
        /// <summary>
        /// False with multi-select, no focus, or a draft that is not manual. Final invoices with a
        /// provider URL cannot be cancelled or corrected; everything else is left to
        /// CheckForRelativeVoucherType, where null means allowed.
        /// </summary>
        public bool CheckRowForRelativeVoucher(object o) {
            if (ListPresenter.IsMultiRowSelectionEnabled()) return false;
            if (CurrentInvoice == null) return false;
            if (!CurrentInvoice.Manual && !CurrentInvoice.IsFinal) return false;
            if (CurrentInvoice.IsFinal && CheckInvoiceForProviderUrl(o)) {
                TransformInvoiceEnum? kind = GetFromArgs<TransformInvoiceEnum>(o);
                if (kind == TransformInvoiceEnum.Cancel || kind == TransformInvoiceEnum.Correction) return false;
            }
            return tornevo.Core.API.Invoices.CheckForRelativeVoucherType(CurrentInvoice, (TransformInvoiceEnum)metadata.GetArgsOfBarItem(o)[0]) == null;
        }
        /// <summary>
        /// Returns the first bar item argument if it is a boxed T; a null argument array or another
        /// type gives null instead of throwing.
        /// </summary>
        T? GetFromArgs<T>(object o) where T : struct {
            object[] args = metadata.GetArgsOfBarItem(o);
            object first = args == null ? null : args.FirstOrDefault();
            if (first is T value) return value;
            return null;
        }
        /// <summary>
        /// The lock is set before the base hides the module, so focus changes while hidden leave
        /// CurrentInvoice and the preview alone; the focused handle is saved for ShowModule.
        /// </summary>
        internal override void HideModule() {
            lockUpdateCurrentMessage = true;
            focusedRowHandle = gridView1.FocusedRowHandle;
            base.HideModule();
        }
        /// <summary>
        /// After the base handles a skin change, the column image list is recoloured to match the
        /// grid's look and feel.
        /// </summary>
        protected override void LookAndFeelStyleChanged() {
            base.LookAndFeelStyleChanged();
            ColorHelper.UpdateColor(ilColumns, gridControl1.LookAndFeel);
        }
        /// <summary>
        /// Group and invalid rows are skipped. The first visible column marks drafts orange and
        /// other rows light gray. The voucher type column marks cancel vouchers green, credit
        /// vouchers dark orange, and cancelled or credited invoices red with false as the last
        /// argument. The customer column marks the internal customer blue.
        /// </summary>
        void gridView1_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle || !gridView1.IsDataRow(e.RowHandle)) return;
            if (e.Column.VisibleIndex == 0) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(e.RowHandle) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                CellDrawHelper.DoMarkOnLeft(e, gridView1, invoice.IsDraft ? EditorHelper.ColorEnum.Orange : EditorHelper.ColorEnum.LightGray, true);
            }
            if (e.Column == gcVoucherType) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(e.RowHandle) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                if (invoice.IsCancel) {
                    CellDrawHelper.DoMarkOnLeft(e, gridView1, EditorHelper.ColorEnum.Green, true);
                } else if (invoice.IsCredit) {
                    CellDrawHelper.DoMarkOnLeft(e, gridView1, EditorHelper.ColorEnum.DarkOrangeWhite, true);
                } else if (invoice.CancelRelative != null || invoice.CreditRelative != null) {
                    CellDrawHelper.DoMarkOnLeft(e, gridView1, EditorHelper.ColorEnum.Red, false);
                }
            } else if (e.Column == gcCustomer) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(e.RowHandle) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                if (invoice.CustomerCode == tornevo.Core.Data.InternalCustomer.Code) {
                    CellDrawHelper.DoMarkOnLeft(e, gridView1, EditorHelper.ColorEnum.Blue, true);
                }
            }
        }
        /// <summary>
        /// Adds a red scroll-bar mark at the row handle of each draft in the data source list; with
        /// no data source the list stays empty.
        /// </summary>
        void gridView1_CustomScrollAnnotation(object sender, GridCustomScrollAnnotationsEventArgs e) {
            e.Annotations = new List<GridScrollAnnotationInfo>();
            if (gridView1.DataSource != null) {
                var drafts = (gridView1.DataSource as List<tornevo.Core.ORM.Model.Invoice>).Where(x => x.IsDraft).Select(x => gridView1.FindRow(x));
                if (drafts.Count() > 0) {
                    e.Annotations.AddRange(drafts.Select(x => new GridScrollAnnotationInfo() { RowHandle = x, Color = Color.Red }));
                }
            }
        }
        /// <summary>
        /// Builds the text of the unbound transforms column. The first matching branch picks a
        /// caption and the linked invoice on the other side. Each entry reads "caption name
        /// [note]", and entries are joined with " | ". Example: a credit that is itself cancelled
        /// gives the Credit_By caption and the Invoices_Cancelled note.
        /// </summary>
        string TransformRelationsDesc(tornevo.Core.ORM.Model.Invoice inv) {
            List<string> descriptions = new List<string>();
            string cancelled = tornevo.Core.API.Resource1.Invoices_Cancelled;
            // OrderByDescending on a bool puts relations that have an Initial invoice first.
            foreach (TransformInvoiceRelation rel in inv.TransformRelations.OrderByDescending(x => x.Initial != null)) {
                // The note is added when the linked relative invoice has itself been cancelled.
                string note = rel.Relative != null && rel.Relative.CancelRelative != null ? cancelled : null;
                // The two dispatch relation kinds share the Transformed_To and Transformed_By
                // captions.
                bool dispatch = rel.Type2 == RelationInvoiceEnum.DeltioApostolis_Timologio || rel.Type2 == RelationInvoiceEnum.InvoicePreparationDocument_GoodsDispatchNotice;
                string caption = null;
                tornevo.Core.ORM.Model.Invoice other = null;
                if (rel.Type == TransformInvoiceEnum.Cancel && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Cancel_Of; other = rel.Initial; }
                else if (rel.Type == TransformInvoiceEnum.Credit && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Credit_Of; other = rel.Initial; }
                else if (rel.Type == TransformInvoiceEnum.Cancel && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Cancelled_By; other = rel.Relative; }
                else if (rel.Type == TransformInvoiceEnum.Credit && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Credit_By; other = rel.Relative; }
                else if (rel.Type2 == RelationInvoiceEnum.Invoice_Payment && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Paid_By; other = rel.Relative; }
                else if (rel.Type2 == RelationInvoiceEnum.Invoice_Payment && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Payment_Of; other = rel.Initial; }
                else if (dispatch && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_To; other = rel.Relative; }
                else if (dispatch && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_By; other = rel.Initial; }
                else if (rel.Type2 == RelationInvoiceEnum.GoodsDispatchNotice_WithholdStatement && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_To; other = rel.Relative; }
                else if (rel.Type2 == RelationInvoiceEnum.Invoice_DeliveryAcceptanceDeclaration && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_By; other = rel.Initial; }
                else if (rel.Type2 == RelationInvoiceEnum.Invoice_PlainInvoice && rel.Relative != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_To; other = rel.Relative; }
                else if (rel.Type2 == RelationInvoiceEnum.Invoice_PlainInvoice && rel.Initial != null) { caption = tornevo.Core.API.Resource1.Invoices_Transformed_By; other = rel.Initial; }
                // Relations that match no branch leave other null and add nothing.
                if (other != null) {
                    descriptions.Add(HTMLTagsRelation(caption, other.Code, other.GetInvoiceShortName(false, true, true, null, false, false), note));
                }
            }
            return string.Join(" | ", descriptions);
        }
        /// <summary>
        /// HTML-encodes the caption, name and note because the column renders through a hypertext
        /// label. Example: name "A &amp; B" becomes "A &amp;amp; B" inside
        /// "&lt;b&gt;caption&lt;/b&gt; A &amp;amp; B".
        /// </summary>
        string HTMLTagsRelation(string type, int code, string name, string note) {
            return string.Format("<b>{0}</b> {1}{2}", System.Net.WebUtility.HtmlEncode(type), System.Net.WebUtility.HtmlEncode(name), note != null ? " <b>[" + System.Net.WebUtility.HtmlEncode(note) + "]</b>" : "");
        }
        /// <summary>
        /// The voucher type column appends upper-cased "Canceled" when the invoice is cancelled.
        /// For credited invoices it appends "CreditedButCancelled" if the credit itself was
        /// cancelled, else "Credited". Paid is blanked unless payments are included on an items
        /// grid and the voucher is not a cancel voucher.
        /// </summary>
        void gridView1_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e) {
            if (e.ListSourceRowIndex == DevExpress.XtraGrid.GridControl.InvalidRowHandle) return;
            if (e.Column == gcVoucherType) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(gridView1.GetRowHandle(e.ListSourceRowIndex)) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                if (invoice.CancelRelative != null) {
                    e.DisplayText = e.Value?.ToString() + " " + Misc.ToUpper2(DaltaVio.Resource1.Canceled);
                } else if (invoice.CreditRelative != null) {
                    string text = e.Value?.ToString() + " ";
                    if (invoice.CreditRelative.CancelRelative != null) text += Misc.ToUpper2(DaltaVio.Resource1.CreditedButCancelled);
                    else text += Misc.ToUpper2(DaltaVio.Resource1.Credited);
                    e.DisplayText = text;
                }
            } else if (e.Column == gcCustomer) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(gridView1.GetRowHandle(e.ListSourceRowIndex)) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                e.DisplayText = e.Value?.ToString();
            } else if (e.Column == gcPaid) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(gridView1.GetRowHandle(e.ListSourceRowIndex)) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                if (!(invoice.VDetail.IncludesPayments == IncludesPaymentEnum.Yes && invoice.VDetail.MainGrid == VoucherGrids.Items) || invoice.VDetail.IsCancelVoucherOf != null) e.DisplayText = string.Empty;
            }
        }
        /// <summary>
        /// The designer makes gcTransforms an unbound String column; each row's value is built here
        /// by TransformRelationsDesc.
        /// </summary>
        void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e) {
            if (e.Column == gcTransforms) {
                tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(gridView1.GetRowHandle(e.ListSourceRowIndex)) as tornevo.Core.ORM.Model.Invoice;
                if (invoice == null) return;
                e.Value = TransformRelationsDesc(invoice);
            }
        }
        /// <summary>
        /// A double left-click opens the clicked row for editing; EditInvoice(int) ignores group
        /// rows.
        /// </summary>
        void gridView1_RowCellClick(object sender, RowCellClickEventArgs e) {
            if (e.Button == MouseButtons.Left && e.Clicks == 2) EditInvoice(e.RowHandle);
        }
        /// <summary>
        /// Negative handles are group or invalid rows and are ignored; non-invoice rows are skipped
        /// too.
        /// </summary>
        void EditInvoice(int rowHandle) {
            if (rowHandle < 0) return;
            tornevo.Core.ORM.Model.Invoice invoice = gridView1.GetRow(rowHandle) as tornevo.Core.ORM.Model.Invoice;
            if (invoice != null) EditInvoice(invoice);
        }
        /// <summary>
        /// Enter opens the focused row for editing, following the same path as a double-click.
        /// </summary>
        void gridView1_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Enter) EditInvoice(gridView1.FocusedRowHandle);
        }
        void RaiseUpdateTreeViewMessages() {
            if (OwnerForm != null) OwnerForm.UpdateTreeViewMessages();
        }
        void RaiseEnableDelete(bool enabled) {
            if (OwnerForm != null) OwnerForm.EnableDelete(enabled);
        }
        /// <summary>
        /// Does nothing while the right panel is hidden. It reloads the current invoice as a full
        /// record before showing it. A failed load gives a null entry, which ShowDocumentReport
        /// shows as the empty panel. The method is async void, so callers do not wait for it.
        /// </summary>
        async void RaiseEnablePreview(bool enabled) {
            if (!IsRightPanelVisible) return;
            if (currentInvoice != null && enabled) {
                tornevo.Core.ORM.Model.Invoice[] invoices = LoadInvoices(new List<int>() { currentInvoice.Code });
                if (invoices.Any()) {
                    await ShowDocumentReport(invoices.FirstOrDefault());
                }
            } else {
                await ShowDocumentReport(null);
            }
        }
        void SetPriorityMenu() {
            if (OwnerForm != null) OwnerForm.SetPriorityMenu(PriorityMenu);
        }
        void SetDateFilterMenu() {
            if (OwnerForm != null) OwnerForm.SetDateFilterMenu(DateFilterMenu);
        }
        void SetTransformMenuDA() {
            if (OwnerForm != null) {
                // The null field is passed in, but CreateTransformationMenuItems builds a new menu
                // anyway; the result is stored so the next show reuses it.
                if (invoiceTransformMenuDA == null) invoiceTransformMenuDA = CreateTransformationMenuItems(invoiceTransformMenuDA, TransFromDA.Select(x => x.NewVT).ToArray());
                OwnerForm.SetTransformMenuDA(invoiceTransformMenuDA);
            }
        }
        void SetTransformMenuPayment() {
            if (OwnerForm != null) {
                // Payment targets are voucher types 501, 522 and 581; AllowTrans_Axeiako_Eispraxh
                // later reads each item's Tag.
                if (invoiceTransformMenuPayment == null) invoiceTransformMenuPayment = CreateTransformationMenuItems(invoiceTransformMenuPayment, new int[] { 501, 522, 581 });
                OwnerForm.SetTransformMenuPayment(invoiceTransformMenuPayment);
            }
        }
        void SetTransformApodEispraxisForou() {
            if (OwnerForm != null) {
                // Items for voucher types 583 and 658, the same types that decide
                // trans_forosdiamonis visibility in BarItemsVisibility.
                if (invoiceTransformMenuApodEispraxisForou == null) invoiceTransformMenuApodEispraxisForou = CreateTransformationMenuItems(invoiceTransformMenuApodEispraxisForou, new int[] { 583, 658 });
                OwnerForm.SetTransformMenuApodEispraxisForou(invoiceTransformMenuApodEispraxisForou);
            }
        }
        void ShowMessageMenu(Point location) {
            if (OwnerForm != null) OwnerForm.ShowMessageMenu(location);
        }
        /// <summary>
        /// The setter only stores a different reference; the preview and button updates happen in
        /// UpdateCurrentRecord, not here.
        /// </summary>
        tornevo.Core.ORM.Model.Invoice CurrentInvoice {
            get { return currentInvoice; }
            set {
                if (currentInvoice == value) return;
                currentInvoice = value;
            }
        }
        /// <summary>
        /// Each focus change updates the current record, then re-checks which bar items are
        /// enabled.
        /// </summary>
        void gridView1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            UpdateCurrentRecord();
            if (metadata != null) metadata.CheckAllToolStripIfEnabled();
        }
        void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e) {
            if (metadata != null) metadata.CheckAllToolStripIfEnabled();
        }
        /// <summary>
        /// Attached in RecordsDataChanged. The tree is reloaded only when the gcDate filter string
        /// changed, because the tree's query uses that date condition. Example: a new date range
        /// reloads it, while a customer filter does not. Either way the top row is focused.
        /// </summary>
        void gridView1_ColumnFilterChanged(object sender, EventArgs e) {
            if (gcdatefilter != gcDate.FilterInfo.FilterString) {
                ReloadViewAndRefocus(new ActivityEnum[] { ActivityEnum.Sales, ActivityEnum.Purchases });
                gcdatefilter = gcDate.FilterInfo.FilterString;
            }
            gridView1.FocusedRowHandle = 0;
            UpdateCurrentRecord();
        }
        /// <summary>
        /// Negative handles (group rows, or no rows) clear CurrentInvoice; then the preview and
        /// delete state follow the focused row.
        /// </summary>
        void UpdateCurrentRecord() {
            if (lockUpdateCurrentMessage) return;
            if (gridView1.FocusedRowHandle >= 0) {
                CurrentInvoice = gridView1.GetFocusedRow() as tornevo.Core.ORM.Model.Invoice;
            } else {
                CurrentInvoice = null;
            }
            RaiseEnablePreview(gridView1.FocusedRowHandle >= 0);
            RaiseEnableDelete(EnableDelete);
        }
        /// <summary>
        /// Handles module-specific tags, then always calls the base. For "rightpanel" it runs after
        /// the base call, saves the panel state and loads the preview if the panel is now shown.
        /// </summary>
        protected internal override void ButtonClick(string tag) {
            switch (tag) {
                case "RotateLayout":
                    layoutControl1.Root.RotateLayout();
                    break;
                case "GroupingSummaries":
                    // Switches group footers between Hidden and VisibleIfExpanded.
                    gridView1.OptionsView.GroupFooterShowMode = gridView1.OptionsView.GroupFooterShowMode != GroupFooterShowMode.Hidden ? GroupFooterShowMode.Hidden : GroupFooterShowMode.VisibleIfExpanded;
                    break;
                case "FlipLayout":
                    layoutControl1.Root.FlipLayout();
                    break;
                case "NewMail":
                    CreateNewInvoice();
                    break;
                case "EditMail":
                    EditInvoice(CurrentInvoice);
                    break;
                case "Unread/Read":
                    // (Left from the mail client the module began as: invoices have no read flag,
                    // so there is nothing to toggle.)
                    gridView1.LayoutChanged();
                    OwnerForm.ReadMessagesChanged();
                    break;
                case "CloseSearch":
                    findControlManager.CloseSearchToolsRibbonPage();
                    break;
                case "ResetColumns":
                    OwnerForm.FilterColumnManager.SetDefault();
                    break;
                case "ClearFilter":
                    gridView1.ActiveFilter.Clear();
                    break;
                case "ShowPreview":
                    TogglePreview();
                    break;
            }
            base.ButtonClick(tag);
            if (tag == "rightpanel") {
                PrepareRightPanel();
                RaiseEnablePreview(gridView1.FocusedRowHandle >= 0);
            }
        }
        /// <summary>
        /// Null gives Ignore. When Code is -1 and VoucherType is 0, a voucher type is chosen first,
        /// and cancelling that gives Cancel. A form that starts as Abort ends the loop. create_new
        /// repeats the loop with a fresh invoice; create_copy copies and stops. Reloading happens
        /// only when something was touched. Example: force_touch with no ChangedInvoice reloads
        /// nothing, since the list is empty.
        /// </summary>
        DialogResult EditInvoice(tornevo.Core.ORM.Model.Invoice current, bool force_touch = false, params KeyValuePair<string, object>[] args) {
            if (current == null) return DialogResult.Ignore;
            DialogResult result = DialogResult.Cancel;
            List<tornevo.Core.ORM.Model.Invoice> changed = new List<tornevo.Core.ORM.Model.Invoice>();
            if (current.Code == -1 && current.VoucherType == 0) {
                if (!PrepareInvoiceTreeForSelection(current, args)) return DialogResult.Cancel;
            }
            bool touched = force_touch;
            bool editing = true;
            while (editing) {
                // One form per loop pass, disposed by using before the next pass.
                using (frmEditInvoice frm = new frmEditInvoice(current, OwnerForm.Ribbon, args)) {
                    if (frm.DialogResult == DialogResult.Abort) {
                        result = frm.DialogResult;
                        break;
                    }
                    tornevo.Core.ORM.Model.VoucherType vtype = current.GetVoucherType(null);
                    // Vouchers whose main grid is Items get 1130x820, all others 800x700.
                    Size size = vtype != null && vtype.MainGrid == VoucherGrids.Items ? new Size(1130, 820) : new Size(800, 700);
                    FormUtils.PlaceFormCenter(frm, size, OwnerForm, 9, 9, false);
                    result = frm.ShowDialog(OwnerForm);
                    touched = touched || frm.myc.Metadata.Touched;
                    if (frm.myc.Metadata.Touched || force_touch) {
                        if (frm.ChangedInvoice != null) changed.Add(frm.ChangedInvoice);
                    }
                    if (frm.create_new) {
                        current = new tornevo.Core.ORM.Model.Invoice();
                        editing = PrepareInvoiceTreeForSelection(current);
                        args = null;
                    } else if (frm.create_copy) {
                        // CopyVoucher opens its own EditInvoice for the copy, so editing nests
                        // there.
                        if (AllowCopy_All(frm.ChangedInvoice)) {
                            CopyVoucher(frm.ChangedInvoice);
                        }
                        args = null;
                        editing = false;
                    } else editing = false;
                }
            }
            changed.RemoveAll(p => p == null);
            if (touched) ReloadRecordsAfterChanges(changed);
            return result;
        }
        /// <summary>
        /// One change refocuses by code and voucher type. Several changes reload the distinct
        /// activities. Example: three sales invoices give [Sales]. Open Contacts or Items modules
        /// are flagged to refresh their data sources.
        /// </summary>
        void ReloadRecordsAfterChanges(List<tornevo.Core.ORM.Model.Invoice> changed) {
            if (changed == null || changed.Count == 0) return;
            if (changed.Count == 1 && changed[0] != null) {
                ReloadViewAndRefocus(new int[] { changed[0].Code, changed[0].VoucherType });
            } else {
                ReloadViewAndRefocus(changed.Select(k => k.IsSales ? ActivityEnum.Sales : ActivityEnum.Purchases).Distinct().ToArray());
            }
            if (_Program.mainFormNew.OpenModules.Find(p => p is Contacts) != null) {
                BaseModule.UpdateDatasources = true;
            }
            if (_Program.mainFormNew.OpenModules.Find(p => p is Items) != null) {
                BaseModule.UpdateDatasources = true;
            }
        }
        /// <summary>
        /// With invi_relative and invi_type both present, the type comes from RelativeVouchers and
        /// is matched later by lval_code. Otherwise a dialog runs: OK sets a non-zero code, Retry
        /// opens a fresh dialog, and anything else returns false. Finally IsSales is copied from
        /// the matching voucher type.
        /// </summary>
        bool PrepareInvoiceTreeForSelection(tornevo.Core.ORM.Model.Invoice current, params KeyValuePair<string, object>[] args) {
            bool isrelative = false;
            if (args.Any(p => p.Key == "invi_relative") && args.Any(p => p.Key == "invi_type")) {
                current.VoucherType = tornevo.Core.Configuration2.data.RelativeVouchers[(int)args.First(p => p.Key == "invi_type").Value];
                isrelative = true;
            } else {
                DialogResult retry;
                do {
                    retry = DialogResult.None;
                    using (MyNotDirectXForm dialog = GetPreferredDialog()) {
                        DialogResult choice = dialog.ShowDialog(OwnerForm);
                        if (choice == DialogResult.OK) {
                            ICaption<int> caption = (ICaption<int>)dialog;
                            if (caption.Code != 0) {
                                current.VoucherType = caption.Code;
                            }
                        } else if (choice == DialogResult.Retry) {
                            retry = DialogResult.Retry;
                        } else {
                            return false;
                        }
                    }
                } while (retry == DialogResult.Retry);
            }
            tornevo.Core.ORM.Model.VoucherType vtype = ObjectLists.VoucherTypes.Find(p => (!isrelative && p.Code == current.VoucherType) || (isrelative && p.lval_code == current.VoucherType));
            current.IsSales = vtype.IsSales;
            return true;
        }
        /// <summary>
        /// Option value 1 picks the list dialog; a missing or other value picks the tree dialog.
        /// The caller disposes the returned form.
        /// </summary>
        internal static MyNotDirectXForm GetPreferredDialog() {
            if (tornevo.Core.Configuration2.options.GetItemValueInt(OptItems.UI_Dialogs_VoucherTypes).GetValueOrDefault() == 1) return new frmVoucherTypesSelect();
            return new frmInvoiceTreeSelect();
        }
        /// <summary>
        /// A manual reload covers both sales and purchases.
        /// </summary>
        protected override void ManualReload() {
            ReloadViewAndRefocus(new ActivityEnum[] { ActivityEnum.Sales, ActivityEnum.Purchases });
        }
        /// <summary>
        /// Turns the gcDate filter into an SQL where clause and replaces the quoted grid field name
        /// with I.invi_date, so the tree's query filters on the table column. Example: "Date" &gt;=
        /// X becomes I.invi_date &gt;= X.
        /// </summary>
        public override void ReloadViewAndRefocus(ActivityEnum[] activities) {
            if (uctree != null) {
                string datecondition = tornevo.Core.Configuration.conn.GetWhereClause(gcDate.FilterInfo.FilterCriteria);
                uctree.Datecondition = datecondition.Replace("\"" + gcDate.FieldName + "\"", "I.invi_date");
                uctree.ReloadFromRoot(activities);
            }
            RaiseUpdateTreeViewMessages();
        }
        /// <summary>
        /// With fewer than two ids it uses the current invoice's code and type. A relative voucher
        /// type is mapped through RelativeVouchers and LvalToVtyp at most twice; a plain lval is
        /// mapped once. The tree list is updated and focused on that type. Then the grid row whose
        /// Code equals the first id is focused; -1 skips that.
        /// </summary>
        public override void ReloadViewAndRefocus(params int[] reloadorfocuse_id) {
            if (reloadorfocuse_id.Length < 2 && CurrentInvoice != null) {
                reloadorfocuse_id = new int[] { CurrentInvoice.Code, CurrentInvoice.VoucherType };
            }
            int changedcode = reloadorfocuse_id.Length != 0 ? reloadorfocuse_id[0] : -1;
            int vtype = reloadorfocuse_id.Length > 1 ? reloadorfocuse_id[1] : -1;
            if (uctree != null) {
                var data = tornevo.Core.Configuration2.data;
                if (data.RelativeVouchers.ContainsKey(vtype)) {
                    vtype = data.LvalToVtyp[data.RelativeVouchers[vtype]];
                    if (data.RelativeVouchers.ContainsKey(vtype)) {
                        vtype = data.LvalToVtyp[data.RelativeVouchers[vtype]];
                    }
                } else if (data.LvalToVtyp.ContainsKey(vtype)) {
                    vtype = data.LvalToVtyp[vtype];
                }
                uctree.Datecondition = tornevo.Core.Configuration.conn.GetWhereClause(gcDate.FilterInfo.FilterCriteria).Replace("\"" + gcDate.FieldName + "\"", "I.invi_date");
                uctree.UpdateMessagesList(vtype, true);
                uctree.FocusItem(vtype);
            }
            RaiseUpdateTreeViewMessages();
            if (changedcode >= 0) {
                int index = (gridControl1.DataSource as List<tornevo.Core.ORM.Model.Invoice>).FindIndex(p => p.Code == changedcode);
                if (index >= 0) gridView1.FocusedRowHandle = gridView1.GetRowHandle(index);
            }
            UpdateCurrentRecord();
        }
        /// <summary>
        /// Hidden when forced false or when the owner form's ShowPreview is off. Example:
        /// TogglePreview() with ShowPreview on shows two preview lines without horizontal grid
        /// lines.
        /// </summary>
        void TogglePreview(bool? forcepreview = null) {
            bool hide = forcepreview == false || (OwnerForm != null && !OwnerForm.ShowPreview);
            if (hide) {
                gridView1.OptionsView.ShowPreview = false;
                gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.True;
                if (OwnerForm != null && OwnerForm.ShowPreview) OwnerForm.ShowPreview = false;
            } else {
                gridView1.OptionsView.ShowPreview = true;
                gridView1.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
                gridView1.PreviewLineCount = 2;
                if (OwnerForm != null && OwnerForm.ShowPreview) OwnerForm.ShowPreview = true;
            }
        }
        /// <summary>
        /// True when any selected handle is 0 or more, that is, a data row; selected group rows
        /// have negative handles.
        /// </summary>
        bool EnableDelete {
            get {
                foreach (int row in gridView1.GetSelectedRows()) {
                    if (row >= 0) return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Opens a new, empty invoice through EditInvoice.
        /// </summary>
        void CreateNewInvoice() {
            EditInvoice(new tornevo.Core.ORM.Model.Invoice());
        }
        /// <summary>
        /// Detaching ColumnFilterChanged while the list is assigned keeps
        /// gridView1_ColumnFilterChanged from reloading and refocusing during the swap. The
        /// timeline counts visible invoices per date on the sales or purchases side of the list's
        /// voucher type, not only that type. Example: a sales type gives issales "1".
        /// </summary>
        protected internal override void RecordsDataChanged(object sender, DataSourceChangedEventArgs args) {
            partName = args.Caption;
            gridView1.ColumnFilterChanged -= gridView1_ColumnFilterChanged;
            gridView1.BeginUpdate();
            gridControl1.DataSource = args.List;
            gridView1.EndUpdate();
            gridView1.ColumnFilterChanged += gridView1_ColumnFilterChanged;
            daterange.RangeControl = rangeControl1;
            invoicetype = args.Type;
            string datesql = tornevo.Core.Configuration.conn.DateSQLText("invi_date");
            string issales = ObjectLists.GetVoucherDetail((int)invoicetype).IsSales ? "1" : "0";
            string sql = $@"
select      {datesql} as TimeStamp,
            count(*) as Value 
from        [Invoices] 
where       invi_visible = 1 
and         invi_issales =  {issales} 
group by    {datesql} 
order by    {datesql}";
            // Each result row becomes a TimeValue; the count is cast to long first, whatever
            // numeric type the database returns.
            var timeline = tornevo.Core.Configuration.conn.QueryScriptList(sql, null, null, true, null).Select(p => new TimeValue() {
                TimeStamp = Convert.ToDateTime(p["TimeStamp"]),
                Value = tornevo.Core.API.Utils.SqlNumericUtils.EnsureCast<long>(p["Value"])
            });
            daterange.UpdateData(timeline);
            // The as-cast leaves uctree null when the sender is not the invoices tree, and the
            // reload methods then skip the tree.
            uctree = sender as ucInvoicesTree;
            MetaData.PrepareGridView(gridControl1.MainView as GridView, GridOptions.All, false, false);
            UpdateCurrentRecord();
        }

        /// <summary>
        /// Scans the grid's child controls for the find panel and returns null when none has been
        /// created.
        /// </summary>
        private DevExpress.XtraGrid.Controls.FindControl FindControl {
            get {
                foreach (Control c in gridControl1.Controls) {
                    DevExpress.XtraGrid.Controls.FindControl fc = c as DevExpress.XtraGrid.Controls.FindControl;
                    if (fc != null) return fc;
                }
                return null;
            }
        }
        /// <summary>
        /// Built on first use from the ribbon manager with the Low and High icons; it needs ribbon
        /// to be set.
        /// </summary>
        PopupMenu PriorityMenu {
            get {
                if (priorityMenu == null) priorityMenu = new PriorityMenu(ribbon.Manager, gridView1, DaltaVio.Properties.Resources.Low16x16, DaltaVio.Properties.Resources.High16x16);
                return priorityMenu;
            }
        }
        /// <summary>
        /// Built on first use; it needs FilterCriteriaManager and daterange, which ShowModule sets
        /// before SetDateFilterMenu.
        /// </summary>
        PopupMenu DateFilterMenu {
            get {
                if (dateFilterMenu == null) dateFilterMenu = new DateFilterMenu(ribbon.Manager, gridView1, this.FilterCriteriaManager, daterange);
                return dateFilterMenu;
            }
        }
        /// <summary>
        /// The menu argument is overwritten. Each target gets a button captioned with the voucher
        /// type's display name, tagged with its VoucherDetail. Its click runs CopyMultipleVouchers
        /// for that code, then turns multi-select off. Each closure keeps its own vtyp_code because
        /// C# gives each foreach pass a new variable.
        /// </summary>
        PopupMenu CreateTransformationMenuItems(PopupMenu menu,  int[] targetvtyp) {
            menu = new PopupMenu(ribbon.Manager);
            foreach (int vtyp_code in targetvtyp) {
                var target_vtyp = new BarButtonItem(ribbon.Manager, tornevo.Core.ORM.Model.VoucherType.GetDisplayName(vtyp_code,false));
                target_vtyp.Tag = ObjectLists.GetVoucherDetail(vtyp_code);
                target_vtyp.ItemClick += (o, item) => {
                    CopyMultipleVouchers(vtyp_code);
                    ListPresenter.ToggleBarButton("multiselect", false);
                };
                target_vtyp.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
                menu.ItemLinks.Add(target_vtyp);
            }
            return menu;
        }
        void MakeFocusedRowVisible() {
            gridView1.MakeRowVisible(gridView1.FocusedRowHandle);
        }
        /// <summary>
        /// After the base handles the key, Ctrl+E moves focus to the find box when the find panel
        /// exists.
        /// </summary>
        public override void SendKeyDown(KeyEventArgs e) {
            base.SendKeyDown(e);
            if (e.KeyData == (Keys.E | Keys.Control)) {
                if (FindControl != null) {
                    FindControl.FindEdit.Focus();
                }
            }
        }
        protected override bool AllowZoomControl { get { return true; } }
        private void gridView1_ColumnPositionChanged(object sender, EventArgs e) {
            CalcPreviewIndent();
        }
        /// <summary>
        /// Sets a fixed 20-pixel preview indent; column moves call it again but the value stays the
        /// same.
        /// </summary>
        private void CalcPreviewIndent() {
            int priorityColumnIndent = 20;
            gridView1.PreviewIndent = priorityColumnIndent;
        }
        /// <summary>
        /// Builds two preview lines. Example: AFM "123" and name "N" give "123 - N\n addr area". An
        /// empty AFM drops the " - " separator.
        /// </summary>
        private void gridView1_CalcPreviewText(object sender, CalcPreviewTextEventArgs e) {
            tornevo.Core.ORM.Model.Invoice target  = e.Row as tornevo.Core.ORM.Model.Invoice;
            if (target != null) {
                e.PreviewText = (target.CustomerAFM + (!string.IsNullOrEmpty(target.CustomerAFM) ? " - " : "") + target.CustomerTaxaName + "\n " + target.CustomerAddress + " " + target.CustomerArea).TrimStart();
            }
        }

        /// <summary>
        /// One point of the range control's timeline: a date and the number of invoices on that
        /// date.
        /// </summary>
        class TimeValue : ITimeValue {
            public DateTime TimeStamp { get; set; }
            public decimal Value { get; set; }
        }
    }
}
