/*
 * Sends the program's output through Spectre.Console: plain and styled text, renderables, dialogs,
 * key and list prompts, progress bars, status spinners and log lines. A flags value, OutWriter,
 * decides where each write goes: the live console, an in-memory text buffer, a plain-text writer,
 * a log store or an in-memory trace list. The Set, Unset and SetLogTo* methods switch between
 * these modes. Dialogs flow from ShowDialog through ToParts and PrintContent into
 * ConsoleOut_Write, while answers are read through Prompt and ConsoleOut_Prompt, which hand the
 * terminal over using a static stop/resume flag. RunOne and RunOneLong wrap work as tracked tasks
 * and log whether each one failed or completed.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using tornevo.APIFluent;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.API.Utils.Serialization;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using tornevo.Core.Output;
using tornevo.Core.Output.Components;
using tornevo.Core.Output.ConsoleEx;
using tornevo.Core.Output.ConsoleExTerminal;
using Spectre.Console;
using Spectre.Console.Rendering;
using Tlk.API.AI;
using Table = Spectre.Console.Table;

namespace tornevo.Core
{
	// https://spectreconsole.net/ | https://spectreconsole.net/live/progress

	public class AnsiConsoleOut : ConsoleOut, IExecutableContext
	{
		/// <summary>
		/// Holds the task tree for this output. RunOne and Status start tasks on it with a
		/// null-forgiving access, so it has to stay non-null after the constructor sets it.
		/// </summary>
		public ExecutableContext? ExecutableTasks { get; set; }

		/// <summary>
		/// A null flag reads as false, so nothing is asked to stop until
		/// RequestInteractiveComponent has raised the flag.
		/// </summary>
		public static bool ShouldStopComponent => _stopComponent ?? false;

		/// <summary>
		/// Acts only when a restart action is stored. It lowers the stop flag before invoking the
		/// action, then drops the action so a second call doesn't run it again.
		/// </summary>
		public static void ResumeComponent()
		{
			if (_restartComponentAction != null)
			{
				_stopComponent = false;
				_restartComponentAction?.Invoke();
				_restartComponentAction = null;
			}
		}

		/// <summary>
		/// Field initializers run before this body, so AnsiConsoleTextBuffer already exists when
		/// Set(DefaultConsole) calls Enable on it. ExecutableTasks is created last and receives
		/// this instance as its owner.
		/// </summary>
		public AnsiConsoleOut()
		{
			// Registers the code-page encodings so encodings beyond the built-in set can be
			// resolved later (not on Mono, which has them and where the provider calls Windows).
			if (Type.GetType("Mono.Runtime") == null)
				System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
			ConsoleUtils = new TerminalConsoleUtils();
			Set(OutWriterEnum.DefaultConsole);
			ExecutableTasks = new ExecutableContext(this);
		}

		public TerminalConsoleUtils ConsoleUtils { get; set; }

		/// <summary>
		/// Used only as the lock object on the WriteText path that has no console but still runs in
		/// a terminal.
		/// </summary>
		readonly private object _lock = new object();
		/// <summary>
		/// Captures output while the TextBuffer flag is on. ConsoleTextBuffer, TextBuffer,
		/// FlushText and StopTextBuffer all read through it, and Set switches it on or off.
		/// </summary>
		public AnsiConsoleTextBuffer? AnsiConsoleTextBuffer = new AnsiConsoleTextBuffer();

		private OutChoices[] non_interactive_choices = new OutChoices[] { OutChoices.None, OutChoices.OK };

		/// <summary>
		/// Status picks one of these at random for each spinner it starts.
		/// </summary>
		private Spectre.Console.Spinner[] spinners = new Spectre.Console.Spinner[] { Spectre.Console.Spinner.Known.Default, Spectre.Console.Spinner.Known.SimpleDotsScrolling, Spectre.Console.Spinner.Known.BouncingBar, Spectre.Console.Spinner.Known.Dqpb };

		public IAnsiConsole Console => AnsiConsole.Console;

		/// <summary>
		/// Null when the text buffer object has been cleared, and the write paths check for this
		/// before using it.
		/// </summary>
		public IAnsiConsole? ConsoleTextBuffer => AnsiConsoleTextBuffer?.Console;

		public tornevo.Core.API.ILogStorageEngine? LogStoreEngine { get; set; }

		public bool DisableStatusLogs => OutWriter.HasFlag(OutWriterEnum.DisableStatusLogs);
		public override bool IsInteractive => !OutWriter.HasFlag(OutWriterEnum.NonInteractive);
		/// <summary>
		/// The LogOut flag forces false even when the real output stream is a terminal. This sends
		/// WriteText, LogJson and LogStatus down their non-terminal paths.
		/// </summary>
		public virtual bool IsTerminal => !OutWriter.HasFlag(OutWriterEnum.LogOut) && AnsiConsole.Console.Profile.Out.IsTerminal;
		public bool MarkupPermitted => !PlainText;
		/// <summary>
		/// Changed only through Set and Unset, so every property derived from it changes at the
		/// same moment.
		/// </summary>
		public OutWriterEnum OutWriter { get; private set; }
		public bool PlainText => OutWriter.HasFlag(OutWriterEnum.PlainText);
		/// <summary>
		/// Set inside Status only when the spinner runs on the live console. The RunOneLong
		/// variants use it to update the spinner caption, and Status doesn't clear it when it
		/// returns.
		/// </summary>
		public StatusContext? StatusContext { get; set; }
		public override TextDecorationBase TextFormat => new AnsiConsoleTextDecoration();

		private string statuscolor = ConsoleColor.Yellow.ToString().ToLower();

		/// <summary>
		/// Appended to captions in the RunOneLong variants. In interactive mode it adds a gray "
		/// ...", and otherwise it adds nothing.
		/// </summary>
		private string caption_inprogress => IsInteractive ? API.Utils.AnsiConsoleExt.AnsiConsoleExt.AnsiColor(" ...", ConsoleColor.Gray) : "";

		/// <summary>
		/// Created on the first write made with KeepLogsInMemory set, and null until then.
		/// </summary>
		private List<tornevo.Core.API.Utils.RenderInfo>? RequestTracingLogs { get; set; }

		public List<tornevo.Core.API.Utils.RenderInfo>? GetRequestTracingLogs() => RequestTracingLogs;

		/// <summary>
		/// A three-state flag. Null means no stop was ever requested, false means the component is
		/// running, and true means a stop was requested. RequestInteractiveComponent raises it only
		/// from false, so from null it returns at once without waiting.
		/// </summary>
		private static bool? _stopComponent = null;

		private static Action? _restartComponentAction = null;
		/// <summary>
		/// Assumes the text buffer object exists. Callers reach it only after checking the
		/// TextBuffer flag.
		/// </summary>
		private StringBuilder TextBuffer => AnsiConsoleTextBuffer!.TextBuffer;

		/// <summary>
		/// Picks a single target for the string. A LogStoreEngine, when set, takes the text instead
		/// of any console or trace list. Otherwise the text is styled unless in plain-text mode,
		/// written through WriteText, and copied into the trace list if that flag is on.
		/// </summary>
		public void ConsoleOut_Write(string text, bool line = false, Style? style = null)
		{
			IAnsiConsole? console = null;
			if (OutWriter.HasFlag(OutWriterEnum.DefaultConsole))
				console = Console;

			// When DefaultConsole and TextBuffer are both set, the buffer wins and the live
			// console doesn't get this text. With neither flag set, console stays null and
			// WriteText falls back to its plain-text path.
			if (OutWriter.HasFlag(OutWriterEnum.TextBuffer) && ConsoleTextBuffer != null)
				console = ConsoleTextBuffer;


			if (LogStoreEngine != null)
			{
				LogStoreEngine.AddLog(new API.ResultItem(text, API.MessageVisibility.User));
			}
			else
			{
				// The typing kind is stored per call and read later by GetTypingSystem inside
				// WriteTextInternal, so a change to the TypingSimulation flag takes effect on the
				// next write.
				bool typingSimulation = OutWriter.HasFlag(OutWriterEnum.TypingSimulation);
				if (typingSimulation)
					_typingSystemKind = Output.TypingSystemKind.Simulated;
				else
					_typingSystemKind = Output.TypingSystemKind.Normal;


				// Style is applied as ANSI codes before writing. In plain-text mode the style is
				// dropped and the text goes out as given.
				if (style != null && !PlainText)
					text = Output.Components.PromptStyles.AnsiStyle(text, style.Value);
				WriteText(text, console, line, PlainText);

				if (OutWriter.HasFlag(OutWriterEnum.KeepLogsInMemory))
					AddToTracingLogs(text);
			}
		}

		/// <summary>
		/// Stores a timestamped entry taken from Configuration.Now. Markup is stripped by default;
		/// the renderable path passes false because ExportText already yields plain text.
		/// </summary>
		private void AddToTracingLogs(string text, bool removemarkup = true)
		{
			RequestTracingLogs ??= new List<tornevo.Core.API.Utils.RenderInfo>();
			RequestTracingLogs.Add(new API.Utils.RenderInfo(removemarkup ? Markup.Remove(text) : text, TextFormatEnum.Default, Configuration.Now));
		}

		/// <summary>
		/// Unlike the string overload, every enabled target gets its own write here, with no
		/// precedence between them, and LogStoreEngine isn't consulted. The buffer and plain-text
		/// writes go through RunOne, so each is tracked as a task under its subject.
		/// </summary>
		public void ConsoleOut_Write(IRenderable renderable)
		{
			AnsiConsoleFormat.ConfigureOutWriter(renderable);

			if (OutWriter.HasFlag(OutWriterEnum.DefaultConsole))
			{
				Console.Write(renderable);
			}

			if (OutWriter.HasFlag(OutWriterEnum.TextBuffer))
			{
				RunOne(() => ConsoleTextBuffer!.Write(renderable), "Writing to TextBuffer", ResultItemKindEnum.Error);
			}

			if (OutWriter.HasFlag(OutWriterEnum.PlainText))
				RunOne(() => API.Utils.AnsiConsoleExt.AnsiConsoleExt.Write(renderable), "Writing to PlainText", ResultItemKindEnum.Error);

			if (OutWriter.HasFlag(OutWriterEnum.KeepLogsInMemory))
				AddToTracingLogs(renderable.ExportText(), false);
		}

		public void WriteLine(string? text = null, Style? style = null) => ConsoleOut_WriteLine(text, style);

		/// <summary>
		/// Passing line = true makes WriteText append the console's newline before writing.
		/// </summary>
		public void ConsoleOut_WriteLine(string? text = null, Style? style = null) => ConsoleOut_Write(text, true, style);

		/// <summary>
		/// Flattens the exception chain into text lines and logs them as an Error dialog under
		/// "Exception" unless a subject is given. The Error type still has to pass the level check
		/// in LogInfo.
		/// </summary>
		public void LogExc(Exception exc, string? subject = null)
		{
			var parts = Log.Exc2ToStringDeep(exc);
			LogInfo(IEnumerableExtensions.ToTextLines(parts), subject ?? "Exception", DialogType.Error);
		}

		/// <summary>
		/// Logs the result's items first. If the result carries a non-null Object, that object
		/// follows as JSON with an empty header.
		/// </summary>
		public void LogInfo<T>(API.Result<T> res, string? title = null, bool remove_line_changes = true)
		{
			LogInfo(res as API.Result, title, remove_line_changes);
			var obj = res.Object;
			if (obj != null)
			{
				var json = obj.ToJsonString();
				LogJson(json, "");
			}
		}

		/// <summary>
		/// The title is logged whenever it is given. Items are logged only while Finished is false,
		/// and only those for which ShouldCreateLog returns true; each logged item gets Logged =
		/// true.
		/// </summary>
		public void LogInfo(API.Result api_res, string? title = null, bool remove_line_changes = true)
		{
			if (title != null)
				LogInfo(title);
			if (!api_res.Finished)
				foreach (var el in api_res.Items)
					if (el.ShouldCreateLog())
					{
						LogInfo(el, remove_line_changes);
						el.Logged = true;
					}
		}

		/// <summary>
		/// Goes only to Configuration.LogfileOut, never to this console. A null item, or a null
		/// LogfileOut, does nothing.
		/// </summary>
		public void LogInfo(API.ResultItem resultitem, bool remove_line_changes = true)
		{
			if (resultitem != null)
			{
				Configuration.LogfileOut?.ShowDialog(resultitem, "", OutChoices.OK, remove_line_changes, default);
			}
		}

		public virtual string? LogInfo(string message, string? subject, DialogType dialogtype = DialogType.Information, DebugLevel? debug = null, bool asHeader = false, DebugAreas? debugarea = null) => LogInfo(new RenderInfo(message, TextFormatEnum.Default), subject, dialogtype, debug, asHeader, debugarea);

		/// <summary>
		/// Logged only when the DebugQueries level is active, because a non-null debug level
		/// replaces the dialog-type check.
		/// </summary>
		public virtual string? LogDebug(string message) => LogInfo(message, DebugLevel.DebugQueries);

		public virtual string? LogInfo(string message, DebugLevel? debug = null) => LogInfo(message, subject: null, DialogType.Information, debug);

		private readonly bool PRINT_DEBUG_AREAS = true;

		/// <summary>
		/// Filters in a fixed order: the debug area must be listed in CustomDebugLogging, then the
		/// debug level (or, without one, the dialog type) must pass IsLevel, and a failed check
		/// returns null. Otherwise the message goes to ConsoleOut, which returns whatever the text
		/// buffer holds, or to LogfileOut, which returns an empty string.
		/// </summary>
		public virtual string? LogInfo(RenderInfo render_msg, string? subject, DialogType dialogtype = DialogType.Information, DebugLevel? debug = null, bool asHeader = false, DebugAreas? debugarea = null)
		{
			if (debugarea != null)
				if (!Configuration.CustomDebugLogging.Contains(debugarea.Value))
					return null;

			if (debug != null)
			{
				if (!debug.Value.IsLevel())
					return null;
			}
			else
			{
				if (!dialogtype.IsLevel())
					return null;
			}

			if (!UseLogOut)
			{
				Configuration.ConsoleOut?.ShowDialog(render_msg.GetContent(), Configuration.ConsoleOut?.GetLogTitle(PRINT_DEBUG_AREAS ? debugarea : null, subject), OutChoices.OK, dialogtype, true, false, false);
				return FlushText().ToString();
			}
			else
			{
				Configuration.LogfileOut?.ShowDialog(render_msg.GetContent(), Configuration.LogfileOut?.GetLogTitle(PRINT_DEBUG_AREAS ? debugarea : null, subject), OutChoices.OK, dialogtype, true, false, false);
				return "";
			}
		}

		/// <summary>
		/// Optionally expands nested JSON strings, formats the JSON through JSONApi, renders it and
		/// exports the result as unescaped text. Outside a terminal or in plain-text mode the text
		/// is written as plain text and also shown through LogfileOut. Otherwise it goes straight
		/// to AnsiConsole, bypassing the OutWriter targets.
		/// </summary>
		public void LogJson(string json, string header, DebugLevel? debug = null, bool wrapinpanel = false,
			bool innerPretty = true)
		{
			string? jsondata_inner = null;
			string? jsondata = null;

			if (innerPretty)
			{
				jsondata_inner = JsonPrint.PrettyPrintJsonWithInnerJson(json, 10);
			}

			jsondata = (jsondata_inner ?? json).JSONApi().Content;

			IRenderable ren = API.Utils.AnsiConsoleExt.AnsiConsoleExt.AnsiJSONCore(jsondata, header, wrapinpanel);
			var text = ren.ExportText();
			var output = API.Utils.TextUtils.Unescape(text, true, false);
			if (!IsTerminal || PlainText)
			{
				LogPlainText(text);
				Configuration.LogfileOut?.ShowDialog(output, "", OutChoices.OK, DialogType.Information);
			}
			else
				AnsiConsole.WriteLine(output);
		}

		/// <summary>
		/// Sets PlainText only for the duration of one write, so ConsoleOut_Write skips styling.
		/// Unset then clears the flag, whether or not it was set before the call.
		/// </summary>
		public void LogPlainText(string text)
		{
			Set(OutWriterEnum.PlainText);
			text = API.Utils.TextUtils.UnescapeString(text, true);
			ConsoleOut_WriteLine(text, null);
			Unset(OutWriterEnum.PlainText);
		}

		/// <summary>
		/// Takes the caption, criticality and final marker from the LogAttribute on the status
		/// value and drops the log when the criticality level is inactive. One-line messages get
		/// the colored caption and the task duration appended. Multi-line messages keep their
		/// lines, and the status name moves into the prefix. Error criticality is logged as Error;
		/// every other criticality is logged as Information.
		/// </summary>
		public virtual string? LogStatus(LogTaskStatus status, string? subject = null, string? other_message = null, ExecutableTask? task = null, string? prefix = null)
		{
			var attr = status.GetEnumAttr<LogAttribute, LogTaskStatus>();

			var colortype = attr.Criticality;

			if (!colortype.IsLevel())
				return null;

			prefix ??= "LOG";
			// The prefix gets the default-value style when the output is not a terminal or is
			// plain text.
			if (!IsTerminal || PlainText)
				prefix = Output.Components.PromptStyles.AnsiStyle(prefix, Styles.DefaultValueStyle);

			var caption = attr.Caption;
			var isFinal = attr.Isfinal;
			var title = !UseLogOut ? caption.AnsiColor(colortype) : caption;

			// Gives an empty string when no task is passed, so the message then carries no
			// duration.
			var timetext = task?.LogMessage("", null, true, "({duration})", API.Utils.DisabledAppearance.Hide) ?? "";
			var msg_status = status.ToString();
			
			string? msg = API.Utils.TextUtils.ToTextLines(new[] { subject, other_message })?.EnsureMarkup(true);

			if (!API.Utils.TextUtils.IsMultiLine(msg))
				msg = $"{msg} {title} {timetext}";
			else
				prefix += " " + msg_status;

			var log = LogInfo(msg,
				prefix,
				colortype == DialogType.Error ? colortype : DialogType.Information);
			return log;

		}


		/// <summary>
		/// Only starts the Spectre task wrapped by the instance, and only on the first call.
		/// StartProgress creates that task without starting it.
		/// </summary>
		public override void Progress(ORM.Model.ProgressInstance _prog, Func<string>? caption = null)
		{
			if (_prog.SpectreTask is Spectre.Console.ProgressTask progressTask)
			{
				if (!progressTask.IsStarted)
					progressTask.StartTask();
			}
		}

		public void SetAny(OutWriterEnum outwriter, bool enable = true)
		{
			if (enable)
				Set(outwriter);
			else
				Unset(outwriter);
		}

		/// <summary>
		/// In plain-text mode, a request for DefaultConsole clears that flag instead of setting it.
		/// Any other Set passes to Enable whether the given value includes TextBuffer, so setting a
		/// flag without TextBuffer disables the buffer object while the OutWriter bit stays as it
		/// was.
		/// </summary>
		public void Set(OutWriterEnum outwriter)
		{
			if (PlainText && outwriter == OutWriterEnum.DefaultConsole)
				Unset(outwriter);
			else
			{
				OutWriter |= outwriter;
				var enableTextBuffer = outwriter.HasFlag(OutWriterEnum.TextBuffer);
				AnsiConsoleTextBuffer!.Enable(enableTextBuffer);
			}
		}

		/// <summary>
		/// The order matters. DefaultConsole is dropped before PlainText is set, and once PlainText
		/// is on, any later Set(DefaultConsole) turns into an Unset.
		/// </summary>
		public override void SetLogToTextWriter()
		{
			if (Configuration.DebugLevel >= DebugLevel.DebugAll)
				Console.WriteLine("SetLogToTextWriter");
			Unset(OutWriterEnum.DefaultConsole);
			base.SetLogToTextWriter();
			Set(OutWriterEnum.PlainText);
			Set(OutWriterEnum.NonInteractive);
		}

		/// <summary>
		/// Like SetLogToTextWriter, but markup is kept and output is captured in the text buffer,
		/// which callers read back with FlushText or StopTextBuffer. Setting TextBuffer last
		/// enables the buffer object.
		/// </summary>
		public void SetLogForCLIResponse(bool interactive)
		{
			if (Configuration.DebugLevel >= DebugLevel.DebugAll)
				Console.WriteLine("SetLogForCLIResponse");
			Unset(OutWriterEnum.DefaultConsole);
			base.SetLogToTextWriter();
			if (!interactive)
				Set(OutWriterEnum.NonInteractive);

			Set(OutWriterEnum.TextBuffer);
		}

		/// <summary>
		/// Doesn't clear PlainText. If plain-text mode is still on, the Set(DefaultConsole) call
		/// here clears the console flag instead of setting it.
		/// </summary>
		public override void SetLogToInteractiveConsole()
		{
			if (Configuration.DebugLevel >= DebugLevel.DebugAll)
				Console.WriteLine("SetLogToInteractiveConsole");
			Set(OutWriterEnum.DefaultConsole);
			base.SetLogToInteractiveConsole();
			Unset(OutWriterEnum.NonInteractive);
		}

		/// <summary>
		/// A None dialog type is treated as Warning. Information dialogs are dropped while status
		/// logs are disabled. An exception, if given, is appended as extra lines under the message.
		/// An OK-only dialog is printed and returns OK without reading input. Other choice sets go
		/// through the preset AutoResult, the console checks, a yes/no confirmation or a selection
		/// prompt, in that order.
		/// </summary>
		public override OutResult ShowDialog(string? text, string? title, OutChoices choices, DialogType dialogtype, bool sanitize = true, bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default(TimeSpan), Exception? exc = null, string[]? message_extra = null, object? controls = null, OutResult? defaultValue = null, int autoclose = 0)
		{
			const OutResult ok = OutResult.OK;
			SetOutToFile(null);
			List<(PartKind, string?)>? parts = null;
			try
			{
				if (dialogtype == DialogType.None)
					dialogtype = DialogType.Warning;

				if (DisableStatusLogs && dialogtype == DialogType.Information)
					return OutResult.None;

				text = text?.EnsureMarkup();
				List<string?> textList = new List<string?> { text };
				if (exc != null)
				{
					message_extra ??= new string[] { };
					message_extra = message_extra.Concat(new[] { IEnumerableExtensions.ToTextLines(Log.Exc2ToStringDeep(exc))! }).ToArray();

				}

				if (message_extra != null)
					message_extra.Where(x => x != null)!.ToList().ForEach(x => textList.Add(x?.EnsureMarkup(true)!));

				title = title?.EnsureMarkup(true);

				title = StripTags(title ?? "");

				// Fills in a default title for the four main dialog types and colors it by
				// severity.
				ProcessParts(ref title!, dialogtype);


				parts = null;

				// Joins the message and the extra lines into one multi-line string, which is used
				// both for printing and as the prompt label.
				string? textall = IEnumerableExtensions.ToTextLines(textList.Select(x => StripTags(x ?? "")).ToList());

				parts = ToParts(title, textall, false, controls);

				if (choices == OutChoices.OK)
				{
					PrintContent(parts, istextbox, choices);

					return ok;
				}

				(var choices_all, var prompt) = OutBase.ToOutResults(choices);
				// A preset answer is logged and returned before any console check, so unattended
				// runs don't wait for input.
				if (ConsoleOut.AutoResult != null)
				{
					Log.WriteLine("AutoResult will be used", true, null);
					Log.WriteLine(GetAutoResultMessage(ConsoleOut.AutoResult), true, null);
					return ConsoleOut.AutoResult.Value;
				}

				if (!console_present)
					return OutResult.None;

				if (!IsConsole)
					return OutResult.None;

				if (choices == OutChoices.None)
					return OutResult.None;

				if (prompt == PromptTypeEnum.Confirmation)
					return Task.Run(async () => await PromptConfirmation(textall!, timeOut)).Result ? OutResult.Yes : OutResult.No;

				// Without a default, GetValueOrDefault supplies default(OutResult). Only the first
				// selected value is returned.
				var result = Prompt<OutResult>(textall, prompt, choices_all, defaultValue: defaultValue.GetValueOrDefault()).FirstOrDefault();
				return result;
			}
			catch (Exception)
			{
				throw;
			}
		}


		/// <summary>
		/// Builds a 4-bit ConsoleColor index. Bit 8 is set when any channel is above 128, then red
		/// adds 4, green 2 and blue 1 when the channel is above 64. For example, (200,30,30) gives
		/// 8|4 = 12, which is Red; (100,100,100) gives 7, which is Gray; (255,255,255) gives 15,
		/// which is White.
		/// </summary>
		public static ConsoleColor ToConsoleColor(Spectre.Console.Color color)
		{
			int index = color.R > 128 | color.G > 128 | color.B > 128 ? 8 : 0; // Bright bit
			index |= color.R > 64 ? 4 : 0; // Red bit
			index |= color.G > 64 ? 2 : 0; // Green bit
			index |= color.B > 64 ? 1 : 0; // Blue bit
			return (ConsoleColor)index;
		}

		/// <summary>
		/// An empty or null list shows emptyListText and returns (default, None). Choices are shown
		/// by caption, and the default falls back to the first Selected item. With AutoResult OK
		/// and a single item, that item is returned without a prompt. The answer is matched back by
		/// caption, so with duplicate captions the earliest item wins.
		/// </summary>
		public override (T, OutResult) ShowLookup<T>(string bodytext, List<T> list, string? title = null, string? defaultvalue = null, LookupViewType viewType = LookupViewType.List, OutChoices choices = OutChoices.OK, string[]? columns = null, string? emptyListText = null)
		{
			if (list == null || list.Count == 0)
			{
				ShowInfo(emptyListText ?? "No items found", choices);
				return (default(T), OutResult.None);
			}

			IRenderable? ren = null;
			if (!title.IsEmpty())
				ren = API.Utils.AnsiConsoleExt.AnsiConsoleExt.SimpleTitle(title);
			var items = list.Select(x => (x.Caption, x.Caption)).ToArray();

			defaultvalue ??= list.FirstOrDefault(x => x.Selected)?.Caption;

			var result = ConsoleOut.GetChoicesSelection(choices)?.Item2 ?? OutResult.OK;

			if (ConsoleOut.AutoResult == OutResult.OK)
				if (items.Length == 1)
				{
					Log.WriteLine(GetAutoResultMessage(ConsoleOut.AutoResult, list[0].Caption));
					return (list[0], result);
				}


			string? res = Prompt<string?>(ren, bodytext,
							PromptTypeEnum.ListSelection,
							items,
							defaultValue: defaultvalue)!.FirstOrDefault();

			return (list.FirstOrDefault(x => x.Caption == res), result);
		}

		/// <summary>
		/// Delegates to StartProgress, which creates one Spectre task and passes it to the
		/// callback.
		/// </summary>
		public override tornevo.Core.API.Result ShowProgress(int numtasks, Func<ORM.Model.ProgressInstance,
			tornevo.Core.API.Result> task) => StartProgress("123", numtasks, task);

		/// <summary>
		/// Maps each OutResult of the choice set to its key. Cancel also accepts Escape, so a
		/// choice set with Cancel responds to either key.
		/// </summary>
		public override OutResult ShowPromptKey(string caption, OutChoices choice, OutResult? defaultresult = null)
		{
			Dict<OutResult, IEnumerable<ConsoleKeyInfo>> results = new(ConsoleOut.GetChoicesSelection(choice)!.Value.Item1.ToDictionary(x => x.Item1, x => (IEnumerable<ConsoleKeyInfo>)new ConsoleKeyInfo[] { x.Item2.Key() }));
			if (results.ContainsKey(OutResult.Cancel))
				results[OutResult.Cancel] = results[OutResult.Cancel].Append(System.ConsoleKey.Escape.Key());
			return ShowPromptKey<OutResult>(caption, results, null, defaultresult: defaultresult);
		}

		static Tlk.API.Console.ThemeColors Colors => AnsiConsoleFormat.ThemeColors;

		/// <summary>
		/// Builds a reverse map from key to result; ToDictionary throws if two results share a key.
		/// Each choice label is its description or name, split into words, with the first key
		/// wrapped in parentheses. For example, Yes with key Y shows "(Y)es", and with keys Y and
		/// Enter it shows "(Y)es(Y,Enter)". Keys are read without echo until one matches. Enter
		/// picks the default only when one is given.
		/// </summary>
		public override T ShowPromptKey<T>(string caption,
		Dict<T, IEnumerable<ConsoleKeyInfo>> results,
		string? selections = null,
		T? defaultresult = null)
		{
			System.ConsoleKey[]? prompt_keys = new[] { System.ConsoleKey.Enter };

			Dictionary<ConsoleKeyInfo, T>? validresults = results.SelectMany(x => x.Value.Select(choice => new { choice, x.Key })).
				ToDictionary(x => x.choice, x => x.Key);

			selections ??= results.Select(x =>
			{
				string? caption = null;
				if (x.Key.GetAttrDesc() is string attrdesc)
					caption = attrdesc;
				else
					caption = x.Key.ToString();
				string unsensored = TextUtils.SeperateWords(caption!);
				List<string> keyslist = x.Value.Project(keyinfo => keyinfo.Key.ToString());
				string keyunderline = keyslist.First();
				string _caption_partial_underlined = unsensored.Replace(keyunderline, "(" + keyunderline + ")");
				string captions_alternatives = keyslist.ToText(",");
				return _caption_partial_underlined + (keyslist.Count > 1 ? "(" + captions_alternatives + ")" : "");
			}).Select(x => ConsoleUI.Utils.ColorUtils.AnsiColor(x, Colors.Input)).ToText("/")!;

			string? default_markup_key = defaultresult != null ? $" ({(defaultresult)})".AnsiColor(ConsoleColor.Green) : "";

			AnsiConsole.Markup(caption.EnsureMarkup(true));

			// Records where the selection hint starts, so that the hint can be erased once a key
			// has been chosen.
			Position pos = ConsoleUtils.CursorPosition;

			Console.Markup(" [".EscapeMarkup() + selections + "]".EscapeMarkup() + default_markup_key);
			T? result1 = default(T?);
			// Keys that match nothing, and Enter without a default, are ignored. A null key ends
			// the loop, and the method then returns default(T).
			while (this.Console.Input.ReadKey(intercept: true) is ConsoleKeyInfo input)
			{
				ConsoleKeyInfo key = validresults.FirstOrDefault(x => x.Key.IsEqual(input)).Key;
				if (validresults.ContainsKey(key))
				{
					result1 = validresults[key];
					break;
				}
				else
				{
					if (defaultresult != null && prompt_keys != null && prompt_keys.Any() && prompt_keys.Contains(input.Key))
					{
						result1 = defaultresult.Value;
						break;
					}
				}
			}
			// Erases the hint from the saved start to the current cursor, then echoes the chosen
			// result one column to the right in the emphasis color.
			Position position = ConsoleUtils.CursorPosition;
			ConsoleUtils.ClearText(pos, position);
			ConsoleUtils.MoveAt(pos.MoveRight());

			Console.Markup(result1 == null ? null : ConsoleUI.Utils.ColorUtils.AnsiColor(result1.Value.ToString().EnsureMarkup(true), Colors.Emphasis));
			Console.Markup(CommonAPI.NEWLINE);
			return result1 ?? default(T);
		}

		/// <summary>
		/// Runs the base ShowTask on a separate Task, and the caller blocks until it ends. Without
		/// a retry setting, the first failure merges its items into the result and returns. With
		/// retries, each failed attempt adds a warning tagged with the attempt number and sleeps
		/// retry_delay_seconds × 1000 ms (5 gives 5000 ms) until the retry progress completes.
		/// </summary>
		public override ResultPair<T, OutResult> ShowTask<T>(string text,
			ORM.Model.ProgressTask<T> task,
			Func<T, string>? text_oncomplete = null,
			OutChoices choices = OutChoices.OKCancel,
			(int retry_count_total,
			int retry_delay_seconds)? retry = null)
		{
			(int retry_count_total, int retry_delay_seconds) = retry ?? (0, 0);

			// Turns borders off for the next output only.
			ConsoleOut.DisableBordersOnce();

			ResultPair<T, OutResult> res = new ResultPair<T, OutResult>();
			var result = new TaskCanceledException(task.Task).CancellationToken;
			ShowInfo(text, OutChoices.None);
			var t = new Task<ResultPair<T, OutResult>>(() =>
			{

				ORM.Model.RetriesProgress? prog = null;
				if (retry_count_total > 0)
					prog = new(retry_count_total, 0);
				while (true)
				{
					if (prog != null)
					{
						prog.Next();
						Progress(prog, () => $"Retryng in {retry_delay_seconds} seconds...");
					}

					var r = base.ShowTask(text, task, text_oncomplete, choices);

					if (!r.Finished)
					{
						if (prog == null || prog.IsCompleted)
						{
							res.MergeItems(r);
							return res;
						}

						res.AddWarning(r.GetFirstError.Message, null, null, null, null, prog.CurrentInt);
						System.Threading.Thread.Sleep(retry_delay_seconds * 1000);
					}
					else
					{
						res.Object = r.Object;
						return res;
					}
				}
			}, result);

			t.Start();

			var res2 = t.GetAwaiter().GetResult();
			// When the check passes and completion text is given, that text is shown and the
			// user's answer is stored in Object2.
			if (res2.CheckAndShow(false))
			{
				if (text_oncomplete != null)
				{
					var outresult = ShowInfo(text_oncomplete(res2.Object!), choices);
					res.Object2 = outresult;
				}
			}
			return res;
		}

		/// <summary>
		/// When status logs are disabled, the spinner is drawn into the text buffer without
		/// auto-refresh, StatusContext isn't published, and the TextBuffer flag stays set
		/// afterwards. The status run is tracked as a root task. Its finish line, with the
		/// duration, is logged once the action returns.
		/// </summary>
		public override T Status<T>(string caption, Func<StatusContext, T> action)
		{
			bool tootherconsole = false;
			IAnsiConsole console;
			if (DisableStatusLogs)
			{
				Set(OutWriterEnum.TextBuffer);
				console = ConsoleTextBuffer!;
				tootherconsole = true;
			}
			else
				console = Console;

			bool isInteractive = IsInteractive && !tootherconsole;
			var t1 = ExecutableTasks!.StartTask(caption);
			t1.IsRoot = true;
			var res = console.Status()
				.AutoRefresh(isInteractive)
				.Spinner(Crypto.GetRandom(spinners))
				.Start(caption, ctx =>
				{
					if (!tootherconsole)
						StatusContext = ctx;
					return action(ctx);
				});
			t1.Finish();
			LogInfo(t1.LogMessage(null, null, true, "({duration})", DisabledAppearance.Hide), "");
			return res;
		}


		// https://learn.microsoft.com/en-us/dotnet/standard/analyzers/caller-argument-expression
		public async Task<T> RunOneLongAsync2<T>(Func<Task<T>> value, bool async = true, [CallerArgumentExpression("value")] string methodExpression = "")
		{
			// The subject comes from the caller's argument expression. For example, "() =>
			// this.LoadData(x)" gives "LoadData".
			var subject = ExtractMethodName(methodExpression);
			var extra = caption_inprogress;
			var caption = subject + extra;
			// The live spinner caption is updated only in interactive, styled mode with status
			// logs enabled; otherwise a Starting log line is written. With no active
			// StatusContext, the interactive branch shows nothing.
			if (IsInteractive && !PlainText && !DisableStatusLogs)
				StatusContext?.Status(caption).Spinner(Spinner.Known.Default).SpinnerStyle(Style.Parse("green"));
			else
				LogStatus(LogTaskStatus.Starting, caption);
			var res = await RunOne<Task<T>>(value, subject, async);
			return res;
		}

		public override T RunOneLong2<T>(Func<T> value, bool async = true, [CallerArgumentExpression("value")] string methodExpression = "")
		{
			var subject = ExtractMethodName(methodExpression);
			var extra = caption_inprogress;
			var caption = subject + extra;
			if (IsInteractive && !PlainText && !DisableStatusLogs)
				StatusContext?.Status(caption).Spinner(Spinner.Known.Default).SpinnerStyle(Style.Parse("green"));
			else
				LogStatus(LogTaskStatus.Starting, caption);
			var res = RunOne<T>(value, subject, async);
			return res;
		}

		/// <summary>
		/// Wraps the action as a function returning 0 so it can share the generic path, and passes
		/// the caller's expression through unchanged.
		/// </summary>
		public override void RunOneLong2(Action value, [CallerArgumentExpression("value")] string methodExpression = "")
		{

			RunOneLong2<int>(
				() =>
				{
					value();
					return (0);
				},
				async				: true,
				methodExpression	: methodExpression);
		}

		/// <summary>
		/// Tries the patterns in order and returns the first captured name. "() =&gt; base.Save()"
		/// gives "Save" and "() =&gt; Compute(x)" gives "Compute". When there are no parentheses,
		/// the first word starting with a capital is used, so "Callback" gives "Callback"; an empty
		/// or all-lowercase expression gives "Unknown".
		/// </summary>
		private static string ExtractMethodName(string methodExpression)
		{
			if (string.IsNullOrEmpty(methodExpression))
				return "Unknown";

			// Pattern to match different lambda patterns
			string[] patterns = new[]
			{
        @"=>\s*(?:base|this|\w+)\.(\w+)\s*\(",      // base.Method() or this.Method() or var.Method()
        @"=>\s*(\w+)\s*\(",                         // Method()
        @"(\w+)\s*\("                               // Fallback: first word followed by parenthesis
    };

			foreach (var pattern in patterns)
			{
				var match = Regex.Match(methodExpression, pattern);
				if (match.Success)
				{
					return match.Groups[1].Value;
				}
			}

			// Last resort: try to find a method-like pattern
			var lastMatch = Regex.Match(methodExpression, @"\b([A-Z]\w*)\b");
			return lastMatch.Success ? lastMatch.Groups[1].Value : "Unknown";
		}


		/// <summary>
		/// Wraps the action as a function returning 0 so that actions share RunOne's logging.
		/// </summary>
		public virtual void RunOne(Action value, string subject, ResultItemKindEnum severity = ResultItemKindEnum.Error) => RunOne<int>(() => { value(); return 0; }, subject, true, severity);
		/// <summary>
		/// With async, the function runs on the thread pool and the caller blocks on it; otherwise
		/// it runs inline. An exception from value reaches the caller through GetResult. A result
		/// that is an unhandled, unfinished API.Result marks the task Failed, logs its errors and
		/// is marked Handled, so outer wrappers don't log it again. An unfinished result that was
		/// already handled logs nothing. Any other result logs Completed.
		/// </summary>
		public virtual T RunOne<T>(Func<T> value, string subject, bool async = true, ResultItemKindEnum severity = ResultItemKindEnum.Error)
		{
			var t1 = ExecutableTasks!.StartTask(subject);
			T res = async ? Task.Run(value).GetAwaiter().GetResult() : value();
			t1.Finish();
			if (res is API.Result r && !r.Finished)
			{
				if (!r.Handled)
				{
					t1.SetStatus(LogTaskStatus.Failed);
					var title = this.LogStatus(LogTaskStatus.Failed, subject, r.ErrorsToString?.EnsureMarkup(true), t1);
					r.Handled = true;
				}
			}
			else
			{
				t1.LogStatus(LogTaskStatus.Completed, subject ?? "");
			}
			return res;
		}


		/// <summary>
		/// Shows the caption with the progress suffix on the live spinner, or logs Starting when
		/// not interactive, then runs the work through RunOne under the plain subject.
		/// </summary>
		public override T RunOneLong<T>(Func<T> value, string subject, bool async = true)
		{
			var extra = caption_inprogress;
			var caption = subject + extra;
			if (IsInteractive && !PlainText && !DisableStatusLogs)
				StatusContext?.Status(caption)
						.Spinner(Spinner.Known.Default)
						.SpinnerStyle(Style.Parse("green"));
			else
				LogStatus(LogTaskStatus.Starting, caption);
			var res = RunOne(value, subject, async);
			return res;
		}

		public override void RunOneLong(Action value, string subject)
			=> RunOneLong<int>(() => { value(); return (0); }, subject, true);

		/// <summary>
		/// Clears only the bits given and leaves the text buffer object as it is.
		/// </summary>
		public void Unset(OutWriterEnum outwriter)
		{
			OutWriter &= ~(outwriter);
		}

		#region TYPING  

		/// <summary>
		/// Typing systems are cached per kind, so each kind is built once, on first use, with the
		/// very-fast simulated rate setting.
		/// </summary>
		Dictionary<Output.TypingSystemKind, ITypingSystem> TypingSystems = new();

		Output.TypingSystemKind _typingSystemKind = Output.TypingSystemKind.Normal;

		private ITypingSystem GetTypingSystem(Output.TypingSystemKind? typingSystemKind = null)
		{
			var kind = typingSystemKind ?? _typingSystemKind;
			if (!TypingSystems.ContainsKey(kind))
				TypingSystems.Add(kind, Output.ExtendedTypingSystemFactory.CreateTypingSystem(kind,
				true,
				new Output.TypingSettings(Output.TypingSimulatedRate.VeryFast)));

			return TypingSystems[kind];
		}
		#endregion

		//https://stackoverflow.com/questions/27338057/console-writeline-inside-a-task-freezes-the-programs-and-returns-the-command-pr!!!

		public void WriteText(string text, IAnsiConsole? console, bool line, bool plaintext, Output.TypingSystemKind? typingSystem = Output.TypingSystemKind.Normal)
		{
			if (text == null)
				text = "";
			if (line)
				text += (console?.Profile?.Out?.Writer.NewLine ?? CommonAPI.NEWLINE);

			if (plaintext && console == null)
				LogInfo(text);
			else
			if (!IsTerminal)
				console?.WriteLine(text);
			else
				if (console != null)
			{
				// A nested RunExclusive would throw while a status, prompt or live display holds
				// exclusivity, so the write is done without it in that case.
				var isrunning = IsInExclusiveMode(console);

				if (!isrunning)
				{
					console.RunExclusive(() => WriteTextInternal(text, console));
				}
				else
				{
					WriteTextInternal(text, console);
				}

			}
			else
			{
				ThreadingUtils.Lock(() =>
				{
					console?.Markup(text);
				}, TimeSpan.FromSeconds(5), _lock);
			}
		}

		/// <summary>
		/// Write errors are caught and logged along with the text, so a console failure doesn't
		/// reach the caller. The text is returned unchanged.
		/// </summary>
		private string WriteTextInternal(string text1, IAnsiConsole? console)
		{
			try
			{
				GetTypingSystem().Write(text1, console);
			}
			catch (Exception exc)
			{
				Log.WriteLine(IEnumerableExtensions.ToTextLines(new[]
				{
					"Error writing to console: " + exc.Message,
					"The original text was: " + text1
				}), true);
			}
			return text1;
		}

		/// <summary>
		/// Probes by running a trivial action through the exclusivity mode. Spectre throws
		/// InvalidOperationException when an interactive operation already holds it, and that is
		/// read as true.
		/// </summary>
		private bool IsInExclusiveMode(IAnsiConsole? console)
		{
			try
			{
				console!.ExclusivityMode.Run(() => true);
				return false;
			}
			catch (InvalidOperationException)
			{
				return true;
			}
		}

		/// <summary>
		/// Returns the captured text, then disables the buffer object and clears the flag. When
		/// buffering is off, it returns an empty string and changes nothing.
		/// </summary>
		internal string? StopTextBuffer()
		{
			if (OutWriter.HasFlag(OutWriterEnum.TextBuffer))
			{
				int visiblelen = AnsiConsoleTextBuffer!.GetVisibleBufferLength();
				var out1 = FlushText();
				AnsiConsoleTextBuffer!.Enable(false);
				Unset(OutWriterEnum.TextBuffer);
				return out1;
			}
			else
				return "";
		}

		/// <summary>
		/// Reads the buffer without clearing it, so repeated calls return everything captured since
		/// buffering started. It returns an empty string while the TextBuffer flag is off.
		/// </summary>
		internal string? FlushText()
		{
			if (OutWriter.HasFlag(OutWriterEnum.TextBuffer))
			{
				var out1 = TextBuffer?.ToString();
				return out1;
			}
			else
				return "";
		}

		/// <summary>
		/// Only HeadlessTextControl yields text; any other control gives an empty string.
		/// </summary>
		protected override string? GetControlText(object control)
		{
			if (control is HeadlessTextControl textctrl)
				return textctrl.Content;
			else
				return "";
		}

		#region printing

		/// <summary>
		/// Reads the first header and body parts. With borders and no prompt, when every body line
		/// splits into the same number of tab fields, the body becomes a table with hidden headers.
		/// For example, "a\tb\nc\td" gives two columns, and lines without tabs give one column.
		/// "a\tb\nc" has counts {2,1}, so it becomes a panel instead. Without borders the title is
		/// merged into the body as "title: text" and written as plain text.
		/// </summary>
		protected virtual string PrintContent(List<(PartKind, string?)> parts,
			bool borders, OutChoices? choices = null,
			PromptTypeEnum? prompt = null)
		{
			string? text =  parts.FirstOrDefault(x => x.Item1 == PartKind.BodyText).Item2;

			string? title = parts.FirstOrDefault(x => x.Item1 == PartKind.Header).Item2;

			PartKind[] unsupported = new[] { PartKind.Footer};

			var unknown_parts = parts.Where(x => unsupported.Contains(x.Item1)) as List<(PartKind, string?)>;

			if (unknown_parts != null)
			{
				throw new Exception();
			}

			IRenderable? mainRenderable = null;
			string? onlyText = null;

			List<string[]>? rows = null;
			Int32 maxColumns = 0;
			// Table detection needs borders, no prompt and non-null body text. Otherwise
			// maxColumns stays 0 and the body is rendered as a panel or as plain text.
			if (!prompt.HasValue && borders && text != null)
			{
				var lines = text?.SplitLines();
				if (lines != null)
				{
					rows = lines.Select(x => x.Split("\t")).ToList();
					if (rows != null)
					{
						var r1 = rows.Select(x => x.Length).Distinct().ToList();
						if (r1 != null && r1.Count() == 1)
						{
							maxColumns = r1.First();
						}
					}
				}
			}


			if (maxColumns>0)
			{
				if (borders)
				{
					var dotNetTable = new Table();
					if (!string.IsNullOrEmpty(title))
						dotNetTable.Title = new TableTitle(title);
					dotNetTable.HideHeaders();
					for (int i = 0; i < maxColumns; i++)
						dotNetTable.AddColumn("#1");

					foreach (var row in rows!)
						dotNetTable.AddRow(row);

					mainRenderable = dotNetTable;
				}
				else
				{
					if (!string.IsNullOrEmpty(title))
						ConsoleOut_WriteLine(title);
					var grid = new Grid();
					grid.AddColumns(maxColumns);
					foreach (var row in rows!)
						grid.AddRow(row);

					mainRenderable = grid;
				}
			}
			else
			{
				if (!string.IsNullOrWhiteSpace(title) && !borders)
				{
					text = title + ": " + text;
					title = null;
				}

				text ??= "";

				// In prompt mode only the title is drawn, and only with borders, because the
				// prompt itself shows the body text.
				if (prompt != null)
				{
					if (borders)
						mainRenderable = title?.SimpleTitle();
				}
				else
				{
					if (!borders)
						onlyText = text;
					else
					{
						var panel = new Panel(text);

						if (!borders)
							panel.Border = BoxBorder.None;
						else if (!string.IsNullOrWhiteSpace(title))
							panel.Header = new PanelHeader(title);

						mainRenderable = panel;
					}
				}
			}

			if (onlyText != null)
				ConsoleOut_WriteLine(onlyText);
			if (mainRenderable != null)
				ConsoleOut_Write(mainRenderable);
			return "";
		}

		/// <summary>
		/// For Error, Warning, Success and Information, a null title becomes the type's default
		/// name. A non-empty title is colored with the type's foreground and background colors,
		/// except in plain-text mode. An empty title stays empty, and the text argument isn't
		/// touched.
		/// </summary>
		protected virtual void ProcessParts(ref string? title, ref string text, DialogType dialogtype)
		{
			switch (dialogtype)
			{
			case DialogType.Error:
			case DialogType.Warning:
			case DialogType.Success:
			case DialogType.Information:
				title = title ?? $"{dialogtype.ToDefaultString()}";
				if (title != "")
				{
					(var consolecolor, var backcolor) = DialogTypeToColor(dialogtype);
					title = ConsoleOut_AnsiColor(title, (ConsoleColor)consolecolor, (ConsoleColor?)backcolor);
				}
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Shared by the static ClearLine, which has no instance to reach ConsoleUtils through.
		/// </summary>
		static private TerminalConsoleUtils utils = new();



		/// <summary>
		/// Bars stay on screen after they finish. One task is added with a maximum of 100 and isn't
		/// started, so the first Progress call starts it. The action's result is returned once the
		/// progress display ends.
		/// </summary>
		protected API.Result StartProgress(string v, int numtasks, Func<ORM.Model.ProgressInstance, API.Result> action)
		{
			var progress = AnsiConsole.Progress().AutoRefresh(true).AutoClear(false).HideCompleted(false).Columns(new ProgressColumn[]
{
	new TaskDescriptionColumn(),
	new ProgressBarColumn(),
	new PercentageColumn(),
	new RemainingTimeColumn(),
	new SpinnerColumn(),
});


			return progress.Start(ctx =>
			{
				// Define tasks
				var task1 = new ORM.Model.ProgressInstance(ctx.AddTask(v, false, 100));
				return action(task1);
			});
		}

		/// <summary>
		/// Passes the text through unchanged.
		/// </summary>
		protected string StripTags(string input) => input;

		/// <summary>
		/// A header part is added only for a non-empty title. A body part is added whenever the
		/// text is non-null, even if it is empty. Each control in an object array adds its text as
		/// another body part.
		/// </summary>
		protected virtual List<(PartKind, string?)> ToParts(string? title, string? text, bool footer, object? controls = null)
		{
			List<(PartKind, string?)> part_list = new();
			if (!string.IsNullOrEmpty(title))
				part_list.Add((PartKind.Header, title));
			if (text != null)
				part_list.Add((PartKind.BodyText, text));
			if (controls is object[] objs)
			{
				part_list.AddRange(objs.Select(x => (PartKind.BodyText, StripTags(GetControlText(x)!))));
			}
			return part_list;
		}

		#endregion

		/// <summary>
		/// Builds the prompt as Spectre would: the trimmed prompt, the choices in escaped brackets,
		/// and the default in parentheses, with a colon only when either was added. For example,
		/// "Continue? " with y/n and default "y" renders as "Continue? [y/n] (y):". A secret
		/// default is masked to its length, so "abc" with "*" becomes "***".
		/// </summary>
		public string GetFormattedPrompt(
		string prompt,
		bool showChoices,
		string[]? choices = null,
		Style? choicesStyle = null,
		bool showDefaultValue = false,
		string? defaultValue = null,
		Style? defaultValueStyle = null,
		bool isSecret = false,
		string mask = "*")
		{
			choicesStyle ??= Styles.ChoicesStyle;
			defaultValueStyle ??= Styles.DefaultValueStyle;
			var builder = new StringBuilder();

			// Add initial prompt text
			builder.Append(prompt.TrimEnd());

			bool appended = false;
			// Add choices if required
			if (showChoices && choices != null && choices.Length > 0)
			{
				appended = true;
				var choicesText = string.Join("/", choices);
				builder.AppendFormat(CultureInfo.InvariantCulture, " [{0}][[{1}]][/]", choicesStyle.Value.ToMarkup(), choicesText);
			}

			// Add default value if required
			if (showDefaultValue && !string.IsNullOrEmpty(defaultValue))
			{
				appended = true;
				var defaultValueText = isSecret ? new string(mask[0], defaultValue.Length) : defaultValue;
				builder.AppendFormat(CultureInfo.InvariantCulture, " [{0}]({1})[/]", defaultValueStyle, defaultValueText);
			}

			// End with a colon
			if (appended)
			{
				builder.Append(":");
			}


			return builder.ToString();
		}


		/// <summary>
		/// Supports only ConfirmationPrompt. Any other type gives null.
		/// </summary>
		public (string, T)? GetPrompt<T>(string? text_prompt = null) where T : class, new()
		{
			if (typeof(T) == typeof(Spectre.Console.ConfirmationPrompt))
			{
				var (prompt, ansi_prompt) = GetConfirmationPrompt(text_prompt);
				return (prompt, ansi_prompt as T);
			}
			return null;
		}
		/// <summary>
		/// The default answer starts as false. Passing null keeps the prompt's own default. The yes
		/// and no letters come from the prompt unless given. The label shows both letters and marks
		/// the default one, so a false default shows the no letter in parentheses.
		/// </summary>
		public (string prompt, ConfirmationPrompt) GetConfirmationPrompt(
			string? text_prompt = null,
			ConfirmationPrompt? ansi_prompt = null,
			bool? defaultValue = false,
		char? yesOption = null,
		char? noOption = null)
		{
			var prompt = new ConfirmationPrompt(text_prompt);
			if (defaultValue != null)
				prompt.DefaultValue = defaultValue.Value;
			else
				defaultValue = prompt.DefaultValue;

			ansi_prompt = ansi_prompt ?? prompt;
			yesOption = yesOption ?? prompt.Yes;
			noOption = noOption ?? prompt.No;

			string text = GetFormattedPrompt(text_prompt!,
						ansi_prompt.ShowChoices,
						new[] { yesOption.ToString()!, noOption.ToString()! },
						null,
						defaultValue is bool,
						defaultValue.HasValue ? defaultValue.Value ? yesOption.ToString() : noOption.ToString() : null);

			return (text, ansi_prompt);
		}

		/// <summary>
		/// Plain-text mode leaves the text without color codes.
		/// </summary>
		private string ConsoleOut_AnsiColor(string text, ConsoleColor color, ConsoleColor? back = null) => !PlainText ? text.AnsiColor(color, back) : text;


		private async Task<bool> ConsoleOut_Confirmation(string text, TimeSpan timespan = default(TimeSpan))
		{
			return await PromptWithTimeout(text, timespan);
		}


		/// <summary>
		/// When a component is running (flag false), this raises the stop flag and waits five
		/// seconds so the component can see ShouldStopComponent. It returns true in every case.
		/// </summary>
		private async Task<bool> RequestInteractiveComponent()
		{
			if (_stopComponent == false)
			{
				_stopComponent = true;
				await Task.Delay(5000);
			}
			return true;
		}



		/// <summary>
		/// With a timeout, it writes the prompt, shows a countdown to the right of it or on the
		/// next line, and checks for a key once a second. Expiry returns the prompt's default,
		/// while a key press clears the countdown and opens the real prompt. Without a timeout it
		/// goes straight to the prompt.
		/// </summary>
		private async Task<bool> PromptWithTimeout(string text_prompt, TimeSpan timeout = default(TimeSpan), ConfirmationPrompt? ansi_prompt = null, RelativePosition timerPosition = RelativePosition.Right)
		{
			// Fractions are truncated, so 2.9 s gives 2. A 10 s timeout first shows "Waiting...10
			// secs.".
			int timeoutInSeconds = (int)timeout.TotalSeconds;
			var startTime = DateTime.Now;

			var info = new ControlInfo(null, text_prompt, true);
			var promptLabel = Styles.GetPromptLabel(info);
			(promptLabel, ansi_prompt) = GetConfirmationPrompt(promptLabel, ansi_prompt);

			var defaultValue = ansi_prompt.DefaultValue;
			info.defaultValue = defaultValue;

			try
			{

				if (timeout != default(TimeSpan))
				{
					// Save cursor position
					ConsoleOut_Write(text_prompt);
					(int left, int top) = (System.Console.CursorLeft, System.Console.CursorTop);
					Position? timerPos = null;


					if (timerPosition == RelativePosition.Right)
					{
						Padding_ leftpadding = new Padding_(2, 0, 0, 0);
						timerPos = new Position(new ValueTuple<int?, int?>(left, top)).AddWidth(leftpadding);
						ClearLine(pos: timerPos, relativePos: timerPosition);
					}
					else if (timerPosition == RelativePosition.Down)
					{

						ConsoleOut_WriteLine("");
						timerPos = new Position(0, top + 1);
					}

					// first clear
					ClearLine(pos: timerPos, relativePos: timerPosition);

					while (true)
					{
						int secondsLeft = timeoutInSeconds - (int)(DateTime.Now - startTime).TotalSeconds;
						if (secondsLeft <= 0)
							break;

						ClearLine(pos: timerPos, relativePos: timerPosition);
						ConsoleOut_Write(ConsoleUI.Utils.ColorUtils.Gray($"Waiting...{secondsLeft} secs."));

						SetPosition((left, top));

						if (AnsiConsole.Console.Input.IsKeyAvailable())
						{
							ClearLine(pos: timerPos, relativePos: timerPosition);
							break;
						}
						else
							await Task.Delay(1000);
					}


					// Rechecked here to tell an expired countdown apart from a key press, since
					// both leave the loop.
					if ((timeoutInSeconds - (int)(DateTime.Now - startTime).TotalSeconds) <= 0)
					{
						if (DebugLevel.DebugAll.IsLevel())
							ConsoleOut_WriteLine($"[red]Timeout![/] Using default value: " + $"[green]{defaultValue}[/]");
						return defaultValue;
					}

					// last clear
					ClearLine(new Position(new ValueTuple<int?, int?>(left, top)));
				}

				// Runs the prompt on the thread pool and awaits it.
				var promptTask = Task.Run(() => ConsoleOut_Prompt<bool>(ansi_prompt, info));

				bool result = await promptTask;
				return result;
			}
			catch (OperationCanceledException)
			{
				AnsiConsole.MarkupLine($"\n[red]Operation canceled![/] Returning default value: [green]{defaultValue}[/]");
				return defaultValue;
			}
		}

		private void SetPosition((int, int) pos)
		{
			var (left, top) = pos;
			System.Console.SetCursorPosition(left, top);
		}

		/// <summary>
		/// Without a relative position, the whole row is blanked and the cursor is left at column
		/// 0. With Right, it blanks from p.Left to the window edge, for example 50 spaces at column
		/// 30 of 80, and then puts the cursor back at p. Any other position changes nothing.
		/// </summary>
		private static void ClearLine(Position? pos = null, RelativePosition? relativePos = null)
		{
			Position p = pos ?? utils.CursorPosition;
			{
				if (relativePos == null)
				{
					utils.SetPosition(new Position(0, p.Top));
					AnsiConsole.Markup(new string(' ', System.Console.WindowWidth));
					utils.SetPosition(new Position(0, p.Top));
				}
				else if (relativePos == RelativePosition.Right)
				{
					AnsiConsole.Markup(new string(' ', System.Console.WindowWidth - p.Left));
					utils.SetPosition(p);
				}
			}
		}

		/// <summary>
		/// Created by the first multi-line read and reused by every later read.
		/// </summary>
		public RadLine.LineEditor? LineEditor { get; set; }

		public List<string>? UserHistory { get; set; }

		public IEnumerable<IMessage>? History { get; set; }

		public List<FileInfo>? Attachments { get; set; }

		/// <summary>
		/// The first call builds the line editor from the config, the user history, the body text
		/// and the files, and returns the text it reads. Later calls reuse that editor, so those
		/// arguments have no further effect.
		/// </summary>
		public async Task<string?> ControleOut_ReadLine(string? header, string bodytext, bool confirm_stop = true, LineEditorConfig? config = null, List<tornevo.Core.ORM.Model.FilesInfo>? files = null)
		{
			Panel? panel = null;
			if (header != null)
				panel = new(header);
			if (LineEditor == null)
			{
				(var text, LineEditor) = await InputMultipleLines.MultilePrompt(LineEditor, config, UserHistory, confirm_stop, bodytext, files);
				return text;
			}
			else
				return await LineEditor.ReadLine(System.Threading.CancellationToken.None);
		}

		/// <summary>
		/// Blocks until RequestInteractiveComponent has asked any running component to stop, then
		/// renders the prompt with the given or the default styles. ResumeComponent runs after the
		/// answer is read.
		/// </summary>
		private async Task<T> ConsoleOut_Prompt<T>(IPrompt<T> ansiPrompt, ControlInfo? info = null, IAnsiConsoleStyles? styles = null)
		{
			bool ready = AsyncHelper.BlockUntilCompletion(() => RequestInteractiveComponent());
			if (ready)
			{
				if (styles == null)
					styles = Styles;
				var res = ansiPrompt.ConfigureRender(info!, styles);
				ResumeComponent();
				return res;
			}
			return await Task.FromResult(default(T)!);
		}



		private string Esc(string text) => text.EscapeMarkup();

		/// <summary>
		/// Forwards with no title renderable and passes the selection flag on as preserveResult.
		/// </summary>
		private T[]? Prompt<T>(string? title, PromptTypeEnum prompt, ValueTuple<T, string>[]? selections = null, T defaultValue = default!, bool perseveSelection = true)
		{
			return Prompt(null, title, prompt, selections, defaultValue, perseveSelection);
		}
		/// <summary>
		/// Writes an empty line first. It stores the default only when it differs from the type's
		/// default, styles the label, and pads an optional title by 3 columns on the left and
		/// right. It builds a text, secret, IP, list, text-choice or multi-choice prompt from the
		/// type. It returns a one-element array, the multi-choice values, or null when no prompt
		/// could be built, such as a selection type with no selections.
		/// </summary>
		private T[]? Prompt<T>(IRenderable? title, string? text, PromptTypeEnum prompt, ValueTuple<T, string>[]? selections = null, T defaultValue = default!, bool? preserveResult = null)
		{
			const int minSelectionsForSearch = 5;
			IPrompt<T>? ansiPrompt = null;
			IPrompt<List<T>>? ansiPromptMulti = null;
			ConsoleOut_WriteLine();
			var info = new ControlInfo();

			if (!defaultValue.IsNullOrDefault())
				info.defaultValue = defaultValue;

			info.label = text;
			if (preserveResult != null)
				info.writeResult = preserveResult.Value;

			text = Styles.GetPromptLabel(info);
			if (title != null)
				new Padder(title, new Spectre.Console.Padding(3, 0)).Write();

			if (prompt == PromptTypeEnum.Text || prompt == PromptTypeEnum.TextSecret)
			{
				ansiPrompt = new TextPrompt<T>(text!)
				{
					IsSecret = prompt == PromptTypeEnum.TextSecret,
				}.Configure(info);
			}
			else if (prompt == PromptTypeEnum.IPAddress)
			{
				ansiPrompt = IpAddressPrompt<T>().Configure(info);
			}
			else if (selections != null && selections.Any())
			{
				var enumerable = selections.Select(x => x.Item1);
				if (prompt == PromptTypeEnum.TextSelection || prompt == PromptTypeEnum.ListSelection)
				{
					if (prompt == PromptTypeEnum.ListSelection)
					{
						// Search is turned on once there are more than minSelectionsForSearch
						// choices, so six or more.
						ansiPrompt = ListSelectionPrompt<T>(text, selections, minSelectionsForSearch)!.Configure(info);
					}
					else
					{
						ansiPrompt = new TextPrompt<T>(text!).AddChoices(enumerable);
						if (defaultValue != null)
							(ansiPrompt as TextPrompt<T>)!.DefaultValue(defaultValue);

						ansiPrompt.Configure(info);
					}

				}
				if (prompt == PromptTypeEnum.MultiListSelection)
				{
					ansiPromptMulti = MultiListSelectionPrompt<T>(text, enumerable);
					ansiPromptMulti!.Configure(info);
				}
			}

			if (ansiPrompt != null)
			{
				T res = AsyncHelper.BlockUntilCompletion(() => ConsoleOut_Prompt(ansiPrompt, info));
				return [res];
			}
			else if (ansiPromptMulti != null)
			{
				return AsyncHelper.BlockUntilCompletion(() => ConsoleOut_Prompt(ansiPromptMulti, info)).ToArray();
			}

			return null;
		}
		/// <summary>
		/// A null label becomes "Selected" and gets a colon if it lacks one. Null values show as
		/// "-".
		/// </summary>
		private string PreparePromptResult<T>(string text, IEnumerable<T> result)
		{
			PreparePromptResultCommon(ref text, result);
			return text + ": " + result.Select(x => x?.ToDefaultString() ?? "-").ToText(",");
		}

		private void PreparePromptResultCommon<T>(ref string text, T result)
		{
			if (text == null)
				text = "Selected";
			text = text.AppendIfMissing(":");
		}
		private string PreparePromptResult<T>(string text, T? result)
		{
			PreparePromptResultCommon(ref text, result);
			return text + ": " + (result?.ToDefaultString().AnsiStyle(x => x.InputPromptStyle) ?? "-");
		}

		/// <summary>
		/// Renders the item with args and marks it Logged, then maps its kind to a dialog type and
		/// shows it with borders. For request-exception items, the exception is passed on so its
		/// details are appended.
		/// </summary>
		public override OutResult ShowDialog(tornevo.Core.API.ResultItem resultitem, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args)
		{
			var text = resultitem.ToString(args);
			text = text?.EnsureMarkup(true);
			resultitem.Logged = true;
			return ShowDialog(text, title, choices, OutBase.FromResultKind(resultitem.Kind), sanitize, false, true, exc: (resultitem as ResultRequestExceptionItem)?.Exception);
		}



		/// <summary>
		/// Choices are added grouped by their label, so items with the same label end up next to
		/// each other, with groups in order of first appearance. For example, labels a, b, a give
		/// the values in order 1, 3, 2.
		/// </summary>
		private IPrompt<T> ListSelectionPrompt<T>(string? text, ValueTuple<T, string>[]? selections, int? minSelectionsForSearch = 5)
		{
			var prompt = new SelectionPrompt<T>();
			if (text?.Any() == true && text != null)
				prompt.Title = text;

			if (selections?.Count() > minSelectionsForSearch && minSelectionsForSearch != null)
				prompt.SearchEnabled = true;

			var grouped = selections!.GroupBy(x => x.Item2);
			foreach (var group in grouped)
				prompt.AddChoices(group.Select(x => x.Item1).ToArray());

			IPrompt<T> p = prompt;
			return p;
		}

		private IPrompt<List<T>> MultiListSelectionPrompt<T>(string? text, IEnumerable<T> items)
			=> new MultiSelectionPrompt<T>().Title(text).AddChoices(items);

		/// <summary>
		/// Input is accepted when NetworkEndPoint.Validate reports Finished; otherwise the red
		/// error message is shown and the user is asked again.
		/// </summary>
		private IPrompt<T> IpAddressPrompt<T>() => new TextPrompt<T>("Enter [green]IP Address[/]:")
		.PromptStyle("cyan")
		.ValidationErrorMessage("[red]Invalid IP address[/]")
		.Validate(input =>
		{
			return tornevo.Core.API.Networking.NetworkEndPoint.Validate(input as string).Finished;
		});



		private async Task<bool> PromptConfirmation(string text, TimeSpan timeSpan)
		{
			return await ConsoleOut_Confirmation(text, timeSpan);
		}

		/// <summary>
		/// Sends strings and renderables to their own overloads in order. Parts of any other type
		/// are skipped.
		/// </summary>
		public void ConsoleOut_Write(params object[] parts)
		{
			foreach (var part in parts)
			{
				if (part is string strPart)
					ConsoleOut_Write(strPart);
				else if (part is IRenderable renderablePart)
					ConsoleOut_Write(renderablePart);
			}
		}


		/// <summary>
		/// Maps the input kind to a prompt type and prints the title and body in prompt mode. A
		/// multi-line kind reads through the line editor; any other kind uses a TextPrompt whose
		/// label is the body, with a non-empty check when the input is required. An empty or null
		/// answer is replaced by the requirement's default when one is set.
		/// </summary>
		public override async Task<string?> ShowInputBox(string bodyText, string? title = null, string? initialValue = null,
			OutChoices choices = OutChoices.YesNo,
			InputRequirement? requirement = null,
			InputKindEnum inputKind = InputKindEnum.SingleLine)
		{
			requirement = requirement ?? new InputRequirement(false);
			PromptTypeEnum prompt = inputKind == InputKindEnum.Secret ? PromptTypeEnum.TextSecret : inputKind == InputKindEnum.MultiLine ? PromptTypeEnum.Multiline : PromptTypeEnum.Text;

			var parts = ToParts(title, bodyText, false);
			PrintContent(parts, ConsoleOut.UseBorders(), prompt: prompt);
			string? result;


			if (inputKind == InputKindEnum.MultiLine)
			{
				result = await ControleOut_ReadLine(title, bodyText, confirm_stop: false);

			}
			else
			{
				var promptStyle = new TextPrompt<string>(bodyText);
				if (requirement.IsRequired)
				{
					promptStyle.Validate(value =>
					!string.IsNullOrEmpty(value) ? ValidationResult.Success() : ValidationResult.Error("Input cannot be empty")
					);
				}

				result = promptStyle.ConfigureRender();
			}

			if (String.IsNullOrEmpty(result) && requirement.DefaultValue != null)
			{
				result = requirement.DefaultValue;
			}

			return result;
		}

		/// <summary>
		/// Ordering by "not the default" puts the default first. OrderBy is stable, so the other
		/// values keep their declared order. For example, A, B, C with default B gives B, A, C.
		/// </summary>
		public T ShowLookup<T>(string text, T defaultvalue) where T : struct
		{
			var choices = Enum.GetValues(typeof(T)).Cast<T>().OrderBy(choice => !choice.Equals(defaultvalue)).ToList();

			var menu = new SelectionPrompt<T>()
				.Title(text)
				.AddChoices(choices);

			T selected = AnsiConsole.Prompt(menu);

			return selected;
		}

		/// <summary>
		/// Echoes the labeled answer only when both the writeResult argument and info.writeResult
		/// are true.
		/// </summary>
		public T RenderPrompt<T>(ControlInfo info, IPrompt<T> prompt, bool writeResult, IAnsiConsoleStyles styles)
		{
			T res = default!;

			res = AnsiConsole.Prompt<T>(prompt);

			if (writeResult)
			{
				if (info?.writeResult ?? false)
					this.WriteLine(styles.GetPromptLabel(info!, res?.ToDefaultString()));
			}
			return res;
		}

		public override Task<bool> ShowDeletionConfirmation()
		{
			return base.ShowDeletionConfirmation();
		}

		/// <summary>
		/// Shows the text as an OK information message under the caption. It returns null instead
		/// of a Result.
		/// </summary>
		public override API.Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information, string? image = null, CornerPosition position = CornerPosition.BottomRight, bool placeRelativeToForm = false)
		{
			ShowInfo(text, OutChoices.OK, caption, true);
			return null!;
		}
	}
}
