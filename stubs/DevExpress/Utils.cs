// Stand-in for DevExpress (v24.2 API): DevExpress.Utils and its sub-namespaces (appearance, formats, images,
// tooltips, menus, design-time helpers). Plain objects that hold what the code sets.
using System;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    // Delegate with the result type first, as the core's flow steps name it (FlowStepProcess<T>.Action).
    public delegate R Function2<R, T1, T2>(T1 arg1, T2 arg2);
    public delegate R Function<R, T>(T arg);
    public enum DefaultBoolean { True, False, Default }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum VertAlignment { Default, Top, Center, Bottom }
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum Trimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }
    public enum HKeyPrefix { Default, None, Show, Hide }
    public enum Locations { Default, Top, Bottom, Left, Right }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum ToolTipAnchor { Default, Object, Cursor }
    public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }
    public enum ToolTipType { Default, Standard, SuperTip, Flyout }
    public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom, Fixed }
    public enum ToolTipIconSize { Small, Large }
    public enum SvgImageColorizationMode { Default, None, CommonPalette, Full }
    public enum GroupElementLocation { Default, BeforeText, AfterText }
    public enum GroupStyle { Default, Title, Light, Card, Inherited }
    public enum ContextItemVisibility { Auto, Visible, Hidden }
    public enum ContextAnimationType { None, OpacityAnimation, SequenceAnimation, OutAnimation }
    public enum ScrollBarMode { Default, Auto, Touch, Fluent }
    public enum SizeMode { Clip, Stretch, Zoom, Squeeze }
    public enum TextAlignmentMode { Default }

    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public PointFloat(PointF p) : this(p.X, p.Y) { }
        public float X { get; set; }
        public float Y { get; set; }
        public bool IsEmpty => X == 0 && Y == 0;
        public static PointFloat Empty => default;
        public PointF ToPointF() => new PointF(X, Y);
        public Point ToPoint() => new Point((int)X, (int)Y);
        public static implicit operator PointF(PointFloat p) => new PointF(p.X, p.Y);
        public static implicit operator PointFloat(PointF p) => new PointFloat(p.X, p.Y);
        public override string ToString() => $"{X}, {Y}";
    }

    /// <summary>Display format of a value: FormatString applied through Format (culture).</summary>
    public class FormatInfo
    {
        public FormatInfo() { }
        public FormatInfo(IComponent owner) { }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }
        public bool IsEmpty => FormatType == FormatType.None && string.IsNullOrEmpty(FormatString);
        public virtual string GetDisplayText(object val)
        {
            if (val == null || val is DBNull) return string.Empty;
            var provider = Format ?? CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(FormatString) || FormatType == FormatType.None && !(val is IFormattable))
                return Convert.ToString(val, provider);
            if (FormatString.Contains("{0")) return string.Format(provider, FormatString, val);
            if (val is IFormattable f) return f.ToString(FormatString, provider);
            return val.ToString();
        }
        public void Assign(FormatInfo info)
        {
            if (info == null) { Reset(); return; }
            FormatType = info.FormatType; FormatString = info.FormatString; Format = info.Format;
        }
        public void Reset() { FormatType = FormatType.None; FormatString = string.Empty; Format = null; }
        public override string ToString() => FormatString;
    }

    public class TextOptions
    {
        public TextOptions() { }
        public TextOptions(HorzAlignment h, VertAlignment v, WordWrap w, Trimming t) { HAlignment = h; VAlignment = v; WordWrap = w; Trimming = t; }

        public static TextOptions DefaultOptionsNoWrapEx => new TextOptions { WordWrap = WordWrap.NoWrap };
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }
        public HKeyPrefix HotkeyPrefix { get; set; }
        public void Assign(TextOptions o) { HAlignment = o.HAlignment; VAlignment = o.VAlignment; WordWrap = o.WordWrap; Trimming = o.Trimming; }
        public StringFormat GetStringFormat() => new StringFormat
        {
            Alignment = HAlignment == HorzAlignment.Center ? StringAlignment.Center : HAlignment == HorzAlignment.Far ? StringAlignment.Far : StringAlignment.Near,
            LineAlignment = VAlignment == VertAlignment.Top ? StringAlignment.Near : VAlignment == VertAlignment.Bottom ? StringAlignment.Far : StringAlignment.Center,
        };
    }

    public class AppearanceOptions
    {

        public bool UseImageAlign { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseImage { get; set; }
        public bool HighPriority { get; set; }
    }

    /// <summary>Colours, font and text options that a control paints with.</summary>
    public class AppearanceObject
    {
        public System.Drawing.ContentAlignment ImageAlign { get; set; }
        Font font;
        public event EventHandler Changed;
        public AppearanceObject() { }
        public AppearanceObject(AppearanceObject parent) { if (parent != null) Assign(parent); }
        public AppearanceObject(string name) { Name = name; }
        public string Name { get; set; }
        public Color BackColor { get => backColor; set { backColor = value; Options.UseBackColor = true; OnChanged(); } }
        Color backColor, foreColor;
        public Color BackColor2 { get; set; }
        public Color ForeColor { get => foreColor; set { foreColor = value; Options.UseForeColor = true; OnChanged(); } }
        public Color BorderColor { get; set; }
        public System.Drawing.Drawing2D.LinearGradientMode GradientMode { get; set; }
        public Font Font { get => font ?? DevExpress.XtraEditors.WindowsFormsSettings.DefaultFont; set { font = DevExpress.XtraEditors.WindowsFormsSettings.FitSubstitute(value); Options.UseFont = true; OnChanged(); } }
        public FontStyle FontStyleDelta { get; set; }
        public int FontSizeDelta { get; set; }
        public Image Image { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public virtual bool IsEqual(AppearanceObject a) => a != null && a.BackColor == BackColor && a.ForeColor == ForeColor && Equals(a.font, font);
        public AppearanceOptions GetOptions() => Options;
        public Font GetFont() => Font;
        public Color GetBackColor() => BackColor;
        public Color GetForeColor() => ForeColor;
        public Color GetBorderColor() => BorderColor;
        public StringFormat GetStringFormat() => TextOptions.GetStringFormat();
        public StringFormat GetStringFormat(TextOptions defaultOptions) => (defaultOptions ?? TextOptions).GetStringFormat();
        public virtual void Assign(AppearanceObject source)
        {
            if (source == null) return;
            backColor = source.backColor; foreColor = source.foreColor; font = source.font; BackColor2 = source.BackColor2; BorderColor = source.BorderColor;
            FontStyleDelta = source.FontStyleDelta; FontSizeDelta = source.FontSizeDelta;
            TextOptions.Assign(source.TextOptions);
            Options.UseBackColor = source.Options.UseBackColor; Options.UseForeColor = source.Options.UseForeColor; Options.UseFont = source.Options.UseFont;
            Options.UseTextOptions = source.Options.UseTextOptions; Options.UseBorderColor = source.Options.UseBorderColor;
        }
        /// <summary>
        /// In this stub, Combine copies everything from the other appearance, but only when this
        /// one has not set its own BackColor. It does not fill in each property that this
        /// appearance leaves unset, as DevExpress does.
        /// </summary>
        public void Combine(AppearanceObject a) { if (a != null && !Options.UseBackColor) Assign(a); }
        public virtual void Reset() { backColor = foreColor = Color.Empty; font = null; }
        /// <summary>
        /// Empty in this stub, and so is EndUpdate, so the Changed event fires on every setter
        /// call. In DevExpress the BeginUpdate/EndUpdate pair holds back change notification until
        /// the outer EndUpdate.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
        public void CancelUpdate() { }
        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public Size CalcTextSize(Graphics g, string text, int width) => Size.Ceiling(g.MeasureString(text ?? "", Font, width <= 0 ? int.MaxValue : width));
        public SizeF CalcTextSize(Graphics g, string text, int width, StringFormat format) => g.MeasureString(text ?? "", Font, width <= 0 ? int.MaxValue : width, format);
        public Size CalcTextSizeInt(Graphics g, string text, int width) => CalcTextSize(g, text, width);
        public void DrawString(object cache, string text, Rectangle bounds) => DrawString(cache, text, bounds, ForeColor, Font, GetStringFormat());
        public void DrawString(object cache, string text, Rectangle bounds, StringFormat format) => DrawString(cache, text, bounds, ForeColor, Font, format);
        public void DrawString(object cache, string text, Rectangle bounds, Brush brush) => (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics.DrawString(text, Font, brush, bounds, GetStringFormat());
        public void DrawString(object cache, string text, Rectangle bounds, Font font, StringFormat format) => DrawString(cache, text, bounds, ForeColor, font, format);
        public void DrawString(object cache, string text, Rectangle bounds, Font font, Brush brush, StringFormat format) => (cache as DevExpress.Utils.Drawing.GraphicsCache)?.Graphics.DrawString(text, font ?? Font, brush, bounds, format);
        void DrawString(object cache, string text, Rectangle bounds, Color color, Font font, StringFormat format)
        {
            if (cache is DevExpress.Utils.Drawing.GraphicsCache gc)
                using (var b = new SolidBrush(color.IsEmpty ? SystemColors.ControlText : color)) gc.Graphics.DrawString(text ?? "", font, b, bounds, format);
        }
        public void DrawBackground(object cache, Rectangle bounds)
        {
            if (cache is DevExpress.Utils.Drawing.GraphicsCache gc && !BackColor.IsEmpty)
                using (var b = new SolidBrush(BackColor)) gc.Graphics.FillRectangle(b, bounds);
        }
        public void FillRectangle(object cache, Rectangle bounds) => DrawBackground(cache, bounds);
        public Brush GetBackBrush(object cache) => new SolidBrush(BackColor);
        public Brush GetForeBrush(object cache) => new SolidBrush(ForeColor);
        public AppearanceObject Clone() { var a = new AppearanceObject(); a.Assign(this); return a; }
        public static AppearanceObject ControlAppearance => new AppearanceObject();
        public static AppearanceObject EmptyAppearance => new AppearanceObject();
        public static Font DefaultFont { get => defaultFont ?? DevExpress.XtraEditors.WindowsFormsSettings.DefaultFont; set => defaultFont = value; }
        public static Font DefaultMenuFont { get => defaultMenuFont ?? DevExpress.XtraEditors.WindowsFormsSettings.DefaultFont; set => defaultMenuFont = value; }
        static Font defaultFont, defaultMenuFont;
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
        public SerializableAppearanceObject() { }
        public SerializableAppearanceObject(AppearanceObject parent) : base(parent) { }
    }

    public class AppearanceDefault
    {
        public AppearanceDefault() { }
        public AppearanceDefault(Color foreColor, Color backColor) { ForeColor = foreColor; BackColor = backColor; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
    }

    public class AppearanceObjectEx : AppearanceObject { }

    /// <summary>Named appearances of a control (Normal, Hovered, Pressed, Disabled...).</summary>
    public class StateAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
        public AppearanceObject Disabled { get; } = new AppearanceObject();
        public AppearanceObject Focused { get; } = new AppearanceObject();
        public AppearanceObject ReadOnly { get; } = new AppearanceObject();
    }

    /// <summary>Images by index or name: a list of WinForms images.</summary>
    public class ImageCollection : Component, IEnumerable, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Images Images { get; } = new Images();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionStreamer ImageStream { get; set; }
        public Color TransparentColor { get; set; }
        public void AddImage(Image image) => Images.Add(image);
        public void AddImage(Image image, string name) => Images.Add(image, name);
        /// <summary>
        /// The index, resource type and resource name are ignored here, and the image is appended
        /// at the end. In DevExpress, InsertImage places the image at the given index.
        /// </summary>
        public void InsertImage(Image image, string name, Type resourceType, string resourceName, int index) => Images.Add(image, name);
        public void InsertGalleryImage(string name, string path, Image image, int index) => Images.Add(image, name);
        public void InsertGalleryImage(string name, Image image, int index) => Images.Add(image, name);
        public IEnumerator GetEnumerator() => Images.GetEnumerator();
        public static Image GetImageListImage(object images, int index) => images is ImageCollection c && index >= 0 && index < c.Images.Count ? c.Images[index] :
            images is ImageList l && index >= 0 && index < l.Images.Count ? l.Images[index] : images is SvgImageCollection s && index >= 0 && index < s.Count ? s.GetImage(index) : null;
        public static bool IsImageListImageExists(object images, int index) => GetImageListImage(images, index) != null;
     public void BeginInit() { } public void EndInit() { } }

    public class Images : IEnumerable<Image>
    {

        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }

        public Size SvgImageSize { get; set; }
        readonly List<Image> list = new(); readonly List<string> names = new();
        public int Count => list.Count;
        public Image this[int index] => index >= 0 && index < list.Count ? list[index] : null;
        public Image this[string name] => this[names.IndexOf(name)];
        public void Add(Image image) => Add(image, null);
        public void Add(Image image, string name) { list.Add(image ?? new Bitmap(16, 16)); names.Add(name); }
        public void AddImageStrip(Image image) => Add(image);
        public void SetKeyName(int index, string name) { while (names.Count <= index) { names.Add(null); list.Add(new Bitmap(16, 16)); } names[index] = name; }
        public string[] Keys => names.ToArray();
        public void Clear() { list.Clear(); names.Clear(); }
        public IEnumerator<Image> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }

    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer() { }
        public ImageCollectionStreamer(ImageCollection owner) { }
    }

    /// <summary>A set of SVG images, by index or name.</summary>
    public class SvgImageCollection : Component, IEnumerable<DevExpress.Utils.Svg.SvgImage>, ISupportInitialize
    {
        public IEnumerable<string> Keys => names;
        public void Clear() { list.Clear(); names.Clear(); }
        readonly List<DevExpress.Utils.Svg.SvgImage> list = new(); readonly List<string> names = new();
        public SvgImageCollection() { }
        public SvgImageCollection(IContainer container) { container?.Add(this); }
        public int Count => list.Count;
        public Size ImageSize { get; set; } = new Size(16, 16);
        public DevExpress.Utils.Svg.SvgImage this[int index] { get => index >= 0 && index < list.Count ? list[index] : null; set { if (index >= 0 && index < list.Count) list[index] = value; } }
        public DevExpress.Utils.Svg.SvgImage this[string name] { get => this[names.IndexOf(name)]; set { var i = names.IndexOf(name); if (i < 0) Add(name, value); else list[i] = value; } }
        public void Add(string name, DevExpress.Utils.Svg.SvgImage image) { names.Add(name); list.Add(image); }
        /// <summary>
        /// The uri is ignored in this stub, and an empty SvgImage is stored under the name.
        /// DevExpress loads the image that the uri names.
        /// </summary>
        public void Add(string name, string uri) => Add(name, new DevExpress.Utils.Svg.SvgImage());
        public void Add(DevExpress.Utils.Svg.SvgImage image) => Add(null, image);
        public bool ContainsKey(string name) => names.Contains(name);
        public Image GetImage(int index) => this[index]?.Render(ImageSize);
        public Image GetImage(int index, Size size) => this[index]?.Render(size);
        public Image GetImage(string name) => this[name]?.Render(ImageSize);
        public IEnumerator<DevExpress.Utils.Svg.SvgImage> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
     public void BeginInit() { } public void EndInit() { } }

    /// <summary>A named image of the image gallery (shown as a blank placeholder).</summary>
    public class DxImageUri
    {
        public DevExpress.Utils.Design.ImageSize ImageSize { get; set; }
        public Image GetLargeImage() => HasImage ? new Bitmap(32, 32) : null;
        public DevExpress.Utils.Svg.SvgImage GetDefaultSvgImage() => GetSvgImage();
        public Image GetDefaultSvgImage2() => null;
        public DxImageUri() { }
        public DxImageUri(string uri) { Uri = uri; }
        public string Uri { get; set; }
        public bool HasImage => !string.IsNullOrEmpty(Uri);
        public bool HasSvgImage => HasImage;
        public bool IsEmpty => !HasImage;
        /// <summary>
        /// This gives a blank 16 by 16 bitmap whenever Uri is non-empty. DevExpress gives the image
        /// from its image gallery.
        /// </summary>
        public Image GetImage() => HasImage ? new Bitmap(16, 16) : null;
        public DevExpress.Utils.Svg.SvgImage GetSvgImage() => HasImage ? new DevExpress.Utils.Svg.SvgImage() : null;
        public void Assign(DxImageUri uri) => Uri = uri?.Uri;
        public static implicit operator DxImageUri(string uri) => new DxImageUri(uri);
        public override string ToString() => Uri;
        /// <summary>What a button showing only this image reads (no gallery images are drawn): the refresh arrow, else the image's name.</summary>
        public string Symbol => Uri?.Split(';')[0] is "Refresh" ? "⟳" : Uri?.Split(';')[0];
    }

    /// <summary>Images of a control or item: Image, ImageIndex/ImageList, SvgImage, ImageUri.</summary>
    public class ImageCollectionImageOptions : ImageOptions { }
    public class ImageOptions
    {
        public Image Image { get; set; }
        public Image LargeImage { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int LargeImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public object ImageList { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public DevExpress.Utils.Svg.SvgImage LargeSvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public Size GetImageSize() => Image?.Size ?? (SvgImageSize.IsEmpty ? (SvgImage != null || ImageUri?.HasImage == true ? new Size(16, 16) : Size.Empty) : SvgImageSize);
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }
        public DxImageUri ImageUri { get; set; } = new DxImageUri();
        public DxImageUri LargeImageUri { get; set; } = new DxImageUri();
        public DefaultBoolean AllowGlyphSkinning { get; set; }
        public int ImageToTextDistance { get; set; }
        public DevExpress.XtraEditors.ImageLocation Location { get; set; }
        public DevExpress.XtraEditors.ImageAlignToText ImageToTextAlignment { get; set; }
        public ContentAlignment Alignment { get; set; }
        public bool HasImage => Image != null || SvgImage != null || ImageUri.HasImage;
        public bool HasSvgImage => SvgImage != null;
        public void Reset() { Image = null; SvgImage = null; ImageIndex = -1; }
        public void Assign(ImageOptions o) { if (o == null) return; Image = o.Image; SvgImage = o.SvgImage; ImageIndex = o.ImageIndex; Images = o.Images; ImageUri = o.ImageUri; }
    }

    public class KeyShortcut
    {
        public KeyShortcut() { }
        public KeyShortcut(Keys key) { Key = key; }
        public Keys Key { get; set; }
        public bool IsExist => Key != Keys.None;
        public static KeyShortcut Empty => new KeyShortcut();
        public override string ToString() => Key == Keys.None ? "" : Key.ToString();
    }

    public class ToolTipItem
    {

        public int ImageToTextDistance { get; set; }
        public string Text { get; set; }
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextDefault { get; set; }
        public int LeftIndent { get; set; }
        public ToolTipIconType Icon { get; set; }
    }
    public class ToolTipItemImageOptions : ImageCollectionImageOptions { }
    public class ToolTipTitleItem : ToolTipItem { }
    public class ToolTipSeparatorItem : ToolTipItem { }

    public class SuperToolTip
    {

        public static SuperToolTip FromString(string text) { var t = new SuperToolTip(); t.Items.Add(new ToolTipItem { Text = text }); return t; }
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();
        public bool AllowHtmlText { get; set; }
        public DefaultBoolean AllowHtmlTextDefault { get; set; }
        public int FixedTooltipWidth { get; set; }
        public int MaxWidth { get; set; }
        public Padding Padding { get; set; }
        public bool IsEmpty => Items.Count == 0;
        public void Setup(SuperToolTipSetupArgs args)
        {
            Items.Clear();
            if (!string.IsNullOrEmpty(args.Title.Text)) Items.Add(new ToolTipTitleItem { Text = args.Title.Text });
            if (!string.IsNullOrEmpty(args.Contents.Text)) Items.Add(new ToolTipItem { Text = args.Contents.Text, Image = args.Contents.Image });
            if (!string.IsNullOrEmpty(args.Footer.Text)) { Items.Add(new ToolTipSeparatorItem()); Items.Add(new ToolTipTitleItem { Text = args.Footer.Text }); }
        }
        public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
    }

    public class SuperToolTipSetupArgs
    {
        public SuperToolTipSetupArgs() { }
        public SuperToolTipSetupArgs(SuperToolTip tip) { }
        public ToolTipItem Title { get; } = new ToolTipTitleItem();
        public ToolTipItem Contents { get; } = new ToolTipItem();
        public ToolTipItem Footer { get; } = new ToolTipTitleItem();
        public bool ShowFooterSeparator { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo() { }
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
        public ToolTipControlInfo(object obj, string text, ToolTipIconType icon) : this(obj, text) { IconType = icon; }
        public ToolTipControlInfo(object obj, string text, string title, ToolTipIconType icon) : this(obj, text, title) { IconType = icon; }
        public object Object { get; set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public ToolTipIconType IconType { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public bool ImmediateToolTip { get; set; }
        public Point ToolTipPosition { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public int Interval { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs() { }
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, object selectedObject, ToolTipControlInfo info, Point controlMousePosition)
        { SelectedControl = control; SelectedObject = selectedObject; Info = info; ControlMousePosition = controlMousePosition; }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public ToolTipControlInfo Info { get; set; }
        public Point ControlMousePosition { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipControllerShowEventArgs : EventArgs
    {

        public int RoundRadius { get; set; }
        public ToolTipControllerShowEventArgs() { }
        public Control SelectedControl { get; set; }
        public object SelectedObject { get; set; }
        public string ToolTip { get; set; }
        public string Title { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public bool AutoHide { get; set; } = true;
        public object ToolTipImage { get; set; }
    }

    public class ToolTipControllerBeforeShowEventArgs : ToolTipControllerShowEventArgs { }
    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerBeforeShowEventArgs e);

    /// <summary>Tooltips of controls: hands on to a WinForms ToolTip.</summary>
    public class ToolTipController : Component, ISupportInitialize
    {
        readonly ToolTip tip = new ToolTip();
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public static ToolTipController DefaultController { get; } = new ToolTipController();
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();
        public bool AllowHtmlText { get; set; }
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public int AutoPopDelay { get => tip.AutoPopDelay; set => tip.AutoPopDelay = value; }
        public int InitialDelay { get => tip.InitialDelay; set => tip.InitialDelay = value; }
        public int ReshowDelay { get; set; }
        public int KeepWhileHovered { get; set; }
        public bool Active { get => tip.Active; set => tip.Active = value; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipIconType IconType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event HyperlinkClickEventHandler HyperlinkClick;
        public void SetToolTip(Control control, string text) => tip.SetToolTip(control, text);
        public string GetToolTip(Control control) => tip.GetToolTip(control);
        /// <summary>
        /// This does nothing in this stub, so a title set here is never shown. DevExpress shows it
        /// above the tooltip text.
        /// </summary>
        public void SetTitle(Control control, string title) { }
        /// <summary>
        /// The super tip shows here only as its items' texts, joined by newlines, in a plain
        /// WinForms tooltip. DevExpress draws the title, images and separators.
        /// </summary>
        public void SetSuperTip(Control control, SuperToolTip superTip) => tip.SetToolTip(control, superTip?.ToString());
        public void SetToolTipIconType(Control control, ToolTipIconType type) { }
        public void SetAllowHtmlText(Control control, DefaultBoolean value) { }
        /// <summary>
        /// This does nothing in this stub, and neither does the point overload below. DevExpress
        /// shows the hint.
        /// </summary>
        public void ShowHint(string text) { }
        public void ShowHint(string text, Point location) { }
        /// <summary>
        /// The title and location are ignored here, and the text shows through the WinForms ToolTip
        /// at its default place.
        /// </summary>
        public void ShowHint(string text, string title, Control control, ToolTipLocation location) { if (control != null) tip.Show(text, control); }
        public void ShowHint(ToolTipControlInfo info) { }
        public void ShowHint(ToolTipControllerShowEventArgs args) { }
        public void ShowHint(ToolTipControllerShowEventArgs args, Point location) { }
        public void ShowHint(ToolTipControllerShowEventArgs args, Control control) { if (control != null) tip.Show(args.ToolTip, control); }
        /// <summary>
        /// This does nothing in this stub, so a hint shown by ShowHint stays until the WinForms
        /// ToolTip hides it. DevExpress hides the current hint.
        /// </summary>
        public void HideHint() { }
        public ToolTipControllerShowEventArgs CreateShowArgs() => new ToolTipControllerShowEventArgs();
        protected override void Dispose(bool disposing) { if (disposing) tip.Dispose(); base.Dispose(disposing); }
     public void BeginInit() { } public void EndInit() { } }

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
        public string Text { get; set; }
        public MouseEventArgs MouseArgs { get; set; }
    }
    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) { }
        public bool Handled { get; set; }
        public bool IsHMouseWheel { get; set; }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            if (e is MouseEventArgs m) return GetMouseArgs(m);
            var p = control?.PointToClient(Control.MousePosition) ?? Point.Empty;
            return new DXMouseEventArgs(Control.MouseButtons, 1, p.X, p.Y, 0);
        }
    }

    public class ContextItem
    {

        public string Name { get; set; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public ContextItemVisibility Visibility { get; set; }
        public ContextItemImageOptions ImageOptions { get; } = new ContextItemImageOptions();
        public ContentAlignment Alignment { get; set; }
        public Image Glyph { get; set; }
        public string ToolTip { get; set; }
    }
    public class ContextItemImageOptions : ImageCollectionImageOptions { }
    public class ContextButton : ContextItem { public ContextItemAlignmentOptions AlignmentOptions { get; set; } = new ContextItemAlignmentOptions(); public ContextItemImageOptionsCollection ImageOptionsCollection { get; } = new ContextItemImageOptionsCollection(); }
    public class SimpleContextButton : ContextButton { }
    public class ContextItemImageOptionsCollection { public ContextItemImageOptions ItemNormal { get; } = new ContextItemImageOptions(); public ContextItemImageOptions ItemHovered { get; } = new ContextItemImageOptions(); public ContextItemImageOptions ItemPressed { get; } = new ContextItemImageOptions(); }
    public class CheckContextButton : ContextItem { public bool Checked { get; set; } public ContextItemAlignmentOptions AlignmentOptions { get; set; } = new ContextItemAlignmentOptions(); }
    public class ContextItemCollection : List<ContextItem> { public void UpdateCollection() { } }
    public class ContextItemClickEventArgs : EventArgs
    {
        public DevExpress.XtraGrid.Views.Tile.KanbanGroup KanbanGroup { get; set; }
        public object GroupValue { get; set; }
        public ContextItem Item { get; set; }
        public object DataItem { get; set; }
        public Rectangle ItemBounds { get; set; }
        public Point ScreenPoint { get; set; }
    }
    public delegate void ContextItemClickEventHandler(object sender, ContextItemClickEventArgs e);
    public class ContextButtonOptions
    {
        public ContextAnimationType AnimationType { get; set; }
        public Color TopPanelColor { get; set; }
        public Color BottomPanelColor { get; set; }
        public int Indent { get; set; }
    }

    /// <summary>A panel that pops up over its owner control.</summary>
    public class FlyoutPanel : Panel
    {
        public event FlyoutPanelEventHandler Showing;
        public FlyoutPanelBeakOptions OptionsBeakPanel { get; } = new FlyoutPanelBeakOptions();
        protected virtual void OnLoad(EventArgs e) { }
        public Control OwnerControl { get; set; }
        public FlyoutPanelOptions Options { get; } = new FlyoutPanelOptions();
        public FlyoutPanelButtonOptions OptionsButtonPanel { get; } = new FlyoutPanelButtonOptions();
        public event EventHandler Shown, Hidden;
        public bool IsPopupOpen => Visible;
        public void ShowPopup() { if (OwnerControl != null && Parent == null) { OwnerControl.Controls.Add(this); BringToFront(); } Visible = true; Shown?.Invoke(this, EventArgs.Empty); }
        public void HidePopup() { Visible = false; Hidden?.Invoke(this, EventArgs.Empty); }
        public void ShowBeakForm() => ShowPopup();
        public void HideBeakForm() => HidePopup();
    }
    public class FlyoutPanelOptions
    {
        public DevExpress.Utils.Win.PopupToolWindowAnchor AnchorType { get; set; }
        public bool CloseOnOuterClick { get; set; }
        public int HorzIndent { get; set; }
        public int VertIndent { get; set; }
        public DevExpress.Utils.Win.PopupToolWindowAnimation AnimationType { get; set; }
    }
    public class FlyoutPanelButtonOptions { public bool ShowButtonPanel { get; set; } public FlyoutPanelButtonPanelLocation ButtonPanelLocation { get; set; } }
    public class FlyoutPanelControl : Panel { public FlyoutPanel FlyoutPanel { get; set; } }

    public static class DeserializationSettings
    {
        /// <summary>
        /// This and the other two Register methods do nothing in this stub. DevExpress adds the
        /// assembly or type to the set that its safe deserialization accepts.
        /// </summary>
        public static void RegisterTrustedAssembly(System.Reflection.Assembly assembly) { }
        public static void RegisterTrustedAssembly(string assemblyName) { }
        public static void RegisterTrustedClass(Type type) { }
    }

    public static class ResourceImageHelper
    {
        public static Image CreateImageFromResources(string name, System.Reflection.Assembly asm)
        {
            using var s = asm.GetManifestResourceStream(name);
            return s == null ? null : Image.FromStream(s);
        }
    }

    public class WaitingAnimatorTypeHolder { }
}

namespace DevExpress.Utils.About
{
    /// <summary>The maker's own licence registration: the stand-in has no licence to register.</summary>
    public static class DXLicenseProvider
    {
        public static void SetTrial() { }
        public static void SetTrial(params string[] typeNames) { }
    }
}

namespace DevExpress.Utils.Animation
{
    public enum WaitingAnimatorType { Default, Ring, Line, Bar }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>An SVG image, kept as its text; it renders as a blank placeholder.</summary>
    public class SvgImage
    {
        public void Save(string path) => File.WriteAllText(path, Text ?? "");
        public void Save(Stream stream) { var b = System.Text.Encoding.UTF8.GetBytes(Text ?? ""); stream.Write(b, 0, b.Length); }
        public SvgImage() { }
        public SvgImage(System.IO.Stream stream) { using var r = new System.IO.StreamReader(stream); Text = r.ReadToEnd(); }
        public string Text { get; set; }
        public double Width { get; set; } = 16;
        public double Height { get; set; } = 16;
        public static SvgImage FromFile(string path) => new SvgImage { Text = System.IO.File.ReadAllText(path) };
        public static SvgImage FromStream(System.IO.Stream stream) => new SvgImage(stream);
        public static SvgImage FromResources(string name, System.Reflection.Assembly asm)
        {
            using var s = asm.GetManifestResourceStream(name);
            return s == null ? new SvgImage() : new SvgImage(s);
        }
        /// <summary>
        /// This gives a blank bitmap of at least 1 by 1 pixel, and the SVG text is never drawn.
        /// DevExpress renders the image at the given size.
        /// </summary>
        public Image Render(Size size) => new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        public Image Render(object palette, double scale = 1) => new Bitmap(Math.Max(1, (int)(Width * scale)), Math.Max(1, (int)(Height * scale)));
        public static implicit operator SvgImage(byte[] data) => data == null ? null : new SvgImage(new System.IO.MemoryStream(data));
    }
    public class SvgBitmap
    {
        public SvgBitmap(SvgImage image) { SvgImage = image; }
        public SvgImage SvgImage { get; }
        public Image Render(object palette, double scale) => SvgImage.Render(palette, scale);
        public static SvgBitmap Create(SvgImage image) => new SvgBitmap(image);
    }
    public class SvgPalette { }
}

namespace DevExpress.Utils.Design
{
    public enum ImageSize { Any, Default, Size16, Size32, Size16x16, Size32x32 }
    public enum ImageType { Default, Colored, GrayScaled, Office2013, Svg, FontAwesomeRegular, FontAwesomeSolid }
    public interface ISvgPaletteProvider { }
    public static class DesignTimeTools
    {
        /// <summary>
        /// This is always false in this stub, even inside a designer. DevExpress reports whether
        /// the code runs in design mode.
        /// </summary>
        public static bool IsDesignMode => false;
        public static bool IsDesignModeInstance(IComponent component) => false;
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Wraps the Graphics that a paint event hands on.</summary>
    public class GraphicsCache : IDisposable
    {
        public bool IsNeedDrawRect(Rectangle r) => r.Width > 0 && r.Height > 0;
        public GraphicsCache(Graphics g) { Graphics = g; }
        public GraphicsCache(PaintEventArgs e) { Graphics = e.Graphics; PaintArgs = e; }
        public GraphicsCache(DevExpress.Utils.Drawing.DXPaintEventArgs e) { Graphics = e.Graphics; }
        public Graphics Graphics { get; }
        public PaintEventArgs PaintArgs { get; }
        /// <summary>
        /// A new brush is created on each call in this stub, and so is each pen below; nothing
        /// caches or disposes them. DevExpress keeps them in the cache and frees them with the
        /// cache.
        /// </summary>
        public Brush GetSolidBrush(Color c) => new SolidBrush(c);
        public Pen GetPen(Color c) => new Pen(c);
        public Pen GetPen(Color c, int width) => new Pen(c, width);
        public Font GetFont(Font f, FontStyle style) => new Font(f, style);
        public void FillRectangle(Brush b, Rectangle r) => Graphics.FillRectangle(b, r);
        public void FillRectangle(Color c, Rectangle r) { using var b = new SolidBrush(c); Graphics.FillRectangle(b, r); }
        public void DrawRectangle(Pen p, Rectangle r) => Graphics.DrawRectangle(p, r);
        public void DrawRectangle(Rectangle r, Color c, int thickness) { using var p = new Pen(c, thickness); Graphics.DrawRectangle(p, r); }
        public void DrawString(string s, Font f, Brush b, Rectangle r, StringFormat sf) => Graphics.DrawString(s, f, b, r, sf);
        public void DrawString(string s, Font f, Brush b, Rectangle r) => Graphics.DrawString(s, f, b, r);
        public void DrawString(string s, Font f, Color c, Rectangle r) { using var b = new SolidBrush(c); Graphics.DrawString(s, f, b, r); }
        public void DrawImage(Image i, Rectangle r) => Graphics.DrawImage(i, r);
        public void DrawImage(Image i, Point p) => Graphics.DrawImage(i, p);
        public void DrawLine(Pen p, Point a, Point b) => Graphics.DrawLine(p, a, b);
        public void FillEllipse(Brush b, Rectangle r) => Graphics.FillEllipse(b, r);
        /// <summary>
        /// This does nothing in this stub, so SVG images never appear on screen. DevExpress draws
        /// the image into the rectangle.
        /// </summary>
        public void DrawSvgImage(DevExpress.Utils.Svg.SvgImage image, Rectangle r, object palette) { }
        public SizeF CalcTextSize(string s, Font f, StringFormat sf, int width) => Graphics.MeasureString(s, f, width, sf);
        /// <summary>
        /// This does nothing in this stub; the Graphics and any brushes or pens handed out stay
        /// with their owners.
        /// </summary>
        public void Dispose() { }
    }
    public class DXPaintEventArgs : EventArgs
    {
        public DXPaintEventArgs(PaintEventArgs e) { Graphics = e.Graphics; ClipRectangle = e.ClipRectangle; }
        public Graphics Graphics { get; }
        public Rectangle ClipRectangle { get; }
    }
    public enum ObjectState { Normal = 0, Hot = 1, Pressed = 2, Disabled = 4, Selected = 8 }
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public ObjectState State { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
    }
    public class StyleObjectInfoArgs : ObjectInfoArgs { public AppearanceObject Appearance { get; set; } = new AppearanceObject(); }
    public class ObjectPainter
    {
        public virtual void DrawObject(ObjectInfoArgs e) { }
        public virtual Rectangle GetObjectClientRectangle(ObjectInfoArgs e) => e.Bounds;
    }
    public class ImageCollectionHelper { }
}

namespace DevExpress.Utils.Menu
{
    public interface IDXMenuManager { }
    public enum DXMenuItemPriority { Low, Normal, High }

    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
        public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
        /// <summary>
        /// The large image is ignored in this stub, and only the small image is kept.
        /// </summary>
        public DXMenuItem(string caption, EventHandler click, Image image, Image largeImage) : this(caption, click, image) { }
        public DXMenuItem(string caption, EventHandler click, DevExpress.Utils.Svg.SvgImage svgImage, DevExpress.Utils.Svg.SvgImage svgLargeImage = null) : this(caption, click) { SvgImage = svgImage; }
        public string Caption { get; set; }
        public object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Keys Shortcut { get; set; }
        public DXMenuItemPriority Priority { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DXMenuItemImageOptions ImageOptions { get; } = new DXMenuItemImageOptions();
        public DXMenuItemCollection Collection { get; internal set; }
        public event EventHandler Click;
        public void GenerateClickEvent() => OnClick();
        protected virtual void OnClick() => Click?.Invoke(this, EventArgs.Empty);
        internal ToolStripItem ToToolStrip()
        {
            var ti = new ToolStripMenuItem(Caption) { Enabled = Enabled, Visible = Visible, Tag = this };
            ti.Click += (s, e) => OnClick();
            return ti;
        }
    }
    public class DXMenuItemImageOptions : ImageCollectionImageOptions { }
    public class DXMenuCheckItem : DXMenuItem
    {
        public DXMenuCheckItem() { }
        public DXMenuCheckItem(string caption) : base(caption) { }
        public DXMenuCheckItem(string caption, bool check) : base(caption) { Checked = check; }
        public DXMenuCheckItem(string caption, bool check, Image image, EventHandler checkedChanged) : base(caption) { Checked = check; Image = image; if (checkedChanged != null) CheckedChanged += checkedChanged; }
        bool isChecked;
        public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
        public event EventHandler CheckedChanged;
        protected override void OnClick() { Checked = !Checked; base.OnClick(); }
    }
    public class DXMenuHeaderItem : DXMenuItem { }
    public class DXMenuItemCollection : List<DXMenuItem>
    {
        public new void Add(DXMenuItem item) { item.Collection = this; base.Add(item); }
    }
    public class DXSubMenuItem : DXMenuItem
    {
        public DXSubMenuItem() { }
        public DXSubMenuItem(string caption) : base(caption) { }
        public DXMenuItemCollection Items { get; } = new DXMenuItemCollection();
        public event EventHandler BeforePopup;
    }
    /// <summary>A popup menu: shown through a WinForms ContextMenuStrip.</summary>
    public class DXPopupMenu : DXSubMenuItem
    {
        public DXPopupMenu() { }
        /// <summary>
        /// The beforePopup handler is ignored here, and ShowPopup never raises BeforePopup.
        /// DevExpress subscribes the handler and raises the event before the menu opens.
        /// </summary>
        public DXPopupMenu(EventHandler beforePopup) { }
        public MenuViewType MenuViewType { get; set; }
        public event EventHandler CloseUp;
        public void ShowPopup(Control control, Point location)
        {
            var strip = new ContextMenuStrip();
            foreach (var i in Items) { if (i.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator()); strip.Items.Add(i.ToToolStrip()); }
            strip.Closed += (s, e) => CloseUp?.Invoke(this, EventArgs.Empty);
            strip.Show(control, location);
        }
    }
    public enum MenuViewType { Menu, Toolbar, RibbonMiniToolbar }
    public class MenuManagerHelper
    {
        public static IDXMenuManager GetMenuManager(System.Windows.Forms.Control control) => null;
        public static void ShowMenu(DXPopupMenu menu, object lookAndFeel, IDXMenuManager manager, Control control, Point pos) => menu.ShowPopup(control, pos);
    }
}

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Control PopupWindow { get; }
        void ClosePopup();
    }
    public enum PopupToolWindowAnimation { Default, Fade, Slide, None }
}

namespace DevExpress.Utils.Html
{
    /// <summary>An HTML/CSS template, kept as its text.</summary>
    public class HtmlTemplate
    {
        public string Name { get; set; }
        public HtmlTemplate() { }
        public HtmlTemplate(string template, string styles) { Template = template; Styles = styles; }
        public string Template { get; set; }
        public string Styles { get; set; }
        public void Set(string template, string styles) { Template = template; Styles = styles; }
        public void Assign(HtmlTemplate t) { Template = t?.Template; Styles = t?.Styles; }
    }
    public class HtmlTemplateCollection : List<HtmlTemplate> { }
}

namespace DevExpress.Utils.VisualEffects
{
    public class AdornerElement : Component
    {
        public object TargetElement { get; set; }
        public TargetElementRegion TargetElementRegion { get; set; }
        public bool Visible { get; set; } = true;
    }
    public class Badge : AdornerElement
    {
        public void EndUpdate() { }
        public void BeginUpdate() { }
        public BadgeProperties Properties { get; } = new BadgeProperties();
        public BadgeAppearance Appearance { get; } = new BadgeAppearance();
    }
    public class BadgeProperties
    {
        public Padding TextMargin { get; set; }
        public string Text { get; set; }
        public ContentAlignment Location { get; set; }
        public Point Offset { get; set; }
        public BadgePaintStyle PaintStyle { get; set; }
    }
    public enum BadgePaintStyle { Default, Critical, Information, Question, Success, Warning }
    public enum GuideFlyoutLocation { Default, Left, Top, Right, Bottom }
    public class GuideProperties { public DefaultBoolean AllowFlyoutPanel { get; set; } public GuideFlyoutLocation FlyoutLocation { get; set; } }
    public class Guide : AdornerElement { public GuideProperties Properties { get; } = new GuideProperties(); }
    public class BadgeAppearance : AppearanceObject { }
    public class AdornerUIManager : Component
    {
        public event EventHandler<AdornerUIEventArgs> SelectedElementChanged;
        public event EventHandler<QueryGuideFlyoutControlEventArgs> QueryGuideFlyoutControl;
        public event MouseEventHandler Click;
        public DevExpress.Utils.DefaultBoolean ShowGuides { get; set; }
        public AdornerUIManager() { }
        public AdornerUIManager(IContainer container) { container?.Add(this); }
        public ContainerControl Owner { get; set; }
        public List<AdornerElement> Elements { get; } = new List<AdornerElement>();
    }
}

namespace DevExpress.Utils.Behaviors
{
    public abstract class Behavior : IDisposable
    {
        public virtual void Dispose() { }
    }
    public interface IBehaviorSource { }
    public class BehaviorManager : Component, ISupportInitialize
    {
        public BehaviorManager() { }
        public BehaviorManager(IContainer container) { container?.Add(this); }
        readonly Dictionary<object, List<Behavior>> map = new();
        public void Attach(object target, Behavior behavior) { if (!map.TryGetValue(target, out var l)) map[target] = l = new List<Behavior>(); l.Add(behavior); }
        public void Attach<T>(object target, Action<T> setup = null) where T : Behavior, new() { var b = new T(); setup?.Invoke(b); Attach(target, b); }
        public void Detach(object target) => map.Remove(target);
        public void Detach<T>(object target) where T : Behavior { if (map.TryGetValue(target, out var l)) l.RemoveAll(b => b is T); }
        public T GetBehavior<T>(object target) where T : Behavior => map.TryGetValue(target, out var l) ? l.OfType<T>().FirstOrDefault() : null;
     public void BeginInit() { } public void EndInit() { } }
}

namespace DevExpress.Utils.CommonDialogs.Internal
{
    public enum DialogResult { None, OK, Cancel, Abort, Retry, Ignore, Yes, No }
}

namespace DevExpress.Utils.Controls
{
    public enum ExpandButtonMode { Normal, Inverted }
}

namespace DevExpress.Utils.Win { public enum PopupToolWindowAnchor { Default, Left, Top, Right, Bottom, Center, TopLeft, TopRight, Manual } }
namespace DevExpress.Utils.Frames
{
    public static class FrameHelper
    {
        static readonly string[] dark = { "Dark", "Black", "Bezier", "Office 2019 Black", "Visual Studio 2013 Dark", "High Contrast", "Sharp", "Metropolis Dark", "DevExpress Dark Style", "WXI Dark", "Basic Dark", "The Bezier Dark" };
        /// <summary>True for skins whose name says they are dark.</summary>
        public static bool IsDarkSkin(string skinName) => !string.IsNullOrEmpty(skinName) && dark.Any(d => skinName.IndexOf(d, StringComparison.OrdinalIgnoreCase) >= 0);
        public static bool IsDarkSkin(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel) => IsDarkSkin(lookAndFeel?.SkinName);
    }
}
namespace DevExpress.Utils.Svg
{
    public static class SvgPaletteHelper
    {
        public static DevExpress.Utils.Design.ISvgPaletteProvider GetSvgPalette(DevExpress.LookAndFeel.UserLookAndFeel lookAndFeel, DevExpress.Utils.Drawing.ObjectState state) => null;
    }
}
namespace DevExpress.Utils.Text
{
    /// <summary>Supplies images for &lt;image=name&gt; tags in HTML text.</summary>
    public interface IStringImageProvider { Image GetImage(string id); }
    public class StringCalculateArgs
    {
        /// <summary>
        /// The options argument is ignored in this stub; Calculate wraps by word regardless of the
        /// TextOptions passed. The image provider is stored but never asked for images.
        /// </summary>
        public StringCalculateArgs(DevExpress.Utils.Drawing.GraphicsCache cache, AppearanceObject appearance, TextOptions options, string text, Rectangle bounds, IStringImageProvider imageProvider)
        { Cache = cache; Appearance = appearance; Text = text; Bounds = bounds; ImageProvider = imageProvider; }
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; }
        public AppearanceObject Appearance { get; }
        public string Text { get; }
        public Rectangle Bounds { get; }
        public IStringImageProvider ImageProvider { get; }
    }
    public class StringInfo { public Rectangle Bounds { get; set; } public string Text { get; set; } }
    /// <summary>Measures text (HTML tags dropped) wrapped within the given bounds.</summary>
    public class StringPainter
    {
        public static StringPainter Default { get; } = new StringPainter();
        public StringInfo Calculate(StringCalculateArgs args)
        {
            var text = System.Text.RegularExpressions.Regex.Replace((args.Text ?? "").Replace("<br>", "\n"), "<[^>]+>", "");
            var font = args.Appearance?.Font ?? Control.DefaultFont;
            var size = TextRenderer.MeasureText(text, font, new Size(Math.Max(1, args.Bounds.Width), 0), TextFormatFlags.WordBreak);
            return new StringInfo { Text = text, Bounds = new Rectangle(args.Bounds.Location, new Size(Math.Min(size.Width, args.Bounds.Width), Math.Min(size.Height, args.Bounds.Height))) };
        }
    }
}
namespace DevExpress.Utils.Helpers
{
    public enum IconSizeType { Small, Medium, Large, ExtraLarge }
    /// <summary>File icons from the shell (Icon.ExtractAssociatedIcon); null when the system gives none.</summary>
    public static class FileSystemHelper
    {
        /// <summary>
        /// The sizeType argument is ignored here. The associated icon is always scaled to the given
        /// size.
        /// </summary>
        public static Image GetImage(string path, IconSizeType sizeType, Size size)
        {
            try { using var icon = Icon.ExtractAssociatedIcon(path); return icon == null ? null : new Bitmap(icon.ToBitmap(), size); }
            catch (Exception) { return null; }
        }
    }
}
namespace DevExpress.Utils.DirectXPaint
{
    public interface IDirectXProvider { bool Enabled { get; } }
    public interface IDirectXClient { IDirectXProvider DirectXProvider { get; } }
    public interface IDirectXClientProvider { IDirectXClient DirectXClient { get; } }
}
namespace DevExpress.Utils.U2D { internal static class Namespace { } }
