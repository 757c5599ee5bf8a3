// Stand-in for DevExpress (v24.2 API): splash screens and wait forms, wizard, rich edit, navigation bar, charts,
// property grid, PDF viewer, navigation and accessibility helpers, and DevExpress.Utils.Extensions. Plain WinForms
// controls underneath (RichTextBox, TreeView, TabControl...), holding what the code sets.
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.Utils.Extensions
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) { foreach (var item in source.ToList()) action(item); }
    }
}

namespace DevExpress.XtraSplashScreen
{
    public enum SplashFormStartPosition { Default, Manual, CenterScreen }

    public interface IOverlaySplashScreenHandle { void Close(); }
    public class OverlayWindowOptions { public bool FadeIn { get; set; } = true; public bool FadeOut { get; set; } = true; public Color BackColor { get; set; } = Color.White; public double Opacity { get; set; } = 0.5;  }
    /// <summary>A splash form: a borderless form shown while the program starts.</summary>
    public class SplashScreen : DevExpress.XtraEditors.XtraForm
    {
        public SplashScreen() { FormBorderStyle = FormBorderStyle.None; StartPosition = FormStartPosition.CenterScreen; ShowInTaskbar = false; }
        public virtual void ProcessCommand(Enum cmd, object arg) { }

        public bool IsSplashFormVisible => Visible;
        public SplashFormProperties Properties { get; } = new SplashFormProperties();
    }
    /// <summary>Fade effects of a splash form (the stand-in shows and hides it at once).</summary>
    public class SplashFormProperties { public bool UseFadeInEffect { get; set; } = true; public bool UseFadeOutEffect { get; set; } = true; }
    /// <summary>Shows and closes the splash and wait forms of a form (the form is created and shown non-modally).</summary>
    public class SplashScreenManager : Component
    {
        static Form current;
        readonly Type formType;
        public SplashScreenManager() { }
        public SplashScreenManager(Form parent, Type formType, bool useFadeIn, bool useFadeOut) { ParentForm = parent; this.formType = formType; }
        public SplashScreenManager(ContainerControl parent, Type formType, bool useFadeIn, bool useFadeOut, bool allowGlowEffect) { this.formType = formType; }
        public static SplashScreenManager Default { get; private set; }
        /// <summary>
        /// Always false in this stub, unlike DevExpress, where it is true while a splash form is
        /// still being created and shown.
        /// </summary>
        public static bool FormInPendingState => false;
        public Form ParentForm { get; set; }
        public bool IsSplashFormVisible => current != null && !current.IsDisposed && current.Visible;

        public SplashFormStartPosition SplashFormStartPosition { get; set; }
        public Point SplashFormLocation { get; set; }

        public static void ShowForm(Type type) => ShowForm(null, type, false, false, false);
        public static void ShowForm(Type type, bool useFadeIn, bool useFadeOut) => ShowForm(null, type, useFadeIn, useFadeOut, false);
        public static void ShowForm(Form parent, Type type) => ShowForm(parent, type, false, false, false);
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut) => ShowForm(parent, type, useFadeIn, useFadeOut, false);
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, SplashFormStartPosition position) => ShowForm(parent, type, useFadeIn, useFadeOut, position, Point.Empty);
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, bool throwIfAlreadyOpened) => ShowForm(parent, type, useFadeIn, useFadeOut, SplashFormStartPosition.Default, Point.Empty);
        /// <summary>
        /// Only the type is used in this stub: the fade flags, parent, start position and location
        /// are ignored, and the form is centred on screen. It is also created and shown on the
        /// calling thread, with Application.DoEvents to paint it. DevExpress instead shows splash
        /// forms on a separate thread.
        /// </summary>
        public static void ShowForm(Form parent, Type type, bool useFadeIn, bool useFadeOut, SplashFormStartPosition position, Point location)
        {
            // A second call while a form is still open returns silently here. DevExpress throws in
            // that case unless throwIfAlreadyOpened is false.
            if (current != null && !current.IsDisposed) return;
            // A form type that cannot be created leaves nothing shown and no error. DevExpress
            // lets the exception through.
            try { current = (Form)Activator.CreateInstance(type); } catch (Exception) { current = null; return; }
            Default ??= new SplashScreenManager();
            current.StartPosition = FormStartPosition.CenterScreen;
            current.Show();
            Application.DoEvents();
        }
        /// <summary>
        /// The caption and description are dropped in this stub. DevExpress shows them on the
        /// default wait form.
        /// </summary>
        public static void ShowDefaultWaitForm(string caption = null, string description = null) => ShowForm(typeof(DevExpress.XtraWaitForm.DemoWaitForm));
        public static void CloseForm() => CloseForm(false);
        /// <summary>
        /// throwIfNotOpened is ignored, so closing when nothing is open does nothing. DevExpress
        /// throws when the flag is true and no form is open.
        /// </summary>
        public static void CloseForm(bool throwIfNotOpened) { var f = current; current = null; if (f != null && !f.IsDisposed) { if (f.InvokeRequired) f.BeginInvoke(new Action(f.Close)); else f.Close(); } }
        /// <summary>
        /// The delay and the parent are ignored, so the form closes at once.
        /// </summary>
        public static void CloseForm(bool throwIfNotOpened, int delay, Form parent) => CloseForm(throwIfNotOpened);
        /// <summary>
        /// waitForClose is ignored: a form owned by another thread is closed through BeginInvoke,
        /// and the call returns without waiting.
        /// </summary>
        public static void CloseForm(bool throwIfNotOpened, bool waitForClose) => CloseForm(throwIfNotOpened);
        public static void CloseDefaultWaitForm() => CloseForm(false);
        public void ShowWaitForm() { if (formType != null) ShowForm(ParentForm, formType); }
        public void CloseWaitForm() => CloseForm(false);
        public void SetWaitFormCaption(string caption) { if (current is DevExpress.XtraWaitForm.WaitForm w) w.SetCaption(caption); }
        public void SetWaitFormDescription(string description) { if (current is DevExpress.XtraWaitForm.WaitForm w) w.SetDescription(description); }
        public void SendCommand(Enum cmd, object arg) { if (current is SplashScreen s) s.ProcessCommand(cmd, arg); }
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner) => ShowOverlayForm(owner, new OverlayWindowOptions());
        /// <summary>
        /// The options are ignored and no overlay is drawn: only the owner's cursor changes to the
        /// wait cursor. DevExpress covers the owner with a semi-transparent layer and a loading
        /// indicator.
        /// </summary>
        public static IOverlaySplashScreenHandle ShowOverlayForm(Control owner, OverlayWindowOptions options) { owner.Cursor = Cursors.WaitCursor; return new OverlayHandle(owner); }
        public static void CloseOverlayForm(IOverlaySplashScreenHandle handle) => handle?.Close();
        /// <summary>
        /// Closing sets the cursor to Cursors.Default, not to the cursor the owner had before.
        /// </summary>
        class OverlayHandle : IOverlaySplashScreenHandle { readonly Control c; public OverlayHandle(Control c) { this.c = c; } public void Close() { if (!c.IsDisposed) c.Cursor = Cursors.Default; } }
    }
}

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : DevExpress.XtraSplashScreen.SplashScreen
    {
        /// <summary>
        /// Both setters do nothing in this base class. Only a subclass that overrides them shows
        /// the text passed through SetWaitFormCaption and SetWaitFormDescription.
        /// </summary>
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
    }
    /// <summary>
    /// This stub does not override SetCaption or SetDescription and has no progress panel, so
    /// captions sent to it are lost. The DevExpress demo wait form shows them.
    /// </summary>
    public class DemoWaitForm : WaitForm { }
    /// <summary>A progress panel: caption, description and a marquee bar.</summary>
    public class ProgressPanel : Panel, ISupportInitialize
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold), Height = 18 };
        readonly Label description = new Label { Dock = DockStyle.Top, Height = 18 };
        readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee, Height = 10 };
        public ProgressPanel() { Controls.Add(bar); Controls.Add(description); Controls.Add(caption); Size = new Size(246, 66); }
        public string Caption { get => caption.Text; set => caption.Text = value; }
        public string Description { get => description.Text; set => description.Text = value; }
        public bool ShowCaption { get => caption.Visible; set => caption.Visible = value; }
        public bool ShowDescription { get => description.Visible; set => description.Visible = value; }
        /// <summary>
        /// The appearance, animation, border and sizing settings from here down are only stored.
        /// The panel always draws two labels and a marquee bar, unlike DevExpress, which applies
        /// these settings when drawing.
        /// </summary>
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public DevExpress.Utils.Animation.WaitingAnimatorType WaitAnimationType { get; set; }
        public int AnimationToTextDistance { get; set; }
        public int LineAnimationElementHeight { get; set; }
        public int ImageHorzOffset { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public bool AutoHeight { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public bool AutoWidth { get; set; }

     public void BeginInit() { } public void EndInit() { } }

}

