/*
 * Extension methods that turn strings into colored markup, titles, rules, paths, links and JSON
 * renderables, and that write or capture renderables through the Spectre.Console AnsiConsole. Most
 * helpers read the shared Out writer from Configuration.ConsoleOut to decide whether markup or
 * hyperlinks are produced, and return plain text when they are not. Write sends a renderable to
 * AnsiConsole and then passes it through ExportText, which copies it into Out's text buffer.
 * ExportTextWithAlterConsole instead records the renderable on an alternate screen and returns
 * that recording.
 */
using ConsoleUI;
using ConsoleUI.Colors;
using ConsoleUI.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.Output.Components;
using Spectre.Console;
using Spectre.Console.Rendering;
using Tlk.API.Console;
using Rule = Spectre.Console.Rule;

namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    public static class AnsiConsoleExt
    {
        static AnsiConsoleOut Out => Configuration.ConsoleOut;
        public static string AnsiColor(this string text, string color, string backcolor = null, bool wrapinpanel = false)
        {
            // A missing Out counts as markup not permitted, so the text comes back unchanged.
            if (Out?.MarkupPermitted != true) return text;

            return ColorUtils.AnsiColorBase(text, color, backcolor, wrapinpanel);
        }

        /// <summary>
        /// The ConsoleColor values are converted to Spectre colors by explicit cast, and no markup
        /// check is made here.
        /// </summary>
        public static string AnsiColor(this string text, ConsoleColor color, ConsoleColor? back = null) => ColorUtils.AnsiColor(text, (Spectre.Console.Color)color, back);

        public static string EnsureMarkup(this string text, bool escapeCurlyBrackets = true)
        {
            if (Out.MarkupPermitted) return MarkupUtils.EnsureMarkupBase(text, escapeCurlyBrackets);
            return text;
        }
        public static string[] EnsureMarkup(this string[] text) => MarkupUtils.EnsureMarkupBase(text);
        public static string AnsiColor(this string text, DialogType dialogType)
        {
            // The dialog type picks a foreground and background pair from Out, which is then
            // applied as ANSI color.
            var (color, back) = Out.DialogTypeToColor(dialogType);
            return ColorUtils.AnsiColor(text, color, back);
        }

        public static void Write(this IRenderable renderable)
        {
            try
            {
                AnsiConsole.Write(renderable);
            }
            catch (Exception exc)
            {
                // A failed console write is logged as information and does not stop the
                // text-buffer copy below.
                Out.LogInfo(nameof(AnsiConsoleFormat) + ".Write.Exception", Log.Exc2String(exc), DialogType.Information);
            }
            try
            {
                // The exported text is discarded; this call only copies the renderable into Out's
                // text buffer, and any exception from it is ignored.
                renderable.ExportText();
            }
            catch (Exception) { }
        }

        public static IRenderable TextPathTheme(this string path, ThemeColors theme = null)
        {
            // Every part of the path gets the theme's Guides color, and the module-wide theme is
            // used when none is given.
            return path.TextPath(null, null, (theme ?? AnsiConsoleFormat.ThemeColors).Guides);
        }

        public static IRenderable TextPath(this string path, Spectre.Console.Color? all = null, Spectre.Console.Color? root = null, Spectre.Console.Color? Separator = null, Spectre.Console.Color? Stem = null, Spectre.Console.Color? Leaf = null)
        {
            var tp = new TextPath(path);
            // Each part uses its own color if given and otherwise falls back to all; for example,
            // all=Red with Leaf=Blue colors root, separator and stem red and the leaf blue. A part
            // is left unstyled when both are null.
            if (all != null || root != null) tp.RootColor(root ?? all.Value);
            if (all != null || Separator != null) tp.SeparatorColor(Separator ?? all.Value);
            if (all != null || Stem != null) tp.StemColor(Stem ?? all.Value);
            if (all != null || Leaf != null) tp.LeafColor(Leaf ?? all.Value);
            return tp;
        }

        public static IRenderable RuleTitle(this string text, BoxBorder border = null, IAnsiConsoleStyles styles = null,
            Spectre.Console.Justify? align = Spectre.Console.Justify.Left)
        {
            if (styles == null) styles = Out.Styles;
            // With no styles and no TitleStyle, the rule line falls back to gray.
            var titleStyle = (styles?.TitleStyle) ?? new Spectre.Console.Style((Spectre.Console.Color)ConsoleColor.Gray);
            // A null align becomes the default Justify value.
            var rule = new Rule(text.AnsiStyle(styles, true)).RuleStyle(titleStyle).Justify(align ?? default);
            if (border != null) rule.Border(border);
            return rule;
        }

        public static IRenderable SimpleTitle(this string title, int? horizontalPadding = 5)
        {
            var plainText = title.DecorateSimpleTitle();
            IRenderable markup = null;
            markup = new Markup(plainText);
            // A null or non-positive padding returns the bare markup; otherwise the padding goes
            // on left and right only, with none above or below.
            if (horizontalPadding > 0) markup = new Padder(markup, new Padding(horizontalPadding.Value, 0));
            return markup;
        }

        public static string DecorateSimpleTitle(this string title)
        {
            return new[] { ColorUtils.AnsiBold(" ["), title.AnsiStyle(x => x.TitleStyle, true), ColorUtils.AnsiBold("] ") }.ToText(" ");
        }

        public static IRenderable Title(this string text, ThemeColors theme = null, System.ConsoleColor textcolor = ConsoleColor.Yellow, System.ConsoleColor rulercolor = ConsoleColor.Gray)
        {
            // A theme overrides the text color with its Emphasis color, while the ruler color is
            // kept.
            if (theme != null) textcolor = (System.ConsoleColor)theme.Emphasis;
            var rule = new Rule(text.AnsiColor(textcolor)).RuleStyle(new Spectre.Console.Style((Spectre.Console.Color)rulercolor)).LeftJustified();
            return rule;
        }

        public static string AnsiLink(this string url, string caption = null)
        {
            // Outside an interactive console the raw url is returned and the caption is dropped.
            if (!Out.IsInteractive) return url;
            return ColorUtils.AnsiLink(url, caption);
        }

        public static void AnsiJSON(this string text, string header = null, bool wrapinpanel = false) => Out.ConsoleOut_Write(text.AnsiJSONCore(header, wrapinpanel));

        public static IRenderable AnsiJSONCore(this string text, string header = null, bool wrapinpanel = false)
        {
            IRenderable renderable = null;
            var markup = new Spectre.Console.Json.JsonText(text);
            // A panel is built only when one is asked for and markup is permitted; otherwise the
            // bare JsonText is returned.
            if (wrapinpanel && Out.MarkupPermitted)
            {
                var panel = new Panel(markup).Collapse().SquareBorder().BorderColor(Spectre.Console.Color.Grey);
                if (header != null) panel.Header(header);
                renderable = panel;
            }
            else
            {
                renderable = markup;
            }
            return renderable;
        }

        /// <summary>
        /// Renders the renderable on an alternate screen with a fresh recorder and returns the recorded text.
        /// </summary>
        public static string ExportTextWithAlterConsole(this IRenderable renderable)
        {
            var result = "";
            AnsiConsole.AlternateScreen(() =>
            {
                var recorder = AnsiConsole.Console as Recorder;
                // When the active console is already a Recorder, the private recorder field is
                // cleared by reflection before Record is called again.
                if (recorder != null) tornevo.Core.API.Utils.Reflection.ReflectionUtils.SetPrivateStatic(typeof(AnsiConsole), "_recorder", null);
                AnsiConsole.Record();
                // This goes through the Write extension above, so the renderable is also copied
                // into Out's text buffer.
                renderable.Write();
                result = AnsiConsole.ExportText();
            });
            return result;
        }

        public static string ExportText(this IRenderable renderable, bool? resetMarkup = null)
        {
            try
            {
                // By default the console is reset when markup is not permitted or the console is
                // not interactive; an interactive console with markup permitted is not reset.
                if (resetMarkup == null) resetMarkup = !Out.MarkupPermitted || !Out.IsInteractive;
                if (resetMarkup.Value) AnsiConsole.Reset();
                // The text buffer must be set before writing and stopped to collect the result
                // before it is unset. On any exception the error is logged and an empty string is
                // returned.
                Out.Set(OutWriterEnum.TextBuffer);
                Out.ConsoleTextBuffer.Write(renderable);
                var result = Out.StopTextBuffer();
                Out.Unset(OutWriterEnum.TextBuffer);
                return result;
            }
            catch (Exception e)
            {
                Log.Exc(e);
            }
            return "";
        }

        public static ConsoleColorPair DefaultColors = new ConsoleColorPair(System.ConsoleColor.White, System.ConsoleColor.Black);
        /// <summary>
        /// The inverse is computed once, from the starting value of DefaultColors, so reassigning
        /// DefaultColors later does not change it.
        /// </summary>
        public static ConsoleColorPair InvertedDefaultColors = DefaultColors.GetInverse();
        public static class MyStaticClass
        {
            static string _privateField = "initial value";
            static int _privateCounter { get; set; } = 0;
            static readonly string _readonlyConfig = "config";

            public static void DoSomething()
            {
                _privateCounter++;
                System.Console.WriteLine($"Field: {_privateField}, Counter: {_privateCounter}");
            }

            public static string GetFieldValue() => _privateField;
        }

    }
}
