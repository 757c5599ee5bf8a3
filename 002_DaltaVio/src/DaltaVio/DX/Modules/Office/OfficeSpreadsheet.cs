/*
 * Hosts a DevExpress workbook as an application module, keeps it in the app data directory between
 * sessions, and drives the import and export of items through SupportImport_Items.
 * DetectSpecialDoc checks whether the active sheet carries the items import header. Its cached
 * result, LastDetected_SpreadSheetMode, controls cell highlighting, the sheet rename and remove
 * guards, and the import button. ShowModule wires the control events and ribbon buttons once, on
 * first show, and ButtonClick routes the three buttons. Edited or pasted cells get the Heading4
 * style, import problems get the Bad style, and the exportall flag carries the previous export's
 * scope into the next export prompt.
 */
namespace DaltaVio.DX.Modules.Office
{
    using DevExpress.Data.Filtering;
    using DevExpress.Spreadsheet;
    using DevExpress.XtraBars;
    using DevExpress.XtraBars.Ribbon;
    using DevExpress.XtraCharts;
    using DevExpress.XtraEditors;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraSpreadsheet;
    using tornevo.Core;
    using tornevo.Core.API;
    using tornevo.Core.API.Admin;
    using tornevo.Core.API.Import;
    using tornevo.Core.API.Utils;
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;

    public class OfficeSpreadsheet : DevExpress.MailClient.Win.BaseModule, IModuleDefaultDocument
    {
        const string DefaultFilename = "Default";
        const string ImportFilename = "import";
        private SpreadsheetControl spreadsheetControl1;
        private SpreadsheetFormulaBarControl spreadsheetFormulaBarControl1;
        private SpreadsheetNameBoxControl spreadsheetNameBoxControl1;
        private SplitContainerControl splitContainerControl1;
        private SplitterControl splitterControl1;
        /// <summary>
        /// Maps an import entity to its template workbook under the startup directory's API/Import
        /// folder; only Persons has an entry.
        /// </summary>
        public Dictionary<EntityForImport, string> ImportFilenames = new Dictionary<EntityForImport, string>
        {
            { EntityForImport.Persons, Path.Combine(tornevo.Core.Configuration.startup_dir, "API", "Import", "Import_Persons_01.xlsx")}
        };
        protected FormButton importfile_items = null;
        protected FormButton exportfile_items = null;
        protected FormButton emptyfile_items = null;
        private IContainer components = null;

        /// <summary>
        /// The saved default workbook is loaded at construction; any exception is logged so the
        /// module is still created with an empty document.
        /// </summary>
        public OfficeSpreadsheet()
        {
            InitializeComponent();
            try
            {
                LoadDefaultDocument();
            }
            catch (Exception exc)
            {
                Log.Exc(exc);
            }
        }

