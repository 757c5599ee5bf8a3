/*
 * Shows voucher types as a tree of root groups and nested types, loads invoices for each root
 * once, and passes a node's invoices to listeners when that node gains focus. InitData builds the
 * nodes from one query. CreateInvoicesList then walks each root's subtree. The root's visit
 * queries invoices for its whole subtree, using the newload flag, and each descendant filters that
 * shared list by its own codes and related voucher types. Each node keeps its filtered list in the
 * hidden colData column. The custom draw reads that list to show draft and total counts, and
 * DataSourceChanged hands it on.
 */
using DevExpress.Utils.Design;
using DevExpress.XtraTreeList.Nodes;
using tornevo.Core;
using tornevo.Core.ORM.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.Utils;
using DevExpress.Skins;
using DaltaVio.DX.Helpers;
using DaltaVio;
using tornevo.Core.Monitoring;
using tornevo.Core.PersistentData;
namespace DevExpress.MailClient.Win {
	public class ucInvoicesTree : BaseControl {
        /// <summary>
        /// Stays false until InitData or OnLoad has run, so RaiseDataSourceChanged sends no events
        /// while nodes are still being built.
        /// </summary>
        private bool allowDataSourceChanged = false;
        /// <summary>
        /// Selection-only mode: no invoice query runs, and every node gets an empty list instead of
        /// real data.
        /// </summary>
        protected bool emptylists = false;
        /// <summary>
        /// Pairs read once when the control is built. A pair matches when its Value equals a node's
        /// lval key, and its Key is then added to the related voucher types.
        /// </summary>
        List<KeyValuePair<int, int>> RelativeVouchersList = Configuration2.data?.RelativeVouchers?.ToList() ?? new List<KeyValuePair<int, int>>();
        bool IsFirstTime=true;
        private IEnumerable<Dict> AllVouchersChildren = null;
        /// <summary>
        /// When true, the next CreateInvoicesForNode call queries invoices. That call resets it, so
        /// the rest of the subtree reuses the same list.
        /// </summary>
        private bool newload = false;
        /// <summary>
        /// A lazy query over the rows, so it is evaluated again on each use, in Except and in
        /// ReloadFromRoot.
        /// </summary>
        private IEnumerable<Dict> rootnodes = null;
        /// <summary>
        /// The invoices from the last query, shared by a root and all of its descendants.
        /// </summary>
        private List<Invoice> invoices = null;
        private IContainer components = null;
        protected TreeList treeList1;
        private TreeListColumn colName;
        private ImageCollection icFolders;
        private TreeListColumn colData;
        private RepositoryItemButtonEdit repositoryItemButtonEdit1;
        public string Datecondition { get; set; }
        public bool ExpandAllNodes { get; set; }
        public event DataSourceChangedEventHandler DataSourceChanged;
        public event MouseEventHandler ShowMenu;

        public ucInvoicesTree() : this(false) { }
        /// <summary>
        /// The order matters: the nodes must exist before invoices are loaded for them, and
        /// UpdateTreeViewInvoices repaints the tree with the new counts.
        /// </summary>
        public ucInvoicesTree(bool selectiononly) {
            emptylists = selectiononly;
            InitializeComponent();
            InitData();
            newload = true;
            CreateInvoicesList(treeList1.Nodes);
            UpdateTreeViewInvoices();
            SetupFindPanel();
        }
        protected virtual bool ShowOnlyIfModuleAvailable() { return false; }
        /// <summary>
        /// On the first mode change only, collapses everything and then opens the first root and
        /// its first child. The flag clears only if at least one root exists, so an empty tree
        /// retries this on the next change.
        /// </summary>
        internal override bool UpdateTouchUIMode() {
            var moded = base.UpdateTouchUIMode();
            if(moded) {
                if(IsFirstTime) {
                    treeList1.CollapseAll();
                    if(treeList1.Nodes.Count > 0)
                        treeList1.Nodes[0].Expanded = true;
                    if(treeList1.Nodes.Count > 0) {
                        treeList1.Nodes[0].Expanded = true;
                        if(treeList1.Nodes[0].Nodes.Count > 0) {
                            treeList1.Nodes[0].Nodes[0].Expanded = true;
                        }
                        IsFirstTime = false;
                    }
                }
            } return moded;
        }

