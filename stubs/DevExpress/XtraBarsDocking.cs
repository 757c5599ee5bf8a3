// Stand-in for DevExpress (v24.2 API): DevExpress.XtraBars.Docking (dock panels), Docking2010 (document manager,
// tabbed and widget views, button panels) and DevExpress.XtraEditors.ButtonsPanelControl / ButtonPanel.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ButtonPanel
{
    public interface IBaseButton { string Caption { get; set; } object Tag { get; set; } bool Visible { get; set; } bool Enabled { get; set; } bool Checked { get; set; } string ToolTip { get; set; } DevExpress.XtraEditors.ButtonPanel.IButtonProperties Properties { get; } }
    public interface IButton : IBaseButton { }
    public class BaseButton : IButton, DevExpress.XtraBars.Docking2010.IButton
    {
        public BaseButton() { }
        public BaseButton(string caption) { Caption = caption; }
        // the button's state lives in its Properties (the code reads and sets it there too)
        public string Caption { get => Properties.Caption; set => Properties.Caption = value; }
        public object Tag { get => Properties.Tag; set => Properties.Tag = value; }
        public bool Visible { get => Properties.Visible; set => Properties.Visible = value; }
        public bool Enabled { get => Properties.Enabled; set => Properties.Enabled = value; }
        public bool Checked { get => Properties.Checked; set => Properties.Checked = value; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public int GroupIndex { get; set; }
        public bool IsLeft { get; set; }
        public int VisibleIndex { get; set; }
        public DevExpress.XtraBars.Docking2010.ButtonStyle Style { get; set; }
        public DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions ImageOptions { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool UseCaption { get; set; } = true;
        public bool UseImage { get; set; } = true;
        public IButtonProperties Properties { get; } = new IButtonProperties();
    }
}

namespace DevExpress.XtraEditors.ButtonsPanelControl
{
    using DevExpress.XtraEditors.ButtonPanel;
    public class ButtonImageOptions : ImageCollectionImageOptions { }
    public class BaseButtonCollection : CollectionBase, IEnumerable<IBaseButton>
    {
        public IBaseButton this[int index] => (IBaseButton)List[index];
        public void ForEach(Action<IBaseButton> action) { foreach (IBaseButton b in List.Cast<IBaseButton>().ToList()) action(b); }
        public int Add(IBaseButton button) => List.Add(button);
        public void AddRange(IBaseButton[] buttons) { foreach (var b in buttons) List.Add(b); }
        public void Remove(IBaseButton button) => List.Remove(button);
        public bool Contains(IBaseButton button) => List.Contains(button);
        public new IEnumerator<IBaseButton> GetEnumerator() => InnerList.Cast<IBaseButton>().GetEnumerator();
        internal event EventHandler Changed;
        protected override void OnInsertComplete(int index, object value) { base.OnInsertComplete(index, value); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnRemoveComplete(int index, object value) { base.OnRemoveComplete(index, value); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void OnClearComplete() { base.OnClearComplete(); Changed?.Invoke(this, EventArgs.Empty); }
    }
    public class GroupBoxButton : BaseButton
    {
        void Take(ImageOptions o) { if (o == null) return; ImageOptions.Image = o.Image; ImageOptions.ImageUri = o.ImageUri; }
        public GroupBoxButton() { }
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, bool enabled, string toolTip) { Take(imageOptions); Caption = caption; UseCaption = useCaption; Enabled = enabled; ToolTip = toolTip; }
        public GroupBoxButton(string caption, Image image, int imageIndex, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, bool useCaption, int visibleIndex, bool enabled, SuperToolTip superTip, bool useImage, bool isChecked, bool visible, object tag, int groupIndex)
        { Caption = caption; ImageOptions.Image = image; Style = style; ToolTip = toolTip; UseCaption = useCaption; VisibleIndex = visibleIndex; Enabled = enabled; SuperTip = superTip; UseImage = useImage; Checked = isChecked; Visible = visible; Tag = tag; GroupIndex = groupIndex; }
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, bool isChecked, int groupIndex, bool enabled, bool visible, SuperToolTip superTip, object tag, int visibleIndex)
        { Take(imageOptions); Caption = caption; UseCaption = useCaption; Style = style; ToolTip = toolTip; Checked = isChecked; GroupIndex = groupIndex; Enabled = enabled; Visible = visible; SuperTip = superTip; Tag = tag; VisibleIndex = visibleIndex; }
        public GroupBoxButton(string caption, bool useCaption, ButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, int visibleIndex, bool enabled, SuperToolTip superTip, bool useImage, bool isChecked, bool visible, object tag, int groupIndex)
        { Take(imageOptions); Caption = caption; UseCaption = useCaption; Style = style; ToolTip = toolTip; VisibleIndex = visibleIndex; Enabled = enabled; SuperTip = superTip; UseImage = useImage; Checked = isChecked; Visible = visible; Tag = tag; GroupIndex = groupIndex; }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    using DevExpress.XtraEditors.ButtonPanel;
    public enum ButtonStyle { PushButton, CheckButton }
    public interface IButton : DevExpress.XtraEditors.ButtonPanel.IBaseButton { }
    public class BaseButtonEventArgs : EventArgs { public BaseButtonEventArgs(IBaseButton button) { Button = button; } public IBaseButton Button { get; } }
    public delegate void BaseButtonEventHandler(object sender, BaseButtonEventArgs e);
    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);
    public class ButtonEventArgs : BaseButtonEventArgs { public ButtonEventArgs(IBaseButton button) : base(button) { } }
    public class WindowsUIButton : BaseButton, IButton { public WindowsUIButton() { } public WindowsUIButton(string caption, Image image) { Caption = caption; ImageOptions.Image = image; } }
    public class WindowsUISeparator : BaseButton { }
    /// <summary>A row of buttons over a FlowLayoutPanel of WinForms buttons.</summary>
    public class WindowsUIButtonPanel : FlowLayoutPanel
    {
        public WindowsUIButtonPanel() { }
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection Buttons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection();

        public bool UseButtonBackgroundImages { get; set; }
        /// <summary>
        /// ButtonChecked and ButtonUnchecked are never raised in this stub, and a CheckButton-style
        /// button acts as a push button that raises only ButtonClick. DevExpress toggles such a
        /// button and raises these events.
        /// </summary>
        public event ButtonEventHandler ButtonClick, ButtonChecked, ButtonUnchecked;
        /// <summary>
        /// This stub builds the WinForms buttons once, when the control is created. Buttons added
        /// later, or changes to a button's caption, visibility or Enabled state, do not appear, and
        /// separators are left out. DevExpress redraws the panel whenever its Buttons collection
        /// changes.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Controls.Clear();
            foreach (var b in Buttons.Where(b => b.Visible && !(b is WindowsUISeparator)))
            {
                var btn = new Button { Text = b.Caption, Enabled = b.Enabled, AutoSize = true };
                var bb = b;
                btn.Click += (s, e) => ButtonClick?.Invoke(this, new ButtonEventArgs(bb));
                Controls.Add(btn);
            }
        }
    }

    /// <summary>Hosts documents (forms and user controls) in a view: each document is shown in a tab page or as a panel.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        Views.BaseView view;
        public DocumentManager() { }
        public DocumentManager(IContainer container) { container?.Add(this); }
        public Form MdiParent { get; set; }
        public Control ContainerControl { get; set; }
        public Control ClientControl { get; set; }
        public Views.BaseView View { get => view; set { view = value; if (value != null) value.Manager = this; } }
        public List<Views.BaseView> ViewCollection { get; } = new List<Views.BaseView>();

        public DevExpress.XtraBars.BarManager MenuManager { get; set; }

        public DefaultBoolean ShowThumbnailsInTaskBar { get; set; }

        public Views.BaseDocument GetDocument(Control control) => view?.Find(control);
        public void BeginInit() { }
        public void EndInit() => view?.Attach();
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public class DocumentDefaultProperties { public bool AllowClose { get; set; } = true; public bool AllowFloat { get; set; } = true; public bool AllowDock { get; set; } = true; public bool AllowMaximize { get; set; } = true; public bool AllowResize { get; set; } = true; public bool AllowCollapse { get; set; } public bool ShowPinButton { get; set; } public bool AllowPin { get; set; } public bool AllowActivate { get; set; } = true; public bool UseFormIconAsDocumentImage { get; set; } public bool AllowDockFill { get; set; } = true; public bool AllowGlyphSkinning { get; set; } public bool ShowInDocumentSelector { get; set; } = true; }
    public class DocumentEventArgs : EventArgs { public DocumentEventArgs(BaseDocument document) { Document = document; } public BaseDocument Document { get; } }
    public delegate void DocumentEventHandler(object sender, DocumentEventArgs e);
    public class DocumentCancelEventArgs : DocumentEventArgs { public DocumentCancelEventArgs(BaseDocument d) : base(d) { } public bool Cancel { get; set; } }
    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);
    public class QueryControlEventArgs : DocumentEventArgs { public QueryControlEventArgs(BaseDocument d) : base(d) { } public Control Control { get; set; } }
    public delegate void QueryControlEventHandler(object sender, QueryControlEventArgs e);
    public class DeferredControlLoadEventArgs : DocumentEventArgs { public DeferredControlLoadEventArgs(BaseDocument d) : base(d) { } public Control Control => Document?.Control; }
    public delegate void DeferredControlLoadEventHandler(object sender, DeferredControlLoadEventArgs e);
    public class BaseDocumentCollection : List<BaseDocument> { public void AddRange(BaseDocument[] d) => base.AddRange(d); public BaseDocument FindFirst(Predicate<BaseDocument> match) => this.FirstOrDefault(d => match(d)); }
    public class BaseDocument : Component, ISupportInitialize
    {
        public void LayoutChanged() { }
        /// <summary>The text of the document's tab.</summary>
        public string Caption { get => caption; set { caption = value; View?.CaptionChanged(this); } }
        string caption;
        public string ControlName { get; set; }
        public string ControlTypeName { get; set; }
        public Control Control { get; set; }
        public Form Form => Control as Form;
        public object Tag { get; set; }
        public bool IsActive { get; internal set; }
        public bool IsVisible { get; set; } = true;
        public bool IsFloating { get; set; }
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public Image Image { get => ImageOptions.Image; set => ImageOptions.Image = value; }
        public BaseDocumentProperties Properties { get; } = new BaseDocumentProperties();
        public string Header { get; set; }
        public SuperToolTip SuperTip { get; set; }

        internal BaseView View;
     public void BeginInit() { } public void EndInit() { } }
    public class BaseDocumentProperties { public DefaultBoolean AllowClose { get; set; } public DefaultBoolean AllowFloat { get; set; } public DefaultBoolean AllowDock { get; set; } public DefaultBoolean AllowMaximize { get; set; } public DefaultBoolean AllowResize { get; set; } public DefaultBoolean AllowCollapse { get; set; } public DefaultBoolean AllowActivate { get; set; } public DefaultBoolean AllowPin { get; set; } public DefaultBoolean ShowPinButton { get; set; } }
    public class BaseView : Component, ISupportInitialize
    {
        public DocumentManager Manager { get; internal set; }
        public BaseDocumentCollection Documents { get; } = new BaseDocumentCollection();
        public BaseDocumentCollection FloatDocuments { get; } = new BaseDocumentCollection();
        public BaseDocument ActiveDocument { get; private set; }
        public bool UseLoadingIndicator { get; set; }

        public DefaultBoolean UseDocumentSelector { get; set; }
        public DefaultBoolean AllowMdiLayout { get; set; }
        public DocumentDefaultProperties DocumentProperties { get; } = new DocumentDefaultProperties();

        public string Caption { get; set; }
        public event QueryControlEventHandler QueryControl;
        public event DeferredControlLoadEventHandler ControlShown2;
        public event DeferredControlLoadEventHandler ControlShown;
        public event DocumentEventHandler DocumentActivated, DocumentAdded, DocumentRemoved, DocumentClosed, DocumentDeactivated, Floating, EndDocking;
        public event DocumentCancelEventHandler DocumentClosing, BeginFloating2;
        public event EventHandler Layout, Load, Paint2;
        internal TabControl tabs;
        internal virtual void Attach()
        {
            var host = Manager?.ClientControl ?? Manager?.ContainerControl ?? Manager?.MdiParent;
            if (host == null || tabs != null) return;
            tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.SelectedIndexChanged += (s, e) => { var d = tabs.SelectedTab?.Tag as BaseDocument; if (d != null && !showing) Activate(d); };
            // a double or middle click on a tab header closes its document
            tabs.MouseUp += (s, e) => { if (e.Button == MouseButtons.Middle) CloseAt(e.Location); };
            tabs.MouseDoubleClick += (s, e) => CloseAt(e.Location);
            host.Controls.Add(tabs); tabs.BringToFront();
            foreach (var d in Documents) Show(d);
            // the forms made MDI children of the manager's MdiParent become documents (tabs) when they are shown
            var client = Manager.MdiParent?.Controls.OfType<MdiClient>().FirstOrDefault();
            if (client != null)
                client.ControlAdded += (s, e) =>
                {
                    if (!(e.Control is Form f)) return;
                    EventHandler shown = null;
                    shown = (s2, e2) =>
                    {
                        if (!f.Visible || !Manager.MdiParent.IsHandleCreated) return;
                        f.VisibleChanged -= shown; if (f is DevExpress.XtraEditors.XtraForm xf) xf.ShowCalled -= shown;
                        Manager.MdiParent.BeginInvoke((Action)(() => AdoptMdiChild(f)));
                    };
                    // a form visible already when it becomes an MDI child is taken when the code shows it
                    if (f.Visible && f is DevExpress.XtraEditors.XtraForm x) x.ShowCalled += shown;
                    else { f.VisibleChanged += shown; shown(f, EventArgs.Empty); }
                };
        }
        bool showing;
        internal void CaptionChanged(BaseDocument d) { var page = PageOf(d); if (page != null) page.Text = d.Caption ?? ""; }
        void CloseAt(Point pt)
        {
            for (int i = 0; i < tabs.TabCount; i++)
                if (tabs.GetTabRect(i).Contains(pt) && tabs.TabPages[i].Tag is BaseDocument d) { Close(d); return; }
        }
        internal void Close(BaseDocument d)
        {
            var args = new DocumentCancelEventArgs(d);
            DocumentClosing?.Invoke(this, args);
            if (args.Cancel) return;
            if (d.Control is Form f && !f.IsDisposed) f.Close();
            else { RemoveDocument(d); DocumentClosed?.Invoke(this, new DocumentEventArgs(d)); }
        }
        /// <summary>An MDI child is taken out of the MDI client (as a plain child form) and shown in its document's tab.</summary>
        void AdoptMdiChild(Form f)
        {
            if (f.IsDisposed || Documents.Any(x => x.Control == f)) return;
            // (run from BeginInvoke, whose exceptions Mono keeps for an EndInvoke nobody calls: handed to the application as .NET does)
            try
            {
                if (f.MdiParent != null) { UnhookMdiWindowManager(f); f.MdiParent = null; }
                f.TopLevel = false;
                var d = AddDocument(f, f.Text);
                f.TextChanged += (s, e) => { if (!string.IsNullOrEmpty(f.Text)) d.Caption = f.Text; };
                // a closed or disposed form leaves the documents
                EventHandler gone = (s, e) => { if (Documents.Contains(d)) { RemoveDocument(d); DocumentClosed?.Invoke(this, new DocumentEventArgs(d)); } };
                f.FormClosed += (s, e) => gone(s, e);
                f.Disposed += gone;
            }
            catch (Exception ex) { Application.OnThreadException(ex); }
        }
        /// <summary>Mono's MDI window manager stays subscribed to a form's events after the form leaves the MDI client; its
        /// handlers then fail, so they are taken off.</summary>
        static void UnhookMdiWindowManager(Form f)
        {
            try
            {
                var events = (System.ComponentModel.EventHandlerList)typeof(Component).GetProperty("Events", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);
                foreach (var (type, name) in new[] { (typeof(Control), "LocationChangedEvent"), (typeof(Control), "SizeChangedEvent"), (typeof(Control), "TextChangedEvent"), (typeof(Control), "VisibleChangedEvent"), (typeof(Form), "ClosedEvent") })
                {
                    var key = type.GetField(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.GetValue(null);
                    var handlers = key == null ? null : events[key];
                    if (handlers == null) continue;
                    foreach (var h in handlers.GetInvocationList())
                        if (h.Target != null && h.Target.GetType().Name.EndsWith("WindowManager")) events.RemoveHandler(key, h);
                }
            }
            catch (Exception) { }
        }
        TabPage PageOf(BaseDocument d) => tabs?.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == d);
        /// <summary>The document showing a control: its own, or the one whose control contains it.</summary>
        internal BaseDocument Find(Control control) => control == null ? null : Documents.FirstOrDefault(x => x.Control == control) ?? Documents.FirstOrDefault(x => x.Control != null && x.Control.Contains(control));
        internal void RaiseQueryControl(QueryControlEventArgs q) => QueryControl?.Invoke(this, q);
        internal void RaiseControlShown(BaseDocument d) => ControlShown?.Invoke(this, new DeferredControlLoadEventArgs(d));
        internal virtual void Show(BaseDocument d)
        {
            if (tabs == null) return;
            if (d.Control == null) { var q = new QueryControlEventArgs(d); QueryControl?.Invoke(this, q); d.Control = q.Control; }
            if (d.Control == null) return;
            var page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == d);
            if (page == null)
            {
                page = new TabPage(d.Caption ?? d.Control.Text ?? "") { Tag = d };
                if (d.Control is Form f) { f.TopLevel = false; f.FormBorderStyle = FormBorderStyle.None; f.Dock = DockStyle.Fill; f.Visible = true; }
                d.Control.Dock = DockStyle.Fill;
                page.Controls.Add(d.Control);
                // (the document is activated by whoever adds it, after DocumentAdded, not by the tab control's selection)
                showing = true;
                try { tabs.TabPages.Add(page); } finally { showing = false; }
                // (Mono sizes a page added after the tab control was laid out only when asked to)
                if (tabs.IsHandleCreated) page.Bounds = tabs.DisplayRectangle;
                ControlShown?.Invoke(this, new DeferredControlLoadEventArgs(d));
            }
        }
        public BaseDocument AddDocument(Control control) => AddDocument(control, control?.Text);
        public BaseDocument AddDocument(Control control, string caption)
        {
            var d = CreateDocument(control); d.Caption = caption; Documents.Add(d); d.View = this; Show(d); DocumentAdded?.Invoke(this, new DocumentEventArgs(d)); Activate(d);
            // the window holding the new document comes to the front (Main's documents open behind frmMain otherwise)
            var host = tabs?.FindForm();
            if (host != null && host.Visible) { host.BringToFront(); host.Activate(); }
            return d;
        }
        public BaseDocument AddDocument(string caption, string controlName) { var d = CreateDocument(null); d.Caption = caption; d.ControlName = controlName; Documents.Add(d); d.View = this; Show(d); return d; }
        protected virtual BaseDocument CreateDocument(Control control) => new BaseDocument { Control = control };
        public void RemoveDocument(Control control) { var d = Find(control); if (d != null) RemoveDocument(d); }
        public void RemoveDocument(BaseDocument d) { Documents.Remove(d); if (ActiveDocument == d) ActiveDocument = null; var page = PageOf(d); if (page != null) tabs.TabPages.Remove(page); DocumentRemoved?.Invoke(this, new DocumentEventArgs(d)); }
        public void ActivateDocument(Control control) { var d = Find(control); if (d != null) Activate(d); }
        public void ActivateDocument(BaseDocument d) => Activate(d);
        void Activate(BaseDocument d)
        {
            if (ActiveDocument == d) return;
            if (ActiveDocument != null) ActiveDocument.IsActive = false;
            ActiveDocument = d; d.IsActive = true;
            var page = tabs?.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Tag == d);
            if (page != null && tabs.SelectedTab != page) tabs.SelectedTab = page;
            DocumentActivated?.Invoke(this, new DocumentEventArgs(d));
        }
        public void Controller2() { }
        public BaseViewController Controller { get; } = new BaseViewController();
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>
        /// This stub's SaveLayoutToXml and RestoreLayoutFromXml do nothing, so no file is written
        /// or read and the view keeps its current layout. DevExpress writes the view's layout to
        /// the given XML file and restores it from that file.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void ReleaseDeferredLoadControl(BaseDocument d) { }
        public void ReleaseDeferredLoadControls() { }
        /// <summary>
        /// FloatDocument does nothing here, and the document stays in its tab. In DevExpress the
        /// document moves to a floating window.
        /// </summary>
        public void FloatDocument(BaseDocument d) { }
        public void LayoutChanged() { }
     public void BeginInit() { } public void EndInit() { } }
    /// <summary>
    /// Float, Dock and CloseAll do nothing in this stub. In DevExpress, CloseAll closes every
    /// document in the view.
    /// </summary>
    public class BaseViewController { public void Close(BaseDocument d) { d.View?.Close(d); } public void Activate(BaseDocument d) => d.View?.ActivateDocument(d); public void Float(BaseDocument d) { } public void CloseAll() { } public void Dock(BaseDocument d) { } }

}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class Document : DevExpress.XtraBars.Docking2010.Views.BaseDocument { public Document() { } public Document(IContainer container) { container?.Add(this); } public bool Pinned { get; set; }  }
    public class DocumentGroup : Component { public DevExpress.XtraBars.Docking2010.Views.BaseDocumentCollection Items { get; } = new DevExpress.XtraBars.Docking2010.Views.BaseDocumentCollection(); }
    public class TabbedView : DevExpress.XtraBars.Docking2010.Views.BaseView
    {
        public TabbedView() { }
        public TabbedView(IContainer container) { container?.Add(this); }
        /// <summary>
        /// This stub never fills DocumentGroups, and all documents share one TabControl. DevExpress
        /// puts every tabbed document in a DocumentGroup.
        /// </summary>
        public List<DocumentGroup> DocumentGroups { get; } = new List<DocumentGroup>();
        public DevExpress.XtraBars.Docking2010.Views.Tabbed.IDocumentGroupProperties DocumentGroupProperties { get; } = new IDocumentGroupProperties();

        public DefaultBoolean ShowDocumentSelectorButton { get; set; }

        public DefaultBoolean EnableFreeLayoutMode { get; set; }

        protected override DevExpress.XtraBars.Docking2010.Views.BaseDocument CreateDocument(Control control) => new Document { Control = control };
    }
    public class IDocumentGroupProperties {  public DefaultBoolean ShowTabHeader { get; set; } public DevExpress.XtraTab.TabHeaderLocation HeaderLocation { get; set; } public DevExpress.XtraTab.ClosePageButtonShowMode ClosePageButtonShowMode { get; set; } public DevExpress.XtraTab.PinPageButtonShowMode PinPageButtonShowMode { get; set; } public bool ShowDocumentSelectorButton { get; set; } = true; public DevExpress.XtraTab.TabButtons CustomHeaderButtons2 { get; set; }  public int MaxDocuments { get; set; } }
}