namespace DevExpress.XtraWizard
{
    public enum WizardStyle { Wizard97, WizardAero }
    public enum WizardButton { Back, Next, Finish, Cancel, Help }
    public class WizardPageChangingEventArgs : CancelEventArgs { public WizardPageChangingEventArgs(BaseWizardPage prev, BaseWizardPage page, Direction direction) { PrevPage = prev; Page = page; Direction = direction; } public BaseWizardPage PrevPage { get; } public BaseWizardPage Page { get; set; } public Direction Direction { get; } }
    public delegate void WizardPageChangingEventHandler(object sender, WizardPageChangingEventArgs e);
    public class WizardPageChangedEventArgs : EventArgs { public WizardPageChangedEventArgs(BaseWizardPage prev, BaseWizardPage page, Direction direction) { PrevPage = prev; Page = page; Direction = direction; } public BaseWizardPage PrevPage { get; } public BaseWizardPage Page { get; } public Direction Direction { get; } }
    public delegate void WizardPageChangedEventHandler(object sender, WizardPageChangedEventArgs e);
    public class WizardCommandButtonClickEventArgs : CancelEventArgs { public WizardCommandButtonClickEventArgs(BaseWizardPage page) { Page = page; } public BaseWizardPage Page { get; } public bool Handled { get; set; } }
    public delegate void WizardCommandButtonClickEventHandler(object sender, WizardCommandButtonClickEventArgs e);
    public class CustomizeCommandButtonsEventArgs : EventArgs
    {
        internal CustomizeCommandButtonsEventArgs(BaseWizardPage page, WizardCommandButton prev, WizardCommandButton next, WizardCommandButton finish, WizardCommandButton cancel, WizardCommandButton help) { Page = page; PrevButton = prev; NextButton = next; FinishButton = finish; CancelButton = cancel; HelpButton = help; }
        public BaseWizardPage Page { get; set; }
        public WizardCommandButton PrevButton { get; }
        public WizardCommandButton NextButton { get; }
        public WizardCommandButton FinishButton { get; }
        public WizardCommandButton CancelButton { get; }
        public WizardCommandButton HelpButton { get; }
    }
    public delegate void CustomizeCommandButtonsEventHandler(object sender, CustomizeCommandButtonsEventArgs e);
    /// <summary>One of the wizard's command buttons as the CustomizeCommandButtons handler sees it: Button is the button shown.</summary>
    public class WizardCommandButton
    {
        internal WizardCommandButton(DevExpress.XtraEditors.SimpleButton button, bool visible) { Button = button; Visible = visible; Enabled = button.Enabled; Text = button.Text; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public string Text { get; set; }
        public DevExpress.XtraEditors.SimpleButton Button { get; }
        internal void Apply() { Button.Visible = Visible; Button.Enabled = Enabled; Button.Text = Text; }
    }
    public enum Direction { Forward, Backward }
    public class BaseWizardPage : Panel
    {
        public BaseWizardPage() { Dock = DockStyle.Fill; }
        bool allowBack = true, allowNext = true, allowFinish = true, allowCancel = true;
        string description;
        public bool AllowBack { get => allowBack; set { allowBack = value; Owner?.PageChanged(this); } }
        public bool AllowNext { get => allowNext; set { allowNext = value; Owner?.PageChanged(this); } }
        public bool AllowFinish { get => allowFinish; set { allowFinish = value; Owner?.PageChanged(this); } }
        public bool AllowCancel { get => allowCancel; set { allowCancel = value; Owner?.PageChanged(this); } }
        /// <summary>The text under the page title in the wizard's header.</summary>
        public string DescriptionText { get => description; set { description = value; Owner?.PageChanged(this); } }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Owner?.PageChanged(this); }
        public WizardControl Owner => Parent as WizardControl ?? Parent?.Parent as WizardControl;
        public event WizardPageChangingEventHandler PageValidating2;
        public event WizardPageValidatingEventHandler PageValidating;
        public event WizardPageCommitEventHandler PageCommit, PageRollback;
        public event EventHandler PageInit;
        internal bool RaiseValidating() { var e = new WizardPageValidatingEventArgs(Direction.Forward); PageValidating?.Invoke(this, e); if (!e.Valid && !string.IsNullOrEmpty(e.ErrorText)) MessageBox.Show(e.ErrorText); return e.Valid; }
        internal void RaiseInit() => PageInit?.Invoke(this, EventArgs.Empty);
        internal void RaiseCommit() => PageCommit?.Invoke(this, EventArgs.Empty);
        /// <summary>Welcome and completion pages: the wizard's image beside them, their own title instead of the header.</summary>
        internal virtual bool IsExterior => false;
    }
    public class WizardPageValidatingEventArgs : EventArgs { public WizardPageValidatingEventArgs(Direction d) { Direction = d; } public Direction Direction { get; } public bool Valid { get; set; } = true; public string ErrorText { get; set; } public ErrorIconType ErrorIconType { get; set; } }
    public enum ErrorIconType { Error, Warning, Information }
    public delegate void WizardPageValidatingEventHandler(object sender, WizardPageValidatingEventArgs e);
    public delegate void WizardPageCommitEventHandler(object sender, EventArgs e);
    public class WizardPage : BaseWizardPage { }
    /// <summary>Welcome and completion pages: their title and introduction (or finish) text above the page's own controls,
    /// the proceed text below them. The labels stay outermost whatever the code adds to the page.</summary>
    public abstract class ExteriorWizardPage : BaseWizardPage
    {
        internal readonly Label Title = new Label { Dock = DockStyle.Top, Padding = new Padding(8, 12, 8, 4) };
        internal readonly Label Intro = new Label { Dock = DockStyle.Top, Padding = new Padding(8, 4, 8, 8) };
        internal readonly Label Proceed = new Label { Dock = DockStyle.Bottom, Padding = new Padding(8, 4, 8, 8) };
        protected ExteriorWizardPage()
        {
            Title.Font = new Font(SystemFonts.DefaultFont.FontFamily, 14, FontStyle.Bold);
            Controls.Add(Proceed); Controls.Add(Intro); Controls.Add(Title);
            foreach (var l in new[] { Title, Intro, Proceed }) l.TextChanged += (s, e) => Fit();
            Resize += (s, e) => Fit();
            ControlAdded += (s, e) => { if (e.Control != Title && e.Control != Intro && e.Control != Proceed) KeepOutside(); };
        }
        public string ProceedText { get => Proceed.Text; set => Proceed.Text = value; }
        protected override void OnTextChanged(EventArgs e) { Title.Text = Text; base.OnTextChanged(e); }
        internal override bool IsExterior => true;
        /// <summary>Docking starts from the last control: the labels go last, so they take their edges before the page's controls.</summary>
        void KeepOutside() { int n = Controls.Count; Controls.SetChildIndex(Proceed, n - 1); Controls.SetChildIndex(Intro, n - 1); Controls.SetChildIndex(Title, n - 1); }
        void Fit()
        {
            foreach (var l in new[] { Title, Intro, Proceed })
            {
                l.Visible = !string.IsNullOrEmpty(l.Text);
                int w = Math.Max(50, ClientSize.Width - l.Padding.Horizontal);
                l.Height = TextRenderer.MeasureText(l.Text ?? "", l.Font, new Size(w, int.MaxValue), TextFormatFlags.WordBreak).Height + l.Padding.Vertical;
            }
        }
    }
    public class WelcomeWizardPage : ExteriorWizardPage { public string IntroductionText { get => Intro.Text; set => Intro.Text = value; } }
    public class CompletionWizardPage : ExteriorWizardPage { public string FinishText { get => Intro.Text; set => Intro.Text = value; } }
    public class WizardPageCollection : List<BaseWizardPage>
    {
        readonly WizardControl owner;
        internal WizardPageCollection(WizardControl owner) { this.owner = owner; }
        // A page added again moves to the end: the designer adds the pages as controls first, then Pages.AddRange gives their order.
        public new void Add(BaseWizardPage p) { Remove(p); base.Add(p); owner.Attach(p); }
        public void AddRange(BaseWizardPage[] pages) { foreach (var p in pages) Add(p); }
    }
    /// <summary>A wizard: one page shown at a time, with Back/Next/Finish/Cancel buttons underneath. Interior pages get a
    /// header with their Text and DescriptionText; welcome and completion pages show the wizard's Image beside them.</summary>
    public class WizardControl : Panel, ISupportInitialize
    {
        public ImageLayout ImageLayout { get; set; }
        readonly Panel host = new Panel { Dock = DockStyle.Fill };
        readonly Panel header = new Panel { Dock = DockStyle.Top, Height = 58 };
        readonly Label title = new Label { Dock = DockStyle.Top, Height = 26, Padding = new Padding(8, 8, 0, 0) };
        readonly Label description = new Label { Dock = DockStyle.Fill, Padding = new Padding(16, 2, 8, 0) };
        readonly PictureBox side = new PictureBox { Dock = DockStyle.Left, Visible = false, SizeMode = PictureBoxSizeMode.Normal };
        readonly FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
        readonly DevExpress.XtraEditors.SimpleButton back = new DevExpress.XtraEditors.SimpleButton { Text = "< Back" }, next = new DevExpress.XtraEditors.SimpleButton { Text = "Next >" },
            cancel = new DevExpress.XtraEditors.SimpleButton { Text = "Cancel" }, finish = new DevExpress.XtraEditors.SimpleButton { Text = "Finish" }, help = new DevExpress.XtraEditors.SimpleButton { Text = "Help", Visible = false };
        BaseWizardPage selected;
        Image image;
        public WizardControl()
        {
            Pages = new WizardPageCollection(this);
            Dock = DockStyle.Fill;
            title.Font = new Font(SystemFonts.DefaultFont.FontFamily, 11, FontStyle.Bold);
            header.Controls.Add(description); header.Controls.Add(title);
            buttons.Controls.AddRange(new Control[] { cancel, finish, next, back });
            Controls.Add(host); Controls.Add(side); Controls.Add(header); Controls.Add(buttons);
            Appearance.PageTitle.Changed += (s, e) => { if (Appearance.PageTitle.Options.UseFont) title.Font = Appearance.PageTitle.Font; };
            back.Click += (s, e) => { var c = new WizardCommandButtonClickEventArgs(selected); PrevClick?.Invoke(this, c); if (!c.Handled && !c.Cancel) Go(-1); };
            next.Click += (s, e) => { var c = new WizardCommandButtonClickEventArgs(selected); NextClick?.Invoke(this, c); if (!c.Handled && !c.Cancel) Go(1); };
            cancel.Click += (s, e) => { var c = new CancelEventArgs(); CancelClick?.Invoke(this, c); if (!c.Cancel) CloseForm(DialogResult.Cancel); };
            finish.Click += (s, e) => { var c = new CancelEventArgs(); selected?.RaiseCommit(); FinishClick?.Invoke(this, c); if (!c.Cancel) CloseForm(DialogResult.OK); };
        }
        public WizardPageCollection Pages { get; }
        /// <summary>Finish closes the wizard's form with OK, Cancel with Cancel.</summary>
        void CloseForm(DialogResult result) { var f = FindForm(); if (f == null) return; f.DialogResult = result; if (!f.Modal) f.Close(); }

        /// <summary>
        /// Stored only: the layout is the same for every style, unlike DevExpress, where WizardAero
        /// gives the Aero look.
        /// </summary>
        public WizardStyle WizardStyle { get; set; }
        /// <summary>The picture beside the welcome and completion pages.</summary>
        public Image Image { get => image; set { image = value; UpdateHeader(); } }
        public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();
        public string CancelText { get => cancel.Text; set => cancel.Text = value; }
        public string NextText { get => next.Text; set => next.Text = value; }
        public string PreviousText { get => back.Text; set => back.Text = value; }
        public string FinishText { get => finish.Text; set => finish.Text = value; }
        public string HelpText { get => help.Text; set => help.Text = value; }
        public bool UseAcceptButton { get; set; } = true;
        public bool UseCancelButton { get; set; } = true;

        public DefaultBoolean AllowAutoScaling { get; set; }

        public bool ShowHeaderImage { get; set; }

        public DevExpress.XtraWizard.NavigationMode NavigationMode { get; set; }

