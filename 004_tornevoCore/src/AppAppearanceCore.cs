/*
 * Holds the application's shared fonts and keeps thread cultures in line with the configured
 * culture. The three font fields stay null until InitFontsCore runs, which gives every font one
 * size and derives the bold font from the regular one.
 */
using System.Configuration;
using System.Drawing;
using System.Globalization;

namespace tornevo.Core;

public class AppAppearanceCore
{
	public static void InitFontsCore(string font_defaultregular = "Tahoma", string font_defaultfixedwidth = "Consolas", float defaultfontsize = 8.5f)
	{
		DefaultFontSize = defaultfontsize;
		DefaultFont = new Font(font_defaultregular, DefaultFontSize);
		FixedWidthFont = new Font(font_defaultfixedwidth, DefaultFontSize);
		BoldFont = new Font(DefaultFont, FontStyle.Bold);
	}

	public static float DefaultFontSize = 8.5f;

	public static Font DefaultFont, FixedWidthFont, BoldFont;

	/// <summary>
	/// Covers the current thread and the defaults for threads created later; each slot is assigned
	/// only when its culture name differs from the configured name.
	/// </summary>
	public static void HandleCurrentCultureCore()
	{
		if (Thread.CurrentThread.CurrentUICulture?.Name != Configuration.culture_name)
			Thread.CurrentThread.CurrentUICulture = Configuration.culture;

		if (Thread.CurrentThread.CurrentCulture?.Name != Configuration.culture_name)
			Thread.CurrentThread.CurrentCulture = Configuration.culture;

		if (CultureInfo.DefaultThreadCurrentCulture?.Name != Configuration.culture_name)
			CultureInfo.DefaultThreadCurrentCulture = Configuration.culture;

		if (CultureInfo.DefaultThreadCurrentUICulture?.Name != Configuration.culture_name)
			CultureInfo.DefaultThreadCurrentUICulture = Configuration.culture;
	}
}
