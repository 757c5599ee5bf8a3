/*
 * Builds the main window and switches the modules shown in it. The constructor creates the ribbon,
 * the navigation groups, the module panel and the status bar. Each navigation group's Tag is a
 * NavBarGroupTagObject naming a module type, and ModulesNavigator creates that module on first
 * use, hides the previous one and shows it in the shared panel. Every ribbon item carries its
 * command in both Name and Tag, so a click reaches the current module's ButtonClick and Getbbi can
 * find the item by either. Sign box commands run one at a time under a single static lock.
 */
namespace DevExpress.MailClient.Win {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using DaltaVio;
    using DaltaVio.DX.Modules;
    using DaltaVio.DX.Modules.Office;
    using DaltaVio.DX.Modules.Reports;
    using DevExpress.ApplicationUI.Demos;
    using DevExpress.Utils.Taskbar;
    using DevExpress.Utils.Taskbar.Core;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraRichEdit.UI;
    using DevExpress.XtraSpreadsheet.UI;
    using DaltaVio.DX.Forms;
    using tornevo.Core;
    using tornevo.Core.API;
    using tornevo.Core.SignBox;

    /// <summary>
    /// The main window: a ribbon whose items the modules bind to by Tag (see
    /// MetaData.SetupRibbonControls_New) or receive through ButtonClick, the modules navigator on
    /// the left, the current module in the middle and the status bar.
    /// </summary>
    public class frmMain : MyRibbonForm {
        /// <summary>
        /// Fixed window caption; the constructor copies it into Text.
        /// </summary>
        public string DefaultCaption { get { return "i-spirit"; } }

        public ModulesNavigator modulesNavigator;
        public NavBarControl navBarControl;
        /// <summary>
        /// Each group's Tag holds a NavBarGroupTagObject whose Module stays null until
        /// ModulesNavigator first shows that group.
        /// </summary>
        public NavBarGroup nbgDesktop, nbgInvoices, nbgContacts, nbgItems, nbgReports;
        /// <summary>The voucher types of the invoices' group: the type chosen lists its invoices in the Invoices module.</summary>
        public ucInvoicesTree ucInvoicesTree;
        /// <summary>
        /// AddGroup creates these four groups hidden, so they are not listed in the navigator until
        /// something makes them visible.
        /// </summary>
        public NavBarGroup SpreadsheetGroup, WordProcessingGroup, VoucherTypesGroup, FileManagerGroup;
        public SpreadsheetBarController spreadsheetBarController;
        public RichEditBarController richEditBarController;
        public TaskbarAssistant TaskbarAssistant;

        /// <summary>
        /// Items of the View page that a module may show, hide or press (found by their Tag).
        /// </summary>
        public List<BarItem> AllowCustomizationMenuList = new List<BarItem>();
        /// <summary>
        /// Created in CreateRibbon; the first two are check buttons, and ClearFilterItem is a plain
        /// button.
        /// </summary>
        public BarItem ShowDraftInvoices, IsManualInvoices, ClearFilterItem;

        /// <summary>
        /// StyleChanged re-raises the default look-and-feel's StyleChanged with this form as
        /// sender; AllWidgetsShown is raised in the Shown handler after the desktop module is
        /// shown.
        /// </summary>
        public event EventHandler StyleChanged;
        public event EventHandler AllWidgetsShown;

        RibbonControl ribbonControl;
        RibbonPage homePage, viewPage;
        PanelControl modulePanel;
        BarStaticItem siInfo, siBackup;
        /// <summary>
        /// Kept in fields so ShowPreview and the SetDropDown wrappers can reach these items without
        /// a Getbbi lookup.
        /// </summary>
        BarButtonItem bbiShowPreview, bbiTransformDA, bbiTransformPayment, bbiTransformApodEispraxisForou, bbiDateFilter, bbiPriority;
        PopupMenu messageMenu;
        /// <summary>
        /// Static, so one lock covers every instance; InvokeBoxCommand holds it for the whole of
        /// each sign box command.
        /// </summary>
        static readonly object boxlock = new object();