        /// <summary>
        /// Keeps the roots whose vtyp_issales flag matches a requested activity: sales roots for
        /// Sales, the others for Purchases. It then reloads the invoices of just those subtrees.
        /// </summary>
        public void ReloadFromRoot(ActivityEnum[] activities) {
            newload = true;
            var selectedroot = rootnodes.Where(p =>
            ((bool)p["vtyp_issales"] && activities.Contains(ActivityEnum.Sales))
            || (!(bool)p["vtyp_issales"] && activities.Contains(ActivityEnum.Purchases))).Select(p => (int)p["vtyp_code"]);
            CreateInvoicesList(treeList1.Nodes.Where(p => selectedroot.Contains((int)p.Tag)));
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            if(!DesignTimeTools.IsDesignMode) {
                allowDataSourceChanged = true;
                // The height is the larger of the font height and the image height, plus 5. For
                // example, a 13 px font with 16 px images gives 21.
                treeList1.RowHeight = Math.Max(Convert.ToInt32(this.treeList1.Font.GetHeight()), icFolders.ImageSize.Height) + 5;
                // Expects at least one root node to exist once the control has loaded.
                treeList1.FocusedNode = treeList1.Nodes[0];
                if(ExpandAllNodes) {
                    treeList1.ExpandAll();
                }
            }
        }

        public void ExpandAllNodesNow() {
            treeList1.ExpandAll();
        }
        private TreeListNode GetRootParent(TreeListNode item) {
            if(item.ParentNode != null)
                return GetRootParent(item.ParentNode);
            else return item;
        }
        /// <summary>
        /// Selects the root ancestor of the matching node, not the node itself. An unknown code
        /// does nothing.
        /// </summary>
        public void FocusItem(int vtyp_code) {
            var node = treeList1.FindNode(p => p.Tag.Equals(vtyp_code));
            if(node != null) {
                var parent = GetRootParent(node);
                parent.Selected = true;
            }
        }

        private void InitData() {
            if(!DesignTimeTools.IsDesignMode) {
                // The first placeholder is "0" for ucInvoicesTreeForSelection and "-1" otherwise.
                // The second and third become "-- " unless ShowOnlyIfModuleAvailable is true and
                // TimeSheets or ServiceDesk access is missing, in which case they are empty.
                var rows = Configuration.conn.QueryScriptList(string.Format(
                    VoucherType.Queries.vouchertypesintree, this is ucInvoicesTreeForSelection ? "0" : "-1", !(ShowOnlyIfModuleAvailable() && !ModulesAccess.CheckArea(ModulesEnum.TimeSheets)) ? "-- " : "", !(ShowOnlyIfModuleAvailable()  && !ModulesAccess.CheckArea(ModulesEnum.ServiceDesk)) ? "-- " : ""));
                // Roots are the rows with neither a parent nor a relative. Each root node is
                // tagged with its vtyp_code.
                rootnodes = rows.Where(p => p["vtyp_lval_code_parent"] is DBNull && p["vtyp_relative"] is DBNull);
                foreach(var item in rootnodes) {
                    treeList1.AppendNode(new object[] { item["descr"] },
                   null, (int)item["vtyp_code"]);
                }
                // Sorts by vtyp_order, then by parent code descending, with a missing parent
                // ranked as -9999 so it comes last.
                AllVouchersChildren = rows.Except(rootnodes).OrderBy(p => p["vtyp_order"])
                    .ThenByDescending(p => p["vtyp_lval_code_parent"] is DBNull ? -9999 : p["vtyp_lval_code_parent"]);
                foreach(var item in AllVouchersChildren) {
                    AppendNode(item, AllVouchersChildren);
                }
                for(int i = 0; i < treeList1.Nodes.Count; i++) {
                    treeList1.Nodes[i].Expanded = true;
                }
                allowDataSourceChanged = true;
            }
        }

