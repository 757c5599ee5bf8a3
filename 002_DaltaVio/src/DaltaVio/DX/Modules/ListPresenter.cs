/*
 * Connects a DevExpress grid control, and optionally a pivot grid, to a module's ribbon commands,
 * and saves their layouts as XML files keyed by object type, Flavour and touch mode. Ownership is
 * recorded by writing the presenter into the control's Tag. When more than one presenter targets
 * the same control, only the one that claimed it last saves or restores layouts. On the first
 * restore with no saved file, the current layout becomes the default; later column moves save a
 * user layout, and a reset reloads the default and deletes the user file. Static helpers keep
 * toggle buttons in step with stored options and draw text in empty areas.
 */
using DevExpress.Data;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraSpreadsheet.Layout;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using System.Runtime;

namespace DaltaVio.DX.Modules
{
    /// <summary>
    /// typeof(T).Name is part of every layout file name, so each entity type keeps its own saved
    /// layouts.
    /// </summary>
    public class ListPresenter<T> where T : ORMObject, new()
    {
        DevExpress.XtraGrid.GridControl gridControlCore;
        internal DevExpress.XtraGrid.Views.Grid.GridView gridViewCore;
        internal DevExpress.XtraGrid.Views.BandedGrid.BandedGridView bandedgridViewCore;
        DevExpress.XtraGrid.Views.Layout.LayoutView layoutViewCore;
        DevExpress.MailClient.Win.BaseModule<T> Module;
        DevExpress.XtraBars.BarButtonItem biAddColumns;
        /// <summary>
        /// Appended to layout file names so one entity type can keep separate layouts; a null
        /// Flavour adds nothing, since string concatenation treats null as empty.
        /// </summary>
        public string Flavour { get; set; }
        public bool IsGridControlVisible => gridControlCore != null && gridControlCore.Visible;
        public bool IsPivotControlVisible => PivotControl != null && PivotControl.Visible;

        /// <summary>
        /// Left cell padding in pixels, applied by EnableCellMarkers: 10 in touch mode, 7
        /// otherwise.
        /// </summary>
        const int markerpad_touch = 10;
        const int markerpad = 7;

        public ListPresenter(DevExpress.XtraGrid.GridControl gridControl, DevExpress.XtraPivotGrid.PivotGridControl pivotControl, DevExpress.MailClient.Win.BaseModule<T> module)
        {
            gridControlCore = gridControl;
            // Picks the first grid view whose LevelName is empty, meaning the main level rather
            // than a detail level; the constructor dereferences it below, so the control must
            // contain one.
            gridViewCore = gridControl.ViewCollection.FirstOrDefault(view => view is GridView && String.IsNullOrEmpty(view.LevelName)) as GridView;
            // Claims the grid view right away, so that layout saves from this instance pass the
            // ownership check.
            SetGridViewActive();
            // Same lookup as above, but the cast succeeds only when that main-level view is itself
            // a BandedGridView; otherwise this stays null.
            bandedgridViewCore = gridControl.ViewCollection.FirstOrDefault(view => view is GridView && String.IsNullOrEmpty(view.LevelName)) as BandedGridView;
            layoutViewCore = gridControl.ViewCollection.FirstOrDefault(view => view is LayoutView) as LayoutView;
            if (pivotControl != null)
            {
                PivotControl = pivotControl;
                SetPivotControlActive();
            }

            gridViewCore.OptionsLayout.StoreDataSettings = false;
            // Removing before adding keeps this instance's handler from being attached twice if
            // the same view is wired again.
            gridViewCore.ColumnPositionChanged -= gridViewCore_ColumnPositionChanged;
            gridViewCore.ColumnPositionChanged += gridViewCore_ColumnPositionChanged;
            gridViewCore.CustomDrawEmptyForeground -= gridViewCore_CustomDrawEmptyForeground;
            gridViewCore.CustomDrawEmptyForeground += gridViewCore_CustomDrawEmptyForeground;

            // Event handlers for pivot columns
            if (PivotControl != null)
            {
                PivotControl.FieldAreaChanged -= PivotControl_FieldChanged;
                PivotControl.FieldAreaChanged += PivotControl_FieldChanged;
                PivotControl.FieldFilterChanged -= PivotControl_FieldChanged;
                PivotControl.FieldFilterChanged += PivotControl_FieldChanged;
            }

            // Touch mode can change with the main form's style, so the cell padding is recomputed
            // on every style change.
            if (_Program.mainFormNew != null) _Program.mainFormNew.StyleChanged += mainFormNew_StyleChanged;
            EnableCellMarkers();

            // Assigned last, so members that read Module, such as UpdateHiddenColumnsCaption and
            // ForceOptions, must not run before construction finishes.
            Module = module;
        }

