// Stand-in for DevExpress (v24.2 API): the views of DevExpress.XtraGrid (BaseView, ColumnView, GridView, the banded,
// layout, card, tile and explorer views), their options, event arguments, registrators and painters.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Views over a grid control's data. A ColumnView reads the data source's rows into a list,
    /// keeps those that pass the active filter, the column filters and CustomRowFilter, and orders
    /// them by the grouped columns first, then the sorted columns. For the main view, the rows are
    /// shown through the grid control's inner DataGridView: the view sets that grid's row count
    /// from its list, serves cell texts through CellValueNeeded and takes typed values back through
    /// CellValuePushed. Focus moves both ways between the view's row handle and the DataGridView's
    /// current cell, with a filling flag stopping the echo, and a BindingSource's position follows
    /// the focused row. A row typed into the new-item row is made with the list's AddNew and joins
    /// the rows once ValidateRow passes as focus leaves it. The option, appearance and
    /// event-argument classes only hold values.
    /// </summary>
    public enum GridRowCellState { Default = 0, Dirty = 1, Focused = 2, Selected = 4, FocusedAndGridFocused = 8, GridFocused = 16, Hot = 32, Pressed = 64, FocusedCell = 128, Normal = 0 }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum EditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused }

    public class ViewAppearances
    {

        public AppearanceObject Group => Get(nameof(Group));
        readonly Dictionary<string, AppearanceObject> items = new();
        AppearanceObject Get(string name) => items.TryGetValue(name, out var a) ? a : items[name] = new AppearanceObject(name);
        public AppearanceObject Row => Get(nameof(Row)); public AppearanceObject EvenRow => Get(nameof(EvenRow)); public AppearanceObject OddRow => Get(nameof(OddRow));
        public AppearanceObject FocusedRow => Get(nameof(FocusedRow)); public AppearanceObject FocusedCell => Get(nameof(FocusedCell)); public AppearanceObject SelectedRow => Get(nameof(SelectedRow));
        public AppearanceObject HideSelectionRow => Get(nameof(HideSelectionRow)); public AppearanceObject HeaderPanel => Get(nameof(HeaderPanel)); public AppearanceObject GroupRow => Get(nameof(GroupRow));
        public AppearanceObject GroupPanel => Get(nameof(GroupPanel)); public AppearanceObject FooterPanel => Get(nameof(FooterPanel)); public AppearanceObject GroupFooter => Get(nameof(GroupFooter));
        public AppearanceObject Empty => Get(nameof(Empty)); public AppearanceObject Preview => Get(nameof(Preview)); public AppearanceObject ViewCaption => Get(nameof(ViewCaption));
        public AppearanceObject TopNewRow => Get(nameof(TopNewRow)); public AppearanceObject FilterPanel => Get(nameof(FilterPanel)); public AppearanceObject HorzLine => Get(nameof(HorzLine));
        public AppearanceObject VertLine => Get(nameof(VertLine)); public AppearanceObject FixedLine => Get(nameof(FixedLine)); public AppearanceObject ItemNormal => Get(nameof(ItemNormal));
        public AppearanceObject ItemFocused => Get(nameof(ItemFocused)); public AppearanceObject ItemSelected => Get(nameof(ItemSelected)); public AppearanceObject ItemHovered => Get(nameof(ItemHovered));
        public AppearanceObject ItemPressed => Get(nameof(ItemPressed)); public AppearanceObject Card => Get(nameof(Card)); public AppearanceObject FieldCaption => Get(nameof(FieldCaption));
        public AppearanceObject FieldValue => Get(nameof(FieldValue)); public AppearanceObject GroupText => Get(nameof(GroupText)); public AppearanceObject ColumnFilterButton => Get(nameof(ColumnFilterButton));
        public AppearanceObject DetailTip => Get(nameof(DetailTip)); public AppearanceObject RowSeparator => Get(nameof(RowSeparator)); public AppearanceObject SelectedCardCaption => Get(nameof(SelectedCardCaption));
        public AppearanceObject CardCaption => Get(nameof(CardCaption)); public AppearanceObject FocusedCardCaption => Get(nameof(FocusedCardCaption)); public AppearanceObject Lines => Get(nameof(Lines));
        public AppearanceObject GroupHeader => Get(nameof(GroupHeader)); public AppearanceObject ItemDisabled => Get(nameof(ItemDisabled));
        public AppearanceObject EmptySpace => Get(nameof(EmptySpace)); public AppearanceObject FilterCloseButton => Get(nameof(FilterCloseButton)); public AppearanceObject HeaderPanelBackground => Get(nameof(HeaderPanelBackground));
        public AppearanceObject GroupButton => Get(nameof(GroupButton)); public AppearanceObject BandPanel => Get(nameof(BandPanel)); public AppearanceObject CustomizationFormHint => Get(nameof(CustomizationFormHint));
        public AppearanceObject FieldEditingValue => Get(nameof(FieldEditingValue));
    }
    public class ViewPrintAppearances : ViewAppearances { }

    public class ViewBaseOptions
    {
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }

        public DefaultBoolean AllowFixedGroups { get; set; }
    }
    public class ColumnViewOptionsBehavior : ViewBaseOptions
    {
        public bool AllowSmoothScrolling { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoPopulateColumns { get; set; } = true;
        public bool AutoSelectAllInEditor { get; set; } = true;

        public bool FocusLeaveOnTab { get; set; }
        public bool ImmediateUpdateRowPosition { get; set; } = true;
        public EditorShowMode EditorShowMode { get; set; }
        public bool KeepFocusedRowOnUpdate { get; set; } = true;

        public DefaultBoolean AllowDeleteRows { get; set; }
        public DefaultBoolean AllowAddRows { get; set; }
        public bool AutoFocusNewRow { get; set; }

        public DefaultBoolean AllowPartialGroups { get; set; }
        public bool AllowValidationErrors { get; set; }
        public bool SmartVertScrollBar { get; set; } = true;

        public DefaultBoolean AllowSortAnimation { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;

        public DefaultBoolean AllowPixelScrolling { get; set; }
        public bool AutoExpandAllGroups { get; set; }

        public DefaultBoolean AllowGroupExpandAnimation { get; set; }
        public bool AutoUpdateTotalSummary { get; set; } = true;

        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
        public bool SummariesIgnoreNullValues { get; set; }
        public bool AllowHeaderItemClick { get; set; }
        public bool AllowRightClickSelection { get; set; }
        public bool AllowSwitchViewModes { get; set; }
        public bool AllowRuntimeCustomization { get; set; }

        public bool AllowDrag { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GridEditingMode EditingMode { get; set; }

    }
    public class ColumnViewOptionsView
    {
        public bool ShowViewCaption { get; set; }

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowGroupedColumns { get; set; }
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowDetailButtons { get; set; } = true;

        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowPreview { get; set; }
        public bool ShowChildrenInGroupPanel { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public bool AllowHtmlDrawGroups { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;

        public DefaultBoolean ShowPreviewRowLines { get; set; }

        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool ShowEmptyPriorityImage { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GroupDrawMode GroupDrawMode { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode GroupFooterShowMode { get; set; }
        public DevExpress.XtraGrid.Views.Grid.NewItemRowPosition NewItemRowPosition { get; set; }

        public DevExpress.XtraGrid.Views.Grid.BestFitMode BestFitMode { get; set; }
        public int BestFitMaxRowCount { get; set; } = -1;

        public DefaultBoolean ShowErrorPanel { get; set; }

        public DevExpress.XtraEditors.Controls.FilterButtonShowMode HeaderFilterButtonShowMode { get; set; }
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowCardLines { get; set; } = true;
        public bool ShowFieldCaptions { get; set; } = true;
        public bool ShowLines { get; set; } = true;
        public bool ShowQuickCustomizeButton { get; set; }
        public bool ShowEmptyFields { get; set; } = true;
        public bool ShowHeaderPanel { get; set; }
        public DevExpress.XtraGrid.Views.Layout.LayoutViewMode ViewMode { get; set; }
        public DevExpress.XtraGrid.Views.WinExplorer.WinExplorerViewStyle Style { get; set; }

        public bool ShowCheckBoxes { get; set; }
        public bool ShowExpandCollapseButtons { get; set; }

        public bool ShowFilterPanel { get => ShowFilterPanelMode != ShowFilterPanelMode.Never; set => ShowFilterPanelMode = value ? ShowFilterPanelMode.Default : ShowFilterPanelMode.Never; }
        public DevExpress.XtraGrid.Views.Layout.LayoutCardArrangeRule CardArrangeRule { get; set; }
        public bool AllowHotTrackFields { get; set; }

        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode3 { get; set; }
        public bool ShowCaption { get; set; } = true;
    }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public class ColumnViewOptionsSelection
    {
        public DevExpress.Utils.DefaultBoolean EnableAppearanceHotTrackedRow { get; set; }
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
        public bool InvertSelection { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
        public DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode MultiSelectMode { get; set; }

        public DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInGroupRow { get; set; }
        public DefaultBoolean ShowCheckBoxSelectorInPrintExport { get; set; }
        public int CheckBoxSelectorColumnWidth { get; set; }
        public string CheckBoxSelectorField { get; set; }
        public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }

    }
    public class ColumnViewOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;

        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; }
        public DevExpress.XtraGrid.Columns.FilterPopupMode ColumnFilterPopupMode { get; set; }

        public FilterEditorViewMode DefaultFilterEditorView { get; set; }
        public bool UseNewCustomFilterDialog { get; set; }

        public int MaxCheckedListItemCount { get; set; }

    }
    public enum FilterEditorViewMode { Visual, Text, VisualAndText, TextAndVisual }
    public class ColumnViewOptionsFind
    {
        public bool AlwaysVisible { get; set; }
        public bool AllowFindPanel { get; set; } = true;
        public string FindNullPrompt { get; set; }
        public string FindFilterColumns { get; set; } = "*";
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowFindButton { get; set; } = true;
        public bool ShowClearButton { get; set; } = true;
        public bool HighlightFindResults { get; set; } = true;
        public int FindDelay { get; set; } = 1000;
        public DevExpress.XtraEditors.FindMode FindMode { get; set; }
        public DevExpress.XtraGrid.Views.Grid.GridFindPanelLocation FindPanelLocation { get; set; }
        public DefaultBoolean ShowSearchNavButtons { get; set; }

        public DevExpress.Data.Filtering.Helpers.ClauseType Condition { get; set; }
        public bool ClearFindOnClose { get; set; } = true;
        public bool SearchInPreview { get; set; }

    }
    public class ColumnViewOptionsPrint
    {
        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool PrintHeader { get; set; } = true;
        public bool PrintFooter { get; set; } = true;
        public bool PrintGroupFooter { get; set; } = true;
        public bool PrintHorzLines { get; set; } = true;
        public bool PrintVertLines { get; set; } = true;
        public bool PrintDetails { get; set; }
        public bool PrintPreview { get; set; }
        public bool PrintFilterInfo { get; set; }
        public bool PrintSelectedRowsOnly { get; set; }
        public bool ExpandAllDetails { get; set; }
        public bool UsePrintStyles { get; set; } = true;

        public bool AllowMultilineHeaders { get; set; }
        public bool ShowPrintExportProgress { get; set; } = true;
        public bool PrintBandHeader { get; set; } = true;
        public bool PrintCardCaption { get; set; } = true;

    }
    public class ColumnViewOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowChangeColumnParent { get; set; }
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool ShowBandsInCustomizationForm { get; set; } = true;
        public DevExpress.XtraGrid.Views.Grid.CustomizationFormSearchBoxVisibility CustomizationFormSearchBoxVisibility { get; set; }

        public bool AllowRuntimeCustomization { get; set; }

    }
    public class ColumnViewOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool EnableGroupRowMenu { get; set; }
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
        public bool ShowConditionalFormattingItem { get; set; }
        public bool ShowDateTimeGroupIntervalItems { get; set; } = true;

        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowSplitItem { get; set; } = true;
        public bool ShowGroupSummaryEditorItem { get; set; }
        public bool ShowFooterItem { get; set; }
    }
    public class ColumnViewOptionsDetail
    {
        public bool AllowZoomDetail { get; set; }
        public bool EnableMasterViewMode { get; set; } = true;
        public bool ShowDetailTabs { get; set; } = true;
        public bool AllowExpandEmptyDetails { get; set; }
        public bool AllowOnlyOneMasterRowExpanded { get; set; }
        public bool SmartDetailExpand { get; set; } = true;
        public bool AutoZoomDetail { get; set; }
        public DevExpress.XtraGrid.Views.Grid.DetailMode DetailMode { get; set; }

        public DefaultBoolean ShowEmbeddedDetailIndent { get; set; }
    }
    public class ColumnViewOptionsNavigation
    {
        public bool AutoFocusNewRow { get; set; }
        public bool AutoMoveRowFocus { get; set; } = true;
        public bool EnterMoveNextColumn { get; set; }
        public bool UseTabKey { get; set; } = true;
        public bool UseOfficePageNavigation { get; set; } = true;
    }
    public class OptionsLayoutGrid
    {
        public bool StoreAllOptions { get; set; }
        public bool StoreAppearance { get; set; }
        public bool StoreDataSettings { get; set; } = true;
        public bool StoreVisualOptions { get; set; } = true;
        public bool StoreFormatRules { get; set; }
        public OptionsColumnLayout Columns { get; } = new OptionsColumnLayout();
    }
    public class OptionsColumnLayout { public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } public bool StoreLayout { get; set; } = true; public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; }
    public class ColumnViewOptionsEditForm
    {
        public DefaultBoolean ShowOnDoubleClick { get; set; }
        public DefaultBoolean ShowOnEnterKey { get; set; }
        public DefaultBoolean ShowOnF2Key { get; set; }

        public int EditFormColumnCount { get; set; } = 3;
        public DevExpress.XtraGrid.Views.Grid.EditFormUserControl CustomEditFormLayout { get; set; }

        public string FormCaptionFormat { get; set; }
        public int PopupEditFormWidth { get; set; }

        public DefaultBoolean ShowUpdateCancelPanel { get; set; }
        public DevExpress.XtraGrid.Views.Grid.EditFormBindingMode BindingMode { get; set; }

        public DefaultBoolean AllowHtmlCaptions { get; set; }
    }
    public class ColumnViewOptionsClipboard { public DefaultBoolean CopyColumnHeaders { get; set; } public DefaultBoolean AllowCopy { get; set; } public DefaultBoolean AllowExcelFormat { get; set; } }
    public class OptionsScrollAnnotations { public DefaultBoolean ShowErrors { get; set; } public DefaultBoolean ShowFocusedRow { get; set; } public DefaultBoolean ShowSelectedRows { get; set; } public DefaultBoolean ShowCustomAnnotations { get; set; } }
    public class OptionsImageLoad { public bool AsyncLoad { get; set; } public bool CacheThumbnails { get; set; } public Size DesiredThumbnailSize { get; set; } public bool RandomShow { get; set; } public bool LoadThumbnailImagesFromDataSource { get; set; } = true; }
    public class OptionsHtmlTemplate { public bool ItemAutoHeight { get; set; } }

    /// <summary>The base of grid views: the grid it belongs to and the common events.</summary>
    public class BaseView : Component, ISupportInitialize
    {
        public BaseView() { }
        GridControl grid;
        public virtual GridControl GridControl { get => grid; set => grid = value; }
        public string Name { get; set; }
        public string LevelName { get; set; }
        public string ViewCaption { get; set; }
        public object Tag { get; set; }
        /// <summary>
        /// These five properties are fixed in this stub (false, true, false, null, null). In
        /// DevExpress, a detail clone reports its parent and source views, and IsFocusedView
        /// follows the grid's focus.
        /// </summary>
        public bool IsDetailView => false;
        public bool IsFocusedView => true;
        public bool IsLoading => false;
        public BaseView ParentView => null;
        public BaseView SourceView => null;
        public virtual object DataSource => GridControl?.DataSource;

        public event EventHandler Click, DoubleClick, GotFocus, LostFocus, Layout, DataSourceChanged;
        public event KeyEventHandler KeyDown, KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event MouseEventHandler MouseDown, MouseUp, MouseMove, MouseWheel;
        public event EventHandler MouseEnter, MouseLeave;
        public event EventHandler<EventArgs> Disposed2;
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void RaiseMouseUp(MouseEventArgs e) => MouseUp?.Invoke(this, e);
        protected void RaiseClick(bool doubleClick) { if (doubleClick) DoubleClick?.Invoke(this, DXMouseEventArgs.GetMouseArgs(GridControl, EventArgs.Empty)); else Click?.Invoke(this, DXMouseEventArgs.GetMouseArgs(GridControl, EventArgs.Empty)); }
        protected void RaiseDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);
        public virtual void BeginUpdate() { }
        public virtual void EndUpdate() { }
        public void BeginInit() { }
        public void EndInit() { }
        public virtual void LayoutChanged() => GridControl?.InnerGrid.Invalidate();
        public virtual void Invalidate() => GridControl?.InnerGrid.Invalidate();
        public void InvalidateRow(int rowHandle) => Invalidate();
        public void InvalidateRows() => Invalidate();
        /// <summary>
        /// The layout save and restore methods do nothing here, so no file, stream or registry key
        /// is written or read. DevExpress stores and reloads the view's columns and options, as
        /// OptionsLayout selects.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void SaveLayoutToXml(Stream stream) { }
        public void SaveLayoutToStream(Stream stream) { }
        public void SaveLayoutToRegistry(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void RestoreLayoutFromXml(Stream stream) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public void RestoreLayoutFromRegistry(string path) { }
        /// <summary>
        /// Assign copies nothing in this stub. DevExpress copies the other view's settings, and its
        /// event handlers too when copyEvents is true.
        /// </summary>
        public virtual void Assign(BaseView v, bool copyEvents) { }
        public void Focus() => GridControl?.InnerGrid.Focus();
        /// <summary>
        /// PostEditor posts no value and always returns true. DevExpress saves the active editor's
        /// value to the cell and returns false when that value fails validation.
        /// </summary>
        public virtual bool PostEditor() => true;
        public virtual void CloseEditor() => GridControl?.InnerGrid.EndEdit();
        public virtual void ShowEditor() => GridControl?.InnerGrid.BeginEdit(true);
        public virtual void HideEditor() => GridControl?.InnerGrid.CancelEdit();
        DevExpress.XtraGrid.Views.Base.ViewInfo.ColumnViewInfo viewInfo;
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo GetViewInfo() => viewInfo ??= CreateViewInfo();
        protected virtual DevExpress.XtraGrid.Views.Base.ViewInfo.ColumnViewInfo CreateViewInfo() => new DevExpress.XtraGrid.Views.Base.ViewInfo.ColumnViewInfo { View = this };
        /// <summary>
        /// Printing and print preview do nothing in this stub, where DevExpress builds a printable
        /// document from the view.
        /// </summary>
        public void ShowPrintPreview() { }
        public void ShowRibbonPrintPreview() { }
        public void Print() { }
        public void PrintDialog() { }
        /// <summary>
        /// Always true here, whatever the column or view options say. DevExpress gives false where
        /// the focused cell cannot be edited.
        /// </summary>
        public bool CanShowEditor => true;
        /// <summary>The editor of the cell being edited (made from the column's repository item; the grid's text box takes the typing).</summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; internal set; }
        public bool IsEditing => GridControl?.InnerGrid.IsCurrentCellInEditMode ?? false;
    }

    /// <summary>A view with columns over the grid's rows: row handles, focus, selection, values, filter and sort.</summary>
    public class ColumnView : BaseView
    {
        public event DevExpress.XtraGrid.Views.Base.CustomDrawEventHandler CustomDrawEmptyForeground;
        List<object> rows = new List<object>(); PropertyDescriptorCollection props = PropertyDescriptorCollection.Empty;
        int focusedRowHandle = GridControl.InvalidRowHandle; bool filling; CriteriaOperator activeFilter;
        // the row the user adds in the new-item row (the list's AddNew), shown there until it is committed
        object newRow; bool addingNew;
        readonly Dictionary<(object, string), object> unbound = new();
        public ColumnView() { Columns = new GridColumnCollection(this); SortInfo.View = this; }
        public ColumnView(GridControl grid) : this() { GridControl = grid; }
        public override GridControl GridControl { get => base.GridControl; set { base.GridControl = value; if (value != null && value.ViewCollection.Contains(this) == false) value.ViewCollection.Add(this); } }
        public GridColumnCollection Columns { get; }
        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex));
        /// <summary>The columns the grid shows: the grouped columns first (a plain grid has no group rows, so their values show
        /// as the first columns), then the visible ones.</summary>
        internal virtual List<GridColumn> ShownColumns => GroupedColumns.Where(c => !c.Visible || c.VisibleIndex < 0).Concat(VisibleColumns).Distinct().ToList();
        public GridColumnReadOnlyCollection GroupedColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex));
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        /// <summary>The number of grouped columns (set by designers together with the columns' GroupIndex, which decides).</summary>
        public int GroupCount { get => GroupedColumns.Count; set { } }
        public ViewAppearances Appearance { get; } = new ViewAppearances();
        public ViewPrintAppearances AppearancePrint { get; } = new ViewPrintAppearances();
        ColumnViewOptionsBehavior optionsBehavior;
        public ColumnViewOptionsBehavior OptionsBehavior => optionsBehavior ??= CreateOptionsBehavior();
        protected virtual ColumnViewOptionsBehavior CreateOptionsBehavior() => new ColumnViewOptionsBehavior();
        public ColumnViewOptionsView OptionsView { get; } = new ColumnViewOptionsView();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        public ColumnViewOptionsPrint OptionsPrint { get; } = new ColumnViewOptionsPrint();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsDetail OptionsDetail { get; } = new ColumnViewOptionsDetail();
        public ColumnViewOptionsNavigation OptionsNavigation { get; } = new ColumnViewOptionsNavigation();
        public OptionsLayoutGrid OptionsLayout { get; } = new OptionsLayoutGrid();
        public ColumnViewOptionsEditForm OptionsEditForm { get; } = new ColumnViewOptionsEditForm();
        public ColumnViewOptionsClipboard OptionsClipboard { get; } = new ColumnViewOptionsClipboard();
        public OptionsScrollAnnotations OptionsScrollAnnotations { get; } = new OptionsScrollAnnotations();
        public OptionsImageLoad OptionsImageLoad { get; } = new OptionsImageLoad();
        public OptionsHtmlTemplate OptionsHtmlTemplate { get; } = new OptionsHtmlTemplate();
        public DevExpress.XtraGrid.GridFormatRuleCollection FormatRules { get; } = new DevExpress.XtraGrid.GridFormatRuleCollection();
        public List<DevExpress.XtraGrid.StyleFormatCondition> FormatConditions { get; } = new List<DevExpress.XtraGrid.StyleFormatCondition>();
        public DevExpress.XtraGrid.GridGroupSummaryItemCollection GroupSummary { get; } = new DevExpress.XtraGrid.GridGroupSummaryItemCollection();
        public DevExpress.XtraGrid.GroupSummarySortInfoCollection GroupSummarySortInfo { get; } = new DevExpress.XtraGrid.GroupSummarySortInfoCollection();
        public object Images { get; set; }
        public object HtmlImages { get; set; }
        public DevExpress.Utils.Html.HtmlTemplate HtmlTemplate { get; } = new DevExpress.Utils.Html.HtmlTemplate();
        public DevExpress.Utils.Html.HtmlTemplateCollection HtmlTemplates { get; } = new DevExpress.Utils.Html.HtmlTemplateCollection();
        public ContextItemCollection ContextButtons { get; } = new ContextItemCollection();
        public ContextButtonOptions ContextButtonOptions { get; } = new ContextButtonOptions();
        public int RowHeight { get; set; } = -1;
        public string GroupFormat { get; set; }
        public string ActiveFilterString { get => CriteriaOperator.ToString(activeFilter); set => ActiveFilterCriteria = CriteriaOperator.TryParse(value); }
        public CriteriaOperator ActiveFilterCriteria { get => activeFilter; set { activeFilter = value; RefreshData(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// Setting ActiveFilterEnabled does not refresh the rows here; it takes effect at the next
        /// RefreshData. DevExpress re-filters at once.
        /// </summary>
        public bool ActiveFilterEnabled { get; set; } = true;
        public ViewFilter ActiveFilter => new ViewFilter(this);
        /// <summary>
        /// The find text plays no part in RefreshData's filtering, so ApplyFindFilter and
        /// ClearFindFilter change no shown rows. In DevExpress, the find text filters or highlights
        /// the rows.
        /// </summary>
        public string FindFilterText { get; set; }
        public string GetExtraFilterText => FindFilterText;
        public virtual GridColumn CreateColumn() => new GridColumn();

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedRowObjectChangedEventHandler FocusedRowObjectChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event DevExpress.Data.SelectionChangedEventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged, CellValueChanging;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        /// <summary>
        /// CustomColumnSort is never raised in this stub, and rows sort only by EvalVisitor.Compare
        /// of column values. DevExpress raises it for columns whose SortMode is Custom.
        /// </summary>
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event RowFilterEventHandler CustomRowFilter;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler InitNewRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor, HiddenEditor, ColumnFilterChanged, RowCountChanged, EndSorting, StartSorting, EndGrouping, StartGrouping, ColumnChanged, FilterEditorCreated2;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler InvalidValueException;
        /// <summary>
        /// Neither summary event is raised here, and no summaries are computed.
        /// </summary>
        public event DevExpress.Data.CustomSummaryEventHandler CustomSummaryCalculate;
        public event DevExpress.Data.CustomSummaryExistEventHandler CustomSummaryExists;
        public event FilterControlEventHandler FilterEditorCreated;
        public event CustomFilterDialogEventHandler CustomFilterDialog;
        public event EventHandler ColumnPositionChanged;
        public event EventHandler<EventArgs> ColumnWidthChanged2;
        public event DevExpress.XtraGrid.Views.Grid.FilterPopupListBoxEventHandler ShowFilterPopupListBox;
        public event DevExpress.XtraGrid.Views.Grid.FilterPopupCheckedListBoxEventHandler ShowFilterPopupCheckedListBox;
        public event DevExpress.XtraGrid.Views.Grid.FilterPopupExcelDataEventHandler FilterPopupExcelData;
        public event DevExpress.XtraGrid.Views.Grid.CustomScrollAnnotationsEventHandler CustomScrollAnnotation;
        public event DevExpress.Utils.ContextItemClickEventHandler ContextButtonClick;
        public event DevExpress.XtraGrid.Views.Grid.ContextButtonCustomizeEventHandler ContextButtonCustomize;
        public event EventHandler<EventArgs> DataSourceChanged2;

        internal PropertyDescriptor PropertyOf(string field) => field == null ? null : props.Find(field, true);
        internal void ColumnsChanged() { if (!filling) BuildGridColumns(); }
        internal void OnDataSourceChanged()
        {
            props = DevExpress.XtraEditors.Repository.LookUpRows.Properties(GridControl?.DataSource, GridControl?.DataMember);
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && GridControl?.DataSource != null) PopulateColumns();
            RefreshData();
            RaiseDataSourceChanged();
        }
        public void PopulateColumns()
        {
            filling = true;
            try
            {
                Columns.Clear();
                int i = 0;
                foreach (PropertyDescriptor p in props) { if (!p.IsBrowsable) continue; var c = CreateColumn(); c.FieldName = p.Name; c.Name = "col" + p.Name; c.Caption = p.DisplayName; c.View = this; Columns.Add(c); c.VisibleIndex = i++; }
            }
            finally { filling = false; }
            BuildGridColumns();
        }
        public void PopulateColumns(object dataSource) { props = DevExpress.XtraEditors.Repository.LookUpRows.Properties(dataSource); PopulateColumns(); }
        public void PopulateColumns(Type type) { props = TypeDescriptor.GetProperties(type); PopulateColumns(); }
        bool IsMain => GridControl != null && GridControl.MainView == this;
        internal RepositoryItemLookUpEditBase LookUpOwner;
        void BuildGridColumns()
        {
            if (!IsMain) return;
            var dgv = GridControl.InnerGrid;
            dgv.Columns.Clear();
            foreach (var c in ShownColumns)
            {
                var gc = new DataGridViewTextBoxColumn { Name = c.Name ?? c.FieldName ?? "col", HeaderText = c.GetCaption(), Width = Math.Max(c.MinWidth, c.Width), MinimumWidth = Math.Max(2, c.MinWidth), Tag = c, SortMode = DataGridViewColumnSortMode.Programmatic };
                gc.ReadOnly = !CanEdit(c);
                // a hyperlink column shows its text as a link, in the editor's link colour
                if (c.ColumnEdit is RepositoryItemHyperLinkEdit link) gc.DefaultCellStyle.ForeColor = link.LinkColor.IsEmpty ? Color.Blue : link.LinkColor;
                dgv.Columns.Add(gc);
            }
            dgv.ColumnHeadersVisible = (this as DevExpress.XtraGrid.Views.Grid.GridView)?.OptionsView.ShowColumnHeaders ?? this is not DevExpress.XtraGrid.Views.Tile.TileView;     // (tiles have no column headers)
            dgv.RowHeadersVisible = OptionsView.ShowIndicator;
            dgv.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            // (columns that fill the width need no horizontal scroll bar; Mono's grid would show and hide it on every paint when their
            // least widths pass the width)
            dgv.ScrollBars = OptionsView.ColumnAutoWidth ? ScrollBars.Vertical : ScrollBars.Both;
            dgv.MultiSelect = OptionsSelection.MultiSelect;
            dgv.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            if (dgv.Columns.Count > 0 && rows != null && dgv.RowCount != GridRowCount) { bool was = filling; filling = true; try { dgv.RowCount = GridRowCount; } finally { filling = was; } }
            dgv.Invalidate();
        }
        /// <summary>A column of buttons only (as the "more" button of a line): its cells show "…", a click presses the button.
        /// (A button editor that hides its text box but has no button shows its text.) The cell's editor (the row's own) counts.</summary>
        static bool IsButtonsOnly(RepositoryItem edit) => edit is RepositoryItemButtonEdit be && be.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor && be.Buttons.Cast<DevExpress.XtraEditors.Controls.EditorButton>().Any(b => b.Visible);
        /// <summary>The editor of a cell: the column's, or the one the view gives that row (GridView: CustomRowCellEdit).</summary>
        internal virtual RepositoryItem CellEdit(int rowHandle, GridColumn column) => column?.ColumnEdit;
        bool CanEdit(GridColumn c) => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && c.OptionsColumn.AllowEdit && !c.OptionsColumn.ReadOnly;
        IBindingList DataList => ListBindingHelper.GetList(GridControl?.DataSource, GridControl?.DataMember ?? "") as IBindingList;
        /// <summary>The grid shows a new-item row when the view asks for one (Top or Bottom: it stands below the rows) and
        /// its list takes new rows; while a row is being added there, a blank row follows it (the next new-item row).</summary>
        bool ShowsNewItemRow => IsMain && this is DevExpress.XtraGrid.Views.Grid.GridView && OptionsView.NewItemRowPosition != DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None
            && OptionsBehavior.Editable && !OptionsBehavior.ReadOnly && DataList?.AllowNew == true;
        int GridRowCount => rows.Count + (ShowsNewItemRow ? (newRow != null ? 2 : 1) : 0);
        int HandleOfIndex(int index) => index >= 0 && index < rows.Count ? index : index >= rows.Count && ShowsNewItemRow ? GridControl.NewItemRowHandle : GridControl.InvalidRowHandle;
        int IndexOfHandle(int handle) => handle == GridControl.NewItemRowHandle ? rows.Count : handle;
        /// <summary>A value typed into the new-item row adds a row to the list (InitNewRow); it stays out of the rows until committed.</summary>
        void StartNewRow()
        {
            addingNew = true;
            try { newRow = DataList.AddNew(); } finally { addingNew = false; }
            var dgv = GridControl.InnerGrid;
            filling = true;
            try { dgv.RowCount = GridRowCount; } finally { filling = false; }
            focusedRowHandle = GridControl.NewItemRowHandle;
            InitNewRow?.Invoke(this, new DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs(GridControl.NewItemRowHandle));
        }
        /// <summary>Leaving the row being added: ValidateRow, then the list commits it and it joins the rows where it stands.</summary>
        bool CommitNewRow()
        {
            if (newRow == null) return true;
            if (!ValidateRowAt(GridControl.NewItemRowHandle)) return false;
            var row = newRow;
            newRow = null;
            var list = DataList;
            addingNew = true;
            try { (list as ICancelAddNew)?.EndNew(list.IndexOf(row)); (row as IEditableObject)?.EndEdit(); } finally { addingNew = false; }
            rows = rows.Concat(new[] { row }).ToList();
            if (focusedRowHandle == GridControl.NewItemRowHandle) focusedRowHandle = rows.Count - 1;
            RowCountChanged?.Invoke(this, EventArgs.Empty);
            GridControl.InnerGrid.Invalidate();
            return true;
        }
        /// <summary>Reads the rows of the data source again, filters and sorts them, and shows them.</summary>
        public virtual void RefreshData()
        {
            var gc = GridControl;
            if (gc == null && LookUpOwner == null || addingNew) return;
            if (newRow is System.Data.DataRowView added && !added.IsNew) newRow = null;     // committed by its list (a binding source's EndEdit)
            var focusedRow = GetRow(focusedRowHandle);
            // (a grid look-up's popup view shows the look-up's rows)
            var source = gc != null ? gc.DataSource : LookUpOwner.DataSource;
            var all = DevExpress.XtraEditors.Repository.LookUpRows.Of(source, gc?.DataMember);
            if (newRow != null && !all.Any(r => ReferenceEquals(r, newRow))) newRow = null;      // (its list is gone: the grid was bound to another list)
            props = DevExpress.XtraEditors.Repository.LookUpRows.Properties(source, gc?.DataMember);
            IEnumerable<object> list = all;
            var filters = new List<CriteriaOperator>();
            if (ActiveFilterEnabled && activeFilter is not null) filters.Add(activeFilter);
            filters.AddRange(Columns.Where(c => c.FilterInfo?.FilterCriteria is not null).Select(c => c.FilterInfo.FilterCriteria));
            var crit = GroupOperator.And(filters);
            var visible = new List<object>();
            int listIndex = 0;
            foreach (var row in list)
            {
                if (ReferenceEquals(row, newRow)) { listIndex++; continue; }
                bool fit = crit is null || SafeFit(crit, row);
                if (CustomRowFilter != null) { var e = new RowFilterEventArgs(listIndex) { Visible = fit }; CustomRowFilter(this, e); if (e.Handled) fit = e.Visible; }
                if (fit) visible.Add(row);
                listIndex++;
            }
            // grouped columns order the rows first (the groups' rows stand together), then the sorted columns
            var grouped = GroupedColumns.ToList();
            var sorts = grouped.Concat(Columns.Where(c => c.SortOrder != ColumnSortOrder.None && !grouped.Contains(c)).OrderBy(c => c.SortIndex < 0 ? int.MaxValue : c.SortIndex)).ToList();
            if (sorts.Count > 0)
            {
                visible.Sort((a, b) =>
                {
                    foreach (var c in sorts)
                    {
                        int r = EvalVisitor.Compare(GetValue(a, c), GetValue(b, c));
                        if (r != 0) return c.SortOrder == ColumnSortOrder.Descending ? -r : r;
                    }
                    return 0;
                });
            }
            rows = visible;
            if (IsMain)
            {
                if (GridControl.InnerGrid.Columns.Count != ShownColumns.Count) BuildGridColumns();
                var dgv = GridControl.InnerGrid;
                dgv.ColumnHeadersVisible = (this as DevExpress.XtraGrid.Views.Grid.GridView)?.OptionsView.ShowColumnHeaders ?? this is not DevExpress.XtraGrid.Views.Tile.TileView; // (set after the columns were made)
                filling = true;
                // (Mono's grid takes no rows while it has no columns: they are shown once columns are visible)
                try { dgv.RowCount = 0; if (dgv.Columns.Count > 0) dgv.RowCount = GridRowCount; } finally { filling = false; }
                dgv.Invalidate();
            }
            RowCountChanged?.Invoke(this, EventArgs.Empty);
            int newHandle = focusedRow != null ? rows.IndexOf(focusedRow) : -1;
            if (newHandle < 0 && rows.Count > 0) newHandle = Math.Min(Math.Max(0, focusedRowHandle), rows.Count - 1);
            if (focusedRowHandle == GridControl.NewItemRowHandle && ShowsNewItemRow) newHandle = GridControl.NewItemRowHandle;
            SetFocusedRow(rows.Count == 0 && newHandle != GridControl.NewItemRowHandle ? GridControl.InvalidRowHandle : newHandle, true);
        }
        bool SafeFit(CriteriaOperator c, object row) { try { return Equals(c.Accept(new EvalVisitorRow(this, row)), true); } catch (Exception) { return true; } }
        internal object GetValue(object row, GridColumn c)
        {
            if (c == null || row == null) return null;
            if (c.UnboundType != UnboundColumnType.Bound || (PropertyOf(c.FieldName) == null && CustomUnboundColumnData != null))
            {
                if (CustomUnboundColumnData != null)
                {
                    // The index passed here is the row's position among the shown, filtered and
                    // sorted rows, where DevExpress passes its index in the data source. While
                    // RefreshData filters and sorts, the index is looked up in the rows shown
                    // before, so it can be -1.
                    var e = new CustomColumnDataEventArgs(c, rows.IndexOf(row), null, true) { Row = row };
                    if (unbound.TryGetValue((row, c.FieldName), out var stored)) e.Value = stored;
                    CustomUnboundColumnData(this, e);
                    return e.Value;
                }
                if (!string.IsNullOrEmpty(c.UnboundExpression)) { try { return CriteriaOperator.Parse(c.UnboundExpression).Accept(new EvalVisitorRow(this, row)); } catch (Exception) { return null; } }
                return unbound.TryGetValue((row, c.FieldName), out var v) ? v : null;
            }
            return DevExpress.XtraEditors.Repository.LookUpRows.Value(row, c.FieldName);
        }
        internal class EvalVisitorRow : ICriteriaVisitor<object>
        {
            readonly ColumnView view; readonly object row; readonly EvalVisitor inner;
            public EvalVisitorRow(ColumnView view, object row) { this.view = view; this.row = row; inner = new EvalVisitor(row, view.props); }
            public object Visit(OperandProperty o) { var c = view.Columns.ColumnByFieldName(o.PropertyName); return c != null ? view.GetValue(row, c) : inner.Visit(o); }
            public object Visit(BetweenOperator o) { var v = o.TestExpression.Accept(this); return EvalVisitor.Compare(v, o.BeginExpression.Accept(this)) >= 0 && EvalVisitor.Compare(v, o.EndExpression.Accept(this)) <= 0; }
            public object Visit(BinaryOperator o) => inner.Visit(new BinaryOperator(new OperandValue(o.LeftOperand?.Accept(this)), new OperandValue(o.RightOperand?.Accept(this)), o.OperatorType));
            public object Visit(UnaryOperator o) => inner.Visit(new UnaryOperator(o.OperatorType, new OperandValue(o.Operand?.Accept(this))));
            public object Visit(InOperator o) { var v = o.LeftOperand.Accept(this); return o.Operands.Any(x => EvalVisitor.Compare(v, x.Accept(this)) == 0); }
            public object Visit(GroupOperator o) => o.OperatorType == GroupOperatorType.And ? o.Operands.All(x => Equals(x.Accept(this), true)) : o.Operands.Any(x => Equals(x.Accept(this), true));
            public object Visit(OperandValue o) => o.Value;
            public object Visit(FunctionOperator o) => inner.Visit(new FunctionOperator(o.OperatorType, o.Operands.Select(x => (CriteriaOperator)new OperandValue(x.Accept(this)))));
        }
        GridColumn ColumnOfGridIndex(int index) { var dgv = GridControl?.InnerGrid; return index >= 0 && dgv != null && index < dgv.Columns.Count ? dgv.Columns[index].Tag as GridColumn : null; }
        internal void CellValueNeeded(DataGridViewCellValueEventArgs e)
        {
            var col = ColumnOfGridIndex(e.ColumnIndex);
            int handle = HandleOfIndex(e.RowIndex);
            if (col == null || e.RowIndex > rows.Count || GetRow(handle) == null) return;
            var edit = CellEdit(handle, col);
            e.Value = IsButtonsOnly(edit) ? "…" : GetRowCellDisplayText(handle, col);
            // an editor that draws HTML (a hyperlink's <a href=...>text</a>) shows the text without its tags, on the cell's one line
            if (edit?.AllowHtmlDraw == DefaultBoolean.True && e.Value is string html) e.Value = DevExpress.XtraEditors.DialogLayout.Plain(html).Replace("\n", " ");
        }
        internal void CellValuePushed(DataGridViewCellValueEventArgs e)
        {
            var col = ColumnOfGridIndex(e.ColumnIndex);
            int handle = HandleOfIndex(e.RowIndex);
            if (col == null || handle == GridControl.InvalidRowHandle) return;
            if (handle == GridControl.NewItemRowHandle && newRow == null) StartNewRow();
            object value = e.Value;
            if (col.ColumnEdit is RepositoryItemLookUpEditBase lk) value = lk.Rows.FirstOrDefault(r => lk.GetRowDisplayText(r) == Convert.ToString(value)) is object picked ? LookUpRows.Value(picked, lk.ValueMember) : lk.GetKeyValueByDisplayValue(value) ?? value;
            else if (col.ColumnEdit is RepositoryItemImageComboBox ic) value = ic.Items.OfType<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().FirstOrDefault(i => i.Description == Convert.ToString(value)) is DevExpress.XtraEditors.Controls.ImageComboBoxItem item ? item.Value : value;
            else if (col.ColumnEdit is RepositoryItemCheckEdit ck) value = string.Equals(Convert.ToString(value), "true", StringComparison.OrdinalIgnoreCase) || Convert.ToString(value) == "✔" ? ck.ValueChecked : ck.ValueUnchecked;
            if (ActiveEditor != null && col.ColumnEdit != null)
            {
                // the cell's editor takes the value and validates it (its repository item's Validating) before the row gets it
                ActiveEditor.EditValue = ActiveEditor is DevExpress.XtraEditors.BaseSpinEdit && value is string text && decimal.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out var number) ? number : value;
                var v = new CancelEventArgs(); col.ColumnEdit.RaiseValidating(ActiveEditor, v);
                if (v.Cancel) return;
                value = ActiveEditor.EditValue;
            }
            SetRowCellValue(handle, col, value);
        }
        /// <summary>The texts a look-up or combo cell offers: its rows' or items' display texts.</summary>
        static string[] ChoicesOf(RepositoryItem edit) => edit switch
        {
            RepositoryItemLookUpEditBase lk => lk.Rows.Select(r => lk.GetRowDisplayText(r) ?? "").ToArray(),
            RepositoryItemImageComboBox ic => ic.Items.OfType<DevExpress.XtraEditors.Controls.ImageComboBoxItem>().Select(i => i.Description ?? "").ToArray(),
            RepositoryItemComboBox cb => cb.Items.Cast<object>().Select(i => Convert.ToString(i) ?? "").ToArray(),
            _ => null
        };
        /// <summary>The list of a cell's choices: it takes no focus, so the cell's editor keeps the keys and stays in edit while
        /// a choice is clicked.</summary>
        sealed class ChoicesList : ListBox { public ChoicesList() { SetStyle(ControlStyles.Selectable, false); } }
        ChoicesList choicesList;
        /// <summary>Editing a look-up or combo cell: its choices complete what is typed and are listed under the cell (on the
        /// grid's form, above its other controls), a pick fills the cell (the value member is stored).</summary>
        internal void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
        {
            var dgv = GridControl.InnerGrid;
            DropChoices();
            var edited = dgv.CurrentCell == null ? null : ColumnOfGridIndex(dgv.CurrentCell.ColumnIndex);
            if (edited != null) ActiveEditor = DevExpress.XtraEditors.BaseEdit.CreateInPlace(edited.ColumnEdit, GetRowCellValue(HandleOfIndex(dgv.CurrentCell.RowIndex), edited));
            if (!(e.Control is TextBox tb) || dgv.CurrentCell == null) return;
            var choices = ChoicesOf(ColumnOfGridIndex(dgv.CurrentCell.ColumnIndex)?.ColumnEdit);
            tb.AutoCompleteMode = AutoCompleteMode.None;
            if (choices == null || choices.Length == 0) return;
            var source = new AutoCompleteStringCollection(); source.AddRange(choices);
            tb.AutoCompleteCustomSource = source; tb.AutoCompleteSource = AutoCompleteSource.CustomSource; tb.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            var list = new ChoicesList { IntegralHeight = false, Width = Math.Max(dgv.CurrentCell.Size.Width, 160), Height = Math.Min(200, 4 + choices.Length * 16) };
            list.Items.AddRange(choices);
            list.SelectedItem = choices.FirstOrDefault(c => c == tb.Text);
            list.Click += (s, a) => { if (list.SelectedItem is string picked) { tb.Text = picked; dgv.EndEdit(); } };
            // (the grid's editor goes when the edit ends or is cancelled, and its list with it)
            tb.Disposed += (s, a) => { if (choicesList == list) DropChoices(); };
            choicesList = list;
            var r = dgv.GetCellDisplayRectangle(dgv.CurrentCell.ColumnIndex, dgv.CurrentCell.RowIndex, false);
            dgv.BeginInvoke((Action)(() =>
            {
                var form = dgv.FindForm();
                if (!dgv.IsCurrentCellInEditMode || choicesList != list || form == null) return;
                var at = form.PointToClient(dgv.PointToScreen(new Point(r.Left, r.Bottom)));
                if (at.Y + list.Height > form.ClientSize.Height) at.Y = Math.Max(0, at.Y - r.Height - list.Height);     // (above the cell where the form ends first)
                list.Location = at;
                form.Controls.Add(list);
                list.BringToFront();
            }));
        }
        internal void OnGridCellEndEdit() { DropChoices(); ActiveEditor?.Dispose(); ActiveEditor = null; }
        /// <summary>The list of choices is hidden, and goes once the click that picked from it is over.</summary>
        void DropChoices()
        {
            var list = choicesList; choicesList = null;
            if (list == null) return;
            list.Visible = false;
            var dgv = GridControl?.InnerGrid;
            if (dgv != null && dgv.IsHandleCreated) dgv.BeginInvoke((Action)list.Dispose); else list.Dispose();
        }
        internal void OnGridCurrentCellChanged()
        {
            if (filling) return;
            var cell = GridControl.InnerGrid.CurrentCell;
            if (newRow != null && cell?.RowIndex != rows.Count) CommitNewRow();
            SetFocusedRow(cell == null ? GridControl.InvalidRowHandle : HandleOfIndex(cell.RowIndex), false);
            var col = cell == null ? null : ColumnOfGridIndex(cell.ColumnIndex);
            if (col != focusedColumn) { var old = focusedColumn; focusedColumn = col; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(old, col)); }
        }
        internal void OnGridSelectionChanged() { if (!filling) SelectionChanged?.Invoke(this, new DevExpress.Data.SelectionChangedEventArgs(CollectionChangeAction.Refresh, FocusedRowHandle)); }
        internal virtual void OnGridCellClick(DataGridViewCellEventArgs e, bool doubleClick)
        {
            // a click on an editable check cell toggles it
            var col = ColumnOfGridIndex(e.ColumnIndex);
            if (!doubleClick && e.RowIndex >= 0 && e.RowIndex < rows.Count && col?.ColumnEdit is RepositoryItemCheckEdit ck && CanEdit(col))
                SetRowCellValue(e.RowIndex, col, Equals(GetRowCellValue(e.RowIndex, col), ck.ValueChecked) ? ck.ValueUnchecked : ck.ValueChecked);
            // a click on a hyperlink cell opens its link: OpenLink gets the cell's value
            else if (!doubleClick && e.RowIndex >= 0 && e.RowIndex < rows.Count && col != null && CellEdit(e.RowIndex, col) is RepositoryItemHyperLinkEdit link)
                link.RaiseOpenLink(DevExpress.XtraEditors.BaseEdit.CreateInPlace(link, GetRowCellValue(e.RowIndex, col)), new DevExpress.XtraEditors.Controls.OpenLinkEventArgs(GetRowCellValue(e.RowIndex, col)));
            // a click on a button cell presses the first button of the row's editor (CustomRowCellEdit may give each row its own)
            if (!doubleClick && e.RowIndex >= 0 && e.RowIndex < rows.Count
                && CellEdit(e.RowIndex, col) is RepositoryItemButtonEdit buttons && IsButtonsOnly(buttons) && buttons.Buttons.Cast<DevExpress.XtraEditors.Controls.EditorButton>().FirstOrDefault(b => b.Visible && b.Enabled) is DevExpress.XtraEditors.Controls.EditorButton pressed)
            {
                FocusedRowHandle = e.RowIndex;
                buttons.RaiseButtonClick(DevExpress.XtraEditors.BaseEdit.CreateInPlace(buttons, GetRowCellValue(e.RowIndex, col)), new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(pressed));
            }
            RaiseClick(doubleClick);
        }
        internal void OnGridHeaderClick(DataGridViewCellMouseEventArgs e)
        {
            var col = ColumnOfGridIndex(e.ColumnIndex);
            // A left click clears every other column's sort and switches this column between
            // Ascending and Descending. Modifier keys are ignored, unlike DevExpress, where Shift
            // adds the column to the sort and Ctrl clears it.
            if (col == null || !OptionsCustomization.AllowSort || e.Button != MouseButtons.Left) return;
            foreach (var c in Columns) if (c != col) c.SortOrder = ColumnSortOrder.None;
            col.SortOrder = col.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
        }
        void SetFocusedRow(int handle, bool fromData)
        {
            if (newRow != null && handle != GridControl.NewItemRowHandle && !fromData) CommitNewRow();    // (the focus leaves the row being added)
            if (handle == focusedRowHandle && !fromData) return;
            int old = focusedRowHandle;
            focusedRowHandle = handle;
            if (!fromData || true)
            {
                var dgv = GridControl?.InnerGrid;
                int index = IndexOfHandle(handle);
                if (dgv != null && IsMain && (IsValidRowHandle(handle) || GetRow(handle) != null) && index < dgv.RowCount && (dgv.CurrentCell == null || dgv.CurrentCell.RowIndex != index) && dgv.ColumnCount > 0)
                {
                    filling = true;
                    try { dgv.CurrentCell = dgv.Rows[index].Cells[Math.Max(0, dgv.CurrentCell?.ColumnIndex ?? 0)]; } catch (Exception) { } finally { filling = false; }
                }
            }
            // a binding source's current row follows the focused row (as the grid's currency manager does)
            if (GridControl?.DataSource is BindingSource bs && GetRow(handle) is object focused && !ReferenceEquals(bs.Current, focused) && bs.IndexOf(focused) is int at && at >= 0) bs.Position = at;
            if (old != handle)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(old, handle));
                FocusedRowObjectChanged?.Invoke(this, new FocusedRowObjectChangedEventArgs(handle, GetRow(handle)));
            }
        }
        GridColumn focusedColumn;
        public GridColumn FocusedColumn { get => focusedColumn; set { focusedColumn = value; var dgv = GridControl?.InnerGrid; if (dgv != null && value != null && IsValidRowHandle(focusedRowHandle)) foreach (DataGridViewColumn c in dgv.Columns) if (c.Tag == value) { try { dgv.CurrentCell = dgv.Rows[focusedRowHandle].Cells[c.Index]; } catch (Exception) { } } } }
        public int FocusedRowHandle { get => focusedRowHandle; set => SetFocusedRow(value, false) ; }
        public int RowCount => rows.Count;
        public int DataRowCount => rows.Count;
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < rows.Count;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        /// <summary>
        /// Always false here. The rows hold no group rows, so handles 0 to RowCount-1 are all data
        /// rows, and grouping only orders them in RefreshData. DevExpress gives group rows negative
        /// handles.
        /// </summary>
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        public bool IsFilterRow(int rowHandle) => rowHandle == GridControl.AutoFilterRowHandle;
        public bool IsRowVisible2(int rowHandle) => IsValidRowHandle(rowHandle);
        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? rows[rowHandle] : rowHandle == GridControl.NewItemRowHandle ? newRow : null;
        public object GetFocusedRow() => GetRow(focusedRowHandle);
        public System.Data.DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as System.Data.DataRowView)?.Row ?? GetRow(rowHandle) as System.Data.DataRow;
        public System.Data.DataRow GetFocusedDataRow() => GetDataRow(focusedRowHandle);
        public int GetRowHandle(int dataSourceIndex) { var all = DevExpress.XtraEditors.Repository.LookUpRows.Of(GridControl?.DataSource, GridControl?.DataMember); return dataSourceIndex >= 0 && dataSourceIndex < all.Count ? rows.IndexOf(all[dataSourceIndex]) : GridControl.InvalidRowHandle; }
        public int GetDataSourceRowIndex(int rowHandle) { var r = GetRow(rowHandle); return r == null ? -1 : DevExpress.XtraEditors.Repository.LookUpRows.Of(GridControl?.DataSource, GridControl?.DataMember).IndexOf(r); }
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(focusedRowHandle);
        /// <summary>
        /// Both methods return their argument unchanged, since no group rows or collapsed groups
        /// lie between handles and visible indexes, as they can in DevExpress.
        /// </summary>
        public int GetVisibleIndex(int rowHandle) => rowHandle;
        public int GetVisibleRowHandle(int visibleIndex) => visibleIndex;
        public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
        public int GetRowLevel(int rowHandle) => 0;
        public int LocateByValue(string fieldName, object value, params object[] args) { var c = Columns.ColumnByFieldName(fieldName); for (int i = 0; i < rows.Count; i++) if (DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(c != null ? GetValue(rows[i], c) : DevExpress.XtraEditors.Repository.LookUpRows.Value(rows[i], fieldName), value)) return i; return GridControl.InvalidRowHandle; }
        public int LocateByValue(int startRowHandle, GridColumn column, object value) { for (int i = Math.Max(0, startRowHandle); i < rows.Count; i++) if (DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(GetValue(rows[i], column), value)) return i; return GridControl.InvalidRowHandle; }
        public int FindRow(object row) => row == null ? GridControl.InvalidRowHandle : rows.IndexOf(row) is int i && i >= 0 ? i : GridControl.InvalidRowHandle;
        public object GetRowCellValue(int rowHandle, GridColumn column) => GetValue(GetRow(rowHandle), column);
        public object GetRowCellValue(int rowHandle, string fieldName) { var c = Columns.ColumnByFieldName(fieldName); var r = GetRow(rowHandle); return c != null ? GetValue(r, c) : DevExpress.XtraEditors.Repository.LookUpRows.Value(r, fieldName); }
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(focusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(focusedRowHandle, fieldName);
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName) => DevExpress.XtraEditors.Repository.LookUpRows.Value(DevExpress.XtraEditors.Repository.LookUpRows.Of(GridControl?.DataSource, GridControl?.DataMember).ElementAtOrDefault(listSourceRowIndex), fieldName);
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) => GetListSourceRowCellValue(listSourceRowIndex, column?.FieldName);
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            var value = GetRowCellValue(rowHandle, column);
            string text;
            if (column.ColumnEdit != null) text = column.ColumnEdit.GetDisplayText(column.DisplayFormat.IsEmpty ? column.ColumnEdit.DisplayFormat : column.DisplayFormat, value);
            else text = value == null ? string.Empty : column.DisplayFormat.IsEmpty ? (value is bool b ? (b ? "✔" : "") : value is DateTime d && d.TimeOfDay == TimeSpan.Zero ? d.ToShortDateString() : Convert.ToString(value)) : column.DisplayFormat.GetDisplayText(value);
            if (CustomColumnDisplayText != null) { var e = new CustomColumnDisplayTextEventArgs(column, value, text, rowHandle); CustomColumnDisplayText(this, e); text = e.DisplayText; }
            return text;
        }
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName, View = this });
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(focusedRowHandle, column);
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(focusedRowHandle, fieldName);
        public string GetFocusedDisplayText() => focusedColumn == null ? string.Empty : GetRowCellDisplayText(focusedRowHandle, focusedColumn);
        public object GetFocusedValue() => focusedColumn == null ? null : GetRowCellValue(focusedRowHandle, focusedColumn);
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            var e = new CellValueChangedEventArgs(rowHandle, column, value);
            CellValueChanging?.Invoke(this, e);
            if (column.UnboundType != UnboundColumnType.Bound || PropertyOf(column.FieldName) == null && !(row is System.Data.DataRowView))
            {
                unbound[(row, column.FieldName)] = value;
                CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, rowHandle, value, false) { Row = row });
            }
            else DevExpress.XtraEditors.Repository.LookUpRows.SetValue(row, column.FieldName, value);
            CellValueChanged?.Invoke(this, e);
            Invalidate();
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName) ?? new GridColumn { FieldName = fieldName, View = this }, value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(focusedRowHandle, column, value);
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(focusedRowHandle, fieldName, value);
        public void SetFocusedValue(object value) { if (focusedColumn != null) SetRowCellValue(focusedRowHandle, focusedColumn, value); }
        public int[] GetSelectedRows()
        {
            var dgv = GridControl?.InnerGrid;
            if (dgv == null || !IsMain) return IsValidRowHandle(focusedRowHandle) ? new[] { focusedRowHandle } : new int[0];
            var sel = dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).Union(dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)).Where(IsValidRowHandle).Distinct().OrderBy(i => i).ToArray();
            return sel.Length == 0 && IsValidRowHandle(focusedRowHandle) ? new[] { focusedRowHandle } : sel;
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);
        public void SelectRow(int rowHandle) { var dgv = GridControl?.InnerGrid; if (dgv != null && IsValidRowHandle(rowHandle) && rowHandle < dgv.RowCount) dgv.Rows[rowHandle].Selected = true; }
        public void UnselectRow(int rowHandle) { var dgv = GridControl?.InnerGrid; if (dgv != null && IsValidRowHandle(rowHandle) && rowHandle < dgv.RowCount) dgv.Rows[rowHandle].Selected = false; }
        public void SelectAll() => GridControl?.InnerGrid.SelectAll();
        public void ClearSelection() => GridControl?.InnerGrid.ClearSelection();
        public void SelectRange(int start, int end) { for (int i = Math.Min(start, end); i <= Math.Max(start, end); i++) SelectRow(i); }
        public void BeginSelection() { }
        public void EndSelection() { }
        public void MoveFirst() => FocusedRowHandle = rows.Count > 0 ? 0 : GridControl.InvalidRowHandle;
        public void MoveLast() => FocusedRowHandle = rows.Count - 1;
        public void MoveNext() { if (focusedRowHandle + 1 < rows.Count) FocusedRowHandle = focusedRowHandle + 1; }
        public void MovePrev() { if (focusedRowHandle > 0) FocusedRowHandle = focusedRowHandle - 1; }
        public void MoveBy(int delta) => FocusedRowHandle = Math.Max(0, Math.Min(rows.Count - 1, focusedRowHandle + delta));
        /// <summary>
        /// The row becomes the first displayed row, so the grid scrolls even when the row is
        /// already in view. DevExpress scrolls only as far as needed.
        /// </summary>
        public void MakeRowVisible(int rowHandle) { var dgv = GridControl?.InnerGrid; if (dgv != null && IsValidRowHandle(rowHandle) && rowHandle < dgv.RowCount) try { dgv.FirstDisplayedScrollingRowIndex = rowHandle; } catch (Exception) { } }
        public void MakeRowVisible(int rowHandle, bool invalidate) => MakeRowVisible(rowHandle);
        public int TopRowIndex { get => GridControl?.InnerGrid.FirstDisplayedScrollingRowIndex ?? 0; set => MakeRowVisible(value); }
        public void RefreshRow(int rowHandle) => Invalidate();
        public void RefreshRowCell(int rowHandle, GridColumn column) => Invalidate();
        public override void BeginUpdate() { base.BeginUpdate(); }
        public override void EndUpdate() { base.EndUpdate(); RefreshData(); }
        public void BeginDataUpdate() { }
        public void EndDataUpdate() => RefreshData();
        public void BeginSort() { }
        public void EndSort() => RefreshData();
        /// <summary>The row being added in the new-item row is dropped.</summary>
        public void CancelUpdateCurrentRow()
        {
            if (focusedRowHandle != GridControl.NewItemRowHandle || newRow == null) return;
            var (row, list) = (newRow, DataList);
            newRow = null;
            addingNew = true;
            try { (list as ICancelAddNew)?.CancelNew(list.IndexOf(row)); (row as IEditableObject)?.CancelEdit(); } finally { addingNew = false; }
            RefreshData();
        }
        public bool UpdateCurrentRow() { CloseEditor(); return focusedRowHandle == GridControl.NewItemRowHandle ? CommitNewRow() : ValidateRowAt(focusedRowHandle); }
        /// <summary>
        /// ValidateRow runs only from UpdateCurrentRow and when the new-item row is committed.
        /// Moving focus off an edited data row raises it nowhere here, while DevExpress validates a
        /// modified row when focus leaves it.
        /// </summary>
        bool ValidateRowAt(int rowHandle)
        {
            if (ValidateRow == null || GetRow(rowHandle) == null) return true;
            var e = new ValidateRowEventArgs(rowHandle, GetRow(rowHandle));
            ValidateRow(this, e);
            if (!e.Valid) InvalidRowException?.Invoke(this, new InvalidRowExceptionEventArgs(null, e.ErrorText, rowHandle, e.Row));
            return e.Valid;
        }
        public void AddNewRow()
        {
            var list = ListBindingHelper.GetList(GridControl?.DataSource, GridControl?.DataMember ?? "") as IBindingList;
            if (list == null || !list.AllowNew) return;
            object row;
            addingNew = true;
            try { row = list.AddNew(); } finally { addingNew = false; }
            // The new row is initialized (as the new-item row) before it is shown: InitNewRow may set what a filter of the list
            // asks for, and what the row's display texts read.
            newRow = row;
            try { InitNewRow?.Invoke(this, new DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs(GridControl.NewItemRowHandle)); } finally { newRow = null; }
            (row as IEditableObject)?.EndEdit();
            RefreshData();
            int h = rows.IndexOf(row);
            if (h >= 0) FocusedRowHandle = h;
        }
        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null) return;
            if (row is System.Data.DataRowView drv) drv.Delete();
            else (ListBindingHelper.GetList(GridControl?.DataSource, GridControl?.DataMember ?? "") as IList)?.Remove(row);
            RefreshData();
        }
        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }
        public void ClearSorting() { foreach (var c in Columns) c.SortOrder = ColumnSortOrder.None; SortInfo.ClearSorting(); RefreshData(); }
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo = new ColumnFilterInfo(); activeFilter = null; RefreshData(); }
        public void ClearFindFilter() => FindFilterText = null;
        public void ApplyFindFilter(string text) => FindFilterText = text;
        /// <summary>
        /// The find panel, filter editor and customization methods show nothing in this stub.
        /// DevExpress opens the matching panel or form.
        /// </summary>
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public void ShowFilterEditor(GridColumn column) { }
        public void ShowCustomization() { }
        public void HideCustomization() { }
        public void SetColumnError(GridColumn column, string errorText) => SetColumnError(column, errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType.Default);
        public void SetColumnError(GridColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType type)
        {
            var dgv = GridControl?.InnerGrid;
            int index = IndexOfHandle(focusedRowHandle);
            columnErrors = columnErrors || !string.IsNullOrEmpty(errorText);
            if (dgv == null || GetRow(focusedRowHandle) == null || index >= dgv.RowCount) return;
            if (column == null) dgv.Rows[index].ErrorText = errorText ?? "";
            else foreach (DataGridViewColumn c in dgv.Columns) if (c.Tag == column) dgv.Rows[index].Cells[c.Index].ErrorText = errorText ?? "";
        }
        bool columnErrors;
        public bool HasColumnErrors => columnErrors;
        /// <summary>
        /// Always null, even after SetColumnError. DevExpress returns the error text set for that
        /// column in the focused row.
        /// </summary>
        public string GetColumnError(GridColumn column) => null;
        public void ClearColumnErrors() { columnErrors = false; var dgv = GridControl?.InnerGrid; if (dgv == null) return; foreach (DataGridViewRow r in dgv.Rows) { r.ErrorText = ""; foreach (DataGridViewCell c in r.Cells) c.ErrorText = ""; } }
        public void BestFitColumns()
        {
            var dgv = GridControl?.InnerGrid;
            if (dgv == null) return;
            // the columns take their best widths, no longer filling the view's width: the columns past its right edge
            // are reached with the horizontal scroll bar (the view of columns that fill the width has none)
            dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dgv.ScrollBars = ScrollBars.Both;
            dgv.AutoResizeColumns();
        }
        /// <summary>
        /// The fitToVisible argument is ignored.
        /// </summary>
        public void BestFitColumns(bool fitToVisible) => BestFitColumns();
        /// <summary>
        /// The group and master-detail methods do nothing here. GetRowExpanded is always true and
        /// GetMasterRowExpanded always false, since the view has no group or detail rows.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void CollapseGroupRow(int rowHandle) { }
        public bool GetRowExpanded(int rowHandle) => true;
        public bool GetMasterRowExpanded(int rowHandle) => false;
        public void ExpandMasterRow(int rowHandle) { }
        public void CollapseMasterRow(int rowHandle) { }
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; }
        public void CopyToClipboard() { var dgv = GridControl?.InnerGrid; if (dgv != null && dgv.GetCellCount(DataGridViewElementStates.Selected) > 0) Clipboard.SetDataObject(dgv.GetClipboardContent()); }
        /// <summary>
        /// Pastes nothing in this stub. DevExpress pastes clipboard data into the view's cells.
        /// </summary>
        public void PasteFromClipboard() { }
        internal IEnumerable<string> TextLines(string sep)
        {
            var cols = VisibleColumns;
            yield return string.Join(sep, cols.Select(c => c.GetCaption()));
            for (int i = 0; i < rows.Count; i++) yield return string.Join(sep, cols.Select(c => GetRowCellDisplayText(i, c)));
        }
        public void ExportToCsv(string path) => File.WriteAllLines(path, TextLines(";"), System.Text.Encoding.UTF8);
        public void ExportToText(string path) => File.WriteAllLines(path, TextLines("\t"), System.Text.Encoding.UTF8);
        public void ExportToXlsx(string path) => ExportToXlsx(path, null);
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options)
        {
            using var wb = new DevExpress.Spreadsheet.Workbook();
            var ws = wb.Worksheets[0];
            var cols = VisibleColumns;
            for (int c = 0; c < cols.Count; c++) ws[0, c].Value = cols[c].GetCaption();
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < cols.Count; c++)
                {
                    var v = GetRowCellValue(r, cols[c]);
                    ws[r + 1, c].SetValue(v is decimal || v is int || v is long || v is double || v is float || v is DateTime || v is bool ? v : (object)GetRowCellDisplayText(r, cols[c]));
                }
            wb.SaveDocument(path, DevExpress.Spreadsheet.DocumentFormat.Xlsx);
        }
        /// <summary>
        /// Writes the XLSX format to the given path. DevExpress's ExportToXls writes the older XLS
        /// format.
        /// </summary>
        public void ExportToXls(string path) => ExportToXlsx(path);
        /// <summary>
        /// The page gets the caption line and each row's display texts joined by three spaces,
        /// rather than DevExpress's printed grid layout.
        /// </summary>
        public void ExportToPdf(string path) { var ps = new DevExpress.XtraPrinting.PrintingSystem(); var p = new DevExpress.XtraPrinting.Page(); p.Lines.AddRange(TextLines("   ")); ps.Pages.Add(p); ps.ExportToPdf(path); }
        /// <summary>
        /// Writes tab-separated text, not HTML as DevExpress does.
        /// </summary>
        public void ExportToHtml(string path) => ExportToText(path);
        public override void CloseEditor() { base.CloseEditor(); }
        public object GetRowPreviewDisplayText2(int rowHandle) => null;
    }

    /// <summary>The view's filter as a list of column filters.</summary>
    public class ViewFilter
    {
        readonly ColumnView view;
        internal ViewFilter(ColumnView view) { this.view = view; }
        public CriteriaOperator Criterion => view.ActiveFilterCriteria;
        public void Add(GridColumn column, ColumnFilterInfo info) => column.FilterInfo = info;
        public void Clear() => view.ClearColumnsFilter();
        public void Remove(GridColumn column) => column.FilterInfo = new ColumnFilterInfo();
        public bool IsEmpty => view.ActiveFilterCriteria is null && view.Columns.All(c => c.FilterInfo.IsEmpty);
        public string Expression => view.ActiveFilterString;
    }

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public class FocusedRowObjectChangedEventArgs : EventArgs { public FocusedRowObjectChangedEventArgs(int rowHandle, object row) { FocusedRowHandle = rowHandle; Row = row; } public int FocusedRowHandle { get; } public object Row { get; } }
    public delegate void FocusedRowObjectChangedEventHandler(object sender, FocusedRowObjectChangedEventArgs e);
    public class FocusedColumnChangedEventArgs : EventArgs { public FocusedColumnChangedEventArgs(GridColumn prev, GridColumn focused) { PrevFocusedColumn = prev; FocusedColumn = focused; } public GridColumn PrevFocusedColumn { get; } public GridColumn FocusedColumn { get; } }
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        /// <summary>
        /// GetRowCellDisplayText passes its row handle here, while in DevExpress ListSourceRowIndex
        /// is the row's index in the data source. IsForGroupRow is always false in this stub.
        /// </summary>
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText, int rowHandle = 0) { Column = column; Value = value; DisplayText = displayText; ListSourceRowIndex = rowHandle; }
        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
        public int ListSourceRowIndex { get; }
        public int GroupRowHandle { get; }
        public bool IsForGroupRow => false;
    }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomColumnDataEventArgs : EventArgs
    {
        public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value, bool isGet) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; IsGetData = isGet; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public object Value { get; set; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Row { get; set; }
    }
    public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);
    public class CustomColumnSortEventArgs : EventArgs { public GridColumn Column { get; set; } public object Value1 { get; set; } public object Value2 { get; set; } public int Result { get; set; } public bool Handled { get; set; } public int ListSourceRowIndex1 { get; set; } public int ListSourceRowIndex2 { get; set; } public ColumnSortOrder SortOrder { get; set; } public object RowObject1 { get; set; } public object RowObject2 { get; set; } }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
    public class RowFilterEventArgs : HandledEventArgs { public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; } public int ListSourceRow { get; } public bool Visible { get; set; } }
    public delegate void RowFilterEventHandler(object sender, RowFilterEventArgs e);
    public class ValidateRowEventArgs : EventArgs
    {
        public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool Valid { get; set; } = true;
        public string ErrorText { get; set; }
    }
    public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
    public class InvalidRowExceptionEventArgs : DevExpress.XtraEditors.Controls.ExceptionEventArgs
    {
        public InvalidRowExceptionEventArgs(Exception e, string errorText, int rowHandle, object row) : base(errorText, e) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs() { }
        public CustomDrawEventArgs(DevExpress.Utils.Drawing.GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance ?? new AppearanceObject(); }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public Graphics Graphics => Cache?.Graphics;
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Handled { get; set; }
        /// <summary>
        /// Draws nothing here. DevExpress paints the element's default look.
        /// </summary>
        public void DefaultDraw() { }
    }
    public delegate void CustomDrawEventHandler(object sender, CustomDrawEventArgs e);
    public class RowCellCustomDrawEventArgs : CustomDrawEventArgs
    {
        public RowCellCustomDrawEventArgs() { }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public object CellValue { get; set; }
        public string DisplayText { get; set; }
        public object Cell { get; set; }
    }
    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
    public class FilterControlEventArgs : EventArgs { public DevExpress.XtraEditors.FilterControl FilterControl { get; set; } public object FilterBuilder { get; set; } public bool ShowFilterEditor { get; set; } = true; }
    public delegate void FilterControlEventHandler(object sender, FilterControlEventArgs e);
    public class CustomFilterDialogEventArgs : EventArgs { public GridColumn Column { get; set; } public bool Handled { get; set; } public ColumnFilterInfo FilterInfo { get; set; } }
    public delegate void CustomFilterDialogEventHandler(object sender, CustomFilterDialogEventArgs e);
    public delegate void ColumnPositionChangedHandler(object sender, EventArgs e);
    public class BaseViewPainter { public BaseViewPainter(BaseView view) { View = view; } public BaseView View { get; } }
    public class ColumnViewPainter : BaseViewPainter { public ColumnViewPainter(BaseView view) : base(view) { } }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseViewInfo { }
    public class ColumnViewInfo : BaseViewInfo { public DevExpress.XtraGrid.Views.Base.BaseView View { get; internal set; } }
    public class BaseHitInfo { public Point HitPoint { get; set; } }
}

namespace DevExpress.XtraEditors
{
    /// <summary>The filter editor of a grid (the stand-in's grid edits its filter as text, so this only holds settings).</summary>
    public class FilterControl : System.Windows.Forms.Control
    {
        public bool ShowOperandTypeIcon { get; set; }
        public bool ShowGroupCommandsIcon { get; set; }
        public bool ShowDateTimeOperators { get; set; } = true;
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get; set; }
        public string FilterString { get; set; }
    }
}
