// Stand-in for DevExpress (v24.2 API): DevExpress.XtraGrid.Views.Grid (GridView and its events), the hit info,
// painters and registrators, and the banded, layout, card, tile and explorer views (plain column views).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Declares the grid's view classes, option classes, enums and event argument types, and gives
    /// only a few members working bodies. GridView, TileView and WinExplorerView turn cell clicks
    /// of the DataGridView in GridControl.InnerGrid into their own click events. CalcHitInfo and
    /// GetGridCellInfo read that DataGridView's hit test and cell rectangles. ShowEditForm shows a
    /// custom edit form layout in a modal dialog, and TileView lists its kanban groups as a bar of
    /// lines above the tiles. Most other methods have empty bodies or return fixed values such as
    /// null, zero or an invalid row handle.
    /// </summary>
    public enum FindMode { Default, Always, FindClick }
    public enum FormatCondition { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }
    public abstract class FormatConditionRuleBase {  }
    public class FormatConditionRuleExpression : FormatConditionRuleBase { public string Expression { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public string PredefinedName { get; set; } }
    public class FormatConditionRuleValue : FormatConditionRuleBase { public FormatCondition Condition { get; set; } public object Value1 { get; set; } public object Value2 { get; set; } public string Expression { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public string PredefinedName { get; set; } }
    public class FormatConditionRuleIconSet : FormatConditionRuleBase { public FormatConditionIconSet IconSet { get; set; } }
    public class FormatConditionRuleDataBar : FormatConditionRuleBase { public string PredefinedName { get; set; } public object Minimum { get; set; } public object Maximum { get; set; } public FormatConditionValueType MinimumType { get; set; } public FormatConditionValueType MaximumType { get; set; } public bool DrawAxis { get; set; } public bool ShowBarOnly { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public AppearanceObject AppearanceNegative { get; } = new AppearanceObject(); }
    public class FormatConditionIconSet { public string Name { get; set; } public string CategoryName { get; set; } public FormatConditionValueType ValueType { get; set; } public List<FormatConditionIconSetIcon> Icons { get; } = new List<FormatConditionIconSetIcon>(); }
    public class FormatConditionIconSetIcon { public decimal Value { get; set; } public FormatConditionComparisonType ValueComparison { get; set; } public string PredefinedName { get; set; } public Image Icon { get; set; } }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridEditingMode { Default, Inplace, EditForm, EditFormInplace, EditFormInplaceHideCurrentRow }
    public enum GroupDrawMode { Default, Standard, Office, Office2003 }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum BestFitMode { Default, Fast, Full }
    public enum GridFindPanelLocation { Default, Panel, GroupPanel }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum CustomizationFormSearchBoxVisibility { Default, Visible, Hidden }
    public enum DetailMode { Default, Classic, Embedded }
    public enum EditFormModes { Default, Modal, Inline }
    public enum EditFormShowMode { Default }
    public enum EditFormBindingMode { Default, Cached, Direct }
    public enum DrawFocusRectStyle { None, RowFocus, CellFocus, RowFullFocus }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }

    public class GridOptionsView : ColumnViewOptionsView { }
    public class GridOptionsBehavior : ColumnViewOptionsBehavior { }
    public class GridOptionsSelection : ColumnViewOptionsSelection { }

    /// <summary>The grid view: a ColumnView with the grid's own events (row clicks, cell edits, menus, styles).</summary>
    public class GridScrollAnnotationInfo { public int RowHandle { get; set; } public Color Color { get; set; } }
    public class GridCustomScrollAnnotationsEventArgs : EventArgs { public List<GridScrollAnnotationInfo> Annotations { get; set; } }
    public class GridView : ColumnView
    {
        /// <summary>Whether row previews scroll by pixels (the stand-in scrolls by rows).</summary>
        protected virtual bool IsAllowPixelScrollingPreview => false;
        public event EventHandler<GridCustomScrollAnnotationsEventArgs> CustomScrollAnnotation;
        protected override DevExpress.XtraGrid.Views.Base.ViewInfo.ColumnViewInfo CreateViewInfo() => new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo { View = this };
        /// <summary>
        /// Does nothing in this stub, whereas DevExpress collapses every expanded master row.
        /// </summary>
        public void CollapseAllDetails() { }
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public object SourceRow { get; set; }
        public bool IsFirstRow => FocusedRowHandle == 0;
        public bool Editable => OptionsBehavior.Editable;
        public DataController DataController { get; } = new DataController();
        public GridView() { }
        public GridView(GridControl grid) : base(grid) { }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int IndicatorWidth { get; set; } = -1;
        public string GroupPanelText { get; set; }
        public string NewItemRowText { get; set; }
        public string PreviewFieldName { get; set; }
        public int PreviewLineCount { get; set; } = -1;
        public int PreviewIndent { get; set; } = -1;
        public int GroupRowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int FooterPanelHeight { get; set; } = -1;
        public int LevelIndent { get; set; } = -1;
        public int HorzScrollStep { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public Padding UserCellPadding { get; set; }
        public int FixedLineWidth { get; set; } = 2;
        public string ChildGridLevelName { get; set; }

        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event CustomRowCellEditEventHandler CustomRowCellEdit, CustomRowCellEditForEditing;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell, CustomDrawFooterCell, CustomDrawRowFooterCell;
        public event RowIndicatorCustomDrawEventHandler CustomDrawRowIndicator;
        public event CustomDrawEventHandler CustomDrawEmptyForeground, CustomDrawGroupPanel, CustomDrawFooter;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow, CustomDrawRowPreview;
        public event CalcPreviewTextEventHandler CalcPreviewText;
        public event RowHeightEventHandler CalcRowHeight;
        public event MasterRowCanExpandEventHandler MasterRowEmpty, MasterRowExpanded2;
        public event CustomMasterRowEventHandler MasterRowExpanded, MasterRowCollapsed, MasterRowGetChildList2;
        public event MasterRowGetChildListEventHandler MasterRowGetChildList;
        public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
        public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
        public event EditFormPreparedEventHandler EditFormPrepared;
        public event EditFormShowingEventHandler EditFormShowing;
        public event EditFormHiddenEventHandler EditFormHidden;
        public event ShowingPopupEditFormEventHandler ShowingPopupEditForm;
        public event RowObjectEventHandler GroupRowExpanded, GroupRowCollapsed;
        public event GroupFooterButtonClickEventHandler GroupFooterButtonClick;
        public event ContextItemClickEventHandler GroupHeaderContextButtonClick;
        public event EventHandler ColumnWidthChanged, TopRowChanged, LeftCoordChanged, HideCustomizationForm, ShowCustomizationForm, CustomizationFormSearch;
        public event CustomRowCellEventHandler CustomRowCellEditForEditing2;
        public event FilterPopupDateEventHandler FilterPopupDate;
        internal override void OnGridCellClick(DataGridViewCellEventArgs e, bool doubleClick)
        {
            var dgv = GridControl.InnerGrid;
            var col = e.ColumnIndex >= 0 && e.ColumnIndex < dgv.Columns.Count ? dgv.Columns[e.ColumnIndex].Tag as GridColumn : null;
            // CellValue is never set here, so click handlers read null, whereas DevExpress fills
            // it with the clicked cell's value; Clicks is 2 for a double click and 1 otherwise.
            var args = new RowCellClickEventArgs(DXMouseEventArgs.GetMouseArgs(GridControl, EventArgs.Empty), e.RowIndex, col) { Clicks = doubleClick ? 2 : 1 };
            if (e.RowIndex >= 0) { RowClick?.Invoke(this, new RowClickEventArgs(args, e.RowIndex)); RowCellClick?.Invoke(this, args); }
            base.OnGridCellClick(e, doubleClick);
        }
        public GridHitInfo CalcHitInfo(Point pt)
        {
            var dgv = GridControl?.InnerGrid;
            var info = new GridHitInfo { HitPoint = pt, View = this };
            if (dgv == null) return info;
            var h = dgv.HitTest(pt.X, pt.Y);
            info.RowHandle = h.RowIndex >= 0 ? h.RowIndex : GridControl.InvalidRowHandle;
            info.Column = h.ColumnIndex >= 0 && h.ColumnIndex < dgv.Columns.Count ? dgv.Columns[h.ColumnIndex].Tag as GridColumn : null;
            // Any other DataGridView hit type, including empty space and scroll bars, becomes
            // EmptyRow in this stub, whereas DevExpress tells apart areas such as group rows,
            // footers and the group panel.
            info.HitTest = h.Type == DataGridViewHitTestType.Cell ? GridHitTest.RowCell : h.Type == DataGridViewHitTestType.ColumnHeader ? GridHitTest.Column : h.Type == DataGridViewHitTestType.RowHeader ? GridHitTest.RowIndicator : GridHitTest.EmptyRow;
            return info;
        }
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        internal override DevExpress.XtraEditors.Repository.RepositoryItem CellEdit(int rowHandle, GridColumn column)
        {
            // CellValue of these arguments is left unset in this stub, unlike DevExpress, which
            // passes the cell's value to CustomRowCellEdit handlers.
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column?.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }
        /// <summary>
        /// The focused row's edit form in a dialog: the custom layout (OptionsEditForm.CustomEditFormLayout) in an
        /// EditFormContainer with a panel of Update and Cancel buttons; its bound editors show the row's values and put what the
        /// user gives into the row's fields, Update writes what they hold, Cancel puts the row back.
        /// </summary>
        public void ShowEditForm()
        {
            var layout = OptionsEditForm.CustomEditFormLayout;
            int handle = FocusedRowHandle;
            // With no CustomEditFormLayout, or no row at the focused handle, this returns without
            // showing anything, whereas DevExpress builds a default edit form from the view's
            // columns.
            if (layout == null || GetRow(handle) == null) return;
            var showing = new EditFormShowingEventArgs { RowHandle = handle };
            EditFormShowing?.Invoke(this, showing);
            if (!showing.Allow) return;
            var row = GetRow(handle) as System.Data.DataRowView;
            var before = row?.Row.ItemArray;
            using var form = new EditFormPopup { Text = OptionsEditForm.FormCaptionFormat, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(layout.Width, layout.Height + 40) };
            var panel = new DevExpress.XtraGrid.EditForm.Helpers.Controls.EditFormContainer { Dock = DockStyle.Fill };
            var buttons = new DevExpress.XtraEditors.PanelControl { Dock = DockStyle.Bottom, Height = 40 };
            var update = new DevExpress.XtraEditors.SimpleButton { Text = "Update", Location = new Point(8, 8) };
            var cancel = new DevExpress.XtraEditors.SimpleButton { Text = "Cancel", Location = new Point(98, 8) };
            // (the buttons end the form as the grid does, hiding it: what the form's own closing would ask is the grid's to answer)
            var result = DialogResult.Cancel;
            void Post(object editor, EventArgs e)
            {
                var edit = (DevExpress.XtraEditors.BaseEdit)editor;
                if (row != null && row.Row.Table.Columns.Contains(layout.GetBoundFieldName(edit)) && !Equals(row[layout.GetBoundFieldName(edit)], edit.EditValue ?? DBNull.Value))
                    row[layout.GetBoundFieldName(edit)] = edit.EditValue ?? DBNull.Value;
            }
            update.Click += (s, e) =>
            {
                foreach (var editor in layout.BoundEditors.OfType<DevExpress.XtraEditors.BaseEdit>())
                    Post(editor, e);
                result = DialogResult.OK; form.Ending = true; form.Hide();
            };
            cancel.Click += (s, e) => { form.Ending = true; form.Hide(); };
            buttons.Controls.Add(update);
            buttons.Controls.Add(cancel);
            layout.Dock = DockStyle.Fill;
            panel.Controls.Add(layout);
            panel.Controls.Add(buttons);
            form.Controls.Add(panel);
            foreach (var editor in layout.BoundEditors.OfType<DevExpress.XtraEditors.BaseEdit>())
                editor.EditValue = GetRowCellValue(handle, layout.GetBoundFieldName(editor));
            EditFormPrepared?.Invoke(this, new EditFormPreparedEventArgs { Panel = panel, RowHandle = handle });
            // (a value the user gives goes into the row at once, as the grid's bindings put it: the form's own checks read the row)
            foreach (var editor in layout.BoundEditors.OfType<DevExpress.XtraEditors.BaseEdit>())
                editor.EditValueChanged += Post;
            form.ShowDialog(GridControl?.FindForm());
            foreach (var editor in layout.BoundEditors.OfType<DevExpress.XtraEditors.BaseEdit>())
                editor.EditValueChanged -= Post;
            if (result != DialogResult.OK && row != null) row.Row.ItemArray = before;
            panel.Controls.Remove(layout);      // (the layout is shown again the next time)
            EditFormHidden?.Invoke(this, new EditFormHiddenEventArgs { Result = result });
            form.Ended();
            RefreshRow(handle);
        }
        /// <summary>
        /// This and the next five methods have empty bodies in this stub, whereas DevExpress hides
        /// or closes the edit form, shows the popup edit form, shows or hides the column
        /// customization form, or opens a column's filter popup.
        /// </summary>
        public void HideEditForm() { }
        public void CloseEditForm() { }
        public void ShowPopupEditForm() { }
        public void ShowColumnsCustomization() { }
        public void HideColumnsCustomization() { }
        public void ShowFilterPopup(GridColumn column) { }
        /// <summary>
        /// These two give an invalid handle and zero for every row in this stub, whereas DevExpress
        /// answers them from the group rows of the view.
        /// </summary>
        public int GetChildRowHandle(int rowHandle, int childIndex) => GridControl.InvalidRowHandle;
        public int GetChildRowCount(int rowHandle) => 0;
        /// <summary>
        /// Gives true for any valid handle in this stub, whereas DevExpress returns a
        /// RowVisibleState that tells whether the row is scrolled into view.
        /// </summary>
        public bool IsRowVisible(int rowHandle) => IsValidRowHandle(rowHandle);
        /// <summary>
        /// These group row queries give null for every row in this stub, whereas DevExpress returns
        /// the group's value, display text or summary value.
        /// </summary>
        public object GetGroupRowValue(int rowHandle) => null;
        public object GetGroupRowValue(int rowHandle, GridColumn column) => null;
        public string GetGroupRowDisplayText(int rowHandle) => null;
        public object GetGroupSummaryValue(int rowHandle, DevExpress.XtraGrid.GridGroupSummaryItem item) => null;
        /// <summary>
        /// Master-detail is not supported in this stub: SetMasterRowExpanded does nothing and
        /// GetDetailView gives null, whereas DevExpress expands the master row and returns its
        /// detail view.
        /// </summary>
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public BaseView GetDetailView(int rowHandle, int relationIndex) => null;
        public void ExpandAllGroups2() { }
        public void FocusInvalidRow() { }
        public void OptionsView_BestFit() { }

    }

    public enum ScrollVisibility { Auto, Never, Always }

    public class InitNewRowEventArgs : EventArgs { public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } }
    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class RowCellClickEventArgs : MouseEventArgs
    {
        public RowCellClickEventArgs(DXMouseEventArgs e, int rowHandle, GridColumn column) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object CellValue { get; set; }
        public bool Handled { get; set; }
        public new int Clicks { get; set; }

    }
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Handled { get; set; }
        public GridHitInfo HitInfo { get; set; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public class CustomRowCellEditEventArgs : EventArgs
    {
        public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, DevExpress.XtraEditors.Repository.RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public DevExpress.XtraEditors.Repository.RepositoryItem RepositoryItem { get; set; }
        public object CellValue { get; set; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
    public class CustomRowCellEventArgs : CustomRowCellEditEventArgs { public CustomRowCellEventArgs(int r, GridColumn c) : base(r, c, null) { } }
    public delegate void CustomRowCellEventHandler(object sender, CustomRowCellEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs() { }
        public GridMenuType MenuType { get; set; }
        public DevExpress.XtraGrid.Menu.GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; set; } = new GridHitInfo();
        public Point Point { get; set; }
        public bool Allow { get; set; } = true;
    }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class RowStyleEventArgs : EventArgs { public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; } public int RowHandle { get; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public bool HighPriority { get; set; } public GridRowCellState State { get; set; } }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs { public RowCellStyleEventArgs(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; } public int RowHandle { get; } public GridColumn Column { get; } public AppearanceObject Appearance { get; } = new AppearanceObject(); public object CellValue { get; set; } public GridRowCellState State { get; set; } }
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowIndicatorCustomDrawEventArgs : CustomDrawEventArgs { public int RowHandle { get; set; } public object Info { get; set; } }
    public delegate void RowIndicatorCustomDrawEventHandler(object sender, RowIndicatorCustomDrawEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : CustomDrawEventArgs { public GridColumn Column { get; set; } public object Info { get; set; } }
    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class RowObjectCustomDrawEventArgs : CustomDrawEventArgs { public int RowHandle { get; set; } public object Info { get; set; } }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);
    public class CalcPreviewTextEventArgs : EventArgs { public CalcPreviewTextEventArgs(int rowHandle, string text) { RowHandle = rowHandle; PreviewText = text; } public int RowHandle { get; } public int DataSourceRowIndex { get; set; } public object Row { get; set; } public string PreviewText { get; set; } }
    public delegate void CalcPreviewTextEventHandler(object sender, CalcPreviewTextEventArgs e);
    public class RowHeightEventArgs : EventArgs { public int RowHandle { get; set; } public int RowHeight { get; set; } }
    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
    public class MasterRowCanExpandEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationIndex { get; set; } public bool Allow { get; set; } = true; public bool IsEmpty { get; set; } }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);
    public class CustomMasterRowEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationIndex { get; set; } }
    public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);
    public class MasterRowGetChildListEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationIndex { get; set; } public System.Collections.IList ChildList { get; set; } }
    public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
    public class MasterRowGetRelationCountEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationCount { get; set; } }
    public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
    public class MasterRowGetRelationNameEventArgs : EventArgs { public int RowHandle { get; set; } public int RelationIndex { get; set; } public string RelationName { get; set; } }
    public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
    public class EditFormPreparedEventArgs : EventArgs { public Control Panel { get; set; } public Dictionary<GridColumn, Control> BindableControls { get; } = new Dictionary<GridColumn, Control>(); public int RowHandle { get; set; } public Control FocusField { get; set; } }
    public delegate void EditFormPreparedEventHandler(object sender, EditFormPreparedEventArgs e);
    public class EditFormShowingEventArgs : EventArgs { public int RowHandle { get; set; } public bool Allow { get; set; } = true; }
    public delegate void EditFormShowingEventHandler(object sender, EditFormShowingEventArgs e);
    public class EditFormHiddenEventArgs : EventArgs { public DialogResult Result { get; set; } }
    public delegate void EditFormHiddenEventHandler(object sender, EditFormHiddenEventArgs e);
    public class ShowingPopupEditFormEventArgs : EventArgs { public Form EditForm { get; set; }  public bool Allow { get; set; } = true; public int RowHandle { get; set; } }
    public delegate void ShowingPopupEditFormEventHandler(object sender, ShowingPopupEditFormEventArgs e);
    public class RowObjectEventArgs : EventArgs { public int RowHandle { get; set; } }
    public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
    public class GroupFooterButtonClickEventArgs : EventArgs { public int RowHandle { get; set; } public GridColumn Column { get; set; } }
    public delegate void GroupFooterButtonClickEventHandler(object sender, GroupFooterButtonClickEventArgs e);
    public class FilterPopupDateEventArgs : EventArgs { public GridColumn Column { get; set; } public List<object> List { get; } = new List<object>(); }
    public delegate void FilterPopupDateEventHandler(object sender, FilterPopupDateEventArgs e);
    public class FilterItem
    {
        public FilterItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
        public override string ToString() => Text;
    }
    public class FilterPopupListBoxEventArgs : EventArgs { public GridColumn Column { get; set; } public DevExpress.XtraEditors.Repository.RepositoryItemComboBox ComboBox { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox(); }
    public delegate void FilterPopupListBoxEventHandler(object sender, FilterPopupListBoxEventArgs e);
    public class FilterPopupCheckedListBoxEventArgs : EventArgs { public GridColumn Column { get; set; } public DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection CheckedComboBox { get; } = new DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection(); }
    public delegate void FilterPopupCheckedListBoxEventHandler(object sender, FilterPopupCheckedListBoxEventArgs e);
    /// <summary>
    /// Both AddFilter overloads ignore their arguments in this stub, whereas DevExpress adds the
    /// filter item to the Excel-style filter popup.
    /// </summary>
    public class FilterPopupExcelDataEventArgs : EventArgs { public GridColumn Column { get; set; } public Dictionary<object, string> Values { get; } = new Dictionary<object, string>(); public bool ExcludeNulls { get; set; } public void AddFilter(string text, string filterString, bool visible = true) { } public void AddFilter(string text, DevExpress.Data.Filtering.CriteriaOperator criteria, bool visible = true) { } }
    public delegate void FilterPopupExcelDataEventHandler(object sender, FilterPopupExcelDataEventArgs e);
    public class CustomScrollAnnotationsEventArgs : EventArgs { public List<object> Annotations { get; } = new List<object>(); }
    public delegate void CustomScrollAnnotationsEventHandler(object sender, CustomScrollAnnotationsEventArgs e);
    public class ContextButtonCustomizeEventArgs : EventArgs { public ContextItem Item { get; set; } public int RowHandle { get; set; } }
    public delegate void ContextButtonCustomizeEventHandler(object sender, ContextButtonCustomizeEventArgs e);
    /// <summary>The window of a row's edit form: the grid ends it (hidden, then closed without asking its own closing).</summary>
    class EditFormPopup : DevExpress.XtraEditors.XtraForm
    {
        internal bool Ending; bool closed;
        protected override void OnFormClosing(FormClosingEventArgs e) { if (!Ending) base.OnFormClosing(e); }
        protected override void OnFormClosed(FormClosedEventArgs e) { closed = true; base.OnFormClosed(e); }
        internal void Ended() { if (!closed) OnFormClosed(new FormClosedEventArgs(CloseReason.None)); }
    }
    public class EditFormUserControl : DevExpress.XtraEditors.XtraUserControl
    {
        readonly Dictionary<Control, string> bound = new();
        public void SetBoundFieldName(Control control, string fieldName) => bound[control] = fieldName;
        public string GetBoundFieldName(Control control) => bound.TryGetValue(control, out var f) ? f : null;
        /// <summary>The editors bound to the row's fields (the grid's edit form fills them and takes their values).</summary>
        internal IEnumerable<Control> BoundEditors => bound.Keys.ToList();
        public void SetBoundPropertyName(Control control, string propertyName) { }
    }

    public class GridHitInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo
    {
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public GridHitTest HitTest { get; set; }
        public GridView View { get; set; }
        public bool InRow => RowHandle != GridControl.InvalidRowHandle;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel;
        /// <summary>
        /// The group row, group panel, filter panel, footer and group column tests are always false
        /// in this stub, whereas DevExpress sets them from the area where the point falls.
        /// </summary>
        public bool InGroupRow => false;
        public bool InGroupPanel => false;
        public bool InFilterPanel => false;
        public bool InDataRow => InRow;
        public bool IsValid => true;
        public bool InFooter => false;
        public bool InGroupColumn => false;

    }
    public enum GridHitTest { None, ColumnButton, ColumnEdge, ColumnFilterButton, ColumnPanel, Column, ColumnSummary2, RowCell, RowIndicator, RowGroupButton, Row, RowPreview, RowDetail, RowDetailIndicator, EmptyRow, GroupPanel, GroupPanelColumn, Footer, RowFooter, CustomizationForm, FilterPanel, VScrollBar, HScrollBar, MasterTabPageHeader }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.ColumnViewInfo
    {
        /// <summary>
        /// Does nothing in this stub, whereas DevExpress recalculates the cell's appearance.
        /// </summary>
        public void UpdateCellAppearance(GridCellInfo cell) { }
        public GridRowInfoCollection RowsInfo { get; } = new GridRowInfoCollection();
        public List<GridColumnInfoArgs> ColumnsInfo { get; } = new List<GridColumnInfoArgs>();
        /// <summary>
        /// Gives null for every handle in this stub, unlike DevExpress, which returns the layout
        /// info of a row that is shown.
        /// </summary>
        public GridRowInfo GetGridRowInfo(int rowHandle) => null;
        /// <summary>The shown cell of a row and column: bounds, value and editor, from the DataGridView underneath.</summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            var view = View as DevExpress.XtraGrid.Views.Base.ColumnView;
            var dgv = view?.GridControl?.InnerGrid;
            if (dgv == null || column == null || rowHandle < 0 || rowHandle >= dgv.RowCount) return null;
            var ci = -1;
            for (int i = 0; i < dgv.Columns.Count; i++) if (dgv.Columns[i].Tag == column) ci = i;
            if (ci < 0) return null;
            var r = dgv.GetCellDisplayRectangle(ci, rowHandle, false);
            return new GridCellInfo { RowHandle = rowHandle, Column = column, Bounds = r, CellValueRect = r, CellValue = view.GetRowCellValue(rowHandle, column), Editor = column.ColumnEdit };
        }
        public GridCellInfo GetGridCellInfo(GridHitInfo hitInfo) => hitInfo == null || !hitInfo.InRow ? null : GetGridCellInfo(hitInfo.RowHandle, hitInfo.Column);

    }
    public class GridRowInfoCollection : List<GridRowInfo> { }
    public class GridRowInfo { public int RowHandle { get; set; } public Rectangle Bounds { get; set; } }
    public class GridDataRowInfo : GridRowInfo { }
    public class GridColumnInfoArgs { public GridColumn Column { get; set; } public Rectangle Bounds { get; set; } }
    public class GridCellInfo
    {
        public DevExpress.XtraEditors.Repository.RepositoryItem Editor { get; set; }
        public Rectangle CellValueRect { get; set; }
        public int RowHandle { get; set; }
        public GridColumn Column { get; set; }
        public Rectangle Bounds { get; set; }
        public object CellValue { get; set; }
        public GridRowCellState State { get; set; }
        public DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo ViewInfo { get; set; } = new DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo(null);
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

}

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    /// <summary>
    /// The constructor that takes a cache, a view info and bounds keeps only the cache; ViewInfo is
    /// always a new GridViewInfo and not the one passed in, unlike DevExpress.
    /// </summary>
    public class GridViewDrawArgs : EventArgs { public GridViewDrawArgs() { } public GridViewDrawArgs(DevExpress.Utils.Drawing.GraphicsCache cache, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo viewInfo, Rectangle bounds) { Cache = cache; } public DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo ViewInfo { get; } = new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo(); public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; } }
    public class GridPainter : ColumnViewPainter
    {
        public GridPainter(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { }
        public virtual DevExpress.XtraGrid.Views.Grid.GridView View => (DevExpress.XtraGrid.Views.Grid.GridView)base.View;
        /// <summary>
        /// Draws nothing in this stub, whereas the DevExpress painter draws the cell here.
        /// </summary>
        protected virtual void DrawRowCell(GridViewDrawArgs e, DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell) { }
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    public abstract class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }
        public virtual BaseView CreateView(GridControl grid) => null;
        public virtual BaseViewPainter CreatePainter(BaseView view) => new BaseViewPainter(view);
        public virtual object CreateViewInfo(BaseView view) => null;
        public virtual object CreateHitInfo(BaseView view) => null;
    }
    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public GridInfoRegistrator() { }
        public override string ViewName => "GridView";
        public override BaseView CreateView(GridControl grid) => new DevExpress.XtraGrid.Views.Grid.GridView(grid);
        public override BaseViewPainter CreatePainter(BaseView view) => new DevExpress.XtraGrid.Views.Grid.Drawing.GridPainter(view as DevExpress.XtraGrid.Views.Grid.GridView);
        public override object CreateViewInfo(BaseView view) => new DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo();
    }
}

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>
    /// Init and Show do nothing in this stub, so the menu never appears, whereas DevExpress builds
    /// the menu and shows it at the given point.
    /// </summary>
    public class GridViewMenu : DevExpress.Utils.Menu.DXPopupMenu { public GridViewMenu() { } public GridViewMenu(DevExpress.XtraGrid.Views.Grid.GridView view) { View = view; } public DevExpress.XtraGrid.Views.Grid.GridView View { get; } public void Init(object hitInfo) { } public void Show(Point pt) { } }
    public class GridViewColumnMenu : GridViewMenu { public GridViewColumnMenu(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { } public GridColumn Column { get; set; } }
    public class GridViewFooterMenu : GridViewMenu { public GridViewFooterMenu(DevExpress.XtraGrid.Views.Grid.GridView view) : base(view) { } }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class GridBand : Component
    {
        public GridBand() { }
        public string Name { get; set; }
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public int VisibleIndex { get; set; }
        public int Width { get; set; } = 75;
        public GridBandColumnCollection Columns { get; } = new GridBandColumnCollection();
        public GridBandCollection Children { get; } = new GridBandCollection();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.XtraGrid.Columns.FixedStyle Fixed { get; set; }
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public object Tag { get; set; }
    }
    public class OptionsBand { public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool ShowCaption { get; set; } = true; public bool FixedWidth { get; set; } }
    public class GridBandColumnCollection : List<BandedGridColumn> { public void AddRange(BandedGridColumn[] c) => base.AddRange(c); }
    public class GridBandCollection : List<GridBand> { public void AddRange(GridBand[] b) => base.AddRange(b); public GridBand AddBand(string caption) { var b = new GridBand { Caption = caption }; Add(b); return b; } }
    public class BandedGridColumn : GridColumn { public GridBand OwnerBand { get; set; } public int RowIndex { get; set; } public int ColVIndex { get; set; } public bool AutoFillDown { get; set; } }
    public class BandedGridView : DevExpress.XtraGrid.Views.Grid.GridView
    {
        public BandedGridView() { }
        public BandedGridView(GridControl grid) : base(grid) { }
        public GridBandCollection Bands { get; } = new GridBandCollection();
        public override GridColumn CreateColumn() => new BandedGridColumn();
        public int BandPanelRowHeight { get; set; } = -1;

    }
    public class BandedGridOptionsView { }
    public class AdvBandedGridView : BandedGridView { public AdvBandedGridView() { } public AdvBandedGridView(GridControl grid) : base(grid) { } }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }
    public enum LayoutCardArrangeRule { ShowWholeCards, AllowPartialCards }
    public class LayoutViewField : DevExpress.XtraLayout.LayoutControlItem { public LayoutViewColumn Column { get; set; } }
    public class LayoutViewCard : DevExpress.XtraLayout.LayoutControlGroup { }
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl grid) : base(grid) { }
        public override GridColumn CreateColumn() => new LayoutViewColumn();
        public LayoutViewCard TemplateCard { get; set; } = new LayoutViewCard();
        public Size CardMinSize { get; set; }
        public string CardCaptionFormat { get; set; }
        public int CardHorzInterval { get; set; }
        public int CardVertInterval { get; set; }
        public List<DevExpress.XtraLayout.BaseLayoutItem> Items { get; } = new List<DevExpress.XtraLayout.BaseLayoutItem>();
        public LayoutViewOptionsCarouselMode OptionsCarouselMode { get; } = new LayoutViewOptionsCarouselMode();
        public LayoutViewOptionsItemText OptionsItemText { get; } = new LayoutViewOptionsItemText();
        public LayoutViewOptionsSingleRecordMode OptionsSingleRecordMode { get; } = new LayoutViewOptionsSingleRecordMode();
        public LayoutViewOptionsMultiRecordMode OptionsMultiRecordMode { get; } = new LayoutViewOptionsMultiRecordMode();
        public LayoutViewOptionsHeaderPanel OptionsHeaderPanel { get; } = new LayoutViewOptionsHeaderPanel();
        public event EventHandler<EventArgs> CustomCardCaptionImage2;
        public event DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler FieldValueClick2;
    }
    public class LayoutViewOptionsCarouselMode { public int CardCount { get; set; } }
    public class LayoutViewOptionsItemText { public int TextToControlDistance { get; set; }  }
    public class LayoutViewOptionsSingleRecordMode { public bool StretchCardToViewHeight { get; set; } public bool StretchCardToViewWidth { get; set; }  }
    public class LayoutViewOptionsMultiRecordMode { public bool StretchCardToViewHeight { get; set; } public bool StretchCardToViewWidth { get; set; } public int MaxCardColumns { get; set; } public int MaxCardRows { get; set; } }
    public class LayoutViewOptionsHeaderPanel { public bool ShowCarouselModeButton { get; set; } = true; public bool ShowColumnModeButton { get; set; } = true; public bool ShowCustomizeButton { get; set; } = true; public bool ShowMultiColumnModeButton { get; set; } = true; public bool ShowMultiRowModeButton { get; set; } = true; public bool ShowPanButton { get; set; } = true; public bool ShowRowModeButton { get; set; } = true; public bool ShowSingleModeButton { get; set; } = true; public bool EnableCarouselModeButton { get; set; } = true; }
}

