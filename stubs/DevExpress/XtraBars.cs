// Stand-in for DevExpress (v24.2 API): DevExpress.XtraBars (bar manager, bars, bar items, popup menus), Ribbon
// (ribbon control, pages, groups, status bar, ribbon form) and Alerter. Bars and the ribbon are WinForms ToolStrips
// underneath: each item is a ToolStrip button that raises ItemClick when clicked.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Bars, sub-menus, popup menus and items become WinForms ToolStrip items. Each BarItem's
    /// CreateToolStripItem builds one and keeps it in step through ItemChanged. BarManager.Build
    /// turns each Bar into a ToolStrip and places it in the dock control matching its DockStyle, or
    /// on the form. PopupMenu refills a ContextMenuStrip, or a button's drop-down, from its links
    /// when it opens. AlertControl shows a plain top-most form that a timer closes, while the toast
    /// manager and skin helpers do nothing.
    /// </summary>
    public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }
    public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
    public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }
    public enum BarItemLinkAlignment { Default, Left, Right }
    public enum BarItemBorderStyle { None, Single, Raised, Lowered }

    [Flags] public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8 }
    public enum BarStaticItemSize { None, Content, Spring }
    public enum BarCheckStyles { Standard, Radio }

    public class BarShortcut
    {
        public BarShortcut() { }
        public BarShortcut(Keys key) { Key = key; }
        public BarShortcut(Keys key, Keys secondKey) { Key = key; SecondKey = secondKey; }
        public BarShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }
        public Keys Key { get; set; }
        public Keys SecondKey { get; set; }
        public bool IsExist => Key != Keys.None;
        public static BarShortcut Empty => new BarShortcut();
        public override string ToString() => Key == Keys.None ? "" : Key.ToString();
    }
    public class BarItemAppearance { public AppearanceObject Normal { get; } = new AppearanceObject(); public AppearanceObject Hovered { get; } = new AppearanceObject(); public AppearanceObject Pressed { get; } = new AppearanceObject(); public AppearanceObject Disabled { get; } = new AppearanceObject(); }
    public class BarItemImageOptions : ImageCollectionImageOptions { }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>An item of bars, menus and ribbons: a command with caption, images and ItemClick.</summary>
    public class BarItem : Component
    {
        public object DropDownControl { get; set; }
        public DxImageUri ImageUri { get => ImageOptions.ImageUri; set => ImageOptions.ImageUri = value; }
        string caption; BarItemVisibility visibility; bool enabled = true;
        public BarItem() { }
        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public int Id { get; set; }
        public virtual string Caption { get => caption; set { caption = value; Changed(); } }
        public string Description { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get => enabled; set { enabled = value; Changed(); } }
        public BarItemVisibility Visibility { get => visibility; set { visibility = value; Changed(); } }

        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public Image Glyph { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public Image LargeGlyph { get => ImageOptions.LargeImage; set => ImageOptions.LargeImage = value; }
        public int ImageIndex { get => ImageOptions.ImageIndex; set => ImageOptions.ImageIndex = value; }
        public int LargeImageIndex { get => ImageOptions.LargeImageIndex; set => ImageOptions.LargeImageIndex = value; }
        public SuperToolTip SuperTip { get; set; }
        public BarShortcut ItemShortcut { get; set; } = new BarShortcut();
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles RibbonStyle { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemLinkAlignment Alignment { get; set; }
        public BarItemBorderStyle Border { get; set; }
        public BarItemAppearance ItemAppearance { get; } = new BarItemAppearance();
        public BarItemAppearance ItemInMenuAppearance { get; } = new BarItemAppearance();
        public AppearanceObject Appearance => ItemAppearance.Normal;

        public DefaultBoolean AllowHtmlText { get; set; }
        public bool CausesValidation { get; set; }
        public bool AllowRightClickInMenu { get; set; } = true;
        public int Width { get; set; }
        public int SmallWithTextWidth { get; set; }

        public DefaultBoolean ShowItemShortcut { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public List<BarItemLink> Links { get; } = new List<BarItemLink>();
        // ItemClick is kept in Events under the key itemClick, as the real item does (MetaData.RemoveAllClickEvents clears it there).
        static readonly object itemClick = new object();
        public event ItemClickEventHandler ItemClick { add => Events.AddHandler(itemClick, value); remove => Events.RemoveHandler(itemClick, value); }
        public event ItemClickEventHandler ItemPress, ItemDoubleClick;
        public event EventHandler HyperlinkClick2;
        public event HyperlinkClickEventHandler HyperlinkClick;
        internal event EventHandler ItemChanged;
        protected void Changed() => ItemChanged?.Invoke(this, EventArgs.Empty);
        public virtual void PerformClick() => OnClick(null);
        protected internal virtual void OnClick(BarItemLink link)
        {
            var e = new ItemClickEventArgs(this, link);
            ItemPress?.Invoke(this, e);
            (Events[itemClick] as ItemClickEventHandler)?.Invoke(this, e);
            Manager?.RaiseItemClick(this, e);
            Ribbon?.RaiseItemClick(this, e);
        }
        internal DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public void Refresh() => Changed();
        public void ResetSuperTip() => SuperTip = null;
        public virtual ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = new ToolStripButton(Caption ?? Name) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never, ToolTipText = Hint ?? SuperTip?.ToString(), Image = ImageOptions.Image, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
            b.Click += (s, e) => OnClick(link);
            ItemChanged += (s, e) => { b.Text = Caption ?? Name; b.Enabled = Enabled; b.Visible = Visibility != BarItemVisibility.Never; };
            return b;
        }
    }

    public class BarButtonItem : BarItem
    {
        bool down;
        public BarButtonItem() { }
        public BarButtonItem(BarManager manager, string caption) { Manager = manager; Caption = caption; manager?.Items.Add(this); }
        public BarButtonItem(BarManager manager, string caption, int imageIndex) : this(manager, caption) { ImageIndex = imageIndex; }
        public BarButtonStyle ButtonStyle { get; set; }
        public bool Down { get => down; set { if (down == value) return; down = value; Changed(); DownChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public bool AllowAllUp { get; set; }
        public int GroupIndex { get; set; }
        public bool ActAsDropDown { get; set; }
        public bool DropDownEnabled { get; set; } = true;
        public bool RememberLastCommand { get; set; }
        public event ItemClickEventHandler DownChanged;
        protected internal override void OnClick(BarItemLink link) { if (ButtonStyle == BarButtonStyle.Check) Down = !Down || GroupIndex != 0 && !AllowAllUp; base.OnClick(link); }
        /// <summary>A drop-down button whose DropDownControl is a popup menu: a split button whose arrow opens the menu's items
        /// (the whole button when ActAsDropDown).</summary>
        public override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            if (!(DropDownControl is PopupMenu menu) || ButtonStyle != BarButtonStyle.DropDown && ButtonStyle != BarButtonStyle.CheckDropDown) return base.CreateToolStripItem(link);
            ToolStripDropDownItem b = ActAsDropDown ? new ToolStripDropDownButton() : new ToolStripSplitButton();
            b.Text = Caption ?? Name; b.Enabled = Enabled; b.Visible = Visibility != BarItemVisibility.Never; b.ToolTipText = Hint; b.Image = ImageOptions.Image; b.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            // (Mono's overflow drop-down hands a split button no mouse-down, so its arrow there never opens: there a click opens the menu;
            // and it stays open when an item of the menu is picked: then it closes)
            if (b is ToolStripSplitButton split) { split.ButtonClick += (s, e) => OnClick(link); split.Click += (s, e) => { if (split.IsOnOverflow) split.ShowDropDown(); }; }
            b.DropDownItemClicked += (s, e) => { if (b.IsOnOverflow) (b.GetCurrentParent() as ToolStripDropDown)?.Close(); };
            menu.FillOnOpening(b);
            ItemChanged += (s, e) => { b.Text = Caption ?? Name; b.Enabled = Enabled; b.Visible = Visibility != BarItemVisibility.Never; };
            return b;
        }
    }
    public class BarLargeButtonItem : BarButtonItem { }
    public class BarCheckItem : BarItem
    {
        public bool AllowAllUp { get; set; }
        bool isChecked;
        public BarCheckItem() { }
        public BarCheckItem(BarManager manager, bool check) { Manager = manager; isChecked = check; }
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; Changed(); CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, null)); } }
        public bool BindableChecked { get => Checked; set => Checked = value; }
        public BarCheckStyles CheckStyle { get; set; }
        public CheckBoxVisibility CheckBoxVisibility { get; set; }
        public int GroupIndex { get; set; }
        public event ItemClickEventHandler CheckedChanged;
        protected internal override void OnClick(BarItemLink link) { Checked = !Checked; base.OnClick(link); }
        public override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = (ToolStripButton)base.CreateToolStripItem(link);
            b.CheckOnClick = false; b.Checked = Checked;
            ItemChanged += (s, e) => b.Checked = Checked;
            return b;
        }
    }
    public enum CheckBoxVisibility { None, BeforeText, AfterText }
    public class BarToggleSwitchItem : BarCheckItem { }
    public class BarStaticItem : BarItem
    {
        public BarStaticItemSize AutoSize { get; set; } = BarStaticItemSize.Content;
        public StringAlignment TextAlignment { get; set; }
        public int LeftIndent { get; set; }
        public int RightIndent { get; set; }
        public override ToolStripItem CreateToolStripItem(BarItemLink link) { var l = new ToolStripLabel(Caption) { Visible = Visibility != BarItemVisibility.Never }; ItemChanged += (s, e) => { l.Text = Caption; l.Visible = Visibility != BarItemVisibility.Never; }; return l; }
    }
    public class BarHeaderItem : BarStaticItem { }
    public class BarEditItem : BarItem
    {
        public BarEditItem() { }
        public BarEditItem(BarManager manager, DevExpress.XtraEditors.Repository.RepositoryItem edit) { Manager = manager; Edit = edit; }
        object editValue;
        public DevExpress.XtraEditors.Repository.RepositoryItem Edit { get; set; }
        public object EditValue { get => editValue; set { if (Equals(editValue, value)) return; editValue = value; EditValueChanged?.Invoke(this, EventArgs.Empty); Changed(); } }
        public int EditWidth { get; set; } = 100;
        public int EditHeight { get; set; }
        public event EventHandler EditValueChanged, ShowingEditor2, HiddenEditor2;
        public event ItemClickEventHandler ShownEditor, HiddenEditor;
        public override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var editor = Edit?.CreateEditor() ?? new DevExpress.XtraEditors.TextEdit();
            editor.Width = EditWidth; editor.EditValue = editValue;
            editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
            ItemChanged += (s, e) => { if (!Equals(editor.EditValue, editValue)) editor.EditValue = editValue; };
            var host = new ToolStripControlHost(editor) { AutoSize = false, Width = EditWidth, ToolTipText = Hint };
            return new ToolStripItemGroup(Caption, host);
        }
    }
    /// <summary>A caption label followed by a hosted control, for bar edit items.</summary>
    internal class ToolStripItemGroup : ToolStripControlHost
    {
        public ToolStripItemGroup(string caption, ToolStripControlHost host) : base(Wrap(caption, host.Control)) { }
        static Control Wrap(string caption, Control c)
        {
            // (the bar's own colour, not Transparent: Mono paints a transparent child with its parent's picture unshifted, which
            // drew the ribbon page's first items a second time under the caption and the box)
            var p = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty, Padding = Padding.Empty };
            if (!string.IsNullOrEmpty(caption)) p.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left, Margin = new Padding(2, 5, 2, 0) });
            p.Controls.Add(c);
            return p;
        }
    }
    public class BarSubItem : BarItem
    {
        public BarSubItem() { }
        public BarSubItem(BarManager manager, string caption) { Manager = manager; Caption = caption; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarMenuAppearance MenuAppearance { get; } = new BarMenuAppearance();
        public MenuDrawMode MenuDrawMode { get; set; }
        public event EventHandler Popup, CloseUp, GetItemData;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var dd = new ToolStripDropDownButton(Caption) { Image = ImageOptions.Image, Visible = Visibility != BarItemVisibility.Never, Enabled = Enabled };
            void Fill() { dd.DropDownItems.Clear(); foreach (var l in ItemLinks.Concat(LinksPersistInfo.Select(p => new BarItemLink(p.Item) { BeginGroup = p.BeginGroup }))) { if (l.BeginGroup && dd.DropDownItems.Count > 0) dd.DropDownItems.Add(new ToolStripSeparator()); dd.DropDownItems.Add(MenuItemOf(l)); } }
            dd.DropDownOpening += (s, e) => { GetItemData?.Invoke(this, EventArgs.Empty); Popup?.Invoke(this, EventArgs.Empty); Fill(); };
            Fill();
            ItemChanged += (s, e) => { dd.Text = Caption; dd.Visible = Visibility != BarItemVisibility.Never; dd.Enabled = Enabled; };
            return dd;
        }
        internal static ToolStripItem MenuItemOf(BarItemLink l)
        {
            var it = l.Item;
            if (it is BarSubItem sub) { var m = new ToolStripMenuItem(sub.Caption); foreach (var c in sub.ItemLinks) m.DropDownItems.Add(MenuItemOf(c)); return m; }
            if (it is BarEditItem || it is BarStaticItem) return it.CreateToolStripItem(l);
            var mi = new ToolStripMenuItem(it.Caption ?? it.Name) { Enabled = it.Enabled, Visible = it.Visibility != BarItemVisibility.Never, Image = it.ImageOptions.Image, Checked = it is BarCheckItem c2 && c2.Checked || it is BarButtonItem b2 && b2.Down, ShortcutKeyDisplayString = it.ItemShortcut?.ToString() };
            mi.Click += (s, e) => it.OnClick(l);
            return mi;
        }
    }
    public class BarMenuAppearance { public AppearanceObject Menu { get; } = new AppearanceObject(); public AppearanceObject HeaderItemAppearance { get; } = new AppearanceObject(); public AppearanceObject SideStrip { get; } = new AppearanceObject(); }
    public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }
    public class BarButtonGroup : BarItem
    {
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();

        public void AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public override ToolStripItem CreateToolStripItem(BarItemLink link) { var dd = new ToolStripDropDownButton(Caption ?? "…"); foreach (var l in ItemLinks) dd.DropDownItems.Add(BarSubItem.MenuItemOf(l)); return dd; }
    }
    /// <summary>
    /// ListItemClick is never raised here, and Strings produce no menu entries, unlike DevExpress,
    /// which shows the strings as items and raises ListItemClick when one is clicked.
    /// </summary>
    public class BarListItem : BarItem { public System.Collections.Specialized.StringCollection Strings { get; } = new System.Collections.Specialized.StringCollection(); public int ItemIndex { get; set; } = -1; public bool ShowChecks { get; set; } public event ListItemClickEventHandler ListItemClick; }
    public class ListItemClickEventArgs : EventArgs { public int Index { get; set; } }
    public delegate void ListItemClickEventHandler(object sender, ListItemClickEventArgs e);
    public class BarLinkContainerItem : BarSubItem { }
    public class BarMdiChildrenListItem : BarSubItem { }
    public class SkinBarSubItem : BarSubItem { }
    public class SkinDropDownButtonItem : BarButtonItem { public SkinDropDownButtonItem() { Caption = "Skin"; } public SkinDropDownButtonItem(BarManager m) : this() { Manager = m; } public SkinDropDownGallery DropDownGallery { get; } = new SkinDropDownGallery(); }
    public class SkinPaletteDropDownButtonItem : BarButtonItem { public SkinPaletteDropDownButtonItem() { Caption = "Palette"; } }
    public class BarDockingMenuItem : BarSubItem { }
    public class RibbonGalleryBarItem : BarItem
    {
        public DevExpress.XtraBars.Ribbon.RibbonGalleryBarItemGallery Gallery { get; } = new DevExpress.XtraBars.Ribbon.RibbonGalleryBarItemGallery();
        public event DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler GalleryItemClick;
        /// <summary>A gallery shows its items, not its name: one without a caption or items (the theme gallery: this stand-in has no skins) shows nothing.</summary>
        public override ToolStripItem CreateToolStripItem(BarItemLink link)
        {
            var b = base.CreateToolStripItem(link);
            EventHandler shown = (s, e) => { b.Text = Caption; b.Visible &= Caption != null || Gallery.Groups.Count > 0; };
            shown(null, null);
            ItemChanged += shown;
            return b;
        }
    }
    public class SkinRibbonGalleryBarItem : RibbonGalleryBarItem { public SkinRibbonGalleryBarItem() { } public SkinRibbonGalleryBarItem(BarManager manager) { Manager = manager; } }

    public class BarItemLink
    {

        /// <summary>
        /// Returns the point unchanged here, whereas DevExpress converts it from the link's client
        /// coordinates to screen coordinates.
        /// </summary>
        public Point LinkPointToScreen(Point p) => p;

        public bool Enabled => Item?.Enabled ?? false;
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; } = true;
        public string Caption { get => Item?.Caption; set { if (Item != null) Item.Caption = value; } }

        public int Width { get; set; }
        public BarLinkUserDefines UserDefine { get; set; }
        public BarItemPaintStyle UserPaintStyle { get; set; }
        public string UserCaption { get; set; }
        /// <summary>
        /// Both bounds are always empty here, unlike DevExpress, which gives the rectangle the link
        /// occupies, so anything positioned by them lands at the origin.
        /// </summary>
        public Rectangle Bounds => Rectangle.Empty;
        public Rectangle ScreenBounds => Rectangle.Empty;
        public DevExpress.XtraBars.Ribbon.RibbonItemStyles UserRibbonStyle { get; set; }

        public object Data { get; set; }

        /// <summary>
        /// Focus and ShowPopup do nothing here, unlike DevExpress, which focuses the link or opens
        /// its popup.
        /// </summary>
        public void Focus() { }
        public void ShowPopup() { }
        public object NavBar { get; set; }
        public virtual bool ContainsSubItemLink(BarItemLink link) => false;
        public virtual bool ContainsSubItemLink(BarItem item) => false;
    }

    public class BarButtonItemLink : BarItemLink { public BarButtonItemLink(BarItem i) : base(i) { } }
    /// <summary>
    /// OpenMenu and Refresh are empty here, unlike DevExpress, where OpenMenu opens the sub-item's
    /// menu.
    /// </summary>
    public class BarSubItemLink : BarItemLink { public BarSubItemLink(BarItem i) : base(i) { } public void OpenMenu() { } public new BarSubItem Item => (BarSubItem)base.Item; public override bool ContainsSubItemLink(BarItemLink link) => Item.ItemLinks.Contains(link); public override bool ContainsSubItemLink(BarItem item) => Item.ItemLinks.Contains(item); public void Refresh() { } }
    public class BarEditItemLink : BarItemLink { public BarEditItemLink(BarItem i) : base(i) { } public object EditValue { get => (Item as BarEditItem)?.EditValue; set { if (Item is BarEditItem e) e.EditValue = value; } } public void ShowEditor() { } public DevExpress.XtraEditors.BaseEdit ActiveEditor => null; }
    public class BarItemLinkCollection : List<BarItemLink>
    {
        public event CollectionChangeEventHandler CollectionChanged;
        public BarItemLink Add(BarItem item) => Add(item, false);
        public BarItemLink Add(BarItem item, bool beginGroup) { var l = item is BarSubItem ? new BarSubItemLink(item) : item is BarEditItem ? new BarEditItemLink(item) : (BarItemLink)new BarButtonItemLink(item); l.BeginGroup = beginGroup; item.Links.Add(l); base.Add(l); Raise(); return l; }
        public BarItemLink Add(BarItem item, string caption) { var l = Add(item); l.UserCaption = caption; return l; }
        public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BarItem item) { RemoveAll(l => l.Item == item); Raise(); }
        public new void Remove(BarItemLink link) { base.Remove(link); Raise(); }
        public new void Clear() { base.Clear(); Raise(); }
        public BarItemLink Insert(int index, BarItem item) { var l = new BarItemLink(item); base.Insert(Math.Min(index, Count), l); Raise(); return l; }
        public BarItemLink Insert(BarItemLink before, BarItem item) => Insert(IndexOf(before) < 0 ? Count : IndexOf(before), item);
        public bool Contains(BarItem item) => this.Any(l => l.Item == item);
        void Raise() => CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Refresh, null));
    }
    public class LinkPersistInfo
    {
        public LinkPersistInfo() { }
        public LinkPersistInfo(BarItem item) { Item = item; }
        public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
        /// <summary>
        /// Only item and beginGroup are kept by these constructors; userDefine, caption,
        /// visibility, width, glyph and paint style are dropped, whereas DevExpress stores them on
        /// the persisted link.
        /// </summary>
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool mostRecentlyUsed, bool visible, int width, Image glyph, BarItemPaintStyle paintStyle) { Item = item; BeginGroup = beginGroup; }
        public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, bool beginGroup, BarItemPaintStyle paintStyle) { Item = item; BeginGroup = beginGroup; }
        public BarItem Item { get; set; }
        public bool BeginGroup { get; set; }
    }
    public class LinksInfo : List<LinkPersistInfo> { public void AddRange(LinkPersistInfo[] infos) => base.AddRange(infos); }

    public class BarOptions { public bool DrawDragBorder { get; set; } = true; public bool UseWholeRow { get; set; } public bool MultiLine { get; set; } public bool AllowQuickCustomization { get; set; } = true; public bool DrawSizeGrip { get; set; } public bool AllowRename { get; set; } public bool DisableCustomization { get; set; } public bool DisableClose { get; set; } public bool Hidden { get; set; } public bool RotateWhenVertical { get; set; } = true;  public bool DrawBorder { get; set; } = true; public bool AllowDelete { get; set; } }
    /// <summary>A toolbar, menu bar or status bar: its links become a ToolStrip in the bar's dock control.</summary>
    public class Bar
    {
        public Bar() { }
        public Bar(BarManager manager) { Manager = manager; }
        public Bar(BarManager manager, string name) : this(manager) { BarName = name; Text = name; }
        public BarManager Manager { get; set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public BarDockStyle DockStyle { get; set; } = BarDockStyle.Top;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public bool Visible { get; set; } = true;
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();

        public object StandaloneBarDockControl { get; set; }
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void ApplyDockRowCol() { }
        public void Offset2() { }
        public int Offset { get; set; }
        internal IEnumerable<BarItemLink> AllLinks() => ItemLinks.Concat(LinksPersistInfo.Where(p => p.Item != null).Select(p => new BarItemLink(p.Item) { BeginGroup = p.BeginGroup }));
        internal ToolStrip strip;
        internal ToolStrip BuildStrip()
        {
            var s = strip ??= new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top, Text = Text };
            s.Items.Clear();
            foreach (var l in AllLinks())
            {
                if (l.Item == null) continue;
                if (l.BeginGroup && s.Items.Count > 0) s.Items.Add(new ToolStripSeparator());
                var ti = l.Item.CreateToolStripItem(l);
                if (l.Item.Alignment == BarItemLinkAlignment.Right) ti.Alignment = ToolStripItemAlignment.Right;
                s.Items.Add(ti);
            }
            s.Visible = Visible;
            return s;
        }
    }
    public class BarAppearance { }
    public class Bars : List<Bar>
    {
        public Bar this[string name] => this.FirstOrDefault(b => b.BarName == name);
        public void AddRange(Bar[] bars) => base.AddRange(bars);
    }
    public class BarManagerItems : List<BarItem> { public void AddRange(BarItem[] items) => base.AddRange(items); public BarItem FindById(int id) => this.FirstOrDefault(i => i.Id == id); public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name); }
    public class BarDockControls : List<BarDockControl> { public void AddRange(BarDockControl[] c) => base.AddRange(c); }

    /// <summary>Owns the bars and items of a form; on EndInit the bars are built into the form's dock controls.</summary>
    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        /// <summary>
        /// Always null here, and IsDesignMode is always false, unlike DevExpress, which returns the
        /// editor currently open in a bar.
        /// </summary>
        public DevExpress.XtraEditors.BaseEdit ActiveEditor => null;
        Control form;
        public BarManager() { }
        public BarManager(IContainer container) { container?.Add(this); }
        public Control Form { get => form; set { form = value; Build(); } }
        public Bars Bars { get; } = new Bars();
        public BarManagerItems Items { get; } = new BarManagerItems();
        public BarDockControls DockControls { get; } = new BarDockControls();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public Bar MainMenu { get; set; }
        public Bar StatusBar { get; set; }
        public object Images { get; set; }
        public object LargeImages { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool ShowFullMenus { get; set; }
        public bool ShowScreenTipsInToolbars { get; set; } = true;
        public bool TransparentEditors { get; set; }
        public bool UseAltKeyForMenu { get; set; } = true;
        public bool CloseButtonAffectAllTabs { get; set; } = true;
        public BarManagerController Controller { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.XtraBars.Docking.DockManager DockManager { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;

        public BarMdiMenuMergeStyle MdiMenuMergeStyle { get; set; }
        public bool IsDesignMode => false;
        public event ItemClickEventHandler ItemClick, ItemPress;
        public event EventHandler Merge, UnMerge, HighlightedLinkChanged2;
        internal void RaiseItemClick(BarItem item, ItemClickEventArgs e) => ItemClick?.Invoke(this, e);
        public void BeginInit() { }
        public void EndInit() => Build();
        public void BeginUpdate() { }
        public void EndUpdate() => Build();
        public void ForceInitialize() => Build();
        public void ForceLinkCreate() { }
        public void SetPopupContextMenu(Control control, PopupMenu menu) { if (control != null && menu != null) control.ContextMenuStrip = menu.ToContextMenuStrip(); }
        /// <summary>
        /// Always null here, even after SetPopupContextMenu, unlike DevExpress, which returns the
        /// menu assigned to the control.
        /// </summary>
        public PopupMenu GetPopupContextMenu(Control control) => null;
        public BarItem GetItemByName2(string name) => Items[name];
        public void Build()
        {
            foreach (var b in Bars)
            {
                if (b.Manager == null) b.Manager = this;
                var dock = DockControls.FirstOrDefault(d => d.DockStyle == b.DockStyle) ?? (b.StandaloneBarDockControl as BarDockControl);
                var strip = b.BuildStrip();
                if (b == StatusBar) strip.Dock = System.Windows.Forms.DockStyle.Bottom;
                if (dock != null) { if (strip.Parent != dock) dock.Controls.Add(strip); dock.Height = Math.Max(dock.Height, dock.Controls.OfType<ToolStrip>().Sum(t => t.Height)); }
                else if (form != null && strip.Parent == null) { form.Controls.Add(strip); }
            }
            foreach (var i in Items) if (i.Manager == null) i.Manager = this;
        }
    }
    public enum BarMdiMenuMergeStyle { Always, Never, WhenChildActivated, OnlyWhenChildMaximized }
    public class BarManagerController : Component { public BarManagerController() { } public BarManagerController(IContainer c) { c?.Add(this); } public object PaintStyleName { get; set; }  }
    public class BarManagerAppearances { }

    public class BarDockControl : Panel
    {
        public BarDockControl() { Height = 0; Dock = System.Windows.Forms.DockStyle.Top; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.BarDockStyle DockStyle { get => Dock == System.Windows.Forms.DockStyle.Bottom ? BarDockStyle.Bottom : Dock == System.Windows.Forms.DockStyle.Left ? BarDockStyle.Left : Dock == System.Windows.Forms.DockStyle.Right ? BarDockStyle.Right : BarDockStyle.Top; set => Dock = value == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom : value == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : value == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top; }
        public new bool CausesValidation { get => base.CausesValidation; set => base.CausesValidation = value; }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); e.Control.SizeChanged += (s, a) => Height = Controls.OfType<Control>().Where(c => c.Visible).Sum(c => c.Height); Height = Controls.OfType<Control>().Sum(c => c.Height); }
    }
    public class StandaloneBarDockControl : BarDockControl {  public bool IsVertical { get; set; } }

    /// <summary>A popup menu of bar items: shown through a WinForms ContextMenuStrip.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu() { }
        public PopupMenu(IContainer container) { container?.Add(this); }
        public PopupMenu(BarManager manager) { Manager = manager; }
        public BarManager Manager { get; set; }
        public DevExpress.XtraBars.Ribbon.RibbonControl Ribbon { get; set; }
        public string Name { get; set; }
        public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
        public LinksInfo LinksPersistInfo { get; } = new LinksInfo();
        public BarMenuAppearance MenuAppearance { get; } = new BarMenuAppearance();
        public MenuDrawMode MenuDrawMode { get; set; }
        public string MenuCaption { get; set; }
        public bool ShowCaption { get; set; }

        public DefaultBoolean ShowNavigationHeader { get; set; }
        public bool Visible { get; private set; }
        public event CancelEventHandler BeforePopup;
        public event EventHandler Popup, CloseUp;
        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);
        public void AddItems(BarItem[] items) { foreach (var i in items) ItemLinks.Add(i); }
        public void ClearLinks() => ItemLinks.Clear();
        internal ContextMenuStrip ToContextMenuStrip()
        {
            var cms = new ContextMenuStrip();
            cms.Opening += (s, e) => { var c = new CancelEventArgs(); BeforePopup?.Invoke(this, c); if (c.Cancel) { e.Cancel = true; return; } Fill(cms.Items); Popup?.Invoke(this, EventArgs.Empty); Visible = true; };
            cms.Closed += (s, e) => { Visible = false; CloseUp?.Invoke(this, EventArgs.Empty); };
            Fill(cms.Items);
            return cms;
        }
        /// <summary>The menu as the drop-down of a button (a drop-down BarButtonItem): filled again each time it opens.</summary>
        internal void FillOnOpening(ToolStripDropDownItem owner)
        {
            owner.DropDownOpening += (s, e) => { var c = new CancelEventArgs(); BeforePopup?.Invoke(this, c); Fill(owner.DropDownItems); if (c.Cancel) { owner.DropDownItems.Clear(); return; } Popup?.Invoke(this, EventArgs.Empty); Visible = true; };
            owner.DropDownClosed += (s, e) => { Visible = false; CloseUp?.Invoke(this, EventArgs.Empty); };
            Fill(owner.DropDownItems);
        }
        void Fill(ToolStripItemCollection items)
        {
            items.Clear();
            foreach (var l in ItemLinks.Concat(LinksPersistInfo.Select(p => new BarItemLink(p.Item) { BeginGroup = p.BeginGroup })))
            {
                if (l.Item == null || l.Item.Visibility == BarItemVisibility.Never) continue;
                if (l.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                items.Add(BarSubItem.MenuItemOf(l));
            }
        }
        public void ShowPopup(Point screenPoint) { var c = ToContextMenuStrip(); c.Show(screenPoint); }
        public void ShowPopup(BarManager manager, Point screenPoint) => ShowPopup(screenPoint);
        public void ShowPopup(Control control, Point location) => ToContextMenuStrip().Show(control, location);
        /// <summary>
        /// Does nothing here, unlike DevExpress, where it closes the open menu.
        /// </summary>
        public void HidePopup() { }
     public void BeginInit() { } public void EndInit() { } }

}