        /// <summary>
        /// IsActiveLPForGridView compares against Tag, so whichever presenter called this last is
        /// the only one that saves or restores the grid layout.
        /// </summary>
        internal void SetGridViewActive()
        {
            if (gridViewCore != null) gridViewCore.Tag = this;
        }

        /// <summary>
        /// Returns whichever presenter owns the grid view, which may be another instance; null when
        /// the view is missing or its Tag holds something else.
        /// </summary>
        ListPresenter<T> GetLPFromActiveGridView()
        {
            if (gridViewCore != null)
            {
                ListPresenter<T> lp = gridViewCore.Tag as ListPresenter<T>;
                if (lp != null) return lp;
            }
            return null;
        }

        internal bool IsActiveLPForGridView()
        {
            return GetLPFromActiveGridView() == this;
        }

        /// <summary>
        /// Pivot counterpart of SetGridViewActive; ownership of the pivot grid is tracked
        /// separately from the grid view.
        /// </summary>
        internal void SetPivotControlActive()
        {
            if (PivotControl != null) PivotControl.Tag = this;
        }

        ListPresenter<T> GetLPFromActivePivotControl()
        {
            if (PivotControl != null)
            {
                ListPresenter<T> lp = PivotControl.Tag as ListPresenter<T>;
                if (lp != null) return lp;
            }
            return null;
        }

        internal bool IsActiveLPForPivotControl()
        {
            return GetLPFromActivePivotControl() == this;
        }

        /// <summary>
        /// Bound to both area and filter changes, so moving a field between areas or editing a
        /// filter writes the pivot layout at once, provided this presenter owns the pivot.
        /// </summary>
        void PivotControl_FieldChanged(object? sender, PivotFieldEventArgs e)
        {
            SavePivotLayout();
        }


        public void gridViewCore_CustomDrawEmptyForeground(object? sender, CustomDrawEventArgs e)
        {
            ListPresenter<T>.SetEmptyGridText(e, Resource1.EmptyGridArea);
        }

        /// <summary>
        /// Collects saved layout name suffixes for the "selectlayout" editor: with an empty Flavour
        /// and base name grid_X, a file grid_X_default.xml yields "_default". Returns early when
        /// the module has no metadata or the button is absent.
        /// </summary>
        public void UpdateSelectedLayouts()
        {
            if (Module.metadata == null) return;
            var bi = Module.metadata.GetFormButton("selectlayout");
            if (bi != null)
            {
                string basefilename = (MetaData.IsTouchMode() ? "touch_" : "") + "grid_" + typeof(T).Name + Flavour;
                var files = Directory.GetFiles(Configuration.app_data_settings_dir, basefilename + "*.xml", SearchOption.TopDirectoryOnly);
                var names = files.Select(p => Path.GetFileNameWithoutExtension(p).Replace(basefilename, "")).ToArray();

                (bi.Links[0] as DevExpress.XtraBars.BarEditItemLink).ShowEditor();
                var edit = bi.Manager.ActiveEditor;
            }
        }