        public frmMain() {
            Text = DefaultCaption;
            Size = new Size(1280, 800);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = DaltaVio.Resource1.appicon;

            ribbonControl = new RibbonControl();
            Ribbon = ribbonControl;
            // CreateRibbon links the status items into StatusBar, so the status bar has to be
            // assigned before CreateRibbon runs.
            StatusBar = new RibbonStatusBar { Ribbon = ribbonControl };
            CreateRibbon();

            navBarControl = new NavBarControl { Dock = DockStyle.Left, Width = 230, PaintStyleKind = NavBarViewKind.NavigationPane };
            nbgDesktop = AddGroup(DaltaVio.Properties.Resources.DashboardWidgets, typeof(DashboardWidgets), true);
            nbgInvoices = AddGroup(DaltaVio.Properties.Resources.InvoicesName, typeof(Invoices), true);
            ucInvoicesTree = new ucInvoicesTree { Dock = DockStyle.Fill };
            // The invoices group hosts the voucher types tree as a control instead of a list of
            // links.
            nbgInvoices.GroupStyle = NavBarGroupStyle.ControlContainer;
            nbgInvoices.ControlContainer = new NavBarGroupControlContainer();
            nbgInvoices.ControlContainer.Controls.Add(ucInvoicesTree);
            // Forwards tree data changes to the Invoices module; Module is null until that group
            // is first shown, and the null check skips the call until then.
            ucInvoicesTree.DataSourceChanged += (s, e) => ((NavBarGroupTagObject)nbgInvoices.Tag).Module?.RecordsDataChanged(ucInvoicesTree, e);
            nbgContacts = AddGroup(DaltaVio.Resource1.Customer, typeof(Contacts), true);
            nbgItems = AddGroup(DaltaVio.Resource1.Item, typeof(Items), true);
            nbgReports = AddGroup("Αναφορές", typeof(ucPivotGrid), true);
            SpreadsheetGroup = AddGroup(DaltaVio.Resource1.Spreadsheets, typeof(OfficeSpreadsheet), false);
            WordProcessingGroup = AddGroup(DaltaVio.Resource1.WordProcessing, typeof(OfficeWordProcessing), false);
            VoucherTypesGroup = AddGroup("Τύποι παραστατικών", typeof(VoucherTypes_UI), false);
            FileManagerGroup = AddGroup("Αρχεία", typeof(Attachments), false);
            // Selecting a group shows its module with the group caption and merges no module
            // ribbon.
            navBarControl.ActiveGroupChanged += (s, e) => modulesNavigator.ChangeGroup(e.Group, e.Group.Caption);

            modulePanel = new PanelControl { Dock = DockStyle.Fill, BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder };
            // The ActiveGroupChanged handler above reads this field only when the event fires, and
            // the group is first set in the Shown handler, after this assignment.
            modulesNavigator = new ModulesNavigator(ribbonControl, modulePanel);

            spreadsheetBarController = new SpreadsheetBarController();
            // The items/customers export opens its file in the spreadsheet module, shown as the desktop's Spreadsheet link shows it.
            Configuration2.OpenSpreadsheetInApp = (filename, tag) => {
                // The predicate keeps only the module ribbon whose type comes from the spreadsheet
                // assembly, so only that ribbon's pages join the main ribbon.
                modulesNavigator.ChangeGroup(SpreadsheetGroup, "Spreadsheet", rb => rb.GetType().Assembly.FullName.Contains("XtraSpreadsheet"));
                // ChangeGroup has just created the module if it did not exist, so Module is set
                // and the cast to OfficeSpreadsheet can succeed.
                var sheet = (OfficeSpreadsheet)((NavBarGroupTagObject)SpreadsheetGroup.Tag).Module;
                spreadsheetBarController.Control = sheet.SpreadsheetControl;
                return sheet.LoadDocumentForItems(filename, tag);
            };
            richEditBarController = new RichEditBarController();
            TaskbarAssistant = new TaskbarAssistant { ParentControl = this };

            // WinForms docks the last added control first: the ribbon takes the top, the status
            // bar the bottom, the navigator the left side, and the Fill panel gets the rest.
            Controls.Add(modulePanel);
            Controls.Add(navBarControl);
            Controls.Add(StatusBar);
            Controls.Add(ribbonControl);

            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += (s, e) => StyleChanged?.Invoke(this, e);
            Shown += frmMain_Shown;
        }

