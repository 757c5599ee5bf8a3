/*
 * Keeps toolbar, popup and navigation items in step with the form's record state, and handles
 * closing, tab placement and printing for a form's MetaData. Enable and visibility changes on a
 * bar or nav item are copied by Name onto its matching form button, popup link or quick link, and
 * the Check predicates set that state from the grid's focused row or the selected code. Closing
 * goes through RequestClosing, which can stop a modified form after a warning; ReplaceTabPage and
 * Close use it before removing a control. OpenUserControlInTab reuses a matching open document or
 * builds a new control on a background thread and shows it on the UI thread. Export builds the
 * shared composite link from layout controls and grids, each followed by a page break, then sets
 * up the preview ribbon and print dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using tornevo.Core;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.Drawing;
using static tornevo.Core.Configuration;
using DevExpress.XtraNavBar;
using DaltaVio.DX.Forms;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraPrinting;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;
using System.Threading;
using static tornevo.Core.Translations;
using DaltaVio.ReportFiles;


namespace DaltaVio
{

    public partial class MetaData : IDisposable
    {
       /// <summary>
       /// Leaves the item's own visibility alone and changes only its counterparts: the form button
       /// and popup link with the same Name for a BarItem, or the quick link for a NavBarItem.
       /// Items of any other type are ignored.
       /// </summary>
       public void VisibleBarItem(object item, bool visible)
        {


            // if it's a barbutton, we need to hide the formbutton or popup link, just in case something else enables both them
            if (item is BarItem)
            {

                // The lookups match by Name and return null when no counterpart exists, so each
                // counterpart is updated only if it is found.
                var formbutton = GetFormButton((item as BarItem).Name);
                if (formbutton != null) formbutton.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;

                var popuplink = GetPopupLink((item as BarItem).Name);
                if (popuplink != null) popuplink.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
            else if (item is NavBarItem)
            {
                var quicklink = GetQuickLink((item as NavBarItem).Name);
                if (quicklink != null) quicklink.Visible = visible ? true : false;
            }
        }

      /// <summary>
      /// Unlike VisibleBarItem, this also sets a BarItem's own Enabled. For a NavBarItem only the
      /// quick link changes, not the item itself.
      /// </summary>
      public void EnableBarItem(object item, bool enabled)
        {
            // if it's a barbutton, we need to disable the formbutton or popup link, just in case something else enables both them
            if (item is BarItem)
            {
                (item as BarItem).Enabled = enabled;
                var formbutton = GetFormButton((item as BarItem).Name);
                if (formbutton != null)
                {
                    formbutton.Enabled = enabled;

                }
                var popuplink = GetPopupLink((item as BarItem).Name);
                if (popuplink != null)
                {
                    popuplink.Enabled = enabled;

                }
            }
            else if (item is NavBarItem)
            {
                var quicklink = GetQuickLink((item as NavBarItem).Name);
                if (quicklink != null)
                {
                    quicklink.Enabled = enabled;

                }
            }
        }


        /// <summary>
        /// Returns false only when the form button is not visible, and true otherwise whatever the
        /// enabling did. With a grid, a focused row of zero or more enables the item, and a
        /// negative row leaves its state as it was. Without a grid, a selected code above zero
        /// enables it and anything else disables it.
        /// </summary>
        public bool CheckForFocusedRecord(object item)
        {
            if (!CheckIfFormButtonIsVisible(item)) return false;

            if (this.gridview != null)
            {
                if (this.gridview.FocusedRowHandle >= 0)
                {
                    EnableBarItem(item, true);
                }
            }
            else if (selectedcode > 0)
            {
                EnableBarItem(item, true);
            }
            else EnableBarItem(item, false);
            return true;
        }

        /// <summary>
        /// Reports the item's current Enabled state without changing it.
        /// </summary>
        public bool KeepEnabled(object item)
        {
            if (item is NavBarItem) return (item as NavBarItem).Enabled;
            else return (item as BarButtonItem).Enabled;
        }

        /// <summary>
        /// The item is not used; the result depends only on whether a grid exists and
        /// selectFocusedRowHandle returns zero or more for it.
        /// </summary>
        public bool CheckForSelectedRecord(object item)
        {
            if (this.gridview != null && selectFocusedRowHandle(this.gridview) >= 0) return true;
            return false;

        }

        /// <summary>
        /// Uses the same test as CheckForSelectedRecord.
        /// </summary>
        public bool CheckForSavedOnceRecord(object item)
        {
            return CheckForSelectedRecord(item);
        }

        /// <summary>
        /// Returns the Name of a BarItem or NavBarItem, and null for anything else.
        /// </summary>
        public string CheckItemName(object item)
        {
            if (item is BarItem) return (item as BarItem).Name;
            else if (item is NavBarItem) return (item as NavBarItem).Name;

            return null;
        }

        /// <summary>
        /// Changes state only when a grid exists. With a focused row it enables an item named
        /// "Edit". With no focused row it enables or disables bar items named "Edit" or "Delete"
        /// according to SelectedCode. It returns the item's Enabled state after any change.
        /// </summary>
        public bool CheckToolStripEnabled(object item)
        {
            if (this.gridview != null)
            {
                if (this.gridview.FocusedRowHandle >= 0)
                {
                    if (CheckItemName(item) == "Edit"  )
                    {
                       this.EnableBarItem(item, true);
                    }

                }
                else
                {
                    // For example, SelectedCode 0 gives res false, so Edit and Delete are
                    // disabled; SelectedCode 12 enables them.
                    bool res = false;
                    if (SelectedCode > 0) res = true;

                    if (item is BarItem)
                    {
                        if (CheckItemName(item) == "Edit" || CheckItemName(item) == "Delete")
                        {
                            this.EnableBarItem(item, res);
                        }

                    }

                }
            }
            return item is BarButtonItem ? (item as BarButtonItem).Enabled : (item as NavBarItem).Enabled;

        }

        /// <summary>
        /// True when a grid view exists or at least one layout control is registered; the item
        /// itself is not checked.
        /// </summary>
        public bool CheckForGridControlOrLayoutControl(object item)
        {
            return CheckForGridControl(item) || this.LayoutControls.Count > 0;
        }


        public bool CheckForGridControl(object item)
        {
            return this.gridview != null ? true : false;
        }


        public int FocusedRowCode
        {
            get
            {
                return focusedrowcode;
            }
            set
            {
                focusedrowcode = value;


            }
        }
        public int MyProperty { get; set; }


        /// <summary>
        /// Goes through Close, so a modified form in a tab can still be kept open by
        /// RequestClosing.
        /// </summary>
        private void CloseOk_Click(object sender, EventArgs e)
        {

            this.Close();


        }
        /// <summary>
        /// Converts the control's client origin (0,0) to screen coordinates, which gives the
        /// top-left of its client area on screen.
        /// </summary>
        public static Point GetAbsolutePosition(Control control)
        {

            Point stackoffset = new Point(0, 0);

            return control.PointToScreen(stackoffset);




        }

        bool closingrequested = false;

        /// <summary>
        /// Set by RequestClosing. ReplaceTabPage clears it again on the control left in a tab after
        /// a removal.
        /// </summary>
        internal bool ClosingRequested { get => closingrequested; set => closingrequested = value; }

        /// <summary>
        /// The flag is set before any check, so it stays true even when the result is false. An
        /// EmptyForm can always close and an unmodified form returns true. A modified form brings
        /// its tab to the front, then either asks the user or, with withdialog false, refuses.
        /// </summary>
        public bool RequestClosing(bool withdialog = true)
        {
            ClosingRequested = true;
            if (userform is EmptyForm)
            {

                return true;
            }

            if (IsModified == ModifiedEnum.MODIFIED_YES)
            {


                // have to set the tab back as a part of asking
                if (modalform is Main)
                {
                    if (userform.Parent != null)
                    {
                        // Walks three parents up from the user form to reach its tab page. If that
                        // parent is not an XtraTabPage, the selection step is skipped.
                        var page = userform.Parent.Parent.Parent as XtraTabPage;
                        if (page != null) ((page.Parent) as XtraTabControl).SelectedTabPage = page;
                    }
                }
                if (withdialog)
                    return RequestClosingDialog();
                return false;

            }



            return true;

        }



        /// <summary>
        /// Restores the cursor so the warning is usable. Cancel returns false, meaning the form
        /// stays open; any other answer returns true.
        /// </summary>
        public static bool RequestClosingDialog()
        {
            Out.RestoreCursor();

            if (Out.ShowWarning($"{Translations.S("ISMODIFIED")}", OutChoices.RetryCancel) == OutResult.Cancel)
            {

                return false;
            }

            return true;
        }



        public void Close()
        {
            // Falls back to ModalForm when there is no user form. For the main window this
            // replaces the currently selected tab with an empty form, so the modified check runs
            // in ReplaceTabPage; otherwise the owning form is closed.
            var toplevel = userform?.TopLevelControl ?? ModalForm;
            var main = toplevel as Main;
            if (main != null)
                ReplaceTabPage(((Main)toplevel).MainTabControl.SelectedTabPage, new EmptyForm(null));
            else
                (toplevel as Form)?.Close();


        }



        private void xtraTabControl_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
        {
        }




        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {



            // Only a MODIFIED_DISABLED state is moved to MODIFIED_NO when the page changes; all
            // other states are left as they are.
            if (IsModified == ModifiedEnum.MODIFIED_DISABLED)
                SetModified(ModifiedEnum.MODIFIED_NO);




        }



        /// <summary>
        /// Returns at once. A matching open document is activated; otherwise a container parented
        /// to the main form is handed to a background thread, which builds the control and then
        /// shows it through the UI thread. The start time travels with the request object.
        /// </summary>
        public static void OpenUserControlInTab(Type uc, TabTypeEnum tabtype, Dictionary<string, object> prefilled, params object[] args)
        {
            // find the doc if it already exists - find the same control with  the same arguments
            var existingDoc = GetSameOpenDoc(uc, args);
            if (existingDoc != null)
            {
                // Re-activating an existing document skips creation entirely, so a second request
                // with the same arguments never opens a duplicate.
                _Program.mainForm.DocManager.View.ActivateDocument(existingDoc.Control);
                Out.RestoreApp();
                return;

            }

            var starttime = DateTime.Now;

            var container = new UserContainer();
            container.MdiParent = _Program.mainForm;

            // A background thread does not keep the process alive if the application exits while a
            // control is still being built.
            t = new Thread(AsyncCreateNewUserControl);
            t.IsBackground = true;
            t.Start(new MetaDataAsyncObject { uc = uc, container = container, prefilled = prefilled, args = args, time1 = starttime, tabtype = tabtype });
 


        }

        private static BaseDocument GetSameOpenDoc(Type uc, object[] args)
        {
            // Looks in both docked and floating documents. Every document control is treated as a
            // UserContainer.
            return _Program.mainForm.DocManager.View.Documents.Union(_Program.mainForm.DocManager.View.FloatDocuments)
                   .ToList()
                   .Find(p => {
                       // Example: args {5} against an open control of the same type with Args {5,
                       // "x"} leaves nothing after Except, so it matches. Args {-1} against an
                       // open control whose SelectedCode is now 42 does not match.
                       var myuc = (p.Control as UserContainer).GetMyUserControl;
                       // A document matches when it has the same control type and every element of
                       // args is also found in its Args, using ObjectComparer. Extra Args on the
                       // open control are ignored, and an empty args matches any open control of
                       // that type.
                       // A tab opened for a new record (-1) that has since been saved holds that record:
                       // it is no longer the blank form asked for. A new record handed over as an object
                       // (a new invoice with its voucher type chosen) is a document of its own.
                       if (myuc.GetType() == uc && (args.Except(myuc.Args, new ObjectComparer()).Count() == 0)
                           && !(args.Contains(-1) && myuc.Metadata != null && myuc.Metadata.SelectedCode != -1)
                           && !args.Any(a => a is tornevo.Core.ORM.Model.ORMObject o && o.Code <= 0))
                           return true;
                       return false;
                   });
        }

        /// <summary>
        /// Runs on the worker thread. The control is created here, then finishing is posted to the
        /// main form's UI thread, and this thread polls every 50 ms until that work completes
        /// before ending the call and restoring the app.
        /// </summary>
        private static void AsyncCreateNewUserControl(object obj)
        {
            var asyncobj = obj as MetaDataAsyncObject;

            asyncobj.form = CreateNewUserControl(asyncobj.uc, asyncobj.container, false, asyncobj.prefilled, asyncobj.args);
            MethodInvoker action = () =>
            {

                // Headless tab mode is set before the finish step, so it is already in place when
                // the tab type is assigned and the container is shown.
                if (asyncobj.tabtype == TabTypeEnum.WizardTab) asyncobj.form.Metadata.HeadLessTabControl = true;
                OpenUserControlInTabFinish(asyncobj);

            };

            IAsyncResult result = _Program.mainForm.BeginInvoke(action);
            while (!result.IsCompleted)
            {
                Thread.Sleep(50);
            }
            _Program.mainForm.EndInvoke(result);

            Out.RestoreApp();


        }

 

        /// <summary>
        /// Runs on the UI thread. It sizes the container to the form's original design size,
        /// refreshes the document view with a paired BeginUpdate and EndUpdate, and shows the
        /// container last, after the tab type is set.
        /// </summary>
        private static void OpenUserControlInTabFinish(MetaDataAsyncObject asyncobj)
        {
            asyncobj.form.Metadata.TabType = asyncobj.tabtype;
            asyncobj.container.Size = new Size(asyncobj.form.OrigSize.Width, asyncobj.form.OrigSize.Height);
            _Program.mainForm.DocManager.View.BeginUpdate();
            _Program.mainForm.DocManager.View.EndUpdate();
            asyncobj.container.Show();
        }

        /// <summary>
        /// Resets the parent's scroll position to zero and fits heights. It expects the user
        /// control at child.Controls[0].Controls[0] and a ScrollableControl parent. Resizable
        /// controls in a table get a row height, and otherwise the child is stretched to the
        /// parent's bottom.
        /// </summary>
        private static void PlaceChildInTheCenter(Control child)
        {
            if (child.Parent != null)
            {
                child.Parent.SuspendLayout();
                MyUserControl muc = child.Controls[0].Controls[0] as MyUserControl;
                Control parent = child.Parent;

                if ((parent as ScrollableControl).HorizontalScroll.Value > 0) (parent as ScrollableControl).HorizontalScroll.Value = 0;

                if ((parent as ScrollableControl).VerticalScroll.Value > 0) (parent as ScrollableControl).VerticalScroll.Value = 0;


                if (muc.ResizableControls != null && muc.ResizableControls.Count > 0)
                {
                    foreach (ResizableControl control in muc.ResizableControls)
                    {
                        if (control.Control.Parent is TableLayoutPanel)
                        {
                            var table = control.Control.Parent as TableLayoutPanel;
                            // the control have preset min max
                            int min = control.VerticalMin;
                            // The extra parent height over the design height is added to the
                            // minimum, and the result never drops below the minimum. Example: min
                            // 100, parent 800, design height 600 gives 300; with parent 500 it
                            // gives 0, so Max keeps 100.
                            int minvalue = Math.Max(min, min + parent.Height - muc.OrigSize.Height);



                            // if we're not displaying a grid, we will limit  a bit so we can fit it in the screen
                            if (!(control.Control is GridControl))
                            {
                                // Non-grid controls are capped at VerticalMax, so a value of 300
                                // with max 250 becomes 250, while a grid may keep growing.
                                minvalue = Math.Min(minvalue, control.VerticalMax);
                            }
                            // The table row style and the control's own height are both set, so
                            // the row and the control stay in step.
                            table.RowStyles[table.GetRow(control.Control)].Height = minvalue;
                            control.Control.Height = minvalue;


                            // Keeps the child at least as tall as the design height, even when the
                            // parent is shorter.
                            child.Height = Math.Max(parent.Height, muc.OrigSize.Height);

                        }
                    }
                }
                else
                {
                    // Without resizable controls the child is stretched from its Top to the
                    // parent's bottom edge.
                    child.Height = parent.Height - child.Top; // should handle with top/bottom anchoring
                }
                // Layout was suspended during the changes and is run once here, instead of after
                // each height change.
                child.Parent.ResumeLayout(false);
                child.Parent.PerformLayout();
            }
        }

        // common method to replace the tab with another control
        public static void ReplaceTabPage(XtraTabPage tabpage, MyUserControl replacewith)
        {
            // A null tab page means the selected one. The containers are looked up by the control
            // names "UserContainer" and "MainPanelControl".
            var main = _Program.mainForm;
            var tabcontrol = main.MainTabControl;


            if (tabpage == null) tabpage = tabcontrol.SelectedTabPage;
            var mycontrol_container = tabpage.Controls["UserContainer"];
            var oldcontrol = mycontrol_container.Controls["MainPanelControl"];

            if (oldcontrol.Controls.Count > 1)
            {
                // 1 is the usercontainer, so if there are 2 controls, the the usercontrol is now there
                var oldusercontrol = oldcontrol.Controls[1] as MyUserControl;
                {
                    // The old control is removed only when RequestClosing agrees, so a modified
                    // form whose user cancels stays in place.
                    if (oldusercontrol.Metadata.RequestClosing())
                    {
                        oldcontrol.Controls.RemoveAt(1);
                        // After the removal, the next control shifts into index 1, and its closing
                        // flag is cleared.
                        if (oldcontrol.Controls.Count > 1)
                            ((oldcontrol.Controls[1] as MyUserControl).Metadata.ClosingRequested) = false;

                    }
                }
            }
            // Passing null only closes the current control; with a control, a new filling
            // UserContainer holding it is added to the tab page.
            if (replacewith != null)
            {
                var newcontrol = new UserContainer();
                newcontrol.Controls["MainPanelControl"].Controls.Add(replacewith);
                newcontrol.Dock = DockStyle.Fill;
                tabpage.Controls.Add(newcontrol);
            }

        }




        /// <summary>
        /// Hides every layout item that hosts a grid and returns those items, so the caller can
        /// restore them after printing. The grids are printed as separate components instead.
        /// </summary>
        private List<LayoutControlItem> HideItemsBeforePrinting(LayoutControl lc)
        {
            List<LayoutControlItem> excluded = new List<LayoutControlItem>();

            lc.Items.OfType<LayoutControlItem>().ToList().ForEach(p =>
            {

                if (p.Control is GridControl)
                {
                    excluded.Add(p);
                    p.Visibility = LayoutVisibility.Never;
                }

            });

            return excluded;




        }

        public static void OpenUserControlInTab(Type uc, int code)
        {
            // Passes no prefilled values and the code as the only argument.
            OpenUserControlInTab(uc, (Dictionary<string, object>)null, new object[] { code });
        }

        /// <summary>
        /// Appends to the shared composite link without clearing it; tool_export clears it first.
        /// Layout controls come first, then the main grid, or the detail grids only when there is
        /// no main grid. The returned items are hidden until the caller restores them.
        /// </summary>
        public List<LayoutControlItem> BuildCompositeLink()
        {
            List<PrintableComponentLink> links = new List<PrintableComponentLink>();
            List<LayoutControlItem> excluded = new List<LayoutControlItem>();

            LayoutControls.ForEach(p =>
            {
                excluded.AddRange(HideItemsBeforePrinting(p));
                PrintableComponentLink layoutlink = CreateComponentLink();
                layoutlink.Component = p;
                links.Add(layoutlink);
            });

            if (this.gridview != null)
            {
                PrintableComponentLink gridlink = CreateComponentLink();
                gridlink.Component = this.gridview.GridControl;
                links.Add(gridlink);
            }
            else if (this.detailgridviews.Count > 0)
            {
                detailgridviews.ForEach(p =>
                {
                    PrintableComponentLink detaillink = CreateComponentLink();
                    detaillink.Component = p.Value.GridControl;
                    links.Add(detaillink);
                });
            }

            // every printed component is followed by a page break
            links.ForEach(p =>
            {
                // An empty link whose detail area only inserts a page break, so each component
                // starts on a new page.
                var pagebreak = new DevExpress.XtraPrinting.Link();
                pagebreak.CreateDetailArea += MetaData_CreateDetailArea;
                p.Landscape = true;
                link.Links.Add(p);
                link.Links.Add(pagebreak);
            });

            return excluded;
        }



        /// <summary>
        /// Raised after the composite link is built and before the document is created, so handlers
        /// can still change what gets printed.
        /// </summary>
        public event EventHandler BeforePreview;

        protected virtual void OnBeforePreview(EventArgs e)
        {
            if (BeforePreview != null)
                BeforePreview(this, e);
        }


        public void tool_export(object sender, System.EventArgs e)
        {
            // Clearing the document and the links first stops components from an earlier export
            // being printed again.
            link.ClearDocument();
            link.Links.Clear();
            List<LayoutControlItem> excluded = this.BuildCompositeLink();

            this.OnBeforePreview(EventArgs.Empty);


            var ps = link.PrintingSystem;
            link.CreateDocument();
            // Scales the document to fit one page wide.
            link.PrintingSystem.Document.AutoFitToPagesWidth = 1;


            ps.PageSettings.Landscape = true;
            PreparePrintPreviewCommands(link.PrintingSystem, null);
            // No tag is passed, so the default print dialog runner is used. Show does not wait for
            // the preview to close, so the hidden grid items are restored right after it opens,
            // once the document has already been created.
            ps.PreviewRibbonFormEx.Show();


            excluded.ForEach(p => { p.Visibility = LayoutVisibility.Always; });



        }


        public static void PreparePrintPreviewCommands(PrintingSystemBase ps, string tag)
        {

            // Excel export writes page by page into one file as text, with grid lines, hyperlinks
            // and raw data mode turned on.
            ps.ExportOptions.PrintPreview.ShowOptionsBeforeExport = false;
            ps.ExportOptions.Xlsx.ExportMode = XlsxExportMode.SingleFilePageByPage;
            ps.ExportOptions.Xlsx.TextExportMode = TextExportMode.Text;
            ps.ExportOptions.Xlsx.ShowGridLines = true;
            ps.ExportOptions.Xlsx.ExportHyperlinks = true;
            ps.ExportOptions.Xlsx.RawDataMode = true;





            // The fixed list is made visible after HiddenPrintCommands is hidden, so a command in
            // both lists ends up visible.
            ps.SetCommandVisibility(MetaData.HiddenPrintCommands, CommandVisibility.None);
            ps.SetCommandVisibility(new List<PrintingSystemCommand>() { PrintingSystemCommand.ShowFormatSettings, PrintingSystemCommand.SwitchBackground, PrintingSystemCommand.ExportCsv, PrintingSystemCommand.SwitchMargins, PrintingSystemCommand.SetMargins, PrintingSystemCommand.OpposedPages, PrintingSystemCommand.PageLayout, PrintingSystemCommand.ZoomIn, PrintingSystemCommand.SwitchPageScale, PrintingSystemCommand.ShowPageMargins, PrintingSystemCommand.RawPrint }.ToArray(), CommandVisibility.All);


            if (ps is PrintingSystem)
            {
                // The ribbon tidy-up runs only for a PrintingSystem, which has a preview ribbon
                // form to work on.
                UpdateBarItemVisibility((ps as PrintingSystem).PreviewRibbonFormEx);
                RemoveEmptyRibbonGroups((ps as PrintingSystem).PreviewRibbonFormEx.RibbonControl);
                ((ps as PrintingSystem).PreviewRibbonFormEx).PrintControl.ShowPageMargins = false;

            }

            if (!string.IsNullOrWhiteSpace(tag))
            {
                var engine = new ReportFiles.CustomPrintDialogRunner();
                engine.SettingsFile = tag;
                // PrintDialogRunner.Instance is a static setting, so the custom runner applies to
                // all later print dialogs until this method runs again.
                DevExpress.XtraPrinting.Preview.PrintDialogRunner.Instance = engine;

                engine.PrintingSystem = ps;
                PrintDialog_SettingsFile = tag;
                // Removing the handler before adding it keeps a single subscription when the same
                // printing system is set up more than once.
                ps.StartPrint -= PrintingSystem_StartPrint;
                ps.StartPrint += PrintingSystem_StartPrint;
            }

            else DevExpress.XtraPrinting.Preview.PrintDialogRunner.Instance = new DevExpress.XtraPrinting.Preview.DefaultPrintDialogRunner();



        }

        private static void PrintingSystem_StartPrint(object sender, PrintDocumentEventArgs e)
        {
            PrintingSystemBase ps = sender as PrintingSystemBase;
            // Uses the static settings file from the most recent call with a tag, shared by every
            // printing system that has this handler.
            ReportFiles.CustomPrintDialogRunner.LoadDialogSettings(PrintDialog_SettingsFile, e.PrintDocument, ps);

        }

        /// <summary>
        /// Works only on the first ribbon page. It makes every group visible, then hides each group
        /// with no item link whose item is always visible.
        /// </summary>
        public static void UpdateBarItemVisibility(PrintPreviewRibbonFormEx pp)
        {
            pp.RibbonControl.Pages[0].Groups.Cast<RibbonPageGroup>().ToList().ForEach(p => p.Visible = true);

            pp.RibbonControl.Pages[0].Groups.Cast<RibbonPageGroup>().Where(p =>
            !p.ItemLinks.Cast<BarButtonItemLink>().Any(k => k.Item.Visibility == BarItemVisibility.Always)).ToList().ForEach(p => p.Visible = false);


        }


        public static void RemoveEmptyRibbonGroups(RibbonControl rc)
        {

            // Sets the ribbon style, then applies the same filter as UpdateBarItemVisibility
            // without first re-showing groups, so here groups are only hidden, never shown.
            rc.RibbonStyle = RibbonControlStyle.Office2019;


            rc.Pages[0].Groups.Cast<RibbonPageGroup>().Where(p =>
            !p.ItemLinks.Cast<BarButtonItemLink>().Any(k => k.Item.Visibility == BarItemVisibility.Always)).ToList().ForEach(p => p.Visible = false);


        }












        /// <summary>
        /// Adds components to the shared link without clearing it or creating a document. The first
        /// layout control takes priority, then the main grid. After that come the detail grids
        /// whose control relates to the selected tab page, or the first detail grid when there are
        /// no tabs.
        /// </summary>
        public void tool_export_pdf(object sender, System.EventArgs e)
        {
            if (this.LayoutControls.Count > 0)
                ExportLayoutControl(this.LayoutControls[0]);

            else if (this.gridview != null)
            {
                ExportGrid(this.gridview);
            }
            else if (this.detailgridviews.Count > 0)
            {
                if (this.TabControl != null && this.TabControl.TabPages.Count > 0)
                {
                    foreach (KeyValuePair<string, GridView> item in this.detailgridviews)
                    {
                        if (TabControl.SelectedTabPage.IsChildOf(item.Value.GridControl))
                        {
                            ExportGrid(item.Value);
                        }
                    }
                }
                else
                {
                    ExportGrid(this.detailgridviews[0].Value);

                }
            }
        }

        /// <summary>
        /// Exposes the shared composite link that all of these methods add components to.
        /// </summary>
        public CompositeLink PrintableCompositeLink => link;

        private void ExportLayoutControl(LayoutControl lcontrol)
        {
            PrintableComponentLink pcomponentlink = CreateComponentLink();
            pcomponentlink.Component = lcontrol;
            link.Links.Add(pcomponentlink);
        }
        private PrintableComponentLink CreateComponentLink()
        {
            // Each component shares the composite link's printing system, so all of them render
            // into one document.
            return new PrintableComponentLink(link.PrintingSystem);
        }
        private void ExportGrid(GridView gridView)
        {
            PrintableComponentLink pcomponentlink = CreateComponentLink();
            pcomponentlink.Component = gridView.GridControl;
            link.Links.Add(pcomponentlink);
        }



        private void MetaData_CreateDetailArea(object sender, CreateAreaEventArgs e)
        {
            // Inserts the break at the start of the empty link's area, which pushes the following
            // component onto a new page.
            e.Graph.PrintingSystem.InsertPageBreak(0);
        }
    }

}