        /// <summary>
        /// The caption shows how many hidden columns the user could add back: three hidden columns
        /// give "+3", none gives "0". Columns that can't appear in the customization form are not
        /// counted.
        /// </summary>
        public void UpdateHiddenColumnsCaption()
        {
            if (Module.metadata == null) return;
            var bi = Module.metadata.GetFormButton("columnchooser");
            if (bi != null)
            {
                var c = gridViewCore.Columns.Count(p => p.CanShowInCustomizationForm && p.Visible == false);
                bi.Caption = string.Format(Resource1.bbiAddColumn, (c > 0 ? "+" : "") + c.ToString());
            }
        }

        /// <summary>
        /// Reorder events are ignored unless this presenter owns the view, so only the owner
        /// rewrites its file.
        /// </summary>
        private void gridViewCore_ColumnPositionChanged(object? sender, EventArgs e)
        {
            if (IsActiveLPForGridView())
            {
                UpdateHiddenColumnsCaption();
                SaveLayout(); //gridViewCore_ColumnPositionChanged
            }
        }

        /// <summary>
        /// Builds names like touch_grid_{type}{Flavour}_default.xml. "touch_" appears only in touch
        /// mode and "_default" only when asdefault is true, so touch and desktop layouts, and user
        /// and default layouts, stay in separate files.
        /// </summary>
        string GetXmlFilename(bool asdefault = false)
        {
            return Path.Combine(Configuration.app_data_settings_dir, (MetaData.IsTouchMode() ? "touch_" : "") + "grid_" + typeof(T).Name + Flavour + (asdefault ? "_default" : "") + ".xml");
        }

        /// <summary>
        /// Writes the grid view layout to the user file, or to the default file when asdefault is
        /// true; does nothing unless this presenter owns the view.
        /// </summary>
        void SaveLayout(bool asdefault = false)
        {
            if (IsActiveLPForGridView())
            {
                string filename = GetXmlFilename(asdefault);
                tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(filename, () =>
                {
                    gridViewCore.SaveLayoutToXml(filename);
                });
            }
        }

        void SelectLayout()
        {
            if (IsActiveLPForGridView())
            {
            }
        }

        /// <summary>
        /// Resets through the current owner of the grid view rather than this instance; loading the
        /// default also deletes the user file.
        /// </summary>
        void ResetLayout()
        {
            var lp = GetLPFromActiveGridView();
            if (lp != null) lp.RestoreLayout(true);
        }

        void ResetPivotLayout()
        {
            var lp = GetLPFromActivePivotControl();
            if (lp != null) lp.RestorePivotLayout(true);
        }

        /// <summary>
        /// Loads the user layout, or the default when asdefault is true. Fresh install: no user
        /// file exists, so the else branch saves the current layout as the default; column moves
        /// later create the user file; a reset loads the default and deletes the user file. If
        /// asdefault is true and no default file exists, nothing is loaded.
        /// </summary>
        internal void RestoreLayout(bool asdefault = false)
        {
            if (!IsActiveLPForGridView()) return;
            if (File.Exists(GetXmlFilename(asdefault)))
            {
                // Makes sure the grid has built its columns before the saved layout is applied to
                // them.
                gridControlCore.ForceInitialize();
                string filename = GetXmlFilename(asdefault);
                tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(filename, () =>
                {
                    gridViewCore.RestoreLayoutFromXml(filename);
                });
                // Removing the user file after loading the default keeps the next plain restore
                // from bringing the old user layout back.
                if (asdefault && File.Exists(GetXmlFilename()))
                {
                    string _filename = GetXmlFilename();
                    tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(_filename, () =>
                    {
                        File.Delete(_filename); //reset
                    });
                }
                // The restored layout can change which columns are hidden, so the count is
                // refreshed.
                UpdateHiddenColumnsCaption();
            }
            else if (!asdefault)
            {
                SaveLayout(true); // first time after install grid gets saved as default.
            }

            // Runs whenever this presenter owns the view, whether or not a file was loaded.
            ForceOptions();
        }

        void ForceOptions()
        {
            if (Module.metadata == null) return;
            gridViewCore.OptionsView.AllowHtmlDrawHeaders = true; // Allow rendering formatted text in the column header.
        }