        public WizardAppearanceCollection Appearance { get; } = new WizardAppearanceCollection();
        public event WizardPageChangingEventHandler SelectedPageChanging;
        public event WizardPageChangedEventHandler SelectedPageChanged;
        public event WizardCommandButtonClickEventHandler NextClick, PrevClick;
        public event CancelEventHandler CancelClick, FinishClick, HelpClick;
        public event CustomizeCommandButtonsEventHandler CustomizeCommandButtons;
        internal void Attach(BaseWizardPage p) { if (p.Parent != host) { host.Controls.Add(p); } p.Visible = selected == null && Pages.Count == 1 || p == selected; if (selected == null) SelectedPage = p; }
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is BaseWizardPage p) { Controls.Remove(p); if (!Pages.Contains(p)) Pages.Add(p); } }
        // the buttons are customized again when the wizard is shown (handlers attached after the designer's code take effect)
        protected override void OnVisibleChanged(EventArgs e) { base.OnVisibleChanged(e); if (Visible && selected != null) UpdateButtons(); }
        public BaseWizardPage SelectedPage
        {
            get => selected;
            set
            {
                if (value == selected || value == null) return;
                var prev = selected;
                var dir = prev == null || Pages.IndexOf(value) > Pages.IndexOf(prev) ? Direction.Forward : Direction.Backward;
                var c = new WizardPageChangingEventArgs(prev, value, dir);
                SelectedPageChanging?.Invoke(this, c);
                if (c.Cancel) return;
                value = c.Page ?? value;
                selected = value;
                foreach (var p in Pages) p.Visible = p == value;
                UpdateHeader();
                value.RaiseInit();
                UpdateButtons();
                SelectedPageChanged?.Invoke(this, new WizardPageChangedEventArgs(prev, value, dir));
            }
        }
        public int SelectedPageIndex { get => Pages.IndexOf(selected); set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; } }
        /// <summary>A page's text or state changed: the header and buttons follow when it is the page shown.</summary>
        internal void PageChanged(BaseWizardPage p) { if (p != null && p == selected) { UpdateHeader(); UpdateButtons(); } }
        void UpdateHeader()
        {
            if (selected == null) return;
            title.Text = selected.Text;
            description.Text = selected.DescriptionText;
            header.Visible = !selected.IsExterior;
            side.Image = image;
            side.Width = image?.Width ?? 0;
            side.Visible = selected.IsExterior && image != null;
        }
        void Go(int delta)
        {
            int i = Pages.IndexOf(selected) + delta;
            if (delta > 0 && selected != null && !selected.RaiseValidating()) return;
            if (i >= 0 && i < Pages.Count) SelectedPage = Pages[i];
        }
        bool updating;
        void UpdateButtons()
        {
            if (selected == null || updating) return;
            updating = true;
            try
            {
                int i = Pages.IndexOf(selected);
                back.Enabled = i > 0 && selected.AllowBack; next.Enabled = i < Pages.Count - 1 && selected.AllowNext; cancel.Enabled = selected.AllowCancel; finish.Enabled = selected.AllowFinish;
                bool last = selected is CompletionWizardPage || i == Pages.Count - 1;
                var e = new CustomizeCommandButtonsEventArgs(selected, new WizardCommandButton(back, true), new WizardCommandButton(next, !last), new WizardCommandButton(finish, last), new WizardCommandButton(cancel, true), new WizardCommandButton(help, help.Visible));
                CustomizeCommandButtons?.Invoke(this, e);
                foreach (var b in new[] { e.PrevButton, e.NextButton, e.FinishButton, e.CancelButton, e.HelpButton }) b.Apply();
            }
            finally { updating = false; }
        }
        public void SetNextPage() => Go(1);
        public void SetPreviousPage() => Go(-1);
        public void UpdateButtons2() { }
     public void BeginInit() { }
        // After the designer's code the wizard starts on its first page.
        public void EndInit() { if (Pages.Count > 0 && selected != Pages[0]) { selected = null; SelectedPage = Pages[0]; } } }
    public enum NavigationMode { Sequential, Stacked }
    public class WizardAppearanceCollection { public AppearanceObject Page { get; } = new AppearanceObject(); public AppearanceObject PageTitle { get; } = new AppearanceObject(); public AppearanceObject ExteriorPage { get; } = new AppearanceObject(); public AppearanceObject ExteriorPageTitle { get; } = new AppearanceObject(); public AppearanceObject AeroWizardTitle { get; } = new AppearanceObject(); }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat { Undefined, PlainText, Rtf, Html, OpenXml, Mht, WordML, OpenDocument, Doc, ePub, FlatOpc }
    public enum DocumentCapability { Default, Disabled, Enabled, Hidden }
    public enum RichEditRulerVisibility { Auto, Visible, Hidden }
    public enum RichEditViewType { Simple, Draft, PrintLayout }
    public enum AutoSizeMode { None, Horizontal, Vertical, Both }
    public class RulerOptions { public RichEditRulerVisibility Visibility { get; set; } }
    public class DocumentCapabilitiesOptions { public DocumentCapability Sections { get; set; } public DocumentCapability HeadersFooters { get; set; } public DocumentCapability Bookmarks { get; set; } public DocumentCapability Tables { get; set; } public DocumentCapability InlinePictures { get; set; } public DocumentCapability FloatingObjects { get; set; } public DocumentCapability Hyperlinks { get; set; } public DocumentCapability Comments { get; set; }  public DocumentCapability Fields { get; set; } public DocumentCapability TrackChanges { get; set; } }
    public class HtmlExportOptions { public DevExpress.XtraRichEdit.Export.Html.HtmlNumberingListExportFormat HtmlNumberingListExportFormat { get; set; } public bool EmbedImages { get; set; }  public DevExpress.XtraRichEdit.Export.Html.ExportRootTag ExportRootTag { get; set; }   public System.Text.Encoding ActualEncoding { get; set; } = System.Text.Encoding.UTF8; }

    public class RichEditExportOptions { public HtmlExportOptions Html { get; } = new HtmlExportOptions(); public HtmlExportOptions Mht { get; } = new HtmlExportOptions(); }
    public class DocumentSaveOptions { public DocumentFormat DefaultFormat { get; set; } public DocumentFormat CurrentFormat { get; set; } public string CurrentFileName { get; set; } public string DefaultFileName { get; set; } }
    public class MailMergeOptions { public bool KeepLastParagraph { get; set; } = true; public object DataSource { get; set; } public DevExpress.XtraRichEdit.API.Native.MergeMode MergeMode { get; set; } }
    public class FieldOptions { public bool UseCurrentCultureDateTimeFormat { get; set; } = true;  }
    public class BehaviorOptions { public DocumentCapability Printing { get; set; } public DocumentCapability Save { get; set; } public DocumentCapability SaveAs { get; set; } public DocumentCapability Open { get; set; } public DocumentCapability CreateNew { get; set; } public DocumentCapability Zooming { get; set; } public DocumentCapability ShowPopupMenu { get; set; } public bool UseFontSubstitution { get; set; } }
    public class RichEditControlOptions
    {
        public RulerOptions HorizontalRuler { get; } = new RulerOptions();
        public RulerOptions VerticalRuler { get; } = new RulerOptions();
        public DocumentCapabilitiesOptions DocumentCapabilities { get; } = new DocumentCapabilitiesOptions();
        public RichEditExportOptions Export { get; } = new RichEditExportOptions();
        public DocumentSaveOptions DocumentSaveOptions { get; } = new DocumentSaveOptions();
        public MailMergeOptions MailMerge { get; } = new MailMergeOptions();
        public FieldOptions Fields { get; } = new FieldOptions();
        public BehaviorOptions Behavior { get; } = new BehaviorOptions();
        public object Import { get; } = new object();
    }
    public class OpenHyperlinkEventArgs : EventArgs { public string NavigateUri { get; set; } public bool Handled { get; set; } public DevExpress.XtraRichEdit.API.Native.Hyperlink Hyperlink { get; set; } }
    public delegate void OpenHyperlinkEventHandler(object sender, OpenHyperlinkEventArgs e);

    /// <summary>Converts between plain text, RTF and HTML: the text is kept in a RichTextBox.</summary>
    public class RichEditDocumentServer : IDisposable
    {
        /// <summary>Each record of the data source gives a copy of the text with its merge fields (shown as «Name») filled
        /// with the record's property of that name.</summary>
        public void MailMerge(MailMergeOptions options, RichEditDocumentServer target) => target.Text = options?.DataSource is IEnumerable records
            ? string.Join("\n", records.Cast<object>().Select(r => System.Text.RegularExpressions.Regex.Replace(Text, "«(\\w+)»",
                m => r.GetType().GetProperty(m.Groups[1].Value) is System.Reflection.PropertyInfo p ? Convert.ToString(p.GetValue(r)) : m.Value)))
            : Text;
        public MailMergeOptions CreateMailMergeOptions() => new MailMergeOptions();
        internal readonly RichTextBox box;
        public RichEditDocumentServer() : this(new RichTextBox()) { }
        internal RichEditDocumentServer(RichTextBox box) { this.box = box; Document = new DevExpress.XtraRichEdit.API.Native.Document(this); }
        public RichEditControlOptions Options { get; } = new RichEditControlOptions();
        public DevExpress.XtraRichEdit.API.Native.Document Document { get; }
        public string Text { get => box.Text; set => box.Text = value ?? ""; }
        /// <summary>The text as RTF, every letter past ASCII as a \u escape (Mono's RichTextBox writes a Greek letter as a
        /// \' escape of three digits, which reads back as other letters). Fields given keep their shown result (Mono's
        /// RichTextBox drops a field whole).</summary>
        public string RtfText
        {
            // Only the plain text is written out: a single font entry and no colours, styles or
            // tables. Formatting applied through Rtf is therefore lost on the way back out, unlike
            // DevExpress, which keeps it.
            get => "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 " + box.Font.Name + ";}}\\f0 " + string.Concat(box.Text.Select(c => c == '\\' || c == '{' || c == '}' ? "\\" + c
                : c == '\n' ? "\\par\n" : c > 127 ? "\\u" + (short)c + "?" : c.ToString())) + "}";
            // Text that the RichTextBox cannot parse as RTF is kept as the raw string, markup
            // included.
            set { try { box.Rtf = value == null ? null : RtfField.Replace(value, "$1"); } catch (Exception) { box.Text = value ?? ""; } }
        }
        static readonly System.Text.RegularExpressions.Regex RtfField = new System.Text.RegularExpressions.Regex(
            @"\{\\field\s*\{\\\*\\fldinst(?:[^{}]|\{(?:[^{}]|\{[^{}]*\})*\})*\}\s*\{\\fldrslt\s?((?:[^{}]|\{(?:[^{}]|\{[^{}]*\})*\})*)\}\s*\}");
        /// <summary>
        /// The getter wraps the plain text with line breaks as br tags. The setter drops every tag
        /// (see HtmlToText), so nothing of the HTML formatting is kept, unlike DevExpress.
        /// </summary>
        public string HtmlText { get => "<html><body>" + System.Net.WebUtility.HtmlEncode(box.Text).Replace("\n", "<br/>") + "</body></html>"; set => box.Text = HtmlToText(value); }

        public bool Modified { get; set; }
        public event EventHandler ContentChanged, DocumentLoaded;
        internal static string HtmlToText(string html)
        {
            if (string.IsNullOrEmpty(html)) return string.Empty;
            var s = System.Text.RegularExpressions.Regex.Replace(html, @"<(br|/p|/div|/tr|/h\d)[^>]*>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            s = System.Text.RegularExpressions.Regex.Replace(s, @"<(style|script)[^>]*>.*?</\1>", "", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
            s = System.Text.RegularExpressions.Regex.Replace(s, "<[^>]+>", "");
            return System.Net.WebUtility.HtmlDecode(s).Trim();
        }
        public bool LoadDocument(string path) => LoadDocument(path, FormatOf(path));
        public bool LoadDocument(string path, DocumentFormat format) { if (!File.Exists(path)) return false; using var f = File.OpenRead(path); LoadDocument(f, format); return true; }
        public void LoadDocument(Stream stream, DocumentFormat format)
        {
            // Every format is read as text with StreamReader, so binary formats such as OpenXml or
            // Doc are not parsed, unlike DevExpress. They end up as the raw bytes decoded into the
            // text.
            using var r = new StreamReader(stream);
            var s = r.ReadToEnd();
            if (format == DocumentFormat.Rtf) RtfText = s; else if (format == DocumentFormat.Html || format == DocumentFormat.Mht) HtmlText = s; else Text = s;
            DocumentLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void LoadDocument(byte[] data, DocumentFormat format) => LoadDocument(new MemoryStream(data), format);
        /// <summary>
        /// OpenXml and other formats fall through to plain text in TextOf, so no real .docx is
        /// written.
        /// </summary>
        public void SaveDocument(string path, DocumentFormat format) => File.WriteAllText(path, TextOf(format));
        public void SaveDocument(Stream stream, DocumentFormat format) { var b = System.Text.Encoding.UTF8.GetBytes(TextOf(format)); stream.Write(b, 0, b.Length); }
        /// <summary>
        /// These bytes are the UTF-8 text, not a DOCX package as in DevExpress.
        /// </summary>
        public byte[] OpenXmlBytes { get => System.Text.Encoding.UTF8.GetBytes(Text); set => Text = value == null ? "" : System.Text.Encoding.UTF8.GetString(value); }
        string TextOf(DocumentFormat f) => f == DocumentFormat.Rtf ? RtfText : f == DocumentFormat.Html || f == DocumentFormat.Mht ? HtmlText : Text;
        static DocumentFormat FormatOf(string path) => Path.GetExtension(path ?? "").ToLowerInvariant() switch { ".rtf" => DocumentFormat.Rtf, ".htm" or ".html" => DocumentFormat.Html, ".mht" => DocumentFormat.Mht, ".docx" => DocumentFormat.OpenXml, _ => DocumentFormat.PlainText };
        public void CreateNewDocument() => box.Clear();
        public void ExportToPdf(string path) { var ps = new DevExpress.XtraPrinting.PrintingSystem(); var p = new DevExpress.XtraPrinting.Page(); p.Lines.AddRange(box.Lines); ps.Pages.Add(p); ps.ExportToPdf(path); }
        public void ExportToPdf(Stream stream) { var ps = new DevExpress.XtraPrinting.PrintingSystem(); var p = new DevExpress.XtraPrinting.Page(); p.Lines.AddRange(box.Lines); ps.Pages.Add(p); ps.ExportToPdf(stream); }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void Dispose() => box.Dispose();
    }
    /// <summary>The editor's views; only their zoom factor is kept (the text box does not zoom).</summary>
    public class RichEditView { public float ZoomFactor { get; set; } = 1f; public bool AllowDisplayLineNumbers { get; set; } }
    public class PrintLayoutView : RichEditView { }
    public class SimpleView : RichEditView { }
    public class DraftView : RichEditView { }
    public class RichEditViewRepository { public PrintLayoutView PrintLayoutView { get; } = new PrintLayoutView(); public SimpleView SimpleView { get; } = new SimpleView(); public DraftView DraftView { get; } = new DraftView(); }
    /// <summary>A rich text editor over a RichTextBox.</summary>
    public class RichEditControl : UserControl, DevExpress.XtraPrinting.IPrintableLines, ISupportInitialize
    {
        public DocumentLayoutUnit LayoutUnit { get; set; }
        /// <summary>
        /// Fixed at 96 in this stub. DevExpress reports the control's actual DPI.
        /// </summary>
        public float DpiY => 96f;
        public float DpiX => 96f;
        public DevExpress.XtraRichEdit.API.Layout.DocumentLayout DocumentLayout { get; } = new DevExpress.XtraRichEdit.API.Layout.DocumentLayout();
        readonly RichTextBox box = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = System.Windows.Forms.BorderStyle.None };
        readonly RichEditDocumentServer server;
        /// <summary>
        /// Any text change, including one made by code or a load, sets Modified, and
        /// ModifiedChanged is never raised. After OpenHyperlink nothing is opened whatever Handled
        /// holds, unlike DevExpress, which follows the link when no handler handles it.
        /// </summary>
        public RichEditControl() { server = new RichEditDocumentServer(box); Controls.Add(box); box.TextChanged += (s, e) => { Modified = true; ContentChanged?.Invoke(this, e); TextChanged2?.Invoke(this, e); }; box.LinkClicked += (s, e) => { var a = new OpenHyperlinkEventArgs { NavigateUri = e.LinkText }; OpenHyperlink?.Invoke(this, a); }; }
        public RichEditControlOptions Options => server.Options;
        public DevExpress.XtraRichEdit.API.Native.Document Document => server.Document;
        public override string Text { get => box.Text; set => box.Text = value ?? ""; }
        public string RtfText { get => server.RtfText; set => server.RtfText = value; }
        public string HtmlText { get => server.HtmlText; set => server.HtmlText = value; }
        public byte[] OpenXmlBytes { get => server.OpenXmlBytes; set => server.OpenXmlBytes = value; }
        public bool ReadOnly { get => box.ReadOnly; set => box.ReadOnly = value; }
        public bool Modified { get; set; }
        /// <summary>
        /// Stored only: the text box looks the same in every view type.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }
        public AutoSizeMode AutoSizeMode { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public RichEditViewRepository Views { get; } = new RichEditViewRepository();
        public event EventHandler ContentChanged, DocumentLoaded, EmptyDocumentCreated, TextChanged2, SelectionChanged, ModifiedChanged;
        public event OpenHyperlinkEventHandler OpenHyperlink;
        public bool LoadDocument(string path) => server.LoadDocument(path);
        public bool LoadDocument(string path, DocumentFormat format) => server.LoadDocument(path, format);
        public void LoadDocument(Stream stream, DocumentFormat format) => server.LoadDocument(stream, format);
        public void SaveDocument(string path, DocumentFormat format) => server.SaveDocument(path, format);
        public void SaveDocument(Stream stream, DocumentFormat format) => server.SaveDocument(stream, format);
        public void CreateNewDocument() => box.Clear();
        public Size CalcDocumentSize() => box.GetPreferredSize(new Size(box.Width, 0));
        public Size CalcBestSize(int width, bool fixedWidth = true) => box.GetPreferredSize(new Size(width, 0));
        /// <summary>
        /// Empty in this stub: no preview appears, unlike DevExpress.
        /// </summary>
        public void ShowPrintPreview() { }
        /// <summary>
        /// Empty in this stub: nothing is printed.
        /// </summary>
        public void Print() { }
        public void ExportToPdf(string path) => server.ExportToPdf(path);
        public void ScrollToCaret() => box.ScrollToCaret();
        public IEnumerable<string> GetPrintLines() => box.Lines;
     public void BeginInit() { } public void EndInit() { } }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    public enum MergeMode { NewParagraph, NewSection, JoinTables, KeepSourceFormatting }
    public class DocumentPosition { public DocumentPosition(int pos) { ToInt = pos; } public int ToInt { get; } public override string ToString() => ToInt.ToString(); }
    public class DocumentRange { public DocumentRange(int start, int length) { Start = new DocumentPosition(start); End = new DocumentPosition(start + length); Length = length; } public DocumentPosition Start { get; } public DocumentPosition End { get; } public int Length { get; } }
    public class Hyperlink { public string NavigateUri { get; set; } public string ToolTip { get; set; } public DocumentRange Range { get; set; } }
    /// <summary>The text of a rich edit document.</summary>
    public class Document
    {
        /// <summary>
        /// Stored only: these properties never change the text box's font.
        /// </summary>
        public CharacterProperties DefaultCharacterProperties { get; } = new CharacterProperties();
        readonly RichEditDocumentServer owner;
        internal Document(RichEditDocumentServer owner) { this.owner = owner; }
        public string Text { get => owner.Text; set => owner.Text = value; }
        public string RtfText { get => owner.RtfText; set => owner.RtfText = value; }
        public string HtmlText { get => owner.HtmlText; set => owner.HtmlText = value; }
        public DocumentRange Range => new DocumentRange(0, owner.Text.Length);
        public DocumentRange Selection { get => new DocumentRange(owner.box.SelectionStart, owner.box.SelectionLength); set { if (value != null) owner.box.Select(value.Start.ToInt, value.Length); } }
        public DocumentPosition CaretPosition { get => new DocumentPosition(owner.box.SelectionStart); set => owner.box.SelectionStart = value?.ToInt ?? 0; }
        public DocumentSectionCollection Sections { get; } = new DocumentSectionCollection();
        public string GetText(DocumentRange range) => owner.Text.Substring(Math.Min(range.Start.ToInt, owner.Text.Length), Math.Min(range.Length, Math.Max(0, owner.Text.Length - range.Start.ToInt)));
        /// <summary>
        /// The range and provider are ignored: the whole document is returned as HTML. DevExpress
        /// returns only the range.
        /// </summary>
        public string GetHtmlText(DocumentRange range, object provider) => owner.HtmlText;
        /// <summary>
        /// The range is ignored: the whole document's RTF is returned.
        /// </summary>
        public string GetRtfText(DocumentRange range) => owner.RtfText;
        public DocumentRange AppendText(string text) { int s = owner.Text.Length; owner.box.AppendText(text ?? ""); return new DocumentRange(s, (text ?? "").Length); }
        public DocumentRange InsertText(DocumentPosition pos, string text) { owner.box.SelectionStart = pos?.ToInt ?? 0; owner.box.SelectedText = text ?? ""; return new DocumentRange(pos?.ToInt ?? 0, (text ?? "").Length); }
        public DocumentRange AppendHtmlText(string html) => AppendText(RichEditDocumentServer.HtmlToText(html));
        /// <summary>
        /// The RTF is not parsed: its markup is appended as literal text, unlike DevExpress, which
        /// inserts the formatted content.
        /// </summary>
        public DocumentRange AppendRtfText(string rtf) => AppendText(rtf);
        public void AppendDocumentContent(string path, DevExpress.XtraRichEdit.DocumentFormat format) { using var s = new RichEditDocumentServer(); s.LoadDocument(path, format); AppendText(s.Text); }
        public void AppendDocumentContent(Stream stream, DevExpress.XtraRichEdit.DocumentFormat format, string sourceUri = null, MergeMode mode = MergeMode.NewParagraph) { using var s = new RichEditDocumentServer(); s.LoadDocument(stream, format); AppendText(s.Text); }
        public void Delete(DocumentRange range) { owner.box.Select(range.Start.ToInt, range.Length); owner.box.SelectedText = ""; }
        public void Replace(DocumentRange range, string text) { owner.box.Select(range.Start.ToInt, range.Length); owner.box.SelectedText = text ?? ""; }
        /// <summary>
        /// The options are ignored: matching is always ordinal and case-insensitive, and matches do
        /// not overlap. For example, "aa" in "aaaa" gives ranges at 0 and 2. DevExpress honours
        /// CaseSensitive and WholeWord.
        /// </summary>
        public DocumentRange[] FindAll(string text, SearchOptions options) { var l = new List<DocumentRange>(); int i = 0; var t = owner.Text; while (!string.IsNullOrEmpty(text) && (i = t.IndexOf(text, i, StringComparison.OrdinalIgnoreCase)) >= 0) { l.Add(new DocumentRange(i, text.Length)); i += text.Length; } return l.ToArray(); }
        /// <summary>
        /// The options are ignored. The count comes from FindAll, while the replacement itself uses
        /// string.Replace.
        /// </summary>
        public int ReplaceAll(string find, string replace, SearchOptions options) { var n = FindAll(find, options).Length; owner.Text = owner.Text.Replace(find, replace); return n; }
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public System.Drawing.Printing.PageSettings DefaultPageSettings { get; } = new System.Drawing.Printing.PageSettings();
        public List<Hyperlink> Hyperlinks { get; } = new List<Hyperlink>();
        /// <summary>
        /// A fresh object is returned, and EndUpdateCharacters does nothing, so formatting set here
        /// never reaches the text, unlike DevExpress.
        /// </summary>
        public CharacterProperties BeginUpdateCharacters(DocumentRange range) => new CharacterProperties();
        public void EndUpdateCharacters(CharacterProperties cp) { }
    }

    [Flags] public enum SearchOptions { None = 0, CaseSensitive = 1, WholeWord = 2 }
    public class CharacterProperties { public string FontName { get; set; } public float? FontSize { get; set; } public bool? Bold { get; set; } public bool? Italic { get; set; } public Color? ForeColor { get; set; } }
    public class DocumentSection { public SectionPage Page { get; } = new SectionPage(); public SectionMargins Margins { get; } = new SectionMargins(); }
    public class SectionPage { public float Width { get; set; } public float Height { get; set; } public bool Landscape { get; set; } public System.Drawing.Printing.PaperKind PaperKind { get; set; } }
    public class SectionMargins { public float Left { get; set; } public float Right { get; set; } public float Top { get; set; } public float Bottom { get; set; } }
    /// <summary>
    /// There is always exactly one section, and its page and margin values do not affect the text
    /// box.
    /// </summary>
    public class DocumentSectionCollection : List<DocumentSection> { public DocumentSectionCollection() { Add(new DocumentSection()); } }
}

namespace DevExpress.XtraRichEdit.Export.Html { public enum HtmlNumberingListExportFormat { PlainTextFormat, HtmlFormat } public enum ExportRootTag { Html, Body } }

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavPaneState { Expanded, Collapsed }
    public class NavBarItem : ComponentCollectionItem
    {
        public List<NavBarItemLink> Links { get; } = new List<NavBarItemLink>();
        public DevExpress.Utils.DefaultBoolean AllowHtmlString { get; set; }
        public NavBarItem() { }
        public NavBarItem(string caption) { Caption = caption; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int SmallImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public Image SmallImage { get; set; }
        public Image LargeImage { get; set; }
        public NavBarImageOptions ImageOptions { get; } = new NavBarImageOptions();
        public SuperToolTip SuperTip { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public event NavBarLinkEventHandler LinkClicked, LinkPressed;
        /// <summary>
        /// LinkPressed and LinkClicked are raised back to back by the same call. DevExpress raises
        /// LinkPressed when the mouse is pressed and LinkClicked on the click.
        /// </summary>
        internal void RaiseClicked(NavBarItemLink link) { var e = new NavBarLinkEventArgs(link); LinkPressed?.Invoke(this, e); LinkClicked?.Invoke(this, e); }
    }
    public class NavBarImageOptions : ImageCollectionImageOptions { public Image SmallImage { get => Image; set => Image = value; } public int SmallImageIndex { get; set; } = -1; }
    public class NavBarItemLink { public NavBarItemLink(NavBarItem item) { Item = item; } public NavBarItem Item { get; } public string Caption => Item.Caption; public NavBarGroup Group { get; internal set; } public NavBarControl NavBar => Group?.NavBar; public bool Visible { get; set; } = true; public object Data { get; set; } public string ItemName => Item?.Name; public void PerformClick() => Item?.RaiseClicked(this); }
    public class NavLinkCollection : List<NavBarItemLink>
    {
        readonly NavBarGroup group;
        public NavLinkCollection(NavBarGroup group) { this.group = group; }
        public NavBarItemLink Add(NavBarItem item) { var l = new NavBarItemLink(item) { Group = group }; base.Add(l); group.NavBar?.Rebuild(); return l; }
        public void AddRange(NavBarItemLink[] links) { foreach (var l in links) { l.Group = group; base.Add(l); } group.NavBar?.Rebuild(); }
        public new void Add(NavBarItemLink l) { l.Group = group; base.Add(l); group.NavBar?.Rebuild(); }
    }
    public class NavBarGroup : ComponentCollectionItem
    {
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroup(string caption) : this() { Caption = caption; }
        public string Name { get; set; }
        public string Caption { get; set; }
        public string Hint { get; set; }
        public object Tag { get; set; }
        public bool Expanded { get; set; } = true;
        public bool Visible { get; set; } = true;
        public NavBarGroupStyle GroupStyle { get; set; }
        public NavLinkCollection ItemLinks { get; }
        public NavBarImageOptions ImageOptions { get; } = new NavBarImageOptions();
        public Image LargeImage { get; set; }
        public Image SmallImage { get; set; }
        public int LargeImageIndex { get; set; } = -1;
        public int SmallImageIndex { get; set; } = -1;
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public int GroupClientHeight { get; set; }
        public bool UseSmallImage { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
        public NavBarControl NavBar { get; internal set; }
        public NavBarItemLink AddItem() { var i = new NavBarItem(); return ItemLinks.Add(i); }
        public NavBarItemLink SelectedLink { get; set; }
        public int SelectedLinkIndex { get; set; } = -1;
    }
    public class NavBarGroupControlContainer : Panel { }
    public class NavBarGroupCollection : List<NavBarGroup>
    {
        readonly NavBarControl owner;
        public NavBarGroupCollection(NavBarControl owner) { this.owner = owner; }
        public new void Add(NavBarGroup g) { g.NavBar = owner; base.Add(g); owner.Rebuild(); }
        public NavBarGroup Add() { var g = new NavBarGroup(); Add(g); return g; }
        public void AddRange(NavBarGroup[] groups) { foreach (var g in groups) Add(g); }
        public NavBarGroup this[string name] => this.FirstOrDefault(g => g.Name == name || g.Caption == name);
    }
    public class ComponentCollectionItem : Component { public string Name { get; set; } }
    public class NavBarLinkEventArgs : EventArgs { public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; } public NavBarItemLink Link { get; } }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);
    public class NavBarGroupEventArgs : EventArgs { public NavBarGroupEventArgs(NavBarGroup g) { Group = g; } public NavBarGroup Group { get; } }
    public delegate void NavBarGroupEventHandler(object sender, NavBarGroupEventArgs e);
    public class NavBarGroupCancelEventArgs : NavBarGroupEventArgs { public NavBarGroupCancelEventArgs(NavBarGroup g) : base(g) { } public bool Cancel { get; set; } }
    public delegate void NavBarGroupCancelEventHandler(object sender, NavBarGroupCancelEventArgs e);
    public class NavBarOptionsNavPane { public NavPaneState NavPaneState { get; set; } public bool ShowExpandButton { get; set; } = true; public bool ShowOverflowPanel { get; set; } = true; public bool ShowSplitter { get; set; } = true; public int ExpandedWidth { get; set; } public bool ShowGroupImageInHeader { get; set; } public bool AllowOptionsMenuItem { get; set; } = true; public bool ShowOverflowButton { get; set; } = true; public int CollapsedWidth { get; set; }  }

    /// <summary>
    /// A navigation bar over a TreeView: groups are root nodes, item links their children. The active group of the
    /// ControlContainer style shows its container above the tree, which then keeps the height of its nodes.
    /// </summary>
    public class NavBarControl : UserControl, ISupportInitialize
    {
        readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false, ShowLines = false, FullRowSelect = true };
        readonly Panel host = new Panel { Dock = DockStyle.Fill, Visible = false };
        NavBarGroup active;
        bool rebuilding;    // the tree's own selection moves while its nodes are cleared: no click of the user
        public NavBarControl() { Groups = new NavBarGroupCollection(this); Controls.Add(host); Controls.Add(tree); tree.AfterSelect += (s, e) => { if (rebuilding) return; if (e.Node?.Tag is NavBarItemLink l) { ActiveGroup = l.Group; SelectedLink = l; l.Item.RaiseClicked(l); LinkClicked?.Invoke(this, new NavBarLinkEventArgs(l)); } else if (e.Node?.Tag is NavBarGroup g) ActiveGroup = g; }; }
        public NavBarGroupCollection Groups { get; }
        public List<NavBarItem> Items { get; } = new List<NavBarItem>();
        public NavBarGroup ActiveGroup { get => active ?? Groups.FirstOrDefault(); set { if (active == value) return; var e = new NavBarGroupCancelEventArgs(value); ActiveGroupChanging?.Invoke(this, e); if (e.Cancel) return; active = value; ShowContainer(); ActiveGroupChanged?.Invoke(this, new NavBarGroupEventArgs(value)); } }
        void ShowContainer()
        {
            var container = active?.GroupStyle == NavBarGroupStyle.ControlContainer ? active.ControlContainer : null;
            if (container != null && container.Parent != host) { host.Controls.Clear(); container.Dock = DockStyle.Fill; host.Controls.Add(container); }
            host.Visible = container != null;
            tree.Dock = container != null ? DockStyle.Bottom : DockStyle.Fill;
            if (container != null) tree.Height = Math.Min(Height / 2, (tree.GetNodeCount(true) + 1) * tree.ItemHeight);
        }
        protected override void OnResize(EventArgs e) { base.OnResize(e); if (host.Visible) ShowContainer(); }
        public NavBarItemLink SelectedLink { get; set; }
        public NavBarOptionsNavPane OptionsNavPane { get; } = new NavBarOptionsNavPane();
        public object View { get; set; }
        /// <summary>
        /// Stored only, like the other view settings below: the bar is always drawn as a tree,
        /// whatever the paint style or view.
        /// </summary>
        public NavBarViewKind PaintStyleKind { get; set; }
        public object PaintStyleName { get; set; }
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
        public bool AllowSelectedLink { get; set; }

        public LinkSelectionModeType LinkSelectionMode { get; set; }
        public bool StoreDefaultPaintStyleName { get; set; }
        public bool ShowGroupHint { get; set; }
        public bool ShowLinkHint { get; set; }
        public int NavigationPaneGroupClientHeight { get; set; }
        public int NavigationPaneMaxVisibleGroups { get; set; } = -1;

        public DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo ViewInfo { get; } = new DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo();
        public NavBarAppearances Appearance { get; } = new NavBarAppearances();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public event NavBarLinkEventHandler LinkClicked, LinkPressed, SelectedLinkChanged2;
        public event NavBarGroupEventHandler ActiveGroupChanged, GroupExpanded, GroupCollapsed;
        public event NavBarGroupCancelEventHandler ActiveGroupChanging, GroupExpanding, GroupCollapsing;
        public event EventHandler NavPaneStateChanged, SelectedLinkChanged;
        public event EventHandler<EventArgs> CustomDrawLink2;
        internal void Rebuild()
        {
            rebuilding = true;
            tree.BeginUpdate(); tree.Nodes.Clear();
            foreach (var g in Groups.Where(g => g.Visible))
            {
                var gn = new TreeNode(g.Caption) { Tag = g };
                foreach (var l in g.ItemLinks.Where(l => l.Item.Visible)) gn.Nodes.Add(new TreeNode(l.Item.Caption) { Tag = l });
                tree.Nodes.Add(gn);
                if (g.Expanded) gn.Expand();
            }
            tree.EndUpdate();
            rebuilding = false;
        }
        public NavBarGroup AddGroup() => Groups.Add();
        public NavBarItem AddItem() { var i = new NavBarItem(); Items.Add(i); return i; }
        public void BeginUpdate() { }
        public void EndUpdate() => Rebuild();
        public void BeginInit() { }
        public void EndInit() => Rebuild();
        public NavBarHitInfo CalcHitInfo(Point p) { var n = tree.GetNodeAt(p); return new NavBarHitInfo { Link = n?.Tag as NavBarItemLink, Group = n?.Tag as NavBarGroup ?? (n?.Tag as NavBarItemLink)?.Group }; }
        public void ResetStyles() { }
    }
    public enum LinkSelectionModeType { None, OneInGroup, OneInControl, OneInGroupAndAllowAutoSelect }
    public class NavBarHitInfo { public NavBarItemLink Link { get; set; } public NavBarGroup Group { get; set; } public bool InLink => Link != null; public bool InGroup => Group != null; }
    public class NavBarAppearances { public AppearanceObject Item { get; } = new AppearanceObject(); public AppearanceObject ItemActive { get; } = new AppearanceObject(); public AppearanceObject ItemHotTracked { get; } = new AppearanceObject(); public AppearanceObject ItemPressed { get; } = new AppearanceObject(); public AppearanceObject GroupHeader { get; } = new AppearanceObject(); public AppearanceObject GroupHeaderActive { get; } = new AppearanceObject(); public AppearanceObject GroupHeaderHotTracked { get; } = new AppearanceObject(); public AppearanceObject NavigationPaneHeader { get; } = new AppearanceObject(); public AppearanceObject Background { get; } = new AppearanceObject(); public AppearanceObject GroupBackground { get; } = new AppearanceObject(); }
}
namespace DevExpress.XtraNavBar.ViewInfo { public class NavBarViewInfo { public NavLinkInfoArgs GetLinkInfo(DevExpress.XtraNavBar.NavBarItemLink link) => new NavLinkInfoArgs { Link = link }; public void Invalidate() { } } public class NavLinkInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs { public DevExpress.XtraNavBar.NavBarItemLink Link { get; set; } public Rectangle RealBounds => Bounds; public Rectangle CaptionRectangle => Bounds; } }

