namespace DevExpress.MailClient.Win {
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using DaltaVio;
    using DaltaVio.DX.Forms;
    using DevExpress.Utils;
    using DevExpress.Utils.Menu;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraLayout;
    using DevExpress.XtraLayout.Utils;
    using DevExpress.XtraNavBar;
    using DevExpress.XtraPrinting;
    using tornevo.Core;

    /// <summary>
    /// A module of the main window: the content shown for one group of the modules navigator.
    /// The navigator creates it once, calls InitModule, then ShowModule/HideModule each time the
    /// user switches to or away from its group; ribbon buttons reach it through ButtonClick.
    /// </summary>
    public class BaseModule : MyUserControl {
        /// <summary>
        /// Set when data shown by other modules changed (for example customers changed while
        /// invoicing), so that a module reloads when shown.
        /// </summary>
        public static bool UpdateDatasources = false;

        /// <summary>
        /// The module's ribbon commands (its own MetaData; the list of a CollectionView keeps the
        /// editing MetaData its Init receives in Metadata).
        /// </summary>
        protected internal MetaData metadata;
        /// <summary>The filter of the module's list (date range and the ribbon's filter buttons).</summary>
        public FilterCriteriaManager FilterCriteriaManager { get; set; }
        /// <summary>The module is shown without the navigator's transition.</summary>
        public bool WithoutAnimation { get; set; }
        /// <summary>The zoom of the module's content (1 = 100%).</summary>
        public float ZoomFactor { get; set; } = 1F;
        protected internal string partName;

        public BaseModule() {
            Dock = DockStyle.Fill;
        }

        public virtual string ModuleName { get { return Name; } }
        public virtual IPrintable PrintableComponent { get { return Grid; } }
        public virtual IPrintable ExportComponent { get { return Grid; } }
        protected virtual GridControl Grid { get { return null; } }
        internal virtual GridColumn[] ColumnsHideTouchUI { get { return null; } }
        protected virtual bool AllowZoomControl { get { return false; } }

        protected IDXMenuManager MenuManager { get; private set; }

        /// <summary>
        /// The main window that hosts this module.
        /// </summary>
        public frmMain OwnerForm { get { return (FindForm() as frmMain) ?? _Program.mainFormNew; } }

        internal virtual void InitModule(IDXMenuManager manager, object data) {
            MenuManager = manager;
        }

        internal virtual void ShowModule(bool firstShow, NavBarGroup group) {
            if (OwnerForm != null)
                OwnerForm.Text = string.IsNullOrEmpty(ModuleName) ? OwnerForm.DefaultCaption : $"{ModuleName} - {OwnerForm.DefaultCaption}";
            if (firstShow) {
                LookAndFeel.StyleChanged += (s, e) => LookAndFeelStyleChanged();
                UpdateTouchUIMode();
            }
            if (UpdateDatasources && !firstShow) {
                UpdateDatasources = false;
                ManualReload();
            }
        }

        internal virtual void HideModule() {
        }

        protected internal virtual void ButtonClick(string tag) {
            if (tag == "rightpanel")
                ToggleRightPanel();
        }

        protected virtual void ShowData(ModuleData data, string caption) {
        }

        protected virtual void ShowData(NavBarItem item) {
        }

        protected virtual void item_LinkClicked(object sender, NavBarLinkEventArgs e) {
            ShowData(e.Link.Item);
        }

        /// <summary>
        /// Adds a link to the module's navigator group. Its Tag carries the data key and the sales
        /// flag (ModuleData) that item_LinkClicked reads back.
        /// </summary>
        protected NavBarItemLink AddNavBarItem(NavBarGroup group, string caption, bool issales, string imageuri, object data) {
            NavBarItem item = new NavBarItem(caption);
            item.Tag = new ModuleData(data, issales);
            if (!string.IsNullOrEmpty(imageuri))
                item.ImageOptions.LargeImageUri.Uri = imageuri;
            item.LinkClicked += new NavBarLinkEventHandler(this.item_LinkClicked);
            return group.ItemLinks.Add(item);
        }

        /// <summary>
        /// Shows the part and the number of rows of the view in the status bar of the main window.
        /// </summary>
        protected void ShowInfo(GridView view) {
            if (view == null || OwnerForm == null) return;
            OwnerForm.SetStatusInfo($"{partName} {view.DataRowCount}".Trim());
        }

        internal virtual bool UpdateTouchUIMode() {
            var touch = MetaData.IsTouchMode();
            if (ColumnsHideTouchUI != null)
                foreach (var col in ColumnsHideTouchUI)
                    col.Visible = !touch;
            return touch;
        }

        protected virtual void LookAndFeelStyleChanged() {
        }

        /// <summary>The ribbon's refresh button reloads the module.</summary>
        protected void BindManualRefreshButton() {
            metadata?.BindRibbonButton("refresh", item => ManualReload(), metadata.AlwaysTrue);
        }

        protected virtual void ManualReload() {
            ReloadViewAndRefocus();
        }

        public virtual void ReloadViewAndRefocus(ActivityEnum[] activities) {
            ReloadViewAndRefocus();
        }

        public virtual void ReloadViewAndRefocus(params int[] id) {
        }

        protected internal virtual void RecordsDataChanged(object sender, DataSourceChangedEventArgs args) {
        }

        public virtual void SendKeyDown(KeyEventArgs e) {
        }

        public void SetupGlobalSettings() {
            DoubleBuffered = _Program.Global_UseDoubleBuffered;
            this.SetupGlobalControlSettings();
        }

        #region right panel
        /// <summary>
        /// The layout item of an optional side panel (for example the invoice preview) and the
        /// ribbon toggle that shows or hides it.
        /// </summary>
        protected LayoutControlItem RightPanel { get; set; }
        protected BarButtonItem RightPanelToggleButton { get; set; }

        protected bool IsRightPanelVisible { get { return RightPanel != null && RightPanel.Visibility == LayoutVisibility.Always; } }

        protected void ToggleRightPanel() {
            if (RightPanel == null) return;
            RightPanel.Visibility = IsRightPanelVisible ? LayoutVisibility.Never : LayoutVisibility.Always;
            SyncToggleButton(RightPanelToggleButton, RightPanel);
        }

        protected static void SyncToggleButton(BarButtonItem button, LayoutControlItem panel) {
            if (button == null || panel == null) return;
            button.ButtonStyle = BarButtonStyle.Check;
            button.Down = panel.Visibility == LayoutVisibility.Always;
        }
        #endregion
    }

    /// <summary>
    /// What the modules navigator keeps on each navigator group: the module type to create, the
    /// module once created, and the link last clicked in the group.
    /// </summary>
    public class NavBarGroupTagObject {
        public NavBarGroupTagObject(string name, Type moduleType) {
            Name = name;
            ModuleType = moduleType;
        }
        public string Name { get; }
        public Type ModuleType { get; }
        public BaseModule Module { get; set; }
        public NavBarItemLink ActiveItemLink { get; set; }
    }
}