        /// <summary>
        /// Writes the pivot layout only when this presenter owns the pivot.
        /// </summary>
        void SavePivotLayout(bool asdefault = false)
        {
            if (!IsActiveLPForPivotControl()) return;
            string filename = GetXmlFilename(asdefault);
            tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(filename, () =>
            {
                PivotControl.SaveLayoutToXml(filename);
            });
        }

        /// <summary>
        /// Same flow as RestoreLayout, applied to the pivot grid, without the caption refresh or
        /// ForceOptions.
        /// </summary>
        internal void RestorePivotLayout(bool asdefault = false)
        {
            if (!IsActiveLPForPivotControl()) return;
            if (File.Exists(GetXmlFilename(asdefault)))
            {
                PivotControl.ForceInitialize();
                string filename = GetXmlFilename(asdefault);
                tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(filename, () =>
                {
                    PivotControl.RestoreLayoutFromXml(filename);
                });
                if (asdefault && File.Exists(GetXmlFilename()))
                {
                    string _filename = GetXmlFilename();
                    tornevo.Core.API.Utils.FileSystem.UseFileOrDelete(_filename, () =>
                    {
                        File.Delete(_filename); //reset
                    });
                }
            }
            else if (!asdefault)
            {
                SavePivotLayout(true); // first time after install grid gets saved as default.
            }
        }
        /// <summary>
        /// Set only in the constructor and only when a pivot control was passed; otherwise null,
        /// which each pivot method checks directly or through the ownership test.
        /// </summary>
        protected DevExpress.XtraPivotGrid.PivotGridControl PivotControl { get; private set; }
        protected DevExpress.XtraGrid.GridControl GridControl { get { return gridControlCore; } }
        protected DevExpress.XtraGrid.Views.Grid.GridView GridView { get { return gridViewCore; } }
        protected DevExpress.XtraGrid.Views.BandedGrid.BandedGridView BandedgridViewCore { get { return bandedgridViewCore; } }
        protected DevExpress.XtraGrid.Views.Layout.LayoutView LayoutView { get { return layoutViewCore; } }

        public DateTime? DataLoadedAt { get; internal set; }

        /// <summary>
        /// Uses the grid column when the grid view is the main view, otherwise the layout view
        /// column; LayoutViewColumn derives from GridColumn, so both go to the same overload.
        /// </summary>
        public void ReverseSort(GridColumn gridColumn, DevExpress.XtraGrid.Columns.LayoutViewColumn layoutViewColumn)
        {
            if (GridControl.MainView == GridView) ReverseSort(GridView, gridColumn); else
                ReverseSort(LayoutView, layoutViewColumn);
        }

        /// <summary>
        /// Flips the direction of the first entry in the grid view's sort list; with no sort there
        /// is no change.
        /// </summary>
        public void ReverseSort()
        {
            if (GridView.SortInfo.Count > 0) ReverseSort(GridView, GridView.SortInfo.First().Column);
        }

        /// <summary>
        /// A column outside the sort list has no SortInfo entry, so nothing happens. An ascending
        /// column turns descending, and any other order turns ascending.
        /// </summary>
        public void ReverseSort(ColumnView view, GridColumn column)
        {
            if (view.SortInfo[column] == null) return;
            if (view.SortInfo[column].SortOrder == ColumnSortOrder.Ascending) view.SortInfo[column].SortOrder = ColumnSortOrder.Descending; else
                view.SortInfo[column].SortOrder = ColumnSortOrder.Ascending;
        }

        /// <summary>
        /// Row handle -1 is the first group row; its state decides whether all groups collapse or
        /// all expand. Acts only when the grid view is the main view.
        /// </summary>
        public void ExpandCollapseGroups()
        {
            if (GridControl.MainView == GridView)
            {
                if (GridView.GetRowExpanded(-1)) GridView.CollapseAllGroups(); else GridView.ExpandAllGroups();
            }
        }