namespace DevExpress.XtraBars.ViewInfo { public class BarLinkViewInfo { public DevExpress.XtraBars.BarItemLink Link { get; set; } public Rectangle Bounds { get; set; } } }
namespace DevExpress.XtraBars.Helpers
{
    public static class SkinHelper
    {
        /// <summary>
        /// Every method here is empty, unlike DevExpress, which fills the menu, sub-item or gallery
        /// with the available skins, so those stay empty.
        /// </summary>
        public static void InitSkinPopupMenu(DevExpress.XtraBars.PopupMenu menu) { }
        public static void InitSkinPopupMenu(DevExpress.XtraBars.BarSubItem item) { }
        public static void InitSkinGallery(DevExpress.XtraBars.RibbonGalleryBarItem item) { }
        public static void InitSkinGallery(DevExpress.XtraBars.RibbonGalleryBarItem item, bool useDefaultCustomization) { }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }
    public enum AlertFormControlBoxPosition { Top, Right }
    public class AlertButton { public AlertButton() { } public AlertButton(Image image) { Image = image; } public string Name { get; set; } public string Hint { get; set; } public Image Image { get; set; } public AlertButtonStyle Style { get; set; } public bool Down { get; set; } public AlertButtonImageOptions ImageOptions { get; } = new AlertButtonImageOptions(); }
    public class AlertButtonImageOptions : ImageCollectionImageOptions { }
    public enum AlertButtonStyle { Button, CheckButton }
    public class AlertButtonCollection : List<AlertButton> { }
    public class AlertInfo { public AlertInfo(string caption, string text) { Caption = caption; Text = text; } public AlertInfo(string caption, string text, Image image) : this(caption, text) { Image = image; } public string Caption { get; set; } public string Text { get; set; } public Image Image { get; set; } public string HotTrackedText { get; set; } public object Tag { get; set; } }
    public class AlertClickEventArgs : EventArgs { public AlertInfo Info { get; set; } public object AlertForm { get; set; } }
    public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);
    public class AlertButtonClickEventArgs : EventArgs { public AlertButton Button { get; set; } public string ButtonName => Button?.Name; public AlertInfo Info { get; set; } public object AlertForm { get; set; } }
    public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);
    public class AlertFormLoadEventArgs : EventArgs { public object AlertForm { get; set; } public bool Buttons2 { get; set; } public Point Location { get; set; } }
    public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);
    public class AlertFormClosingEventArgs : EventArgs { public object AlertForm { get; set; } public bool Cancel { get; set; } }
    public delegate void AlertFormClosingEventHandler(object sender, AlertFormClosingEventArgs e);
    /// <summary>Pop-up notifications: shown as a small borderless form in a screen corner, closed after a delay.</summary>
    public class AlertControl : Component, ISupportInitialize
    {
        public event EventHandler<AlertFormWidthEventArgs> GetDesiredAlertFormWidth;
        public List<object> HtmlPopupList { get; } = new List<object>();
        public AlertFormShowingEffect FormShowingEffect { get; set; }
        public AlertControl() { }
        public AlertControl(IContainer container) { container?.Add(this); }
        public AlertButtonCollection Buttons { get; } = new AlertButtonCollection();
        public AlertFormLocation FormLocation { get; set; } = AlertFormLocation.BottomRight;
        public int AutoFormDelay { get; set; } = 7000;
        public bool AllowHtmlText { get; set; }
        public bool ShowPinButton { get; set; } = true;
        public bool ShowCloseButton { get; set; } = true;
        public bool ShowToolTips { get; set; } = true;
        public bool AutoHeight { get; set; }
        public int FormMaxCount { get; set; }
        public AlertFormControlBoxPosition ControlBoxPosition { get; set; }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public AppearanceObject AppearanceHotTrackedText { get; } = new AppearanceObject();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Html.HtmlTemplateCollection HtmlTemplate { get; } = new DevExpress.Utils.Html.HtmlTemplateCollection();
        public object HtmlImages { get; set; }
        public event AlertClickEventHandler AlertClick;
        public event AlertButtonClickEventHandler ButtonClick;
        public event AlertFormLoadEventHandler FormLoad, BeforeFormShow;
        public event AlertFormClosingEventHandler FormClosing;
        public event EventHandler FormClosed2;
        public void Show(Form owner, string caption, string text) => Show(owner, new AlertInfo(caption, text));
        public void Show(Form owner, string caption, string text, Image image) => Show(owner, new AlertInfo(caption, text, image));
        /// <summary>
        /// The SVG image is ignored here, unlike DevExpress, which shows it in the alert window.
        /// </summary>
        public void Show(Form owner, string caption, string text, DevExpress.Utils.Svg.SvgImage image) => Show(owner, new AlertInfo(caption, text));
        public void Show(Form owner, string caption, string text, string hotTrackedText) => Show(owner, new AlertInfo(caption, text) { HotTrackedText = hotTrackedText });
        public void Show(Form owner, string caption, string text, string hotTrackedText, Image image, object tag) => Show(owner, new AlertInfo(caption, text, image) { HotTrackedText = hotTrackedText, Tag = tag });
        public void Show(Form owner, AlertInfo info)
        {
            var f = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, TopMost = true, Text = info.Caption, Size = new Size(320, 110), StartPosition = FormStartPosition.Manual };
            var lbl = new Label { Dock = DockStyle.Fill, Text = info.Text, Padding = new Padding(6) };
            lbl.Click += (s, e) => AlertClick?.Invoke(this, new AlertClickEventArgs { Info = info, AlertForm = f });
            f.Controls.Add(lbl);
            var wa = Screen.PrimaryScreen?.WorkingArea ?? new Rectangle(0, 0, 1024, 768);
            f.Location = FormLocation switch { AlertFormLocation.TopLeft => wa.Location, AlertFormLocation.TopRight => new Point(wa.Right - f.Width, wa.Top), AlertFormLocation.BottomLeft => new Point(wa.Left, wa.Bottom - f.Height), _ => new Point(wa.Right - f.Width, wa.Bottom - f.Height) };
            FormLoad?.Invoke(this, new AlertFormLoadEventArgs { AlertForm = f });
            var t = new System.Windows.Forms.Timer { Interval = Math.Max(1000, AutoFormDelay) };
            t.Tick += (s, e) => { t.Stop(); t.Dispose(); if (!f.IsDisposed) f.Close(); };
            f.FormClosed += (s, e) => FormClosed2?.Invoke(this, EventArgs.Empty);
            f.Show(); t.Start();
        }
     public void BeginInit() { } public void EndInit() { } }
}

