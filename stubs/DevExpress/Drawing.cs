// Stand-in for DevExpress (v24.2 API): DevExpress.Drawing (fonts, margins, paper kinds), DevExpress.LookAndFeel and
// DevExpress.Skins. Skins are a plain stand-in: colours come from the system palette.
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Drawing
{
    [Flags] public enum DXFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }
    public enum DXGraphicsUnit { World, Display, Pixel, Point, Inch, Document, Millimeter }
    public enum DXImageFormat { Bmp, Emf, Wmf, Gif, Jpeg, Png, Tiff, Exif, Icon, Svg }

    public class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value) { Name = name; Value = value; }
        public string Name { get; }
        public object Value { get; }
    }

    /// <summary>A font of reports and printing: family, size, style, unit.</summary>
    /// <summary>Fonts added from files or bytes, kept in a PrivateFontCollection.</summary>
    public class DXFontRepository
    {
        public static DXFontRepository Instance { get; } = new DXFontRepository();
        readonly System.Drawing.Text.PrivateFontCollection fonts = new System.Drawing.Text.PrivateFontCollection();
        public void AddFont(string fileName) { try { fonts.AddFontFile(fileName); } catch (Exception) { } }
        public void AddFont(byte[] data) { var p = System.Runtime.InteropServices.Marshal.AllocCoTaskMem(data.Length); System.Runtime.InteropServices.Marshal.Copy(data, 0, p, data.Length); try { fonts.AddMemoryFont(p, data.Length); } catch (Exception) { } }
        public void AddFont(System.IO.Stream stream) { using var m = new System.IO.MemoryStream(); stream.CopyTo(m); AddFont(m.ToArray()); }
        public bool IsFontAdded(string familyName) => fonts.Families.Any(f => f.Name == familyName);
        public System.Collections.Generic.IList<string> GetRegisteredFontFamilies() => fonts.Families.Select(f => f.Name).ToList();
        /// <summary>
        /// ClearFonts does nothing in this stub, so fonts already added stay registered. In
        /// DevExpress it removes the fonts added to the repository.
        /// </summary>
        public void ClearFonts() { }
    }
    public class DXFont
    {
        public DXFont(string familyName, float size) : this(familyName, size, DXFontStyle.Regular) { }
        public DXFont(string familyName, float size, DXFontStyle style) : this(familyName, size, style, DXGraphicsUnit.Point) { }
        public DXFont(string familyName, float size, DXFontStyle style, DXGraphicsUnit unit) { Name = familyName; Size = size; Style = style; Unit = unit; }
        public DXFont(string familyName, float size, DXFontStyle style, DXGraphicsUnit unit, params DXFontAdditionalProperty[] props) : this(familyName, size, style, unit) { }
        public DXFont(DXFont prototype, DXFontStyle style) : this(prototype.Name, prototype.Size, style, prototype.Unit) { }
        public DXFont(DXFont prototype, float size) : this(prototype.Name, size, prototype.Style, prototype.Unit) { }
        public DXFont(DXFont prototype, float size, DXFontStyle style) : this(prototype.Name, size, style, prototype.Unit) { }
        public string Name { get; }
        public float Size { get; }
        /// <summary>
        /// Only Pixel is converted, at 96 pixels per inch. Every other unit, such as Inch or
        /// Millimeter, returns Size unchanged here, whereas DevExpress converts each unit to
        /// points.
        /// </summary>
        public float SizeInPoints => Unit == DXGraphicsUnit.Pixel ? Size * 72f / 96f : Size;
        public DXFontStyle Style { get; }
        public DXGraphicsUnit Unit { get; }
        public bool Bold => Style.HasFlag(DXFontStyle.Bold);
        public bool Italic => Style.HasFlag(DXFontStyle.Italic);
        public bool Underline => Style.HasFlag(DXFontStyle.Underline);
        public bool Strikeout => Style.HasFlag(DXFontStyle.Strikeout);
        public Font ToFont() => new Font(Name ?? SystemFonts.DefaultFont.FontFamily.Name, Size <= 0 ? 8 : Size, (FontStyle)Style, (GraphicsUnit)(int)Unit);
        public static DXFont FromFont(Font f) => f == null ? null : new DXFont(f.Name, f.Size, (DXFontStyle)f.Style, (DXGraphicsUnit)(int)f.Unit);
        public static implicit operator DXFont(Font f) => FromFont(f);
        public static implicit operator Font(DXFont f) => f?.ToFont();
        public DXFont Clone() => new DXFont(Name, Size, Style, Unit);
        public override string ToString() => $"{Name}, {Size}";
    }

    public class DXMargins
    {
        public DXMargins() { }
        public DXMargins(int left, int right, int top, int bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public DXMargins(float left, float right, float top, float bottom) { Left = left; Right = right; Top = top; Bottom = bottom; }
        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
        public static implicit operator DXMargins(System.Drawing.Printing.Margins m) => m == null ? null : new DXMargins(m.Left, m.Right, m.Top, m.Bottom);
        public static implicit operator System.Drawing.Printing.Margins(DXMargins m) => m == null ? null : new System.Drawing.Printing.Margins((int)m.Left, (int)m.Right, (int)m.Top, (int)m.Bottom);
    }

    public class DXStringFormat
    {
        public DXStringFormat() { }
        /// <summary>
        /// Only Alignment and LineAlignment are copied, so FormatFlags and Trimming stay at their
        /// defaults. In DevExpress, copying a format takes the whole source format.
        /// </summary>
        public DXStringFormat(DXStringFormat f) { if (f != null) { Alignment = f.Alignment; LineAlignment = f.LineAlignment; } }
        public StringAlignment Alignment { get; set; }
        public StringAlignment LineAlignment { get; set; }
        public StringFormatFlags FormatFlags { get; set; }
        public StringTrimming Trimming { get; set; }
        public static DXStringFormat GenericDefault => new DXStringFormat();
        public static DXStringFormat GenericTypographic => new DXStringFormat();
    }

    public class DXImage
    {
        public DXImage(Image image) { Image = image; }
        public Image Image { get; }
        public int Width => Image?.Width ?? 0;
        public int Height => Image?.Height ?? 0;
        public static DXImage FromImage(Image image) => image == null ? null : new DXImage(image);
        public static DXImage FromStream(System.IO.Stream s) => new DXImage(Image.FromStream(s));
        public static implicit operator DXImage(Image image) => FromImage(image);
        public static implicit operator Image(DXImage image) => image?.Image;
        /// <summary>
        /// The format argument is ignored and the image is always written as PNG, as it is in the
        /// path overload below. DevExpress writes the format it is given.
        /// </summary>
        public void Save(System.IO.Stream s, DXImageFormat format) => Image?.Save(s, System.Drawing.Imaging.ImageFormat.Png);
        public void Save(string path, DXImageFormat format) => Image?.Save(path, System.Drawing.Imaging.ImageFormat.Png);
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        Custom = 0, Letter = 1, LetterSmall = 2, Tabloid = 3, Ledger = 4, Legal = 5, Statement = 6, Executive = 7, A3 = 8, A4 = 9, A4Small = 10,
        A5 = 11, B4 = 12, B5 = 13, A4Rotated = 55, A5Rotated = 76, A6 = 70, A3Rotated = 77
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
    public enum TouchUIMode { Default, True, False }
    public enum CompactUIMode { Default, True, False }

    /// <summary>The look of the controls; one Default instance that every control shares.</summary>
    public class UserLookAndFeel : IDisposable, DevExpress.Skins.ISkinProvider
    {
        public UserLookAndFeel() { }
        public UserLookAndFeel(object owner) { }
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; } = "Basic";
        public string ActiveSkinName => SkinName;
        public string ActiveSvgPaletteName { get; set; } = "DefaultSkinPalette";
        public LookAndFeelStyle Style { get; set; } = LookAndFeelStyle.Skin;
        public LookAndFeelStyle ActiveStyle => Style;
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
        public TouchUIMode TouchUIMode { get; set; }
        public float TouchScaleFactor { get; set; } = 1;
        public bool CompactUIModeForced { get; private set; }
        public UserLookAndFeel ActiveLookAndFeel => this;
        public Color SkinMaskColor { get; set; }
        public event EventHandler StyleChanged;
        public void SetSkinStyle(string skinName) { SkinName = skinName; Style = LookAndFeelStyle.Skin; StyleChanged?.Invoke(this, EventArgs.Empty); }
        public void SetSkinStyle(string skinName, string paletteName) { ActiveSvgPaletteName = paletteName; SetSkinStyle(skinName); }
        public void SetSkinStyle(SkinStyle skin) => SetSkinStyle(skin?.SkinName);
        public void SetSkinStyle(SkinSvgPalette palette) => SetSkinStyle(palette?.SkinName, palette?.PaletteName);
        public void SetDefaultStyle() => SetSkinStyle("Basic");
        public void SetFlatStyle() { Style = LookAndFeelStyle.Flat; StyleChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// The useXp and useDefault arguments are ignored here, so UseWindowsXPTheme and
        /// UseDefaultLookAndFeel keep their values. DevExpress sets both from these arguments.
        /// </summary>
        public void SetStyle(LookAndFeelStyle style, bool useXp, bool useDefault, string skinName = null) { Style = style; if (skinName != null) SkinName = skinName; StyleChanged?.Invoke(this, EventArgs.Empty); }
        public void Assign(UserLookAndFeel other) { if (other != null) { SkinName = other.SkinName; Style = other.Style; } }
        /// <summary>
        /// Reset does nothing in this stub. In DevExpress it sets the look-and-feel settings back
        /// to their defaults.
        /// </summary>
        public void Reset() { }
        public static void ForceCompactUIMode(bool force, bool updateControls = false) => Default.CompactUIModeForced = force;
        public void Dispose() { }
    }

    public class SkinStyle
    {
        public SkinStyle(string skinName) { SkinName = skinName; }
        public string SkinName { get; }
        public static SkinStyle Basic => new SkinStyle("Basic");
        public static SkinStyle Bezier => new SkinStyle("The Bezier");
        public static SkinStyle WXI => new SkinStyle("WXI");
        public static SkinStyle Office2019Colorful => new SkinStyle("Office 2019 Colorful");
        public override string ToString() => SkinName;
    }

    public class SkinSvgPalette
    {
        public SkinSvgPalette(string skinName, string paletteName) { SkinName = skinName; PaletteName = paletteName; }
        public string SkinName { get; }
        public string PaletteName { get; }
    }

    public class DefaultLookAndFeel : Component
    {
        public DefaultLookAndFeel() { }
        public DefaultLookAndFeel(IContainer container) { container?.Add(this); }
        public UserLookAndFeel LookAndFeel => UserLookAndFeel.Default;
    }

    /// <summary>Named colours of the skin palette: the stand-in maps each name to a fixed colour.</summary>
    public static class DXSkinColors
    {
        public static class FillColors
        {
            public static DXSkinColor Primary => new("Primary", Color.FromArgb(0, 120, 215));
            public static DXSkinColor Success => new("Success", Color.FromArgb(16, 124, 16));
            public static DXSkinColor Warning => new("Warning", Color.FromArgb(255, 185, 0));
            public static DXSkinColor Danger => new("Danger", Color.FromArgb(232, 17, 35));
            public static DXSkinColor Question => new("Question", Color.FromArgb(0, 99, 177));
        }
        public static class ForeColors
        {
            public static DXSkinColor ControlText => new("ControlText", SystemColors.ControlText);
            public static DXSkinColor WindowText => new("WindowText", SystemColors.WindowText);
            public static DXSkinColor DisabledText => new("DisabledText", SystemColors.GrayText);
            public static DXSkinColor Critical => new("Critical", Color.FromArgb(232, 17, 35));
            public static DXSkinColor Warning => new("Warning", Color.FromArgb(202, 80, 16));
            public static DXSkinColor Question => new("Question", Color.FromArgb(0, 99, 177));
            public static DXSkinColor Information => new("Information", Color.FromArgb(0, 99, 177));
        }
        public static class IconColors
        {
            public static DXSkinColor Blue => new("Blue", Color.FromArgb(17, 119, 215));
            public static DXSkinColor Yellow => new("Yellow", Color.FromArgb(255, 176, 0));
            public static DXSkinColor Red => new("Red", Color.FromArgb(209, 52, 56));
            public static DXSkinColor Green => new("Green", Color.FromArgb(3, 157, 90));
            public static DXSkinColor Black => new("Black", Color.FromArgb(55, 55, 55));
        }
    }

    public class DXSkinColor
    {
        public DXSkinColor(string name, Color color) { Name = name; Color = color; }
        public string Name { get; }
        public Color Color { get; }
        public static implicit operator Color(DXSkinColor c) => c?.Color ?? Color.Empty;
        public override string ToString() => Name;
    }

    public static class LookAndFeelHelper
    {

        public static void ForceDefaultLookAndFeelChanged() { }
        public static DevExpress.Utils.AppearanceDefault GetHighlightSearchAppearance(object lookAndFeel, bool focused = false) => new DevExpress.Utils.AppearanceDefault(Color.Black, Color.Yellow);
        /// <summary>
        /// The colour comes back unchanged. DevExpress maps a system colour to the matching colour
        /// of the active skin.
        /// </summary>
        public static Color GetSystemColor(UserLookAndFeel lookAndFeel, Color color) => color;
    }
}

namespace DevExpress.Skins
{
    public static class CommonColors
    {
        public static Color GetQuestionColor(object lookAndFeel) => Color.FromArgb(0, 99, 177);
        public const string HideSelection = "HideSelection";
        public const string ControlText = "ControlText", DisabledControl = "DisabledControl", Highlight = "Highlight", HighlightText = "HighlightText",
            Window = "Window", WindowText = "WindowText", Control = "Control", DisabledText = "DisabledText", Critical = "Critical", Warning = "Warning", Question = "Question";
    }

    public class SkinColors
    {
        public Color GetColor(string name) => name switch
        {
            CommonColors.ControlText => SystemColors.ControlText,
            CommonColors.DisabledControl => SystemColors.ControlDark,
            CommonColors.Highlight => SystemColors.Highlight,
            CommonColors.HighlightText => SystemColors.HighlightText,
            CommonColors.Window => SystemColors.Window,
            CommonColors.WindowText => SystemColors.WindowText,
            CommonColors.DisabledText => SystemColors.GrayText,
            CommonColors.Critical => Color.FromArgb(232, 17, 35),
            CommonColors.Warning => Color.FromArgb(202, 80, 16),
            CommonColors.Question => Color.FromArgb(0, 99, 177),
            _ => SystemColors.Control,
        };
        /// <summary>
        /// The one-argument GetColor returns SystemColors.Control for an unknown name rather than
        /// Color.Empty, so defaultColor is not used for such names. DevExpress returns Color.Empty
        /// for a colour the skin lacks, and the default is then used.
        /// </summary>
        public Color GetColor(string name, Color defaultColor) { var c = GetColor(name); return c.IsEmpty ? defaultColor : c; }
        public Color this[string name] => GetColor(name);
    }

    public class SkinElement
    {
        public SkinElement(string name) { Name = name; }
        public string Name { get; }
        public SkinColors Color { get; } = new SkinColors();
        public SkinImage Image { get; set; }
        public Dictionary<string, object> Properties { get; } = new();
    }
    public interface ISkinProvider { string SkinName { get; } }
    /// <summary>A skin element's image strip: the image and its split into state images.</summary>
    public class SkinImage { public Image Image { get; set; } public int ImageCount { get; set; } = 1; public DevExpress.Utils.ImageCollection GetImages() { var c = new DevExpress.Utils.ImageCollection(); if (Image != null) c.Images.Add(Image); return c; } }

    public class Skin
    {

        public Color MaskColor { get; set; }
        public string Name { get; set; } = "Basic";
        public SkinColors Colors { get; } = new SkinColors();
        public SkinColors CustomSvgPalettes => Colors;
        /// <summary>
        /// Any name gives a new element with no image and no properties taken from a skin. Each
        /// access builds a fresh element, so values put into its Properties are not kept between
        /// accesses.
        /// </summary>
        public SkinElement this[string name] => new SkinElement(name);
        public object SvgPalettes { get; set; }
        public Dictionary<string, object> Properties { get; } = new();
    }

    public static class CommonSkins
    {
        public static Skin GetSkin(object lookAndFeel) => new Skin { Name = (lookAndFeel as DevExpress.LookAndFeel.UserLookAndFeel)?.SkinName ?? "Basic" };
        public const string SkinLabel = "Label", SkinButton = "Button", SkinTextBorder = "TextBorder", SkinGroupPanel = "GroupPanel";
    }
    public static class EditorsSkins { public static Skin GetSkin(object lookAndFeel) => CommonSkins.GetSkin(lookAndFeel); }
    public static class GridSkins { public static Skin GetSkin(object lookAndFeel) => CommonSkins.GetSkin(lookAndFeel); }
    public static class RibbonSkins { public static Skin GetSkin(object lookAndFeel) => CommonSkins.GetSkin(lookAndFeel); }
    public static class BarSkins { public static Skin GetSkin(object lookAndFeel) => CommonSkins.GetSkin(lookAndFeel); }

    public class SkinManager
    {
        public static SkinManager Default { get; } = new SkinManager();
        /// <summary>
        /// EnableFormSkins and the two methods after it do nothing here. In DevExpress they turn on
        /// skinning of form title bars and borders.
        /// </summary>
        public static void EnableFormSkins() { }
        public static void EnableMdiFormSkins() { }
        public static void EnableFormSkinsIfNotVista() { }
        public static bool AllowFormSkins => true;
        public List<SkinContainer> Skins { get; } = new() { new SkinContainer("Basic"), new SkinContainer("WXI"), new SkinContainer("The Bezier"), new SkinContainer("Office 2019 Colorful") };
        public void RegisterAssembly(System.Reflection.Assembly asm) { }
        public Skin GetSkin(SkinProductId id, object lookAndFeel) => CommonSkins.GetSkin(lookAndFeel);
    }
    public class SkinContainer { public SkinContainer(string name) { SkinName = name; } public string SkinName { get; } }
    public enum SkinProductId { Common, Editors, Grid, Ribbon, Bars, Docking, Tab, Reports }
}
