/*
 * Turns text into Spectre.Console markup wrapped in a theme's styles, and defines the style themes
 * themselves. Every AnsiStyle overload ends in the one taking a Style, which puts the text between
 * an opening style tag and a closing [/]. The expression-based overloads first resolve a Style
 * property from a theme object, defaulting to the styles of the current console output in
 * Configuration. AnsiConsoleStylesBase holds the shared style properties and default texts,
 * assembles prompt labels part by part, and carries two interactive demo routines that preview the
 * themes. Each theme class below only assigns property values in its own constructor, after the
 * base constructor has set the defaults.
 */
#nullable enable
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using System.Linq.Expressions;
using Table = Spectre.Console.Table;
using Rule = Spectre.Console.Rule;


namespace tornevo.Core.Output.Components
{
	/// <summary>
	/// Static so the AnsiStyle methods can be string extension methods, which C# only allows in a
	/// static non-generic class; the nested types are reached as PromptStyles.X.
	/// </summary>
	public static class PromptStyles
	{
		/// <summary>
		/// Tags the segments that PromptMarkup returns; the order of that list, not the declaration
		/// order here, decides where a segment appears in the label.
		/// </summary>
		public enum PromptParts
		{
			LabelPrefix,
			Label,
			OptionalText,
			LabelSeparator,
			RequiredText,
			Input
		}

		/// <summary>
		/// Shortcut that always applies the theme's LabelPromptStyle; the call resolves to the
		/// Style? overload, so empty text comes back unchanged.
		/// </summary>
		public static string AnsiStyle(this string text, IAnsiConsoleStyles themeStyles, bool ensureEscape = true)
		{
			return AnsiStyle(text, themeStyles.LabelPromptStyle, ensureEscape);
		}
		/// <summary>
		/// Re-read from Configuration on every access, so replacing the console output there
		/// changes which styles Styles and the demo routines use.
		/// </summary>
		static AnsiConsoleOut Out => Configuration.ConsoleOut;
		/// <summary>
		/// Default theme for the expression overloads when no styles object is passed.
		/// </summary>
		public static IAnsiConsoleStyles Styles => Out.Styles;

		/// <summary>
		/// Lets callers name a style by property, e.g. s =&gt; s.ErrorStyle, and resolve it against
		/// a chosen theme or the current one; the empty check runs first, so empty text causes no
		/// lookup.
		/// </summary>
		public static string AnsiStyle(this string text, Expression<Func<IAnsiConsoleStyles, Style>> styleExpr, bool ensureEscape = true, IAnsiConsoleStyles? styles = null)
		{
			if (text.IsEmpty()) return text;
			var style = GetAnsiStyle(styleExpr, styles);
			return text.AnsiStyle(style, ensureEscape);
		}
		/// <summary>
		/// Resolves the property picked by the lambda on the given styles through the GetProperty
		/// reflection helper and returns its value; with styles null the current console output's
		/// styles are used, so the result follows whatever theme is active at call time.
		/// </summary>
		public static Style GetAnsiStyle(Expression<Func<IAnsiConsoleStyles, Style>> styleExpr, IAnsiConsoleStyles? styles = null)
		{
			styles ??= Styles;
			var (propName, style) = styles.GetProperty(styleExpr);
			return style;
		}


