// Stand-in for DevExpress (v24.2 API): DevExpress.XtraGrid. The GridControl is a DataGridView underneath: it shows
// the rows of its DataSource (filtered and sorted as the view says) in the main view's visible columns. Row handles
// are the indexes of the shown rows; the focused row, selection and cell values follow what the user picks or types.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// The GridControl hosts an inner DataGridView in virtual mode and passes its cell, selection,
    /// click, key and mouse events to the main view when that is a ColumnView. Setting DataSource
    /// or DataMember resubscribes to the bound list's ListChanged, so added or removed rows refresh
    /// the view and edited items only repaint. Columns, column filters and sort infos keep a
    /// reference to their ColumnView and call ColumnsChanged or RefreshData on it at each change
    /// rather than batching.
    /// </summary>
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
    public enum ColumnFilterMode { Value, DisplayText }

    public class GridLevelNode { public string RelationName { get; set; } public BaseView LevelTemplate { get; set; } public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>(); }
    public class GridLevelTree : GridLevelNode { }
    public class ViewRepositoryCollection : List<BaseView> { public void AddRange(BaseView[] views) => base.AddRange(views); }

    /// <summary>The grid: a DataGridView showing the main view's columns over the data source's rows.</summary>
    public class GridControl : UserControl, DevExpress.XtraPrinting.IPrintableLines, ISupportInitialize
    {
        public IEnumerable<BaseView> Views => ViewCollection;
        public bool IsPrinting { get; internal set; }
        public GridControlEditorHelper EditorHelper { get; } = new GridControlEditorHelper();
        public bool UseDisabledStatePainter { get; set; }
        public const int InvalidRowHandle = int.MinValue, NewItemRowHandle = int.MinValue + 1, AutoFilterRowHandle = int.MinValue + 2;
        internal readonly DataGridView dgv;
        object dataSource; BaseView mainView; string dataMember;
        public GridControl()
        {
            // DevExpress paints its own views and is not built on a DataGridView; here every view
            // renders through this single grid with full-row selection.
            dgv = new DataGridView
            {
                Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersWidth = 24,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false, BackgroundColor = SystemColors.Window,
                AllowUserToResizeRows = false, MultiSelect = false, EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2,
            };
            dgv.RowTemplate.Height = 22;
            Controls.Add(dgv);
            dgv.CellValueNeeded += (s, e) => (mainView as ColumnView)?.CellValueNeeded(e);
            dgv.CellValuePushed += (s, e) => (mainView as ColumnView)?.CellValuePushed(e);
            dgv.CurrentCellChanged += (s, e) => (mainView as ColumnView)?.OnGridCurrentCellChanged();
            dgv.SelectionChanged += (s, e) => (mainView as ColumnView)?.OnGridSelectionChanged();
            dgv.CellClick += (s, e) => (mainView as ColumnView)?.OnGridCellClick(e, false);
            dgv.CellDoubleClick += (s, e) => (mainView as ColumnView)?.OnGridCellClick(e, true);
            dgv.ColumnHeaderMouseClick += (s, e) => (mainView as ColumnView)?.OnGridHeaderClick(e);
            dgv.KeyDown += (s, e) => (mainView as ColumnView)?.RaiseKeyDown(e);
            dgv.MouseDown += (s, e) => (mainView as BaseView)?.RaiseMouseDown(e);
            dgv.MouseUp += (s, e) => (mainView as BaseView)?.RaiseMouseUp(e);
            dgv.DataError += (s, e) => e.ThrowException = false;
            dgv.EditingControlShowing += (s, e) => (mainView as ColumnView)?.OnEditingControlShowing(e);
            dgv.CellEndEdit += (s, e) => (mainView as ColumnView)?.OnGridCellEndEdit();
        }
        public DataGridView InnerGrid => dgv;
        public object DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                Watch();
                DataSourceChanged?.Invoke(this, EventArgs.Empty);
                (mainView as ColumnView)?.OnDataSourceChanged();
            }
        }
        // the list shown (a DataTable's default view, a binding source...): its changes refresh the rows
        IBindingList watched;
        void Watch()
        {
            if (watched != null) watched.ListChanged -= OnListChanged;
            try { watched = ListBindingHelper.GetList(dataSource, dataMember ?? "") as IBindingList; } catch (Exception) { watched = null; }
            if (watched != null) watched.ListChanged += OnListChanged;
        }
        void OnListChanged(object sender, ListChangedEventArgs e) { if (e.ListChangedType != ListChangedType.ItemChanged) (mainView as ColumnView)?.RefreshData(); else dgv.Invalidate(); }
        public string DataMember { get => dataMember; set { dataMember = value; Watch(); (mainView as ColumnView)?.OnDataSourceChanged(); } }
        public BaseView MainView
        {
            get { if (mainView == null) MainView = CreateDefaultView(); return mainView; }
            set
            {
                mainView = value;
                if (value != null) { value.GridControl = this; if (!ViewCollection.Contains(value)) ViewCollection.Add(value); (value as ColumnView)?.OnDataSourceChanged(); }
            }
        }
        public BaseView DefaultView => MainView;
        /// <summary>
        /// The setter is ignored and the main view is always returned, whereas DevExpress lets a
        /// detail view take focus.
        /// </summary>
        public BaseView FocusedView { get => MainView; set { } }
        public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public PersistentRepository ExternalRepository { get; set; }
        public bool UseEmbeddedNavigator { get; set; }
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public bool ShowOnlyPredefinedDetails { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }

        public DefaultBoolean UseDirectXPaint { get; set; }
        public event EventHandler DataSourceChanged;
        public event EventHandler<ViewOperationEventArgs> ViewRegistered2;
        public event ViewOperationEventHandler ViewRegistered, ViewRemoved;
        public event EventHandler Load;
        protected virtual BaseView CreateDefaultView() => CreateView("GridView");
        public BaseView CreateView(string name)
        {
            var infos = new InfoCollection();
            RegisterAvailableViewsCore(infos);
            var reg = infos.FirstOrDefault(i => i.ViewName == name);
            return reg?.CreateView(this) ?? new GridView(this);
        }
        protected virtual void RegisterAvailableViewsCore(InfoCollection collection) { collection.Add(new DevExpress.XtraGrid.Registrator.GridInfoRegistrator()); }
        public void BeginUpdate() => dgv.SuspendLayout();
        public void EndUpdate() { dgv.ResumeLayout(); (mainView as ColumnView)?.RefreshData(); }
        public void BeginInit() { }
        public void EndInit() { }
        public void RefreshDataSource() => (mainView as ColumnView)?.RefreshData();
        /// <summary>
        /// ForceInitialize and the print methods below do nothing here, while DevExpress builds its
        /// views at once and opens a preview, a print dialog or prints.
        /// </summary>
        public void ForceInitialize() { }
        public void ShowPrintPreview() { }
        public void ShowRibbonPrintPreview() { }
        public void Print() { }
        public void PrintDialog() { }
        public bool IsPrintingAvailable => true;
        public void ExportToXlsx(string path) => (mainView as ColumnView)?.ExportToXlsx(path);
        /// <summary>
        /// The options argument is ignored, and the Xls, text and HTML exports below reuse the Xlsx
        /// or CSV writer, whereas DevExpress writes each named format and honours its options.
        /// </summary>
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options) => (mainView as ColumnView)?.ExportToXlsx(path);
        public void ExportToXls(string path) => (mainView as ColumnView)?.ExportToXlsx(path);
        public void ExportToCsv(string path) => (mainView as ColumnView)?.ExportToCsv(path);
        public void ExportToPdf(string path) => (mainView as ColumnView)?.ExportToPdf(path);
        public void ExportToText(string path) => (mainView as ColumnView)?.ExportToCsv(path);
        public void ExportToHtml(string path) => (mainView as ColumnView)?.ExportToCsv(path);
        IEnumerable<string> DevExpress.XtraPrinting.IPrintableLines.GetPrintLines() => (mainView as ColumnView)?.TextLines("\t") ?? Enumerable.Empty<string>();
        protected override void OnLoad(EventArgs e) { base.OnLoad(e); Load?.Invoke(this, e); }
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible) (mainView as DevExpress.XtraGrid.Views.Tile.TileView)?.ShowGroups(); }
    }
    public class ViewOperationEventArgs : EventArgs { public ViewOperationEventArgs(BaseView view) { View = view; } public BaseView View { get; } }
    public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);
    public class ControlNavigator { public NavigatorButtons Buttons { get; } = new NavigatorButtons();  public string TextStringFormat { get; set; } }
    public class NavigatorButtons { public NavigatorButton Append { get; } = new NavigatorButton(); public NavigatorButton Remove { get; } = new NavigatorButton(); public NavigatorButton Edit { get; } = new NavigatorButton(); public NavigatorButton EndEdit { get; } = new NavigatorButton(); public NavigatorButton CancelEdit { get; } = new NavigatorButton(); }
    public class NavigatorButton { public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; }
    public class InfoCollection : List<DevExpress.XtraGrid.Registrator.BaseInfoRegistrator> { }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType type, string fieldName, string displayFormat) { SummaryType = type; FieldName = fieldName; DisplayFormat = displayFormat; }
        public GridSummaryItem(SummaryItemType type, string fieldName, string displayFormat, object tag) : this(type, fieldName, displayFormat) { Tag = tag; }
        public SummaryItemType SummaryType { get; set; } = SummaryItemType.None;
        public string FieldName { get => fieldName; set => fieldName = value ?? ""; } string fieldName = "";
        public string DisplayFormat { get; set; }
        public object Tag { get; set; }
        public object SummaryValue { get; internal set; }
        public SummaryMode Mode { get; set; }
        public string GetDisplayText(object value, bool isExport = false) => string.IsNullOrEmpty(DisplayFormat) ? Convert.ToString(value) : string.Format(DisplayFormat, value);
        public void SetSummary(SummaryItemType type, string displayFormat) { SummaryType = type; DisplayFormat = displayFormat; }
    }
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public string GetDefaultDisplayFormat() => SummaryType == SummaryItemType.Count ? "{0}" : "{0:#.##}";
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType type) { SummaryType = type; }
        public GridColumnSummaryItem(SummaryItemType type, string fieldName, string displayFormat) : base(type, fieldName, displayFormat) { }
        public GridColumnSummaryItem(SummaryItemType type, string fieldName, string displayFormat, object tag) : base(type, fieldName, displayFormat, tag) { }
    }
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType type, string fieldName, GridColumn showInColumn, string displayFormat) : base(type, fieldName, displayFormat) { ShowInGroupColumnFooter = showInColumn; }
        public GridGroupSummaryItem(SummaryItemType type, string fieldName, GridColumn showInColumn, string displayFormat, object tag) : this(type, fieldName, showInColumn, displayFormat) { Tag = tag; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
        public string ShowInGroupColumnFooterName { get; set; }
    }
    public class GridColumnSummaryItemCollection : List<GridColumnSummaryItem>
    {
        public GridColumnSummaryItem Add(SummaryItemType type, string fieldName, string displayFormat) { var i = new GridColumnSummaryItem(type, fieldName, displayFormat); Add(i); return i; }
        public GridColumnSummaryItem Add(SummaryItemType type) { var i = new GridColumnSummaryItem(type); Add(i); return i; }
        public void AddRange(GridSummaryItem[] items) { foreach (var i in items) if (i is GridColumnSummaryItem c) Add(c); }
    }
    /// <summary>Sorts groups by a group summary's value (kept; the stand-in's grid does not group).</summary>
    public class GroupSummarySortInfo { public GroupSummarySortInfo(GridSummaryItem summaryItem, GridColumn groupColumn, ColumnSortOrder sortOrder) { SummaryItem = summaryItem; GroupColumn = groupColumn; SortOrder = sortOrder; } public GridSummaryItem SummaryItem { get; } public GridColumn GroupColumn { get; } public ColumnSortOrder SortOrder { get; set; } }
    public class GroupSummarySortInfoCollection : List<GroupSummarySortInfo>
    {
        public GroupSummarySortInfo Add(GridSummaryItem summaryItem, ColumnSortOrder sortOrder, GridColumn groupColumn) { var i = new GroupSummarySortInfo(summaryItem, groupColumn, sortOrder); Add(i); return i; }
    }
    public class GridGroupSummaryItemCollection : List<GridSummaryItem>
    {
        public GridGroupSummaryItem Add(SummaryItemType type, string fieldName, GridColumn showInColumn, string displayFormat) { var i = new GridGroupSummaryItem(type, fieldName, showInColumn, displayFormat); Add(i); return i; }
        public GridGroupSummaryItem Add(SummaryItemType type, string fieldName, GridColumn showInColumn) => Add(type, fieldName, showInColumn, null);
        public void AddRange(GridSummaryItem[] items) => base.AddRange(items);
    }

    public class GridFormatRule
    {
        public string Name { get; set; }
        public GridColumn Column { get; set; }
        public string ColumnName { get; set; }
        public GridColumn ColumnApplyTo { get; set; }
        public bool ApplyToRow { get; set; }
        public bool Enabled { get; set; } = true;
        public bool StopIfTrue { get; set; }
        public object Rule { get; set; }
        public object Tag { get; set; }
    }
    public class GridFormatRuleCollection : List<GridFormatRule>
    {
        public GridFormatRule AddExpressionRule(GridColumn column, AppearanceDefault appearance, string expression) { var r = new GridFormatRule { Column = column, Rule = expression }; Add(r); return r; }
        public GridFormatRule AddValueRule(GridColumn column, AppearanceDefault appearance, DevExpress.XtraEditors.FormatCondition condition, object value1) { var r = new GridFormatRule { Column = column }; Add(r); return r; }
    }
    public class StyleFormatCondition { public AppearanceObject Appearance { get; } = new AppearanceObject(); public GridColumn Column { get; set; } public string Expression { get; set; } public DevExpress.XtraEditors.FormatCondition Condition { get; set; } public object Value1 { get; set; } public bool ApplyToRow { get; set; } }
}

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;

        public DefaultBoolean AllowGroup { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool ShowInExpressionEditor { get; set; } = true;

        public DefaultBoolean Printable { get; set; }
        public bool TabStop { get; set; } = true;

        public DefaultBoolean ImmediateUpdateRowPosition { get; set; }
        public bool AllowCellMerge { get; set; }
        public DefaultBoolean AllowSummaryMenu { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }

        public DefaultBoolean AllowHtmlDraw { get; set; }
        public DefaultBoolean AllowFilter { get; set; }
    }
    public class OptionsColumnFilter
    {
        public ExcelFilterDefaultTab PopupExcelFilterDefaultTab { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public DevExpress.XtraGrid.Columns.FilterPopupMode FilterPopupMode { get; set; }
        public bool ShowEmptyDateFilter { get; set; }

        public DefaultBoolean AllowFilterModeChanging { get; set; }
        public DefaultBoolean ShowBlanksFilterItems { get; set; }

        public DefaultBoolean FilterBySortField { get; set; }

    }
    public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, DateAlt, Excel, Custom }
    public enum PopupFilterMode { Default }
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(CriteriaOperator criteria) { FilterCriteria = criteria; }
        public ColumnFilterInfo(string filterString) { FilterString = filterString; }
        public ColumnFilterInfo(string filterString, string displayText) : this(filterString) { DisplayText = displayText; }
        public ColumnFilterInfo(CriteriaOperator criteria, string displayText) : this(criteria) { DisplayText = displayText; }
        public CriteriaOperator FilterCriteria { get; set; }
        public string FilterString { get => CriteriaOperator.ToString(FilterCriteria); set => FilterCriteria = CriteriaOperator.Parse(value); }
        public string DisplayText { get; set; }
        public static ColumnFilterInfo Empty => new ColumnFilterInfo();
        public bool IsEmpty => FilterCriteria is null;
    }
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo() { }
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder order) { Column = column; SortOrder = order; }
        public GridColumn Column { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
    }
    public class GridColumnSortInfoCollection : List<GridColumnSortInfo>
    {
        internal ColumnView View;
        public GridColumnSortInfo Add(GridColumn column, ColumnSortOrder order) { column.SortOrder = order; var i = this.FirstOrDefault(x => x.Column == column); if (i == null) { i = new GridColumnSortInfo(column, order); base.Add(i); } i.SortOrder = order; return i; }
        public new void Add(GridColumnSortInfo info) { if (info.Column != null) info.Column.SortOrder = info.SortOrder; base.Add(info); }
        public void AddRange(GridColumnSortInfo[] infos) { foreach (var i in infos) Add(i); }
        public void Add(GridColumn[] columns, ColumnSortOrder[] orders) { for (int i = 0; i < columns.Length; i++) Add(columns[i], i < orders.Length ? orders[i] : ColumnSortOrder.Ascending); }
        /// <summary>
        /// groupCount is ignored here; in DevExpress the first groupCount entries also group the
        /// view.
        /// </summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount = 0) { ClearSorting(); AddRange(infos); }
        public new void Clear() => ClearSorting();
        public void ClearSorting() { foreach (var i in this) if (i.Column != null) i.Column.SortOrder = ColumnSortOrder.None; base.Clear(); }
        public int GroupCount { get; set; }
        public GridColumnSortInfo this[GridColumn column] => this.FirstOrDefault(i => i.Column == column);
        /// <summary>
        /// Each Add already refreshes the view through the column's SortOrder setter, so this does
        /// not hold refreshes back as it does in DevExpress.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { View?.RefreshData(); }
    }

    /// <summary>A column of a grid view: the field it shows, its caption, format and in-place editor.</summary>
    public class GridColumn : Component
    {
        public bool CanShowInCustomizationForm => OptionsColumn.ShowInCustomizationForm;
        bool visible; int visibleIndex = -1; ColumnSortOrder sortOrder;
        public GridColumn() { }
        public string Name { get; set; }
        public string FieldName { get => fieldName; set => fieldName = value ?? ""; } string fieldName = "";
        public string FieldNameSortGroup { get; set; }
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { if (visible == value) return; visible = value; if (value && visibleIndex < 0) visibleIndex = View?.Columns.Count(c => c.Visible && c != this) ?? 0; if (!value) visibleIndex = -1; View?.ColumnsChanged(); } }
        public int VisibleIndex { get => visible ? visibleIndex : -1; set { visibleIndex = value; visible = value >= 0; View?.ColumnsChanged(); } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public int AbsoluteIndex => View?.Columns.IndexOf(this) ?? -1;
        public int ColumnHandle => AbsoluteIndex;
        public FixedStyle Fixed { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public RepositoryItem RealColumnEdit => ColumnEdit;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public UnboundColumnType UnboundType { get; set; }
        public Type UnboundDataType { get; set; }
        public string UnboundExpression { get; set; }
        public bool ReadOnly => OptionsColumn.ReadOnly;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public OptionsColumnEditForm OptionsEditForm { get; } = new OptionsColumnEditForm();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; View?.RefreshData(); } }
        public int SortIndex { get; set; } = -1;
        public ColumnSortMode SortMode { get; set; }
        public int GroupIndex { get; set; } = -1;
        public ColumnGroupInterval GroupInterval { get; set; }
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        public GridColumnSummaryItem SummaryItem { get { if (Summary.Count == 0) Summary.Add(new GridColumnSummaryItem()); return Summary[0]; } }
        public ColumnFilterInfo FilterInfo { get => filterInfo; set { filterInfo = value ?? new ColumnFilterInfo(); View?.RefreshData(); } }
        ColumnFilterInfo filterInfo = new ColumnFilterInfo();

        public DevExpress.XtraGrid.ColumnFilterMode FilterMode { get; set; }
        public ShowButtonModeEnum ShowButtonMode { get; set; }
        public Image Image { get; set; }
        public GridColumnImageOptions ImageOptions { get; } = new GridColumnImageOptions();
        public StringAlignment ImageAlignment { get; set; }
        public bool ShowUnboundExpressionMenu { get; set; }
        public ColumnView View { get; internal set; }
        public Type ColumnType { get { var p = View?.PropertyOf(FieldName); return p?.PropertyType ?? UnboundDataType ?? typeof(object); } }
        public bool IsUnbound => UnboundType != UnboundColumnType.Bound;
        public virtual string GetCaption() => !string.IsNullOrEmpty(Caption) ? Caption : FieldName;
        public string GetTextCaption() => GetCaption();
        /// <summary>
        /// Does nothing here; DevExpress resizes the column to fit its contents.
        /// </summary>
        public void BestFit() { }
        /// <summary>
        /// Only sets GroupIndex and refreshes nothing, while DevExpress regroups the view's rows by
        /// this column.
        /// </summary>
        public void Group() => GroupIndex = 0;
        public void UnGroup() => GroupIndex = -1;
        public void ClearFilter() => FilterInfo = new ColumnFilterInfo();
        public void Assign(GridColumn c) { FieldName = c.FieldName; Caption = c.Caption; Width = c.Width; Visible = c.Visible; ColumnEdit = c.ColumnEdit; DisplayFormat.Assign(c.DisplayFormat); }
        public override string ToString() => GetCaption();
    }
    public class GridColumnImageOptions : ImageCollectionImageOptions { public new StringAlignment Alignment { get; set; } }
    public class OptionsColumnEditForm { public int ColumnSpan { get; set; } = 1; public int RowSpan { get; set; } = 1;  public DefaultBoolean Visible { get; set; } public int VisibleIndex { get; set; } public bool UseEditorColRowSpan { get; set; } = true; public bool StartNewRow { get; set; } public string Caption { get; set; } public DevExpress.Utils.Locations CaptionLocation { get; set; } }
    public class LayoutViewColumn : GridColumn { public DevExpress.XtraGrid.Views.Layout.LayoutViewField LayoutViewField { get; set; } = new DevExpress.XtraGrid.Views.Layout.LayoutViewField(); public OptionsLayoutField OptionsField { get; } = new OptionsLayoutField(); }
    public class OptionsLayoutField {  }
    public class TileViewColumn : GridColumn { }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        readonly ColumnView view;
        public GridColumnCollection(ColumnView view) { this.view = view; }
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => InnerList.Cast<GridColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) ?? InnerList.Cast<GridColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public GridColumn ColumnByName(string name) => InnerList.Cast<GridColumn>().FirstOrDefault(c => c.Name == name);
        public int Add(GridColumn column) { column.View = view; var i = List.Add(column); view?.ColumnsChanged(); return i; }
        public GridColumn AddField(string fieldName) { var c = view?.CreateColumn() ?? new GridColumn(); c.FieldName = fieldName; c.Name = "col" + fieldName; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddField(fieldName); c.Caption = caption; c.Visible = true; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) { c.View = view; List.Add(c); } view?.ColumnsChanged(); }
        public void Remove(GridColumn column) { List.Remove(column); view?.ColumnsChanged(); }
        public void Insert(int index, GridColumn column) { column.View = view; List.Insert(index, column); view?.ColumnsChanged(); }
        public bool Contains(GridColumn column) => List.Contains(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        protected override void OnClearComplete() { base.OnClearComplete(); view?.ColumnsChanged(); }
        public new IEnumerator<GridColumn> GetEnumerator() => InnerList.Cast<GridColumn>().GetEnumerator();
    }
    public class GridColumnReadOnlyCollection : List<GridColumn>
    {
        public GridColumnReadOnlyCollection() { }
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> c) : base(c) { }
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}