namespace DevExpress.XtraGrid.Views.Card
{
    public class CardView : ColumnView
    {
        public CardView() { }
        public CardView(GridControl grid) : base(grid) { }
        public string CardCaptionFormat { get; set; }
        public int CardWidth { get; set; } = 200;
        public int CardInterval { get; set; }
        public int MaximumCardColumns { get; set; } = -1;
        public int MaximumCardRows { get; set; } = -1;

    }
}

namespace DevExpress.XtraGrid.Views.Tile
{

    public class TileViewItemElement
    {
        public GridColumn Column { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public string ImageUri { get; set; }

        public DevExpress.XtraEditors.TileItemContentAlignment TextAlignment { get; set; }
        public DevExpress.XtraEditors.TileItemContentAlignment ImageAlignment { get; set; }
        public Point TextLocation { get; set; }
        public Point ImageLocation { get; set; }
        public Size ImageSize { get; set; }
        public DevExpress.XtraEditors.TileItemImageScaleMode ImageScaleMode { get; set; }
        public DevExpress.XtraEditors.TileItemElementImageOptions ImageOptions { get; } = new DevExpress.XtraEditors.TileItemElementImageOptions();
        public DevExpress.XtraEditors.TileItemAppearances Appearance { get; } = new DevExpress.XtraEditors.TileItemAppearances();
        public string Name { get; set; }

        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public DevExpress.XtraEditors.TileItemElement AnchorElement { get; set; }
        public DevExpress.Utils.AnchorAlignment AnchorAlignment { get; set; }
        public Point AnchorOffset { get; set; }
        public int AnchorIndent { get; set; }

        public bool StretchHorizontal { get; set; }
        public bool StretchVertical { get; set; }
        public int MaxWidth { get; set; }
    }
    public class TileViewElementCollection : List<TileViewItemElement> { public TileViewItemElement Add(TileViewItemElement e) { base.Add(e); return e; } public void AddRange(TileViewItemElement[] e) => base.AddRange(e); }
    public class TileViewItem { public TileViewItemElement this[string name] => Elements.FirstOrDefault(e => e.Name == name || e.Column?.FieldName == name); public TileViewElementCollection Elements { get; } = new TileViewElementCollection(); public int RowHandle { get; set; } public bool Checked { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public class TileViewOptionsTiles
    {
        public HighlightFocusedTileStyle HighlightFocusedTileStyle { get; set; }
        public DevExpress.Utils.VertAlignment VerticalContentAlignment { get; set; }
        public Size ItemSize { get; set; } = new Size(248, 124);
        public Padding Padding { get; set; }
        public Padding ItemPadding { get; set; }
        public int IndentBetweenItems { get; set; }
        public int IndentBetweenGroups { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public Orientation Orientation { get; set; }
        public bool ShowGroupText { get; set; } = true;

        public bool HighlightFocusedTileOnGridLoad { get; set; }
        public DevExpress.XtraGrid.Views.Tile.TileViewLayoutMode LayoutMode { get; set; }
        public int GroupTextPadding { get; set; }

        public TileItemSizeMode ItemSizeMode { get; set; }
        public DefaultBoolean AllowItemHover { get; set; }
        public DevExpress.XtraEditors.TileItemBorderVisibility ItemBorderVisibility { get; set; }

        public bool StretchItems { get; set; }

    }

