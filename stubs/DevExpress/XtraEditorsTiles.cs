// Stand-in for DevExpress (v24.2 API): the tile control of DevExpress.XtraEditors (TileControl, TileGroup, TileItem,
// elements) and the step progress bar and range control: plain WinForms panels of buttons and labels.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.Utils
{
    /// <summary>
    /// Each group or item added through these collections gets its owner reference set and rebuilds
    /// the TileControl's buttons at once, so tile properties changed after adding show only after
    /// EndUpdate or another add. A button click runs the item's own click events, then the
    /// control's ItemClick and SelectedItemChanged. The StepProgressBar rebuilds its labels when
    /// its handle is created and on every SelectedItemIndex set. The RangeControl only stores its
    /// range.
    /// </summary>
    public enum AnchorAlignment { Default, Left, Top, Right, Bottom }
}

namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, StretchHorizontal, StretchVertical, ZoomInside, ZoomOutside, Squeeze }
    public enum TileItemContentShowMode { Default, Always, Hover }
    public enum TileItemBorderVisibility { Auto, Always, Never }
    public enum TileItemSize { Default, Small, Medium, Wide, Large }
    public enum TileItemCheckMode { None, Single, Multiple }
    public class TileItemElementImageOptions : ImageCollectionImageOptions { public Point ImageLocation { get; set; } public TileItemContentAlignment ImageAlignment { get; set; } public TileItemImageScaleMode ImageScaleMode { get; set; } public Size ImageSize { get; set; } }
    public class TileItemAppearances { public AppearanceObject Normal { get; } = new AppearanceObject(); public AppearanceObject Hovered { get; } = new AppearanceObject(); public AppearanceObject Pressed { get; } = new AppearanceObject(); public AppearanceObject Selected { get; } = new AppearanceObject(); }
    public class TileItemElement
    {
        public string Text { get; set; }
        public TileItemContentAlignment TextAlignment { get; set; }
        public Point TextLocation { get; set; }
        public TileItemElementImageOptions ImageOptions { get; } = new TileItemElementImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
        public int Width { get; set; }
        public int Height { get; set; }
        public AnchorAlignment AnchorAlignment { get; set; }
        public TileItemElement AnchorElement { get; set; }
        public Point AnchorOffset { get; set; }
        public int AnchorIndent { get; set; }
        public bool StretchHorizontal { get; set; }
        public bool StretchVertical { get; set; }
        public int MaxWidth { get; set; }
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
        public object Tag { get; set; }
    }
    public class TileItemElementCollection : List<TileItemElement> { public void AddRange(TileItemElement[] e) => base.AddRange(e); }
    public class TileItemFrame { public TileItemElementCollection Elements { get; } = new TileItemElementCollection(); public int Interval { get; set; } public object Tag { get; set; } }
    public class TileItem : Component, ISupportInitialize
    {
        public TileItem() { }
        public string Name { get; set; }
        public string Text { get => Elements.FirstOrDefault()?.Text; set { if (Elements.Count == 0) Elements.Add(new TileItemElement()); Elements[0].Text = value; } }
        public object Tag { get; set; }
        public int Id { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
        public TileItemSize ItemSize { get; set; }
        public TileItemElementCollection Elements { get; } = new TileItemElementCollection();
        public List<TileItemFrame> Frames { get; } = new List<TileItemFrame>();
        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
        public TileItemElementImageOptions ImageOptions { get; } = new TileItemElementImageOptions();
        public Image BackgroundImage { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public TileGroup Group { get; internal set; }
        public TileControl Control => Group?.Control;
        public int RowCount { get; set; } = 1;
        public int CurrentFrameIndex { get; set; }
        public event TileItemClickEventHandler ItemClick, ItemDoubleClick, RightItemClick, CheckedChanged;
        internal void RaiseClick(bool dbl) { var e = new TileItemEventArgs(this); if (dbl) ItemDoubleClick?.Invoke(this, e); else ItemClick?.Invoke(this, e); Control?.RaiseItemClick(this, dbl); }
     public void BeginInit() { } public void EndInit() { } }
    public class TileBarItem : TileItem { public TileBarDropDownContainer DropDownControl { get; set; } public bool ShowDropDownButton { get; set; } }
    public class TileBarDropDownContainer : Panel { }
    public class TileItemEventArgs : EventArgs { public TileItemEventArgs(TileItem item) { Item = item; } public TileItem Item { get; } }
    public delegate void TileItemClickEventHandler(object sender, TileItemEventArgs e);
    public class TileGroup : Component, ISupportInitialize
    {
        public TileGroup() { Items = new TileItemCollection(this); }
        public string Name { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
        public TileItemCollection Items { get; }
        public TileControl Control { get; internal set; }
     public void BeginInit() { } public void EndInit() { } }
    public class TileItemCollection : List<TileItem>
    {
        readonly TileGroup g;
        public TileItemCollection(TileGroup g) { this.g = g; }
        public new void Add(TileItem i) { i.Group = g; base.Add(i); g.Control?.Rebuild(); }
        public void AddRange(TileItem[] items) { foreach (var i in items) Add(i); }
    }
    public class TileGroupCollection : List<TileGroup>
    {
        readonly TileControl c;
        public TileGroupCollection(TileControl c) { this.c = c; }
        public new void Add(TileGroup g) { g.Control = c; base.Add(g); c.Rebuild(); }
        public void AddRange(TileGroup[] groups) { foreach (var g in groups) Add(g); }
    }
    /// <summary>Tiles as buttons in a flow panel: clicking a tile raises ItemClick.</summary>
    public class TileControl : FlowLayoutPanel, ISupportInitialize
    {
        public TileControl() { Groups = new TileGroupCollection(this); AutoScroll = true; }
        public TileGroupCollection Groups { get; }
        public int ItemSize { get; set; } = 120;
        public int MaxId { get; set; }
        public bool AllowDrag { get; set; }
        public bool AllowItemHover { get; set; }
        public bool AllowSelectedItem { get; set; }
        public bool ShowGroupText { get; set; }
        public bool ShowText { get; set; }
        public int ColumnCount { get; set; }
        public int RowCount { get; set; }
        public int IndentBetweenGroups { get; set; }
        public int IndentBetweenItems { get; set; }
        public TileItemCheckMode ItemCheckMode { get; set; }

        public Orientation Orientation { get; set; }
        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
        public AppearanceObject AppearanceText { get; } = new AppearanceObject();
        public AppearanceObject AppearanceGroupText { get; } = new AppearanceObject();
        public TileItem SelectedItem { get; set; }
        public event TileItemClickEventHandler ItemClick, ItemDoubleClick, ItemCheckedChanged;
        public event EventHandler SelectedItemChanged;
        internal void RaiseItemClick(TileItem item, bool dbl) { SelectedItem = item; var e = new TileItemEventArgs(item); if (dbl) ItemDoubleClick?.Invoke(this, e); else ItemClick?.Invoke(this, e); SelectedItemChanged?.Invoke(this, EventArgs.Empty); }
        internal void Rebuild()
        {
            Controls.Clear();
            foreach (var g in Groups.Where(g => g.Visible))
                foreach (var i in g.Items.Where(i => i.Visible))
                {
                    // DevExpress paints tiles itself, using their elements' alignment, appearance
                    // and frames; here each visible tile becomes a Button carrying only its
                    // non-empty element texts and its first image, and Wide and Large tiles are
                    // simply twice as wide.
                    var b = new Button { Text = string.Join(Environment.NewLine, i.Elements.Select(e => e.Text).Where(t => !string.IsNullOrEmpty(t))), Size = new Size(i.ItemSize == TileItemSize.Wide || i.ItemSize == TileItemSize.Large ? ItemSize * 2 : ItemSize, ItemSize), Enabled = i.Enabled, Image = i.Elements.FirstOrDefault(e => e.Image != null)?.Image, TextImageRelation = TextImageRelation.ImageAboveText };
                    var it = i;
                    b.Click += (s, e) => it.RaiseClick(false);
                    b.DoubleClick += (s, e) => it.RaiseClick(true);
                    Controls.Add(b);
                }
        }
        public void BeginUpdate() => SuspendLayout();
        public void EndUpdate() { ResumeLayout(); Rebuild(); }
     public void BeginInit() { } public void EndInit() { } }
    public class TileBar : TileControl { }

    public class StepProgressBarItem : Component
    {

        public StepProgressBarItemAppearance Appearance { get; } = new StepProgressBarItemAppearance();

        public int Progress { get; set; }
        public StepProgressBarItem() { }
        public StepProgressBarItem(string caption) { ContentBlock2.Caption = caption; }
        public StepProgressBarItemContentBlock ContentBlock1 { get; } = new StepProgressBarItemContentBlock();
        public StepProgressBarItemContentBlock ContentBlock2 { get; } = new StepProgressBarItemContentBlock();
        public string Name { get; set; }
        public StepProgressBarItemState State { get; set; }
        public object Tag { get; set; }
        public ImageOptions Options2 { get; } = new ImageOptions();
        public StepProgressBarItemOptions Options { get; } = new StepProgressBarItemOptions();
    }
    public class StepProgressBarItemOptions { public StepProgressBarItemIndicatorOptions Indicator { get; } = new StepProgressBarItemIndicatorOptions(); }
    public class StepProgressBarItemIndicatorOptions { public Image ActiveStateImage { get; set; } public Image InactiveStateImage { get; set; } public ImageOptions ActiveStateImageOptions { get; } = new ImageOptions(); public ImageOptions InactiveStateImageOptions { get; } = new ImageOptions(); public int Width { get; set; } public DevExpress.XtraEditors.IndicatorDrawMode InactiveStateDrawMode { get; set; } public DevExpress.Utils.DefaultBoolean AutoCropImage { get; set; } public IndicatorDrawMode ActiveStateDrawMode { get; set; } }
    public enum StepProgressBarItemState { Inactive, Active }
    public class StepProgressBarItemContentBlock { public string Caption { get; set; } public string Description { get; set; }  public StepProgressBarAppearance Appearance { get; } = new StepProgressBarAppearance(); }
    public class StepProgressBarAppearance { public AppearanceObject Caption { get; } = new AppearanceObject(); public AppearanceObject Description { get; } = new AppearanceObject(); public System.Drawing.Color CommonActiveColor { get; set; } public System.Drawing.Color CommonInactiveColor { get; set; } public StepProgressBarContentBlockAppearance FirstContentBlockAppearance { get; } = new StepProgressBarContentBlockAppearance(); public StepProgressBarContentBlockAppearance SecondContentBlockAppearance { get; } = new StepProgressBarContentBlockAppearance(); }
    public class StepProgressBarItemCollection : List<StepProgressBarItem> { public void AddRange(StepProgressBarItem[] i) => base.AddRange(i); }
    /// <summary>Steps shown as labels in a row; the selected step is bold.</summary>
    public class StepProgressBar : FlowLayoutPanel, ISupportInitialize
    {
        public IStyleController StyleController { get; set; }
        public StepProgressBarShadowDrawMode ShadowDrawMode { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public DevExpress.Utils.DefaultBoolean AllowHtmlText { get; set; }
        public int ShadowSize { get; set; }
        public int IndicatorToContentBlockDistance { get; set; }
        public int IndentBetweenItems { get; set; }
        int selected = -1;
        public StepProgressBar() { Items = new StepProgressBarItemCollection(); }
        public StepProgressBarItemCollection Items { get; }
        public int SelectedItemIndex { get => selected; set { selected = value; for (int i = 0; i < Items.Count; i++) Items[i].State = i <= value ? StepProgressBarItemState.Active : StepProgressBarItemState.Inactive; Rebuild(); SelectedItemChanged?.Invoke(this, EventArgs.Empty); } }
        public StepProgressBarItem SelectedItem { get => selected >= 0 && selected < Items.Count ? Items[selected] : null; set => SelectedItemIndex = Items.IndexOf(value); }
        public DevExpress.XtraEditors.Controls.StepProgressBar.ScrollMode ScrollMode { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public Orientation Orientation { get; set; }

        public StepProgressBarItemOptions ItemOptions { get; } = new StepProgressBarItemOptions();
        public int DistanceBetweenContentBlockElements { get; set; }
        public int IndicatorLineThickness { get; set; }
        public int ConnectorLineThickness { get; set; }

        public StepProgressBarAppearance Appearances { get; } = new StepProgressBarAppearance();

        public event EventHandler SelectedItemChanged;
        void Rebuild()
        {
            Controls.Clear();
            for (int i = 0; i < Items.Count; i++)
            {
                var it = Items[i];
                // DevExpress draws step indicators and connector lines; this stub lists each step
                // as a numbered label with the second content block's caption, or the first's when
                // that is null, and ignores descriptions and images.
                Controls.Add(new Label { AutoSize = true, Text = (i + 1) + ". " + (it.ContentBlock2.Caption ?? it.ContentBlock1.Caption), Font = new Font(Font, i == selected ? FontStyle.Bold : FontStyle.Regular), Margin = new Padding(6) });
            }
        }
        protected override void OnCreateControl() { base.OnCreateControl(); Rebuild(); }
     public void BeginInit() { } public void EndInit() { } }

    public class RangeControlRange { public RangeControlRange() { } public RangeControlRange(object min, object max) { Minimum = min; Maximum = max; } public object Minimum { get; set; } public object Maximum { get; set; } public RangeControl Owner { get; set; } }
    public class RangeControlRangeEventArgs : EventArgs { public RangeControlRange Range { get; set; } }
    public delegate void RangeChangedEventHandler(object sender, RangeControlRangeEventArgs e);
    /// <summary>
    /// Draws nothing and holds no client ruler or thumbs, unlike the DevExpress range control;
    /// assigning SelectedRange raises RangeChanged even when the same range is set again.
    /// </summary>
    public class RangeControl : Control, ISupportInitialize
    {
        public IStyleController StyleController { get; set; }
        public bool AllowSelection { get; set; }
        public double VisibleRangeMaximumScaleFactor { get; set; }
        public bool ShowToolTips { get; set; }
        public RangeControlRange SelectedRange { get => range; set { range = value; RangeChanged?.Invoke(this, new RangeControlRangeEventArgs { Range = value }); } }
        RangeControlRange range = new RangeControlRange();
        public object Client { get; set; }
        public bool ShowLabels { get; set; }
        public bool ShowZoomScrollBar { get; set; }

        public event RangeChangedEventHandler RangeChanged;
     public void BeginInit() { } public void EndInit() { } }
}

namespace DevExpress.XtraEditors.Controls.StepProgressBar
{
    public enum ScrollMode { Auto, Default, None }
}
