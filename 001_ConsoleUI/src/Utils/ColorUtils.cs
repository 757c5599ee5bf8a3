/*
 * String extensions that wrap text in Spectre.Console markup style tags. ConsoleColor overloads
 * cast to Spectre Color and convert to markup names. They end in the string overload of
 * AnsiColorBase, which escapes the text and delegates wrapping to MarkupUtils.BaseWrapCore. Style
 * words such as bold and underline follow the same path as colors.
 */
using System;
using Spectre.Console;

#pragma warning disable S1133

namespace ConsoleUI.Utils
{
    // ReSharper disable once InconsistentNaming
    public static class ColorUtils
    {
        public static string Red(this string text) => text.AnsiColor(ConsoleColor.Red);
        public static string DarkGreen(this string text) => text.AnsiColor(ConsoleColor.DarkGreen);
        public static string Cyan(this string text) => text.AnsiColor(ConsoleColor.Cyan);
        public static string Blue(this string text) => text.AnsiColor(ConsoleColor.Blue);
        public static string Yellow(this string text) => text.AnsiColor(ConsoleColor.Yellow);
        public static string Gray(this string text) => text.AnsiColor(ConsoleColor.Gray);
        public static string Green(this string text) => text.AnsiColor(ConsoleColor.Green);
        
        internal static string AnsiColor(this string text, ConsoleColor color, ConsoleColor? back = null)
            => text.AnsiColorBase(color, back);

        public static string AnsiBold(this string text) => text.AnsiColor("bold");
        
        public static string AnsiUnderline(this string text, char? usechar = null)
        {
            // With a char, the underline is drawn as a second line of that char: "abc" with '='
            // becomes "abc", a newline, then "===". Without a char, Spectre's underline style is
            // applied.
            return (usechar is { } uc)
                ? text?.WithUnderLine(usechar: uc)
                : text.AnsiColor("underline");
            
        }

        public static string AnsiColorBase(this string text, ConsoleColor color, ConsoleColor? back = null)
            => text.AnsiColor((Color)color, (Color?)back);

        public static string AnsiColor(this string text, Color color, Color? back = null)
            => text.AnsiColorBase(color.ToMarkup(), back?.ToMarkup());

        /// <summary>
        /// Both colors of the pair are always written, so the tag always names a background.
        /// </summary>
        public static string AnsiColor(this string text, Colors.ConsoleColorPair color)
            => text.AnsiColor((Color)color.Foreground, (Color)color.Background);

        /// <summary>
        /// When colors is null, the text keeps the default colour.
        /// </summary>
        public static string AnsiColor(this string text, (ConsoleColor color, ConsoleColor? back)? colors = null)
            => colors is { } c ? text.AnsiColorBase(c.color, c.back) : text.AnsiColorBase("default");

        internal static string AnsiColor(this string text, string color, string backcolor = null, bool wrapinpanel = false)
            => text.AnsiColorBase(color, backcolor);

        // ReSharper disable once InconsistentNaming
        public static string AnsiColorBase(this string text,
                                string color
            , string backcolor = null,
                        bool wrapinpanel = false)
        {
            // Example: color "red" with backcolor "black" gives the tag "red on black", and text
            // "a" becomes "[red on black]a[/]". Without a backcolor the tag is just "red".
            string colortag = color + (backcolor is { } ? $" on {backcolor}" : "");
            return MarkupUtils.BaseWrapCore(text.EnsureMarkupBase(true), null, (colortag, null));
        }

        public static string AnsiLink(string url, string caption)
        {
            // new Uri normalizes the address and throws for a string that is not an absolute URI.
            // With a null caption, the address becomes the caption and the tag is a bare "link",
            // which Spectre renders using the text as the target.
            url = new Uri(url).AbsoluteUri;
            if (caption is null)
                (caption, url) = (url, null);
            caption = caption.EscapeMarkup();
            return MarkupUtils.BaseWrapCore(caption, null,
                                 ("link", url)
                                 );
        }

    }
}
