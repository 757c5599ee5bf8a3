// Stand-in for DevExpress (v24.2 API): DevExpress.XtraTab. The tab control is a WinForms TabControl underneath.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Imitates the DevExpress tab control on a WinForms TabControl. The page collection holds
    /// every page, but only pages whose PageVisible is true sit in the TabControl's own list, each
    /// inserted after the visible pages before it. The TabControl's Selecting and
    /// SelectedIndexChanged are relayed as SelectedPageChanging and SelectedPageChanged.
    /// </summary>
    public enum TabOrientation { Default, Horizontal, Vertical }
    public enum TabHeaderLocation { Top, Bottom, Left, Right }
    public enum ClosePageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders, InActiveTabPageAndTabControlHeader, InAllTabPagesAndTabControlHeader, InTabControlHeader, InActiveTabPageHeaderAndOnMouseHover }
    public enum PinPageButtonShowMode { Default, InActiveTabPageHeader, InAllTabPageHeaders }
    [Flags] public enum TabButtons { None = 0, Prev = 1, Next = 2, Close = 4, Default = 8 }
    public enum TabButtonShowMode { Default, Always, WhenNeeded, Never }
    public enum TabPageImagePosition { None, Near, Far, Center }
    public class XtraTabPage : TabPage
    {
        public XtraTabPage() { }
        public XtraTabPage(string text) : base(text) { }
        public bool PageVisible { get => pageVisible; set { pageVisible = value; (Parent as XtraTabControl)?.UpdateVisibility(this); } }
        bool pageVisible = true;
        public bool PageEnabled { get => Enabled; set => Enabled = value; }

        public DefaultBoolean ShowCloseButton { get; set; }
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }

        public XtraTabPageAppearance Appearance { get; } = new XtraTabPageAppearance();
        public SuperToolTip SuperTip { get; set; }
        public string Tooltip { get; set; }
        public int TabPageWidth { get; set; }
        public XtraTabControl TabControl => Parent as XtraTabControl;
    }
    public class XtraTabPageAppearance { public AppearanceObject Header { get; } = new AppearanceObject(); public AppearanceObject HeaderActive { get; } = new AppearanceObject(); public AppearanceObject PageClient { get; } = new AppearanceObject(); public AppearanceObject HeaderHotTracked { get; } = new AppearanceObject(); public AppearanceObject HeaderDisabled { get; } = new AppearanceObject(); }
    public class XtraTabPageCollection : List<XtraTabPage>
    {
        readonly XtraTabControl owner;
        internal XtraTabPageCollection(XtraTabControl owner) { this.owner = owner; }
        public new void Add(XtraTabPage page) { base.Add(page); if (page.PageVisible) owner.AddPage(page); }
        public XtraTabPage Add(string text) { var p = new XtraTabPage(text); Add(p); return p; }
        public void AddRange(XtraTabPage[] pages) { foreach (var p in pages) Add(p); }
        public new void Remove(XtraTabPage page) { base.Remove(page); owner.RemovePage(page); }
        public new void Clear() { foreach (var p in this.ToList()) Remove(p); }
        public new void Insert(int index, XtraTabPage page) { base.Insert(Math.Min(index, Count), page); owner.UpdateVisibility(page); }
        public XtraTabPage this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
    public class TabPageChangedEventArgs : EventArgs { public TabPageChangedEventArgs(XtraTabPage prev, XtraTabPage page) { PrevPage = prev; Page = page; } public XtraTabPage PrevPage { get; } public XtraTabPage Page { get; } }
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
    public class TabPageChangingEventArgs : TabPageChangedEventArgs { public TabPageChangingEventArgs(XtraTabPage prev, XtraTabPage page) : base(prev, page) { } public bool Cancel { get; set; } }
    public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
    public class TabPageCancelEventArgs : CancelEventArgs { public TabPageCancelEventArgs(XtraTabPage page, bool cancel) : base(cancel) { Page = page; } public XtraTabPage Page { get; }  }

    public class XtraTabControlAppearance {  }
    /// <summary>A tab control over a WinForms TabControl; PageVisible=false takes a page out of the headers.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        XtraTabPage prev;
        public XtraTabControl() { TabPages = new XtraTabPageCollection(this); base.SelectedIndexChanged += (s, e) => { var p = SelectedTabPage; SelectedPageChanged?.Invoke(this, new TabPageChangedEventArgs(prev, p)); prev = p; }; base.Selecting += (s, e) => { var c = new TabPageChangingEventArgs(prev, e.TabPage as XtraTabPage); SelectedPageChanging?.Invoke(this, c); e.Cancel = c.Cancel; }; }
        public new XtraTabPageCollection TabPages { get; }
        public XtraTabPage SelectedTabPage { get => SelectedTab as XtraTabPage; set { if (value != null && base.TabPages.Contains(value)) SelectedTab = value; } }
        public int SelectedTabPageIndex { get => SelectedTabPage == null ? -1 : TabPages.IndexOf(SelectedTabPage); set { if (value >= 0 && value < TabPages.Count) SelectedTabPage = TabPages[value]; } }

        /// <summary>
        /// Only False acts here: the headers shrink to one-pixel flat buttons, and setting True or
        /// Default later does not bring them back. In DevExpress, True or Default shows the headers
        /// again.
        /// </summary>
        public DefaultBoolean ShowTabHeader { get => showHeader; set { showHeader = value; if (value == DefaultBoolean.False) { Appearance = TabAppearance.FlatButtons; ItemSize = new Size(0, 1); SizeMode = TabSizeMode.Fixed; } } }
        DefaultBoolean showHeader;
        /// <summary>
        /// HeaderLocation, HeaderOrientation and the button settings below are only stored here; in
        /// DevExpress, HeaderLocation moves the headers to that side.
        /// </summary>
        public TabHeaderLocation HeaderLocation { get; set; }
        public TabOrientation HeaderOrientation { get; set; }
        public ClosePageButtonShowMode ClosePageButtonShowMode { get; set; }
        public TabButtonShowMode HeaderButtonsShowMode { get; set; }
        public TabButtons HeaderButtons { get; set; }

        public new DefaultBoolean Multiline { get => base.Multiline ? DefaultBoolean.True : DefaultBoolean.False; set => base.Multiline = value == DefaultBoolean.True; }

        public DefaultBoolean HeaderAutoFill { get; set; }

        public XtraTabPageAppearance AppearancePage { get; } = new XtraTabPageAppearance();

        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStylePage { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public object Images { get; set; }
        public event TabPageChangedEventHandler SelectedPageChanged;
        public event TabPageChangingEventHandler SelectedPageChanging;
        public event EventHandler CloseButtonClick, CustomHeaderButtonClick2;
        internal void AddPage(XtraTabPage p) { if (!base.TabPages.Contains(p)) base.TabPages.Add(p); }
        internal void RemovePage(XtraTabPage p) { if (base.TabPages.Contains(p)) base.TabPages.Remove(p); }
        internal void UpdateVisibility(XtraTabPage p)
        {
            if (!TabPages.Contains(p)) return;
            if (!p.PageVisible) { RemovePage(p); return; }
            if (base.TabPages.Contains(p)) return;
            int visibleBefore = TabPages.TakeWhile(x => x != p).Count(x => x.PageVisible && base.TabPages.Contains(x));
            base.TabPages.Insert(visibleBefore, p);
        }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is XtraTabPage p && !TabPages.Contains(p)) TabPages.Add(p); }
        public void BeginUpdate() => SuspendLayout();
        public void EndUpdate() => ResumeLayout();
        /// <summary>
        /// This body is empty; DevExpress scrolls the page's header into view.
        /// </summary>
        public void MakePageVisible(XtraTabPage p) { }
     public void BeginInit() { } public void EndInit() { } }

}