namespace DevExpress.XtraCharts
{
    public enum ScaleType { Auto, Qualitative, Numerical, DateTime, TimeSpan }
    public enum ViewType { Bar, Line, Pie, Area, Point, Spline }
    public class SeriesPoint { public SeriesPoint() { } public SeriesPoint(object argument, params double[] values) { Argument = Convert.ToString(argument); Values = values; ArgumentObject = argument; } public string Argument { get; set; } public object ArgumentObject { get; set; } public double[] Values { get; set; } = new double[0]; public object Tag { get; set; } public Color Color { get; set; } }
    public class SeriesPointCollection : List<SeriesPoint> { public void AddPoint(object argument, double value) => Add(new SeriesPoint(argument, value)); public void AddRange(SeriesPoint[] p) => base.AddRange(p); }
    public class SeriesViewBase : ISupportInitialize{ public Color Color { get; set; }  public void BeginInit() { } public void EndInit() { } }
    public class LineSeriesView : SeriesViewBase {  public DevExpress.Utils.DefaultBoolean MarkerVisibility { get; set; } public LineStyle LineStyle { get; } = new LineStyle(); }
    public class BarSeriesView : SeriesViewBase { public double BarWidth { get; set; } }
    public class SideBySideBarSeriesView : BarSeriesView { }
    public class PieSeriesView : SeriesViewBase { }
    public class AreaSeriesView : SeriesViewBase { }
    public class SplineSeriesView : LineSeriesView { }
    public class LineStyle { public int Thickness { get; set; } = 1;  }
    public class SeriesLabelBase { public bool Visible { get; set; } public string TextPattern { get; set; } }
    public class Series : Component, ISupportInitialize
    {
        public Series() { }
        /// <summary>
        /// Only Line and Pie get their own view. Every other ViewType, including Area, Spline and
        /// Point, gets a side-by-side bar view, unlike DevExpress.
        /// </summary>
        public Series(string name, ViewType viewType) { Name = name; View = viewType == ViewType.Line ? new LineSeriesView() : viewType == ViewType.Pie ? new PieSeriesView() : new SideBySideBarSeriesView(); }
        public string Name { get; set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public SeriesViewBase View { get; set; } = new SideBySideBarSeriesView();
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public string ArgumentDataMember { get; set; }

        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public object DataSource { get; set; }
        public DevExpress.Utils.DefaultBoolean LabelsVisibility { get; set; }
        public SeriesLabelBase Label { get; } = new SeriesLabelBase();
        public string LegendTextPattern { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public bool ShowInLegend { get; set; } = true;
        public bool Visible { get; set; } = true;
        public object Tag { get; set; }
     public void BeginInit() { } public void EndInit() { } }
    public class ValueDataMemberCollection : List<string> { public void AddRange(params string[] names) => base.AddRange(names); }
    public class SeriesCollection : List<Series> { public void AddRange(Series[] s) => base.AddRange(s); public Series this[string name] => this.FirstOrDefault(s => s.Name == name); }
    public class Diagram : ISupportInitialize{  public void BeginInit() { } public void EndInit() { } }
    public class AxisBase { public AxisTitle Title { get; } = new AxisTitle();  public DevExpress.Utils.DefaultBoolean Visibility { get; set; } public AxisLabel Label { get; } = new AxisLabel(); public ScaleOptions DateTimeScaleOptions { get; } = new ScaleOptions(); public ScaleOptions NumericScaleOptions { get; } = new ScaleOptions(); public GridLines GridLines { get; } = new GridLines(); public VisualRange VisualRange { get; } = new VisualRange(); }
    public class AxisTitle { public string Text { get; set; } public DevExpress.Utils.DefaultBoolean Visibility { get; set; } }
    public class AxisLabel { public string TextPattern { get; set; } public int Angle { get; set; } public bool Staggered { get; set; } }
    public class ScaleOptions { public object MeasureUnit { get; set; } public object GridAlignment { get; set; } public bool AutoGrid { get; set; } = true; }
    public class GridLines { public bool Visible { get; set; } }
    public class AxisX : AxisBase { public string VisibleInPanesSerializable { get; set; } }
    public class AxisY : AxisBase { public string VisibleInPanesSerializable { get; set; } }
    public class XYDiagram : Diagram { public AxisX AxisX { get; } = new AxisX(); public AxisY AxisY { get; } = new AxisY(); public bool Rotated { get; set; } public bool EnableAxisXScrolling { get; set; } public bool EnableAxisXZooming { get; set; } }
    public class Legend {  public DevExpress.Utils.DefaultBoolean Visibility { get; set; } public LegendAlignmentHorizontal AlignmentHorizontal { get; set; } public LegendAlignmentVertical AlignmentVertical { get; set; } public LegendDirection Direction { get; set; } public string Name { get; set; } public double MaxHorizontalPercentage { get; set; } = 100; public double MaxVerticalPercentage { get; set; } = 100; }
    public enum LegendAlignmentHorizontal { Left, LeftOutside, Center, Right, RightOutside }
    public enum LegendAlignmentVertical { Top, TopOutside, Center, Bottom, BottomOutside }
    public enum LegendDirection { TopToBottom, BottomToTop, LeftToRight, RightToLeft }
    public class ChartTitle { public string Text { get; set; } public Font Font { get; set; } }
    public class ChartTitleCollection : List<ChartTitle> { public void AddRange(ChartTitle[] t) => base.AddRange(t); }
    public class CrosshairOptions { public bool ShowArgumentLabels { get; set; } public bool ShowValueLabels { get; set; } public bool ShowArgumentLine { get; set; } public bool ShowValueLine { get; set; } public bool ShowCrosshairLabels { get; set; } = true; public CrosshairLabelMode CrosshairLabelMode { get; set; } }
    public enum CrosshairLabelMode { ShowForEachSeries, ShowCommonForAllSeries, ShowForNearestSeries }
    public class SeriesTemplate { public SeriesViewBase View { get; set; } public string ArgumentDataMember { get; set; } public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection(); public ScaleType ArgumentScaleType { get; set; } public DevExpress.Utils.DefaultBoolean LabelsVisibility { get; set; } public string CrosshairLabelPattern { get; set; } }
    /// <summary>A chart: a plain stand-in that lists its series' points as text.</summary>
    public class ChartControl : Control, ISupportInitialize
    {
        public ChartControl() { SetStyle(ControlStyles.ResizeRedraw, true); }
        public SeriesCollection Series { get; } = new SeriesCollection();
        public object SeriesSerializable { get => Series.ToArray(); set { Series.Clear(); if (value is Series[] s) Series.AddRange(s); } }
        public SeriesTemplate SeriesTemplate { get; } = new SeriesTemplate();
        public Diagram Diagram { get; set; } = new XYDiagram();
        public Legend Legend { get; } = new Legend();
        public ChartTitleCollection Titles { get; } = new ChartTitleCollection();
        public CrosshairOptions CrosshairOptions { get; } = new CrosshairOptions();
        /// <summary>
        /// Data binding is not done: DataSource, SeriesDataMember and the series template never
        /// create points. Only points added to a series' Points are drawn, unlike DevExpress.
        /// </summary>
        public object DataSource { get; set; }
        public string SeriesDataMember { get; set; }
        public string PaletteName { get; set; }

        public DevExpress.Utils.DefaultBoolean CrosshairEnabled { get; set; }
        public bool RuntimeHitTesting { get; set; }
        public DevExpress.XtraCharts.Printing.ChartOptionsPrint OptionsPrint { get; } = new DevExpress.XtraCharts.Printing.ChartOptionsPrint();
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public event EventHandler<EventArgs> ObjectSelected2;
        /// <summary>
        /// Only repaints: no points are read from a data source.
        /// </summary>
        public void RefreshData() => Invalidate();
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// Empty in this stub: no preview appears.
        /// </summary>
        public void ShowPrintPreview() { }
        public void ExportToImage(string path, System.Drawing.Imaging.ImageFormat format) { using var b = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)); DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height)); b.Save(path, format); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int y = 4;
            foreach (var s in Series) { TextRenderer.DrawText(e.Graphics, s.Name + ": " + string.Join(", ", s.Points.Select(p => p.Argument + "=" + string.Join("/", p.Values))), Font, new Point(4, y), ForeColor); y += 16; }
        }
    }
}
namespace DevExpress.XtraCharts.Printing { public class ChartOptionsPrint { public DevExpress.XtraCharts.Printing.PrintSizeMode SizeMode { get; set; } } public enum PrintSizeMode { None, Stretch, Zoom } }

