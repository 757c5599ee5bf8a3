/*
 * Resolves five console colours (normal, emphasis, error, input, guides), either from a theme's
 * style set or directly from the caller. When the theme leaves a style unset, a fixed fallback
 * colour is used instead. Default reads the configured console theme on each access and uses
 * NordicMinimal when no console output is configured.
 */
using Spectre.Console;
using tornevo;
using tornevo.Core.Output.Components;
using System;

namespace Tlk.API.Console
{
	public class ThemeColors
	{
		public ThemeColors(StyleTheme theme) : this(AnsiComponentsUtils.AllThemes[theme])
		{
		}

		public ThemeColors(IAnsiConsoleStyles themeStyles)
		{
			// Only Error and Guides fall back to a specific colour (Red, Grey50); the other three
			// fall back to the terminal's default colour.
			this.Normal = Pick(themeStyles.InputPromptStyle, Color.Default);
			this.Emphasis = Pick(themeStyles.LabelPromptStyle, Color.Default);
			this.Error = Pick(themeStyles.ErrorStyle, Color.Red);
			this.Input = Pick(themeStyles.ChoicesStyle, Color.Default);
			this.Guides = Pick(themeStyles.LabelSeparatorStyle, Color.Grey50);
		}

		// Spectre.Console's Style is a struct now: an unset style is default(Style).
		private static Color Pick(Style style, Color fallback)
			=> style.Equals(default(Style)) ? fallback : style.Foreground;

		public ThemeColors(Color normal, Color emphasis, Color error, Color input, Color guides)
		{
			Normal = normal;
			Emphasis = emphasis;
			Error = error;
			Input = input;
			Guides = guides;
		}

		public Color Normal { get; }

		public Color Emphasis { get; set; }

		public Color Error { get; set; }

		public Color Input { get; set; }

		public Color Guides { get; }

		/// <summary>
		/// A new instance is built on every read, so changing Emphasis, Error or Input on one
		/// result does not affect the next.
		/// </summary>
		public static ThemeColors Default => new ThemeColors(tornevo.Core.Configuration.ConsoleOut?.Theme ?? StyleTheme.NordicMinimal);
	}
}