        void frmMain_Shown(object sender, EventArgs e) {
            // If setting ActiveGroup also raises ActiveGroupChanged, the next ChangeGroup finds
            // the module already created and current, so it is neither recreated nor hidden, and
            // only ShowModule runs again with firstShow false.
            navBarControl.ActiveGroup = nbgDesktop;
            modulesNavigator.ChangeGroup(nbgDesktop, "Desktop");
            AllWidgetsShown?.Invoke(this, EventArgs.Empty);
            // Ends the loading state at startup, once the desktop and its widgets are shown.
            Configuration.Out.RestoreApp();
        }

        NavBarGroup AddGroup(string caption, Type moduleType, bool visible) {
            // The Name comes from the module type; typeof(Items), for example, gives "nbgItems".
            var group = new NavBarGroup(caption) { Name = "nbg" + moduleType.Name, Visible = visible, GroupStyle = NavBarGroupStyle.LargeIconsList };
            group.Tag = new NavBarGroupTagObject(moduleType.Name, moduleType);
            navBarControl.Groups.Add(group);
            return group;
        }

        #region ribbon
        /// <summary>
        /// The ribbon holds the items that the modules bind to: an item's Tag is the name of a
        /// module's FormButton (MetaData.SetupRibbonControls_New) or the command its ButtonClick
        /// receives; groups and items are found by Name (Ribbon.GetGroupByName, Getbbi).
        /// </summary>
        void CreateRibbon() {
            homePage = new RibbonPage("Αρχική") { Name = "homeRibbonPage" };
            viewPage = new RibbonPage("Προβολή") { Name = "viewRibbonPage" };
            ribbonControl.Pages.Add(homePage);
            ribbonControl.Pages.Add(viewPage);

            // Every AddItem call gives the item the same string as Name and Tag, so Getbbi finds
            // it either way and the click handler passes that string to the module.
            var rpgActions = AddGroup(homePage, "rpgActions", "Ενέργειες");
            AddItem(rpgActions, "NewMail", "Νέο", "actions/add.svg");
            AddItem(rpgActions, "EditMail", "Επεξεργασία", "edit/edit.svg");
            AddItem(rpgActions, "DeleteItem", "Διαγραφή", "edit/delete.svg");
            AddItem(rpgActions, "preview", "Προεπισκόπηση", "print/preview.svg");
            AddItem(rpgActions, "select", "Επιλογή", "actions/apply.svg");
            AddItem(rpgActions, "refresh", "Ανανέωση", "actions/refresh.svg");
            // As a check button, this item toggles its Down state on each click.
            AddItem(rpgActions, "multiselect", "Πολλαπλή επιλογή", "actions/selectall.svg").ButtonStyle = BarButtonStyle.Check;

            var rpgInvoice = AddGroup(homePage, "rpgInvoice", "Παραστατικό");
            foreach (var tag in new[] { "copyinvoice", "cancelinvoice", "creditinvoice", "viewcontact", "sendemail", "printpreview", "linktoprovider", "digitalclients" })
                AddItem(rpgInvoice, tag, Caption(tag), null);
            // These three items are kept in fields so SetTransformMenuDA, SetTransformMenuPayment
            // and SetTransformMenuApodEispraxisForou can turn them into drop-downs later.
            bbiTransformDA = AddItem(rpgInvoice, "trans_deltioapostolis", Caption("trans_deltioapostolis"), null);
            bbiTransformPayment = AddItem(rpgInvoice, "trans_axeiako_eispraxh", Caption("trans_axeiako_eispraxh"), null);
            bbiTransformApodEispraxisForou = AddItem(rpgInvoice, "trans_forosdiamonis", Caption("trans_forosdiamonis"), null);
            foreach (var tag in new[] { "trans_apodforosdiamonis", "trans_asaeta", "trans_aplo45" })
                AddItem(rpgInvoice, tag, Caption(tag), null);

            var rpgMYF = AddGroup(homePage, "rpgMYF", "myDATA");
            foreach (var tag in new[] { "mydata_sendinvoices", "mydata_sendinvoices_expenses", "mydata_cancelinvoices", "mydata_cancelinvoices_expenses", "mydata_sendclassifications", "mydata_sendclassificationsfromothers", "mydata_requestall", "mydata_requestdocsfromothers", "mydata_onlypending", "mydata_onlypendingfromothers" })
                AddItem(rpgMYF, tag, Caption(tag), null);

            var rpgAreas = AddGroup(homePage, "rpgAreas", "Αναφορές");
            AddItem(rpgAreas, "gridbutton", "Πίνακας", "grid/grid.svg");
            AddItem(rpgAreas, "pivotbutton", "Pivot", "grid/pivot.svg");
            AddItem(rpgAreas, "exportedcolumns", "Εξαγωγή", "export/export.svg");
            AddItem(rpgAreas, "reportpreview", "Προεπισκόπηση", "print/preview.svg");
            var glschemas = AddItem(rpgAreas, "GLSchemas", "GL", null);
            glschemas.ButtonStyle = BarButtonStyle.DropDown;
            glschemas.DropDownControl = new PopupMenu(ribbonControl.Manager); // the general-accounts schemas (GeneralAccountsReport fills it)

            var rpgTotals = AddGroup(homePage, "rpgTotals", "Σύνολα");
            foreach (var tag in new[] { "PivotHeaderArea", "PivotColumnGrandTotals", "PivotColumnTotals", "PivotRowGrandTotals", "PivotRowTotals" })
                AddItem(rpgTotals, tag, Caption(tag), null).ButtonStyle = BarButtonStyle.Check;

            var rpgPivotBookView = AddGroup(homePage, "rpgPivotBookView", "Βιβλίο");
            foreach (var tag in new[] { "pivotbooka", "pivotbookb", "pivotbookc" })
                AddItem(rpgPivotBookView, tag, Caption(tag), null).ButtonStyle = BarButtonStyle.Check;

            var rbgFiles = AddGroup(homePage, "rbgFiles", "Αρχεία");
            AddItem(rbgFiles, "PivotSave", "Αποθήκευση", "save/save.svg");
            AddItem(rbgFiles, "PivotLoad", "Άνοιγμα", "actions/open.svg");

            AddGroup(homePage, "rpgInvoicesFilterData", "Φίλτρα"); // the invoices' filter group (Invoices hides it)
            var rpgFilterData = AddGroup(homePage, "rpgFilterData", "Περίοδος");
            // The date fields are BarEditItem editors built on RepositoryItemDateEdit, not
            // buttons, so they go through AddEditItem.
            AddDateItem(rpgFilterData, "datefrom", "Από");
            AddDateItem(rpgFilterData, "dateto", "Έως");
            // The BarButtonItem_tag constants act as tags here and as keys in the captions table,
            // so the two have to stay equal.
            foreach (var tag in new[] { "includecancelled", "includedispatch", BarButtonItem_tag.bbiEkMetaforas, BarButtonItem_tag.bbiCustomerBalancesEkMetaforas, BarButtonItem_tag.bbiZeroBalances })
                AddItem(rpgFilterData, tag, Caption(tag), null).ButtonStyle = BarButtonStyle.Check;
            // Both start as plain buttons; SetDateFilterMenu and SetPriorityMenu turn them into
            // drop-downs.
            bbiDateFilter = AddItem(rpgFilterData, "DateFilter", "Περίοδος", null);
            bbiPriority = AddItem(rpgFilterData, "Priority", "Προτεραιότητα", null);
            ShowDraftInvoices = AddItem(rpgFilterData, "ShowDraftInvoices", DaltaVio.Resource1.DraftInvoice, null);
            ((BarButtonItem)ShowDraftInvoices).ButtonStyle = BarButtonStyle.Check;
            IsManualInvoices = AddItem(rpgFilterData, "IsManualInvoices", DaltaVio.Resource1.Manual_Invoice, null);
            ((BarButtonItem)IsManualInvoices).ButtonStyle = BarButtonStyle.Check;
            ClearFilterItem = AddItem(rpgFilterData, "ClearFilter", "Καθαρισμός φίλτρου", null);

            // The spreadsheet's page (OfficeSpreadsheet selects it by name): the import/export of items.
            var spreadsheetPage = new RibbonPage(DaltaVio.Resource1.Spreadsheets) { Name = "homeRibbonPage1" };
            ribbonControl.Pages.Add(spreadsheetPage);
            var rpgImport = AddGroup(spreadsheetPage, "rpg_importfile_items", "Εισαγωγή");
            foreach (var tag in new[] { "importfile_items", "exportfile_items", "emptyfile_items", "importnexterror" })
                AddItem(rpgImport, tag, Caption(tag), null);

            var rpgLayout = AddGroup(viewPage, "rpgLayout", "Προβολή");
            foreach (var tag in new[] { "columnchooser", "restorelayout", "expandcollapsegroup", "invokefilter", "reload" })
                AddItem(rpgLayout, tag, Caption(tag), null);
            // The saved layouts of the list (ListPresenter.UpdateSelectedLayouts fills its editor).
            AddEditItem(rpgLayout, "selectlayout", Caption("selectlayout"), new RepositoryItemComboBox());
            bbiShowPreview = AddItem(rpgLayout, "ShowPreview", "Προεπισκόπηση", null);
            bbiShowPreview.ButtonStyle = BarButtonStyle.Check;
            // These five items and ShowPreview, added after the loop, make up
            // AllowCustomizationMenuList.
            foreach (var tag in new[] { "rightpanel", "FlipLayout", "RotateLayout", "GroupingSummaries", "ResetColumns" }) {
                var bi = AddItem(rpgLayout, tag, Caption(tag), null);
                AllowCustomizationMenuList.Add(bi);
            }
            AllowCustomizationMenuList.Add(bbiShowPreview);

            var rpgSkins = AddGroup(viewPage, "rpgSkins", "Θέματα");
            var gallery = new SkinRibbonGalleryBarItem(ribbonControl.Manager) { Name = "skinGallery" };
            // The skin gallery is linked directly to the group; a skin change shows up through the
            // StyleChanged forwarding set up in the constructor.
            rpgSkins.ItemLinks.Add(gallery);

            siInfo = new BarStaticItem { Name = "siInfo" };
            // Hidden until StartBackup and hidden again by StopBackup.
            siBackup = new BarStaticItem { Name = "siBackup", Caption = DaltaVio.Resource1.BackupInProgress, Visibility = BarItemVisibility.Never };
            ribbonControl.Items.AddRange(new BarItem[] { siInfo, siBackup });
            StatusBar.ItemLinks.Add(siInfo);
            StatusBar.ItemLinks.Add(siBackup);

            messageMenu = new PopupMenu(ribbonControl.Manager);
            // A single handler serves every item clicked on this ribbon.
            ribbonControl.ItemClick += ribbonControl_ItemClick;
        }