namespace DevExpress.XtraVerticalGrid
{
    public enum PropertyGridView { Classic, Office }
    public enum EditorAlignment { Default, Left, Right }
    /// <summary>A property grid over the WinForms PropertyGrid.</summary>
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        /// <summary>
        /// Any index gives SelectedObject in this stub.
        /// </summary>
        public object GetRecordObject(int index) => SelectedObject;
        public DevExpress.XtraVerticalGrid.Rows.BaseRow FocusedRow { get; set; }
        public PropertyGridView ActiveViewType { get; set; }

        public PGridOptionsView OptionsView { get; } = new PGridOptionsView();
        public PGridOptionsBehavior OptionsBehavior { get; } = new PGridOptionsBehavior();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public bool AutoGenerateRows { get; set; } = true;
        public int RecordWidth { get; set; }
        public int RowHeaderWidth { get; set; }
        /// <summary>
        /// These rows are not shown: the grid lists the properties the WinForms PropertyGrid finds
        /// on SelectedObject.
        /// </summary>
        public DevExpress.XtraVerticalGrid.Rows.VGridRows Rows { get; } = new DevExpress.XtraVerticalGrid.Rows.VGridRows();
        public event EventHandler<DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventArgs> CustomPropertyDescriptors2;
        /// <summary>
        /// Never raised in this stub, so handlers cannot filter or replace the properties shown,
        /// unlike DevExpress.
        /// </summary>
        public event DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventHandler CustomPropertyDescriptors;
        public event DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler CellValueChanged;
        public void RetrieveFields() { }
        public void UpdateRows() => Refresh();
        public void ExpandAllRows() => ExpandAllGridItems();
        public void BestFit() { }
        /// <summary>
        /// Only Value is filled in: Row stays null and RecordIndex stays 0.
        /// </summary>
        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e) { base.OnPropertyValueChanged(e); CellValueChanged?.Invoke(this, new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventArgs { Value = e.ChangedItem?.Value }); }
     public void BeginInit() { } public void EndInit() { } }
    public class PGridOptionsView { public bool ShowRootCategories { get; set; } = true; public bool ShowFocusedFrame { get; set; } = true; public bool ShowButtons { get; set; } = true;  public DevExpress.Utils.DefaultBoolean AllowReadOnlyRowAppearance { get; set; } public DevExpress.Utils.DefaultBoolean AllowRowHeaderReadOnlyAppearance { get; set; } public DevExpress.XtraVerticalGrid.EditorAlignment EditorAlignment { get; set; } }
    public class PGridOptionsBehavior { public bool Editable { get; set; } = true;  public PropertySort PropertySort { get; set; } public bool UseDefaultEditorsCollection { get; set; } = true; public bool AllowDynamicRowLoading { get; set; } }
    public class VGridControl : PropertyGridControl { }
}
namespace DevExpress.XtraVerticalGrid.Rows { public class BaseRow { public string Name { get; set; } public RowProperties Properties { get; } = new RowProperties(); public bool Visible { get; set; } = true; public bool Expanded { get; set; } = true; public VGridRows ChildRows { get; } = new VGridRows(); public object Tag { get; set; } } public class RowProperties { public string Caption { get; set; } public string FieldName { get; set; } public DevExpress.XtraEditors.Repository.RepositoryItem RowEdit { get; set; } public bool ReadOnly { get; set; } public object Value { get; set; } public Type RowType { get; set; } public DevExpress.Utils.FormatInfo Format { get; } = new DevExpress.Utils.FormatInfo(); } public class EditorRow : BaseRow { } public class CategoryRow : BaseRow { } public class VGridRows : List<BaseRow> { public BaseRow this[string name] => this.FirstOrDefault(r => r.Name == name || r.Properties.FieldName == name); public void AddRange(BaseRow[] r) => base.AddRange(r); } }
namespace DevExpress.XtraVerticalGrid.Events
{
    public class CustomPropertyDescriptorsEventArgs : EventArgs { public PropertyDescriptorCollection Properties { get; set; } public object Source { get; set; }  public ITypeDescriptorContext Context { get; set; } }
    public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);
    public class CellValueChangedEventArgs : EventArgs { public object Value { get; set; } public DevExpress.XtraVerticalGrid.Rows.BaseRow Row { get; set; } public int RecordIndex { get; set; } }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}