        public SpreadsheetControl SpreadsheetControl { get { return spreadsheetControl1; } }
        public override IPrintable PrintableComponent { get { return spreadsheetControl1; } }
        public override IPrintable ExportComponent { get { return spreadsheetControl1; } }
        private BarItem importnexterror { get; set; }
        /// <summary>
        /// For normal this always returns true; for Items it returns true only when
        /// CheckExpectedHeader on the active sheet reports Finished. A true result records the mode
        /// as last detected. A false result for the mode that was last detected resets the cache to
        /// normal, so a stale Items state is cleared once the header stops matching. For example,
        /// with Items cached, editing a header cell makes DetectSpecialDoc(Items) false and the
        /// cache becomes normal.
        /// </summary>
        public bool DetectSpecialDoc(EntityForImport mode)
        {
            var curmode = false;
            // more than one condition can be feasible
            if (mode == EntityForImport.Items && SupportImport_Common.CheckExpectedHeader(ImportItemsInfo, ActiveSheet).Finished)
                curmode = true;
            else if (mode == EntityForImport.normal)
                curmode = true;
            if (curmode)
                LastDetected_SpreadSheetMode = mode;
            else if (mode != EntityForImport.normal && LastDetected_SpreadSheetMode == mode)
                LastDetected_SpreadSheetMode = EntityForImport.normal;
            return curmode;
        }
        /// <summary>
        /// Tries each enum value in the order GetAllValues yields and returns the first that
        /// DetectSpecialDoc accepts, updating LastDetected_SpreadSheetMode along the way; because
        /// normal always matches, values after it are never tested.
        /// </summary>
        public EntityForImport SpreadSheetMode { get { var m = tornevo.Core.API.Utils.EnumUtils.GetAllValues<EntityForImport>().FirstOrDefault(x => DetectSpecialDoc(x)); return m; } }
        public EntityForImport LastDetected_SpreadSheetMode { get; set; }
        /// <summary>
        /// The Home ribbon page is reselected on every show, but the event handlers and ribbon
        /// buttons are attached only on the first show, so they are never subscribed twice.
        /// CheckSpecialMode then runs on every show to refresh the import group.
        /// </summary>
        internal override void ShowModule(bool firstShow, DevExpress.XtraNavBar.NavBarGroup group)
        {
            base.ShowModule(firstShow, group);
            _Program.mainFormNew.Ribbon.SelectedPage = _Program.mainFormNew.Ribbon.MergedPages.GetPageByName("homeRibbonPage1");

            if (firstShow)
            {
                metadata = new MetaData(new MyUserControl(), OwnerForm, false);
                var sc = SpreadsheetControl;
                sc.DocumentLoaded += DocumentLoaded;
                sc.EmptyDocumentCreated += EmptyDocumentCreated;
                sc.ActiveSheetChanged += (object o, ActiveSheetChangedEventArgs e) => CheckSpecialMode();
                // xls guards
                sc.SheetRenaming += SpreadsheetControl_SheetRenaming;
                sc.SheetRemoving += SpreadsheetControl_SheetRemoving;
                sc.DocumentSaved += SpreadsheetControl_DocumentSaved;
                // track changes
                sc.RowsInserted += SpreadsheetControl_RowsInserted;
                sc.RowsRemoved += SpreadsheetControl_RowsRemoved;
                sc.CellValueChanged += SpreadsheetControl_CellValueChanged;
                sc.ClipboardDataPasting += SpreadsheetControl_ClipboardDataPasting;
                sc.ClipboardDataPasted += SpreadsheetControl_ClipboardDataPasted;

                // Each button forwards its own name as the tag, which ButtonClick compares against
                // the bound button's name.
                importfile_items = metadata.BindRibbonButton("importfile_items", (BarButtonItem item) => ButtonClick("importfile_items"), metadata.AlwaysTrue);
                exportfile_items = metadata.BindRibbonButton("exportfile_items", (BarButtonItem item) => ButtonClick("exportfile_items"), metadata.AlwaysTrue);
                emptyfile_items = metadata.BindRibbonButton("emptyfile_items", (BarButtonItem item) => ButtonClick("emptyfile_items"), metadata.AlwaysTrue);

                metadata.PrepareBarItems();
            }
            CheckSpecialMode();
        }

        /// <summary>
        /// The value-changed handler is detached while the pasted range is restyled, so assigning
        /// the style does not trigger the per-cell path; the handler is then reattached and the
        /// paste flag cleared. The styled range is taken from the first worksheet.
        /// </summary>
        private void SpreadsheetControl_ClipboardDataPasted(object sender, ClipboardDataPastedEventArgs e)
        {
            spreadsheetControl1.CellValueChanged -= SpreadsheetControl_CellValueChanged;
            var activeWorkbook = spreadsheetControl1.Document;
            var worksheet = activeWorkbook.Worksheets[0];
            var c = worksheet[e.TargetRange];
            if (c is object)
                c.Style = style_changed;
            spreadsheetControl1.CellValueChanged += SpreadsheetControl_CellValueChanged;
            datapasting = false;
        }

