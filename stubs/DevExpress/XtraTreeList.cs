// Stand-in for DevExpress (v24.2 API): DevExpress.XtraTreeList. The TreeList is a WinForms TreeView underneath: its
// nodes come from the DataSource (KeyFieldName/ParentFieldName) or are appended from code; a node shows the values
// of the visible columns, under their captions (OptionsView.ShowColumns); the focused node follows the user's pick.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Imitates the DevExpress TreeList on a WinForms TreeView, which is rebuilt from the
    /// TreeListNode objects after loads, appends, deletes and similar changes. While column headers
    /// show, the TreeView's text is owner-drawn cell by cell under a header strip, and a clicked
    /// cell gets an in-place editor placed from the same column layout. DevExpress paints and edits
    /// its own grid of cells. Many options, events and methods here are stored only, never raised,
    /// or empty.
    /// </summary>
    public enum FilterPopupMode { Default, List, CheckedList, Excel }
    public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }
    public enum NodeCheckBoxStyle { Default, Check, Radio }
    public enum FilterMode { Default, Standard, Extended, Smart, ParentBranch, EntireBranch, Matches }
    public enum TreeListMenuType { User, Column, Node, Summary }
    public enum ColumnFilterMode { Value, DisplayText }

    /// <summary>
    /// Only ShowColumns, ShowCheckBoxes and AutoWidth change what this stub shows; the other view
    /// options are stored and ignored, while DevExpress applies each of them.
    /// </summary>
    public class TreeListOptionsView
    {

        public TreeListBestFitMode BestFitMode { get; set; }

        public DevExpress.Utils.DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowSummaryFooter { get; set; }
        public bool ShowAutoFilterRow { get; set; }

        public DevExpress.XtraTreeList.ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool ShowPreview { get; set; }

        public DefaultBoolean ShowTreeLines { get; set; }
        public bool ShowFirstLines { get; set; } = true;

        public bool AutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        public TreeListBestFitNodes BestFitNodes { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public NodeCheckBoxStyle CheckBoxStyle { get; set; }

        public NodeCheckBoxStyle RootCheckBoxStyle { get; set; }
        public bool ShowCaption { get; set; }
        public bool ShowRowFooterSummary { get; set; }

        public bool ShowIndentAsRowStyle { get; set; }

        public DefaultBoolean ShowHierarchyIndentationLines { get; set; }
        public bool AllowGlyphSkinning { get; set; }

        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceFocusedCell { get; set; } = true;

        public LineStyle TreeLineStyle { get; set; }
        public bool AutoCalcPreviewLineCount { get; set; }
    }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum DrawFocusRectStyle { None, RowFocus, CellFocus, RowFullFocus }
    public enum TreeListBestFitNodes { Visible, All, Display }
    public enum TreeListGridLines { }
    public enum LineStyle { None, Percent50, Dark, Light, Wide, Large, Solid }
    /// <summary>
    /// Of these options, only Editable, ReadOnly, AutoPopulateColumns and CloseEditorOnLostFocus
    /// are read here. EditorShowMode, AllowRecursiveNodeChecking and PopulateServiceColumns change
    /// nothing; in DevExpress they choose when editors open, carry a check to child nodes and add
    /// the key and parent columns.
    /// </summary>
    public class TreeListOptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } public bool EnableFiltering { get; set; } public bool PopulateServiceColumns { get; set; } public bool AutoPopulateColumns { get; set; } = true; public bool ImmediateEditor { get; set; } = true; public bool AllowIncrementalSearch { get; set; } public bool AllowExpandOnDblClick { get; set; } = true; public bool AllowRecursiveNodeChecking { get; set; } public bool AutoChangeParent { get; set; } = true; public bool KeepSelectedOnClick { get; set; } = true; public bool ExpandNodesOnIncrementalSearch { get; set; } public bool ExpandNodesOnFiltering { get; set; }  public DefaultBoolean AllowPixelScrolling { get; set; } public bool AllowIndeterminateCheckState { get; set; } public bool CloseEditorOnLostFocus { get; set; } = true; public bool ShowToolTips { get; set; } = true;  public bool AllowCopyToClipboard { get; set; } = true; public bool SmartMouseHover { get; set; } = true; public bool AutoNodeHeight { get; set; } = true; public bool EnterMovesNextColumn { get; set; } public bool AllowQuickHideColumns { get; set; } = true; public bool AutoSelectAllInEditor { get; set; } = true;  public DevExpress.XtraTreeList.TreeListEditorShowMode EditorShowMode { get; set; } }
    public enum TreeListEditorShowMode { Default, MouseDown, MouseUp, Click, MouseDownFocused, DoubleClick }
    public class TreeListOptionsSelection { public bool MultiSelect { get; set; } public bool EnableAppearanceFocusedCell { get; set; } = true; public bool EnableAppearanceFocusedRow { get; set; } = true; public bool InvertSelection { get; set; } public bool UseIndicatorForSelection { get; set; } public TreeListMultiSelectMode MultiSelectMode { get; set; } public bool SelectNodesOnRightClick { get; set; }  public DefaultBoolean EnableAppearanceHotTrackedRow { get; set; } }
    public enum TreeListMultiSelectMode { RowSelect, CellSelect }
    /// <summary>
    /// This stub has no find panel, filtering, column customization, menus, printing or layout
    /// saving, so the values of these option classes change nothing.
    /// </summary>
    public class TreeListOptionsFind { public bool AlwaysVisible { get; set; } public bool AllowFindPanel { get; set; } = true; public string FindNullPrompt { get; set; } public string FindFilterColumns { get; set; } = "*"; public bool ShowCloseButton { get; set; } = true; public bool ShowFindButton { get; set; } = true; public bool ShowClearButton { get; set; } = true; public bool HighlightFindResults { get; set; } = true; public int FindDelay { get; set; } = 1000; public DevExpress.XtraEditors.FindMode FindMode { get; set; }  public DevExpress.Data.Filtering.Helpers.ClauseType Condition { get; set; } public bool ClearFindOnClose { get; set; } = true; }
    public class TreeListOptionsFilter { public bool AllowFilterEditor { get; set; } = true; public bool AllowColumnMRUFilterList { get; set; } = true; public bool AllowMRUFilterList { get; set; } = true; public FilterPopupMode ColumnFilterPopupMode { get; set; } public FilterMode FilterMode { get; set; } public bool ShowAllValuesInFilterPopup { get; set; } public bool ShowAllValuesInCheckedFilterPopup { get; set; } = true; public DefaultBoolean ExpandNodesOnFiltering { get; set; } public DevExpress.Utils.DefaultBoolean AllowAutoFilterConditionChange { get; set; } }
    public class TreeListOptionsCustomization { public bool AllowColumnMoving { get; set; } = true; public bool AllowColumnResizing { get; set; } = true; public bool AllowFilter { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowQuickHideColumns { get; set; } = true; public bool AllowBandMoving { get; set; } = true; public bool AllowBandResizing { get; set; } = true; public bool AllowChangeColumnParent { get; set; } public bool AllowChangeBandParent { get; set; } public bool ShowBandsInCustomizationForm { get; set; } = true;  }
    public class TreeListOptionsMenu { public bool EnableColumnMenu { get; set; } = true; public bool EnableFooterMenu { get; set; } = true; public bool EnableNodeMenu { get; set; } = true; public bool ShowAutoFilterRowItem { get; set; } = true; public bool ShowExpandCollapseItems { get; set; } = true; public bool ShowConditionalFormattingItem { get; set; } }
    public class TreeListOptionsPrint { public bool PrintTree { get; set; } = true; public bool PrintPreview { get; set; } public bool PrintHorzLines { get; set; } = true; public bool PrintVertLines { get; set; } = true; public bool PrintFilledTreeIndent { get; set; } public bool PrintTreeButtons { get; set; } = true; public bool PrintAllNodes { get; set; } public bool AutoWidth { get; set; } = true; public bool UsePrintStyles { get; set; } = true; public bool PrintPageHeader { get; set; } = true; public bool PrintReportFooter { get; set; } = true; }
    public class TreeListOptionsLayout { public bool StoreAppearance { get; set; } public bool AddNewColumns { get; set; } = true; public bool RemoveOldColumns { get; set; } = true; public bool StoreAllOptions { get; set; } }
    public class TreeListOptionsNavigation { public bool AutoFocusNewNode { get; set; } public bool AutoMoveRowFocus { get; set; } public bool EnterMovesNextColumn { get; set; } public bool UseTabKey { get; set; } = true; public bool MoveOnEdit { get; set; } = true; }
    public class TreeListAppearanceCollection : DevExpress.XtraGrid.Views.Base.ViewAppearances { }

    /// <summary>A tree of nodes over a WinForms TreeView.</summary>
    public class TreeList : UserControl, DevExpress.XtraPrinting.IPrintableLines, ISupportInitialize
    {
        public event AfterDropNodeEventHandler AfterDropNode;
        public object GetRow(int nodeId) => FindNodeByID(nodeId)?.Data;
        internal readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, FullRowSelect = true };
        object dataSource; bool filling; TreeListNode focused;
        public TreeList() { Columns = new TreeListColumnCollection(this); Nodes = new TreeListNodes(this, null); headers = new ColumnHeaders(this); Controls.Add(tree); Controls.Add(headers); tree.DrawNode += DrawNodeCells; tree.Resize += (s, e) => ShowHeaders(); tree.AfterSelect += (s, e) => { if (headers.Visible) tree.Invalidate(); if (!filling) SetFocused(e.Node?.Tag as TreeListNode); }; tree.AfterCheck += (s, e) => { if (!filling && e.Node?.Tag is TreeListNode n) { n.checkState = e.Node.Checked ? CheckState.Checked : CheckState.Unchecked; AfterCheckNode?.Invoke(this, new NodeEventArgs(n)); } }; tree.NodeMouseDoubleClick += (s, e) => OnDoubleClick(e); tree.KeyDown += (s, e) => { OnKeyDown(e); if (!e.Handled && e.KeyCode == Keys.Space && focused != null && FocusedColumn != null && CellEdit(focused, FocusedColumn) is RepositoryItemCheckEdit) { e.Handled = true; ShowEditor(); } }; tree.MouseDown += (s, e) => OnMouseDown(e); tree.Click += (s, e) => OnClick(e); tree.MouseUp += (s, e) => { if (e.Button == MouseButtons.Left) ClickCell(e.Location); };
            // (a node the user or the code opens or closes asks BeforeExpand / BeforeCollapse first, and keeps its state for a reload)
            tree.BeforeExpand += (s, e) => { if (filling || !(e.Node?.Tag is TreeListNode n)) return; var a = new BeforeExpandEventArgs(n); BeforeExpand?.Invoke(this, a); e.Cancel = !a.CanExpand; if (e.Cancel) n.expanded = false; };
            tree.BeforeCollapse += (s, e) => { if (filling || !(e.Node?.Tag is TreeListNode n)) return; var a = new BeforeCollapseEventArgs(n); BeforeCollapse?.Invoke(this, a); e.Cancel = !a.CanCollapse; if (e.Cancel) n.expanded = true; };
            tree.AfterExpand += (s, e) => { if (!filling && e.Node?.Tag is TreeListNode n) { n.expanded = true; AfterExpand?.Invoke(this, new NodeEventArgs(n)); } };
            tree.AfterCollapse += (s, e) => { if (!filling && e.Node?.Tag is TreeListNode n) { n.expanded = false; AfterCollapse?.Invoke(this, new NodeEventArgs(n)); } }; }
        public TreeListColumnCollection Columns { get; }
        public TreeListNodes Nodes { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public object DataSource { get => dataSource; set { if (dataSource is IBindingList old) old.ListChanged -= DataSourceReset; dataSource = value; if (value is IBindingList list) list.ListChanged += DataSourceReset; if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns) PopulateColumns(); LoadFromDataSource(); DataSourceChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>A list whose content is replaced (a BindingSource given its data after the tree was bound to it), or that gets
        /// or loses a row, is loaded again; a row that changes is drawn again.</summary>
        void DataSourceReset(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged) { var row = e.NewIndex >= 0 && e.NewIndex < ((IList)sender).Count ? ((IList)sender)[e.NewIndex] : null; var n = GetNodeList().FirstOrDefault(x => ReferenceEquals(x.Data, row)); if (n != null) RefreshNode(n); }
            else if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.ItemMoved) LoadFromDataSource();
        }
        public string DataMember { get; set; }
        public string KeyFieldName { get; set; } = "ID";
        public string ParentFieldName { get; set; } = "ParentID";
        /// <summary>
        /// PreviewFieldName, ImageIndexFieldName, CheckBoxFieldName, the image lists, RowHeight and
        /// TreeLevelWidth are not applied here. DevExpress uses them to show previews and images,
        /// bind check states, size rows and indent levels.
        /// </summary>
        public string PreviewFieldName { get; set; }
        public string ImageIndexFieldName { get; set; }
        public string CheckBoxFieldName { get; set; }
        public object RootValue { get; set; }
        public object StateImageList { get; set; }
        public object SelectImageList { get; set; }
        public object ColumnsImageList { get; set; }
        public int RowHeight { get; set; } = -1;
        public int TreeLevelWidth { get; set; } = 18;
        public string Caption { get; set; }
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsCustomization OptionsCustomization { get; } = new TreeListOptionsCustomization();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsPrint OptionsPrint { get; } = new TreeListOptionsPrint();
        public TreeListOptionsLayout OptionsLayout { get; } = new TreeListOptionsLayout();
        public TreeListOptionsNavigation OptionsNavigation { get; } = new TreeListOptionsNavigation();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListAppearanceCollection AppearancePrint { get; } = new TreeListAppearanceCollection();
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.XtraTreeList.StyleFormatConditions FormatConditions { get; } = new StyleFormatConditions();
        public List<object> FormatRules { get; } = new List<object>();
        /// <summary>
        /// Format rules and the active filter are stored only; no node is colored or hidden by them
        /// here.
        /// </summary>
        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria { get; set; }
        public string ActiveFilterString { get; set; }
        public TreeListColumn FocusedColumn { get; set; }
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => editor;
        /// <summary>
        /// Holds at most the focused node, and OptionsSelection.MultiSelect is ignored; DevExpress
        /// lets the user select several nodes.
        /// </summary>
        public TreeListSelection Selection => new TreeListSelection(focused == null ? new List<TreeListNode>() : new List<TreeListNode> { focused });
        public int AllNodesCount => GetNodeList().Count;
        /// <summary>
        /// Counts every node, collapsed children included; DevExpress counts only the nodes that
        /// can be seen.
        /// </summary>
        public int VisibleNodesCount => AllNodesCount;
        public TreeListNode FocusedNode { get => focused; set => SetFocused(value, true); }
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event NodeEventHandler AfterCheckNode, AfterExpand, AfterCollapse, AfterFocusNode;
        /// <summary>
        /// Never raised here, so a check can't be cancelled; DevExpress raises it before a node's
        /// check state changes.
        /// </summary>
        public event CheckNodeEventHandler BeforeCheckNode;
        public event BeforeExpandEventHandler BeforeExpand;
        public event BeforeCollapseEventHandler BeforeCollapse;
        /// <summary>
        /// CellValueChanging is never raised; only CellValueChanged follows a SetValue.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanged, CellValueChanging;
        /// <summary>
        /// ValidateNode and InvalidNodeException are never raised here; DevExpress raises
        /// ValidateNode when focus leaves a modified node.
        /// </summary>
        public event ValidateNodeEventHandler ValidateNode;
        public event InvalidNodeExceptionEventHandler InvalidNodeException;
        public event CancelEventHandler ShowingEditor;
        /// <summary>
        /// SelectionChanged is never raised, since selection follows focus only.
        /// </summary>
        public event EventHandler ShownEditor, HiddenEditor, DataSourceChanged, SelectionChanged;
        /// <summary>
        /// Only CustomNodeCellEdit is raised, and it also picks the editor that opens;
        /// CustomNodeCellEditForEditing, which DevExpress asks for that editor, is never raised.
        /// </summary>
        public event GetCustomNodeCellEditEventHandler CustomNodeCellEdit, CustomNodeCellEditForEditing;
        /// <summary>
        /// Except CustomColumnDisplayText, through which every cell's display text passes, none of
        /// the events declared from here down is raised in this stub.
        /// </summary>
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeCheckBoxEventHandler CustomDrawNodeCheckBox;
        public event CustomDrawEmptyAreaEventHandler CustomDrawEmptyArea;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomRowFilterEventHandler CustomRowFilter;
        public event FilterPopupExcelDataEventHandler FilterPopupExcelData;
        public event GetStateImageEventHandler GetStateImage, GetSelectImage;
        public event NodeCellStyleEventHandler NodeCellStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event VirtualTreeGetChildNodesEventHandler VirtualTreeGetChildNodes;
        public event VirtualTreeGetCellValueEventHandler VirtualTreeGetCellValue;
        public event CompareNodeValuesEventHandler CompareNodeValues;
        public event CustomColumnSortEventHandler CustomColumnSort;
        void SetFocused(TreeListNode node, bool select = false)
        {
            if (focused == node) return;
            var old = focused; focused = node;
            if (select && node?.tvNode != null) { filling = true; tree.SelectedNode = node.tvNode; filling = false; }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            AfterFocusNode?.Invoke(this, new NodeEventArgs(node));
        }
        /// <summary>
        /// Key and parent fields are left out whatever OptionsBehavior.PopulateServiceColumns says;
        /// DevExpress adds them as columns when that option is set.
        /// </summary>
        public void PopulateColumns()
        {
            Columns.Clear();
            int i = 0;
            foreach (PropertyDescriptor p in DevExpress.XtraEditors.Repository.LookUpRows.Properties(dataSource, DataMember))
                if (p.Name != KeyFieldName && p.Name != ParentFieldName && p.IsBrowsable) { var c = Columns.AddField(p.Name); c.Caption = p.DisplayName; c.VisibleIndex = i++; }
        }
        /// <summary>The nodes of the data source's rows. A reload keeps what the user sees: the rows (or keys) that were open stay
        /// open, the focused row stays focused.</summary>
        void LoadFromDataSource()
        {
            if (dataSource == null) return;
            CloseEditor();
            var before = GetNodeList();
            var openRows = new HashSet<object>(before.Where(n => n.Expanded && n.Data != null).Select(n => n.Data));
            var openKeys = new HashSet<object>(before.Where(n => n.Expanded).Select(n => DevExpress.XtraEditors.Repository.LookUpRows.Value(n.Data, KeyFieldName)).Where(k => k != null));
            var focusedRow = focused?.Data; var focusedKey = DevExpress.XtraEditors.Repository.LookUpRows.Value(focusedRow, KeyFieldName);
            BeginUnboundLoad();
            Nodes.ClearInternal();
            var rows = DevExpress.XtraEditors.Repository.LookUpRows.Of(dataSource, DataMember);
            var byKey = new Dictionary<object, TreeListNode>();
            var created = new List<(object row, TreeListNode node)>();
            int id = 0;
            foreach (var r in rows) { var n = new TreeListNode(id++, this) { Data = r }; created.Add((r, n)); var key = DevExpress.XtraEditors.Repository.LookUpRows.Value(r, KeyFieldName); if (key != null && !byKey.ContainsKey(key)) byKey[key] = n; n.expanded = openRows.Contains(r) || key != null && openKeys.Contains(key); }
            foreach (var (row, node) in created)
            {
                // (a row that names itself as its parent is a root: rows not saved yet may share one key, -1 say, as key and parent)
                var parent = DevExpress.XtraEditors.Repository.LookUpRows.Value(row, ParentFieldName);
                if (parent != null && !DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(parent, RootValue) && !DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(parent, DevExpress.XtraEditors.Repository.LookUpRows.Value(row, KeyFieldName)) && byKey.TryGetValue(parent, out var p) && p != node) p.Nodes.AddInternal(node);
                else Nodes.AddInternal(node);
            }
            if (focused != null)
            {
                var same = created.FirstOrDefault(c => ReferenceEquals(c.row, focusedRow)).node ?? (focusedKey == null ? null : created.FirstOrDefault(c => DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(DevExpress.XtraEditors.Repository.LookUpRows.Value(c.row, KeyFieldName), focusedKey)).node);
                if (same != null) focused = same; else SetFocused(null);
            }
            EndUnboundLoad();
        }
        internal void Rebuild()
        {
            if (unboundLoad > 0) return;
            filling = true;
            try
            {
                tree.BeginUpdate();
                tree.Nodes.Clear();
                tree.CheckBoxes = OptionsView.ShowCheckBoxes;
                foreach (var n in Nodes) tree.Nodes.Add(BuildTv(n));
                if (focused?.tvNode != null) tree.SelectedNode = focused.tvNode;
                ShowHeaders();
                tree.EndUpdate();
            }
            finally { filling = false; }
        }
        TreeNode BuildTv(TreeListNode n)
        {
            var t = new TreeNode(NodeText(n)) { Tag = n, Checked = n.Checked };
            n.tvNode = t;
            foreach (var c in n.Nodes) t.Nodes.Add(BuildTv(c));
            if (n.Expanded) t.Expand();
            return t;
        }
        readonly ColumnHeaders headers;
        /// <summary>The visible columns in their order, each with its place (x, width) across the nodes: the widths as set,
        /// or (OptionsView.AutoWidth) stretched in proportion to fill the width.</summary>
        internal List<(TreeListColumn column, int x, int width)> ColumnPlaces()
        {
            var cols = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            int total = cols.Sum(c => Math.Max(c.MinWidth, c.Width)), room = tree.ClientSize.Width, x = 0;
            var places = new List<(TreeListColumn, int, int)>();
            for (int i = 0; i < cols.Count; i++)
            {
                int w = Math.Max(cols[i].MinWidth, cols[i].Width);
                if (OptionsView.AutoWidth && total > 0 && room > 0) w = i == cols.Count - 1 ? Math.Max(room - x, 1) : w * room / total;
                places.Add((cols[i], x, w));
                x += w;
            }
            return places;
        }
        /// <summary>Column headers are shown (over nodes drawn cell by cell under them) while OptionsView.ShowColumns and a column is visible.</summary>
        void ShowHeaders()
        {
            bool show = OptionsView.ShowColumns && Columns.Any(c => c.Visible);
            var mode = show ? TreeViewDrawMode.OwnerDrawText : TreeViewDrawMode.Normal;
            if (tree.DrawMode != mode) tree.DrawMode = mode;
            headers.Visible = show;
            if (show) { headers.Height = headers.NeededHeight(); tree.Invalidate(); }   // (the cells move with the columns' places)
            headers.Invalidate();
        }
        static TextFormatFlags Align(AppearanceObject a) => a.TextOptions.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : a.TextOptions.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
        /// <summary>A node's row: the display text of each visible column in the column's place (the first after the tree's indent).</summary>
        void DrawNodeCells(object sender, DrawTreeNodeEventArgs e)
        {
            if (!headers.Visible || !(e.Node?.Tag is TreeListNode n) || e.Bounds.IsEmpty) { e.DrawDefault = true; return; }
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            var places = ColumnPlaces();
            int right = places.Count > 0 ? places[places.Count - 1].x + places[places.Count - 1].width : e.Bounds.Right;
            using (var back = new SolidBrush(selected ? SystemColors.Highlight : tree.BackColor))
                e.Graphics.FillRectangle(back, Rectangle.FromLTRB(e.Bounds.X, e.Bounds.Y, Math.Max(right, e.Bounds.Right), e.Bounds.Bottom));
            foreach (var (c, x, w) in places)
            {
                int left = Math.Max(x, e.Bounds.X) + 2, end = x + w - 2;
                if (end <= left) continue;
                // (a check or toggle column shows a check box)
                if (c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ck)
                {
                    var v = n.GetValue(c);
                    int bx = (Align(c.AppearanceCell) & TextFormatFlags.Right) != 0 ? end - 13 : (Align(c.AppearanceCell) & TextFormatFlags.HorizontalCenter) != 0 ? (left + end - 13) / 2 : left;
                    ControlPaint.DrawCheckBox(e.Graphics, new Rectangle(bx, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13), Equals(v, ck.ValueChecked) || v is true ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
                    continue;
                }
                // (a button editor's cell shows its button: a text box that is hidden shows no text beside it)
                if (CellButton(n, c, x, w, e.Bounds, out var br, out var be) is DevExpress.XtraEditors.Controls.EditorButton bt)
                {
                    if (bt.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo || bt.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown) ControlPaint.DrawComboButton(e.Graphics, br, ButtonState.Normal);
                    else { ControlPaint.DrawButton(e.Graphics, br, ButtonState.Normal); TextRenderer.DrawText(e.Graphics, string.IsNullOrEmpty(bt.Caption) ? "…" : bt.Caption, tree.Font, br, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter); }
                    if (be.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor) continue;
                    end = br.Left - 2;
                }
                TextRenderer.DrawText(e.Graphics, n.GetDisplayText(c), e.Node.NodeFont ?? tree.Font, Rectangle.FromLTRB(left, e.Bounds.Y, end, e.Bounds.Bottom),
                    selected ? SystemColors.HighlightText : tree.ForeColor, Align(c.AppearanceCell) | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }
        /// <summary>A cell's editor: the column's, or the one CustomNodeCellEdit gives that node.</summary>
        RepositoryItem CellEdit(TreeListNode n, TreeListColumn c) { var a = new GetCustomNodeCellEditEventArgs(c, n) { RepositoryItem = c.ColumnEdit }; CustomNodeCellEdit?.Invoke(this, a); return a.RepositoryItem; }
        /// <summary>The button a ButtonEdit cell shows (its first visible one, at the cell's right end): always, or in the focused
        /// node's row when the column shows buttons only for the focused cell or row (the other cells show their text).</summary>
        DevExpress.XtraEditors.Controls.EditorButton CellButton(TreeListNode n, TreeListColumn c, int x, int w, Rectangle row, out Rectangle r, out RepositoryItemButtonEdit be)
        {
            r = new Rectangle(x + w - 20, row.Y + 1, 18, Math.Max(1, row.Height - 2));
            be = CellEdit(n, c) as RepositoryItemButtonEdit;
            if (be == null || be.EditorTypeName != "ButtonEdit" || (c.ShowButtonMode == ShowButtonModeEnum.ShowForFocusedCell || c.ShowButtonMode == ShowButtonModeEnum.ShowForFocusedRow || c.ShowButtonMode == ShowButtonModeEnum.ShowOnlyInEditor) && n != focused) return null;
            return be.Buttons.Cast<DevExpress.XtraEditors.Controls.EditorButton>().FirstOrDefault(b => b.Visible);
        }
        /// <summary>A click on a cell focuses its column; on the cell's button it presses the button (the editor's ButtonClick), elsewhere
        /// it edits the cell (ShowEditor). Neither when the cell can't be edited (ShowingEditor cancels).</summary>
        void ClickCell(Point pt)
        {
            // A click edits only a node that was already focused; OptionsBehavior.EditorShowMode,
            // which decides this in DevExpress, is not read.
            if (!headers.Visible || !(tree.GetNodeAt(pt) is TreeNode tn) || !(tn.Tag is TreeListNode n) || n != focused) return;
            foreach (var (c, x, w) in ColumnPlaces())
            {
                if (pt.X < x || pt.X >= x + w) continue;
                FocusedColumn = c;
                if (CellButton(n, c, x, w, tn.Bounds, out var r, out var be) is DevExpress.XtraEditors.Controls.EditorButton b)
                {
                    if (!r.Contains(pt) && be.TextEditStyle == DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor) return;
                    if (!r.Contains(pt)) { ShowEditor(); return; }
                    var cancel = new CancelEventArgs(); ShowingEditor?.Invoke(this, cancel);
                    if (cancel.Cancel || !OptionsBehavior.Editable || !c.OptionsColumn.AllowEdit || b.Enabled == false) return;
                    be.RaiseButtonClick(DevExpress.XtraEditors.BaseEdit.CreateInPlace(be, n.GetValue(c)), new DevExpress.XtraEditors.Controls.ButtonPressedEventArgs(b));
                }
                else ShowEditor();
                return;
            }
        }
        DevExpress.XtraEditors.BaseEdit editor; TreeListNode editedNode; TreeListColumn editedColumn;
        /// <summary>Edits the focused cell, unless it can't be edited (the tree, the column or the editor read-only, ShowingEditor
        /// cancels): a check or toggle cell takes its other value; another cell gets its editor over it, which Enter or leaving
        /// it posts and Esc drops.</summary>
        public void ShowEditor()
        {
            var n = focused; var c = FocusedColumn;
            // Editing needs the headers shown, because the editor is placed by the header layout;
            // DevExpress edits cells whether or not the column headers are shown.
            if (editor != null || n?.tvNode == null || c == null || !c.Visible || !headers.Visible || !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly) return;
            var cancel = new CancelEventArgs(); ShowingEditor?.Invoke(this, cancel);
            var item = CellEdit(n, c);
            if (cancel.Cancel || item?.ReadOnly == true) return;
            if (item is RepositoryItemCheckEdit ck) { var v = n.GetValue(c); n.SetValue(c, Equals(v, ck.ValueChecked) || v is true ? ck.ValueUnchecked : ck.ValueChecked); return; }
            var (_, x, w) = ColumnPlaces().First(p => p.column == c);
            var row = n.tvNode.Bounds;
            int left = Math.Max(x, row.X);
            editor = DevExpress.XtraEditors.BaseEdit.CreateInPlace(item, n.GetValue(c));
            editedNode = n; editedColumn = c;
            editor.EditValue = editor.EditValue;   // (shows the value in the control underneath)
            editor.Bounds = new Rectangle(left, row.Y, Math.Max(x + w - left, 20), Math.Max(row.Height, editor.Height));
            if (editor.InnerControl != null) editor.InnerControl.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape) e.IsInputKey = true; };   // (the cell's, not the dialog's default button)
            editor.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.Handled = true; CloseEditor(); tree.Focus(); } else if (e.KeyCode == Keys.Escape) { e.Handled = true; HideEditor(); tree.Focus(); } };
            editor.Leave += (s, e) => { if (OptionsBehavior.CloseEditorOnLostFocus) CloseEditor(); };
            tree.Controls.Add(editor);
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>Writes the editor's value into its cell (CellValueChanged).</summary>
        public bool PostEditor()
        {
            if (editor == null) return true;
            var value = editor.EditValue;
            if (!Equals(value, editedNode.GetValue(editedColumn))) editedNode.SetValue(editedColumn, value);
            return true;
        }
        /// <summary>Posts the editor's value and closes it.</summary>
        public void CloseEditor() { if (editor == null) return; PostEditor(); HideEditor(); }
        /// <summary>Closes the editor without posting its value.</summary>
        public void HideEditor()
        {
            var e = editor; if (e == null) return;
            editor = null; editedNode = null; editedColumn = null;
            tree.Controls.Remove(e); e.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>The strip of column captions over the nodes, each caption in its column's place.</summary>
        sealed class ColumnHeaders : Control
        {
            readonly TreeList owner;
            const TextFormatFlags Wrap = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            public ColumnHeaders(TreeList owner) { this.owner = owner; Dock = DockStyle.Top; Visible = false; DoubleBuffered = true; }
            /// <summary>Tall enough for the longest caption wrapped in its column.</summary>
            public int NeededHeight() => owner.ColumnPlaces().Select(p => TextRenderer.MeasureText(p.column.GetCaption() ?? "", Font, new Size(Math.Max(p.width - 4, 1), 0), Wrap).Height)
                .DefaultIfEmpty(0).Max() + 6;
            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (var (c, x, w) in owner.ColumnPlaces())
                {
                    var r = new Rectangle(x, 0, w - 1, Height - 1);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, r);
                    TextRenderer.DrawText(e.Graphics, c.GetCaption() ?? "", Font, Rectangle.Inflate(r, -2, -1), ForeColor, Wrap | TextFormatFlags.VerticalCenter | Align(c.AppearanceHeader));
                }
            }
        }
        /// <summary>
        /// While headers are hidden, a node shows this joined text as one run. DevExpress keeps
        /// each value in its own column whether or not the headers show.
        /// </summary>
        internal string NodeText(TreeListNode n) => string.Join("   ", Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).Select(c => n.GetDisplayText(c)).Where(s => !string.IsNullOrEmpty(s)));
        int unboundLoad;
        public void BeginUnboundLoad() => unboundLoad++;
        public void EndUnboundLoad() { if (unboundLoad > 0) unboundLoad--; Rebuild(); }
        public void BeginUpdate() => unboundLoad++;
        public void EndUpdate() => EndUnboundLoad();
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// These are empty, and the columns' SortOrder and SortIndex are ignored, so nodes stay in
        /// load order; DevExpress sorts them.
        /// </summary>
        public void BeginSort() { }
        public void EndSort() { }
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);
        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, FindNodeByID(parentNodeId));
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag)
        {
            var n = new TreeListNode(GetNodeList().Count, this) { Tag = tag };
            if (nodeData is object[] values) { for (int i = 0; i < values.Length && i < Columns.Count; i++) n.SetValueInternal(Columns[i], values[i]); }
            else if (nodeData != null) n.Data = nodeData;
            (parentNode?.Nodes ?? Nodes).AddInternal(n);
            Rebuild();
            return n;
        }
        public void DeleteNode(TreeListNode node) { (node?.ParentNode?.Nodes ?? Nodes).Remove(node); Rebuild(); }
        public void ClearNodes() { Nodes.ClearInternal(); Rebuild(); }
        public List<TreeListNode> GetNodeList() { var l = new List<TreeListNode>(); void Walk(TreeListNodes ns) { foreach (var n in ns) { l.Add(n); Walk(n.Nodes); } } Walk(Nodes); return l; }
        public TreeListNode FindNodeByID(int id) => GetNodeList().FirstOrDefault(n => n.Id == id);
        public TreeListNode FindNodeByKeyID(object key) => GetNodeList().FirstOrDefault(n => DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(n.GetValue(KeyFieldName), key));
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => GetNodeList().FirstOrDefault(n => DevExpress.XtraEditors.Repository.LookUpRows.KeyEquals(n.GetValue(fieldName), value));
        public TreeListNode FindNode(Predicate<TreeListNode> match) => GetNodeList().FirstOrDefault(n => match(n));
        public object GetDataRecordByNode(TreeListNode node) => node?.Data;
        /// <summary>
        /// Both index over all nodes, collapsed children included; DevExpress's visible indexes
        /// skip the nodes inside collapsed parents.
        /// </summary>
        public TreeListNode GetNodeByVisibleIndex(int index) => GetNodeList().ElementAtOrDefault(index);
        public int GetVisibleIndexByNode(TreeListNode node) => GetNodeList().IndexOf(node);
        public object GetRowCellValue(TreeListNode node, TreeListColumn column) => node?.GetValue(column);
        public object GetRowCellValue(TreeListNode node, string fieldName) => node?.GetValue(fieldName);
        public string GetRowCellDisplayText(TreeListNode node, TreeListColumn column) => node?.GetDisplayText(column);
        public string GetRowCellDisplayText(TreeListNode node, string fieldName) => node?.GetDisplayText(fieldName);
        public object GetFocusedRowCellValue(TreeListColumn column) => focused?.GetValue(column);
        public object GetFocusedRowCellValue(string fieldName) => focused?.GetValue(fieldName);
        /// <summary>
        /// Joins the focused node's visible column texts; DevExpress returns the focused cell's
        /// display text only.
        /// </summary>
        public string GetFocusedDisplayText() => focused == null ? null : NodeText(focused);
        public void SetRowCellValue(TreeListNode node, TreeListColumn column, object value) { if (node == null) return; node.SetValue(column, value); }
        public void SetFocusedNode(TreeListNode node) => FocusedNode = node;
        public void SetFocusedRowCellValue(TreeListColumn column, object value) => SetRowCellValue(focused, column, value);
        /// <summary>
        /// Column errors are dropped here; DevExpress shows an error icon in the focused node's
        /// cell.
        /// </summary>
        public void SetColumnError(TreeListColumn column, string errorText) { }
        public void SetColumnError(TreeListColumn column, string errorText, DevExpress.XtraEditors.DXErrorProvider.ErrorType type) { }
        public void ClearColumnErrors() { }
        public void ExpandAll() { GetNodeList().ForEach(n => n.Expanded = true); tree.ExpandAll(); }
        public void CollapseAll() { GetNodeList().ForEach(n => n.Expanded = false); tree.CollapseAll(); }
        /// <summary>
        /// Ignores the level and expands every node; DevExpress expands only down to that level.
        /// </summary>
        public void ExpandToLevel(int level) => ExpandAll();
        public void CheckAll() { GetNodeList().ForEach(n => n.Checked = true); Rebuild(); }
        public void UncheckAll() { GetNodeList().ForEach(n => n.Checked = false); Rebuild(); }
        public List<TreeListNode> GetAllCheckedNodes() => GetNodeList().Where(n => n.Checked).ToList();
        public void RefreshDataSource() => LoadFromDataSource();
        public void RefreshNode(TreeListNode node) { if (node?.tvNode != null) node.tvNode.Text = NodeText(node); if (headers.Visible) tree.Invalidate(); }
        public void LayoutChanged() => Rebuild();
        /// <summary>
        /// Both are empty; DevExpress resizes columns to fit their content.
        /// </summary>
        public void BestFitColumns() { }
        public void BestFitColumns(bool applyAutoWidth) { }
        public void ForceInitialize() { }
        public void CancelCurrentEdit() { }
        public void EndCurrentEdit() { }
        public void MoveFirst() => FocusedNode = Nodes.FirstNode;
        public void MoveLast() => FocusedNode = GetNodeList().LastOrDefault();
        /// <summary>
        /// Steps through every node, collapsed ones included; DevExpress moves to the next or
        /// previous node that can be seen.
        /// </summary>
        public void MoveNext() { var l = GetNodeList(); var i = l.IndexOf(focused); if (i + 1 < l.Count) FocusedNode = l[i + 1]; }
        public void MovePrev() { var l = GetNodeList(); var i = l.IndexOf(focused); if (i > 0) FocusedNode = l[i - 1]; }
        public void MakeNodeVisible(TreeListNode node) => node?.tvNode?.EnsureVisible();
        public void SelectNode(TreeListNode node) => FocusedNode = node;
        /// <summary>
        /// These selection methods do nothing, since Selection follows focus only.
        /// </summary>
        public void UnselectNode(TreeListNode node) { }
        public void SelectAll() { }
        public void ClearSelection() { }
        public void ClearSorting() { }
        /// <summary>
        /// With no find panel or filter here, these do nothing; DevExpress filters the nodes.
        /// </summary>
        public void ClearFindFilter() { }
        public void ApplyFindFilter(string text) { }
        public void FilterNodes() { }
        public void ShowFindPanel() { }
        public void HideFindPanel() { }
        public void ShowCustomization() { }
        public void ExpandAll2() { }
        /// <summary>
        /// Only Node is filled in, with a hit type of Cell or Empty. Column stays null, and
        /// headers, buttons and check boxes are not told apart, unlike in DevExpress.
        /// </summary>
        public TreeListHitInfo CalcHitInfo(Point pt) { var tn = tree.GetNodeAt(pt); return new TreeListHitInfo { Node = tn?.Tag as TreeListNode, HitInfoType = tn == null ? HitInfoType.Empty : HitInfoType.Cell }; }
        /// <summary>
        /// Nothing is written, exported or printed, as these bodies are empty; DevExpress saves the
        /// layout, writes the file or prints.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void ExportToXlsx(string path) { }
        public void ShowPrintPreview() { }
        public void Print() { }
        public void NodesIterator2() { }
        public TreeListNodesIterator NodesIterator => new TreeListNodesIterator(this);
        IEnumerable<string> DevExpress.XtraPrinting.IPrintableLines.GetPrintLines() => GetNodeList().Select(n => new string(' ', n.Level * 2) + NodeText(n));
        internal void RaiseCellValueChanged(TreeListNode n, TreeListColumn c, object v) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(c, n, v)); RefreshNode(n); }
        internal string RaiseCustomDisplayText(TreeListColumn c, TreeListNode n, object value, string text) { if (CustomColumnDisplayText == null) return text; var e = new CustomColumnDisplayTextEventArgs(c, n, value, text); CustomColumnDisplayText(this, e); return e.DisplayText; }
    }
    public class TreeListNodesIterator { readonly TreeList tl; internal TreeListNodesIterator(TreeList tl) { this.tl = tl; } public void DoOperation(Action<TreeListNode> op) => tl.GetNodeList().ForEach(op); public void DoOperation(TreeListOperation op) => tl.GetNodeList().ForEach(op.Execute); public void DoLocalOperation(TreeListOperation op, TreeListNodes nodes) { foreach (var n in nodes) op.Execute(n); } }
    public abstract class TreeListOperation { public abstract void Execute(TreeListNode node); }
    public class TreeListSelection : List<TreeListNode> { public TreeListSelection(IEnumerable<TreeListNode> nodes) : base(nodes) { } public void Set(TreeListNode node) { } public void Add2(TreeListNode node) { } }
    public class StyleFormatConditions : List<object> { }
    public class TreeListHitInfo { public TreeListNode Node { get; set; } public TreeListColumn Column { get; set; } public HitInfoType HitInfoType { get; set; } public Point MousePoint { get; set; } public bool InRow => Node != null; public bool InRowCell => Node != null; }
    public enum HitInfoType { None, Empty, Cell, Column, ColumnEdge, Button, StateImage, SelectImage, RowIndicator, Row, NodeCheckBox, ColumnPanel }

    public class FocusedNodeChangedEventArgs : EventArgs { public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; } public TreeListNode OldNode { get; } public TreeListNode Node { get; } }
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public class NodeEventArgs : EventArgs { public NodeEventArgs(TreeListNode node) { Node = node; } public TreeListNode Node { get; } }
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public class CheckNodeEventArgs : NodeEventArgs { public CheckNodeEventArgs(TreeListNode node, CheckState prev, CheckState state) : base(node) { PrevState = prev; State = state; } public CheckState PrevState { get; } public CheckState State { get; set; } public bool CanCheck { get; set; } = true; }
    public delegate void CheckNodeEventHandler(object sender, CheckNodeEventArgs e);
    public class BeforeExpandEventArgs : NodeEventArgs { public BeforeExpandEventArgs(TreeListNode n) : base(n) { } public bool CanExpand { get; set; } = true; }
    public delegate void BeforeExpandEventHandler(object sender, BeforeExpandEventArgs e);
    public class BeforeCollapseEventArgs : NodeEventArgs { public BeforeCollapseEventArgs(TreeListNode n) : base(n) { } public bool CanCollapse { get; set; } = true; }
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public class CellValueChangedEventArgs : NodeEventArgs { public CellValueChangedEventArgs(TreeListColumn column, TreeListNode node, object value) : base(node) { Column = column; Value = value; } public TreeListColumn Column { get; } public object Value { get; }  }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class ValidateNodeEventArgs : NodeEventArgs { public ValidateNodeEventArgs(TreeListNode n) : base(n) { } public bool Valid { get; set; } = true; public string ErrorText { get; set; } }
    public delegate void ValidateNodeEventHandler(object sender, ValidateNodeEventArgs e);
    public class InvalidNodeExceptionEventArgs : DevExpress.XtraEditors.Controls.ExceptionEventArgs { public InvalidNodeExceptionEventArgs(TreeListNode n, string text) : base(text, null) { Node = n; } public TreeListNode Node { get; } }
    public delegate void InvalidNodeExceptionEventHandler(object sender, InvalidNodeExceptionEventArgs e);
    public class GetCustomNodeCellEditEventArgs : EventArgs { public GetCustomNodeCellEditEventArgs(TreeListColumn c, TreeListNode n) { Column = c; Node = n; } public TreeListColumn Column { get; } public TreeListNode Node { get; } public RepositoryItem RepositoryItem { get; set; } }
    public delegate void GetCustomNodeCellEditEventHandler(object sender, GetCustomNodeCellEditEventArgs e);
    public class CustomDrawNodeCellEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public TreeListNode Node { get; set; } public TreeListColumn Column { get; set; } public string CellText { get; set; } public object CellValue { get; set; } }
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public class CustomDrawNodeCheckBoxEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public TreeListNode Node { get; set; } }
    public delegate void CustomDrawNodeCheckBoxEventHandler(object sender, CustomDrawNodeCheckBoxEventArgs e);
    public class CustomDrawEmptyAreaEventArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public Region EmptyAreaRegion { get; set; } }
    public delegate void CustomDrawEmptyAreaEventHandler(object sender, CustomDrawEmptyAreaEventArgs e);
    public class CustomColumnDisplayTextEventArgs : EventArgs { public CustomColumnDisplayTextEventArgs(TreeListColumn c, TreeListNode n, object v, string t) { Column = c; Node = n; Value = v; DisplayText = t; } public TreeListColumn Column { get; } public TreeListNode Node { get; } public object Value { get; } public string DisplayText { get; set; } }
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
    public class CustomRowFilterEventArgs : HandledEventArgs { public TreeListNode Node { get; set; } public bool Visible { get; set; } }
    public delegate void CustomRowFilterEventHandler(object sender, CustomRowFilterEventArgs e);
    public class FilterPopupExcelDataEventArgs : EventArgs { public TreeListColumn Column { get; set; } public Dictionary<object, string> Values { get; } = new Dictionary<object, string>(); public void AddFilter(string text, string filterString, bool visible = true) { } }
    public delegate void FilterPopupExcelDataEventHandler(object sender, FilterPopupExcelDataEventArgs e);
    public class GetStateImageEventArgs : NodeEventArgs { public GetStateImageEventArgs(TreeListNode n) : base(n) { } public int NodeImageIndex { get; set; } }
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public class GetNodeDisplayValueEventArgs : NodeEventArgs { public GetNodeDisplayValueEventArgs(TreeListNode n) : base(n) { } public TreeListColumn Column { get; set; } public object Value { get; set; } }
    public class NodeCellStyleEventArgs : NodeEventArgs { public NodeCellStyleEventArgs(TreeListNode n, TreeListColumn c) : base(n) { Column = c; } public TreeListColumn Column { get; } public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public delegate void NodeCellStyleEventHandler(object sender, NodeCellStyleEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs { public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; } = new DevExpress.Utils.Menu.DXPopupMenu(); public TreeListMenuType MenuType { get; set; } public TreeListHitInfo HitInfo { get; set; } public Point Point { get; set; } public bool Allow { get; set; } = true; }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class VirtualTreeGetChildNodesInfo : EventArgs { public object Node { get; set; } public IList Children { get; set; } }
    public delegate void VirtualTreeGetChildNodesEventHandler(object sender, VirtualTreeGetChildNodesInfo e);
    public class VirtualTreeGetCellValueInfo : EventArgs { public object Node { get; set; } public TreeListColumn Column { get; set; } public object CellData { get; set; } }
    public delegate void VirtualTreeGetCellValueEventHandler(object sender, VirtualTreeGetCellValueInfo e);
    public class CompareNodeValuesEventArgs : EventArgs { public TreeListNode Node1 { get; set; }  public int Result { get; set; } public TreeListColumn Column { get; set; } }
    public delegate void CompareNodeValuesEventHandler(object sender, CompareNodeValuesEventArgs e);
    public class CustomColumnSortEventArgs : CompareNodeValuesEventArgs { }
    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);
}