namespace DevExpress.XtraBars.Docking2010.Views.Widget
{

    public class Document : DevExpress.XtraBars.Docking2010.Views.BaseDocument { public Document() { } public Document(IContainer container) { container?.Add(this); } public int ColumnIndex { get; set; } public int RowIndex { get; set; } public int ColumnSpan { get; set; } = 1; public int RowSpan { get; set; } = 1; public int Height { get; set; } public int Width { get; set; } public bool Maximized { get; set; } public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();  public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection(); public event DevExpress.XtraBars.Docking2010.ButtonEventHandler CustomButtonClick;
        // the widget's container takes the document's new height (its caption strip above it)
        internal Control Container; internal int CaptionHeight; public void LayoutChanged() { if (Container != null && Height > 0) Container.Height = Height + CaptionHeight; } internal void RaiseCustomButtonClick(DevExpress.XtraEditors.ButtonPanel.IBaseButton b) => CustomButtonClick?.Invoke(this, new DevExpress.XtraBars.Docking2010.ButtonEventArgs(b)); }
    public class StackGroup : Component, ISupportInitialize
    {
        public StackGroup() { }
        public StackGroup(IContainer container) { container?.Add(this); }
        public DevExpress.XtraBars.Docking2010.Views.BaseDocumentCollection Items { get; } = new DevExpress.XtraBars.Docking2010.Views.BaseDocumentCollection();
        public float Length { get; set; }
        public string Caption { get; set; }