        /// <summary>
        /// Detaches the value-changed handler only on the first paste notification, so the pair
        /// with ClipboardDataPasted leaves exactly one subscription once the paste ends.
        /// </summary>
        private void SpreadsheetControl_ClipboardDataPasting(object sender, EventArgs e)
        {
            if (!datapasting)
                spreadsheetControl1.CellValueChanged -= SpreadsheetControl_CellValueChanged;
            datapasting = true;
        }

        /// <summary>
        /// Renaming or removing a sheet is refused while the active sheet matches the items import
        /// header, so the workbook keeps the sheet the importer reads.
        /// </summary>
        private void SpreadsheetControl_SheetRenaming(object sender, SheetRenamingEventArgs e)
        {
            e.Cancel = DetectSpecialDoc(EntityForImport.Items);
        }

        private void SpreadsheetControl_SheetRemoving(object sender, SheetRemovingEventArgs e)
        {
            e.Cancel = DetectSpecialDoc(EntityForImport.Items);
        }

        private void EmptyDocumentCreated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Asks only when the workbook is modified. Cancel sets UserCancelled and returns at once;
        /// Yes saves under the current file name; No continues without saving. The caller then
        /// tests Finished and UserCancelled.
        /// </summary>
        private Result ConfirmSaveChanges(bool optiontocancel)
        {
            var res = new Result();
            if (ActiveWorkBook.Modified)
            {
                var r = Configuration.Out.ShowWarning(DaltaVio.Resource1.SpreadsheetDocumentReplace_Confirm, OutChoices.YesNoCancel, null, true);
                if (r == OutResult.Cancel)
                {
                    res.UserCancelled = true;
                    return res;
                }
                else if (r == OutResult.Yes)
                {
                    SaveDocument(null, null);
                }
            }

            return res;
        }

        private void DocumentLoaded(object sender, EventArgs e)
        {
            CheckSpecialMode();
        }

        bool datapasting = false;
        bool exportall = true;

        /// <summary>
        /// Both styles are looked up in the current document on each use, so they follow whichever
        /// workbook is loaded.
        /// </summary>
        Style style_issue { get { return SpreadsheetControl.Document.Styles[BuiltInStyleId.Bad]; } }
        Style style_changed { get { return SpreadsheetControl.Document.Styles[BuiltInStyleId.Heading4]; } }

        /// <summary>
        /// Changes reported during a paste or as SiblingCellValueChanged are ignored. Marking
        /// depends on the cached mode, not a fresh header check, so it stops once a detection has
        /// reset the cache to normal.
        /// </summary>
        private void SpreadsheetControl_CellValueChanged(object sender, SpreadsheetCellEventArgs e)
        {
            if (datapasting || e.Action == CellValueChangedAction.SiblingCellValueChanged)
                return;

            if (LastDetected_SpreadSheetMode == EntityForImport.Items)
            {
                e.Cell.Style = style_changed;
                DocumentIsTouched(true);
            }
        }

        void DocumentIsTouched(bool force)
        {
        }

        private void SpreadsheetControl_RowsRemoved(object sender, RowsChangedEventArgs e)
        {
        }

        private void SpreadsheetControl_RowsInserted(object sender, RowsChangedEventArgs e)
        {
        }