        /// <summary>
        /// Adds a row under the node whose tag matches the row's parent or its relative. If the
        /// parent is not in the tree yet, it is appended first by recursion. Rows that have a
        /// relative are never added as nodes. A row with no parent whose relative is missing is
        /// skipped. First throws if the parent code has no row.
        /// </summary>
        private void AppendNode(Dict vi, IEnumerable<Dict> children) {
            if(treeList1.FindNode(p => p.Tag.Equals(vi["vtyp_code"])) != null)
                return;
            var node = treeList1.FindNode(p =>
                p.Tag.Equals(vi["vtyp_lval_code_parent"]) || p.Tag.Equals(vi["vtyp_relative"]));
            if(node == null && vi["vtyp_lval_code_parent"] is DBNull)
                return;
            while(node == null) {
                AppendNode(children.First(p => p["vtyp_code"].Equals(vi["vtyp_lval_code_parent"])), children);
                node = treeList1.FindNode(p => p.Tag.Equals(vi["vtyp_lval_code_parent"]));
            }
            if(vi["vtyp_relative"] is DBNull)
                treeList1.AppendNode(new object[] { vi["descr"] }, node, (int)vi["vtyp_code"]);
        }

        /// <summary>
        /// Climbs to the root of the node with this tag, then reloads that whole subtree: the root
        /// first, because only its visit queries. BeginUpdate and EndUpdate defer repainting, and
        /// the finally block runs EndUpdate even when loading fails.
        /// </summary>
        public void UpdateMessagesList(int nodetag, bool updatedatasource) {
            var node = treeList1.FindNode(p => p.Tag.Equals(nodetag));
            if(node != null) {
                var letstart = node;
                while(letstart != null && letstart.ParentNode != null)
                {
                    letstart = letstart.ParentNode;
                }
                newload = true;
                letstart.TreeList.BeginUpdate();
                try {
                    CreateInvoicesForNode(letstart);
                    CreateInvoicesList(letstart.Nodes);
                }finally {
                    letstart.TreeList.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Visits nodes depth-first, parent before children. Entering any root sets newload, so
        /// each root gets its own query and its descendants reuse it.
        /// </summary>
        private void CreateInvoicesList(IEnumerable<TreeListNode> nodes) {
            foreach(var item in nodes) {
                if(item.ParentNode == null)
                    newload = true;
                CreateInvoicesForNode(item);
                CreateInvoicesList(item.Nodes);
            }
        }

        /// <summary>
        /// Collects the node's tag and the tags of all nodes below it. A child with children is
        /// added twice, because the recursion adds it again. For root R, child A and grandchild B
        /// the list is R, A, A, B.
        /// </summary>
        private void DiveIntoChildren(TreeListNode node, List<int> list) {
            list.Add((int)node.Tag);
            foreach(var item in node.Nodes) {
                list.Add((int)item.Tag);
                if(item.Nodes != null && item.Nodes.Count > 0)
                    DiveIntoChildren(item, list);
            }
        }

        /// <summary>
        /// Computes one node's invoices: its own code plus all descendant codes, together with
        /// voucher types linked through RelativeVouchersList. The filtered result is stored in
        /// colData.
        /// </summary>
        private void CreateInvoicesForNode(TreeListNode node) {
            var children = new List<int>();
            var relativeinvoices = new List<int>();
            int vouchertype = 0;
            if(node.Tag is int) {
                vouchertype = (int)node.Tag;
            }
            DiveIntoChildren(node, children);
            if(!emptylists) {
                if(Configuration2.data == null)
                    Configuration2.data = new tornevo.Core.Data(null, false, true);
                // First pass: for each distinct code, looks up its lval key and collects the Keys
                // of the pairs whose Value equals that key.
                foreach(var item in children.Distinct()) {
                    var ilval = Configuration2.data.LvalToVtyp.GetKeyFromValue(item);
                    var items = RelativeVouchersList.FindAll(p =>  ilval == p.Value);
                    items.ForEach(k => { if(!relativeinvoices.Contains(k.Key)) { relativeinvoices.Add(k.Key); } });
                    
                }
                // Second pass over a snapshot of the first pass, so relatives of relatives are
                // added only one level deep.
                foreach(var item in relativeinvoices.ToArray()) {
                    var ilval = Configuration2.data.LvalToVtyp.GetKeyFromValue(item);
                    var items = RelativeVouchersList.FindAll(p =>  ilval == p.Value);
                    items.ForEach(k => { if(!relativeinvoices.Contains(k.Key)) { relativeinvoices.Add(k.Key); } });
                }
                if(newload) {
                    invoices = new List<Invoice>(PersistentData.ObjectLists.GetInvoices(null, children, relativeinvoices, Datecondition, default(int?), vouchertype == 524, default(string), default(TaskMeasurement)));
                }
                newload = false;
                // A type marked not visible is hidden when the loaded list is empty. That list
                // belongs to the whole root subtree, not to this node alone. A hidden node keeps
                // no colData value.
                if(AllVouchersChildren.FirstOrDefault(p => (bool)p["vtyp_visible"] == false && p["vtyp_code"].ToString() == node.Tag.ToString()) != null && invoices.Count() == 0) {
                    node.Visible = false;
                    return;
                }
            }
            // When no query has run, invoices is null and the node ends up with an empty list.
            var data = (invoices ?? new List<Invoice>()).Where(p => relativeinvoices.Contains(p.VoucherType) || children.Contains(p.vtyp_code)).ToList();
            var codes = data.Select(x => x.Code);
            // For nodes whose Data is 524 or 547, this node's invoices replace the cached invoices
            // with the same Code under Sales or Purchases. An empty result leaves the cache
            // unchanged.
            if (node.Data is int && (int)node.Data == 524) {
                if (!CachedData.Invoices.ContainsKey(ActivityEnum.Sales)) CachedData.Invoices.Add(ActivityEnum.Sales, new List<Invoice>());
                if (data.Any()) { CachedData.Invoices[ActivityEnum.Sales].RemoveAll(x => codes.Contains(x.Code)); CachedData.Invoices[ActivityEnum.Sales].AddRange(data); }
            }
            else if (node.Data is int && (int)node.Data == 547) {
                if (!CachedData.Invoices.ContainsKey(ActivityEnum.Purchases)) CachedData.Invoices.Add(ActivityEnum.Purchases, new List<Invoice>());
                if (data.Any()) { CachedData.Invoices[ActivityEnum.Purchases].RemoveAll(x => codes.Contains(x.Code)); CachedData.Invoices[ActivityEnum.Purchases].AddRange(data); }
            }
            node.SetValue(colData, emptylists? new List<Invoice>():data);
        }

        private void SetupFindPanel() {
            treeList1.OptionsBehavior.EnableFiltering = true;
            treeList1.OptionsFind.AlwaysVisible = true;
            treeList1.OptionsFind.AllowFindPanel = true;
            treeList1.OptionsFind.ShowCloseButton = false;
            treeList1.OptionsFind.ShowClearButton = false;
            treeList1.OptionsFind.ShowFindButton = false;
            // ParentBranch keeps the ancestors of matching nodes visible while the tree is
            // filtered.
            treeList1.OptionsFilter.FilterMode = FilterMode.ParentBranch;
            treeList1.OptionsFind.FindNullPrompt = Resource1.PleaseTypeVoucherType;
        }

        protected override void LookAndFeelStyleChanged() {
            base.LookAndFeelStyleChanged();
            // Uses the skin's Control color for both empty space and rows, so rows blend into the
            // background.
            Color newEmptySpaceColor = CommonSkins.GetSkin(UserLookAndFeel.Default).Colors.GetColor("Control");
            treeList1.Appearance.Empty.BackColor = newEmptySpaceColor;
            treeList1.Appearance.Row.BackColor = newEmptySpaceColor;
        }
        private void treeList1_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            RaiseDataSourceChanged(e.Node);
        }
        private void RaiseDataSourceChanged(TreeListNode node) {
            // Sends nothing when no handler is attached, before loading finishes, or for the
            // auto-filter row.
            if(DataSourceChanged != null && allowDataSourceChanged && !(node is TreeListAutoFilterNode))
                DataSourceChanged(treeList1, new DataSourceChangedEventArgs(GetNodeCaption(node), node.GetValue(colData), node.Tag));
        }

        /// <summary>
        /// Prefixes each ancestor's name in turn. Leaf L under A under root R gives "R - A - L".
        /// </summary>
        internal string GetNodeCaption(TreeListNode node) {
            string res = string.Format("{0}", node.GetValue(colName));
            while(node.ParentNode != null) {
                node = node.ParentNode;
                res = string.Format("{0} - {1}", node.GetValue(colName), res);
            }
            return res;
        }

        /// <summary>
        /// Adds counts to the name cell using HTML tags, which repositoryItemButtonEdit1 can draw.
        /// Types marked not visible get a distinct color, and the others are colored by focus. With
        /// 3 drafts out of 10 invoices and both options on, the text reads "Name [3/10]". With
        /// drafts only shown, it reads "Name [3]".
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e) {
            if(DesignTimeTools.IsDesignMode)
                return;
            if(e.Node is TreeListAutoFilterNode) return;
            if(e.Column == colName) {
                string state = "";
                if(AllVouchersChildren != null && AllVouchersChildren.FirstOrDefault(p => (bool)p["vtyp_visible"] == false && p["vtyp_code"].ToString() == e.Node.Tag.ToString()) != null)
                {
                    state= ColorHelper.GetHtmlTextColor(false, true);
                }
                else if(treeList1.FocusedNode!=null) {
                    state = ColorHelper.GetHtmlTextColor(treeList1.FocusedNode.Equals(e.Node), false);
                }
                var WhatToShow = e.Node.GetValue(colName);
                var data = e.Node.GetValue(colData) as List<Invoice>;
                var DraftColor = EditorHelper.ColorEnumToHex(EditorHelper.ColorEnum.Red, false).Key;
                var draftcount = data != null ? GetDraftInvoicesCount(data) : 0;
                if(data != null) {
                    if(draftcount > 0 && DataHelper.ShowDraftInvoicesCount) {
                        if(DataHelper.ShowAllInvoicesCount)
                            e.CellText = $"<Color={state}>{WhatToShow}<Size=-1><Color={state}> [<Color={DraftColor}>{draftcount}<Color={state}>/<Color={ColorHelper.HtmlQuestionColor}>{data.Count}<Color={DraftColor}><Color={state}>]";
                        else
                            e.CellText = $"<Color={state}>{WhatToShow}<Size=-1><Color={DraftColor}> [{draftcount}]";
                    }
                    else {
                        if(DataHelper.ShowAllInvoicesCount && data.Count>0)
                            e.CellText = $"<Color={state}>{WhatToShow}<Size=-1><Color={ColorHelper.HtmlQuestionColor}> [{data.Count}]";
                    }
                }
                else {
                    // Nodes without a list, such as hidden ones, are marked handled so the default
                    // painting is skipped.
                    e.Handled = true;
                }
            }
        }
        /// <summary>
        /// Drafts are the invoices whose IsFinal is false.
        /// </summary>
        private int GetDraftInvoicesCount(List<Invoice> list) {
            return list.Count(p => !p.IsFinal);
        }
        
        internal void RefreshTreeList() {
            treeList1.LayoutChanged();
        }

        private void treeList1_MouseDown(object sender, MouseEventArgs e) {
            if(e.Button == MouseButtons.Right && ShowMenu != null)
                ShowMenu(sender, e);
        }
        internal void UpdateTreeViewInvoices() {
            RefreshTreeList();
            this.RaiseDataSourceChanged(this.treeList1.FocusedNode);
        }

        /// <summary>
        /// Relies on the sales root being the first root and the purchases root the second.
        /// </summary>
        internal TreeListNode GetRootNode(bool issales) {
            return treeList1.Nodes[issales ? 0 : 1];
        }

        internal List<Invoice> GetRootNodeData(bool issales) {
            var data = (List<Invoice>)GetRootNode(issales).GetValue(colData);
            return data;
        }

        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The hidden colData column holds each node's invoice list. colName shows the caption
        /// through an HTML-enabled editor.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ucInvoicesTree));
            treeList1 = new TreeList();
            colName = new TreeListColumn();
            repositoryItemButtonEdit1 = new RepositoryItemButtonEdit();
            colData = new TreeListColumn();
            icFolders = new ImageCollection(components);
            ((ISupportInitialize)treeList1).BeginInit();
            ((ISupportInitialize)repositoryItemButtonEdit1).BeginInit();
            ((ISupportInitialize)icFolders).BeginInit();
            SuspendLayout();
            // treeList1
            treeList1.BorderStyle = BorderStyles.NoBorder;
            treeList1.Columns.AddRange(new TreeListColumn[] { colName, colData });
            resources.ApplyResources(treeList1, "treeList1");
            treeList1.Name = "treeList1";
            treeList1.OptionsBehavior.Editable = false;
            treeList1.OptionsView.ShowColumns = false;
            treeList1.OptionsView.ShowHorzLines = false;
            treeList1.OptionsView.ShowIndentAsRowStyle = true;
            treeList1.OptionsView.ShowIndicator = false;
            treeList1.OptionsView.ShowVertLines = false;
            treeList1.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemButtonEdit1 });
            treeList1.FocusedNodeChanged += new FocusedNodeChangedEventHandler(treeList1_FocusedNodeChanged);
            treeList1.CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(treeList1_CustomDrawNodeCell);
            treeList1.MouseDown += new MouseEventHandler(treeList1_MouseDown);
            // colName
            resources.ApplyResources(colName, "colName");
            colName.ColumnEdit = repositoryItemButtonEdit1;
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.OptionsColumn.AllowFocus = false;
            // repositoryItemButtonEdit1
            repositoryItemButtonEdit1.AllowHtmlDraw = DefaultBoolean.True;
            resources.ApplyResources(repositoryItemButtonEdit1, "repositoryItemButtonEdit1");
            repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
            repositoryItemButtonEdit1.TextEditStyle = TextEditStyles.HideTextEditor;
            // colData
            colData.FieldName = "colData";
            colData.Name = "colData";
            // icFolders
            icFolders.ImageStream = (ImageCollectionStreamer)resources.GetObject("icFolders.ImageStream");
            icFolders.Images.SetKeyName(0, "Inbox_16x16.png");
            icFolders.Images.SetKeyName(1, "SentItems_16x16.png");
            icFolders.Images.SetKeyName(2, "DeletedItems_16x16.png");
            icFolders.Images.SetKeyName(3, "Drafts_16x16.png");
            icFolders.Images.SetKeyName(4, "Customer.png");
            icFolders.Images.SetKeyName(5, "Announcements.png");
            icFolders.Images.SetKeyName(6, "ASP.png");
            icFolders.Images.SetKeyName(7, "IDE.png");
            icFolders.Images.SetKeyName(8, "Frameworks.png");
            icFolders.Images.SetKeyName(9, "WinForms_16x16.png");
            // ucInvoicesTree
            Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(treeList1);
            Name = "ucInvoicesTree";
            ((ISupportInitialize)treeList1).EndInit();
            ((ISupportInitialize)repositoryItemButtonEdit1).EndInit();
            ((ISupportInitialize)icFolders).EndInit();
            ResumeLayout(false);
        }
    }
}