    public enum TileItemSizeMode { Default, Fixed, Auto }
    public enum TileViewLayoutMode { Default, List, Kanban }
    public enum TileViewItemAutoHeight { }
    public class TileViewOptionsKanban { public KanbanGroupCollection Groups { get; } = new KanbanGroupCollection();  public DefaultBoolean ShowGroupBackground { get; set; } public KanbanGroupLayout GroupLayout { get; set; }   public KanbanGroupFooterButton GroupFooterButton { get; } = new KanbanGroupFooterButton();  public DevExpress.Utils.ContextItemCollection GroupHeaderContextButtons { get; } = new DevExpress.Utils.ContextItemCollection(); }
    /// <summary>The kanban groups; an added group is shown by the view (Changed).</summary>
    public class KanbanGroupCollection : List<KanbanGroup> { internal Action Changed; public new void Add(KanbanGroup group) { base.Add(group); Changed?.Invoke(); } }
    public class KanbanGroupFooterButton { public DefaultBoolean Visible { get; set; } public string Text { get; set; } }
    public enum KanbanGroupLayout { Default, Fixed, Auto, All }
    public class KanbanGroup { public KanbanGroup() { } public KanbanGroup(object value) { GroupValue = value; } public object GroupValue { get; set; } public string Caption { get; set; } public bool Visible { get; set; } = true; public DevExpress.Utils.ContextItemCollection ContextButtons { get; } = new DevExpress.Utils.ContextItemCollection(); public object Tag { get; set; } public string Name { get; set; } }
    public class TileViewItemCustomizeEventArgs : EventArgs { public TileViewItem Item { get; set; } = new TileViewItem(); public int RowHandle { get; set; } }
    public delegate void TileViewItemCustomizeEventHandler(object sender, TileViewItemCustomizeEventArgs e);
    public class TileViewItemClickEventArgs : EventArgs { public TileViewItem Item { get; set; } = new TileViewItem(); }
    public delegate void TileViewItemClickEventHandler(object sender, TileViewItemClickEventArgs e);
    public class TileViewColumns { public GridColumn GroupColumn { get; set; } public GridColumn CheckedColumn { get; set; } public GridColumn BackgroundImageColumn { get; set; } public GridColumn EnabledColumn { get; set; } }
    public enum TileViewEditingMode { Default, Inplace, EditForm, None }
    public class TileViewOptionsBehavior : DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior { public new TileViewEditingMode EditingMode { get; set; } public bool AllowSmoothScrolling { get; set; } }
    public class TileView : ColumnView
    {
        public new TileViewOptionsBehavior OptionsBehavior => (TileViewOptionsBehavior)base.OptionsBehavior;
        protected override DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior CreateOptionsBehavior() => new TileViewOptionsBehavior();
        public event DevExpress.XtraGrid.Views.Grid.ShowingPopupEditFormEventHandler ShowingPopupEditForm;
        public event DevExpress.XtraGrid.Views.Grid.EditFormPreparedEventHandler EditFormPrepared;
        public DevExpress.Utils.Html.HtmlTemplate TileHtmlTemplate { get; } = new DevExpress.Utils.Html.HtmlTemplate();
        /// <summary>
        /// Does nothing in this stub, unlike DevExpress, which opens the edit form for the focused
        /// tile.
        /// </summary>
        public void ShowEditForm() { }
        public TileView() { OptionsKanban.Groups.Changed = () => { if (GridControl?.IsHandleCreated == true) GridControl.BeginInvoke((Action)ShowGroups); }; }
        public TileView(GridControl grid) : this() { GridControl = grid; }
        Panel groupBar;
        /// <summary>The kanban groups (OptionsKanban.Groups) stand above the tiles, a line each: the group's caption and the
        /// count of its tiles (their group column's value is the group's), its header buttons and the footer button; a
        /// button raises GroupHeaderContextButtonClick or GroupFooterButtonClick with the group.</summary>
        internal void ShowGroups()
        {
            var gc = GridControl;
            // Kanban groups appear here as a bar of caption lines with buttons, docked above the
            // view and 30 pixels high per visible group, rather than as the columns of tiles that
            // DevExpress draws; a group's count is the number of rows whose group column value
            // equals its GroupValue.
            var groups = OptionsKanban.Groups.Where(g => g.Visible).ToList();
            if (gc == null || gc.MainView != this || groupBar == null && groups.Count == 0) return;
            if (groupBar == null) { groupBar = new Panel { Dock = DockStyle.Top }; gc.Controls.Add(groupBar); }
            groupBar.SuspendLayout();
            foreach (var c in groupBar.Controls.Cast<Control>().ToList()) c.Dispose();
            foreach (var g in Enumerable.Reverse(groups))     // (lines docked to the top: the one added last stands first)
            {
                var line = new Panel { Dock = DockStyle.Top, Height = 30, Padding = new Padding(4, 3, 4, 3) };
                int count = ColumnSet.GroupColumn == null ? 0 : Enumerable.Range(0, RowCount).Count(h => Equals(GetRowCellValue(h, ColumnSet.GroupColumn), g.GroupValue));
                line.Controls.Add(new Label { Text = $"{g.Caption} ({count})", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, Font = new Font(gc.Font, FontStyle.Bold) });
                void AddButton(string text, Action click) { var b = new Button { Text = text, AutoSize = true, Dock = DockStyle.Right }; b.Click += (s, e) => click(); line.Controls.Add(b); }
                foreach (var item in OptionsKanban.GroupHeaderContextButtons)
                    AddButton(item.Caption ?? item.ToolTip ?? item.Name, () => GroupHeaderContextButtonClick?.Invoke(this, new ContextItemClickEventArgs { Item = item, KanbanGroup = g, GroupValue = g.GroupValue }));
                if (OptionsKanban.GroupFooterButton.Visible == DefaultBoolean.True)
                    AddButton(OptionsKanban.GroupFooterButton.Text, () => GroupFooterButtonClick?.Invoke(this, new TileViewGroupFooterButtonClickEventArgs { Group = g, GroupValue = g.GroupValue }));
                groupBar.Controls.Add(line);
            }
            groupBar.Height = 30 * groups.Count;
            groupBar.ResumeLayout();
        }
        public override void RefreshData() { base.RefreshData(); ShowGroups(); }
        public TileViewOptionsTiles OptionsTiles { get; } = new TileViewOptionsTiles();
        public TileViewOptionsKanban OptionsKanban { get; } = new TileViewOptionsKanban();
        public TileViewElementCollection TileTemplate { get; } = new TileViewElementCollection();
        public TileViewColumns ColumnSet { get; } = new TileViewColumns();
        /// <summary>A tile shows the columns of its tile template, or else the fields its HTML template shows as text (${Field} outside
        /// tags and sub-templates), or else the visible columns.</summary>
        internal override List<GridColumn> ShownColumns
        {
            get
            {
                var shown = TileTemplate.Select(e => e.Column).Where(c => c != null).Distinct().ToList();
                if (shown.Count == 0 && !string.IsNullOrEmpty(TileHtmlTemplate.Template))
                {
                    var text = System.Text.RegularExpressions.Regex.Replace(System.Text.RegularExpressions.Regex.Replace(TileHtmlTemplate.Template, @"<template[\s\S]*?</template>", ""), "<[^>]*>", "");
                    shown = System.Text.RegularExpressions.Regex.Matches(text, @"\$\{(\w+)\}").Cast<System.Text.RegularExpressions.Match>().Select(m => Columns.ColumnByFieldName(m.Groups[1].Value)).Where(c => c != null).Distinct().ToList();
                }
                return shown.Count > 0 ? shown : base.ShownColumns;
            }
        }