        private void SpreadsheetControl_DocumentSaved(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only Items is checked here. The ribbon group name comes from the lowercased mode; for
        /// Items it is "rpg_importfile_items". The group is always made visible and enabled, is
        /// aligned Default when the sheet matches and Near otherwise, and the import button is
        /// enabled only on a match.
        /// </summary>
        void CheckSpecialMode()
        {
            EntityForImport[] modes = { EntityForImport.Items }; // add more for special modes 
            foreach (var mode in modes)
            {
                var r = DetectSpecialDoc(mode);
                var rpg_name = "rpg_importfile_" + mode.ToString().ToLower();
                var rpg = OwnerForm.Ribbon.GetGroupByName(rpg_name);
                if (rpg is object)
                {
                    rpg.Visible = true;
                    rpg.Enabled = true;
                    rpg.Alignment = r ? RibbonPageGroupAlignment.Default : RibbonPageGroupAlignment.Near;
                    if (importfile_items.control is object) importfile_items.control.Enabled = r;
                }
            }
        }

        private IWorkbook ActiveWorkBook { get { return SpreadsheetControl.Document; } }
        private Worksheet ActiveSheet { get { return SpreadsheetControl.ActiveSheet as Worksheet; } }
        private ImportFormatInfo ImportItemsInfo { get { return SupportImport_Items.ImportXlsXFileInfoForItems; } }

        /// <summary>
        /// Runs as async void from the ribbon, so exceptions after the await are not returned to
        /// the caller. The import branch first saves the workbook under its current name so the
        /// importer reads what is on screen.
        /// </summary>
        protected internal override async void ButtonClick(string tag)
        {
            if (tag == importfile_items.name)
            {
                var filename = ActiveWorkBook.Options.Save.CurrentFileName;
                SaveDocument(filename, null);
                var res = await SupportImport_Items.ItemsImportFile(ImportItemsInfo, filename, null, null, true);
                // On failure, the result items are walked in reverse and each located cell is
                // marked. Because SetIssueStyle also selects the cell, the first reported problem
                // ends up selected. BeginUpdate and EndUpdate batch the repaint.
                if (!res.Finished)
                {
                    SpreadsheetControl.BeginUpdate();
                    foreach (var i in res.Items.Reverse<ResultItem>())
                    {
                        if (i.ImportFileDetails is object)
                        {
                            SetIssueStyle(i.ImportFileDetails);
                        }
                    }
                    SpreadsheetControl.EndUpdate();
                }
                else
                {
                    // On success the file is saved again and exported. While exportall is still
                    // true, items stays null and the full item list is exported.
                    SaveDocument(filename, null);
                    IEnumerable<Item> items = null;
                    if (!exportall)
                        items = FindORMListInWorkbook<Item>(ImportItemsInfo);
                    ExportItems(items);
                }
            }
            else if (tag == exportfile_items.name || tag == emptyfile_items.name)
            {
                // Both export buttons first offer to save pending edits; cancelling, or a result
                // that is not Finished, stops the export.
                var res = ConfirmSaveChanges(true);
                if (!res.Finished || res.UserCancelled)
                    return;

                if (tag == exportfile_items.name)
                {
                    IEnumerable<Item> items = null;
                    // The question is asked only for an items-layout sheet whose data reaches the
                    // first data row, and only after a partial export. Yes exports the codes found
                    // on the sheet, No exports everything, and Cancel aborts.
                    if (DetectSpecialDoc(EntityForImport.Items) && ActiveSheet.GetDataRange().BottomRowIndex >= ImportItemsInfo.Idx_FirstDataRow && !exportall)
                    {
                        var ret = Configuration.Out.ShowQuestion(DaltaVio.Resource1.Inventory_ExportOnlyVisibleItems, OutChoices.YesNoCancel);
                        if (ret == OutResult.Yes)
                            items = FindORMListInWorkbook<Item>(ImportItemsInfo);
                        else if (ret == OutResult.No)
                            items = null;
                        else
                            return;
                    }
                    ExportItems(items);
                }

                else if (tag == emptyfile_items.name)
                {
                    // An empty but non-null list takes the ExportFile path and leaves exportall
                    // false.
                    ExportItems(new Item[0]);
                }
            }
        }

        /// <summary>
        /// A null list means a full export; exportall records this, and ButtonClick later reads it
        /// to decide whether to ask about exporting only the visible items. Output always goes to
        /// the format's DefaultExportFilename.
        /// </summary>
        private void ExportItems(IEnumerable<Item> items = null)
        {
            exportall = items is null;
            var filename = ImportItemsInfo.DefaultExportFilename;
            SpreadsheetControl.BeginUpdate();
            if (exportall)
                SupportImport_Items.ExportFileAllItems(ImportItemsInfo, filename);
            else
                SupportImport_Items.ExportFile(ImportItemsInfo, items, filename);
            SpreadsheetControl.EndUpdate();
        }



        /// <summary>
        /// The unique-id column is found by its position in Fieldnames. Rows are read from
        /// Idx_FirstDataRow up to, but excluding, the used range's RowCount, skipping blank text.
        /// For example, a first data row of 2 and a used range of 10 rows reads rows 2 to 9. For
        /// Item on a matching sheet, the result is a deferred query over the persistent items whose
        /// CodeName appears in those values; any other case returns null.
        /// </summary>
        private IEnumerable<T> FindORMListInWorkbook<T>(ImportFormatInfo info) where T : ORMObject, new()
        {
            var idx = info.Fieldnames.IndexOf(info.FieldnameUniqueId);
            var column = ActiveSheet.Columns[idx];
            var firstrow = info.Idx_FirstDataRow;
            var lastrow = ActiveSheet.GetUsedRange().RowCount;
            var values = new List<string>();
            for (int row = firstrow; row < lastrow; row++)
            {
                var v = column[row].Value.TextValue;
                if (v is object && !v.IsEmpty())
                    values.Add(v);
            }
            if (typeof(T) == typeof(Item))
            {
                if (!DetectSpecialDoc(EntityForImport.Items))
                {
                    return null;
                }
                else
                    return tornevo.Core.PersistentData.ObjectLists.Items.Where(x => values.Contains(x.CodeName)).Cast<T>();
            }
            return null;
        }

        /// <summary>
        /// Keeps the changes whose Tag text equals entityname (a null Tag compares as an empty
        /// string), flattens them, and returns the user records whose Code is among the affected
        /// codes. The Where is evaluated lazily on enumeration.
        /// </summary>
        private IEnumerable<T> FindORMList<T>(List<SingleDataChange> list, string entityname, List<T> persistent) where T : ORMObject, new()
        {
            var ray = list.Where(x => (x.Tag?.ToString() ?? "") == entityname).ToList();
            var selecteditemcodes = tornevo.Core.API.ResultFileImport.GetAllFlat(ray).Select(x => x.AffectedCode);
            return persistent.Where(x => x.IsUserRecord() && selecteditemcodes.Contains(x.Code));
        }


        /// <summary>
        /// Uses the active sheet when none is given. Null details or a negative row or column index
        /// leave the sheet untouched; otherwise the cell gets the issue style and becomes the
        /// selected cell.
        /// </summary>
        private void SetIssueStyle(FileStagingInfo details, Worksheet sheet = null)
        {
            sheet = sheet ?? ActiveSheet;
            if (details is not null)
            {
                if (details.RowIdx >= 0 && details.ColumnIdx >= 0)
                {
                    var cell = sheet[details.RowIdx, details.ColumnIdx];
                    cell.Style = style_issue;
                    SpreadsheetControl.SelectedCell = cell;
                }
            }
        }
        List<ResultItem> ResultItems { get; set; }
        ResultItem currentresultitem { get; set; }
        /// <summary>
        /// A null argument reuses the previously stored item, so the same error can be shown again.
        /// The first worksheet scrolls to and selects the error cell, and any exception from that
        /// positioning is discarded.
        /// </summary>
        public void Import_OnError(ResultItem ri)
        {
            if (ri is object)
                currentresultitem = ri;
            if (currentresultitem is object)
            {
                importnexterror.Enabled = true;
                var activeWorkbook = spreadsheetControl1.Document;
                var worksheet = activeWorkbook.Worksheets[0];
                try
                {
                    worksheet.ScrollTo(currentresultitem.ImportFileDetails.RowIdx, currentresultitem.ImportFileDetails.ColumnIdx);
                    worksheet.SelectedCell = worksheet.Rows[currentresultitem.ImportFileDetails.RowIdx][currentresultitem.ImportFileDetails.ColumnIdx];
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves only if the module is currently visible. DetectSpecialDoc(normal) is always true,
        /// so the default workbook is saved, and the call also resets the cached mode to normal.
        /// </summary>
        internal override void HideModule()
        {
            if (Visible)
            {
                if (DetectSpecialDoc(EntityForImport.normal))
                {
                    SaveDefaultDocument();
                }
                else
                {
                    SaveDocument(Path.Combine(Configuration.app_data_dir, ImportFilename), "xlsx", true);
                }
            }
            base.HideModule();
        }

        public void SaveDefaultDocument()
        {
            SaveDocument(Path.Combine(Configuration.app_data_dir, DefaultFilename), "xlsx", true);

        }

        /// <summary>
        /// DetectSpecialDoc(normal) always returns true, so fn resolves to the Default name in
        /// app_data_dir and LoadDocument applies the xlsx extension. The call also resets the
        /// cached mode to normal.
        /// </summary>
        public Result LoadDefaultDocument()
        {
            var fn = "";
            if (DetectSpecialDoc(EntityForImport.normal))
                fn = Path.Combine(Configuration.app_data_dir, DefaultFilename);
            else
                fn = Path.Combine(Configuration.app_data_dir, ImportFilename + SpreadSheetMode.ToString());
            return LoadDocument(fn, "xlsx");
        }

        /// <summary>
        /// A null filename falls back to the workbook's current file name, and the extension is
        /// enforced when one is given. An empty name opens the Save As dialog. Modified is cleared
        /// afterwards, so ConfirmSaveChanges will not ask again until the next edit.
        /// </summary>
        private void SaveDocument(string filename, string extension, bool ensureextension = true)
        {
            if (SpreadsheetControl is not null)
            {
                filename = filename ?? ActiveWorkBook.Options.Save.CurrentFileName;
                if (!extension.IsEmpty())
                    filename = FileSystem.EnsureFilenameExtension(filename, extension);
                if (filename.IsEmpty())
                    SpreadsheetControl.SaveDocumentAs();
                else
                    SpreadsheetControl.SaveDocument(filename);
                SpreadsheetControl.Modified = false;
            }
        }

        /// <summary>
        /// The file name is used as given, and the tag is stored on the loaded document. On success
        /// the import button is disabled.
        /// </summary>
        public Result LoadDocumentForItems(string filename, string tag)
        {
            var res = LoadDocument(filename, null, tag);
            if (res.Finished)
            {
                if (importfile_items?.control is object) importfile_items.control.Enabled = false;
            }
            return res;
        }

        /// <summary>
        /// If there is no control, an empty Result is returned. A missing file, a false return from
        /// LoadDocument, or an exception each add an error instead of throwing.
        /// </summary>
        private Result LoadDocument(string filename, string ensure_ext = null, string tag = null)
        {
            var res = new Result();
            if (SpreadsheetControl is not null)
            {
                if (ensure_ext is not null)
                    filename = FileSystem.EnsureFilenameExtension(filename, ensure_ext);
                // The row-change guards are removed before being added, so repeated loads leave a
                // single subscription of each.
                SpreadsheetControl.RowsRemoving -= CheckLockedRowsChanging;  // ensure only once
                SpreadsheetControl.RowsRemoving += CheckLockedRowsChanging;
                SpreadsheetControl.RowsInserting -= CheckLockedRowsChanging;
                SpreadsheetControl.RowsInserting += CheckLockedRowsChanging;
                var f = new FileInfo(filename);
                if (f.Exists)
                {
                    bool r = false;
                    try
                    {
                        r = SpreadsheetControl.LoadDocument(filename);
                        if (!r)
                            res.AddError("");
                        else
                            SpreadsheetControl.Document.Tag = tag;
                    }
                    catch (Exception exc)
                    {
                        Log.Exc(exc);
                        res.AddError(exc.Message);
                    }
                }
                else
                    res.AddError("File doesn't exist: " + filename);
            }
            return res;
        }

        /// <summary>
        /// Only the first affected row is checked; an insert or removal starting on a locked row is
        /// cancelled, whatever the later rows are.
        /// </summary>
        private void CheckLockedRowsChanging(object sender, RowsChangingEventArgs e)
        {
            var control = sender as SpreadsheetControl;
            if (control is null)
                return;
            var sheet = control.ActiveWorksheet;
            if (sheet is null)
                return;
            var row = sheet.Rows[e.StartIndex];
            if (row is null)
                return;
            e.Cancel = row.Protection.Locked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The name box and formula bar sit side by side in a top split container and are both
        /// bound to the spreadsheet control; a splitter lies below them, and the spreadsheet fills
        /// the remaining area.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(OfficeSpreadsheet));
            spreadsheetControl1 = new SpreadsheetControl();
            spreadsheetFormulaBarControl1 = new SpreadsheetFormulaBarControl();
            spreadsheetNameBoxControl1 = new SpreadsheetNameBoxControl();
            splitContainerControl1 = new SplitContainerControl();
            splitterControl1 = new SplitterControl();
            ((ISupportInitialize)spreadsheetNameBoxControl1.Properties).BeginInit();
            ((ISupportInitialize)splitContainerControl1).BeginInit();
            splitContainerControl1.SuspendLayout();
            SuspendLayout();
            // 
            // spreadsheetControl1
            // 
            spreadsheetControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            spreadsheetControl1.Location = new System.Drawing.Point(0, 26);
            spreadsheetControl1.Name = "spreadsheetControl1";
            spreadsheetControl1.Size = new System.Drawing.Size(609, 344);
            spreadsheetControl1.TabIndex = 0;
            spreadsheetControl1.Text = "spreadsheetControl1";
            // 
            // spreadsheetFormulaBarControl1
            // 
            spreadsheetFormulaBarControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            spreadsheetFormulaBarControl1.Location = new System.Drawing.Point(0, 0);
            spreadsheetFormulaBarControl1.MinimumSize = new System.Drawing.Size(0, 20);
            spreadsheetFormulaBarControl1.Name = "spreadsheetFormulaBarControl1";
            spreadsheetFormulaBarControl1.Size = new System.Drawing.Size(458, 20);
            spreadsheetFormulaBarControl1.SpreadsheetControl = spreadsheetControl1;
            spreadsheetFormulaBarControl1.TabIndex = 0;
            // 
            // spreadsheetNameBoxControl1
            // 
            spreadsheetNameBoxControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            spreadsheetNameBoxControl1.EditValue = "A1";
            spreadsheetNameBoxControl1.Location = new System.Drawing.Point(0, 0);
            spreadsheetNameBoxControl1.Name = "spreadsheetNameBoxControl1";
            spreadsheetNameBoxControl1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            spreadsheetNameBoxControl1.Size = new System.Drawing.Size(145, 20);
            spreadsheetNameBoxControl1.SpreadsheetControl = spreadsheetControl1;
            spreadsheetNameBoxControl1.TabIndex = 0;
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Top;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(spreadsheetNameBoxControl1);
            splitContainerControl1.Panel2.Controls.Add(spreadsheetFormulaBarControl1);
            splitContainerControl1.Size = new System.Drawing.Size(609, 20);
            splitContainerControl1.SplitterPosition = 145;
            splitContainerControl1.TabIndex = 2;
            // 
            // splitterControl1
            // 
            splitterControl1.Dock = System.Windows.Forms.DockStyle.Top;
            splitterControl1.Location = new System.Drawing.Point(0, 20);
            splitterControl1.MinSize = 20;
            splitterControl1.Name = "splitterControl1";
            splitterControl1.Size = new System.Drawing.Size(609, 6);
            splitterControl1.TabIndex = 1;
            splitterControl1.TabStop = false;
            // 
            // OfficeSpreadsheet
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(spreadsheetControl1);
            Controls.Add(splitterControl1);
            Controls.Add(splitContainerControl1);
            Name = "Spreadsheet";
            Size = new System.Drawing.Size(609, 370);
            ((ISupportInitialize)spreadsheetNameBoxControl1.Properties).EndInit();
            ((ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