        /// <summary>The captions of the ribbon commands (by Tag).</summary>
        static readonly Dictionary<string, string> captions = new Dictionary<string, string> {
            { "copyinvoice", "Αντιγραφή" }, { "cancelinvoice", "Ακυρωτικό" }, { "creditinvoice", "Πιστωτικό" },
            { "viewcontact", "Καρτέλα συναλλασσόμενου" }, { "sendemail", "Αποστολή email" }, { "printpreview", "Εκτύπωση αντιγράφου" },
            { "linktoprovider", "Σύνδεσμος παρόχου" }, { "digitalclients", "Ψηφιακό πελατολόγιο" },
            { "trans_deltioapostolis", "Από δελτίο αποστολής" }, { "trans_axeiako_eispraxh", "Αξιακό / είσπραξη" },
            { "trans_forosdiamonis", "Φόρος διαμονής" }, { "trans_apodforosdiamonis", "Απόδειξη φόρου διαμονής" },
            { "trans_asaeta", "Α.Σ.Α.Ε.Τ.Η.Τ." }, { "trans_aplo45", "Απλοποιημένο" },
            { "mydata_sendinvoices", "Αποστολή παραστατικών" }, { "mydata_sendinvoices_expenses", "Αποστολή εξόδων" },
            { "mydata_cancelinvoices", "Ακύρωση παραστατικών" }, { "mydata_cancelinvoices_expenses", "Ακύρωση εξόδων" },
            { "mydata_sendclassifications", "Αποστολή χαρακτηρισμών" }, { "mydata_sendclassificationsfromothers", "Χαρακτηρισμοί τρίτων" },
            { "mydata_requestall", "Λήψη όλων" }, { "mydata_requestdocsfromothers", "Λήψη παραστατικών τρίτων" },
            { "mydata_onlypending", "Μόνο εκκρεμή" }, { "mydata_onlypendingfromothers", "Μόνο εκκρεμή τρίτων" },
            { "PivotHeaderArea", "Επικεφαλίδες" }, { "PivotColumnGrandTotals", "Γενικά σύνολα στηλών" }, { "PivotColumnTotals", "Σύνολα στηλών" },
            { "PivotRowGrandTotals", "Γενικά σύνολα γραμμών" }, { "PivotRowTotals", "Σύνολα γραμμών" },
            { "pivotbooka", "Βιβλίο Α" }, { "pivotbookb", "Βιβλίο Β" }, { "pivotbookc", "Βιβλίο Γ" },
            { "includecancelled", "Με ακυρωμένα" }, { "includedispatch", "Με δελτία αποστολής" },
            { BarButtonItem_tag.bbiEkMetaforas, "Εκ μεταφοράς" }, { BarButtonItem_tag.bbiCustomerBalancesEkMetaforas, "Υπόλοιπα εκ μεταφοράς" },
            { BarButtonItem_tag.bbiZeroBalances, "Μηδενικά υπόλοιπα" },
            { "importfile_items", "Εισαγωγή αρχείου" }, { "exportfile_items", "Εξαγωγή αρχείου" }, { "emptyfile_items", "Κενό αρχείο" },
            { "importnexterror", "Επόμενο σφάλμα" },
            { "columnchooser", "Επιλογή στηλών" }, { "selectlayout", "Επιλογή διάταξης" }, { "restorelayout", "Επαναφορά διάταξης" },
            { "expandcollapsegroup", "Ανάπτυξη / σύμπτυξη" }, { "invokefilter", "Φίλτρο" }, { "reload", "Επαναφόρτωση" },
            { "rightpanel", "Δεξί πλαίσιο" }, { "FlipLayout", "Αναστροφή" }, { "RotateLayout", "Περιστροφή" },
            { "GroupingSummaries", "Σύνολα ομάδων" }, { "ResetColumns", "Αρχικές στήλες" },
        };