     public void BeginInit() { } public void EndInit() { } }

    public enum LengthUnitType { Star, Pixel }
    public class StackGroupCollection : List<StackGroup> { public void AddRange(StackGroup[] g) => base.AddRange(g); }
    public enum LayoutMode { StackLayout, TableLayout, FlowLayout, FreeLayout }
    public class WidgetView : DevExpress.XtraBars.Docking2010.Views.BaseView
    {
        public event DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventHandler PopupMenuShowing;
        public event EventHandler EndDragging;
        public event DevExpress.XtraBars.Docking2010.Views.DeferredControlLoadEventHandler ControlLoaded;
        public WidgetRootContainer RootContainer { get; } = new WidgetRootContainer();
        public WidgetView() { }
        public WidgetView(IContainer container) { container?.Add(this); }
        public StackGroupCollection StackGroups { get; } = new StackGroupCollection();
        /// <summary>
        /// Attach ignores LayoutMode and Orientation and always lays the widgets out in columns
        /// side by side, one column per stack group. DevExpress arranges the widgets according to
        /// the chosen layout mode and orientation.
        /// </summary>
        public LayoutMode LayoutMode { get; set; }
        public Orientation Orientation { get; set; }

        public DefaultBoolean AllowDocumentStateChangeAnimation { get; set; }
        public DefaultBoolean AllowResizeAnimation { get; set; }
        public DefaultBoolean AllowStartupAnimation { get; set; }