        public void ExpandCollapseMasterRows()
        {
            if (GridControl.MainView == GridView)
            {
                // Only the master row with handle 0 is toggled, not every master row.
                if (GridView.GetMasterRowExpanded(0)) GridView.CollapseMasterRow(0); else GridView.ExpandMasterRow(0);
            }
        }

        public void InvokeFilterEditor()
        {
            if (GridControl != null && GridControl.MainView == GridView)
            {
                GridView.ShowFilterEditor(null);
            }
        }


        /// <summary>
        /// A null argument toggles the current setting; any other value is applied as given. With
        /// MultiSelect off, null turns it on and returns true. When the grid view is not the main
        /// view, returns false and changes nothing.
        /// </summary>
        public virtual bool EnableMultiRowSelection(bool? enable)
        {
            if (GridControl != null && GridControl.MainView == GridView)
            {
                GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
                GridView.OptionsSelection.CheckBoxSelectorColumnWidth = 40;

                enable = enable ?? !GridView.OptionsSelection.MultiSelect;
                GridView.OptionsSelection.MultiSelect = (bool)enable;
                return (bool)enable;
            }
            return false;
        }

        internal bool IsMultiRowSelectionEnabled()
        {
            return GridControl != null && GridControl.MainView == GridView && GridView.OptionsSelection.MultiSelect;
        }

        /// <summary>
        /// Drops the row handles; null passes through, so an empty selection gives null, not an
        /// empty list.
        /// </summary>
        internal List<K> GetMultipleSelectedObjects<K>() where K : class
        {
            var tuples = this.GetMultipleSelectedRows<K>();
            return tuples?.Select(x => x.Item2).ToList();
        }

        /// <summary>
        /// Negative handles (group rows) and rows that are not of type K are skipped. Returns null
        /// when the grid view is not the main view or when no row qualifies, never an empty array.
        /// </summary>
        internal (int rowHandle, K)[]? GetMultipleSelectedRows<K>() where K : class
        {
            List<(int, K)>? objects = null;
            if (GridControl != null && GridControl.MainView == GridView)
            {
                objects = new List<(int, K)>();
                foreach (int selectedHandle in GridView.GetSelectedRows().Where(x => x >= 0))
                {
                    var item = GridView.GetRow(selectedHandle) as K;
                    if (item == null) continue;
                    objects.Add((selectedHandle, item));
                }
                return objects.Count == 0 ? null : objects.ToArray();
            }
            return null;
        }


        public void ReloadData()
        {
            Module.ReloadViewAndRefocus();
        }

        /// <summary>
        /// Pressing the "columnchooser" toggle down opens the customization form; releasing it
        /// hides the form. The button is kept so that closing the form another way can release it.
        /// </summary>
        public void AddColumns(BarButtonItem biAddColumns)
        {
            this.biAddColumns = biAddColumns;
            if (GridControl.MainView == GridView)
            {
                if (!biAddColumns.Down) GridView.HideCustomization();
                else
                {
                    GridView.HideCustomizationForm += GridView_HideCustomizationForm;
                    GridView.ShowCustomization();
                }
            }
        }

        /// <summary>
        /// Detaches itself so it runs once per opening, then pops the button back up and forgets
        /// it.
        /// </summary>
        void GridView_HideCustomizationForm(object? sender, EventArgs e)
        {
            GridView.HideCustomizationForm -= GridView_HideCustomizationForm;
            if (this.biAddColumns != null) this.biAddColumns.Down = false;
            this.biAddColumns = null;
        }