        /// <summary>
        /// For example, Caption("trans_aplo45") returns its table entry, while an unknown tag such
        /// as "abc" returns "abc".
        /// </summary>
        static string Caption(string tag) => captions.TryGetValue(tag, out var caption) ? caption : tag;

        RibbonPageGroup AddGroup(RibbonPage page, string name, string caption) {
            var group = new RibbonPageGroup(caption) { Name = name, AllowTextClipping = false };
            page.Groups.Add(group);
            return group;
        }

        BarButtonItem AddItem(RibbonPageGroup group, string tag, string caption, string svg) {
            // An empty or null caption falls back to the tag, so no button is ever shown without
            // text.
            var item = new BarButtonItem(ribbonControl.Manager, string.IsNullOrEmpty(caption) ? tag : caption) { Name = tag, Tag = tag };
            // A null path leaves the item with no image, as the caption-only items in CreateRibbon
            // are.
            if (svg != null) item.ImageOptions.ImageUri.Uri = svg;
            // Registering the item in ribbonControl.Items is what lets Getbbi find it.
            ribbonControl.Items.Add(item);
            group.ItemLinks.Add(item);
            return item;
        }

        BarEditItem AddDateItem(RibbonPageGroup group, string tag, string caption) => AddEditItem(group, tag, caption, new RepositoryItemDateEdit());

