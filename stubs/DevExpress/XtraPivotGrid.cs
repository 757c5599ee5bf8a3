// Stand-in for DevExpress (v24.2 API): DevExpress.XtraPivotGrid. The pivot grid is a plain stand-in: a DataGridView
// that lists the data source's rows in the fields' order (row, column and data fields; a row or column value as FieldValueDisplayText gives it), without cross-tabulation.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid
{
    public enum PivotArea { RowArea, ColumnArea, FilterArea, DataArea }
    public enum PivotSummaryType { Count, Sum, Min, Max, Average, StdDev, StdDevp, Var, Varp, Custom, CountDistinct, Median, Mode }
    public enum PivotGridValueType { Value, Total, GrandTotal, CustomTotal }
    public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Custom, DateMonthYear, DateQuarterYear, DateHour, DateHourMinute, DateHourMinuteSecond, Minute, Second }
    public enum PivotSortOrder { Ascending, Descending }
    public enum PivotSortMode { Default, Value, DisplayText, Custom, Key, DimensionAttribute, None }
    public enum PivotTotalsLocation { Near, Far, Tree }
    public enum PivotRowTotalsLocation { Near, Far, Tree }

    public class PivotGridOptionsView { public bool ShowRowTotals { get; set; } = true; public bool ShowColumnTotals { get; set; } = true; public bool ShowRowGrandTotals { get; set; } = true; public bool ShowColumnGrandTotals { get; set; } = true; public bool ShowGrandTotalsForSingleValues { get; set; } public bool ShowTotalsForSingleValues { get; set; } public bool ShowFilterHeaders { get; set; } = true; public bool ShowDataHeaders { get; set; } = true; public bool ShowColumnHeaders { get; set; } = true; public bool ShowRowHeaders { get; set; } = true; public bool ShowFilterSeparatorBar { get; set; } = true; public bool ShowCustomTotalsForSingleValues { get; set; } public PivotRowTotalsLocation RowTotalsLocation { get; set; } public PivotTotalsLocation ColumnTotalsLocation { get; set; } public bool ShowColumnGrandTotalHeader { get; set; } = true; public bool ShowRowGrandTotalHeader { get; set; } = true;  public bool ShowHorzLines { get; set; } = true; public bool ShowVertLines { get; set; } = true; public PivotDataHeadersDisplayMode DataHeadersDisplayMode { get; set; } }
    public enum PivotDataHeadersDisplayMode { Default, Popup }
    public class PivotGridOptionsCustomization { public bool AllowDrag { get; set; } = true; public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowExpand { get; set; } = true;  public AllowHideFieldsType AllowHideFields { get; set; } public bool AllowPrefilter { get; set; } = true; public DevExpress.XtraPivotGrid.Customization.CustomizationFormStyle CustomizationFormStyle { get; set; } public bool AllowCustomizationForm { get; set; } = true; public bool AllowResizing { get; set; } = true; public bool AllowEdit { get; set; } = true; public bool AllowFilterBySummary { get; set; } = true; public bool AllowFilterInCustomizationForm { get; set; } = true; public bool AllowSortBySummary { get; set; } = true;  }
    public enum AllowHideFieldsType { Always, Never, WhenCustomizationFormVisible }

    public class PivotGridOptionsLayout { public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } public bool StoreDataSettings { get; set; } = true; public bool StoreLayoutOptions { get; set; } = true; public bool StoreVisualOptions { get; set; } = true; public bool AddNewGroups { get; set; } = true; public PivotGridResetOptions ResetOptions { get; set; } public PivotGridColumnsLayoutOptions Columns { get; } = new PivotGridColumnsLayoutOptions(); }
    public enum PivotGridResetOptions { None, All }
    public class PivotGridColumnsLayoutOptions { public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreAllOptions { get; set; } public bool StoreAppearance { get; set; } }
    public class PivotGridOptionsPrint {  public DefaultBoolean PrintColumnHeaders { get; set; } public DefaultBoolean PrintRowHeaders { get; set; } public DefaultBoolean PrintDataHeaders { get; set; } public DefaultBoolean PrintFilterHeaders { get; set; }  public DefaultBoolean PrintHorzLines { get; set; } public DefaultBoolean PrintVertLines { get; set; } public bool UsePrintAppearance { get; set; } public bool MergeColumnFieldValues { get; set; } = true; public bool MergeRowFieldValues { get; set; } = true; public PivotGridPageSettings PageSettings { get; } = new PivotGridPageSettings(); public bool PrintUnusedFilterFields { get; set; } = true;  public bool PrintHeadersOnEveryPage { get; set; } }
    public class PivotGridPageSettings { public bool Landscape { get; set; } public System.Drawing.Printing.PaperKind PaperKind { get; set; } public System.Drawing.Printing.Margins Margins { get; set; } }
    public class PivotGridOptionsMenu { public bool EnableFieldValueMenu { get; set; } = true; public bool EnableHeaderAreaMenu { get; set; } = true; public bool EnableHeaderMenu { get; set; } = true; public bool EnableFormatRulesMenu { get; set; } }
    public class PivotGridOptionsData {  public bool CaseSensitive { get; set; } = true;  public DefaultBoolean AutoExpandGroups { get; set; } }
    public class PivotGridOptionsBehavior { public bool ApplyBestFitOnFieldDragging { get; set; } public bool CopyToClipboardWithFieldValues { get; set; }   }
    public class PivotGridOptionsSelection { public bool MultiSelect { get; set; } = true; public bool CellSelection { get; set; } = true; }
    public class PivotGridAppearances : DevExpress.XtraGrid.Views.Base.ViewAppearances { public AppearanceObject Cell => Row; public AppearanceObject FieldValue => HeaderPanel; public AppearanceObject FieldValueTotal => GroupFooter; public AppearanceObject FieldValueGrandTotal => FooterPanel; public AppearanceObject TotalCell => GroupRow; public AppearanceObject GrandTotalCell => FooterPanel; public AppearanceObject FieldHeader => HeaderPanel; public AppearanceObject ColumnHeaderArea => HeaderPanel; public AppearanceObject RowHeaderArea => HeaderPanel; public AppearanceObject DataHeaderArea => HeaderPanel; public AppearanceObject FilterHeaderArea => HeaderPanel; public AppearanceObject CustomTotalCell => GroupRow; }
    public class PivotGridFieldOptions {  public DefaultBoolean AllowDrag { get; set; } public DefaultBoolean AllowSort { get; set; } public DefaultBoolean AllowFilter { get; set; } public DefaultBoolean AllowExpand { get; set; } public bool AllowEdit { get; set; } = true; public bool ShowGrandTotal { get; set; } = true; public bool ShowTotals { get; set; } = true; public bool ShowValues { get; set; } = true; public bool ShowCustomTotals { get; set; } = true; public bool ShowInCustomizationForm { get; set; } = true; public bool ShowInExpressionEditor { get; set; } = true; public bool ShowSummaryTypeName { get; set; } public bool ShowUnboundExpressionMenu { get; set; } public bool IsFilterRadioMode { get; set; }  public bool AllowRunTimeSummaryChange { get; set; }  public PivotShowButtonModeEnum ShowButtonMode { get; set; }  public DefaultBoolean AllowFilterBySummary { get; set; } public DefaultBoolean AllowSortBySummary { get; set; }  public DefaultBoolean AllowHide { get; set; } }
    public enum PivotShowButtonModeEnum { Default, ShowAlways, ShowForFocusedCell, ShowOnlyInEditor }
    public class PivotGridFieldAppearances { public AppearanceObject Header { get; } = new AppearanceObject(); public AppearanceObject Value { get; } = new AppearanceObject(); public AppearanceObject ValueTotal { get; } = new AppearanceObject(); public AppearanceObject ValueGrandTotal { get; } = new AppearanceObject(); public AppearanceObject Cell { get; } = new AppearanceObject(); public AppearanceObject CellTotal { get; } = new AppearanceObject(); public AppearanceObject CellGrandTotal { get; } = new AppearanceObject(); }
    public class DataBindingBase { }
    public class DataSourceColumnBinding : DataBindingBase { public DataSourceColumnBinding() { } public DataSourceColumnBinding(string columnName) { ColumnName = columnName; } public DataSourceColumnBinding(string columnName, PivotGroupInterval groupInterval) : this(columnName) { GroupInterval = groupInterval; } public string ColumnName { get; set; } public PivotGroupInterval GroupInterval { get; set; } }
    public class ExpressionDataBinding : DataBindingBase { public ExpressionDataBinding() { } public ExpressionDataBinding(string expression) { Expression = expression; } public string Expression { get; set; } }
    public class PivotGridField : Component
    {
        public int ColumnValueLineCount { get; set; } = 1;
        public int RowValueLineCount { get; set; }
        public PivotGridField() { }
        public PivotGridField(string fieldName, PivotArea area) { FieldName = fieldName; Area = area; }
        public string Name { get; set; }
        public string FieldName { get => fieldName; set => fieldName = value ?? ""; } string fieldName = "";
        public string Caption { get; set; }
        public string UnboundFieldName { get; set; }
        public string UnboundExpression { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public DataBindingBase DataBinding { get; set; }
        public PivotArea Area { get; set; }
        public int AreaIndex { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public int Width { get; set; } = 100;
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public PivotSummaryType SummaryType { get; set; }
        public PivotSortOrder SortOrder { get; set; }
        public PivotSortMode SortMode { get; set; }
        public PivotGroupInterval GroupInterval { get; set; }
        public int GroupIntervalNumericRange { get; set; }
        public FormatInfo CellFormat { get; } = new FormatInfo();
        public FormatInfo ValueFormat { get; } = new FormatInfo();
        public FormatInfo TotalCellFormat { get; } = new FormatInfo();
        public FormatInfo TotalValueFormat { get; } = new FormatInfo();
        public FormatInfo GrandTotalCellFormat { get; } = new FormatInfo();
        public PivotGridFieldOptions Options { get; } = new PivotGridFieldOptions();
        public PivotGridFieldAppearances Appearance { get; } = new PivotGridFieldAppearances();
        public DevExpress.XtraEditors.Repository.RepositoryItem FieldEdit { get; set; }
        public PivotGridControl PivotGrid { get; internal set; }
        public int Index => PivotGrid?.Fields.IndexOf(this) ?? -1;
        public bool IsDataField => Area == PivotArea.DataArea;
        public PivotGridFieldFilterValues FilterValues { get; } = new PivotGridFieldFilterValues();

        public string DisplayFolder { get; set; }
        public string ExpressionFieldName => FieldName;
        public void BestFit() { }
        public void SetAreaPosition(PivotArea area, int index) { Area = area; AreaIndex = index; }
        public void CollapseAll() { }
        public void ExpandAll() { }
        public object[] GetUniqueValues() => PivotGrid == null ? new object[0] : PivotGrid.Rows().Select(r => DevExpress.XtraEditors.Repository.LookUpRows.Value(r, FieldName)).Distinct().ToArray();
        public override string ToString() => Caption ?? FieldName;
    }
    public class PivotGridFieldFilterValues { public List<object> Values { get; } = new List<object>(); public PivotFilterType FilterType { get; set; } public void Clear() => Values.Clear(); public void Add(object v) => Values.Add(v); public bool HasFilter => Values.Count > 0; public void SetValues(object[] values, PivotFilterType type, bool showBlanks) { Values.Clear(); Values.AddRange(values); FilterType = type; } }
    public enum PivotFilterType { Excluded, Included }
    public class PivotGridFieldCollection : CollectionBase, IEnumerable<PivotGridField>
    {
        readonly PivotGridControl owner;
        public PivotGridFieldCollection(PivotGridControl owner) { this.owner = owner; }
        public PivotGridField this[int index] => (PivotGridField)List[index];
        public PivotGridField this[string fieldName] => InnerList.Cast<PivotGridField>().FirstOrDefault(f => f.FieldName == fieldName || f.Name == fieldName);
        public int Add(PivotGridField field) { field.PivotGrid = owner; var i = List.Add(field); owner?.Rebuild(); return i; }
        public PivotGridField Add(string fieldName, PivotArea area) { var f = new PivotGridField(fieldName, area); Add(f); return f; }
        public void AddRange(PivotGridField[] fields) { foreach (var f in fields) { f.PivotGrid = owner; List.Add(f); } owner?.Rebuild(); }
        /// <summary>
        /// Removing a field does not rebuild the list in this stub, so its column stays shown until
        /// the next rebuild, unlike DevExpress, where the pivot grid updates its layout when a
        /// field is removed.
        /// </summary>
        public void Remove(PivotGridField field) => List.Remove(field);
        public bool Contains(PivotGridField field) => List.Contains(field);
        public int IndexOf(PivotGridField field) => List.IndexOf(field);
        public PivotGridField GetFieldByName(string name) => InnerList.Cast<PivotGridField>().FirstOrDefault(f => f.Name == name);
        public new IEnumerator<PivotGridField> GetEnumerator() => InnerList.Cast<PivotGridField>().GetEnumerator();
    }

    /// <summary>Lists the data source's rows under the visible fields (row, column, then data area).</summary>
    public class PivotGridControl : UserControl, DevExpress.XtraPrinting.IPrintableLines, ISupportInitialize
    {
        readonly DataGridView dgv = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
        object dataSource; int lockCount;
        public PivotGridControl() { Fields = new PivotGridFieldCollection(this); Controls.Add(dgv); }
        public PivotGridFieldCollection Fields { get; }
        public object DataSource { get => dataSource; set { dataSource = value; Rebuild(); DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        public string DataMember { get; set; }
        public PivotGridOptionsView OptionsView { get; } = new PivotGridOptionsView();
        public PivotGridOptionsCustomization OptionsCustomization { get; } = new PivotGridOptionsCustomization();
        public PivotGridOptionsLayout OptionsLayout { get; } = new PivotGridOptionsLayout();
        public PivotGridOptionsPrint OptionsPrint { get; } = new PivotGridOptionsPrint();
        public PivotGridOptionsMenu OptionsMenu { get; } = new PivotGridOptionsMenu();
        public PivotGridOptionsData OptionsData { get; } = new PivotGridOptionsData();
        public PivotGridOptionsBehavior OptionsBehavior { get; } = new PivotGridOptionsBehavior();
        public PivotGridOptionsSelection OptionsSelection { get; } = new PivotGridOptionsSelection();
        public PivotGridAppearances Appearance { get; } = new PivotGridAppearances();
        public PivotGridAppearances AppearancePrint { get; } = new PivotGridAppearances();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        /// <summary>
        /// Every control in this stub returns the one shared default look-and-feel object, so
        /// changing it changes all of them, unlike DevExpress, where each pivot grid has its own
        /// look-and-feel settings.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public List<object> FormatRules { get; } = new List<object>();
        public string ActiveFilterString { get; set; }
        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria { get; set; }
        public Control Customization => null;
        public object ViewInfo => null;
        public event EventHandler DataSourceChanged, GridLayout, CellSelectionChanged, FocusedCellChanged;
        /// <summary>Shows the field list (the stand-in has none: the pivot is a plain list of the rows).</summary>
        public void FieldsCustomization() { }
        public void FieldsCustomization(Control parentControl) { }
        public event PivotFieldEventHandler FieldAreaChanged, FieldFilterChanged, FieldAreaIndexChanged, FieldWidthChanged, FieldVisibleChanged, FieldExpandedInFieldsGroupChanged;
        public event PivotFieldDisplayTextEventHandler FieldValueDisplayText;
        /// <summary>
        /// This event is never raised in this stub, unlike DevExpress, which raises it for each
        /// data cell so a handler can change the cell's display text.
        /// </summary>
        public event PivotCellDisplayTextEventHandler CustomCellDisplayText;
        public event PivotCustomFieldValueCellsEventHandler CustomFieldValueCells;
        public event PivotGridCustomFieldSortEventHandler CustomFieldSort;
        public event PivotCustomDrawFieldValueEventHandler CustomDrawFieldValue;
        public event PivotCustomDrawCellEventHandler CustomDrawCell;
        public event PivotCellEventHandler CellClick, CellDoubleClick;
        public event PivotGridCustomSummaryEventHandler CustomSummary;
        public event PivotCustomCellEditEventHandler CustomCellEdit;
        public event PivotCustomAppearanceEventHandler CustomAppearance, CustomCellValue2;
        public event PivotFieldValueEventHandler FieldValueExpanded, FieldValueCollapsed;
        internal IList<object> Rows() => DevExpress.XtraEditors.Repository.LookUpRows.Of(dataSource, DataMember);
        internal void Rebuild()
        {
            if (lockCount > 0) return;
            dgv.Columns.Clear(); dgv.Rows.Clear();
            // Field filter values, the active filter string and criteria, and summary types are
            // ignored here, so every source row is listed unfiltered and unaggregated, unlike
            // DevExpress, which filters the data and summarizes data fields by their summary type.
            var fields = Fields.Where(f => f.Visible && f.Area != PivotArea.FilterArea).OrderBy(f => f.Area == PivotArea.RowArea ? 0 : f.Area == PivotArea.ColumnArea ? 1 : 2).ThenBy(f => f.AreaIndex).ToList();
            foreach (var f in fields) dgv.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = f.Caption ?? f.FieldName, Width = Math.Max(5, f.Width), Tag = f });
            if (fields.Count == 0) return;
            foreach (var r in Rows())
                dgv.Rows.Add(fields.Select(f => { var v = DevExpress.XtraEditors.Repository.LookUpRows.Value(r, (f.DataBinding as DataSourceColumnBinding)?.ColumnName ?? f.FieldName); var fmt = f.Area == PivotArea.DataArea ? f.CellFormat : f.ValueFormat; var text = fmt.IsEmpty ? Convert.ToString(v) : fmt.GetDisplayText(v);
                    // a row or column field's value shows as the handlers of its display text give it
                    if (f.Area != PivotArea.DataArea && FieldValueDisplayText != null) { var e = new PivotFieldDisplayTextEventArgs(f, v) { DisplayText = text, IsColumn = f.Area == PivotArea.ColumnArea }; FieldValueDisplayText(this, e); text = e.DisplayText; }
                    return (object)text; }).ToArray());
        }
        IEnumerable<string> DevExpress.XtraPrinting.IPrintableLines.GetPrintLines()
        {
            yield return string.Join("\t", dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            foreach (DataGridViewRow r in dgv.Rows) yield return string.Join("\t", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)));
        }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; Rebuild(); }
        public void RefreshData() => Rebuild();
        public void ForceInitialize() => Rebuild();
        public void BestFit() => dgv.AutoResizeColumns();
        /// <summary>
        /// Any field argument is ignored in this stub and all columns are resized, unlike
        /// DevExpress, which fits only the given field.
        /// </summary>
        public void BestFit(PivotGridField field) => BestFit();
        public void BestFitRowArea() => BestFit();
        public void BestFitColumnArea() => BestFit();
        public void BestFitDataHeaders(bool considerRowArea) => BestFit();
        public void FieldsCustomization2() { }
        public void ShowCustomization() { }
        public void DestroyCustomization() { }
        public void CollapseAll() { }
        public void ExpandAll() { }
        /// <summary>
        /// Layout saving and restoring do nothing in this stub: no file is written or read, unlike
        /// DevExpress, which stores and reloads the field layout.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void SaveLayoutToStream(Stream s) { }
        public void RestoreLayoutFromStream(Stream s) { }
        /// <summary>
        /// Nothing is exported in this stub, unlike DevExpress, which writes the pivot grid to an
        /// XLSX file at the path.
        /// </summary>
        public void ExportToXlsx(string path) { }
        /// <summary>
        /// No preview opens in this stub, unlike DevExpress, which shows the grid in a print
        /// preview window.
        /// </summary>
        public void ShowPrintPreview() { }
        public void ShowRibbonPrintPreview() { }
        /// <summary>
        /// The result is always empty in this stub, with HitTest left at None, unlike DevExpress,
        /// which reports the element under the point.
        /// </summary>
        public PivotGridHitInfo CalcHitInfo(Point p) => new PivotGridHitInfo();
        /// <summary>
        /// This always returns null in this stub, unlike DevExpress, which returns the field's
        /// value at the given index.
        /// </summary>
        public object GetFieldValue(PivotGridField field, int index) => null;
        /// <summary>
        /// Here the indexes address the plain list's cells, counting the row- and column-field
        /// columns, and the result is the displayed text. DevExpress instead returns the summary
        /// value of a data cell.
        /// </summary>
        public object GetCellValue(int columnIndex, int rowIndex) => dgv.Rows.Count > rowIndex && rowIndex >= 0 && columnIndex >= 0 && columnIndex < dgv.ColumnCount ? dgv[columnIndex, rowIndex].Value : null;
        /// <summary>
        /// The returned list is always empty in this stub, unlike DevExpress, which returns the
        /// source records behind the cell.
        /// </summary>
        public PivotDrillDownDataSource CreateDrillDownDataSource(int columnIndex, int rowIndex) => new PivotDrillDownDataSource();
        public PivotGridField GetFieldByArea(PivotArea area, int index) => Fields.Where(f => f.Area == area).OrderBy(f => f.AreaIndex).ElementAtOrDefault(index);
        public List<PivotGridField> GetFieldsByArea(PivotArea area) => Fields.Where(f => f.Area == area).OrderBy(f => f.AreaIndex).ToList();

     public void BeginInit() { } public void EndInit() { } }
    public class PivotDrillDownDataSource : List<object> { public int RowCount => Count; }
    public class PivotGridHitInfo { public PivotGridHitTest HitTest { get; set; } public PivotFieldValueEventArgs ValueInfo { get; set; } public PivotCellEventArgs CellInfo { get; set; } public PivotGridField HeaderField { get; set; } }
    public enum PivotGridHitTest { None, Value, Cell, HeadersArea }
    public class PivotFieldEventArgs : EventArgs { public PivotFieldEventArgs(PivotGridField field) { Field = field; } public PivotGridField Field { get; } }
    public delegate void PivotFieldEventHandler(object sender, PivotFieldEventArgs e);
    public class PivotFieldDisplayTextEventArgs : PivotFieldEventArgs { public PivotFieldDisplayTextEventArgs(PivotGridField f, object value) : base(f) { Value = value; DisplayText = Convert.ToString(value); } public object Value { get; } public string DisplayText { get; set; } public PivotGridValueType ValueType { get; set; } public bool IsPopulatingFilterDropdown { get; set; } public bool IsColumn { get; set; } public int MinIndex { get; set; } public int MaxIndex { get; set; } public PivotGridField DataField { get; set; } }
    public delegate void PivotFieldDisplayTextEventHandler(object sender, PivotFieldDisplayTextEventArgs e);
    /// <summary>
    /// In this stub GetFieldValue always gives null and the drill-down list is always empty, unlike
    /// DevExpress, which returns the cell's field value and its underlying records.
    /// </summary>
    public class PivotCellEventArgs : EventArgs { public PivotGridField DataField { get; set; } public PivotGridField ColumnField { get; set; } public PivotGridField RowField { get; set; } public object Value { get; set; } public int ColumnIndex { get; set; } public int RowIndex { get; set; } public PivotGridValueType ColumnValueType { get; set; } public PivotGridValueType RowValueType { get; set; } public object GetFieldValue(PivotGridField field) => null; public PivotDrillDownDataSource CreateDrillDownDataSource() => new PivotDrillDownDataSource(); public string DisplayText { get; set; } }
    public delegate void PivotCellEventHandler(object sender, PivotCellEventArgs e);
    public class PivotCellDisplayTextEventArgs : PivotCellEventArgs { }
    public delegate void PivotCellDisplayTextEventHandler(object sender, PivotCellDisplayTextEventArgs e);
    public class PivotCustomFieldValueCellsEventArgs : EventArgs { public int RowCount { get; set; } public int ColumnCount { get; set; } public bool IsUpdateRequired { get; set; } public FieldValueCell GetCell(bool isColumn, int index) => null; public void Remove(FieldValueCell cell) { } public void Split(FieldValueCell cell, bool isPrimary, params FieldValueSplitData[] data) { } public FieldValueCell FindCell(bool isColumn, Predicate<object[]> match) => null; public int GetCellCount(bool isColumn) => 0; public object GetCellValue(int columnIndex, int rowIndex) => null; public int GetLevelCount(bool isColumn) => 0; }
    public class FieldValueCell { public PivotGridField Field { get; set; } public object Value { get; set; } public PivotGridValueType ValueType { get; set; } public int StartLevel { get; set; } public int EndLevel { get; set; } public int MinIndex { get; set; } public int MaxIndex { get; set; } public PivotGridField DataField { get; set; } public bool IsVisible { get; set; } }
    public class FieldValueSplitData { public FieldValueSplitData(object value, int size) { Value = value; Size = size; } public object Value { get; } public int Size { get; } }
    public delegate void PivotCustomFieldValueCellsEventHandler(object sender, PivotCustomFieldValueCellsEventArgs e);
    public class PivotGridCustomFieldSortEventArgs : PivotFieldEventArgs { public PivotGridCustomFieldSortEventArgs(PivotGridField f) : base(f) { } public object Value1 { get; set; } public object Value2 { get; set; } public int Result { get; set; } public bool Handled { get; set; } public PivotSortOrder SortOrder { get; set; } public int ListSourceRowIndex1 { get; set; } public int ListSourceRowIndex2 { get; set; } public object GetListSourceColumnValue(int index, string column) => null; }
    public delegate void PivotGridCustomFieldSortEventHandler(object sender, PivotGridCustomFieldSortEventArgs e);
    public class PivotCustomDrawFieldValueEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public PivotGridField Field { get; set; } public object Value { get; set; } public string DisplayText { get; set; } public PivotGridValueType ValueType { get; set; } public DevExpress.XtraPivotGrid.ViewInfo.PivotHeaderObjectInfoArgs Info { get; set; } public int MinIndex { get; set; } public int MaxIndex { get; set; } public bool IsColumn { get; set; } public PivotArea Area { get; set; } }
    public delegate void PivotCustomDrawFieldValueEventHandler(object sender, PivotCustomDrawFieldValueEventArgs e);
    public class PivotCustomDrawCellEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public PivotGridField DataField { get; set; } public object Value { get; set; } public string DisplayText { get; set; } }
    public delegate void PivotCustomDrawCellEventHandler(object sender, PivotCustomDrawCellEventArgs e);
    public class PivotGridCustomSummaryEventArgs : EventArgs { public PivotGridField DataField { get; set; } public object CustomValue { get; set; } public PivotDrillDownDataSource CreateDrillDownDataSource() => new PivotDrillDownDataSource();  public string FieldName { get; set; } }
    public delegate void PivotGridCustomSummaryEventHandler(object sender, PivotGridCustomSummaryEventArgs e);
    public class PivotCustomCellEditEventArgs : PivotCellEventArgs { public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; } }
    public delegate void PivotCustomCellEditEventHandler(object sender, PivotCustomCellEditEventArgs e);

    public class PivotCustomAppearanceEventArgs : PivotCellEventArgs { public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public delegate void PivotCustomAppearanceEventHandler(object sender, PivotCustomAppearanceEventArgs e);
    public class PivotFieldValueEventArgs : PivotFieldEventArgs { public PivotFieldValueEventArgs(PivotGridField f) : base(f) { } public object Value { get; set; } public PivotGridValueType ValueType { get; set; } public bool IsColumn { get; set; } public int MinIndex { get; set; } public int MaxIndex { get; set; } }
    public delegate void PivotFieldValueEventHandler(object sender, PivotFieldValueEventArgs e);
}

namespace DevExpress.XtraPivotGrid.Customization { public enum CustomizationFormStyle { Simple, Excel2007 } }
namespace DevExpress.XtraPivotGrid.ViewInfo { public class PivotHeaderObjectInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs { public string Caption { get; set; } } public class PivotGridViewInfo { } }
namespace DevExpress.XtraPivotGrid.Data { public class PivotGridData { } }