        internal void SetEvents(MetaData metadata)
        {
            // Each button is looked up by name in metadata and bound to its action;
            // UpdateSelectedLayouts runs once partway through the binding.
            metadata.BindRibbonButton("expandcollapsegroup", (item) =>
            {
                ExpandCollapseGroups();
            }, metadata.AlwaysTrue);

            metadata.BindRibbonButton("columnchooser", (item) =>
            {
                AddColumns(item);
            }, metadata.AlwaysTrue);

            var cancel = metadata.BindRibbonButton("includecancelled", (item) =>
            {
                // The stored option is flipped before the reload, so the reloaded data reflects
                // the new value.
                ToggleOptionsItemBoolean(item, OptItems.Reports_IncludeCancelledInvoices);
                Module.ReloadViewAndRefocus();
            }, metadata.AlwaysTrue);

            metadata.BindRibbonButton("includedispatch", (item) =>
            {
                Module.ReloadViewAndRefocus();
            }, metadata.AlwaysTrue);

            metadata.BindRibbonButton("invokefilter", (item) =>
            {
                InvokeFilterEditor();
            }, metadata.AlwaysTrue);

            UpdateSelectedLayouts();

            // Sends the reset to the pivot grid when it is visible, otherwise to the grid view.
            metadata.BindRibbonButton("restorelayout", (item) =>
            {
                if (IsPivotControlVisible) ResetPivotLayout() ;
                else ResetLayout();
            }, metadata.AlwaysTrue);
            metadata.BindRibbonButton("selectlayout", (item) =>
            {
                SelectLayout();
            }, metadata.AlwaysTrue);

            metadata.BindRibbonButton("reload", (item) =>
            {
                ReloadData();
            }, metadata.AlwaysTrue);

            metadata.BindRibbonButton("multiselect", (item) =>
            {
                this.EnableMultiRowSelection(null);
            }, metadata.AlwaysTrue);

        }

        public void SetBarButtonState(MetaData metadata, string name, OptItems oi)
        {
            FormButton fb = metadata.GetButtonByName(name);
            SetBarButtonState(fb, oi);
        }

        void SetBarButtonState(FormButton fb, OptItems oi)
        {
            // fb must be non-null here; the pattern match only skips controls that are not a
            // BarButtonItem.
            if (fb.control as BarButtonItem is BarButtonItem bi) SetBarButtonState(bi, oi);
        }

        /// <summary>
        /// Flips the stored option: true becomes false, false becomes true, and null stays null.
        /// After a successful save the button follows the saved value; on failure the first error
        /// is shown and the button is left unchanged.
        /// </summary>
        void ToggleOptionsItemBoolean(BarButtonItem bi, OptItems optionsitem)
        {
            OptionsItemValue valueitem = Configuration.options.GetItem(optionsitem, false);
            valueitem.SetValue(valueitem.ValueBoolean is bool b ? !b : (bool?)null);
            var result = valueitem.SaveChanges();
            if (result.Finished) SetBarButtonState(bi, optionsitem); else Configuration.Out.ShowDialog(result.GetFirstError);
        }

        static public void ToggleBarButton(MetaData metadata, string name, bool? toggle)
        {
            FormButton fb = metadata.GetButtonByName(name);
            ToggleBarButton(fb, toggle);
        }

        static public void ToggleBarButton(FormButton fb, bool? toggle)
        {
            if (fb == null) return;
            if (fb.control as BarButtonItem is BarButtonItem bi) ToggleBarButton(bi, toggle);
        }

        /// <summary>
        /// Sets Down only when the option holds a bool; a null option leaves the button unchanged.
        /// </summary>
        static public void SetBarButtonState(DevExpress.XtraBars.BarButtonItem bi, OptItems oi)
        {
            if (bi != null && Configuration.options.GetItem(oi, false).ValueBoolean is bool found)
            {
                bi.Down = found;
            }
        }

        /// <summary>
        /// Uses PerformClick rather than setting Down, so the button's bound action runs as it
        /// would for a user click. With toggle null it always clicks. With toggle true and Down
        /// false it clicks. With toggle true and Down already true it does nothing.
        /// </summary>
        static public void ToggleBarButton(DevExpress.XtraBars.BarButtonItem bi, bool? toggle)
        {
            if (bi == null) return;

            var down = bi.Down;
            if (toggle == null || (bool)toggle != down)
            {
                bi.PerformClick();
            }
        }

        public void ToggleBarButton(string name, bool? toggle)
        {
            ToggleBarButton(Module.metadata, name, toggle);
        }