        BarEditItem AddEditItem(RibbonPageGroup group, string tag, string caption, RepositoryItem edit) {
            // The editor is added to the ribbon's repository before the item that uses it is
            // created.
            ribbonControl.RepositoryItems.Add(edit);
            // Like the buttons, the editor item carries the tag as both Name and Tag, with a fixed
            // edit width of 100.
            var item = new BarEditItem(ribbonControl.Manager, edit) { Name = tag, Tag = tag, Caption = caption, EditWidth = 100 };
            ribbonControl.Items.Add(item);
            group.ItemLinks.Add(item);
            return item;
        }

        /// <summary>
        /// Commands not bound to a FormButton go to the current module (see BaseModule.ButtonClick).
        /// </summary>
        void ribbonControl_ItemClick(object sender, ItemClickEventArgs e) {
            // Items without a string Tag, such as the gallery and the status items, are ignored,
            // and nothing happens while no module is current.
            if (e.Item.Tag is string tag && modulesNavigator.CurrentModule != null)
                modulesNavigator.CurrentModule.ButtonClick(tag);
        }

        public BarItem Getbbi(string name) {
            // Returns the first item whose Name or Tag equals the given name, or null when there
            // is none; callers such as EnableDelete check for null.
            return ribbonControl.Items.Cast<BarItem>().FirstOrDefault(x => x.Name == name || (x.Tag as string) == name);
        }