        public event TileViewItemCustomizeEventHandler ItemCustomize;
        public new event TileViewContextButtonCustomizeEventHandler ContextButtonCustomize;
        public event TileViewItemClickEventHandler ItemClick, ItemDoubleClick, ItemRightClick;
        public event EventHandler<EventArgs> GroupHeaderContextButtonCustomize2;
        public event DevExpress.Utils.ContextItemClickEventHandler GroupHeaderContextButtonClick;
        public event EventHandler GroupFooterButtonClick2;
        public event TileViewGroupFooterButtonClickEventHandler GroupFooterButtonClick;
        public event TileViewCustomItemTemplateEventHandler CustomItemTemplate;
        public event TileViewHtmlElementMouseEventHandler HtmlElementMouseClick;
        internal override void OnGridCellClick(DataGridViewCellEventArgs e, bool doubleClick)
        {
            // The item holds only the row handle and no elements, and ItemRightClick is not raised
            // from here, whereas DevExpress passes the tile that was clicked.
            var args = new TileViewItemClickEventArgs { Item = new TileViewItem { RowHandle = e.RowIndex } };
            if (doubleClick) ItemDoubleClick?.Invoke(this, args); else ItemClick?.Invoke(this, args);
            base.OnGridCellClick(e, doubleClick);
        }
    }

