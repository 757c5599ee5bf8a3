// Stand-in for DevExpress (v24.2 API): DevExpress.XtraLayout. The LayoutControl is a plain WinForms container that
// places each item's control (and a label with the item's text) where the item's Location and Size say, inside its
// groups, stretched to the control's width; groups draw their caption and border, tabbed groups show the selected
// page, hidden items hide their controls. Items added from code without a location are stacked in rows.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout.Utils
{
    public enum LayoutVisibility { Always, Never, OnlyInCustomization, OnlyInRuntime }
    public enum LayoutMode { Regular, Flow, Table }
    public enum InsertType { Left, Right, Top, Bottom }
    public enum LayoutType { Horizontal, Vertical }
    public struct Padding
    {
        public Padding(int all) : this(all, all, all, all) { }
        public Padding(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public int All { get => Left == Right && Left == Top && Left == Bottom ? Left : -1; set => Left = Right = Top = Bottom = value; }
        public int Width => Left + Right;
        public int Height => Top + Bottom;
        public static Padding Empty => new Padding(0);
        public static implicit operator System.Windows.Forms.Padding(Padding p) => new System.Windows.Forms.Padding(p.Left, p.Top, p.Right, p.Bottom);
        public static implicit operator Padding(System.Windows.Forms.Padding p) => new Padding(p.Left, p.Right, p.Top, p.Bottom);
    }
    public class LayoutGroupEventArgs : EventArgs { public LayoutGroupEventArgs(LayoutGroup group) { Group = group; } public LayoutGroup Group { get; } }
    public class LayoutGroupCancelEventArgs : LayoutGroupEventArgs { public LayoutGroupCancelEventArgs(LayoutGroup group) : base(group) { } public bool Cancel { get; set; } }
    public delegate void LayoutGroupEventHandler(object sender, LayoutGroupEventArgs e);
    public delegate void LayoutGroupCancelEventHandler(object sender, LayoutGroupCancelEventArgs e);
}

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType { Default, Custom, SupportHorzAlignment }
    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AutoSizeInLayoutControl, UseGroupOptions2 }
    public enum TextAlignModeGroup { UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize }
    public enum TextAlignMode { AlignInLayoutControl, AlignInGroups, AlignInGroupsRecursive, AutoSize, CustomSize }

    public class OptionsTableLayoutItem { public int RowIndex { get; set; } public int ColumnIndex { get; set; } public int RowSpan { get; set; } = 1; public int ColumnSpan { get; set; } = 1; }
    public class ColumnDefinition { public ColumnDefinition() { } public ColumnDefinition(double width, SizeType sizeType) { Width = width; SizeType = sizeType; } public double Width { get; set; } public SizeType SizeType { get; set; } }
    public class RowDefinition { public RowDefinition() { } public RowDefinition(double height, SizeType sizeType) { Height = height; SizeType = sizeType; } public double Height { get; set; } public SizeType SizeType { get; set; } }
    public class ColumnDefinitions : List<ColumnDefinition> { public void AddRange(ColumnDefinition[] d) => base.AddRange(d); }
    public class RowDefinitions : List<RowDefinition> { public void AddRange(RowDefinition[] d) => base.AddRange(d); }
    public class OptionsTableLayoutGroup { public ColumnDefinitions ColumnDefinitions { get; } = new ColumnDefinitions(); public RowDefinitions RowDefinitions { get; } = new RowDefinitions(); public bool AutoSizeDefaultDefinitionLength { get; set; } }
    public class OptionsToolTip { public string ToolTip { get; set; } public string ToolTipTitle { get; set; } public ToolTipIconType ToolTipIconType { get; set; } public bool EnableIconToolTip { get; set; } public string IconToolTip { get; set; }  public DefaultBoolean AllowHtmlString { get; set; } public SuperToolTip SuperTip { get; set; } public ToolTipIconType IconToolTipIconType { get; set; }  public DefaultBoolean IconAllowHtmlString { get; set; } public string IconToolTipTitle { get; set; } public SuperToolTip IconSuperTip { get; set; } }
    public class LayoutItemImageOptions : ImageCollectionImageOptions { }
    public class OptionsItemText { public int TextToControlDistance { get; set; } = 5; public TextAlignModeGroup TextAlignMode { get; set; }  }
    public class OptionsPrintItem { public bool AllowPrint { get; set; } = true; }
    public class OptionsCustomizationItem {  }

    /// <summary>An item of a layout: its place and size inside its group, its caption and visibility.</summary>
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public AccessibleRole AccessibleRole { get; set; }
        public string AccessibleDescription { get; set; }
        public string AccessibleName { get; set; }
        Point location; Size size = new Size(100, 24); LayoutVisibility visibility; string text; bool textVisible = true;
        internal bool locationSet, sizeSet; internal int row = -1;
        public BaseLayoutItem() { }
        public string Name { get; set; }
        public virtual string Text { get => text ?? Name ?? ""; set { text = value; Changed(); } }   // as DevExpress: an item given no text is captioned by its name
        public string CustomizationFormText { get; set; }
        public object Tag { get; set; }
        public Point Location { get => location; set { location = value; locationSet = true; Changed(); } }
        public Size Size { get => size; set { size = value; sizeSet = true; Changed(); } }
        public int Width { get => size.Width; set => Size = new Size(value, size.Height); }
        public int Height { get => size.Height; set => Size = new Size(size.Width, value); }
        public int X { get => location.X; set => Location = new Point(value, location.Y); }
        public int Y { get => location.Y; set => Location = new Point(location.X, value); }
        public Rectangle Bounds => new Rectangle(location, size);
        public LayoutVisibility Visibility { get => visibility; set { visibility = value; Changed(); } }
        public bool Visible => visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;
        public bool IsHidden => !Visible;
        public bool Enabled { get; set; } = true;
        public virtual bool TextVisible { get => textVisible; set { textVisible = value; Changed(); } }
        public Locations TextLocation { get; set; }
        public Size TextSize { get; set; }
        public int TextToControlDistance { get; set; } = 5;
        public TextAlignModeItem TextAlignMode { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceItemCaptionDisabled { get; } = new AppearanceObject();
        public LayoutItemImageOptions ImageOptions { get; } = new LayoutItemImageOptions();

        public DevExpress.XtraLayout.Utils.Padding Padding { get; set; } = new DevExpress.XtraLayout.Utils.Padding(2);
        public DevExpress.XtraLayout.Utils.Padding Spacing { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public bool AllowHotTrack { get; set; }
        public bool AllowHtmlStringInCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public OptionsToolTip OptionsToolTip { get; } = new OptionsToolTip();
        public OptionsTableLayoutItem OptionsTableLayoutItem { get; } = new OptionsTableLayoutItem();
        public OptionsPrintItem OptionsPrint { get; } = new OptionsPrintItem();
        public OptionsCustomizationItem OptionsCustomization { get; } = new OptionsCustomizationItem();
        public int BestFitWeight { get; set; } = 100;
        public bool StartNewLine { get; set; }

        /// <summary>The group holding the item; setting it moves the item into that group (as in DevExpress).</summary>
        public LayoutGroup Parent { get => parent; set { if (value == parent) return; if (value == null) parent?.Items.Remove(this); else value.Items.Add(this); } }
        internal LayoutGroup parent;
        public LayoutControl Owner => Parent?.Owner ?? (this as LayoutGroup)?.tabOwner?.Owner ?? (this as LayoutControlGroup)?.ownerControl;
        public bool IsGroup => this is LayoutGroup;
        public virtual void Update() => Changed();
        public void BeginUpdate() { }
        public void EndUpdate() => Changed();
        public void BeginInit() { }
        public void EndInit() { }
        public string GetText() => Text;
        public void HideToCustomization() => Visibility = LayoutVisibility.Never;
        public void RestoreFromCustomization() => Visibility = LayoutVisibility.Always;
        public void RestoreFromCustomization(BaseLayoutItem baseItem, InsertType insertType) { Visibility = LayoutVisibility.Always; Move(baseItem, insertType); }
        public void Move(BaseLayoutItem baseItem, InsertType insertType) { if (baseItem?.Parent is LayoutGroup g) { Parent?.Items.Remove(this); g.Insert(this, baseItem, insertType); } }
        /// <summary>
        /// Does nothing in this stub; DevExpress moves the item to the position that the drag
        /// controller describes.
        /// </summary>
        public void Move(LayoutItemDragController controller) { }
        /// <summary>
        /// Copies nothing in this stub; DevExpress copies the source item's property values onto
        /// this item.
        /// </summary>
        public void CopyValues(BaseLayoutItem source) { }
        protected void Changed() => Owner?.RequestLayout();
        public override string ToString() => Name ?? Text ?? GetType().Name;
    }
    public class HiddenItemsCollection : List<BaseLayoutItem>
    {
        readonly LayoutControl owner;
        internal HiddenItemsCollection(LayoutControl owner) { this.owner = owner; }
        public new void Add(BaseLayoutItem item) { if (item == null || Contains(item)) return; item.Parent = null; base.Add(item); owner.RequestLayout(); }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
    }
    public class LayoutItemDragController { public LayoutItemDragController(BaseLayoutItem item, BaseLayoutItem target, InsertType insertType = InsertType.Bottom) { } }

    public class LayoutItem : BaseLayoutItem { }
    public class PopupMenuShowingEventArgs : EventArgs { public DevExpress.Utils.Menu.DXPopupMenu Menu { get; set; } public DevExpress.XtraLayout.HitInfo.BaseLayoutItemHitInfo HitInfo { get; set; } public Point Point { get; set; } public bool Allow { get; set; } = true; }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class LayoutControlItem : LayoutItem
    {
        public bool AllowHtmlStringsInCaption { get; set; }

        public event EventHandler TextChanged;

        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }

        public DevExpress.Utils.DefaultBoolean HighlightFocusedItem { get; set; }

        public System.Drawing.ContentAlignment ImageAlignment { get; set; }
        Control control;
        public LayoutControlItem() { }
        public LayoutControlItem(LayoutControl owner, Control control) { Control = control; owner?.Root.Items.Add(this); }
        public Control Control { get => control; set { control = value; if (value != null && Owner != null && value.Parent != Owner) Owner.Controls.Add(value); Changed(); } }
        public ContentAlignment ControlAlignment { get; set; }
        public HorzAlignment ContentHorzAlignment { get; set; }
        public VertAlignment ContentVertAlignment { get; set; }
        public bool ContentVisible { get => contentVisible; set { contentVisible = value; Changed(); } }
        bool contentVisible = true;
        public bool FillControlToClientArea { get; set; } = true;

        public Size ControlMaxSize { get; set; }
        public Size ControlMinSize { get; set; }
        public bool TrimClientAreaToControl { get; set; } = true;
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection();
    }
    public class EmptySpaceItem : BaseLayoutItem { public EmptySpaceItem() { TextVisible = false; } public EmptySpaceItem(LayoutControlGroup parent) : this() { parent?.Items.Add(this); } }
    public class SimpleSeparator : BaseLayoutItem { public SimpleSeparator() { TextVisible = false; } }
    public class SplitterItem : BaseLayoutItem { public SplitterItem() { TextVisible = false; } public bool IsCollapsed { get; set; }  public DefaultBoolean IsCollapsible { get; set; } public SplitterItemFixedStyles FixedStyle { get; set; } }
    public enum SplitterItemFixedStyles { None, LeftTop, RightBottom }
    public class SimpleLabelItem : LayoutControlItem { public SimpleLabelItem() { }  }

    public class LayoutGroupItemCollection : CollectionBase, IEnumerable<BaseLayoutItem>
    {

        public int ItemCount => Count;
        readonly LayoutGroup owner;
        internal LayoutGroupItemCollection(LayoutGroup owner) { this.owner = owner; }
        public BaseLayoutItem this[int index] => (BaseLayoutItem)List[index];
        public BaseLayoutItem this[string name] => InnerList.Cast<BaseLayoutItem>().FirstOrDefault(i => i.Name == name);
        public int Add(BaseLayoutItem item) { if (List.Contains(item)) return List.IndexOf(item); item.Parent?.Items.Remove(item); item.parent = owner; var i = List.Add(item); owner.ItemAdded(item); return i; }
        public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
        public void Remove(BaseLayoutItem item) { if (List.Contains(item)) { var layout = owner.Owner; List.Remove(item); item.parent = null; if (item is LayoutControlItem li && li.Control != null && li.Control.Parent == layout) li.Control.Visible = false; layout?.RequestLayout(); } }   // (a removed item's control is not shown, as its caption is not)
        public bool Contains(BaseLayoutItem item) => List.Contains(item);
        public int IndexOf(BaseLayoutItem item) => List.IndexOf(item);
        public BaseLayoutItem FindByName(string name) => this[name];
        public new IEnumerator<BaseLayoutItem> GetEnumerator() => InnerList.Cast<BaseLayoutItem>().GetEnumerator();
    }

    /// <summary>A group of layout items: its items, caption and border.</summary>
    public class LayoutItemContainer : BaseLayoutItem { }
    public class LayoutGroup : LayoutItemContainer
    {
        public TabbedGroup ParentTabbedGroup => tabOwner;
        public bool IsInTabbedGroup => tabOwner != null;
        /// <summary>
        /// RotateLayout and FlipLayout leave the group unchanged in this stub; DevExpress rotates
        /// or mirrors the arrangement of the group's items.
        /// </summary>
        public void RotateLayout() { }
        public void FlipLayout() { }
        bool expanded = true;
        internal TabbedGroup tabOwner;
        public LayoutGroup() { Items = new LayoutGroupItemCollection(this); Padding = new DevExpress.XtraLayout.Utils.Padding(9); }
        public LayoutGroupItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;

        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public bool ExpandButtonVisible { get; set; }
        public bool Expanded { get => expanded; set { if (expanded == value) return; expanded = value; Changed(); } }
        public bool ExpandOnDoubleClick { get; set; }
        public DevExpress.Utils.Controls.ExpandButtonMode ExpandButtonMode { get; set; }
        public AppearanceObject AppearanceGroup { get; } = new AppearanceObject();

        public LayoutItemImageOptions CaptionImageOptions { get; } = new LayoutItemImageOptions();
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get { if (headerButtons == null) { headerButtons = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection(); headerButtons.Changed += (s, e) => Changed(); } return headerButtons; } }
        DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection headerButtons;
        public GroupElementLocation HeaderButtonsLocation { get; set; }
        public LayoutMode LayoutMode { get; set; }
        public OptionsTableLayoutGroup OptionsTableLayoutGroup { get; } = new OptionsTableLayoutGroup();
        public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
        public GroupStyle GroupStyle { get; set; }
        public LayoutType DefaultLayoutType { get; set; }
        public bool AllowDrawBackground { get; set; } = true;
        public bool PageEnabled { get; set; } = true;
        public bool PageVisible { get; set; } = true;
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick, CustomButtonChecked, CustomButtonUnchecked;
        internal void RaiseCustomButtonClick(DevExpress.XtraEditors.ButtonPanel.IBaseButton b) => CustomButtonClick?.Invoke(this, new DevExpress.XtraBars.Docking2010.BaseButtonEventArgs(b));
        internal virtual void ItemAdded(BaseLayoutItem item) => Owner?.ItemAdded(item);
        public LayoutControlItem AddItem() { var i = new LayoutControlItem(); Items.Add(i); return i; }
        public LayoutControlItem AddItem(string text) { var i = AddItem(); i.Text = text; return i; }
        public LayoutControlItem AddItem(string text, Control control) { var i = new LayoutControlItem { Text = text }; Items.Add(i); i.Control = control; return i; }
        public BaseLayoutItem AddItem(BaseLayoutItem item) { Items.Add(item); return item; }
        public void Add(BaseLayoutItem item) => AddItem(item);
        public BaseLayoutItem AddItem(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType) { Insert(item, baseItem, insertType); return item; }
        public LayoutControlItem AddItem(BaseLayoutItem baseItem, InsertType insertType) { var i = new LayoutControlItem(); Insert(i, baseItem, insertType); return i; }
        public LayoutControlItem AddItem(string text, Control control, BaseLayoutItem baseItem, InsertType insertType) { var i = new LayoutControlItem { Text = text }; Insert(i, baseItem, insertType); i.Control = control; return i; }
        public LayoutControlGroup AddGroup() { var g = new LayoutControlGroup(); Items.Add(g); return g; }
        public LayoutControlGroup AddGroup(string text) { var g = AddGroup(); g.Text = text; return g; }
        public LayoutControlGroup AddGroup(BaseLayoutItem baseItem, InsertType insertType) { var g = new LayoutControlGroup(); Insert(g, baseItem, insertType); return g; }
        public LayoutGroup AddGroup(LayoutGroup group) { Items.Add(group); return group; }
        public TabbedControlGroup AddTabbedGroup() { var t = new TabbedControlGroup(); Items.Add(t); return t; }
        public TabbedControlGroup AddTabbedGroup(BaseLayoutItem baseItem, InsertType insertType) { var t = new TabbedControlGroup(); Insert(t, baseItem, insertType); return t; }
        public void Remove(BaseLayoutItem item) => Items.Remove(item);
        public void Clear() { foreach (var i in Items.ToList()) Items.Remove(i); }
        internal void Insert(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType)
        {
            Items.Add(item);
            if (baseItem == null || baseItem.Parent != this) return;
            if (baseItem.locationSet) { PlaceBeside(item, baseItem, insertType); return; }
            if (baseItem.row < 0) baseItem.row = 0;
            if (insertType == InsertType.Left || insertType == InsertType.Right) item.row = baseItem.row;
            else if (insertType == InsertType.Top) { foreach (var i in Items) if (i != item && i.row >= baseItem.row) i.row++; item.row = baseItem.row - 1 < 0 ? 0 : baseItem.row - 1; if (item.row == baseItem.row) baseItem.row++; }
            else { foreach (var i in Items) if (i != item && i.row > baseItem.row) i.row++; item.row = baseItem.row + 1; }
        }
        /// <summary>In a layout of given locations (the designer's), the item goes beside the base item, as wide (above or below)
        /// or as high (left or right) as it and as its control needs, and the items on that side move out of its way; beside an
        /// empty space it takes the space's area instead.</summary>
        void PlaceBeside(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType)
        {
            var b = baseItem.Bounds;
            if (baseItem is EmptySpaceItem) { item.Size = b.Size; item.Location = b.Location; baseItem.Size = Size.Empty; return; }   // an empty space is room kept: the item put beside it takes its area
            var control = (item as LayoutControlItem)?.Control;
            if (insertType == InsertType.Top || insertType == InsertType.Bottom)
            {
                int h = control is DevExpress.XtraEditors.LabelControl ? control.GetPreferredSize(new Size(b.Width - item.Padding.Width, 0)).Height + item.Padding.Height
                    : control != null ? control.Height + item.Padding.Height : item.Size.Height;
                int y = insertType == InsertType.Top ? b.Y : b.Bottom;
                foreach (var i in Items) if (i != item && i.Location.Y >= y) i.Location = new Point(i.Location.X, i.Location.Y + h);
                item.Size = new Size(b.Width, h);
                item.Location = new Point(b.X, y);
            }
            else
            {
                int w = item.Size.Width, x = insertType == InsertType.Left ? b.X : b.Right;
                foreach (var i in Items) if (i != item && i.Location.X >= x && i.Location.Y < b.Bottom && i.Bounds.Bottom > b.Y) i.Location = new Point(i.Location.X + w, i.Location.Y);
                item.Size = new Size(w, b.Height);
                item.Location = new Point(x, b.Y);
            }
        }
        public IEnumerable<BaseLayoutItem> AllItems() { foreach (var i in Items) { yield return i; if (i is LayoutGroup g) foreach (var c in g.AllItems()) yield return c; if (i is TabbedGroup t) foreach (var p in t.TabPages) { yield return p; foreach (var c in p.AllItems()) yield return c; } } }
    }
    public class LayoutControlGroup : LayoutGroup
    {
        internal LayoutControl ownerControl;
        public LayoutControlGroup() { }
        public LayoutControlGroup(LayoutControl owner) { ownerControl = owner; }
        public bool AllowCustomizeChildren { get; set; } = true;
    }

    /// <summary>Tabbed pages of items: only the selected page is shown.</summary>
    public class TabbedControlGroup : TabbedGroup { }
    public class TabbedGroup : LayoutItemContainer
    {
        int selected;
        public TabbedGroup() { TabPages = new TabPagesCollection(this); }
        public TabPagesCollection TabPages { get; }
        public LayoutGroup SelectedTabPage { get => selected >= 0 && selected < TabPages.Count ? TabPages[selected] : null; set { var i = TabPages.IndexOf(value); if (i >= 0) SelectedTabPageIndex = i; } }
        /// <summary>
        /// The page changes here without SelectedPageChanging ever being raised; DevExpress raises
        /// that event before the change, and a handler can cancel it there.
        /// </summary>
        public int SelectedTabPageIndex { get => selected; set { if (selected == value) return; var prev = SelectedTabPage; selected = value; SelectedPageChanged?.Invoke(this, new LayoutTabPageChangedEventArgs(prev, SelectedTabPage)); Changed(); } }

        public DefaultBoolean ShowTabHeader { get; set; }
        public DevExpress.XtraTab.TabHeaderLocation HeaderLocation { get; set; }
        public DevExpress.XtraTab.TabOrientation HeaderOrientation { get; set; }

        public event LayoutTabPageChangedEventHandler SelectedPageChanged;
        public event LayoutTabPageChangingEventHandler SelectedPageChanging;
        public LayoutControlGroup AddTabPage() { var p = new LayoutControlGroup(); TabPages.Add(p); return p; }
        public LayoutControlGroup AddTabPage(string text) { var p = AddTabPage(); p.Text = text; return p; }
        public LayoutGroup AddTabPage(LayoutGroup page) { TabPages.Add(page); return page; }
        internal void Select(int index) => SelectedTabPageIndex = index;
    }
    public class TabPagesCollection : CollectionBase, IEnumerable<LayoutGroup>
    {
        readonly TabbedGroup owner;
        internal TabPagesCollection(TabbedGroup owner) { this.owner = owner; }
        public LayoutGroup this[int index] => (LayoutGroup)List[index];
        public int Add(LayoutGroup page) { page.parent = null; page.tabOwner = owner; var i = List.Add(page); owner.Owner?.ItemAdded(page); return i; }
        public void AddRange(BaseLayoutItem[] pages) { foreach (var p in pages.OfType<LayoutGroup>()) Add(p); }
        public void Remove(LayoutGroup page) => List.Remove(page);
        public int IndexOf(LayoutGroup page) => List.IndexOf(page);
        public void Insert(int index, LayoutGroup page) { page.tabOwner = owner; List.Insert(index, page); }
        public new IEnumerator<LayoutGroup> GetEnumerator() => InnerList.Cast<LayoutGroup>().GetEnumerator();
    }
    public class LayoutTabPageChangedEventArgs : EventArgs { public LayoutTabPageChangedEventArgs(LayoutGroup prev, LayoutGroup page) { PrevPage = prev; Page = page; } public LayoutGroup PrevPage { get; } public LayoutGroup Page { get; } }
    public delegate void LayoutTabPageChangedEventHandler(object sender, LayoutTabPageChangedEventArgs e);
    public class LayoutTabPageChangingEventArgs : LayoutTabPageChangedEventArgs { public LayoutTabPageChangingEventArgs(LayoutGroup prev, LayoutGroup page) : base(prev, page) { } public bool Cancel { get; set; } }
    public delegate void LayoutTabPageChangingEventHandler(object sender, LayoutTabPageChangingEventArgs e);

    public class OptionsView { public bool UseDefaultDragAndDropRendering { get; set; } = true; public bool ShareLookAndFeelWithChildren { get; set; } = true; public bool HighlightFocusedItem { get; set; } public bool DrawItemBorders { get; set; } public bool AlwaysScrollActiveControlIntoView { get; set; } = true; public bool AllowItemSkinning { get; set; } = true;  public DefaultBoolean EnableIndentsInGroupsWithoutBorders { get; set; } public bool UseParentAutoScaleFactor { get; set; }  public DefaultBoolean IsReadOnly { get; set; }  public bool AllowHotTrack { get; set; }  public GroupStyle GroupStyle { get; set; } public bool AllowGlyphSkinning { get; set; } public bool RightToLeftMirroringApplied { get; set; } public bool FitControlsToDisplayAreaHeight { get; set; } public bool FitControlsToDisplayAreaWidth { get; set; }  public DevExpress.XtraLayout.AutoSizeModes AutoSizeInLayoutControl { get; set; }   public DefaultBoolean DrawAdornerLayer { get; set; } }
    public enum AutoSizeModes { ResizeToMinSize, UseMinSizeAndGrow, UseMinAndMaxSize, UseMinSizeAndPreferredSize }
    public class OptionsCustomizationForm { public bool ShowPropertyGrid { get; set; } public bool ShowLayoutTreeView { get; set; } = true; public bool ShowLoadButton { get; set; } = true; public bool ShowSaveButton { get; set; } = true; public bool ShowUndoButton { get; set; } = true; public bool ShowRedoButton { get; set; } = true; public bool EnableUndoManager { get; set; } = true; public DefaultBoolean AllowHandleDeleteKey { get; set; }   public DefaultBoolean AllowUndoManager { get; set; } public System.Drawing.Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; } }
    public class OptionsFocus { public bool EnableAutoTabOrder { get; set; } = true; public bool ActivateSelectedControlOnGotFocus { get; set; } = true; public bool AllowFocusGroups { get; set; } = true; public bool AllowFocusTabbedGroups { get; set; } = true; public bool AllowFocusControlOnLabelClick { get; set; } public bool AllowFocusControlOnActivatedTabPage { get; set; } public bool AllowFocusReadonlyEditors { get; set; } = true; public MoveFocusDirection MoveFocusDirection { get; set; } public bool MoveFocusRightToLeft { get; set; } }
    public enum MoveFocusDirection { AcrossThenDown, DownThenAcross }
    public class OptionsItemTextLC { public int TextToControlDistance { get; set; } = 5; public TextAlignMode TextAlignMode { get; set; }  }
    public class OptionsSerialization { public bool RestoreAppearanceItemCaption { get; set; } public bool RestoreGroupPadding { get; set; } public bool RestoreGroupSpacing { get; set; } public bool RestoreLayoutItemText { get; set; } public bool RestoreTextToControlDistance { get; set; } public bool RestoreLayoutItemPadding { get; set; } public bool RestoreLayoutItemSpacing { get; set; } public bool RestoreRootGroupPadding { get; set; } public bool RestoreRootGroupSpacing { get; set; } public bool RestoreTabbedGroupPadding { get; set; } public bool RestoreTabbedGroupSpacing { get; set; } public bool RestoreLayoutGroupAppearanceGroup { get; set; } public bool RestoreLayoutGroupAppearanceTab { get; set; } public bool RestoreLayoutGroupAppearanceItemCaption { get; set; } }
    public class LayoutAppearanceCollection { public AppearanceObject Control { get; } = new AppearanceObject(); public AppearanceObject ControlFocused { get; } = new AppearanceObject(); public AppearanceObject ControlDisabled { get; } = new AppearanceObject(); public AppearanceObject ControlReadOnly { get; } = new AppearanceObject(); public AppearanceObject ControlDropDown { get; } = new AppearanceObject(); public AppearanceObject DisabledLayoutGroupCaption { get; } = new AppearanceObject(); public AppearanceObject DisabledLayoutItem { get; } = new AppearanceObject(); public AppearanceObject ControlDropDownHeader { get; } = new AppearanceObject(); }

    /// <summary>The layout container: places the controls of its items.</summary>
    public class LayoutControl : ContainerControl, DevExpress.XtraEditors.IStyleController, DevExpress.XtraPrinting.IPrintable, ISupportInitialize
    {
        public CustomizationModes CustomizationMode { get; set; }
        LayoutControlGroup root; int lockCount; bool layoutPending;
        readonly Dictionary<BaseLayoutItem, Label> labels = new();
        readonly List<(Rectangle rect, LayoutGroup group)> captions = new();
        readonly List<(Rectangle rect, TabbedGroup tabs, int index)> tabHeaders = new();
        public LayoutControl() { Root = new LayoutControlGroup(this) { Name = "Root", GroupBordersVisible = false, TextVisible = false, Padding = new DevExpress.XtraLayout.Utils.Padding(2) }; SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true); constructed = true; }
        bool constructed, sizeGiven;
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified) { if (constructed && (specified & BoundsSpecified.Size) != 0) sizeGiven = true; base.SetBoundsCore(x, y, width, height, specified); }
        /// <summary>A layout control whose size was never given (neither docked nor sized) takes the size its designer gave the root group.</summary>
        protected override void OnCreateControl() { if (!sizeGiven && Dock == DockStyle.None && root != null && root.Size.Width > 1 && root.Size.Height > 1) { Size = root.Size; } base.OnCreateControl(); }
        public LayoutControlGroup Root { get => root; set { root = value; if (value != null) value.ownerControl = this; RequestLayout(); } }
        public IEnumerable<BaseLayoutItem> Items => root == null ? Enumerable.Empty<BaseLayoutItem>() : new[] { (BaseLayoutItem)root }.Concat(root.AllItems());
        /// <summary>The items kept out of the layout (the designer's hidden items): their controls are not shown.</summary>
        public HiddenItemsCollection HiddenItems => hiddenItems ??= new HiddenItemsCollection(this);
        HiddenItemsCollection hiddenItems;
        public OptionsView OptionsView { get; } = new OptionsView();
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public OptionsFocus OptionsFocus { get; } = new OptionsFocus();
        public OptionsItemTextLC OptionsItemText { get; } = new OptionsItemTextLC();
        public OptionsSerialization OptionsSerialization { get; } = new OptionsSerialization();
        public LayoutAppearanceCollection Appearance { get; } = new LayoutAppearanceCollection();
        public bool AllowCustomization { get; set; } = true;
        public bool AllowCustomizationMenu { get; set; } = true;
        /// <summary>
        /// Every layout control returns the shared default look and feel in this stub, so a change
        /// made through one control reaches all of them; in DevExpress each LayoutControl has its
        /// own look-and-feel object.
        /// </summary>
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.XtraEditors.IStyleController StyleController { get; set; }
        public bool IsUpdateLocked => lockCount > 0;
        public event EventHandler Updated;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event DevExpress.XtraLayout.Utils.LayoutGroupCancelEventHandler GroupExpandChanging;
        public event DevExpress.XtraLayout.Utils.LayoutGroupEventHandler GroupExpandChanged;
        public event EventHandler ShowCustomization, HideCustomization, LayoutUpdate;
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (lockCount > 0) lockCount--; if (lockCount == 0) RequestLayout(); }
        public void BeginInit() => BeginUpdate();
        public void EndInit() => EndUpdate();
        // (the layout suspension is Control's own: designer code may resume it through a Control reference, which these don't see)
        public new void SuspendLayout() => base.SuspendLayout();
        public new void ResumeLayout() => ResumeLayout(true);
        public new void ResumeLayout(bool performLayout) { base.ResumeLayout(performLayout); RequestLayout(); }
        internal void ItemAdded(BaseLayoutItem item) { if (item is LayoutControlItem li && li.Control != null && li.Control.Parent != this) Controls.Add(li.Control); RequestLayout(); }
        internal void RequestLayout() { if (lockCount > 0) { layoutPending = true; return; } Arrange(); }
        public LayoutControlItem GetItemByControl(Control control) => Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        public LayoutControlItem GetItemByControl(Control control, LayoutControlGroup group) => GetItemByControl(control);
        public List<BaseLayoutItem> GetAllLayoutItems() => Items.ToList();
        public List<BaseLayoutItem> GetAllItemsRecursive2() => Items.ToList();
        public LayoutControlItem AddItem(string text, Control control) => Root.AddItem(text, control);
        public LayoutControlItem AddItem(string text, Control control, BaseLayoutItem baseItem, InsertType insertType) => baseItem == null ? Root.AddItem(text, control) : ((baseItem.Parent as LayoutGroup) ?? Root).AddItem(text, control, baseItem, insertType);
        public LayoutControlItem AddItem(string text) => Root.AddItem(text);
        public LayoutControlItem AddItem() => Root.AddItem();
        public LayoutControlGroup AddGroup() => Root.AddGroup();
        public LayoutControlGroup AddGroup(string text) => Root.AddGroup(text);
        public LayoutControlItem AddControl(Control control, string text = null) => Root.AddItem(text ?? "", control);
        public LayoutControlItem AddControl(Control control, string text, BaseLayoutItem baseItem, InsertType insertType) => baseItem == null ? Root.AddItem(text ?? "", control) : ((baseItem.Parent as LayoutGroup) ?? Root).AddItem(text ?? "", control, baseItem, insertType);
        public LayoutControlItem AddControl(Control control, BaseLayoutItem baseItem, InsertType insertType) => AddControl(control, "", baseItem, insertType);
        public TabbedControlGroup AddTabbedGroup() => Root.AddTabbedGroup();
        public void Remove(BaseLayoutItem item) => item.Parent?.Items.Remove(item);
        public void Remove(BaseLayoutItem item, bool disposeItemAndControls) { Remove(item); if (disposeItemAndControls && item is LayoutControlItem li && li.Control != null) { Controls.Remove(li.Control); li.Control.Dispose(); } }
        public void Clear() { Root.Clear(); foreach (var l in labels.Values) l.Dispose(); labels.Clear(); RequestLayout(); }
        /// <summary>
        /// Both arguments are ignored here, and hidden items are never cleared or controls
        /// disposed; DevExpress uses them to decide whether to clear the hidden items and dispose
        /// the items' controls.
        /// </summary>
        public void Clear(bool clearHiddenItems, bool disposeControls) => Clear();
        /// <summary>
        /// Shows no customization form in this stub; DevExpress opens the form in which a user can
        /// rearrange the layout.
        /// </summary>
        public void ShowCustomizationForm() { }
        public void HideCustomizationForm() { }
        /// <summary>
        /// RestoreDefaultLayout and SetDefaultLayout do nothing in this stub; DevExpress stores the
        /// current layout as the default and later puts it back.
        /// </summary>
        public void RestoreDefaultLayout() { }
        public void SetDefaultLayout() { }
        public void BestFit() => RequestLayout();
        public void Refresh2() { }
        /// <summary>
        /// The four save and restore methods neither write nor read anything in this stub, so a
        /// layout saved and restored through them stays exactly as the code built it; DevExpress
        /// serializes the layout to and from XML files and streams.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void SaveLayoutToStream(Stream stream) { }
        public void RestoreLayoutFromXml(string path) { }
        public void RestoreLayoutFromStream(Stream stream) { }
        public DevExpress.XtraLayout.HitInfo.BaseLayoutItemHitInfo CalcHitInfo(Point pt)
        {
            var hi = new DevExpress.XtraLayout.HitInfo.BaseLayoutItemHitInfo { HitPoint = pt };
            foreach (var kv in labels) if (kv.Value.Visible && kv.Value.Bounds.Contains(pt)) { hi.Item = kv.Key; hi.HitType = LayoutItemHitTest.TextArea; return hi; }
            hi.Item = Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control != null && i.Control.Visible && i.Control.Bounds.Contains(pt));
            hi.HitType = hi.Item != null ? LayoutItemHitTest.ControlsArea : LayoutItemHitTest.None;
            return hi;
        }
        public List<Control> GetAllControlsWithParentContainers() => Controls.Cast<Control>().ToList();

        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); e.Control.VisibleChanged += ControlVisibleChanged; if (!(e.Control is Label l && labels.ContainsValue(l))) RequestLayout(); }
        protected override void OnControlRemoved(ControlEventArgs e) { base.OnControlRemoved(e); e.Control.VisibleChanged -= ControlVisibleChanged; hiddenControls.Remove(e.Control); }
        /// <summary>As DevExpress: an item's control that the program hides (Visible = false) hides its item, caption and all,
        /// and its neighbours take the space; shown again, the item comes back. (The layout's own showing and hiding, and a
        /// parent shown or hidden, change nothing; while this is hidden, a change of the control's own Visible is a toggle.)</summary>
        readonly HashSet<Control> hiddenControls = new(), laidVisible = new();
        bool cascading;
        void ControlVisibleChanged(object sender, EventArgs e)
        {
            if (arranging || cascading || !(sender is Control c) || GetItemByControl(c) == null) return;
            bool hide = Visible ? !c.Visible : !hiddenControls.Contains(c) && laidVisible.Contains(c);
            if (hide ? hiddenControls.Add(c) : hiddenControls.Remove(c)) RequestLayout();
        }
        protected override void OnVisibleChanged(EventArgs e) { cascading = true; try { base.OnVisibleChanged(e); } finally { cascading = false; } }
        protected override void OnParentVisibleChanged(EventArgs e) { cascading = true; try { base.OnParentVisibleChanged(e); } finally { cascading = false; } }
        bool Shows(BaseLayoutItem i) => i.Visible && !(i is LayoutControlItem li && li.Control != null && hiddenControls.Contains(li.Control));
        protected override void OnLayout(LayoutEventArgs levent) { base.OnLayout(levent); if (lockCount == 0) Arrange(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Arrange(); }

        /// <summary>Places every item's control (and caption label) inside its groups, scaled to this control's width.</summary>
        void Arrange()
        {
            if (root == null || arranging) return;
            arranging = true;
            layoutPending = false;
            try
            {
                captions.Clear(); tabHeaders.Clear(); laidVisible.Clear();
                var shown = new HashSet<Control>();
                var shownLabels = new HashSet<Label>();
                int rootW = root.Size.Width > 0 && root.locationSet || root.Size.Width > 100 ? root.Size.Width : ClientSize.Width;
                float sx = rootW > 0 && ClientSize.Width > 0 ? Math.Max(0.5f, ClientSize.Width / (float)rootW) : 1f;
                PlaceGroup(root, new Rectangle(0, 0, ClientSize.Width, Math.Max(ClientSize.Height, root.Size.Height)), sx, shown, shownLabels, true);
                var hidden = hiddenItems == null ? Enumerable.Empty<BaseLayoutItem>() : hiddenItems.SelectMany(h => h is LayoutGroup hg ? new[] { h }.Concat(hg.AllItems()) : new[] { h });
                foreach (var li in Items.Concat(hidden).OfType<LayoutControlItem>()) if (li.Control != null && !shown.Contains(li.Control) && li.Control.Parent == this) li.Control.Visible = false;
                foreach (var kv in labels) kv.Value.Visible = shownLabels.Contains(kv.Value);
                foreach (var b in headerButtons.Values) if (!shown.Contains(b)) b.Visible = false;
                Invalidate();
            }
            finally { arranging = false; }
        }
        bool arranging;
        static Size ClientOffset(LayoutGroup g, List<BaseLayoutItem> kids, out Size clientSize)
        {
            int w = kids.Count == 0 ? 0 : kids.Max(i => i.Location.X + i.Size.Width), h = kids.Count == 0 ? 0 : kids.Max(i => i.Location.Y + i.Size.Height);
            int ox = Math.Max(0, (g.Size.Width - w) / 2);
            int oy = Math.Max(0, g.Size.Height - h - ox);
            if (g.Parent == null && !(g.tabOwner != null)) { ox = g.Padding.Left; oy = g.Padding.Top; }
            clientSize = new Size(w, h);
            return new Size(ox, oy);
        }
        // the groups' header buttons (add / remove / edit ...): small buttons at the right of the caption; a click raises
        // the group's CustomButtonClick
        readonly Dictionary<DevExpress.XtraEditors.ButtonPanel.IBaseButton, Button> headerButtons = new();
        void PlaceHeaderButtons(LayoutGroup g, Rectangle bounds, HashSet<Control> shown)
        {
            int x = bounds.Right - 4;
            foreach (var hb in g.CustomHeaderButtons.Reverse())
            {
                if (!hb.Visible) continue;
                if (!headerButtons.TryGetValue(hb, out var b))
                {
                    var group = g; var button = hb;
                    b = new Button { FlatStyle = FlatStyle.Flat, Margin = System.Windows.Forms.Padding.Empty, Padding = System.Windows.Forms.Padding.Empty, TabStop = false };
                    b.Click += (s, e) => group.RaiseCustomButtonClick(button);
                    button.Properties.Changed += (s, e) => { b.Enabled = button.Properties.Enabled; if (b.Visible != button.Properties.Visible) RequestLayout(); };
                    headerButtons[hb] = b;
                    Controls.Add(b);
                }
                var bb = hb as DevExpress.XtraEditors.ButtonPanel.BaseButton;
                b.Text = bb != null && bb.UseCaption && !string.IsNullOrEmpty(hb.Caption) ? hb.Caption : !string.IsNullOrEmpty(hb.ToolTip) ? hb.ToolTip
                    : bb?.ImageOptions.ImageUri?.Symbol is string img && img.Length > 0 ? img : hb.Caption ?? "…";
                b.Enabled = hb.Enabled;
                int w = Math.Max(22, TextRenderer.MeasureText(b.Text, Font).Width + 10);
                x -= w;
                b.Bounds = new Rectangle(x, bounds.Y, w, 22);   // Mono draws no text on a button lower than 22
                x -= 2;
                b.Visible = true; b.BringToFront();
                shown.Add(b);
            }
        }
        void PlaceGroup(LayoutGroup g, Rectangle bounds, float sx, HashSet<Control> shown, HashSet<Label> shownLabels, bool isRoot)
        {
            var kids = g.Items.Where(Shows).ToList();
            bool hasCaption = g.TextVisible && g.GroupBordersVisible && !isRoot && g.tabOwner == null;
            if (hasCaption) { captions.Add((bounds, g)); PlaceHeaderButtons(g, bounds, shown); }
            if (!g.Expanded) return;
            // (a designer's single item has its size, and its place 0,0 unwritten; one added by code, with neither, flows as the others; a flow group's items run in rows)
            bool explicitLayout = kids.Any(k => k.locationSet) || kids.Count == 1 && !kids.Any(k => k.row >= 0) && kids[0].sizeSet && g.LayoutMode != LayoutMode.Flow;
            if (explicitLayout)
            {
                var hidden = kids.Count < g.Items.Count;
                var place = Designed(g, kids);
                // a check box item narrower than its caption (the designer's 25 px "Χειροκίνητα" beside the invoice totals) is
                // widened to it, as the layout sizes a CheckEdit to its text: the items right of it move over, and those on the
                // group's right edge give up the width
                foreach (var k in place.Keys.ToList())
                {
                    if (!(k is LayoutControlItem ci && ci.Control is DevExpress.XtraEditors.CheckEdit ce && !string.IsNullOrEmpty(ce.Properties.Caption))) continue;
                    var a = place[k];
                    int need = (int)Math.Ceiling((TextRenderer.MeasureText(ce.Properties.Caption, ce.Font).Width + 24 + ci.Padding.Width
                        + (ci.TextVisible && !string.IsNullOrEmpty(ci.Text) && ci.TextLocation != Locations.Top ? TextRenderer.MeasureText(ci.Text, Font).Width + ci.TextToControlDistance : 0)) / sx);
                    if (need <= a.Width) continue;
                    int edge = place.Values.Max(r => r.Right);
                    int next = place.Where(o => o.Key != k && o.Value.Left >= a.Right && o.Value.Top < a.Bottom && a.Top < o.Value.Bottom).Select(o => o.Value.Left).DefaultIfEmpty(edge).Min();
                    int d = a.X + need - next;
                    if (d > 0)
                        foreach (var o in place.Keys.ToList()) { var r = place[o]; if (o != k && r.Left >= a.Right) place[o] = r.Right >= edge ? Rectangle.FromLTRB(Math.Min(r.Left + d, r.Right - 1), r.Top, r.Right, r.Bottom) : new Rectangle(r.X + d, r.Y, r.Width, r.Height); }
                    place[k] = new Rectangle(a.X, a.Y, need, a.Height);
                }
                var off = ClientOffset(g, hidden ? g.Items.ToList() : kids, out var cs);
                if (hasCaption && off.Height < 20) off.Height = 22;
                // A list on the bottom edge of the design takes the height the group has beyond it.
                int extra = bounds.Height - Math.Max(g.Size.Height, off.Height + cs.Height + (isRoot ? g.Padding.Bottom : 0));
                // a label that sizes itself vertically (AutoSizeMode Vertical) grows its item to its text, and the items below it move down
                var grown = new List<(int bottom, int extra)>();
                foreach (var k in place.Keys.OrderBy(k => place[k].Y))
                {
                    var d = place[k];
                    int dy = grown.Where(x => d.Y >= x.bottom).Sum(x => x.extra);
                    int h = d.Height + (extra > 0 && d.Bottom >= cs.Height && ((k as LayoutControlItem)?.Control is DevExpress.XtraGrid.GridControl or DevExpress.XtraPivotGrid.PivotGridControl or DevExpress.XtraTreeList.TreeList or DevExpress.XtraEditors.MemoEdit or LayoutControl || (k as LayoutControlItem)?.Control is UserControl uc && uc.Controls.OfType<LayoutControl>().Any() && Stretches(k) || k is LayoutGroup && g.LayoutMode == LayoutMode.Table) ? extra : 0);   // (and a nested layout, one in a user control too, and a table's cell)
                    var r = new Rectangle(bounds.X + (int)((off.Width + d.X) * sx), bounds.Y + off.Height + d.Y + dy, (int)(d.Width * sx), h);
                    if (k is LayoutControlItem li && li.Control is DevExpress.XtraEditors.LabelControl label && label.AutoSizeMode == DevExpress.XtraEditors.LabelAutoSizeMode.Vertical)
                    {
                        int need = label.GetPreferredSize(new Size(r.Width - li.Padding.Width, 0)).Height + li.Padding.Height;
                        if (need > r.Height) { grown.Add((d.Bottom, need - r.Height)); r.Height = need; }
                    }
                    PlaceItem(k, r, sx, shown, shownLabels);
                }
            }
            else
            {
                int y = bounds.Y + (hasCaption ? 22 : g.Padding.Top);
                int innerW = bounds.Width - (isRoot ? g.Padding.Width : 8);
                int x0 = bounds.X + (isRoot ? g.Padding.Left : 4);
                var rows = kids.GroupBy(k => k.row < 0 ? kids.IndexOf(k) + 1000 : k.row).OrderBy(r => r.Key).Select(r => r.ToList()).ToList();
                var heights = rows.Select(r => r.Max(PreferredHeight)).ToList();
                // the rows fill the group's height (the root's: the control's; another's: what its group gave it beyond its own need):
                // the rows that can stretch (a group, a list, a panel, an empty space; not an editor, a button or an item of fixed
                // height) share what is over or short, so the rows after them (a dialog's buttons) stay inside
                int room = isRoot ? bounds.Bottom - y - g.Padding.Bottom - heights.Sum() : bounds.Height - PreferredHeight(g);
                var stretch = Enumerable.Range(0, rows.Count).Where(i => rows[i].All(Stretches)).ToList();
                for (int i = 0; i < stretch.Count && room != 0; i++) heights[stretch[i]] = Math.Max(24, heights[stretch[i]] + room / stretch.Count + (i == 0 ? room % stretch.Count : 0));
                for (int ri = 0; ri < rows.Count; ri++)
                {
                    var items = rows[ri];
                    int h = heights[ri];
                    int w = innerW / items.Count, x = x0;
                    foreach (var k in items) { PlaceItem(k, new Rectangle(x, y, k.SizeConstraintsType == SizeConstraintsType.Custom && k.MaxSize.Width > 0 ? Math.Min(w, k.MaxSize.Width) : w, h), sx, shown, shownLabels); x += w; }
                    y += h;
                }
            }
        }
        /// <summary>
        /// The design rectangles of a group's shown items. A hidden item leaves its space to its neighbours: each shown
        /// item reaches down, then up, to the next shown item (or the group's edge) that it overlaps, then right and left
        /// likewise; a splitter with nothing shown on one side is hidden with it.
        /// </summary>
        static Dictionary<BaseLayoutItem, Rectangle> Designed(LayoutGroup g, List<BaseLayoutItem> kids)
        {
            var all = g.Items.ToList();
            var r = kids.ToDictionary(k => k, k => new Rectangle(k.Location, k.Size));
            if (kids.Count == all.Count) return r;
            bool Shown(BaseLayoutItem o, Func<Rectangle, bool> at) => kids.Any(k => k != o && !(k is SplitterItem) && at(r[k]));
            foreach (var sp in kids.OfType<SplitterItem>().ToList())
            {
                var a = r[sp];
                bool vertical = a.Height >= a.Width;
                if (vertical ? !Shown(sp, x => x.Right == a.Left && x.Top < a.Bottom && x.Bottom > a.Top) || !Shown(sp, x => x.Left == a.Right && x.Top < a.Bottom && x.Bottom > a.Top)
                             : !Shown(sp, x => x.Bottom == a.Top && x.Left < a.Right && x.Right > a.Left) || !Shown(sp, x => x.Top == a.Bottom && x.Left < a.Right && x.Right > a.Left))
                    r.Remove(sp);
            }
            int left = all.Min(i => i.Location.X), top = all.Min(i => i.Location.Y), right = all.Max(i => i.Location.X + i.Size.Width), bottom = all.Max(i => i.Location.Y + i.Size.Height);
            bool OverX(Rectangle a, Rectangle b) => a.Left < b.Right && b.Left < a.Right;
            bool OverY(Rectangle a, Rectangle b) => a.Top < b.Bottom && b.Top < a.Bottom;
            foreach (var k in r.Keys.ToList()) { var a = r[k]; var b = r.Where(o => o.Key != k && OverX(o.Value, a) && o.Value.Top >= a.Bottom).Select(o => o.Value.Top).DefaultIfEmpty(bottom).Min(); r[k] = Rectangle.FromLTRB(a.Left, a.Top, a.Right, b); }
            foreach (var k in r.Keys.ToList()) { var a = r[k]; var t = r.Where(o => o.Key != k && OverX(o.Value, a) && o.Value.Bottom <= a.Top).Select(o => o.Value.Bottom).DefaultIfEmpty(top).Max(); r[k] = Rectangle.FromLTRB(a.Left, t, a.Right, a.Bottom); }
            foreach (var k in r.Keys.ToList()) { var a = r[k]; var x = r.Where(o => o.Key != k && OverY(o.Value, a) && o.Value.Left >= a.Right).Select(o => o.Value.Left).DefaultIfEmpty(right).Min(); r[k] = Rectangle.FromLTRB(a.Left, a.Top, x, a.Bottom); }
            foreach (var k in r.Keys.ToList()) { var a = r[k]; var x = r.Where(o => o.Key != k && OverY(o.Value, a) && o.Value.Right <= a.Left).Select(o => o.Value.Right).DefaultIfEmpty(left).Max(); r[k] = Rectangle.FromLTRB(x, a.Top, a.Right, a.Bottom); }
            return r;
        }
        static bool Stretches(BaseLayoutItem k) => !(k.SizeConstraintsType == SizeConstraintsType.Custom && k.MaxSize.Height > 0)
            && (k is LayoutGroup || k is TabbedGroup || k is EmptySpaceItem || k is LayoutControlItem li && li.Control != null && (li.Control is DevExpress.XtraEditors.MemoEdit || !(li.Control is DevExpress.XtraEditors.BaseEdit || li.Control is ButtonBase || li.Control is DevExpress.XtraEditors.SimpleButton || li.Control is Label || li.Control is DevExpress.XtraEditors.LabelControl)));
        int PreferredHeight(BaseLayoutItem k)
        {
            if (k.SizeConstraintsType == SizeConstraintsType.Custom && k.MaxSize.Height > 0) return Math.Min(k.MaxSize.Height, PreferredHeightOf(k));
            return PreferredHeightOf(k);
        }
        int PreferredHeightOf(BaseLayoutItem k)
        {
            if (k is LayoutControlItem li && li.Control != null)
            {
                int ch = li.Control is DevExpress.XtraEditors.MemoEdit || li.Control is DevExpress.XtraGrid.GridControl || li.Control is DevExpress.XtraTreeList.TreeList || li.Control is DevExpress.XtraEditors.RadioGroup ? Math.Max(60, li.Control.Height) : li.Control.Height;
                return ch + li.Padding.Height + (li.TextVisible && li.TextLocation == Locations.Top ? 18 : 0);
            }
            if (k is LayoutGroup g) return g.Items.Where(i => i.Visible).Sum(PreferredHeight) + 30;
            return k is EmptySpaceItem ? 10 : 24;
        }
        void PlaceItem(BaseLayoutItem k, Rectangle r, float sx, HashSet<Control> shown, HashSet<Label> shownLabels)
        {
            switch (k)
            {
                case TabbedGroup t:
                    {
                        int x = r.X;
                        using (var f = new Font(Font, FontStyle.Regular))
                            for (int i = 0; i < t.TabPages.Count; i++)
                            {
                                if (!t.TabPages[i].PageVisible) continue;
                                int w = TextRenderer.MeasureText(t.TabPages[i].Text ?? "", f).Width + 16;
                                tabHeaders.Add((new Rectangle(x, r.Y, w, 22), t, i));
                                x += w;
                            }
                        var page = t.SelectedTabPage;
                        if (page != null)
                        {
                            PlaceHeaderButtons(page, new Rectangle(r.X, r.Y, r.Width, 22), shown);   // (the page's header buttons: on the tab strip's right)
                            var pr = new Rectangle(r.X, r.Y + 24, r.Width, Math.Max(0, r.Height - 24));
                            var pageKids = page.Items.Where(Shows).ToList();
                            if (pageKids.Any(p => p.locationSet))
                            {
                                var off = ClientOffset(page, pageKids, out var cs);
                                int oy = Math.Max(0, Math.Min(off.Height, 30));
                                foreach (var pk in pageKids) PlaceItem(pk, new Rectangle(pr.X + (int)((Math.Min(off.Width, 12) + pk.Location.X) * sx), pr.Y + Math.Min(oy, 12) + pk.Location.Y, (int)(pk.Size.Width * sx), pk.Size.Height), sx, shown, shownLabels);
                            }
                            else PlaceGroup(page, pr, sx, shown, shownLabels, false);
                        }
                        break;
                    }
                case LayoutGroup g: PlaceGroup(g, r, sx, shown, shownLabels, false); break;
                case SimpleLabelItem sl:
                    {
                        var lbl = LabelOf(sl);
                        lbl.Bounds = new Rectangle(r.X + 2, r.Y + 2, Math.Max(1, r.Width - 4), Math.Max(1, r.Height - 4));
                        shownLabels.Add(lbl);
                        break;
                    }
                case LayoutControlItem li:
                    {
                        var inner = new Rectangle(r.X + li.Padding.Left + li.Spacing.Left, r.Y + li.Padding.Top + li.Spacing.Top, Math.Max(1, r.Width - li.Padding.Width - li.Spacing.Width), Math.Max(1, r.Height - li.Padding.Height - li.Spacing.Height));
                        if (li.TextVisible && li.ContentVisible && !string.IsNullOrEmpty(li.Text))   // (ContentVisible false hides the control and its caption; the item keeps its space)
                        {
                            var lbl = LabelOf(li);
                            var textSize = li.TextSize.Width > 0 && li.TextAlignMode != TextAlignModeItem.AutoSize ? li.TextSize : TextRenderer.MeasureText(lbl.Text, lbl.Font);
                            if (li.TextLocation == Locations.Top)
                            {
                                int th = Math.Max(13, textSize.Height) + 2;
                                lbl.Bounds = new Rectangle(inner.X, inner.Y, inner.Width, th);
                                inner = new Rectangle(inner.X, inner.Y + th, inner.Width, Math.Max(1, inner.Height - th));
                            }
                            else if (li.TextLocation == Locations.Right)
                            {
                                int tw = Math.Min(inner.Width / 2, textSize.Width + li.TextToControlDistance);
                                lbl.Bounds = new Rectangle(inner.Right - tw, inner.Y, tw, Math.Min(inner.Height, 20));
                                inner = new Rectangle(inner.X, inner.Y, Math.Max(1, inner.Width - tw), inner.Height);
                            }
                            else
                            {
                                int tw = Math.Min(inner.Width / 2, textSize.Width + li.TextToControlDistance);
                                lbl.Bounds = new Rectangle(inner.X, inner.Y, tw, Math.Min(inner.Height, 20));
                                inner = new Rectangle(inner.X + tw, inner.Y, Math.Max(1, inner.Width - tw), inner.Height);
                            }
                            shownLabels.Add(lbl);
                        }
                        if (li.Control != null)
                        {
                            if (li.Control.Parent != this) Controls.Add(li.Control);
                            li.Control.Bounds = inner;
                            li.Control.Visible = li.ContentVisible;
                            if (li.ContentVisible) laidVisible.Add(li.Control);
                            shown.Add(li.Control);
                        }
                        break;
                    }
                case SimpleSeparator: captions.Add((new Rectangle(r.X, r.Y + r.Height / 2, r.Width, 0), null)); break;
            }
        }
        Label LabelOf(BaseLayoutItem item)
        {
            if (!labels.TryGetValue(item, out var l))
            {
                l = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, BackColor = Color.Transparent };
                labels[item] = l;
                Controls.Add(l);
                var li = item as LayoutControlItem;
                l.Click += (s, e) => li?.Control?.Focus();
                l.MouseUp += (s, e) => OnMouseUp(new MouseEventArgs(e.Button, e.Clicks, e.X + l.Left, e.Y + l.Top, e.Delta));
            }
            l.Text = System.Text.RegularExpressions.Regex.Replace(item.Text ?? "", "<[^>]+>", "");
            var a = item.AppearanceItemCaption;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty) l.ForeColor = a.ForeColor;
            if (a.Options.UseFont) l.Font = a.Font;
            return l;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using var pen = new Pen(SystemColors.ControlDark);
            using var bold = new Font(Font, FontStyle.Bold);
            foreach (var (rect, group) in captions.ToList())     // (a layout pass run while painting refills the lists)
            {
                if (group == null) { e.Graphics.DrawLine(pen, rect.Left, rect.Top, rect.Right, rect.Top); continue; }
                var r = Rectangle.Inflate(rect, -1, -1);
                e.Graphics.DrawRectangle(pen, r);
                e.Graphics.FillRectangle(SystemBrushes.ControlLight, r.X + 1, r.Y + 1, r.Width - 1, 19);
                TextRenderer.DrawText(e.Graphics, group.Text ?? "", bold, new Rectangle(r.X + 6, r.Y + 1, r.Width - 8, 19), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            foreach (var (rect, tabs, index) in tabHeaders.ToList())
            {
                bool sel = tabs.SelectedTabPageIndex == index;
                e.Graphics.FillRectangle(sel ? SystemBrushes.Window : SystemBrushes.ControlLight, rect);
                e.Graphics.DrawRectangle(pen, rect);
                TextRenderer.DrawText(e.Graphics, tabs.TabPages[index].Text ?? "", sel ? bold : Font, rect, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var (rect, tabs, index) in tabHeaders.ToList()) if (rect.Contains(e.Location)) { tabs.Select(index); return; }
            foreach (var (rect, group) in captions.ToList())
                if (group != null && group.ExpandButtonVisible && new Rectangle(rect.X, rect.Y, rect.Width, 22).Contains(e.Location))
                {
                    var c = new LayoutGroupCancelEventArgs(group); GroupExpandChanging?.Invoke(this, c);
                    if (!c.Cancel) { group.Expanded = !group.Expanded; GroupExpandChanged?.Invoke(this, new LayoutGroupEventArgs(group)); }
                    return;
                }
        }
    }
    public enum LayoutItemHitTest { None, Item, TextArea, ControlsArea }
}

namespace DevExpress.XtraLayout.Converter
{
    /// <summary>Converts a form's controls to a layout; the stand-in keeps the layout it is given.</summary>
    public class LayoutConverter : Component
    {
        public LayoutConverter() { }
        public LayoutConverter(IContainer container) { container?.Add(this); }
        public LayoutControl LayoutControl { get; set; }
        public LayoutControlGroup Root { get; set; }
        /// <summary>
        /// Leaves the container's controls where they are in this stub; DevExpress moves them into
        /// layout items of the converter's layout control.
        /// </summary>
        public void ConvertToLayout(Control container) { }
    }
}

namespace DevExpress.XtraLayout.HitInfo
{
    public class BaseLayoutItemHitInfo { public Point HitPoint { get; set; } public BaseLayoutItem Item { get; set; } public bool IsLastRow { get; set; } public LayoutItemHitTest HitType { get; set; } public bool IsGroup => Item is LayoutGroup; }
}