namespace DevExpress.XtraBars.ToastNotifications
{
    /// <summary>
    /// This constructor drops image, body2 and template, unlike DevExpress, which keeps them on the
    /// notification.
    /// </summary>
    public class ToastNotification { public ToastNotification() { } public ToastNotification(string id, Image image, string header, string body, string body2, ToastNotificationTemplate template) { ID = id; Header = header; Body = body; } public object ID { get; set; } public string Header { get; set; } public string Body { get; set; }  public Image Image { get; set; } public ToastNotificationTemplate Template { get; set; } }
    public enum ToastNotificationTemplate { Text01, Text02, Text03, Text04, ImageAndText01, ImageAndText02, ImageAndText03, ImageAndText04 }
    public class ToastNotificationsManager : Component
    {
        public ToastNotificationsManager() { }
        public ToastNotificationsManager(IContainer container) { container?.Add(this); }
        public string ApplicationId { get; set; }
        public string ApplicationName { get; set; }
        public List<ToastNotification> Notifications { get; } = new List<ToastNotification>();
        public event EventHandler<ToastNotificationEventArgs> Activated, Dropped, TimedOut, UserCancelled;
        /// <summary>
        /// Both ShowNotification overloads and HideNotification do nothing here, so no toast
        /// appears and none of the four events is ever raised, unlike DevExpress, which shows and
        /// hides Windows toast notifications.
        /// </summary>
        public void ShowNotification(object id) { }
        public void ShowNotification(ToastNotification n) { }
        public void HideNotification(object id) { }
    }
    public class ToastNotificationEventArgs : EventArgs { public object NotificationID { get; set; } }
}