        public bool ShowPreview {
            // The preview setting is the Down state of the check button on the View page.
            get { return bbiShowPreview.Down; }
            set { bbiShowPreview.Down = value; }
        }
        #endregion

        #region modules
        public List<BaseModule> OpenModules { get { return modulesNavigator.OpenModules; } }

        /// <summary>
        /// Null until the desktop module has been created, because Module is null before the group
        /// is first shown.
        /// </summary>
        public DashboardWidgets GetDesktop { get { return (nbgDesktop.Tag as NavBarGroupTagObject).Module as DashboardWidgets; } }

        public void SetStatusInfo(string text) {
            siInfo.Caption = text;
        }

        public void UpdateOpenModules() {
            // Reloads every module created so far, including hidden ones, in the order they were
            // opened.
            foreach (var module in OpenModules)
                module.ReloadViewAndRefocus();
        }

        public void UpdateTreeViewMessages() {
            // The status bar shows the current module's name, or a null caption when no module is
            // current.
            SetStatusInfo(modulesNavigator.CurrentModule?.ModuleName);
            // The tree is refreshed only while the Invoices module is current.
            if (modulesNavigator.CurrentModule is Invoices) ucInvoicesTree.UpdateTreeViewInvoices();
        }

        public void ReadMessagesChanged() {
            UpdateTreeViewMessages();
        }

        public void EnableDelete(bool enabled) {
            var bi = Getbbi("DeleteItem");
            if (bi != null) bi.Enabled = enabled;
        }

        public void SetPriorityMenu(PopupMenu menu) { SetDropDown(bbiPriority, menu); }
        public void SetDateFilterMenu(PopupMenu menu) { SetDropDown(bbiDateFilter, menu); }
        /// <summary>The starting column layouts of the lists ("ResetColumns").</summary>
        public FilterColumnManager FilterColumnManager { get; } = new FilterColumnManager();
        public void SetTransformMenuDA(PopupMenu menu) { SetDropDown(bbiTransformDA, menu); }
        public void SetTransformMenuPayment(PopupMenu menu) { SetDropDown(bbiTransformPayment, menu); }
        public void SetTransformMenuApodEispraxisForou(PopupMenu menu) { SetDropDown(bbiTransformApodEispraxisForou, menu); }

        static void SetDropDown(BarButtonItem item, PopupMenu menu) {
            // Turns a plain button into a drop-down; calling it again replaces the menu.
            item.ButtonStyle = BarButtonStyle.DropDown;
            item.DropDownControl = menu;
        }

        public void ShowMessageMenu(Point location) {
            messageMenu.ShowPopup(location);
        }
        #endregion

        #region backup
        public void StartBackup(bool oncloud) {
            // Shows the backup notice and sets the taskbar button to indeterminate progress, both
            // through MetaData.SafeControlInvoke on the status bar.
            MetaData.SafeControlInvoke(StatusBar, () => {
                siBackup.Visibility = BarItemVisibility.Always;
                TaskbarAssistant.ProgressMode = TaskbarButtonProgressMode.Indeterminate;
            });
        }

        public void StopBackup() {
            // Hides the backup notice and clears the taskbar progress, reversing StartBackup.
            MetaData.SafeControlInvoke(StatusBar, () => {
                siBackup.Visibility = BarItemVisibility.Never;
                TaskbarAssistant.ProgressMode = TaskbarButtonProgressMode.NoProgress;
            });
        }
        #endregion

        #region sign box
        /// <summary>
        /// Creates the configured sign box and starts looking for it, or stops the active one.
        /// </summary>
        public void EnableSignBox(bool enable) {
            if (enable) {
                var box = SignBox.CreateSignBox(SignBox.BoxDetails.box_model, Configuration.startup_dir);
                // The new box is stored even when creation returned null.
                Configuration2.ActiveSignBox = box;
                if (box != null)
                    ThreadPool.QueueUserWorkItem(_ => box.CheckStatus(true, SignBox.BoxDetails.box_hostip)); // the address set on the box screen
            } else {
                // Stops the box that SignBox reports as active, then clears the configured one.
                SignBox.ActiveSignBox?.RequestStop();
                Configuration2.ActiveSignBox = null;
            }
        }

