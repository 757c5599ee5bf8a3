// Stand-in for DevExpress (v24.2 API): DevExpress.XtraBars.Ribbon. The ribbon is a WinForms control with a row of
// page tabs and a ToolStrip of the selected page's groups and items; a RibbonForm is an XtraForm that shows it.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Ribbon
{
    /// <summary>
    /// Imitates the ribbon types with plain WinForms controls. RibbonControl draws its visible
    /// pages as a ToolStrip of tab buttons, and the selected page's visible groups as a second
    /// ToolStrip of items, with separators between groups. Adding pages or groups through the
    /// collections sets their owner and calls Refresh2 to rebuild both strips. BeginInit and
    /// BeginUpdate raise a lock count that holds back rebuilding until EndInit or EndUpdate.
    /// KeepOutermost sends the ribbon and the status bar back whenever their parent gets a new
    /// control, so they dock at the form's edges.
    /// </summary>
    [Flags] public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }
    public enum RibbonControlStyle { Default, Office2007, Office2010, Office2013, MacOffice, TabletOffice, OfficeUniversal, Office2019, Office365 }
    public enum RibbonVisibility { Auto, Visible, Hidden }
    public enum RibbonPageGroupAlignment { Default, Near, Far }
    public enum ShowPageHeadersMode { Default, Show, Hide, ShowOnMultiplePages }
    public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }
    public enum RibbonPageGroupState { Auto, Expanded, Collapsed }
    public enum CommandLayout { Classic, Simplified }

    public class RibbonPageGroupItemLinkCollection : BarItemLinkCollection { }
    public class RibbonPageGroup : Component
    {
        public RibbonPageGroup() { }
        public RibbonPageGroup(string text) { Text = text; }
        public string Name { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool AllowTextClipping { get; set; } = true;
        public bool ShowCaptionButton { get; set; } = true;

        public DefaultBoolean CaptionButtonVisible { get; set; }
        public RibbonPageGroupAlignment Alignment { get; set; }
        public RibbonPageGroupState State { get; set; }
        public RibbonPageGroupItemLinkCollection ItemLinks { get; } = new RibbonPageGroupItemLinkCollection();
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public Image Glyph { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public RibbonPage Page { get; internal set; }
        public RibbonControl Ribbon => Page?.Ribbon;
        public event RibbonPageGroupEventHandler CaptionButtonClick;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
    }
    public class RibbonPageGroupEventArgs : EventArgs { public RibbonPageGroupEventArgs(RibbonPageGroup g) { PageGroup = g; } public RibbonPageGroup PageGroup { get; } }
    public delegate void RibbonPageGroupEventHandler(object sender, RibbonPageGroupEventArgs e);
    public class RibbonPageGroupCollection : List<RibbonPageGroup>
    {
        readonly RibbonPage page;
        public RibbonPageGroupCollection(RibbonPage page) { this.page = page; }
        public new void Add(RibbonPageGroup g) { g.Page = page; base.Add(g); page.Ribbon?.Refresh2(); }
        public void AddRange(RibbonPageGroup[] groups) { foreach (var g in groups) Add(g); }
        public RibbonPageGroup GetGroupByName(string name) => this.FirstOrDefault(g => g.Name == name);
        public RibbonPageGroup this[string text] => this.FirstOrDefault(g => g.Text == text || g.Name == text);
        public new void Insert(int index, RibbonPageGroup g) { g.Page = page; base.Insert(Math.Min(index, Count), g); }
    }
    public class RibbonPage : Component
    {
        public AccessibleRole AccessibleRole { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        public RibbonPage() { Groups = new RibbonPageGroupCollection(this); }
        public RibbonPage(string text) : this() { Text = text; }
        public string Name { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public bool Visible { get => visible; set { visible = value; Ribbon?.Refresh2(); } }
        bool visible = true;
        public RibbonPageGroupCollection Groups { get; }
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public RibbonPageAppearance Appearance { get; } = new RibbonPageAppearance();
        public RibbonPageCategory Category { get; set; }
        public RibbonControl Ribbon { get; internal set; }
        public int MergeOrder { get; set; }
        public RibbonPageInfo PageInfo => new RibbonPageInfo { IsSelected = Ribbon?.SelectedPage == this };
        public RibbonPageGroup GetGroupByName(string name) => Groups.GetGroupByName(name);
        public override string ToString() => Text;
    }
    public class RibbonPageInfo { public bool IsSelected { get; set; } public Rectangle Bounds { get; set; } }
    public class RibbonPageAppearance { public AppearanceObject Normal { get; } = new AppearanceObject(); public AppearanceObject Hovered { get; } = new AppearanceObject(); public AppearanceObject Pressed { get; } = new AppearanceObject(); }
    public class RibbonPageCollection : List<RibbonPage>
    {
        readonly RibbonControl ribbon;
        public RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }
        public new void Add(RibbonPage p) { p.Ribbon = ribbon; base.Add(p); ribbon?.Refresh2(); }
        public void AddRange(RibbonPage[] pages) { foreach (var p in pages) Add(p); }
        public RibbonPage Add(string text) { var p = new RibbonPage(text); Add(p); return p; }
        public new void Insert(int index, RibbonPage p) { p.Ribbon = ribbon; base.Insert(Math.Min(index, Count), p); ribbon?.Refresh2(); }
        public RibbonPage this[string text] => this.FirstOrDefault(p => p.Text == text || p.Name == text);
        public RibbonPage GetPageByName(string name) => this.FirstOrDefault(p => p.Name == name);
    }
    public class RibbonPageCategory : Component { public string Name { get; set; } public string Text { get; set; } public bool Visible { get; set; } = true; public Color Color { get; set; } public RibbonPageCollection Pages { get; } = new RibbonPageCollection(null); public List<RibbonPage> GetVisiblePages() => Pages.Where(p => p.Visible).ToList(); internal RibbonControl Owner; }
    public class RibbonPageCategoryCollection : List<RibbonPageCategory> { public void AddRange(RibbonPageCategory[] c) => base.AddRange(c); }
    public class RibbonQuickAccessToolbar { public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection(); public bool ShowCustomizeItem { get; set; } = true; }
    public class RibbonPageChangingEventArgs : CancelEventArgs { public RibbonPageChangingEventArgs(RibbonPage page) { Page = page; } public RibbonPage Page { get; } }
    public delegate void RibbonPageChangingEventHandler(object sender, RibbonPageChangingEventArgs e);
    public class RibbonOptionsTouch { public bool ShowTouchUISelectorInQAT { get; set; } public bool ShowTouchUISelectorVisibilityItemInQATMenu { get; set; } public DefaultBoolean TouchUI { get; set; } }
    public class RibbonOptionsExpandCollapseMenu { public bool ShowRibbonLayoutGroup { get; set; } public bool ShowRibbonLayoutItem { get; set; } }

    /// <summary>The ribbon: page tabs and the selected page's items as ToolStrip buttons.</summary>
    public class RibbonControl : Control, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        readonly ToolStrip tabs = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, RenderMode = ToolStripRenderMode.System };
        readonly ToolStrip items = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, ImageScalingSize = new Size(24, 24), AutoSize = false, Height = 46 };
        RibbonPage selected; int lockCount;
        public RibbonControl()
        {
            Pages = new RibbonPageCollection(this);
            Dock = DockStyle.Top;
            Controls.Add(items); Controls.Add(tabs);
            Height = 74;
            Manager = new RibbonBarManager(this);
        }
        public RibbonPageCollection Pages { get; }
        /// <summary>
        /// MergedPages is just the ribbon's own Pages in this stub. In DevExpress it is a separate
        /// collection that holds the pages merged in from a child ribbon.
        /// </summary>
        public RibbonPageCollection MergedPages => Pages;
        public RibbonPageCategoryCollection PageCategories { get; } = new RibbonPageCategoryCollection();
        public RibbonPageCategory DefaultPageCategory { get; } = new RibbonPageCategory();
        /// <summary>All pages of the ribbon: its own and those of its page categories (a new list each time).</summary>
        public RibbonPageCategory TotalPageCategory { get { var c = new RibbonPageCategory(); List<RibbonPage> all = c.Pages; all.AddRange(Pages); foreach (var pc in PageCategories) all.AddRange(pc.Pages); return c; } }
        public RibbonBarItems Items { get; } = new RibbonBarItems();
        public BarManager Manager { get; }
        public RibbonQuickAccessToolbar Toolbar { get; } = new RibbonQuickAccessToolbar();
        public BarItemLinkCollection PageHeaderItemLinks { get; } = new BarItemLinkCollection();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public BarButtonItem ExpandCollapseItem { get; set; } = new BarButtonItem();
        public BarItem SearchEditItem { get; set; }
        public object ApplicationButtonDropDownControl { get; set; }
        public string ApplicationButtonText { get; set; }
        public Image ApplicationIcon { get; set; }
        public int MaxItemId { get; set; }
        public RibbonControlStyle RibbonStyle { get; set; }
        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }
        public RibbonQuickAccessToolbarLocation ToolbarLocation { get; set; }
        public DefaultBoolean ShowApplicationButton { get; set; }
        public bool ShowToolbarCustomizeItem { get; set; } = true;

        public DefaultBoolean ShowExpandCollapseButton { get; set; }
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }
        public DefaultBoolean ShowSearchItem { get; set; }
        public DefaultBoolean ShowMoreCommandsButton { get; set; }
        public DefaultBoolean ShowQatLocationSelector { get; set; }

        public bool ShowCategoryInCaption { get; set; } = true;

        public bool ShowToolTips { get; set; } = true;
        public bool AllowMinimizeRibbon { get; set; } = true;
        public bool AllowKeyTips { get; set; } = true;
        public bool AllowTrimPageText { get; set; } = true;
        public bool AllowCustomization { get; set; }
        public bool AutoSizeItems { get; set; }

        public DefaultBoolean DrawGroupCaptions { get; set; }
        public DefaultBoolean DrawGroupsBorder { get; set; }

        public bool Minimized { get; set; }

        public DevExpress.XtraBars.Ribbon.CommandLayout CommandLayout { get; set; }
        public RibbonControlColorScheme ColorScheme { get; set; }
        public float VisibleRangeMaximumScaleFactor { get; set; }
        public RibbonOptionsTouch OptionsTouch { get; } = new RibbonOptionsTouch();
        public RibbonOptionsExpandCollapseMenu OptionsExpandCollapseMenu { get; } = new RibbonOptionsExpandCollapseMenu();
        public RibbonStatusBar StatusBar { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public object HtmlImages { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        /// <summary>
        /// MergeOwner is always null in this stub, even while this ribbon is merged into another.
        /// In DevExpress a merged child ribbon reports the parent ribbon it is merged into.
        /// </summary>
        public RibbonControl MergeOwner => null;
        public RibbonControl MergedRibbon { get; private set; }
        public event ItemClickEventHandler ItemClick, ItemPress;
        public event EventHandler SelectedPageChanged, Merge2, UnMerge2, MinimizedChanged;
        public event RibbonPageChangingEventHandler SelectedPageChanging;
        public event RibbonMergeEventHandler Merge, UnMerge;
        public event EventHandler<EventArgs> ApplicationButtonClick2;
        public event EventHandler ApplicationButtonClick, ApplicationButtonDoubleClick, ShowCustomizationMenu2;
        public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;
        internal void RaiseItemClick(BarItem item, ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
        public RibbonPage SelectedPage
        {
            get => selected ?? Pages.FirstOrDefault(p => p.Visible);
            set
            {
                if (selected == value) return;
                var c = new RibbonPageChangingEventArgs(value);
                SelectedPageChanging?.Invoke(this, c);
                if (c.Cancel) return;
                selected = value;
                Refresh2();
                SelectedPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }
        public RibbonPage GetPageByName(string name) => Pages.GetPageByName(name);
        public RibbonPageGroup GetGroupByName(string name) => Pages.SelectMany(p => p.Groups).FirstOrDefault(g => g.Name == name);
        /// <summary>
        /// MergeRibbon only records the child and raises Merge, so none of the child's pages appear
        /// in this ribbon. DevExpress adds the child ribbon's pages and items to the parent.
        /// </summary>
        public void MergeRibbon(RibbonControl ribbon) { MergedRibbon = ribbon; Merge?.Invoke(this, new RibbonMergeEventArgs(ribbon)); }
        public void UnMergeRibbon() { var r = MergedRibbon; MergedRibbon = null; UnMerge?.Invoke(this, new RibbonMergeEventArgs(r)); }
        public void BeginInit() => lockCount++;
        public void EndInit() { if (lockCount > 0) lockCount--; Refresh2(); }
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() => EndInit();
        public void ForceInitialize() => Refresh2();
        /// <summary>
        /// Showing and hiding the application button content do nothing in this stub, unlike
        /// DevExpress, which opens and closes that content.
        /// </summary>
        public void ShowApplicationButtonContentControl() { }
        public void HideApplicationButtonContentControl() { }
        public void Minimize2() { }
        /// <summary>
        /// CalcHitInfo ignores the point and returns an empty hit info with no page, group or item.
        /// DevExpress reports the ribbon element under the point.
        /// </summary>
        public RibbonHitInfo CalcHitInfo(Point pt) => new RibbonHitInfo();
        /// <summary>Rebuilds the page tabs and the selected page's items.</summary>
        public void Refresh2()
        {
            if (lockCount > 0) return;
            tabs.Items.Clear();
            foreach (var p in Pages.Where(p => p.Visible))
            {
                var page = p;
                var b = new ToolStripButton(p.Text ?? p.Name) { Checked = p == SelectedPage, CheckOnClick = false };
                b.Click += (s, e) => SelectedPage = page;
                tabs.Items.Add(b);
            }
            items.Items.Clear();
            var sel = SelectedPage;
            if (sel != null)
                foreach (var g in sel.Groups.Where(g => g.Visible))
                {
                    if (items.Items.Count > 0) items.Items.Add(new ToolStripSeparator());
                    foreach (var l in g.ItemLinks)
                    {
                        if (l.Item == null || l.Item.Visibility == BarItemVisibility.Never) continue;
                        l.Item.Ribbon = this;
                        if (l.BeginGroup && items.Items.Count > 0) items.Items.Add(new ToolStripSeparator());
                        var ti = l.Item.CreateToolStripItem(l);
                        if (ti is ToolStripButton tb && l.Item.RibbonStyle.HasFlag(RibbonItemStyles.Large)) { tb.TextImageRelation = TextImageRelation.ImageAboveText; }
                        items.Items.Add(ti);
                    }
                }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Refresh2(); }
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); outer.Follow(this); }
        readonly KeepOutermost outer = new KeepOutermost();
    }
    /// <summary>A ribbon (or its status bar) stays the outermost docked control of its parent: it is sent to the back
    /// again whenever the parent gets another control, so it docks before the others (the form's panels come under the
    /// ribbon, not beneath it).</summary>
    internal sealed class KeepOutermost
    {
        Control parent, self;
        internal void Follow(Control c)
        {
            if (parent != null) parent.ControlAdded -= Added;
            self = c; parent = c.Parent;
            if (parent == null) return;
            parent.ControlAdded += Added;
            c.SendToBack();
        }
        void Added(object s, ControlEventArgs e) { if (e.Control != self && self.Dock != DockStyle.None && self.Dock != DockStyle.Fill) self.SendToBack(); }
    }
    public enum RibbonControlColorScheme { Default, Yellow, Blue, Orange, Green, Red, Purple, DarkBlue }
    /// <summary>
    /// Both MergedChild and MergeOwner are set to the same merged ribbon here. In DevExpress,
    /// MergeOwner is the parent ribbon that receives the merge.
    /// </summary>
    public class RibbonMergeEventArgs : EventArgs { public RibbonMergeEventArgs(RibbonControl merged) { MergedChild = merged; MergeOwner = merged; } public RibbonControl MergedChild { get; } public RibbonControl MergeOwner { get; } }
    public delegate void RibbonMergeEventHandler(object sender, RibbonMergeEventArgs e);
    public class RibbonCustomizationMenuEventArgs : EventArgs { public DevExpress.XtraBars.PopupMenu CustomizationMenu { get; set; } public RibbonHitInfo HitInfo { get; set; } public BarItemLink Link { get; set; } public bool ShowCustomizationMenu { get; set; } = true; }
    public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);
    public class RibbonHitInfo { public RibbonPage Page { get; set; } public RibbonPageGroup PageGroup { get; set; } public BarItemLink Item { get; set; } public bool InPage => Page != null; public bool InItem => Item != null; }
    public class RibbonBarItems : List<BarItem>
    {
        public void AddRange(BarItem[] items) => base.AddRange(items);
        public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id);
        public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
        public BarItem CreateButton(string caption) { var b = new BarButtonItem { Caption = caption }; Add(b); return b; }
    }
    public class RibbonBarManager : BarManager { public RibbonBarManager(RibbonControl ribbon) { Ribbon = ribbon; } public RibbonControl Ribbon { get; } }

    public class RibbonStatusBar : Control
    {
        readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false };
        public RibbonStatusBar() { Dock = DockStyle.Bottom; Height = 24; Controls.Add(strip); ItemLinks.CollectionChanged += (s, e) => Rebuild(); }
        readonly KeepOutermost outer = new KeepOutermost();
        protected override void OnParentChanged(EventArgs e) { base.OnParentChanged(e); outer.Follow(this); }
        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public bool ShowSizeGrip { get; set; }
        public event ItemClickEventHandler ItemClick;
        void Rebuild()
        {
            strip.Items.Clear();
            foreach (var l in ItemLinks)
            {
                if (l.Item == null) continue;
                var ti = l.Item.CreateToolStripItem(l);
                if (l.Item.Alignment == BarItemLinkAlignment.Right) ti.Alignment = ToolStripItemAlignment.Right;
                strip.Items.Add(ti);
            }
        }
    }

    public class ApplicationMenu : DevExpress.XtraBars.PopupMenu
    {
        public ApplicationMenu() { }
        public ApplicationMenu(IContainer container) : base(container) { }
        public Control RightPaneControlContainer { get; set; }
        public bool ShowRightPane { get; set; }
        public int RightPaneWidth { get; set; }
        public Control BottomPaneControlContainer { get; set; }
        public bool ShowBottomPane { get; set; }
    }
    /// <summary>
    /// ShowPopup and HidePopup do nothing in this stub, so the container never appears as a popup,
    /// unlike DevExpress.
    /// </summary>
    public class PopupControlContainer : Panel { public RibbonControl Ribbon { get; set; } public BarManager Manager { get; set; } public bool ShowCloseButton { get; set; } public bool ShowSizeGrip { get; set; } public void ShowPopup(Point p) { } public void HidePopup() { } }

    /// <summary>A form with a ribbon: an XtraForm that docks its Ribbon at the top.</summary>
    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        RibbonControl ribbon;
        public RibbonForm() { }
        public RibbonControl Ribbon { get => ribbon; set { ribbon = value; if (value != null && value.Parent == null) Controls.Add(value); } }
        public RibbonStatusBar StatusBar { get; set; }
        public RibbonVisibility RibbonVisibility { get; set; }

        public DefaultBoolean AllowRibbonFormCustomization { get; set; }

    }
    public class RibbonGalleryBarItemGallery : BaseGallery { public int ColumnCount { get; set; } public int RowCount { get; set; } public bool ShowItemText { get; set; } public Size ImageSize { get; set; } }
    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
        public bool AllowHoverImages { get; set; }
        public DevExpress.XtraBars.Ribbon.Gallery.ShowScrollBar ShowScrollBar { get; set; }
        public DevExpress.XtraBars.Ribbon.Gallery.ItemCheckMode ItemCheckMode { get; set; }

        public event GalleryItemClickEventHandler ItemClick;
        public List<GalleryItem> GetCheckedItems() => Groups.SelectMany(g => g.Items).Where(i => i.Checked).ToList();
        public List<GalleryItem> GetAllItems() => Groups.SelectMany(g => g.Items).ToList();
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
    public class GalleryItemGroupCollection : List<GalleryItemGroup> { public void AddRange(GalleryItemGroup[] g) => base.AddRange(g); }
    public class GalleryItemGroup { public GalleryItemGroup() { } public string Caption { get; set; } public GalleryItemCollection Items { get; } = new GalleryItemCollection(); public bool Visible { get; set; } = true; public object Tag { get; set; } public bool HasVisibleItems() => Items.Any(i => i.Visible); }
    public class GalleryItemCollection : List<GalleryItem> { public void AddRange(GalleryItem[] i) => base.AddRange(i); }
    public class GalleryItem { public GalleryItem() { } public GalleryItem(Image image, string caption, string description) { ImageOptions.Image = image; Caption = caption; Description = description; } public string Caption { get; set; } public string Description { get; set; } public object Tag { get; set; } public object Value { get; set; } public bool Checked { get; set; } public bool Visible { get; set; } = true; public string Hint { get; set; } public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions(); public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; } public SuperToolTip SuperTip { get; set; } }
    public class GalleryItemClickEventArgs : EventArgs { public GalleryItemClickEventArgs(GalleryItem item) { Item = item; } public GalleryItem Item { get; } public object Gallery { get; set; } }
    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
    public class GalleryControl : Control, ISupportInitialize{ public GalleryControlGallery Gallery { get; } = new GalleryControlGallery();  public void BeginInit() { } public void EndInit() { } }
    public enum CheckDrawMode { Default, OnlyImage, ImageAndText }
    public enum GallerySizeMode { None, Vertical, Both, Default }
    public class GalleryAppearances { public StateAppearances ItemCaptionAppearance { get; } = new StateAppearances(); public StateAppearances ItemDescriptionAppearance { get; } = new StateAppearances(); public StateAppearances ItemAppearance { get; } = new StateAppearances(); public AppearanceObject GroupCaption { get; } = new AppearanceObject(); }
    public class GalleryControlGallery : BaseGallery { public bool FixedImageSize { get; set; } = true; public CheckDrawMode CheckDrawMode { get; set; } public GallerySizeMode AutoSize { get; set; } public GallerySizeMode SizeMode { get; set; } public GalleryAppearances Appearance { get; } = new GalleryAppearances(); public Locations ItemImageLocation { get; set; } public int ColumnCount { get; set; } public bool ShowGroupCaption { get; set; } public bool ShowItemText { get; set; } public Size ImageSize { get; set; } public GalleryItem GetItemByCaption(string caption) => GetAllItems().FirstOrDefault(i => i.Caption == caption); }
    public class BackstageViewControl : Control { public List<object> Items { get; } = new List<object>(); public RibbonControl Ribbon { get; set; } public object SelectedTab { get; set; } }
    public class BackstageViewTabItem : Component { public string Caption { get; set; } public Control ContentControl { get; set; } public bool Selected { get; set; } }
    public class BackstageViewButtonItem : Component { public string Caption { get; set; } public event EventHandler ItemClick; }
}

namespace DevExpress.XtraBars.Ribbon.Gallery { public enum ShowScrollBar { Auto, Show, Hide } public enum ItemCheckMode { None, SingleCheck, SingleRadio, Multiple, SingleRadioInGroup, SingleCheckInGroup } }

namespace DevExpress.XtraBars.Ribbon.ViewInfo { public class RibbonViewInfo { } }