namespace DevExpress.XtraPdfViewer
{
    public enum PdfZoomMode { Custom, ActualSize, PageLevel, FitToWidth, FitToVisible }
    /// <summary>A PDF viewer: a plain stand-in that names the loaded document (no PDF renderer here).</summary>
    public class PdfViewer : DevExpress.XtraEditors.XtraUserControl, ISupportInitialize
    {
        readonly Label label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        public PdfViewer() { Controls.Add(label); }
        public string DocumentFilePath { get; private set; }
        public bool IsDocumentOpened => DocumentFilePath != null || stream != null;
        Stream stream;
        public PdfZoomMode ZoomMode { get; set; }
        /// <summary>
        /// Stored only, like ZoomMode: nothing is rendered to zoom.
        /// </summary>
        public float ZoomFactor { get; set; } = 100;

        public PdfNavigationPaneVisibility NavigationPaneInitialVisibility { get; set; }
        public bool ReadOnly { get; set; }
        /// <summary>
        /// A loaded document always counts as one page, whatever the file holds.
        /// </summary>
        public int PageCount => IsDocumentOpened ? 1 : 0;
        public int CurrentPageNumber { get; set; } = 1;
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public event EventHandler DocumentChanged;
        public void LoadDocument(string path) { DocumentFilePath = path; stream = null; label.Text = Path.GetFileName(path); DocumentChanged?.Invoke(this, EventArgs.Empty); }
        public void LoadDocument(Stream s) { stream = s; DocumentFilePath = null; label.Text = "PDF"; DocumentChanged?.Invoke(this, EventArgs.Empty); }
        public void CloseDocument() { DocumentFilePath = null; stream = null; label.Text = ""; }
        /// <summary>
        /// Empty in this stub, as are the page setup, ribbon and bar methods below.
        /// </summary>
        public void Print() { }
        public void ShowPrintPageSetupDialog() { }
        public void CreateRibbon() { }
        public void CreateBars() { }
        public void SaveDocument(string path) { if (DocumentFilePath != null) File.Copy(DocumentFilePath, path, true); else if (stream != null) { using var f = File.Create(path); stream.Position = 0; stream.CopyTo(f); } }
     public void BeginInit() { } public void EndInit() { } }
    public enum PdfNavigationPaneVisibility { Default, Visible, Hidden, Collapsed, Expanded }
}

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPage : Panel { public string Caption { get; set; } public string PageText { get; set; } public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions();  public DevExpress.XtraBars.Docking.CustomHeaderButton[] CustomHeaderButtons2 { get; set; } }
    public class NavigationPageCollection : List<NavigationPage> { public void AddRange(NavigationPage[] p) => base.AddRange(p); }
    public class NavigationFrame : Panel
    {
        NavigationPage selected;
        public NavigationFrame() { }
        public NavigationPageCollection Pages { get; } = new NavigationPageCollection();
        public NavigationPage SelectedPage { get => selected; set { selected = value; foreach (var p in Pages) p.Visible = p == value; SelectedPageChanged?.Invoke(this, EventArgs.Empty); } }
        public int SelectedPageIndex { get => Pages.IndexOf(selected); set { if (value >= 0 && value < Pages.Count) SelectedPage = Pages[value]; } }
        /// <summary>
        /// Stored only: pages switch at once, with no transition animation.
        /// </summary>
        public DevExpress.Utils.DefaultBoolean AllowTransitionAnimation { get; set; }
        public event EventHandler SelectedPageChanged;
        protected override void OnControlAdded(ControlEventArgs e) { base.OnControlAdded(e); if (e.Control is NavigationPage p && !Pages.Contains(p)) { p.Dock = DockStyle.Fill; Pages.Add(p); if (selected == null) SelectedPage = p; else p.Visible = false; } }
    }
    public class NavigationBarItem : Component { public string Text { get; set; } public string Name { get; set; } public object Tag { get; set; } public bool Visible { get; set; } = true; public bool Enabled { get; set; } = true; public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions(); }
    public class NavigationBarItemClickEventArgs : EventArgs { public NavigationBarItem Item { get; set; } }
    /// <summary>
    /// Items are not drawn and no item events are raised in this stub. DevExpress shows the items
    /// and raises ItemClick when one is clicked.
    /// </summary>
    public class OfficeNavigationBar : FlowLayoutPanel
    {
        public List<NavigationBarItem> Items { get; } = new List<NavigationBarItem>();
        public NavigationBarItem SelectedItem { get; set; }
        public bool Compact { get; set; }
        public int MaxItemCount { get; set; }
        public event EventHandler<NavigationBarItemClickEventArgs> ItemClick2;
        public event NavigationBarItemClickEventHandler ItemClick;
        public event EventHandler SelectedItemChanged;
    }
    public delegate void NavigationBarItemClickEventHandler(object sender, NavigationBarItemClickEventArgs e);
    /// <summary>
    /// The elements are not drawn, and SelectedElementChanged is never raised.
    /// </summary>
    public class AccordionControl : Panel { public List<AccordionControlElement> Elements { get; } = new List<AccordionControlElement>(); public AccordionControlElement SelectedElement { get; set; } public event EventHandler SelectedElementChanged; }
    /// <summary>
    /// Click is never raised in this stub.
    /// </summary>
    public class AccordionControlElement : Component { public string Text { get; set; } public string Name { get; set; } public object Tag { get; set; } public bool Visible { get; set; } = true; public List<AccordionControlElement> Elements { get; } = new List<AccordionControlElement>(); public AccordionControlElementStyle Style { get; set; } public ImageCollectionImageOptions ImageOptions { get; } = new ImageCollectionImageOptions(); public event EventHandler Click; }
    public enum AccordionControlElementStyle { Group, Item }
    public class TabPane : NavigationFrame { }
    public class TabNavigationPage : NavigationPage { }
}