        public FlowLayoutProperties FlowLayoutProperties { get; } = new FlowLayoutProperties();

        public int DocumentSpacing { get; set; }

        protected override DevExpress.XtraBars.Docking2010.Views.BaseDocument CreateDocument(Control control) => new Document { Control = control };

        // The widgets stand side by side: one column per stack group (widths by the groups' Length), each widget a
        // captioned panel of its Height in its group's column; widgets in no group go to the last column.
        TableLayoutPanel board;
        readonly List<FlowLayoutPanel> columns = new List<FlowLayoutPanel>();
        internal override void Attach()
        {
            var host = Manager?.ClientControl ?? Manager?.ContainerControl ?? Manager?.MdiParent;
            if (host == null || board != null) return;
            int n = Math.Max(1, StackGroups.Count);
            board = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = n, RowCount = 1 };
            float total = StackGroups.Sum(g => g.Length > 0 ? g.Length : 1);
            for (int i = 0; i < n; i++)
            {
                float len = i < StackGroups.Count && StackGroups[i].Length > 0 ? StackGroups[i].Length : 1;
                board.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f * len / Math.Max(1, total)));
                var col = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Margin = new Padding(4) };
                col.Resize += (s, e) => { foreach (Control c in col.Controls) c.Width = Math.Max(50, col.ClientSize.Width - c.Margin.Horizontal); };
                columns.Add(col);
                board.Controls.Add(col, i, 0);
            }
            board.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            host.Controls.Add(board); board.BringToFront();
            foreach (var d in Documents.ToList()) Show(d);
        }
        internal override void Show(DevExpress.XtraBars.Docking2010.Views.BaseDocument d)
        {
            if (board == null) return;
            if (d.Control == null) { var q = new DevExpress.XtraBars.Docking2010.Views.QueryControlEventArgs(d); RaiseQueryControl(q); d.Control = q.Control; }
            if (d.Control == null || d.Control.Parent?.Tag == d) return;
            int g = StackGroups.FindIndex(x => x.Items.Contains(d));
            var col = columns[g < 0 ? columns.Count - 1 : g];
            var doc = d as Document;
            var caption = new Label { Dock = DockStyle.Top, Height = 24, Text = d.Caption ?? "", UseMnemonic = false, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(6, 0, 0, 0), Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };
            void Colour() { if (doc != null && doc.AppearanceCaption.Options.UseBackColor) caption.BackColor = doc.AppearanceCaption.BackColor; }
            Colour();
            if (doc != null) doc.AppearanceCaption.Changed += (s, e) => Colour();
            // the widget's header buttons (a reload...): a click raises the document's CustomButtonClick
            if (doc != null)
                foreach (var hb in doc.CustomHeaderButtons)
                {
                    var bb = hb as DevExpress.XtraEditors.ButtonPanel.BaseButton;
                    var text = hb.Caption;
                    if (bb != null && (!bb.UseCaption || string.IsNullOrEmpty(text))) text = bb.ImageOptions.ImageUri?.Symbol ?? text;
                    var b = new Button { Text = text ?? "", Dock = DockStyle.Right, AutoSize = true, FlatStyle = FlatStyle.Flat, Visible = hb.Visible, Enabled = hb.Enabled };
                    var props = hb.Properties;
                    props.Changed += (s, e) => { b.Enabled = props.Enabled; b.Visible = props.Visible; };
                    var button = hb;
                    b.Click += (s, e) => doc.RaiseCustomButtonClick(button);
                    caption.Controls.Add(b);
                }
            // the widget's control stands in a WidgetContainer that knows its document (the widgets resize themselves through it)
            var panel = new WidgetContainer { Document = doc, Tag = d, BorderStyle = BorderStyle.FixedSingle, Height = (doc?.Height > 0 ? doc.Height : d.Control.Height) + caption.Height, Width = Math.Max(50, col.ClientSize.Width - 8), Margin = new Padding(4) };
            if (d.Control is Form f) { f.TopLevel = false; f.FormBorderStyle = FormBorderStyle.None; f.Visible = true; }
            d.Control.Dock = DockStyle.Fill;
            panel.Controls.Add(d.Control); panel.Controls.Add(caption);
            if (doc != null) { doc.Container = panel; doc.CaptionHeight = caption.Height; }
            col.Controls.Add(panel);
            d.View = this;
            RaiseControlShown(d);
            ControlLoaded?.Invoke(this, new DevExpress.XtraBars.Docking2010.Views.DeferredControlLoadEventArgs(d));
        }
    }

    public class FlowLayoutProperties { public System.Windows.Forms.FlowDirection FlowDirection { get; set; } public bool WrapContents { get; set; } = true; }
    public class WidgetDocumentProperties { public bool AllowClose { get; set; } = true; public bool AllowMaximize { get; set; } = true; }
}