		/// <summary>
		/// Builds three pieces, opening tag, text and closing tag, and joins them with no
		/// separator. With a style, "Hi" becomes "[" plus the style's markup plus "]Hi[/]"; with
		/// style null both tag slots hold null instead of tags. ensureEscape routes the text
		/// through EnsureMarkup first; pass false when the text already holds markup tags that must
		/// stay live.
		/// </summary>
		public static string AnsiStyle(this string text, Style? style, bool ensureEscape = true)
		{
			if (text.IsEmpty()) return text;
			return new string?[] {
					style == null?null:$"[{style.Value.ToMarkup()}]",
					ensureEscape?text.EnsureMarkup():text,
					style==null?null:"[/]" }.ToText(separator: "");
		}
		/// <summary>
		/// Holds every style and text a theme exposes. Subclass constructors run after this one, so
		/// anything a theme sets overrides the defaults here and anything it leaves alone keeps
		/// them.
		/// </summary>
		public abstract class AnsiConsoleStylesBase : IAnsiConsoleStyles
		{
			/// <summary>
			/// Defaults shared by all themes. No theme in this file reassigns OptionalStyle,
			/// OptionalText, LabelSeparator or RequiredText, so these values are what every theme
			/// shows; DisabledStyle and LabelSeparatorStyle are replaced by some themes.
			/// </summary>
			protected AnsiConsoleStylesBase()
			{
				OptionalStyle = new Style(foreground: Color.White, background: null, decoration: Decoration.Bold);


				// Escaped because the text contains square brackets, which Spectre.Console would
				// otherwise read as a style tag rather than print.
				OptionalText = "[optional]".EscapeMarkup();
				LabelSeparator = ">".EscapeMarkup();
				LabelSeparatorStyle = new Style(foreground: Color.Grey50, background: null, decoration: null);

				// "(*)" contains no square brackets, so escaping leaves it unchanged.
				RequiredText = "(*)".EscapeMarkup();
				DisabledStyle = new Style(foreground: Color.Grey50, background: null, decoration: null);
			}
			public Style DisabledStyle { get; set; }

			public Style InputPromptStyle { get; set; }
			public string LabelSeparator { get; set; }
			public Style LabelSeparatorStyle { get; set; }
			public string RequiredText { get; set; }
			public Style LabelPromptStyle { get; set; }
			public Style ChoicesStyle { get; set; }
			public Style DefaultValueStyle { get; set; }
			public Style HighlightStyle { get; set; }
			public Style RequiredPromptStyle { get; set; }
			public Style ErrorStyle { get; set; }
			public Style SuccessStyle { get; set; }
			/// <summary>
			/// Spectre markup, not plain text: the demo passes it straight to InstructionsText, so
			/// its colour tags must be well formed.
			/// </summary>
			public string MultiSelectionInstructions { get; set; }
			/// <summary>
			/// Number of choices visible at once in the demo's selection and multi-selection
			/// prompts.
			/// </summary>
			public int DefaultPageSize { get; set; }
			public Style TableTitleStyle { get; set; }
			public Style TableHeaderStyle { get; set; }
			public Style TitleStyle { get; set; }
			public Style OptionalStyle { get; set; }
			public string OptionalText { get; set; }

			/// <summary>
			/// Renders the segments from PromptMarkup into one string, joined by single spaces in
			/// list order.
			/// </summary>
			public string GetPromptLabel(ControlInfo? info, string? inputValue = null)
			{
				var parts = PromptMarkup(info, inputValue);
				return parts.Select(p => p.Text).ToText(separator: " ");
			}

			/// <summary>
			/// Evaluated on each access, so changing OptionalText or OptionalStyle later still
			/// affects new labels.
			/// </summary>
			string OptionalPart => AnsiStyle(OptionalText, OptionalStyle);

			/// <summary>
			/// Builds the label as tagged segments in the order prefix, optional marker, label,
			/// required marker, input. info.optional picks the marker: true adds the optional text,
			/// false adds RequiredText in RequiredPromptStyle, and with info null neither
			/// comparison holds, so both marker slots are null. Example: label "Name", optional
			/// false, input "Bob" gives the label in LabelPromptStyle, then "(*)" in
			/// RequiredPromptStyle, then "Bob" in InputPromptStyle. The prefix gets no style.
			/// </summary>
			public List<(PromptParts Part, string? Text)> PromptMarkup(ControlInfo? info, string? inputValue = null)
			{
				var parts = new List<(PromptParts Part, string? Text)>
				{
					(PromptParts.LabelPrefix, AnsiStyle(info?.labelPrefix!, (Style?)null))
				};
				parts.Add((PromptParts.OptionalText, info?.optional == true ? OptionalPart : null));
				parts.Add((PromptParts.Label, AnsiStyle(info?.label!, LabelPromptStyle)));
				parts.Add((PromptParts.RequiredText, info?.optional == false ? AnsiStyle(RequiredText, RequiredPromptStyle) : null));
				parts.Add((PromptParts.Input, AnsiStyle(inputValue!, InputPromptStyle)));
				return parts;
			}