namespace DevExpress.Accessibility
{
    public class BaseAccessible { public virtual string Name { get; set; } public virtual string Description { get; set; } public virtual AccessibleRole Role { get; set; } public virtual string Value { get; set; } public virtual string AccessibleName => Name; public virtual string AccessibleDescription => Description; public virtual AccessibleRole AccessibleRole => Role; public virtual string DefaultAction { get; set; } public virtual Control GetOwnerControl() => OwnerControl; public Control OwnerControl { get; set; } public virtual int ObjectId { get; set; } public virtual AccessibleStates State { get; set; } }
    public static class DXAccessible
    {
        /// <summary>
        /// Raised only when code calls Raise. DevExpress raises it when its controls are asked for
        /// accessibility information.
        /// </summary>
        public static event EventHandler<QueryAccessibleInfoEventArgs> QueryAccessibleInfo;
        public class QueryAccessibleInfoEventArgs : EventArgs { public string Name { get; set; } public string Description { get; set; } public AccessibleRole Role { get; set; } public Control OwnerControl { get; set; } public object Owner { get; set; } public string Value { get; set; } public string DefaultAction { get; set; } public BaseAccessible Accessible { get; set; } }
        public static void Raise(QueryAccessibleInfoEventArgs e) => QueryAccessibleInfo?.Invoke(null, e);
        /// <summary>
        /// Each call builds a new object from the control's WinForms accessibility properties.
        /// </summary>
        public static BaseAccessible GetDXAccessible(Control control) => new BaseAccessible { Name = control?.AccessibleName, Description = control?.AccessibleDescription, Role = control?.AccessibleRole ?? AccessibleRole.Default };
    }
}