        /// <summary>
        /// Runs a command on the sign box, one at a time, with the wait cursor shown.
        /// </summary>
        public object InvokeBoxCommand(Func<object, object> func, object obj = null) {
            // The lock holds for the whole command, so a second caller waits until the first
            // command returns or throws.
            lock (boxlock) {
                Configuration.Out.LoadingApp();
                try {
                    return func(obj);
                } finally {
                    // In finally, the loading state ends even when the command throws.
                    Configuration.Out.RestoreApp();
                }
            }
        }

        public Result<T> InvokeBoxCommandT<T>(Func<object, Result<T>> func, object obj = null) {
            // The wrapper returns func's own Result<T> as an object, so the cast back gets the
            // same value.
            return (Result<T>)InvokeBoxCommand(o => func(o), obj);
        }
        #endregion
    }

    /// <summary>
    /// Shows one module at a time in the main window: creates a group's module on first use,
    /// hides the previous one and merges the module's own ribbon when asked.
    /// </summary>
    public class ModulesNavigator {
        /// <summary>
        /// The main ribbon, which module ribbons are merged into and unmerged from.
        /// </summary>
        readonly RibbonControl ribbon;
        /// <summary>
        /// The panel that holds every created module control; only the current one is visible.
        /// </summary>
        readonly Control container;

        public ModulesNavigator(RibbonControl ribbon, Control container) {
            this.ribbon = ribbon;
            this.container = container;
        }

        /// <summary>
        /// Null until the first ChangeGroup; after that it always refers to the module last shown.
        /// </summary>
        public BaseModule CurrentModule { get; private set; }

        /// <summary>
        /// Each module is added once, when it is created, and this class never removes one.
        /// </summary>
        public List<BaseModule> OpenModules { get; } = new List<BaseModule>();

        /// <summary>
        /// Shows the module of the group. mergeRibbon picks which ribbons of the module (such as
        /// the spreadsheet's) join the main ribbon; none when it is null.
        /// </summary>
        public void ChangeGroup(NavBarGroup group, object caption, Func<RibbonControl, bool> mergeRibbon = null) {
            var tag = group?.Tag as NavBarGroupTagObject;
            // A group without a NavBarGroupTagObject in its Tag is ignored, and the loading state
            // is never entered.
            if (tag == null) return;
            Configuration.Out.LoadingApp();
            try {
                // firstShow is true only on the call that creates the module, and ShowModule
                // receives it.
                bool firstShow = tag.Module == null;
                if (firstShow) {
                    tag.Module = (BaseModule)Activator.CreateInstance(tag.ModuleType);
                    // The module is created hidden and placed in the container before InitModule,
                    // so it is parented when it binds to the ribbon.
                    tag.Module.Visible = false;
                    container.Controls.Add(tag.Module);
                    tag.Module.InitModule(ribbon, group);
                    (tag.Module as VoucherTypes_UI)?.Init(0); // the list of all voucher types
                    OpenModules.Add(tag.Module);
                }
                // The previous module is hidden only when it differs, so showing the same group
                // twice never hides it.
                if (CurrentModule != null && CurrentModule != tag.Module) {
                    CurrentModule.HideModule();
                    CurrentModule.Visible = false;
                }
                // Any previous merge is undone on every switch, so one module's ribbon pages never
                // remain beside another module.
                ribbon.UnMergeRibbon();
                CurrentModule = tag.Module;
                CurrentModule.Visible = true;
                CurrentModule.BringToFront();
                if (mergeRibbon != null) {
                    // Only the first matching ribbon found in the module's control tree is merged.
                    var child = CurrentModule.GetAll<RibbonControl>(false).FirstOrDefault(mergeRibbon);
                    if (child != null) ribbon.MergeRibbon(child);
                }
                // Runs after the module is visible and its ribbon is merged.
                CurrentModule.ShowModule(firstShow, group);
            } finally {
                Configuration.Out.RestoreApp();
            }
        }
    }

    public static class RibbonControlExtensions {
        /// <summary>
        /// The group of that name on any page of the ribbon (merged pages included), or null.
        /// </summary>
        public static RibbonPageGroup GetGroupByName(this RibbonControl ribbon, string name) {
            // The ribbon's own pages are searched before the merged ones, and the first group with
            // that name is returned.
            return ribbon.Pages.Cast<RibbonPage>().Concat(ribbon.MergedPages.Cast<RibbonPage>())
                .SelectMany(p => p.Groups.Cast<RibbonPageGroup>())
                .FirstOrDefault(g => g.Name == name);
        }
    }
}