namespace DevExpress.XtraTreeList.Nodes
{
    using DevExpress.XtraTreeList.Columns;
    /// <summary>A node: its data row (or values set from code) and child nodes.</summary>
    public class TreeListNode
    {
        internal TreeNode tvNode; internal CheckState checkState; readonly Dictionary<string, object> values = new();
        public TreeListNode(int id, TreeList owner) { Id = id; TreeList = owner; Nodes = new TreeListNodes(owner, this); }
        public int Id { get; }
        public TreeList TreeList { get; }
        public TreeListNodes Nodes { get; }
        public TreeListNode ParentNode { get; internal set; }
        public TreeListNode RootNode => ParentNode?.RootNode ?? this;
        public object Data { get; set; }
        public object Tag { get; set; }
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public bool HasChildren => Nodes.Count > 0;
        public bool HasAsParent(TreeListNode node) { for (var p = ParentNode; p != null; p = p.ParentNode) if (p == node) return true; return false; }
        public bool Expanded { get => expanded; set { expanded = value; if (tvNode != null) { if (value) tvNode.Expand(); else tvNode.Collapse(); } } }
        internal bool expanded;
        /// <summary>
        /// Visible and Selected are stored only. DevExpress hides a node whose Visible is false and
        /// keeps Selected in step with its selection.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool Selected { get; set; }
        public bool Focused => TreeList?.FocusedNode == this;
        public bool Checked { get => checkState == CheckState.Checked; set { checkState = value ? CheckState.Checked : CheckState.Unchecked; if (tvNode != null) tvNode.Checked = value; } }
        public CheckState CheckState { get => checkState; set => Checked = value == CheckState.Checked; }
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        public int Index => (ParentNode?.Nodes ?? TreeList?.Nodes)?.IndexOf(this) ?? -1;
        public TreeListNode PrevNode => Index > 0 ? (ParentNode?.Nodes ?? TreeList.Nodes)[Index - 1] : null;
        public TreeListNode NextNode { get { var c = ParentNode?.Nodes ?? TreeList?.Nodes; return c != null && Index + 1 < c.Count ? c[Index + 1] : null; } }
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode LastNode => Nodes.LastNode;
        public object this[object column] { get => column is TreeListColumn c ? GetValue(c) : GetValue(Convert.ToString(column)); set { if (column is TreeListColumn c) SetValue(c, value); else SetValue(Convert.ToString(column), value); } }
        /// <summary>A cell's value: a bound column's field of the node's row, or the value set for it; a column bound to no field
        /// (a column of buttons) holds only what is set for it, nothing by default.</summary>
        public object GetValue(TreeListColumn column) => column == null ? null : string.IsNullOrEmpty(column.FieldName) ? (values.TryGetValue(column.Name ?? "", out var v) ? v : null) : GetValue(column.FieldName);
        public object GetValue(string fieldName) => values.TryGetValue(fieldName ?? "", out var v) ? v : DevExpress.XtraEditors.Repository.LookUpRows.Value(Data, fieldName);
        public object GetValue(int columnIndex) => TreeList != null && columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? GetValue(TreeList.Columns[columnIndex]) : null;
        public string GetDisplayText(TreeListColumn column)
        {
            var v = GetValue(column);
            var text = column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(v) : v == null ? string.Empty : column.Format.IsEmpty ? Convert.ToString(v) : column.Format.GetDisplayText(v);
            return TreeList?.RaiseCustomDisplayText(column, this, v, text) ?? text;
        }
        public string GetDisplayText(string fieldName) { var c = TreeList?.Columns[fieldName]; return c != null ? GetDisplayText(c) : Convert.ToString(GetValue(fieldName)); }
        public string GetDisplayText(int columnIndex) => TreeList != null && columnIndex >= 0 && columnIndex < TreeList.Columns.Count ? GetDisplayText(TreeList.Columns[columnIndex]) : null;
        internal void SetValueInternal(TreeListColumn column, object value) => values[string.IsNullOrEmpty(column.FieldName) ? column.Name ?? "" : column.FieldName] = value;
        public void SetValue(TreeListColumn column, object value)
        {
            if (column == null) return;
            if (Data != null && !string.IsNullOrEmpty(column.FieldName)) DevExpress.XtraEditors.Repository.LookUpRows.SetValue(Data, column.FieldName, value); else SetValueInternal(column, value);
            TreeList?.RaiseCellValueChanged(this, column, value);
        }
        public void SetValue(string fieldName, object value) { var c = TreeList?.Columns[fieldName]; if (c != null) SetValue(c, value); else values[fieldName] = value; }
        public void SetValue(int columnIndex, object value) { if (TreeList != null && columnIndex >= 0 && columnIndex < TreeList.Columns.Count) SetValue(TreeList.Columns[columnIndex], value); }
        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }
        public void CollapseAll() { Expanded = false; foreach (var n in Nodes) n.CollapseAll(); }
        public void CheckAll() { Checked = true; foreach (var n in Nodes) n.CheckAll(); }
        public void UncheckAll() { Checked = false; foreach (var n in Nodes) n.UncheckAll(); }
        public void Remove() => TreeList?.DeleteNode(this);
    }
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new(); readonly TreeList owner; readonly TreeListNode parent;
        internal TreeListNodes(TreeList owner, TreeListNode parent) { this.owner = owner; this.parent = parent; }
        public int Count => list.Count;
        public TreeListNode this[int index] => list[index];
        public TreeListNode FirstNode => list.FirstOrDefault();
        public TreeListNode LastNode => list.LastOrDefault();
        public TreeListNode ParentNode => parent;
        internal void AddInternal(TreeListNode n) { n.ParentNode = parent; list.Add(n); }
        internal void ClearInternal() => list.Clear();
        public TreeListNode Add(object nodeData) => owner.AppendNode(nodeData, parent);
        public TreeListNode Add(params object[] values) => owner.AppendNode(values, parent);
        public void Remove(TreeListNode node) => list.Remove(node);
        public void Clear() { list.Clear(); owner?.Rebuild(); }
        public int IndexOf(TreeListNode node) => list.IndexOf(node);
        public bool Contains(TreeListNode node) => list.Contains(node);
        public IEnumerator<TreeListNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith }
    /// <summary>
    /// Of these, only AllowEdit and ReadOnly are read here; the sorting, moving, sizing, focus and
    /// tab-stop options change nothing.
    /// </summary>
    public class TreeListOptionsColumn { public bool AllowEdit { get; set; } = true; public bool ReadOnly { get; set; } public bool AllowFocus { get; set; } = true; public bool AllowSort { get; set; } = true; public bool AllowMove { get; set; } = true; public bool AllowSize { get; set; } = true; public bool ShowInCustomizationForm { get; set; } = true; public bool FixedWidth { get; set; } public bool ShowCaption { get; set; } = true; public bool AllowMoveToCustomizationForm { get; set; } = true; public DevExpress.XtraTreeList.ShowButtonModeEnum ShowButtonMode { get; set; }  public DefaultBoolean Printable { get; set; } public bool AllowIncrementalSearch { get; set; } = true; public bool TabStop { get; set; } = true;  }
    public class TreeListOptionsColumnFilter { public bool AllowFilter { get; set; } = true; public bool AllowAutoFilter { get; set; } = true; public AutoFilterCondition AutoFilterCondition { get; set; } public DevExpress.XtraTreeList.FilterPopupMode FilterPopupMode { get; set; } public bool ShowEmptyDateFilter { get; set; } }
    public class TreeListColumn : Component
    {
        public DevExpress.XtraTreeList.ShowButtonModeEnum ShowButtonMode { get; set; }
        bool visible; int visibleIndex = -1;
        public string Name { get; set; }
        public string FieldName { get => fieldName; set => fieldName = value ?? ""; } string fieldName = "";
        public string Caption { get; set; }
        public string CustomizationCaption { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; if (value && visibleIndex < 0) visibleIndex = 0; } }
        public int VisibleIndex { get => visible ? visibleIndex : -1; set { visibleIndex = value; visible = value >= 0; } }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; } = 20;
        /// <summary>
        /// Never applied: ColumnPlaces honors MinWidth only, so AutoWidth can stretch a column past
        /// it.
        /// </summary>
        public int MaxWidth { get; set; }
        public int AbsoluteIndex => TreeList?.Columns.IndexOf(this) ?? -1;
        public RepositoryItem ColumnEdit { get; set; }
        public FormatInfo Format { get; } = new FormatInfo();
        public FormatInfo DisplayFormat => Format;
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public TreeListOptionsColumnFilter OptionsFilter { get; } = new TreeListOptionsColumnFilter();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; } = -1;
        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        /// <summary>
        /// Fixed and the summary settings below are stored only; DevExpress pins a fixed column to
        /// its side and shows footer summaries.
        /// </summary>
        public DevExpress.XtraTreeList.Columns.FixedStyle Fixed { get; set; }
        public DevExpress.XtraTreeList.Columns.SummaryItemType SummaryFooter { get; set; }
        public string SummaryFooterStrFormat { get; set; }
        public bool AllNodesSummary { get; set; }
        public string ToolTip { get; set; }
        public TreeList TreeList { get; internal set; }
        /// <summary>
        /// Always object here; DevExpress gives the type of the bound field's values.
        /// </summary>
        public Type ColumnType => typeof(object);
        public void BestFit() { }
        public string GetCaption() => Caption ?? FieldName;
        public DevExpress.XtraTreeList.Columns.TreeListColumnFilterInfo FilterInfo { get; set; } = new TreeListColumnFilterInfo();
        public DevExpress.Utils.ImageOptions ImageOptions { get; } = new DevExpress.Utils.ImageOptions();
        public StringAlignment ImageAlignment { get; set; }
        public DevExpress.XtraTreeList.ColumnFilterMode FilterMode { get; set; }
    }
    public enum FixedStyle { None, Left, Right }
    public enum SummaryItemType { None, Sum, Min, Max, Count, Average, Custom }
    public class TreeListColumnFilterInfo { public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria { get; set; } public string FilterString { get; set; } }
    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        readonly TreeList owner;
        public TreeListColumnCollection(TreeList owner) { this.owner = owner; }
        public TreeListColumn this[int index] => (TreeListColumn)List[index];
        public TreeListColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => InnerList.Cast<TreeListColumn>().FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public TreeListColumn ColumnByName(string name) => InnerList.Cast<TreeListColumn>().FirstOrDefault(c => c.Name == name);
        public int Add(TreeListColumn column) { column.TreeList = owner; return List.Add(column); }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Name = "col" + fieldName, Caption = fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; c.VisibleIndex = InnerList.Cast<TreeListColumn>().Count(x => x.Visible) - 1; return c; }
        public TreeListColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Remove(TreeListColumn column) => List.Remove(column);
        public int IndexOf(TreeListColumn column) => List.IndexOf(column);
        public bool Contains(TreeListColumn column) => List.Contains(column);
        public new IEnumerator<TreeListColumn> GetEnumerator() => InnerList.Cast<TreeListColumn>().GetEnumerator();
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListViewInfo { }
    public class CellInfo { public Rectangle Bounds { get; set; } }
    public class RowInfo { public Rectangle Bounds { get; set; } }
}