namespace DevExpress.Utils
{
    public class FlyoutPanelBeakOptions { public BeakPanelBeakLocation BeakLocation { get; set; } public Color BorderColor { get; set; } public Color BackColor { get; set; } public bool CloseOnOuterClick { get; set; } = true; }
    public enum BeakPanelBeakLocation { Default, Left, Top, Right, Bottom }
    public class FlyoutPanelEventArgs : EventArgs { public FlyoutPanelEventArgs(object button = null) { Button = button; } public object Button { get; } public bool Cancel { get; set; } }
    public delegate void FlyoutPanelEventHandler(object sender, FlyoutPanelEventArgs e);
    public enum FlyoutPanelButtonPanelLocation { Top, Bottom }
    public class OpenHyperlinkEventArgs : EventArgs { public OpenHyperlinkEventArgs() { } public OpenHyperlinkEventArgs(string link, string text) { Link = link; Text = text; } public string Link { get; set; } public string Text { get; set; } public bool Handled { get; set; } }
    public delegate void OpenHyperlinkEventHandler(object sender, OpenHyperlinkEventArgs e);
    public class ContextItemAlignmentOptions { public ContextItemPanel Panel { get; set; } public ContextItemPosition Position { get; set; } }
    public enum ContextItemPanel { Center, Top, Bottom, Left, Right, Header }
    public enum ContextItemPosition { Near, Center, Far, Inner }

}
namespace DevExpress.Utils.VisualEffects
{
    public enum TargetElementRegion { Default, Element, Content, Header }
    public class AdornerUIEventArgs : EventArgs { public AdornerElement Element { get; set; } }
    public class QueryGuideFlyoutControlEventArgs : EventArgs { public object Guide { get; set; } public Control Control { get; set; } public AdornerElement SelectedElement { get; set; } }
}
namespace DevExpress.XtraBars.Alerter
{
    public enum AlertFormShowingEffect { FadeIn, SlideHorizontal, SlideVertical, MoveHorizontal, MoveVertical }
    public class AlertFormWidthEventArgs : EventArgs { public int Width { get; set; } }
}
namespace DevExpress.XtraCharts
{
    public class VisualRange { public bool Auto { get; set; } = true; public string MinValueSerializable { get; set; } public string MaxValueSerializable { get; set; } public object MinValue { get; set; } public object MaxValue { get; set; } public void SetMinMaxValues(object min, object max) { MinValue = min; MaxValue = max; } }
}
namespace DevExpress.XtraEditors.ButtonPanel
{
    public class IButtonProperties
    {
        bool enabled = true, visible = true, isChecked; string caption;
        public bool Enabled { get => enabled; set { enabled = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Visible { get => visible; set { visible = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public object Tag { get; set; }
        public string Caption { get => caption; set { caption = value; Changed?.Invoke(this, EventArgs.Empty); } }
        public bool Checked { get => isChecked; set { isChecked = value; Changed?.Invoke(this, EventArgs.Empty); } }
        internal event EventHandler Changed;
    }
}
namespace DevExpress.XtraEditors.Drawing { public class EditorButtonObjectInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs { public DevExpress.XtraEditors.Controls.EditorButton Button { get; set; } } }
namespace DevExpress.XtraEditors
{
    public class CheckBoxOptions { public Color SvgColorChecked { get; set; } public Color SvgColorUnchecked { get; set; } public Color SvgColorGrayed { get; set; } public DevExpress.XtraEditors.Controls.CheckBoxStyle Style { get; set; }  public Size SvgImageSize { get; set; } }
    public enum StepProgressBarShadowDrawMode { Default, BeforeContent, AfterContent, None }
    public class StepProgressBarContentBlockAppearance { public AppearanceObject Caption { get; } = new AppearanceObject(); public AppearanceObject CaptionActive { get; } = new AppearanceObject(); public AppearanceObject CaptionInactive { get; } = new AppearanceObject(); public AppearanceObject Description { get; } = new AppearanceObject(); public AppearanceObject DescriptionActive { get; } = new AppearanceObject(); public AppearanceObject DescriptionInactive { get; } = new AppearanceObject(); }
    public class StepProgressBarItemAppearance { public Color InactiveIndicatorColor { get; set; } public Color ActiveIndicatorColor { get; set; } public Color ActiveColor { get; set; } public Color InactiveColor { get; set; } public StepProgressBarContentBlockAppearance FirstContentBlockAppearance { get; } = new StepProgressBarContentBlockAppearance(); public StepProgressBarContentBlockAppearance SecondContentBlockAppearance { get; } = new StepProgressBarContentBlockAppearance(); }
    public class XtraMessageShowingArgs : EventArgs { public Form MessageBoxForm { get; set; } public Form Form => MessageBoxForm; public List<Control> Buttons { get; } = new List<Control>(); }

}
namespace DevExpress.XtraEditors.Controls { public enum CheckBoxStyle { Default, SvgCheckBox1, SvgRadio1, SvgToggle1, SvgStar1, SvgStar, SvgHeart1, SvgThumb1, SvgLock1, SvgFlag1, SvgFlag2, Custom, SvgCheckBox2 }  }
namespace DevExpress.XtraEditors.Popup
{
    public class LookUpCustomDrawCellArgs : DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs { public object Row { get; set; } public int RowIndex { get; set; } public DevExpress.XtraEditors.Controls.LookUpColumnInfo Column { get; set; } public string DisplayText { get; set; } public bool Selected { get; set; } }
    public delegate void LookUpCustomDrawCellEventHandler(object sender, LookUpCustomDrawCellArgs e);
}
namespace DevExpress.XtraEditors.Repository { public enum TokenEditDropDownShowMode { Default, Outlook, Regular } public enum TokenEditGlyphLocation { Default, Left, Right } }
namespace DevExpress.XtraGrid
{
    public class GridControlEditorHelper { public void DrawCellEdit(object args, object editorInfo, object cache, object appearance, Point offset) { } public void DrawCellEdit(params object[] args) { } }
    public class DataController { public bool AllowIEnumerableDetails { get; set; } }
}
namespace DevExpress.XtraGrid.Columns { public enum ExcelFilterDefaultTab { Default, Values, Filters } }
namespace DevExpress.XtraGrid.Views.Tile { public enum HighlightFocusedTileStyle { Default, Border, Content, BorderAndContent, None } }
namespace DevExpress.XtraGrid.Views.WinExplorer { public class WinExplorerRowInfo { public object RowKey { get; set; } public int RowHandle { get; set; } } }
namespace DevExpress.XtraLayout { public enum CustomizationModes { Default, Quick } }
namespace DevExpress.XtraPrinting { public enum XlsxExportMode { SingleFile, SingleFilePageByPage, DifferentFiles } }
namespace DevExpress.XtraReports.UI { public enum ProcessHiddenCellMode { Default, LeaveEmptySpace, StretchPreviousCell, StretchNextCell, ResizeCellsEqually, ResizeCellsProportionally, DecreaseTableWidth } }
namespace DevExpress.XtraRichEdit { public enum DocumentLayoutUnit { Document, Twip, Pixel, Point, Millimeter } }
namespace DevExpress.XtraRichEdit.API.Layout { public class DocumentLayout { public object GetElement(object position, LayoutType type) => null; } public enum LayoutType { Page, PageArea, Column, Row } public class LayoutPageArea { public Rectangle Bounds { get; set; } } }
namespace DevExpress.Spreadsheet
{
    public enum CellValueChangedAction { Default, SiblingCellValueChanged, Paste, Fill }
    public class StyleCollection { public Style this[BuiltInStyleId id] => new Style(id.ToString()); public Style this[string name] => new Style(name); }
    public enum BuiltInStyleId { Normal, Heading1, Heading2, Heading3, Heading4, Title, Total, Good, Bad, Neutral }
    public class WorkbookSaveOptions { public string CurrentFileName { get; set; } public DocumentFormat CurrentFormat { get; set; } }
}
namespace DevExpress.XtraBars
{
    public class SkinDropDownGallery { public DevExpress.XtraBars.Ribbon.GalleryControlGallery Gallery { get; } = new DevExpress.XtraBars.Ribbon.GalleryControlGallery(); }
}
namespace DevExpress.XtraBars.Docking2010.Views
{
    public class PopupMenuShowingEventArgs : EventArgs { public DevExpress.Utils.Menu.DXPopupMenu Menu { get; } = new DevExpress.Utils.Menu.DXPopupMenu(); public bool Cancel { get; set; } public object HitInfo { get; set; } }
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
}
namespace DevExpress.XtraBars.Docking2010.Views.Widget { public class WidgetRootContainer { public Orientation Orientation { get; set; }  } }
namespace DevExpress.XtraTreeList
{
    public enum TreeListBestFitMode { Default, Fast, Full }
    public class AfterDropNodeEventArgs : NodeEventArgs { public AfterDropNodeEventArgs(DevExpress.XtraTreeList.Nodes.TreeListNode node, DevExpress.XtraTreeList.Nodes.TreeListNode destination) : base(node) { DestinationNode = destination; } public DevExpress.XtraTreeList.Nodes.TreeListNode DestinationNode { get; } public bool IsCopy { get; set; } }
    public delegate void AfterDropNodeEventHandler(object sender, AfterDropNodeEventArgs e);
}

namespace DevExpress.XtraNavBar { public class NavBarSeparatorItem : NavBarItem { } }
namespace DevExpress.XtraTreeList.Nodes { public class TreeListAutoFilterNode : TreeListNode { public TreeListAutoFilterNode(DevExpress.XtraTreeList.TreeList owner) : base(-1, owner) { } } }
namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryDropDown : DevExpress.XtraBars.PopupMenu
    {
        public GalleryDropDown() { }
        public GalleryDropDown(System.ComponentModel.IContainer container) : base(container) { }
        public GalleryControlGallery Gallery { get; } = new GalleryControlGallery();
    }
}
namespace DevExpress.Utils.Taskbar
{
    public class TaskbarAssistant : Component
    {
        public TaskbarAssistant() { }
        public TaskbarAssistant(IContainer container) { container?.Add(this); }
        public Control ParentControl { get; set; }
        public DevExpress.Utils.Taskbar.Core.TaskbarButtonProgressMode ProgressMode { get; set; }
        public int ProgressCurrentValue { get; set; }
        public int ProgressMaximumValue { get; set; } = 100;
        public Icon OverlayIcon { get; set; }
    }
}
namespace DevExpress.Utils.Taskbar.Core { public enum TaskbarButtonProgressMode { NoProgress, Indeterminate, Normal, Error, Paused } }
namespace DevExpress.XtraSpreadsheet.UI { public class SpreadsheetBarController : Component { public DevExpress.XtraSpreadsheet.SpreadsheetControl Control { get; set; } public List<DevExpress.XtraBars.BarItem> BarItems { get; } = new List<DevExpress.XtraBars.BarItem>(); } }
namespace DevExpress.XtraRichEdit.UI { public class RichEditBarController : Component { public DevExpress.XtraRichEdit.RichEditControl Control { get; set; } public List<DevExpress.XtraBars.BarItem> BarItems { get; } = new List<DevExpress.XtraBars.BarItem>(); } }
namespace DevExpress.XtraPrinting.Preview { [Flags] public enum PrintDialogAllowFlags { None = 0, AllowPrintToFile = 1, AllowSomePages = 2, AllowAllPages = 4, AllowCurrentPage = 8, AllowSelection = 16 } }
namespace DevExpress.Images
{
    /// <summary>The image gallery: every id gives a blank placeholder image of the asked size.</summary>
    public class ImageResourceCache
    {
        public static ImageResourceCache Default { get; } = new ImageResourceCache();
        public DevExpress.Utils.Svg.SvgImage GetSvgImageById(string id) => new DevExpress.Utils.Svg.SvgImage();
        public DevExpress.Utils.Svg.SvgImage GetSvgImage(string uri) => new DevExpress.Utils.Svg.SvgImage();
        public Image GetImageById(string id, DevExpress.Utils.Design.ImageSize size, DevExpress.Utils.Design.ImageType type) => new Bitmap(size == DevExpress.Utils.Design.ImageSize.Size32 || size == DevExpress.Utils.Design.ImageSize.Size32x32 ? 32 : 16, size == DevExpress.Utils.Design.ImageSize.Size32 || size == DevExpress.Utils.Design.ImageSize.Size32x32 ? 32 : 16);
        public Image GetImage(string uri) => new Bitmap(16, 16);
        /// <summary>
        /// Always empty in this stub, unlike the DevExpress gallery, which lists its image keys.
        /// </summary>
        public string[] GetAllResourceKeys() => new string[0];
    }
}
namespace DevExpress.Utils.Html
{
    /// <summary>An element of an HTML template: tag, class, attributes and children, no rendering.</summary>
    public class DxHtmlElementBase
    {
        readonly Dictionary<string, object> attributes = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        public string Id { get; set; }
        public string TagName { get; set; }
        public string ClassName { get; set; }
        public DxHtmlElement ParentElement { get; set; }
        public string InnerText { get; set; }
        public bool Hidden { get; set; }
        public List<DxHtmlElementBase> Children { get; } = new List<DxHtmlElementBase>();
        public DxHtmlElement RootElement { get { var e = this as DxHtmlElement ?? ParentElement; while (e?.ParentElement != null) e = e.ParentElement; return e; } }
        public object GetAttribute(string name) => attributes.TryGetValue(name, out var v) ? v : null;
        public void SetAttribute(string name, object value) => attributes[name] = value;
        /// <summary>
        /// Always null in this stub: no templates are looked up.
        /// </summary>
        public DxHtmlDocumentFragment FindTemplate(string id) => null;
        /// <summary>
        /// The copy is shallow whatever deep says, so the clone shares the same Children list and
        /// attributes dictionary as the source.
        /// </summary>
        public DxHtmlElementBase CloneNode(bool deep) => (DxHtmlElementBase)MemberwiseClone();
        public void AppendChild(DxHtmlElementBase child) { if (child == null) return; child.ParentElement = this as DxHtmlElement; Children.Add(child); }
    }
    public class DxHtmlElement : DxHtmlElementBase { }
    public class DxHtmlDocumentFragment : DxHtmlElementBase { }
    public static class DxHtmlDocument { public static void Define<T>(string tagName) where T : DxHtmlComponent, new() { } }
    /// <summary>A custom tag's behaviour: holds its element, attributes and event listeners.</summary>
    public class DxHtmlComponent
    {
        readonly Dictionary<string, List<Action<DxHtmlElementEventArgs>>> listeners = new Dictionary<string, List<Action<DxHtmlElementEventArgs>>>();
        public DxHtmlElement Element { get; set; } = new DxHtmlElement { ParentElement = new DxHtmlElement() };
        public object GetAttribute(string name) => Element.GetAttribute(name);
        public void SetAttribute(string name, object value) { Element.SetAttribute(name, value); AttributeChangedCallback(name); }
        public virtual void AttributeChangedCallback(string attributeName) { }
        public virtual void ConnectedCallback() { }
        public virtual void DisconnectedCallback() { }
        public void AddEventListener(string name, Action<DxHtmlElementEventArgs> handler) { if (!listeners.TryGetValue(name, out var l)) listeners[name] = l = new List<Action<DxHtmlElementEventArgs>>(); l.Add(handler); }
        public void RemoveEventListener(string name, Action<DxHtmlElementEventArgs> handler) { if (listeners.TryGetValue(name, out var l)) l.Remove(handler); }
        public void DispatchEvent(string name, DxHtmlElementEventArgs args) { if (listeners.TryGetValue(name, out var l)) foreach (var h in l.ToArray()) h(args); }
        public void ClearChildren() => Element.Children.Clear();
        public void AppendChild(DxHtmlElementBase child) => Element.AppendChild(child);
    }
    public class DxHtmlElementEventArgs : EventArgs { public DxHtmlElementBase Element { get; set; } public string ElementId => Element?.Id; public bool Handled { get; set; } public bool SuppressOwnerEvent { get; set; } public bool CancelBubble { get; set; } }
    public class DxHtmlElementMouseEventArgs : DxHtmlElementEventArgs { public MouseButtons MouseButton { get; set; } public int X { get; set; } public int Y { get; set; } public int Clicks { get; set; } public MouseEventArgs MouseArgs { get; set; } public bool IsClick { get; set; } }
}
namespace DevExpress.Utils
{
    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController() { }
        public DefaultToolTipController(IContainer container) { container?.Add(this); }
        public ToolTipController DefaultController { get; } = new ToolTipController();
        public void SetToolTip(Control control, string text) => DefaultController.SetToolTip(control, text);
        public void SetSuperTip(Control control, SuperToolTip tip) => DefaultController.SetSuperTip(control, tip);
        /// <summary>
        /// This method and the two below do nothing: the title, HTML flag and icon type are not
        /// applied to the tooltip.
        /// </summary>
        public void SetTitle(Control control, string title) { }
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }
    }
}
namespace DevExpress.XtraEditors.Controls
{
    public enum StringId { None, TextEditMenuCopy, TextEditMenuPaste, TextEditMenuCut, TextEditMenuSelectAll, TextEditMenuDelete, TextEditMenuUndo, LookUpEditValueIsNull, OK, Cancel, Yes, No, CaptionError, DateEditToday, DateEditClear }
    public class Localizer
    {
        public static Localizer Active { get; set; } = new Localizer();
        /// <summary>
        /// Only the ids listed get English text, and every other id gives its enum name, for
        /// example DateEditToday gives "DateEditToday". Localizers in DevExpress return text for
        /// every id.
        /// </summary>
        public virtual string GetLocalizedString(StringId id) => id switch { StringId.LookUpEditValueIsNull => "[EditValue is null]", StringId.TextEditMenuCopy => "Copy", StringId.TextEditMenuPaste => "Paste", StringId.TextEditMenuCut => "Cut", StringId.OK => "OK", StringId.Cancel => "Cancel", StringId.Yes => "Yes", StringId.No => "No", _ => id.ToString() };
    }
}

namespace DevExpress.XtraNavBar { public enum NavBarViewKind { Default, ExplorerBar, SideBar, NavigationPane } }
namespace DevExpress.XtraNavBar.ViewInfo { public class NavBarHintInfo { public object HintObject { get; set; } } }
namespace DevExpress.XtraGrid.Views.Base
{
    public class CellToolTipInfo { public CellToolTipInfo(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, object obj) { RowHandle = rowHandle; Column = column; Object = obj; } public int RowHandle { get; } public DevExpress.XtraGrid.Columns.GridColumn Column { get; } public object Object { get; } }
    public class GridToolTipInfo { public object Object { get; set; } }
}
namespace DevExpress.XtraGrid.EditForm.Helpers.Controls { public class EditFormContainer : DevExpress.XtraEditors.XtraUserControl { } }
namespace DevExpress.Utils.Behaviors.Common
{
    public class ProcessCellEventArgs : EventArgs { public int RecordId { get; set; } public string FieldName { get; set; } public bool Disabled { get; set; } }
    public class DisabledCellBehaviorProperties { public AppearanceObject Appearance { get; } = new AppearanceObject(); }
    /// <summary>Marks grid cells disabled through ProcessingCell (the stand-in asks, the grid does not grey them).</summary>
    public class DisabledCellBehavior : DevExpress.Utils.Behaviors.Behavior
    {
        public DisabledCellBehaviorProperties Properties { get; } = new DisabledCellBehaviorProperties();
        public event EventHandler<ProcessCellEventArgs> ProcessingCell;
        public bool IsDisabled(object recordId, string fieldName) { var e = new ProcessCellEventArgs { RecordId = recordId is int rid ? rid : -1, FieldName = fieldName }; ProcessingCell?.Invoke(this, e); return e.Disabled; }
    }
}
namespace DevExpress.XtraBars.Docking2010.Views.Widget { public class WidgetContainer : DevExpress.XtraEditors.XtraUserControl { public Document Document { get; set; } } }
namespace DevExpress.Accessibility { public interface IAccessiblePropertiesProvider { string AccessibleName { get; } string AccessibleDescription { get; } System.Windows.Forms.AccessibleRole AccessibleRole { get; } } }
namespace DevExpress.XtraEditors.Internal
{
    public static class XtraMessageHelper
    {
        public static DialogResult[] MessageBoxButtonsToDialogResults(MessageBoxButtons buttons) => buttons switch
        {
            MessageBoxButtons.OKCancel => new[] { DialogResult.OK, DialogResult.Cancel },
            MessageBoxButtons.AbortRetryIgnore => new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore },
            MessageBoxButtons.YesNoCancel => new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel },
            MessageBoxButtons.YesNo => new[] { DialogResult.Yes, DialogResult.No },
            MessageBoxButtons.RetryCancel => new[] { DialogResult.Retry, DialogResult.Cancel },
            _ => new[] { DialogResult.OK },
        };
        public static DialogResult[] MessageBoxButtonsToDialogResults(XtraInputBox.Buttons buttons) => MessageBoxButtonsToDialogResults(buttons switch { XtraInputBox.Buttons.OKCancel => MessageBoxButtons.OKCancel, XtraInputBox.Buttons.YesNo => MessageBoxButtons.YesNo, XtraInputBox.Buttons.YesNoCancel => MessageBoxButtons.YesNoCancel, _ => MessageBoxButtons.OK });
    }
}
namespace DevExpress.Office.Utils
{
    /// <summary>Document units are 1/300 inch.</summary>
    public static class Units
    {
        public static float DocumentsToPixelsF(float value, float dpi) => value * dpi / 300f;
        public static int DocumentsToPixels(int value, float dpi) => (int)Math.Round(value * dpi / 300f);
        public static float PixelsToDocumentsF(float value, float dpi) => value * 300f / dpi;
        public static int TwipsToDocuments(int value) => value * 300 / 1440;
    }
}
namespace DevExpress.XtraGrid.Controls
{
    /// <summary>The grid's search panel (the stand-in grid shows none; it holds the buttons the code styles).</summary>
    public class FindControl : Control { public DevExpress.XtraEditors.SimpleButton FindButton { get; } = new DevExpress.XtraEditors.SimpleButton(); public DevExpress.XtraEditors.SimpleButton ClearButton { get; } = new DevExpress.XtraEditors.SimpleButton(); public void CalcButtonsBestFit() { } public DevExpress.XtraEditors.MRUEdit FindEdit { get; } = new DevExpress.XtraEditors.MRUEdit(); }
}

namespace DevExpress.UITemplates.Collection.Editors
{
    /// <summary>Password editor of the DevExpress UI templates: a masked text edit with a hint line under it (shown as its tooltip here).</summary>
    public class PasswordBox : DevExpress.XtraEditors.TextEdit
    {
        public PasswordBox() { Properties.UseSystemPasswordChar = true; }
        string footer;
        public string FooterLabel { get => footer; set { footer = value; new System.Windows.Forms.ToolTip().SetToolTip(this, value ?? ""); } }
        public string HeaderLabel { get; set; }
    }
}
namespace DevExpress.UITemplates.Collection.Forms { internal class UITemplatesFormsMarker { } }
