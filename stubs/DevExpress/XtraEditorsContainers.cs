// Stand-in for DevExpress (v24.2 API): the forms, panels, labels, buttons and message boxes of DevExpress.XtraEditors,
// each a plain WinForms control underneath (XtraForm over Form, SimpleButton holding a Button, LabelControl over Label...).
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public delegate void TokenEditCustomDrawTokenTextEventHandler(object sender, TokenEditCustomDrawTokenTextEventArgs e);
    public static class WindowsFormsSettings
    {
        public static DevExpress.LookAndFeel.TouchUIMode TouchUIMode { get; set; }
        public static bool FormThickBorder { get; set; }
        /// <summary>
        /// DevExpress's own default font is Tahoma 8.25. Where a named family is not installed (under Mono a wider one stands
        /// in), the font is made smaller until its text measures as the named font's would at 96 dpi (6x13 px per 8.25 pt),
        /// so layouts designed with AutoScaleDimensions 6x13 keep their sizes and their texts fit.
        /// </summary>
        public static Font DefaultFont { get => defaultFont ??= FitSubstitute(new Font("Tahoma", 8.25f)); set => defaultFont = FitSubstitute(value); }
        static Font defaultFont;
        static readonly Dictionary<string, Font> fitted = new Dictionary<string, Font>();
        internal static Font FitSubstitute(Font f)
        {
            if (f == null || string.IsNullOrEmpty(f.OriginalFontName) || string.Equals(f.Name, f.OriginalFontName, StringComparison.OrdinalIgnoreCase)) return f;
            var key = $"{f.OriginalFontName}|{f.Size}|{f.Style}|{f.Unit}";
            lock (fitted)
            {
                if (fitted.TryGetValue(key, out var done)) return done;
                var result = f;
                try
                {
                    float points = f.SizeInPoints, w = (float)Math.Round(6f * points / 8.25f), h = (float)Math.Round(13f * points / 8.25f);
                    for (float size = f.Size; size > 4; size -= 0.25f)
                    {
                        var cur = size == f.Size ? f : new Font(f.FontFamily, size, f.Style, f.Unit);
                        var m = TextRenderer.MeasureText("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz", cur);
                        if (Math.Round(m.Width / 52f) <= w && m.Height <= h) { result = cur; break; }
                    }
                }
                catch (Exception) { }
                return fitted[key] = result;
            }
        }
        public static DefaultBoolean AllowDefaultSvgImages { get; set; }
        public static DefaultBoolean AllowHoverAnimation { get; set; }
        public static bool AllowAutoScale { get; set; } = true;
        /// <summary>
        /// These five calls do nothing in this stub. In DevExpress, EnableFormSkins lets forms draw
        /// skinned title bars, SetDPIAware and SetPerMonitorDpiAware set the process DPI awareness,
        /// and the two Force calls choose the rendering engine.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void SetDPIAware() { }
        public static void SetPerMonitorDpiAware() { }
        public static void ForceDirectXPaint() { }
        public static void ForceGDIPlusPaint() { }
    }
    public enum TokenEditValueType { Default, String, List }
    public class XtraForm : Form
    {
        public XtraForm() { Font = WindowsFormsSettings.DefaultFont; }
        /// <summary>A result that Mono's DialogResult doesn't name (TryAgain 10, Continue 11 of newer WinForms): the button that
        /// has it closes the form and leaves it here, and the dialog hands it back (Mono's Form refuses it as its DialogResult).</summary>
        internal DialogResult UnnamedResult;
        internal DialogResult ShowDialogResult(IWin32Window owner) { UnnamedResult = DialogResult.None; var r = ShowDialog(owner); return UnnamedResult != DialogResult.None ? UnnamedResult : r; }
        /// <summary>Shows the form. A form that is visible already (an MDI child made visible before it was filled) is
        /// shown again all the same: the document manager takes an MDI child as a document when it is shown.</summary>
        public new void Show() { base.Show(); ShowCalled?.Invoke(this, EventArgs.Empty); }
        internal event EventHandler ShowCalled;
        /// <summary>Under Mono, ShowDialog disables every open form that has a handle before its loop, the forms placed inside
        /// this dialog (TopLevel = false: a UserContainer) too; they are part of the dialog and take input with it.</summary>
        /// (Before the dialog shows: its controls load as it shows, and take their enabled state then.)
        protected override void SetVisibleCore(bool value)
        {
            if (value && Modal)
                foreach (var inner in Application.OpenForms.Cast<Form>().Where(f => !f.TopLevel && !f.Enabled && f.TopLevelControl == this).ToList())
                    inner.Enabled = true;
            base.SetVisibleCore(value);
        }
        public override Font Font { get => base.Font; set => base.Font = WindowsFormsSettings.FitSubstitute(value); }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormShowMode FormShowMode { get; set; }
        public FormBorderEffect FormBorderEffect { get; set; }
        public Color ActiveGlowColor { get; set; }
        public Color InactiveGlowColor { get; set; }
        public DefaultBoolean AllowFormSkin { get; set; }
        public bool AllowMdiBar { get; set; }
        public bool ShowMdiChildCaptionInParentTitle { get; set; }

        public FormIconOptions IconOptions { get; } = new FormIconOptions();

        public object HtmlTemplate { get; set; }
        public object HtmlImages { get; set; }
        protected virtual FormShowMode ShowMode => FormShowMode;
        public static bool IsSkinned => true;
        public new bool IsMdiContainer { get => base.IsMdiContainer; set => base.IsMdiContainer = value; }
        public virtual bool AllowDisplayRibbon { get; set; } = true;
        public static void SuppressDeactivation(bool value) { }
    }
    public enum FormShowMode { Default, AfterInitialization }
    public class FormIconOptions { public Image Image { get; set; } public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; } public Icon Icon { get; set; } public bool ShowIcon { get; set; } = true;  public Size SvgImageSize { get; set; } }
    public class XtraBaseForm : XtraForm { }
    public class DirectXForm : XtraForm { }
    public enum PopupWidthMode { Default, ContentWidth, UseEditorWidth }
    public enum PopupFilterMode { Default, StartsWith, Contains }

    /// <summary>Builds a dialog window: buttons along the bottom, the message text or content above.</summary>
    static class DialogLayout
    {
        /// <summary>The buttons are the form's own controls (as in DevExpress: the program looks them up in Form.Controls to
        /// caption and colour them), placed right to left over the strip along the bottom.</summary>
        internal static ButtonBar Buttons(Form f, DialogResult[] results, int defaultIndex)
        {
            var bar = new ButtonBar { Dock = DockStyle.Bottom };
            results = results == null || results.Length == 0 ? new[] { DialogResult.OK } : results;
            f.Controls.Add(bar);
            for (int i = 0; i < results.Length; i++)
            {
                var b = new SimpleButton { Text = results[i].ToString(), DialogResult = results[i], Width = 90 };
                bar.Buttons.Add(b);
                f.Controls.Add(b);
                b.BringToFront();
                b.SizeChanged += (s, e) => { if (bar.IsHandleCreated) bar.BeginInvoke((Action)bar.Place); else bar.Place(); };   // (once the resize is done)
                if (i == defaultIndex) f.AcceptButton = b;
                if (results[i] == DialogResult.Cancel || results[i] == DialogResult.No || results.Length == 1) f.CancelButton = b;
            }
            bar.Place();
            return bar;
        }
        internal static string Plain(string html) => System.Text.RegularExpressions.Regex.Replace((html ?? "").Replace("<br>", "\n").Replace("<br/>", "\n").Replace("<br />", "\n").Replace("</p><p", "\n<p"), "<[^>]+>", "");
    }
    /// <summary>The strip along the bottom of a dialog that its buttons stand on.</summary>
    sealed class ButtonBar : Panel
    {
        internal readonly List<SimpleButton> Buttons = new List<SimpleButton>();
        public override Size GetPreferredSize(Size proposedSize) => new Size(Buttons.Sum(b => b.Width + 6) + 6, (Buttons.Count == 0 ? 23 : Buttons.Max(b => b.Height)) + 12);
        /// <summary>Right to left along the bottom of the form, anchored there; the form is made as wide as its buttons need.</summary>
        internal void Place()
        {
            if (Parent == null) return;
            var need = GetPreferredSize(Size.Empty);
            Height = need.Height;
            if (Parent.ClientSize.Width < need.Width) Parent.ClientSize = new Size(need.Width, Parent.ClientSize.Height);
            int x = Parent.ClientSize.Width - 6;
            foreach (var b in Enumerable.Reverse(Buttons)) { x -= b.Width; b.Location = new Point(x, Parent.ClientSize.Height - 6 - b.Height); b.Anchor = AnchorStyles.Bottom | AnchorStyles.Right; x -= 6; }
        }
    }

    /// <summary>A dialog showing XtraDialogArgs.Content above its buttons.</summary>
    public class XtraDialogForm : XtraForm
    {
        ButtonBar bar;
        public XtraDialogArgs Message { get; set; }
        protected Size ButtonsAreaMinimumSize => bar?.PreferredSize ?? new Size(200, 40);
        protected Size GetBordersSizes() => new Size(Width - ClientSize.Width, Height - ClientSize.Height);
        protected virtual DialogResult DoShowDialog(IWin32Window owner) => ShowDialogResult(owner);
        protected virtual DialogResult ShowMessageBoxDialog() => DoShowDialog(Message?.Owner);
        protected DialogResult ShowMessageBoxDialog(XtraDialogArgs args)
        {
            Message = args;
            Text = args.Caption;
            StartPosition = FormStartPosition.CenterParent;
            if (args.Content != null)
            {
                ClientSize = new Size(Math.Max(args.Content.Width, 250), args.Content.Height + 48);
                args.Content.Dock = DockStyle.Fill;
                Controls.Add(args.Content);
            }
            bar = DialogLayout.Buttons(this, args.Buttons, args.DefaultButtonIndex);
            args.RaiseShowing(this);
            return ShowMessageBoxDialog();
        }
    }

    /// <summary>A message box window: icon, text (HTML tags dropped) and buttons.</summary>
    public class XtraMessageBoxForm : XtraForm
    {
        public XtraMessageBoxArgs Message { get; set; }
        protected Rectangle IconRectangle { get; set; }
        protected Padding ContentPadding { get; set; } = new Padding(12);
        protected Padding IconPadding { get; set; } = new Padding(0, 0, 12, 0);
        protected virtual void CalcIconBounds() => IconRectangle = Message?.Icon != null ? new Rectangle(ContentPadding.Left + IconPadding.Left, ContentPadding.Top + IconPadding.Top, 32, 32) : new Rectangle(ContentPadding.Left, ContentPadding.Top, 0, 0);
        protected virtual void DrawIcon(DevExpress.Utils.Drawing.GraphicsCache cache) { if (Message?.Icon != null && IconRectangle.Width > 0) cache.Graphics.DrawIcon(Message.Icon, IconRectangle); }
        protected void CalcFinalSizes() { }
        protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); DrawIcon(new DevExpress.Utils.Drawing.GraphicsCache(e)); }
        public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs args) { Message = args; return ShowMessageBoxDialog(); }
        public DialogResult ShowMessageBoxDialog()
        {
            var args = Message ?? new XtraMessageBoxArgs();
            Text = args.Caption;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog; MaximizeBox = MinimizeBox = false;
            CalcIconBounds();
            var text = DialogLayout.Plain(args.Text);
            var left = IconRectangle.Right + (IconRectangle.Width > 0 ? IconPadding.Right : 0);
            var size = TextRenderer.MeasureText(text, Font, new Size(560, 0), TextFormatFlags.WordBreak);
            var label = new Label { Text = text, AutoSize = false, Location = new Point(left, ContentPadding.Top), Size = new Size(size.Width + 8, size.Height + 4) };
            Controls.Add(label);
            var bar = DialogLayout.Buttons(this, args.Buttons, args.DefaultButtonIndex);
            ClientSize = new Size(Math.Max(label.Right + ContentPadding.Right, bar.PreferredSize.Width + 12), Math.Max(label.Bottom, IconRectangle.Bottom) + ContentPadding.Bottom + bar.PreferredSize.Height);
            args.RaiseShowing(this);
            if (args.AutoCloseOptions.Delay > 0) { var t = new System.Windows.Forms.Timer { Interval = args.AutoCloseOptions.Delay }; t.Tick += (s, e) => { t.Stop(); DialogResult = args.Buttons?.ElementAtOrDefault(args.DefaultButtonIndex) ?? DialogResult.OK; }; t.Start(); }
            return ShowDialogResult(args.Owner);
        }
    }
    public class ToolbarForm : XtraForm { }

    public class XtraUserControl : UserControl, ISupportInitialize
    {
        public XtraUserControl() { Font = WindowsFormsSettings.DefaultFont; }
        public override Font Font { get => base.Font; set => base.Font = WindowsFormsSettings.FitSubstitute(value); }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public object HtmlTemplate { get; set; }
     public void BeginInit() { } public void EndInit() { } }
    public class XtraScrollableControl : ScrollableControl, ISupportInitialize
    {
        public XtraScrollableControl() { AutoScroll = true; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public bool FireScrollEventOnMouseWheel { get; set; }
        public event XtraScrollEventHandler Scroll2;
     public void BeginInit() { } public void EndInit() { } }
    public class XtraScrollEventArgs : EventArgs { }
    public delegate void XtraScrollEventHandler(object sender, XtraScrollEventArgs e);

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl() { }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
        DevExpress.XtraEditors.Controls.BorderStyles borderStyle;

        public Image ContentImage { get; set; }
        public ContentAlignment ContentImageAlignment { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public bool AllowTouchScroll { get; set; }
        public bool UseDisabledStatePainter { get; set; }
        public object HtmlTemplate { get; set; }
     public void BeginInit() { } public void EndInit() { } }
    public class SidePanel : PanelControl { public bool AllowResize { get; set; } }
    public class StackPanel : FlowLayoutPanel { public StackPanelLayoutDirection LayoutDirection { get => FlowDirection == FlowDirection.TopDown ? StackPanelLayoutDirection.TopDown : StackPanelLayoutDirection.LeftToRight; set => FlowDirection = value == StackPanelLayoutDirection.TopDown ? FlowDirection.TopDown : FlowDirection.LeftToRight; } }
    public enum StackPanelLayoutDirection { LeftToRight, TopDown, RightToLeft, BottomUp }

    /// <summary>A panel with a caption: over a GroupBox-like panel that draws its caption.</summary>
    public class GroupControl : PanelControl
    {
        public GroupControl() { Padding = new Padding(2, 20, 2, 2); }
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public bool ShowCaption { get; set; } = true;
        public Locations CaptionLocation { get; set; }
        public GroupControlImageOptions CaptionImageOptions { get; } = new GroupControlImageOptions();
        /// <summary>
        /// CustomHeaderButtons are never drawn and the three events below are never raised in this
        /// stub, and CaptionLocation is ignored, so the caption is always painted across the top.
        /// DevExpress shows those buttons in the caption, raises the events for them and places the
        /// caption where CaptionLocation says.
        /// </summary>
        public DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection CustomHeaderButtons { get; } = new DevExpress.XtraEditors.ButtonsPanelControl.BaseButtonCollection();
        public GroupStyle GroupStyle { get; set; }
        public GroupElementLocation CustomHeaderButtonsLocation { get; set; }
        public event DevExpress.XtraBars.Docking2010.BaseButtonEventHandler CustomButtonClick, CustomButtonChecked, CustomButtonUnchecked;
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!ShowCaption) return;
            using var f = new Font(Font, FontStyle.Bold);
            e.Graphics.FillRectangle(SystemBrushes.ControlLight, 0, 0, Width, 18);
            TextRenderer.DrawText(e.Graphics, Text, f, new Rectangle(4, 1, Width - 8, 17), ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
        }
    }
    public class GroupControlImageOptions : ImageCollectionImageOptions { }

    /// <summary>A label over a WinForms Label.</summary>
    public class LabelControl : Label, ISupportInitialize
    {
        public object HtmlImages { get; set; }
        public IStyleController StyleController { get; set; }
        public LabelControl() { AutoSize = true; }
        public AppearanceObject Appearance { get; } = new LabelAppearance();
        public LabelAutoSizeMode AutoSizeMode { get => autoSizeMode; set { autoSizeMode = value; AutoSize = value != LabelAutoSizeMode.None && value != LabelAutoSizeMode.Vertical; } }
        LabelAutoSizeMode autoSizeMode;
        /// <summary>The text is HTML-formatted (&lt;br&gt;, &lt;b&gt;, &lt;size=+2&gt;...): the label shows it as text, also when this is set after the text.</summary>
        public bool AllowHtmlString { get => allowHtmlString; set { allowHtmlString = value; if (rawText != null) Text = rawText; } }
        bool allowHtmlString; string rawText;
        public bool AutoSizeInLayoutControl { get; set; }
        public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get => borderStyle; set { borderStyle = value; base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder || value == DevExpress.XtraEditors.Controls.BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; } }
        DevExpress.XtraEditors.Controls.BorderStyles borderStyle;
        public DefaultBoolean AllowHtmlTextInToolTip { get; set; }
        public LabelLineOrientation LineOrientation { get; set; }

        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }
        public Color LineColor { get; set; }
        public LineLocation LineLocation { get; set; }
        public bool LineVisible { get; set; }
        public bool ShowLineShadow { get; set; }
        public int IndentBetweenImageAndText { get; set; }
        public LabelControlImageOptions ImageOptions { get; } = new LabelControlImageOptions();
        public ImageAlignToText ImageAlignToText { get; set; }
        public string ToolTip { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipController ToolTipController { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        /// <summary>
        /// Nothing in this stub raises HyperlinkClick on a LabelControl. DevExpress raises it when
        /// an href link in an HTML-formatted label text is clicked.
        /// </summary>
        public event HyperlinkClickEventHandler HyperlinkClick;
        /// <summary>
        /// With AllowHtmlString set, the setter strips all tags and turns only the br forms and
        /// adjacent paragraphs into line breaks. Bold, colour and size tags therefore have no
        /// effect here, whereas DevExpress renders them.
        /// </summary>
        public override string Text { get => base.Text; set { rawText = value; base.Text = AllowHtmlString && value != null ? DialogLayout.Plain(value) : value; } }
        public new Image Image { get => base.Image; set => base.Image = value; }
        /// <summary>AutoSizeMode Vertical: the label keeps the width it is given and is as high as its text wrapped in it.</summary>
        public override Size GetPreferredSize(Size proposedSize) => autoSizeMode != LabelAutoSizeMode.Vertical ? base.GetPreferredSize(proposedSize)
            : new Size(Width, TextRenderer.MeasureText(Text ?? "", Appearance.Options.UseFont && Appearance.Font != null ? Appearance.Font : Font, new Size(proposedSize.Width > 0 ? proposedSize.Width : Width, 0), TextFormatFlags.WordBreak).Height + Padding.Vertical + 4);
        protected override void OnPaint(PaintEventArgs e)
        {
            var a = Appearance;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty && ForeColor != a.ForeColor) ForeColor = a.ForeColor;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty && BackColor != a.BackColor) BackColor = a.BackColor;
            if (a.Options.UseFont && a.Font != Font) Font = a.Font;
            var t = a.TextOptions;
            int h = t.HAlignment == HorzAlignment.Center ? 1 : t.HAlignment == HorzAlignment.Far ? 2 : 0, v = t.VAlignment == VertAlignment.Center ? 1 : t.VAlignment == VertAlignment.Bottom ? 2 : 0;
            var align = (ContentAlignment)(1 << (v * 4 + h));
            if (TextAlign != align) TextAlign = align;
            base.OnPaint(e);
        }
        /// <summary>A label whose text wraps keeps the size it was given (the width it wraps in) instead of growing to one line.</summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Appearance.TextOptions.WordWrap == WordWrap.Wrap && autoSizeMode == LabelAutoSizeMode.Default && AutoSize && Parent?.GetType().Namespace?.StartsWith("DevExpress.XtraLayout") != true)
            { AutoSize = false; if (requested.Width > 0 && requested.Height > 0) Size = requested; }
        }
        Size requested;
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if ((specified & BoundsSpecified.Size) != 0 && (!AutoSize || new Size(width, height) != PreferredSize)) requested = new Size(width, height);
            base.SetBoundsCore(x, y, width, height, specified);
        }
     public void BeginInit() { } public void EndInit() { } }
    class LabelAppearance : AppearanceObject { }
    public enum LabelLineOrientation { Default, Horizontal, Vertical }

    public enum LineLocation { Default, Center, Top, Bottom, Left, Right }
    public class LabelControlImageOptions : ImageCollectionImageOptions { }
    public class HyperlinkLabelControl : LabelControl
    {
        public IStyleController StyleController { get; set; }
        public HyperlinkLabelControl() { Cursor = Cursors.Hand; ForeColor = Color.Blue; Click += (s, e) => HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Text = Text, Link = Text }); }
        public new event HyperlinkClickEventHandler HyperlinkClick;
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
    }

    /// <summary>A button: a BaseControl (as in DevExpress) holding a WinForms Button that does the drawing and the clicking.</summary>
    public class SimpleButton : BaseControl, IButtonControl, ISupportInitialize
    {
        protected readonly Button inner = new Button { Dock = DockStyle.Fill, UseVisualStyleBackColor = true };
        public DxImageUri ImageUri { get => ImageOptions.ImageUri; set => ImageOptions.ImageUri = value; }
        public SimpleButton()
        {
            SetStyle(ControlStyles.Selectable, true);
            Controls.Add(inner);
            inner.Click += (s, e) => OnClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            inner.MouseMove += (s, e) => OnMouseMove(e);
            inner.MouseEnter += (s, e) => OnMouseEnter(e);
            inner.MouseLeave += (s, e) => OnMouseLeave(e);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.Paint += (s, e) => ApplyLook();
        }
        protected override Size DefaultSize => new Size(75, 23);
        public Button InnerButton => inner;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AppearanceHovered, AppearancePressed and AppearanceDisabled are stored but never applied
        /// in this stub, because ApplyLook reads only Appearance. DevExpress uses them for those
        /// button states.
        /// </summary>
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();
        public AppearanceObject AppearancePressed { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public Image Image { get => ImageOptions.Image; set { ImageOptions.Image = value; ApplyLook(); } }
        public ImageLocation ImageLocation { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles ButtonStyle { get; set; }
        public PaintStyles PaintStyle { get; set; }
        public bool AllowFocus { get => inner.TabStop; set => inner.TabStop = value; }
        public DefaultBoolean AllowHtmlDraw { get; set; }
        public bool AllowGlyphSkinning { get; set; }
        public DefaultBoolean ShowFocusRectangle { get; set; }
        public bool AutoWidthInLayoutControl { get; set; }
        public DialogResult DialogResult { get; set; }
        public void NotifyDefault(bool value) => inner.NotifyDefault(value);
        public void PerformClick() { if (Enabled && Visible) OnClick(EventArgs.Empty); }
        /// <summary>As a WinForms button: the form the button sits on takes its DialogResult.</summary>
        protected override void OnClick(EventArgs e)
        {
            var form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                if (Enum.IsDefined(typeof(DialogResult), DialogResult)) form.DialogResult = DialogResult;
                else if (form is XtraForm xf) { xf.UnnamedResult = DialogResult; xf.Close(); }
            }
            base.OnClick(e);
        }
        protected override void OnTextChanged(EventArgs e) { inner.Text = Text; base.OnTextChanged(e); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); if (!inner.Focused && inner.CanFocus) inner.Focus(); }
        public override Size GetPreferredSize(Size proposedSize) => inner.GetPreferredSize(proposedSize);
        protected void SetFlat(bool flat) => inner.FlatStyle = flat ? FlatStyle.Flat : FlatStyle.Standard;
        void ApplyLook()
        {
            // text and image are both shown (the image before the text); a button lower than two lines of its text lays the text out at
            // its own size: Mono's button draws no text laid over the whole face (Overlay) when the face, less its borders, is lower
            // than a line, as a 20-pixel-high button in a layout is
            if (inner.Image != ImageOptions.Image) inner.Image = ImageOptions.Image;
            var relation = inner.Image != null ? (string.IsNullOrEmpty(Text) ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText)
                : inner.Height < 2 * inner.Font.Height ? TextImageRelation.ImageAboveText : TextImageRelation.Overlay;
            if (inner.TextImageRelation != relation) inner.TextImageRelation = relation;
            var a = Appearance;
            if (a.Options.UseBackColor && !a.BackColor.IsEmpty && inner.BackColor != a.BackColor) inner.BackColor = a.BackColor;
            if (a.Options.UseForeColor && !a.ForeColor.IsEmpty && inner.ForeColor != a.ForeColor) inner.ForeColor = a.ForeColor;
            if (a.Options.UseFont && inner.Font != a.Font) inner.Font = a.Font;
        }
     public void BeginInit() { } public void EndInit() { } }

    public enum PaintStyles { Default, Light }
    public class SimpleButtonImageOptions : ImageCollectionImageOptions { }
    public class CheckButton : SimpleButton
    {
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; SetFlat(value); CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        /// <summary>
        /// GroupIndex and AllowAllUnchecked are only stored in this stub. Checking one button
        /// leaves the others with the same GroupIndex checked, whereas DevExpress unchecks them so
        /// that only one button in a group stays checked.
        /// </summary>
        public int GroupIndex { get; set; } = -1;
        public bool AllowAllUnchecked { get; set; }
        public event EventHandler CheckedChanged;
        protected override void OnClick(EventArgs e) { Checked = !Checked; base.OnClick(e); }
    }
    /// <summary>A button with a drop-down menu.</summary>
    public class DropDownButton : SimpleButton
    {
        public object DropDownControl { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }
        public bool ShowArrowButton { get; set; } = true;
        public bool ActAsDropDown { get; set; }
        public event EventHandler ArrowButtonClick, ShowDropDownControl2;
        const int ArrowWidth = 18;
        int downX = -1;
        /// <summary>The arrow part (the right end of the button, marked by a triangle) opens the drop-down, as DevExpress's does.</summary>
        bool HasArrow => ShowArrowButton && DropDownArrowStyle != DropDownArrowStyle.Hide && DropDownControl != null;
        public DropDownButton()
        {
            inner.Paint += (s, e) => { if (HasArrow) { int x = inner.Width - ArrowWidth / 2, y = inner.Height / 2; e.Graphics.FillPolygon(SystemBrushes.ControlText, new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 2) }); } };
        }
        protected override void OnMouseDown(MouseEventArgs e) { downX = e.X; base.OnMouseDown(e); }
        public void ShowDropDown()
        {
            if (DropDownControl is DevExpress.XtraBars.PopupMenu pm) pm.ShowPopup(this, new Point(0, Height));
            else if (DropDownControl is DevExpress.Utils.Menu.DXPopupMenu dx) dx.ShowPopup(this, new Point(0, Height));
            else if (DropDownControl is ContextMenuStrip cms) cms.Show(this, new Point(0, Height));
        }
        protected override void OnClick(EventArgs e)
        {
            if (HasArrow && !ActAsDropDown && downX >= Width - ArrowWidth) { ArrowButtonClick?.Invoke(this, e); ShowDropDown(); return; }
            base.OnClick(e); if (ActAsDropDown) ShowDropDown();
        }
    }

    public class SplitContainerControl : SplitContainer
    {
        public SplitContainerControl() { }
        public SplitGroupPanel Panel1Ex => null;
        public bool Horizontal { get => Orientation == Orientation.Vertical; set => Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }

        public new SplitFixedPanel FixedPanel { get => fixedPanel; set { fixedPanel = value; base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; } }
        SplitFixedPanel fixedPanel;
        public int SplitterPosition { get => SplitterDistance; set { try { SplitterDistance = Math.Max(0, value); } catch (Exception) { } } }
        public SplitPanelVisibility PanelVisibility { get => Panel1Collapsed ? SplitPanelVisibility.Panel2 : Panel2Collapsed ? SplitPanelVisibility.Panel1 : SplitPanelVisibility.Both; set { Panel1Collapsed = value == SplitPanelVisibility.Panel2; Panel2Collapsed = value == SplitPanelVisibility.Panel1; } }

        public DefaultBoolean ShowSplitGlyph { get; set; }
        public bool AlwaysScrollActiveControlIntoView { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool Collapsed { get => Panel1Collapsed || Panel2Collapsed; set { if (FixedPanel == SplitFixedPanel.Panel2) Panel2Collapsed = value; else Panel1Collapsed = value; } }
        public SplitCollapsePanel CollapsePanel { get; set; }
        public event EventHandler SplitGroupPanelCollapsed2;
        /// <summary>
        /// Each add wraps the handler in a new lambda on SplitterMoved, and remove does nothing. A
        /// handler therefore cannot be detached here, as it can in DevExpress.
        /// </summary>
        public event EventHandler SplitterPositionChanged { add => SplitterMoved += (s, e) => value(s, e); remove { } }
    }
    public class SplitGroupPanel : Panel { }
    public enum SplitCollapsePanel { None, Panel1, Panel2 }
    public class SplitterControl : Splitter, ISupportInitialize{ public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;  public void BeginInit() { } public void EndInit() { } }
    public class SeparatorControl : Control, ISupportInitialize
    {
        public SeparatorControl() { Height = 20; }
        public Color LineColor { get; set; } = SystemColors.ControlDark;
        public int LineThickness { get; set; } = 1;
        public Orientation LineOrientation { get; set; }
        public System.Drawing.Drawing2D.DashStyle LineStyle { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            using var p = new Pen(LineColor, LineThickness);
            if (LineOrientation == Orientation.Vertical) e.Graphics.DrawLine(p, Width / 2, 0, Width / 2, Height);
            else e.Graphics.DrawLine(p, 0, Height / 2, Width, Height / 2);
        }
     public void BeginInit() { } public void EndInit() { } }

    public class ListBoxControl : ListBox, ISupportInitialize
    {
        public ListBoxControl() { }
        /// <summary>Mono's ListBox repaints its focused or selected row, on focus and on a click, by an index that its items (as
        /// refilled from a data source) may no longer hold, and throws: the real control has no such row, so that repaint is
        /// skipped and the whole list is drawn again.</summary>
        protected override void WndProc(ref Message m) { try { base.WndProc(ref m); } catch (ArgumentOutOfRangeException) { if (!IsDisposed) Invalidate(); } }
        public new object SelectedValue { get => DataSource == null && SelectedItem is DevExpress.XtraEditors.Controls.ListBoxItem li ? li.Value : base.SelectedValue; set => base.SelectedValue = value; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool HotTrackItems { get; set; }

        public bool IncrementalSearch { get; set; }

        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public object GetItem(int index) => index >= 0 && index < Items.Count ? Items[index] : null;
        public object GetItemValue(int index) { var it = GetItem(index); return string.IsNullOrEmpty(ValueMember) ? it : DevExpress.XtraEditors.Repository.LookUpRows.Value(it, ValueMember); }
        public string GetItemText(int index) => GetItemText(GetItem(index));
        /// <summary>
        /// DrawItem and CustomItemDisplayText are declared but never raised in this stub, and the
        /// list draws as a plain ListBox. DevExpress raises DrawItem for custom painting and
        /// CustomItemDisplayText to change the text an item shows.
        /// </summary>
        public new event DevExpress.XtraEditors.Controls.ListBoxDrawItemEventHandler DrawItem;
        public event DevExpress.XtraEditors.Controls.CustomItemDisplayTextEventHandler CustomItemDisplayText;
     public void BeginInit() { } public void EndInit() { } }
    public class ImageListBoxControl : ListBoxControl { public object ImageList { get; set; } }
    /// <summary>A list with check boxes over a CheckedListBox of CheckedListBoxItems.</summary>
    public class CheckedListBoxControl : BaseCheckedListBoxControl { }
    public class BaseCheckedListBoxControl : CheckedListBox, ISupportInitialize
    {
        public IStyleController StyleController { get; set; }
        public bool ReadOnly { get => !Enabled; set => Enabled = !value; }
        public object HtmlImages { get; set; }
        public DevExpress.XtraEditors.Controls.CheckStyles CheckStyle { get; set; }
        public AppearanceObject AppearanceSelected { get; } = new AppearanceObject();
        public DevExpress.Utils.DefaultBoolean AllowHtmlDraw { get; set; }
        public ToolTipController ToolTipController { get; set; }
        readonly DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection items = new DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection();
        bool filling;
        public BaseCheckedListBoxControl()
        {
            CheckOnClick = true;
            items.Changed += (s, e) => Refill();
            base.ItemCheck += (s, e) =>
            {
                if (filling) return;
                if (e.Index >= 0 && e.Index < items.Count) ((List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>)items)[e.Index].CheckState = e.NewValue;
                BeginInvokeSafe(() => ItemCheck?.Invoke(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(e.Index, e.NewValue)));
            };
        }
        void BeginInvokeSafe(Action a) { if (IsHandleCreated) BeginInvoke(a); else a(); }
        void Refill()
        {
            filling = true;
            base.Items.Clear();
            foreach (var i in items) base.Items.Add(i, i.CheckState);
            filling = false;
        }
        public new DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection Items => items;
        public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;
        /// <summary>
        /// ItemChecking is never raised in this stub, so a handler cannot cancel a check. In
        /// DevExpress it comes before the state changes, and its arguments can cancel the change.
        /// </summary>
        public event DevExpress.XtraEditors.Controls.ItemCheckingEventHandler ItemChecking;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public bool HotTrackItems { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel => DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public new IEnumerable<object> CheckedItems => items.Where(i => i.CheckState == CheckState.Checked).Cast<object>();
        public List<object> CheckedItemsValues => items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
        public void CheckAll() { foreach (var i in items) i.CheckState = CheckState.Checked; Refill(); }
        public void UnCheckAll() { foreach (var i in items) i.CheckState = CheckState.Unchecked; Refill(); }
        public void SetItemChecked2(int index, bool value) { }
        public new void SetItemChecked(int index, bool value) { if (index >= 0 && index < items.Count) { ((List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>)items)[index].CheckState = value ? CheckState.Checked : CheckState.Unchecked; Refill(); } }
        public new bool GetItemChecked(int index) => index >= 0 && index < items.Count && ((List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>)items)[index].CheckState == CheckState.Checked;
        public object GetItemValue(int index) => index >= 0 && index < items.Count ? ((List<DevExpress.XtraEditors.Controls.CheckedListBoxItem>)items)[index].Value : null;
        public string GetItemText2(int index) => null;
     public void BeginInit() { } public void EndInit() { } }

    /// <summary>Message boxes: hands on to the WinForms MessageBox.</summary>
    public static class XtraMessageBox
    {
        public static bool AllowHtmlText { get; set; }

        public static bool SmartTextWrap { get; set; }
        /// <summary>
        /// Every overload shows a standard WinForms MessageBox without skins or HTML, and the
        /// lookAndFeel argument, AllowHtmlText and SmartTextWrap have no effect. DevExpress shows
        /// its own skinned message form, and the XtraMessageBoxForm above is not used by any of
        /// these calls.
        /// </summary>
        public static DialogResult Show(string text) => MessageBox.Show(text);
        public static DialogResult Show(string text, string caption) => MessageBox.Show(text, caption);
        public static DialogResult Show(IWin32Window owner, string text) => MessageBox.Show(owner, text);
        public static DialogResult Show(IWin32Window owner, string text, string caption) => MessageBox.Show(owner, text, caption);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(text, caption, buttons);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons) => MessageBox.Show(owner, text, caption, buttons);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton def) => MessageBox.Show(text, caption, buttons, icon, def);
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton def) => MessageBox.Show(owner, text, caption, buttons, icon, def);
        public static DialogResult Show(object lookAndFeel, IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(owner, text, caption, buttons, icon);
        public static DialogResult Show(object lookAndFeel, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
        /// <summary>
        /// The args are mapped onto a WinForms MessageBox. Any icon shows as Information, and
        /// DefaultButtonIndex, AutoCloseOptions, HtmlImages and the Showing event are ignored,
        /// whereas DevExpress uses all of them.
        /// </summary>
        public static DialogResult Show(XtraMessageBoxArgs args) => MessageBox.Show(args.Owner, args.Text, args.Caption, ButtonsOf(args.Buttons), args.Icon == null ? MessageBoxIcon.None : MessageBoxIcon.Information);
        /// <summary>
        /// The mapping loses buttons. For example, {Retry, Cancel} has Cancel but not Yes and
        /// becomes OKCancel, and {Abort, Retry, Ignore} matches nothing and becomes OK. The result
        /// can then be a button that was never asked for, whereas DevExpress shows exactly the
        /// buttons in the array.
        /// </summary>
        static MessageBoxButtons ButtonsOf(DialogResult[] b) => b == null ? MessageBoxButtons.OK : b.Contains(DialogResult.Cancel) && b.Contains(DialogResult.Yes) ? MessageBoxButtons.YesNoCancel : b.Contains(DialogResult.Yes) ? MessageBoxButtons.YesNo : b.Contains(DialogResult.Cancel) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
    }
    /// <summary>The common settings of message, input and dialog boxes.</summary>
    public class XtraBaseArgs : DevExpress.Utils.Text.IStringImageProvider
    {
        public IWin32Window Owner { get; set; }
        public string Caption { get; set; }
        public DialogResult[] Buttons { get; set; }
        public int DefaultButtonIndex { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public Icon Icon { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; set; } = DevExpress.LookAndFeel.UserLookAndFeel.Default;
        public AutoCloseOptions AutoCloseOptions { get; set; } = new AutoCloseOptions();
        public object HtmlImages { get; set; }
        public Image GetImage(string id) => (HtmlImages as DevExpress.Utils.ImageCollection)?.Images[id];
        public Padding ButtonPadding { get; set; }
        public event EventHandler<XtraMessageShowingArgs> Showing;
        internal void RaiseShowing(Form f) => Showing?.Invoke(this, new XtraMessageShowingArgs { MessageBoxForm = f });
    }
    public class XtraDialogArgs : XtraBaseArgs
    {
        public XtraDialogArgs() { }
        public XtraDialogArgs(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButtonIndex = 0, DefaultBoolean allowHtmlText = DefaultBoolean.Default) { Owner = owner; Content = content; Caption = caption; Buttons = buttons; DefaultButtonIndex = defaultButtonIndex; AllowHtmlText = allowHtmlText; }
        public Control Content { get; set; }
    }
    public class XtraMessageBoxArgs : XtraBaseArgs
    {
        public Padding TextPadding { get; set; }
        public XtraMessageBoxArgs() { }
        public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons = null, Icon icon = null, int defaultButtonIndex = 0) { Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex; }
        public XtraMessageBoxArgs(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex, DefaultBoolean allowHtmlText) : this(owner, text, caption, buttons, icon, defaultButtonIndex) { AllowHtmlText = allowHtmlText; }
        public XtraMessageBoxArgs(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex, DefaultBoolean allowHtmlText, MessageBeepSound beep) : this(lookAndFeel, owner, text, caption, buttons, icon, defaultButtonIndex, allowHtmlText) { }
        public string Text { get; set; }
        public DefaultBoolean DoNotShowAgainCheckBoxVisible { get; set; }
        public DevExpress.Utils.Html.HtmlTemplate HtmlTemplate { get; } = new DevExpress.Utils.Html.HtmlTemplate();
    }
    public enum MessageBeepSound { Default, None, Information, Warning, Error, Question }
    public class AutoCloseOptions { public int Delay { get; set; } public bool ShowTimerOnDefaultButton { get; set; } }
    public static class XtraDialog
    {
        /// <summary>
        /// Only OK, or OK and Cancel, appear, chosen by whether Buttons holds Cancel. For example,
        /// {Yes, No} gives a lone OK. Other buttons in the array, DefaultButtonIndex and Showing
        /// are ignored, and the window is a plain Form, whereas DevExpress builds a skinned dialog
        /// from the array.
        /// </summary>
        public static DialogResult Show(XtraDialogArgs args) => Show(args.Owner, args.Content, args.Caption, args.Buttons != null && args.Buttons.Contains(DialogResult.Cancel) ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK);
        public static DialogResult Show(Control content, string caption) => Show(null, content, caption, MessageBoxButtons.OKCancel);
        public static DialogResult Show(IWin32Window owner, Control content, string caption) => Show(owner, content, caption, MessageBoxButtons.OKCancel);
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons) => Show(null, content, caption, buttons);
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons)
        {
            using var f = new Form { Text = caption, StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false };
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var ok = new Button { Text = buttons == MessageBoxButtons.YesNo ? "Yes" : "OK", DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK };
            bar.Controls.Add(ok);
            if (buttons != MessageBoxButtons.OK) { var c = new Button { Text = buttons == MessageBoxButtons.YesNo ? "No" : "Cancel", DialogResult = buttons == MessageBoxButtons.YesNo ? DialogResult.No : DialogResult.Cancel }; bar.Controls.Add(c); f.CancelButton = c; }
            f.AcceptButton = ok;
            content.Dock = DockStyle.Fill;
            f.ClientSize = new Size(Math.Max(content.Width, 250), content.Height + 36);
            f.Controls.Add(content); f.Controls.Add(bar);
            var r = f.ShowDialog(owner);
            f.Controls.Remove(content);
            return r;
        }
    }
    public static class XtraInputBox
    {
        public enum Buttons { OK, OKCancel, YesNo, YesNoCancel }
        public static string Show(string prompt, string title, string defaultResponse) => Show(null, prompt, title, defaultResponse);
        public static string Show(IWin32Window owner, string prompt, string title, string defaultResponse)
        {
            var panel = new Panel { Size = new Size(300, 50) };
            var lbl = new Label { Text = prompt, Dock = DockStyle.Top, AutoSize = true };
            var tb = new TextBox { Text = defaultResponse, Dock = DockStyle.Bottom };
            panel.Controls.Add(tb); panel.Controls.Add(lbl);
            return XtraDialog.Show(owner, panel, title, MessageBoxButtons.OKCancel) == DialogResult.OK ? tb.Text : null;
        }
        /// <summary>
        /// args.Buttons and DefaultButtonIndex are ignored in this stub: the box always has OK and
        /// Cancel, and Cancel returns null. DevExpress shows the buttons given in the args.
        /// </summary>
        public static object Show(XtraInputBoxArgs args)
        {
            var editor = args.Editor ?? new TextEdit();
            editor.EditValue = args.DefaultResponse;
            var panel = new Panel { Size = new Size(300, 50) };
            panel.Controls.Add(editor); editor.Dock = DockStyle.Bottom;
            panel.Controls.Add(new Label { Text = args.Prompt, Dock = DockStyle.Top, AutoSize = true });
            return XtraDialog.Show(args.Owner, panel, args.Caption, MessageBoxButtons.OKCancel) == DialogResult.OK ? editor.EditValue : null;
        }
    }
    public class XtraInputBoxArgs : XtraBaseArgs
    {
        public Padding ContentPadding { get; set; }
        public XtraInputBoxArgs() { }
        public XtraInputBoxArgs(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, IWin32Window owner, string prompt, string caption, object defaultResponse, DialogResult[] buttons, int defaultButtonIndex, DefaultBoolean allowHtmlText) { Owner = owner; Prompt = prompt; Caption = caption; DefaultResponse = defaultResponse; Buttons = buttons; DefaultButtonIndex = defaultButtonIndex; AllowHtmlText = allowHtmlText; }
        public Padding ButtonPadding { get; set; }
        public string Prompt { get; set; }
        public object DefaultResponse { get; set; }
        public BaseEdit Editor { get; set; }
    }

    /// <summary>
    /// The three file and folder dialog classes pass their settings straight to the standard
    /// WinForms dialogs, so the windows look native, not skinned as DevExpress draws them.
    /// </summary>
    public class XtraOpenFileDialog : Component
    {
        readonly OpenFileDialog d = new OpenFileDialog();
        public XtraOpenFileDialog() { }
        public XtraOpenFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get => d.FileName; set => d.FileName = value; }
        public string[] FileNames => d.FileNames;
        public string Filter { get => d.Filter; set => d.Filter = value; }
        public int FilterIndex { get => d.FilterIndex; set => d.FilterIndex = value; }
        public string InitialDirectory { get => d.InitialDirectory; set => d.InitialDirectory = value; }
        public string Title { get => d.Title; set => d.Title = value; }
        public bool Multiselect { get => d.Multiselect; set => d.Multiselect = value; }
        public bool CheckFileExists { get => d.CheckFileExists; set => d.CheckFileExists = value; }
        public bool RestoreDirectory { get => d.RestoreDirectory; set => d.RestoreDirectory = value; }
        public string DefaultExt { get => d.DefaultExt; set => d.DefaultExt = value; }
        public DialogResult ShowDialog() => d.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => d.ShowDialog(owner);
    }
    public class XtraSaveFileDialog : Component
    {
        readonly SaveFileDialog d = new SaveFileDialog();
        public XtraSaveFileDialog() { }
        public XtraSaveFileDialog(IContainer container) { container?.Add(this); }
        public string FileName { get => d.FileName; set => d.FileName = value; }
        public string Filter { get => d.Filter; set => d.Filter = value; }
        public int FilterIndex { get => d.FilterIndex; set => d.FilterIndex = value; }
        public string InitialDirectory { get => d.InitialDirectory; set => d.InitialDirectory = value; }
        public string Title { get => d.Title; set => d.Title = value; }
        public string DefaultExt { get => d.DefaultExt; set => d.DefaultExt = value; }
        public bool OverwritePrompt { get => d.OverwritePrompt; set => d.OverwritePrompt = value; }
        public bool RestoreDirectory { get => d.RestoreDirectory; set => d.RestoreDirectory = value; }
        public DialogResult ShowDialog() => d.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => d.ShowDialog(owner);
    }
    public class XtraFolderBrowserDialog : Component
    {
        readonly FolderBrowserDialog d = new FolderBrowserDialog();
        public XtraFolderBrowserDialog() { }
        public XtraFolderBrowserDialog(IContainer container) { container?.Add(this); }
        public string SelectedPath { get => d.SelectedPath; set => d.SelectedPath = value; }
        public string Description { get => d.Description; set => d.Description = value; }
        public string Title { get => d.Description; set => d.Description = value; }
        public bool ShowNewFolderButton { get => d.ShowNewFolderButton; set => d.ShowNewFolderButton = value; }
        public DialogResult ShowDialog() => d.ShowDialog();
        public DialogResult ShowDialog(IWin32Window owner) => d.ShowDialog(owner);
    }
}