namespace DevExpress.XtraBars.Docking2010.Customization
{
    public class FlyoutAction { public string Caption { get; set; } public string Description { get; set; } public Image Image { get; set; } public List<FlyoutCommand> Commands { get; } = new List<FlyoutCommand>(); }
    public class FlyoutCommand { public string Text { get; set; } public DialogResult Result { get; set; } public static FlyoutCommand OK => new FlyoutCommand { Text = "OK", Result = DialogResult.OK }; public static FlyoutCommand Cancel => new FlyoutCommand { Text = "Cancel", Result = DialogResult.Cancel }; public static FlyoutCommand Yes => new FlyoutCommand { Text = "Yes", Result = DialogResult.Yes }; public static FlyoutCommand No => new FlyoutCommand { Text = "No", Result = DialogResult.No }; }
    public class FlyoutProperties { public FlyoutStyle Style { get; set; } public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    public enum FlyoutStyle { MessageBox, Popup }
    public static class FlyoutDialog
    {
        /// <summary>
        /// A FlyoutAction's commands only decide the MessageBox buttons here: one command gives OK,
        /// more than one gives OK/Cancel, and their Text and Result go unused. For example, Yes and
        /// No commands return OK or Cancel. DevExpress shows the commands themselves and returns
        /// the Result of the one chosen.
        /// </summary>
        public static DialogResult Show(Form owner, FlyoutAction action) => MessageBox.Show(owner, action.Description, action.Caption, action.Commands.Count > 1 ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK);
        /// <summary>
        /// The properties argument, style included, is ignored here, and the content is shown in a
        /// plain XtraDialog.
        /// </summary>
        public static DialogResult Show(Form owner, Control content, FlyoutAction action = null, FlyoutProperties properties = null) => DevExpress.XtraEditors.XtraDialog.Show(owner, content, action?.Caption ?? "");
        public static DialogResult Show(Form owner, Control content) => DevExpress.XtraEditors.XtraDialog.Show(owner, content, "");
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }
    public enum DockVisibility { Visible, Hidden, AutoHide }
    public class CustomHeaderButtonImageOptions : ImageCollectionImageOptions { }
    public partial class CustomHeaderButton : DevExpress.XtraEditors.ButtonPanel.BaseButton
    {
        public CustomHeaderButton() { }
        public CustomHeaderButton(string caption, Image image, int imageIndex, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, object tag, int groupIndex) { Caption = caption; ImageOptions.Image = image; Style = style; ToolTip = toolTip; Tag = tag; GroupIndex = groupIndex; }
        public CustomHeaderButton(string caption, bool useCaption, CustomHeaderButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, bool isChecked, int groupIndex, bool enabled, bool visible, SuperToolTip superTip, object tag, int visibleIndex)
        { Take(imageOptions); Caption = caption; UseCaption = useCaption; Style = style; ToolTip = toolTip; Checked = isChecked; GroupIndex = groupIndex; Enabled = enabled; Visible = visible; SuperTip = superTip; Tag = tag; VisibleIndex = visibleIndex; }
        public CustomHeaderButton(string caption, bool useCaption, CustomHeaderButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, int width, bool enabled, SuperToolTip superTip, bool visible, bool isChecked, bool useImage, SerializableAppearanceObject appearance, object tag, int groupIndex)
        { Take(imageOptions); Caption = caption; UseCaption = useCaption; Style = style; ToolTip = toolTip; Enabled = enabled; SuperTip = superTip; Visible = visible; Checked = isChecked; UseImage = useImage; Tag = tag; GroupIndex = groupIndex; }
        public CustomHeaderButton(string caption, bool useCaption, CustomHeaderButtonImageOptions imageOptions, DevExpress.XtraBars.Docking2010.ButtonStyle style, string toolTip, int groupIndex, bool enabled, bool visible, SuperToolTip superTip, object tag, int visibleIndex)
        { Take(imageOptions); Caption = caption; UseCaption = useCaption; Style = style; ToolTip = toolTip; GroupIndex = groupIndex; Enabled = enabled; Visible = visible; SuperTip = superTip; Tag = tag; VisibleIndex = visibleIndex; }
    }
    partial class CustomHeaderButton { void Take(ImageOptions o) { if (o == null) return; ImageOptions.Image = o.Image; ImageOptions.ImageUri = o.ImageUri; } }
    public class DockPanelOptions { public bool ShowCloseButton { get; set; } = true; public bool ShowAutoHideButton { get; set; } = true; public bool ShowMaximizeButton { get; set; } = true; public bool AllowFloating { get; set; } = true; public bool AllowDockFill { get; set; } = true; public bool AllowDockLeft { get; set; } = true; public bool AllowDockRight { get; set; } = true; public bool AllowDockTop { get; set; } = true; public bool AllowDockBottom { get; set; } = true; public bool FloatOnDblClick { get; set; } = true;  }
    public class ControlContainer : Panel { }
    /// <summary>A dockable panel: a WinForms panel docked to its side of the form, with a caption.</summary>
    public class DockPanel : Panel, ISupportInitialize
    {
        DockingStyle dock = DockingStyle.Left;
        public DockPanel() { Width = 200; }
        public DockManager DockManager { get; internal set; }
        public ControlContainer ControlContainer { get; } = new ControlContainer { Dock = DockStyle.Fill };