			/// <summary>
			/// Interactive tour of one theme: a rule headed by the theme name, then eight numbered
			/// sections showing prompts, a table, a progress bar, a panel, rules and a
			/// multi-selection, all styled from that theme's properties. The prompts wait for the
			/// user's answer, so this needs an interactive console.
			/// </summary>
			public static async Task TestAnsiConsoleControls(StyleTheme? theme = null)
			{
				// With no theme given, the console output's current theme is used; the cast below
				// relies on theme being set after this line.
				theme ??= Out.Theme;
				// Every style below comes from this theme object, passed explicitly, not from the
				// global Styles.
				var themeStyle = AnsiComponentsUtils.AllThemes[(StyleTheme)theme!];

				// Create a rule to separate themes
				var rule = new Rule($"Testing Theme: {theme}")
				{
					Style = themeStyle.TitleStyle,
					Justification = Justify.Center
				};
				AnsiConsole.Write(rule);
				AnsiConsole.WriteLine();

				// 1. Test Text Input with Input Style
				var successStyle = GetAnsiStyle((s) => s.SuccessStyle, themeStyle);

				string consoleTitle = "1. Text Input Examples:";
				var titleStyle = GetAnsiStyle((s) => s.TitleStyle, themeStyle);


				// The section title is printed twice: once through Spectre directly and once
				// through the console output's own writer, in the same style.
				AnsiConsole.MarkupLine(consoleTitle.AnsiStyle(titleStyle));
				Out.ConsoleOut_WriteLine(consoleTitle, titleStyle);

				var style = themeStyle.InputPromptStyle;
				var prompt = "Enter your name:";

				var labelPromptStyle = GetAnsiStyle(t => t.LabelPromptStyle, themeStyle);
				var errorStyle = GetAnsiStyle(t => t.ErrorStyle, themeStyle);
				// Label and validation message are pre-styled markup strings, while the typed
				// input gets InputPromptStyle through PromptStyle; AllowEmpty lets an empty answer
				// through.
				var textPrompt = new TextPrompt<string>(prompt.AnsiStyle(labelPromptStyle))
					.PromptStyle(style)
					.AllowEmpty()
					.ValidationErrorMessage("Please enter a valid name".AnsiStyle(errorStyle));

				var name = AnsiConsole.Prompt(textPrompt);
				// After the Spectre prompt, the same question is asked through the console
				// output's input box.
				await Out.ShowInputBox("Enter your name:", "Title");

				textPrompt = new TextPrompt<string>(prompt);
				textPrompt.ConfigureRender();


				// 2. Test Selection Prompt with Highlight Style
				consoleTitle = "2. Selection Prompt:";
				AnsiConsole.MarkupLine(consoleTitle.AnsiStyle(titleStyle));
				Out.ConsoleOut_WriteLine(consoleTitle, titleStyle);

				string titleSelect = "Choose your favorite color:";
				string[] choices = { "Red", "Blue", "Green", "Yellow", "Purple" };

				// Page size and highlight come from the theme; every theme here pages at least 8
				// choices, so all five colours fit on one page.
				var selection = AnsiConsole.Prompt(
					new SelectionPrompt<string>()
						.Title(titleSelect.AnsiStyle(labelPromptStyle))
						.PageSize(themeStyle.DefaultPageSize)
						.HighlightStyle(themeStyle.HighlightStyle)
						.AddChoices(choices));

				AnsiConsole.MarkupLine($"You chose: {selection}".AnsiStyle(successStyle));
				AnsiConsole.WriteLine();

				// The console output's lookup is shown with the same five choices, converted by
				// ToCodeCaptionPairs.
				Out.ShowLookup(titleSelect, choices.ToCodeCaptionPairs(), "Title", choices.Last(), LookupViewType.List, OutChoices.OK, new[] { "1", "2" }, null);

				// 3. Test Confirmation Prompt with Default Value Style
				consoleTitle = "3. Confirmation Prompt:";
				AnsiConsole.MarkupLine(consoleTitle.AnsiStyle(titleStyle));

				var confirmation = "Do you want to continue?";
				var confirmationLabelStyle = GetAnsiStyle((s) => s.LabelPromptStyle, themeStyle);

				// Spectre's confirmation prompt takes DefaultValueStyle and ChoicesStyle directly;
				// only the label and the invalid-choice message are turned into markup here.
				var confirmationPrompt = new ConfirmationPrompt(confirmation.AnsiStyle(confirmationLabelStyle))
				{
					DefaultValueStyle = themeStyle.DefaultValueStyle,
					ChoicesStyle = themeStyle.ChoicesStyle,
					InvalidChoiceMessage = "Please select Y or N".AnsiStyle((s) => s.ErrorStyle, styles: themeStyle)
				};

				var decision = AnsiConsole.Prompt(confirmationPrompt);
				AnsiConsole.MarkupLine($"Decision: {(decision ? "Yes" : "No")}".AnsiStyle((s) => s.SuccessStyle, styles: themeStyle));
				AnsiConsole.WriteLine();

				// Same question again through the console output, with Yes/No choices.
				Out.ShowQuestion(confirmation, OutChoices.YesNo, "Title");

				// 4. Table with multiple styles
				AnsiConsole.MarkupLine(
						"4. Styled Table:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle));



				// Title, headers and status cells are markup styled from the theme; ID and Name
				// cells stay plain text.
				var table = new Table()
				{
					Title = new TableTitle("Sample Data".AnsiStyle((s) => s.TableTitleStyle, styles: themeStyle))
				};

				table.AddColumn(new TableColumn("ID".AnsiStyle((s) => s.TableHeaderStyle, styles: themeStyle)));
				table.AddColumn(new TableColumn("Name".AnsiStyle((s) => s.TableHeaderStyle, styles: themeStyle)));
				table.AddColumn(new TableColumn("Status".AnsiStyle((s) => s.TableHeaderStyle, styles: themeStyle)));

				// Each status word gets its own style: success for Active, default value for
				// Pending, error for Error.
				table.AddRow("1", "John Doe", "Active".AnsiStyle((s) => s.SuccessStyle, styles: themeStyle));
				table.AddRow("2", "Jane Smith", "Pending".AnsiStyle((s) => s.DefaultValueStyle, styles: themeStyle));
				table.AddRow("3", "Bob Wilson", "Error".AnsiStyle((s) => s.ErrorStyle, styles: themeStyle));

				AnsiConsole.Write(table);
				AnsiConsole.WriteLine();

				// 5. Progress Bar with Success Style
				AnsiConsole.MarkupLine(
						"5. Progress Example:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle));

				// Columns show, left to right, the task label, the bar, the percentage and a
				// spinner.
				var progress = AnsiConsole.Progress();
				progress.Columns(
					new TaskDescriptionColumn(),
					new ProgressBarColumn(),
					new PercentageColumn(),
					new SpinnerColumn());

				progress.Start(ctx =>
				{
					var task = ctx.AddTask(
						"Processing data".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle),
						maxValue: 100);

					// Steps of 1.5 against a maximum of 100 need 67 increments (66 reach 99), so
					// with the 50 ms sleep the bar runs for about 3.35 seconds; Thread.Sleep
					// blocks the calling thread meanwhile.
					while (!task.IsFinished)
					{
						task.Increment(1.5);
						Thread.Sleep(50);
					}
				});
				AnsiConsole.WriteLine();

				// 6. Panel Example
				AnsiConsole.MarkupLine(
						"6. Styled Panel:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle));

				var panelContent =
					"This is a sample panel with custom styling.\n" +
					$"Theme: {theme}\n" +
					"Demonstrating proper use of Spectre.Console.";

				// The whole three-line text is one markup string in InputPromptStyle; the \n
				// breaks stay line breaks inside the panel.
				var panel = new Panel(
					panelContent.AnsiStyle((s) => s.InputPromptStyle, styles: themeStyle));
				panel.Header = new PanelHeader(
					"Information Panel".AnsiStyle((s) => s.TableTitleStyle, styles: themeStyle));
				panel.Border = BoxBorder.Rounded;
				// The panel border reuses TitleStyle, the same style as the rules.
				panel.BorderStyle = themeStyle.TitleStyle;

				AnsiConsole.Write(panel);
				AnsiConsole.WriteLine();

				// 7. Rule with Different Styles
				AnsiConsole.MarkupLine(
						"7. Horizontal Rules:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle));

				// Left aligned rule
				var leftRule = new Rule(
					"Left Aligned".AnsiStyle((s) => s.TableTitleStyle, styles: themeStyle))
				{
					Style = themeStyle.TitleStyle,
					Justification = Justify.Left
				};
				AnsiConsole.Write(leftRule);

				// Center aligned rule
				var centerRule = new Rule(
					"Center Aligned".AnsiStyle((s) => s.TableTitleStyle, styles: themeStyle))
				{
					Style = themeStyle.TitleStyle,
					Justification = Justify.Center
				};
				AnsiConsole.Write(centerRule);

				// Right aligned rule
				var rightRule = new Rule(
					"Right Aligned".AnsiStyle((s) => s.TableTitleStyle, styles: themeStyle))
				{
					Style = themeStyle.TitleStyle,
					Justification = Justify.Right
				};
				AnsiConsole.Write(rightRule);
				AnsiConsole.WriteLine();

				// 8. Multi-selection Example
				AnsiConsole.MarkupLine(
						"8. Multi-Selection:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle));

				// Instructions come from the theme as live markup; the prompt returns the chosen
				// items once the user accepts.
				var multiSelection = new MultiSelectionPrompt<string>()
					.Title("Select multiple items:".AnsiStyle((s) => s.LabelPromptStyle, styles: themeStyle))
					.PageSize(themeStyle.DefaultPageSize)
					.HighlightStyle(themeStyle.HighlightStyle)
					.InstructionsText(themeStyle.MultiSelectionInstructions)
					.AddChoices(new[] { "Option 1", "Option 2", "Option 3", "Option 4" });

				var selectedItems = AnsiConsole.Prompt(multiSelection);
				// The selected values are joined with commas and the whole line passes through
				// AnsiStyle, so they go through the same EnsureMarkup step as other text before
				// SuccessStyle wraps them.
				AnsiConsole.MarkupLine(
					$"Selected: {string.Join(", ", selectedItems)}".AnsiStyle((s) => s.SuccessStyle, styles: themeStyle));



				// Final rule to conclude theme test
				var finalRule = new Rule("Test Complete")
				{
					Style = themeStyle.TitleStyle,
					Justification = Justify.Center
				};
				AnsiConsole.Write(finalRule);
			}



			/// <summary>
			/// Previews the themes: for each theme it collects its Style properties, each name
			/// rendered in its own style, prints the themes side by side, and then runs the
			/// interactive tour for every theme or only for the one passed in.
			/// </summary>
			public static void TestThemes(StyleTheme? theme = null)
			{
				var dictRows = new Dictionary<StyleTheme, List<String>>();



				// Skip(1) leaves out the first value EnumGetValues returns, so that value gets no
				// column and no tour.
				foreach (var onetheme in EnumUtils.EnumGetValues<StyleTheme>().Skip(1))
				{

					var themeStyleObj = AnsiComponentsUtils.AllThemes[onetheme];
					// Collects the theme's properties of type Style as name/value pairs via
					// reflection.
					var themeStyles = themeStyleObj.GetAllPropertiesInfo(typeof(Style));
					var texts = new List<String>();
					foreach (var (key, value) in themeStyles)
					{
						// Each property name is written in the style it names, so the list doubles
						// as a colour sample.
						texts.Add(((key as string).AnsiStyle((Style)value)));

					}
					dictRows.Add(onetheme, texts);
				}


				// With no themes collected there is nothing to show, and the tour loop at the end
				// is skipped as well.
				if (dictRows.Count == 0) return;
				var combinedTable = new Table();

				var maxCols = 14;
				var rowHeaders = Enumerable.Range(0, maxCols + 1).Select(x => " # ").ToArray();
				foreach (var onetheme in dictRows)
				{
					var rows = SplitIntoRows(onetheme.Value, maxCols, true).SelectWithIndex().Select(row =>
						new[] {
							row.index == 0?onetheme.Key.ToString():""
							}.Concat(row.item.Select(x => x ?? "").Select(x => 
							row.index == 0? x.RemoveMarkup(): x)).ToArray());

					if (combinedTable.Columns.Count == 0)
						combinedTable.AddColumns(rowHeaders);

					foreach (var row in rows)
						combinedTable.AddRow(row);

					combinedTable.AddEmptyRow();

				}
				// One column per theme, headed by the theme name, with a single row whose cells
				// are one panel per theme.
				var combinedTable2 = new Table();
				var themeInfoTableHeaders = dictRows.Keys.Select(x => x.ToString()).ToArray();
				var themeTables = new List<Panel>();
				foreach (var item in dictRows)
				{
					// Inner table for one theme: no border and no header, separators between rows,
					// one row per styled property name.
					Table onethemeTable =

						 new Table().Border(TableBorder.None).HideHeaders().ShowRowSeparators();
					onethemeTable.AddColumn(item.Key.ToString());
					item.Value.ForEach(x => onethemeTable.AddRow(x));

					// The inner table goes into a borderless panel that becomes this theme's cell
					// in the outer row.
					themeTables.Add(new Panel(onethemeTable).Border(BoxBorder.None));

				}
				combinedTable2.AddColumns(themeInfoTableHeaders);

				// Cells follow dictRows order, which matches the header order taken from
				// dictRows.Keys, so each panel sits under its own theme name.
				combinedTable2.AddRow(themeTables.ToArray());

				combinedTable2.Write();

				foreach (var onetheme in EnumUtils.EnumGetValues<StyleTheme>().Skip(1))
				{
					// A null theme runs every tour; otherwise all other themes are skipped.
					if (theme != null && theme != onetheme)
					{
						continue;
					}
					TestAnsiConsoleControls(onetheme);
				}





			}

			/// <summary>
			/// Cuts items into consecutive chunks of rowSize. Example: 17 items with rowSize 14
			/// give one row of 14 and one of 3; with padLastRow the second becomes 14 long, its
			/// last 11 slots holding default(T), which is null for strings. An empty list gives an
			/// empty result, and a rowSize of zero or less throws before any work.
			/// </summary>
			public static List<T[]> SplitIntoRows<T>(List<T> items, int rowSize, bool padLastRow = false)
			{
				if (rowSize <= 0)
					throw new ArgumentException("Row size must be greater than zero.", nameof(rowSize));

				var rows = new List<T[]>();
				for (int i = 0; i < items.Count; i += rowSize)
				{
					var row = items.Skip(i).Take(rowSize).ToArray();
					// Only the final chunk can be shorter than rowSize, so padding happens at most
					// once.
					if (padLastRow && row.Length < rowSize)
					{
						var padded = new T[rowSize];
						Array.Copy(row, padded, row.Length);
						rows.Add(padded);
					}
					else
					{
						rows.Add(row);
					}
				}
				return rows;
			}

		}
		#region AllAnsiConsoleStyles
		/// <summary>
		/// Dark theme with cyan labels and purple choices; keeps the base DisabledStyle,
		/// LabelSeparatorStyle and all default texts, and shows 12 choices per page.
		/// </summary>
		public class ModernDark : AnsiConsoleStylesBase
		{
			public ModernDark()
			{
				// Main prompt styles
				LabelPromptStyle = new Style(foreground: Color.Cyan1, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);

				// Selection prompt styles
				ChoicesStyle = new Style(foreground: Color.Purple_1);
				DefaultValueStyle = new Style(foreground: Color.Yellow1, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.Black, background: Color.Cyan3, decoration: Decoration.Bold);

				// Status styles
				RequiredPromptStyle = new Style(foreground: Color.Red1, decoration: Decoration.Bold);
				ErrorStyle = new Style(foreground: Color.Pink1, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.Green1, decoration: Decoration.Bold);

				// Table styles
				TableTitleStyle = new Style(foreground: Color.Cyan1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.Green1, decoration: Decoration.Bold);

				// Output styles
				TitleStyle = new Style(foreground: Color.Purple_1, decoration: Decoration.Dim);

				// Markup tags here stay live; the demo's multi-selection prompt uses this text
				// unescaped.
				MultiSelectionInstructions = "[grey54](Press [cyan1]<space>[/] to toggle, [cyan1]<enter>[/] to accept)[/]";


				// Optional: Set UI preferences
				DefaultPageSize = 12;
			}
		}

		/// <summary>
		/// Blue theme; keeps the base DisabledStyle and LabelSeparatorStyle and pages 10 choices at
		/// a time.
		/// </summary>
		public class OceanBlue : AnsiConsoleStylesBase
		{
			public OceanBlue()
			{
				LabelPromptStyle = new Style(foreground: Color.DeepSkyBlue1, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.SteelBlue1);

				DefaultValueStyle = new Style(foreground: Color.Aqua, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.White, background: Color.DodgerBlue3);
				ErrorStyle = new Style(foreground: Color.Salmon1, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.MediumSpringGreen, decoration: Decoration.Bold);

				TableTitleStyle = new Style(foreground: Color.DeepSkyBlue1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.MediumSpringGreen, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.SteelBlue1, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.Red, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[grey70](Press [deepskyblue1]<space>[/] to toggle, [deepskyblue1]<enter>[/] to accept)[/]";

				DefaultPageSize = 10;
			}
		}

		// Dark theme with warm, sunset colors
		public class Sunset : AnsiConsoleStylesBase
		{
			/// <summary>
			/// Keeps the base DisabledStyle and LabelSeparatorStyle; its highlight is black text on
			/// orange, and it pages 8 choices.
			/// </summary>
			public Sunset()
			{
				LabelPromptStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.Gold1);

				DefaultValueStyle = new Style(foreground: Color.Khaki1, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.Black, background: Color.Orange3);
				ErrorStyle = new Style(foreground: Color.Pink1, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.GreenYellow, decoration: Decoration.Bold);

				TableTitleStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.GreenYellow, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.Gold1, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.Red1, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[grey66](Press [orange1]<space>[/] to toggle, [orange1]<enter>[/] to accept)[/]";

				DefaultPageSize = 8;
			}

		}
		// Light theme inspired by Nordic design
		public class NordicMinimal : AnsiConsoleStylesBase
		{
			/// <summary>
			/// Unlike the first three themes, sets its own DisabledStyle; its input text is orange
			/// rather than white.
			/// </summary>
			public NordicMinimal()
			{
				LabelPromptStyle = new Style(foreground: Color.SteelBlue, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.SkyBlue2);

				DefaultValueStyle = new Style(foreground: Color.Plum3, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.Grey15, background: Color.SkyBlue1);
				ErrorStyle = new Style(foreground: Color.LightCoral, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.DarkSeaGreen2, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey46);

				TableTitleStyle = new Style(foreground: Color.SteelBlue, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.DarkSeaGreen2, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.SkyBlue2, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.Red, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[grey66](Press [steelblue]<space>[/] to toggle, [steelblue]<enter>[/] to accept)[/]";

				DefaultPageSize = 10;
			}
		}

		/// <summary>
		/// Bold on every style except ChoicesStyle and DisabledStyle, including TitleStyle, which
		/// the other themes dim.
		/// </summary>
		public class HighContrast : AnsiConsoleStylesBase
		{
			public HighContrast()
			{
				LabelPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.Yellow, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.Cyan1);

				DefaultValueStyle = new Style(foreground: Color.Magenta1, decoration: Decoration.Bold);
				HighlightStyle = new Style(foreground: Color.Black, background: Color.Grey85, decoration: Decoration.Bold);
				ErrorStyle = new Style(foreground: Color.Red1, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.Lime, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey50);

				TableTitleStyle = new Style(foreground: Color.White, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.Lime, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.Cyan1, decoration: Decoration.Bold);

				RequiredPromptStyle = new Style(foreground: Color.Red1, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[white](Press [yellow1]<space>[/] to toggle, [yellow1]<enter>[/] to accept)[/]";

				DefaultPageSize = 8;
			}
		}
		/// <summary>
		/// HotPink serves both ErrorStyle and RequiredPromptStyle, and LightGreen serves choices,
		/// success and table headers.
		/// </summary>
		public class TokyoNight : AnsiConsoleStylesBase
		{
			public TokyoNight()
			{
				LabelPromptStyle = new Style(foreground: Color.CornflowerBlue, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.LightGreen);

				DefaultValueStyle = new Style(foreground: Color.LightGoldenrod2, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.Grey11, background: Color.CornflowerBlue);
				ErrorStyle = new Style(foreground: Color.HotPink, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.LightGreen, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey42);

				TableTitleStyle = new Style(foreground: Color.CornflowerBlue, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.LightGreen, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.LightGoldenrod2, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.HotPink, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[grey70](Press [cornflowerblue]<space>[/] to toggle, [cornflowerblue]<enter>[/] to accept)[/]";
				DefaultPageSize = 12;
			}
		}

		/// <summary>
		/// Yellow4 serves choices, success and table headers, and IndianRed1 both errors and
		/// required markers.
		/// </summary>
		public class GruvboxWarm : AnsiConsoleStylesBase
		{
			public GruvboxWarm()
			{
				LabelPromptStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.Yellow4);

				DefaultValueStyle = new Style(foreground: Color.Gold1, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.Grey27, background: Color.Orange3);
				ErrorStyle = new Style(foreground: Color.IndianRed1, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.Yellow4, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey58);

				TableTitleStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.Yellow4, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.Gold1, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.IndianRed1, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[grey66](Press [orange1]<space>[/] to toggle, [orange1]<enter>[/] to accept)[/]";
				DefaultPageSize = 10;
			}
		}
		/// <summary>
		/// The only theme here that replaces LabelSeparatorStyle; its input text is blue instead of
		/// white.
		/// </summary>
		public class Orange : AnsiConsoleStylesBase
		{
			public Orange()
			{
				InputPromptStyle = new Style(foreground: Color.Blue, decoration: Decoration.Bold);
				LabelPromptStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold);
				ErrorStyle = new Style(foreground: Color.Red, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.Blue);
				LabelSeparatorStyle = new Style(foreground: Color.Red);

				DefaultValueStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.White, background: Color.Orange3, decoration: Decoration.Bold);

				SuccessStyle = new Style(foreground: Color.Lime, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey50);

				TableTitleStyle = new Style(foreground: Color.Orange1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.Blue, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.Red, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.Red, decoration: Decoration.Bold);

				MultiSelectionInstructions = "[red](Press [blue]<space>[/] to toggle, [blue]<enter>[/] to accept)[/]";
				DefaultPageSize = 10;
			}

		}
		// High-saturation colors with maximum visibility
		public class VibrantContrast : AnsiConsoleStylesBase
		{
			/// <summary>
			/// Red3 serves both errors and required markers; 12 choices per page.
			/// </summary>
			public VibrantContrast()
			{
				LabelPromptStyle = new Style(foreground: Color.OrangeRed1, decoration: Decoration.Bold);
				InputPromptStyle = new Style(foreground: Color.White, decoration: Decoration.Bold);
				ChoicesStyle = new Style(foreground: Color.DodgerBlue2);

				DefaultValueStyle = new Style(foreground: Color.DarkOrange, decoration: Decoration.Italic);
				HighlightStyle = new Style(foreground: Color.White, background: Color.Blue1, decoration: Decoration.Bold);
				ErrorStyle = new Style(foreground: Color.Red3, decoration: Decoration.Bold);
				SuccessStyle = new Style(foreground: Color.Green3, decoration: Decoration.Bold);
				DisabledStyle = new Style(foreground: Color.Grey62);

				TableTitleStyle = new Style(foreground: Color.OrangeRed1, decoration: Decoration.Bold | Decoration.Underline);
				TableHeaderStyle = new Style(foreground: Color.Green3, decoration: Decoration.Bold);

				TitleStyle = new Style(foreground: Color.DodgerBlue2, decoration: Decoration.Dim);

				RequiredPromptStyle = new Style(foreground: Color.Red3, decoration: Decoration.Bold);

				// Unlike the other themes, the two key names in the instructions use different
				// colours.
				MultiSelectionInstructions = "[grey66](Press [orangered1]<space>[/] to toggle, [dodgerblue2]<enter>[/] to accept)[/]";
				DefaultPageSize = 12;
			}
		}

		#endregion

	}
}
