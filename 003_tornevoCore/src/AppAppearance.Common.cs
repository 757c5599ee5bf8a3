/*
 * Holds the application's skin-dependent look in static members: fonts, culture, the active skin,
 * colors, a hatch brush and screen DPI. InitSkin applies the current style once and then
 * subscribes Default_StyleChanged to DevExpress style changes. Each change refreshes Skin, saves
 * the skin and palette names to user settings, raises StyleChanged, then rebuilds StrippedBrush
 * and DPI values. Because of that order, StyleChanged handlers still see the previous brush and
 * DPI. Color properties read from Skin on every access, so they follow the latest change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.Utils.Svg;
using DevExpress.Utils.Frames;
using tornevo.Core.API;
using tornevo.Core.API.Utils;

namespace tornevo.Core
{
    public class AppAppearance : AppAppearanceCore
    {
        public static event EventHandler StyleChanged;

        /// <summary>
        /// Applies the regular and fixed-width font names and size, then hands the resulting
        /// default font to all DevExpress WinForms controls.
        /// </summary>
        internal static void InitFonts(string font_defaultregular = "Tahoma", string font_defaultfixedwidth = "Consolas", float defaultfontsize = 8.5f)
        {
            AppAppearanceCore.InitFontsCore(font_defaultregular, font_defaultfixedwidth, defaultfontsize);
            // Reads AppAppearanceCore.DefaultFont only after InitFontsCore has run, so the core's
            // new value is the one used.
            WindowsFormsSettings.DefaultFont = AppAppearanceCore.DefaultFont;
        }

        public static void HandleCurrentCulture()
        {
            AppAppearanceCore.HandleCurrentCultureCore();
            // Compares by culture name, so the culture is replaced only when it differs; a null
            // current culture also counts as different.
            if (Application.CurrentCulture?.Name != Configuration.culture_name)
                Application.CurrentCulture = Configuration.culture;
        }

        internal static void InitSkin()
        {
            WindowsFormsSettings.FormThickBorder = true;

            // Runs the handler once with null sender and args so Skin, settings, brush and DPI are
            // filled before any real style change; StyleChanged subscribers get that null sender.
            Default_StyleChanged(null, null);

            // Removing before adding keeps one subscription even if InitSkin is called more than
            // once.
            UserLookAndFeel.Default.StyleChanged -= Default_StyleChanged;
            UserLookAndFeel.Default.StyleChanged += Default_StyleChanged;
        }

        /// <summary>
        /// Dark mode is judged only from the active skin's name.
        /// </summary>
        public static bool IsDarkMode => FrameHelper.IsDarkSkin(AppAppearance.Skin.Name);

        public static string ThemeName => Properties.Settings.Default.Theme;
        public static string ColorSwatchName => Properties.Settings.Default.ColorSwatch;

        public static string DefaultPallete = "Light mode";
        public static string DefaultSkin = "The Bezier";

        public static string[] VectorSkins = new string[] { "The Bezier" };
        /// <summary>
        /// Static initializers run in textual order, so DefaultSkin is already set when it becomes
        /// this key.
        /// </summary>
        internal static readonly Dictionary<string, string[]> DefaultSkinsWithPalettes = new Dictionary<string, string[]>() { { DefaultSkin, new[] { "Light mode", "Dark mode" } } };

        public static void Default_StyleChanged(object sender, EventArgs e)
        {
            Skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            Properties.Settings.Default.Theme = UserLookAndFeel.Default.SkinName;
            Properties.Settings.Default.ColorSwatch = UserLookAndFeel.Default.ActiveSvgPaletteName;
            Properties.Settings.Default.Save();

            // Raised before SetBrushes and CreateGraphics, so handlers see the brush and DPI from
            // before this change.
            StyleChanged?.Invoke(sender, e);

            SetBrushes();
            CreateGraphics();
            Log.WriteLine($"Style changed to: {Skin?.Name ?? "<none>"} (IsDarkMode: {AppAppearance.IsDarkMode})");
        }

        public static (string name, SvgImage image) DefaultErrorIconInfo { get; private set; }
        public static SvgImage DefaultErrorIcon => DefaultErrorIconInfo.image;

        /// <summary>
        /// Looks the image up in the collection by the given name and stores both together.
        /// </summary>
        internal static void InitIcons(string erroricon_control, SvgImageCollection svgimages)
        {
            DefaultErrorIconInfo = (erroricon_control, svgimages[erroricon_control]);
        }

        public static float DpiX { get; set; }
        public static float DpiY { get; set; }

        static void CreateGraphics()
        {
            // A Graphics for a zero window handle covers the screen, so the DPI read here is the
            // screen's.
            using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
            {
                DpiX = g.DpiX;
                DpiY = g.DpiY;
            }
        }

        /// <summary>
        /// Captured when the type is initialized and replaced on every style change.
        /// </summary>
        public static Skin Skin = CommonSkins.GetSkin(UserLookAndFeel.Default); 

        static void SetBrushes()
        {
            // Diagonal hatch in the skin's HighLight color over the window background, rebuilt for
            // each skin.
            StrippedBrush = new HatchBrush(HatchStyle.BackwardDiagonal, GetColor("HighLight"), DefaultBackColor);
        }

        public static HatchBrush StrippedBrush = null;

        public static void SetRegularAppearance(AppearanceObject app)
        {
            Color backColor = DefaultBackColor;
            Color foreColor = DefaultForeColor;
            app.BackColor = backColor;
            app.ForeColor = foreColor;
        }

        /// <summary>
        /// Reads the skin fresh instead of using the cached Skin field.
        /// </summary>
        public static Color GetCommonColor => CommonSkins.GetSkin(UserLookAndFeel.Default).Colors["HotTrackedColor"];
        public static Color HighlightSearchBackColor => LookAndFeelHelper.GetHighlightSearchAppearance(UserLookAndFeel.Default, true).BackColor;
        /// <summary>
        /// Fixed color that does not follow the skin.
        /// </summary>
        public static Color HighlightBackColor => Color.FromArgb(206, 221, 245);

        // Form backgrounds & window backgrounds
        public static Color DefaultBackColor => GetColor(CommonColors.Window);

        public static Color DefaultForeColor => GetColor(CommonColors.WindowText);

        public static Color DefaultLabelForeColor => GetColor(CommonColors.ControlText);

        public static Color HighlightForeColor => API.Utils.Drawing.EnsureContrastingColor(DefaultForeColor, HighlightBackColor).Value;

        public static Color HighlightSearchForeColor => LookAndFeelHelper.GetHighlightSearchAppearance(UserLookAndFeel.Default.ActiveLookAndFeel).ForeColor;

        public static FormBorderEffect FormBorderEffect => FormBorderEffect.Glow;

        public static Color GetColor(string name)
        {
            return Skin.Colors[name];
        }

        internal static void SetCompactUIMode()
        {
            // Forces compact mode only when it is not already forced.
            var prev = UserLookAndFeel.Default.CompactUIModeForced;
            if(!prev)
                UserLookAndFeel.ForceCompactUIMode(true, false);
        }
    }
}