        /// <summary>
        /// Draws the text centered, bold and two sizes larger, then sets Handled so the default
        /// empty-area drawing is skipped.
        /// </summary>
        internal static void SetEmptyTreeListAreaText(DevExpress.XtraTreeList.CustomDrawEmptyAreaEventArgs e, string s)
        {
            var sf = new System.Drawing.StringFormat();
            sf.Alignment = sf.LineAlignment = System.Drawing.StringAlignment.Center;

            e.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            e.Appearance.FontSizeDelta = 2;

            e.Cache.DrawString(s, e.Appearance.Font, System.Drawing.SystemBrushes.ControlDark,
                e.Bounds, sf);
            e.Handled = true;
        }


        /// <summary>
        /// Centers the text in bold, using the application's default font family (or the event's
        /// font when none is set) at twice the default size: a default size of 9 draws at 18.
        /// </summary>
        public static void SetEmptyGridText(CustomDrawEventArgs e, string s)
        {
            var sf = new System.Drawing.StringFormat();
            sf.Alignment = sf.LineAlignment = System.Drawing.StringAlignment.Center;

            float fz = AppAppearanceCore.DefaultFontSize + 1;
            var font = AppAppearanceCore.DefaultFont ?? e.Appearance.Font;

            e.Graphics.DrawString(s, new System.Drawing.Font(font.FontFamily.Name.ToString(), AppAppearanceCore.DefaultFontSize * 2, System.Drawing.FontStyle.Bold), System.Drawing.SystemBrushes.ControlDark,
                new System.Drawing.RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), sf);
        }


        void mainFormNew_StyleChanged(object? sender, EventArgs e)
        {
            EnableCellMarkers();
        }


        /// <summary>
        /// Reserves left padding inside each grid cell; called at construction and again on every
        /// style change.
        /// </summary>
        internal void EnableCellMarkers()
        {
            gridViewCore.UserCellPadding = new System.Windows.Forms.Padding(MetaData.IsTouchMode() ? markerpad_touch : markerpad, 0, 0, 0);
        }

        /// <summary>
        /// Orders the groups of groupcolumn by the largest ordercolumn value in each group.
        /// Example: groups A and B with maxima 5 and 9 come out A then B when groupcolumn is
        /// ascending.
        /// </summary>
        public void SetOrderOnGroupColumn(GridColumn groupcolumn, GridColumn ordercolumn)
        {
            Action InnerMethod = () => {
                if (GridView.GroupSummarySortInfo.FirstOrDefault(p => p.SummaryItem.FieldName == ordercolumn.FieldName) == null) //We have to check cuz if we set ordercolumn to null it will reSet this so we get duplicates
                {
                    if (GridView.GroupedColumns.FirstOrDefault(p => p == groupcolumn) != null) //When user removes grouping
                    {
                        var summaryitem = GridView.GroupSummary.FirstOrDefault(p => p.FieldName == ordercolumn.FieldName);
                        // Clearing first leaves a single group-summary sort, in the group column's
                        // sort direction.
                        GridView.GroupSummarySortInfo.Clear();
                        GridView.GroupSummarySortInfo.Add(summaryitem, groupcolumn.SortOrder, groupcolumn);
                    }
                }
            };

            // Hooked to EndGrouping so the ordering is reapplied whenever grouping changes.
            GridView.EndGrouping -= (sender, e) => InnerMethod();
            GridView.EndGrouping += (sender, e) => InnerMethod();
            
            //If the grouped column has a summariy based on ordercolumn he will automatic work
            if (GridView.GroupSummary.FirstOrDefault(p => p.FieldName == ordercolumn.FieldName) == null)
            {
                // Added before InnerMethod first runs, so the summary lookup inside it finds this
                // item.
                GridGroupSummaryItem summaryitem = GridView.GroupSummary.Add(DevExpress.Data.SummaryItemType.Max,
                    ordercolumn.FieldName, null, null);
                
            }
            
            // Applies the ordering at once, in case the column is already grouped.
            InnerMethod();
        }
    }
}