        /// <summary>
        /// Float maps to DockStyle.None, so the panel stays inside its parent control. DevExpress
        /// moves a floating panel into a separate floating window.
        /// </summary>
        public new DockingStyle Dock { get => dock; set { dock = value; base.Dock = value switch { DockingStyle.Top => DockStyle.Top, DockingStyle.Bottom => DockStyle.Bottom, DockingStyle.Right => DockStyle.Right, DockingStyle.Fill => DockStyle.Fill, DockingStyle.Float => DockStyle.None, _ => DockStyle.Left }; } }
        public DockingStyle SavedDock { get; set; }
        /// <summary>
        /// AutoHide counts as Visible here, so the panel stays fully shown. DevExpress collapses an
        /// auto-hidden panel to a tab on the form's edge.
        /// </summary>
        public DockVisibility Visibility { get => Visible ? DockVisibility.Visible : DockVisibility.Hidden; set => Visible = value != DockVisibility.Hidden; }
        public Size OriginalSize { get; set; }
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
        public DockPanelOptions Options { get; } = new DockPanelOptions();
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public string TabText { get; set; }
        public string Hint { get; set; }
        public int Index { get; set; }

        public Guid ID { get; set; } = Guid.NewGuid();
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection();
        public bool Tabbed { get; set; }
        /// <summary>
        /// This stub has no tab or split containers, so IsTab is always false, ParentPanel is null
        /// and RootPanel is the panel itself. In DevExpress a panel inside a container reports that
        /// container.
        /// </summary>
        public bool IsTab => false;
        public DockPanel ParentPanel => null;
        public DockPanel RootPanel => this;