    public class TileViewContextButtonCustomizeEventArgs : EventArgs { public ContextItem Item { get; set; } public int RowHandle { get; set; } public object GroupValue { get; set; } }
    public delegate void TileViewContextButtonCustomizeEventHandler(object sender, TileViewContextButtonCustomizeEventArgs e);
    public class TileViewGroupFooterButtonClickEventArgs : EventArgs { public object GroupValue { get; set; } public KanbanGroup Group { get; set; } }
    public delegate void TileViewGroupFooterButtonClickEventHandler(object sender, TileViewGroupFooterButtonClickEventArgs e);
    public class TileViewCustomItemTemplateEventArgs : EventArgs { public int RowHandle { get; set; } public object Template { get; set; } public TileViewItemTemplateCollection Templates { get; } = new TileViewItemTemplateCollection(); }
    /// <summary>A named tile template (the stand-in's tiles show the row's text, so only the name is kept).</summary>
    public class TileViewItemTemplate { public string Name { get; set; } public object Elements { get; set; } }
    public class TileViewItemTemplateCollection : List<TileViewItemTemplate>
    {
        /// <summary>The template of that name, or null.</summary>
        public TileViewItemTemplate this[string name] => this.FirstOrDefault(t => t.Name == name);
    }
    public delegate void TileViewCustomItemTemplateEventHandler(object sender, TileViewCustomItemTemplateEventArgs e);
    public class TileViewHtmlElementMouseEventArgs : EventArgs { public int RowHandle { get; set; } public string ElementId { get; set; } }
    public delegate void TileViewHtmlElementMouseEventHandler(object sender, TileViewHtmlElementMouseEventArgs e);
}

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public enum WinExplorerViewStyle { Default, ExtraLarge, Large, Medium, Small, Tiles, List, Content }
    public class WinExplorerViewColumns { public GridColumn TextColumn { get; set; } public GridColumn DescriptionColumn { get; set; } public GridColumn ExtraLargeImageColumn { get; set; } public GridColumn LargeImageColumn { get; set; } public GridColumn MediumImageColumn { get; set; } public GridColumn SmallImageColumn { get; set; } public GridColumn CheckBoxColumn { get; set; } public GridColumn GroupColumn { get; set; } }
    public class WinExplorerViewItemDoubleClickEventArgs : EventArgs { public WinExplorerViewItemDoubleClickEventArgs(int rowHandle) { ItemInfo = new WinExplorerItemViewInfo { RowHandle = rowHandle }; } public WinExplorerItemViewInfo ItemInfo { get; } public MouseEventArgs MouseInfo { get; set; } }
    public class WinExplorerItemViewInfo { public int RowHandle { get; set; } public WinExplorerRowInfo Row { get; set; } = new WinExplorerRowInfo(); }
    public delegate void WinExplorerViewItemDoubleClickEventHandler(object sender, WinExplorerViewItemDoubleClickEventArgs e);
    public class WinExplorerViewOptionsView { public WinExplorerViewStyle Style { get; set; } public bool ShowCheckBoxes { get; set; } public bool ShowExpandCollapseButtons { get; set; } public bool ShowViewCaption { get; set; } public bool DrawCheckedItemsAsSelected { get; set; } }
    public class WinExplorerView : ColumnView
    {
        public WinExplorerView() { }
        public WinExplorerView(GridControl grid) : base(grid) { }
        public WinExplorerViewColumns ColumnSet { get; } = new WinExplorerViewColumns();
        public new WinExplorerViewOptionsView OptionsView { get; } = new WinExplorerViewOptionsView();
        public WinExplorerViewOptionsViewStyles OptionsViewStyles { get; } = new WinExplorerViewOptionsViewStyles();
        public event WinExplorerViewItemDoubleClickEventHandler ItemDoubleClick;
        internal override void OnGridCellClick(DataGridViewCellEventArgs e, bool doubleClick)
        {
            if (doubleClick) ItemDoubleClick?.Invoke(this, new WinExplorerViewItemDoubleClickEventArgs(e.RowIndex));
            base.OnGridCellClick(e, doubleClick);
        }
    }
    public class WinExplorerViewOptionsViewStyles { public WinExplorerViewStyleOptions Tiles { get; } = new WinExplorerViewStyleOptions(); public WinExplorerViewStyleOptions Large { get; } = new WinExplorerViewStyleOptions(); public WinExplorerViewStyleOptions Medium { get; } = new WinExplorerViewStyleOptions(); public WinExplorerViewStyleOptions List { get; } = new WinExplorerViewStyleOptions(); }
    public class WinExplorerViewStyleOptions { public Size ImageSize { get; set; } public int ItemWidth { get; set; } public DefaultBoolean ShowDescription { get; set; } public int ImageToTextIndent { get; set; } public Padding ItemPadding { get; set; } }
}