        public DockPanel ActiveChild { get; set; }
        public bool FloatVertical { get; set; }
        public event DevExpress.XtraBars.Docking2010.ButtonEventHandler CustomButtonClick, CustomButtonChecked, CustomButtonUnchecked;
        /// <summary>
        /// Setting Visible or Visibility, or calling Show or Hide, raises neither VisibilityChanged
        /// event here. DevExpress raises VisibilityChanged when a panel's visibility changes.
        /// </summary>
        public event DockPanelEventHandler ClosedPanel, VisibilityChanged2;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public new void Show() { Visible = true; }
        public new void Hide() { Visible = false; }
        public void Close() { var c = new DockPanelCancelEventArgs(this); ClosingPanel?.Invoke(this, c); if (c.Cancel) return; Visible = false; ClosedPanel?.Invoke(this, new DockPanelEventArgs(this)); }
        /// <summary>
        /// HideSliding, ShowSliding, MakeFloat and DockTo(DockPanel) do nothing in this stub. In
        /// DevExpress they slide an auto-hidden panel in or out, float the panel, and dock it to
        /// another panel.
        /// </summary>
        public void HideSliding() { }
        public void ShowSliding() { }
        public void MakeFloat() { }
        public void DockTo(DockingStyle style) => Dock = style;
        public void DockTo(DockPanel panel) { }
        public DockPanel AddPanel() { var p = new DockPanel(); Controls.Add(p); return p; }
        public void BeginInit() { }
        public void EndInit() { }
    }
    public class DockPanelEventArgs : EventArgs { public DockPanelEventArgs(DockPanel p) { Panel = p; } public DockPanel Panel { get; } }
    public delegate void DockPanelEventHandler(object sender, DockPanelEventArgs e);
    public class DockPanelCancelEventArgs : DockPanelEventArgs { public DockPanelCancelEventArgs(DockPanel p) : base(p) { } public bool Cancel { get; set; } }
    public delegate void DockPanelCancelEventHandler(object sender, DockPanelCancelEventArgs e);
    public class VisibilityChangedEventArgs : DockPanelEventArgs { public VisibilityChangedEventArgs(DockPanel p, DockVisibility v, DockVisibility old) : base(p) { Visibility = v; OldVisibility = old; } public DockVisibility Visibility { get; } public DockVisibility OldVisibility { get; } }
    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);
    public class DockPanelCollection : List<DockPanel> { public void AddRange(DockPanel[] p) => base.AddRange(p); public DockPanel this[string name] => this.FirstOrDefault(p => p.Name == name); }
    public class DockManager : Component, ISupportInitialize
    {
        public DockManager() { }
        public DockManager(IContainer container) { container?.Add(this); }
        public ContainerControl Form { get; set; }
        public DockPanelCollection RootPanels { get; } = new DockPanelCollection();
        /// <summary>
        /// Panels is the same collection as RootPanels in this stub. Panels created through
        /// DockPanel.AddPanel are in neither collection, whereas DevExpress's Panels lists every
        /// panel, nested ones included.
        /// </summary>
        public DockPanelCollection Panels => RootPanels;
        /// <summary>
        /// This stub never fills HiddenPanels, since hiding or closing a panel only clears Visible.
        /// In DevExpress, hidden panels are listed here.
        /// </summary>
        public DockPanelCollection HiddenPanels { get; } = new DockPanelCollection();
        public DockPanel ActivePanel { get; set; }
        public System.Collections.Specialized.StringCollection TopZIndexControls { get; } = new System.Collections.Specialized.StringCollection();
        public DockManagerOptions DockingOptions { get; } = new DockManagerOptions();
        public DevExpress.XtraBars.BarManager MenuManager { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public event DockPanelEventHandler ClosedPanel, ActivePanelChanged2;
        public event DockPanelCancelEventHandler ClosingPanel;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public DockPanel AddPanel(DockingStyle dock) { var p = new DockPanel { Dock = dock }; p.DockManager = this; p.Controls.Add(p.ControlContainer); RootPanels.Add(p); Form?.Controls.Add(p); return p; }
        public void RemovePanel(DockPanel p) { RootPanels.Remove(p); p.Parent?.Controls.Remove(p); }
        public void BeginInit() { }
        public void EndInit() { }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        /// <summary>
        /// The DockManager's SaveLayoutToXml and RestoreLayoutFromXml do nothing here. DevExpress
        /// saves the dock layout to the given XML file and restores it from that file.
        /// </summary>
        public void SaveLayoutToXml(string path) { }
        public void RestoreLayoutFromXml(string path) { }
        public void ForceInitialize() { }
    }
    public class DockManagerOptions { public bool ShowCloseButton { get; set; } = true; public bool HideImmediatelyOnAutoHide { get; set; } public bool FloatOnDblClick { get; set; } = true;  public bool CloseActiveTabOnly { get; set; } = true; }
}
