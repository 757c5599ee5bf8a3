using ConsoleUI.Utils;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.Output.Components;
using tornevo.Core.ORM.Model.Logging;
using Spectre.Console;

namespace tornevo.Core;

/// <summary>
/// Output to console
/// </summary>
public abstract class ConsoleOut : OutBase
{
	/// <summary>
	/// set automatic result.
	/// </summary>
	public static OutResult? AutoResult = null;

	/// <summary>
	/// Gets the styles.
	/// </summary>
	/// <value>
	/// The theme.
	/// </value>
	public IAnsiConsoleStyles Styles => AnsiComponentsUtils.AllThemes[Theme];

	/// <summary>
	/// set theme colors
	/// </summary>
	/// <value>
	/// The theme.
	/// </value>
	public StyleTheme Theme { get; set; } = StyleTheme.NordicMinimal;

	/// <summary>
	/// Gets a value indicating whether this instance has console.
	/// </summary>
	public bool console_present {
		get {
			// The result is cached after the first check, so a console that changes later is not
			// detected again.
			if (!_console_present.HasValue) {
				// Redirected output via LogOut counts as no console, without probing the window.
				if (!IsConsole) _console_present = false; else {
					_console_present = true;

					// Reading WindowHeight throws when no real terminal exists, as in cloud hosts.
					// The throw is what marks the console absent.
					try {
						// could throw exception on cloud
						int Height = System.Console.WindowHeight;
					}
					catch {
						_console_present = false;
					}
				}
			}
			return _console_present.Value;
		}
	}

	/// <summary>
	/// Gets a value indicating whether the log goes to the text writer.
	/// </summary>
	public bool UseLogOut { get; private set; }

	/// <summary>
	/// Gets a value indicating whether output goes to the console.
	/// </summary>
	protected bool IsConsole => LogOut == null;

	/// <summary>
	/// Gets the id of the current progress.
	/// </summary>
	private int progress_id => progress?.Id ?? 0;

	/// <summary>
	/// Outputs to another textwriter.
	/// </summary>
	private TextWriter LogOut = null;

	/// <summary>
	/// out text writer
	/// </summary>
	/// <value></value>
	protected TextWriter Out = Console.Out;

	/// <summary>
	/// quick method on how to refresh to a certain line
	/// </summary>
	protected tornevo.Core.ORM.Model.ProgressInstance? progress = null;

	/// <summary>
	/// 
	/// </summary>
	private readonly object progress_lock = new object();

	/// <summary>
	/// 
	/// </summary>
	private int progress_currentpos = 0;

	/// <summary>
	/// 
	/// </summary>
	protected TimeSpan DefaultPromptTimeout = TimeSpan.FromSeconds(10);

	/// <summary>
	/// windoze unmanaged function to allow console writing
	/// </summary>
	/// <returns></returns>
	[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
	private static extern bool AllocConsole();

	/// <summary>
	/// windoze unmanaged function to allow console writing
	/// </summary>
	/// <param name="pid"></param>
	/// <returns></returns>
	[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "AttachConsole")]
	private static extern bool AttachConsole(int pid);

	/// <summary>
	/// windoze unmanaged function to allow console writing
	/// </summary>
	/// <returns></returns>
	[System.Runtime.InteropServices.DllImport("kernel32.dll", EntryPoint = "FreeConsole")]
	private static extern bool FreeConsole();
	private static bool _DisableBordersOnce = false;
	private static bool _IncludeBorders = true;
	private static string animation = @"|/-\";
	private static int animation_idx = 0;
	private static int totallength = 20;
	private bool? _console_present;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConsoleOut"/> class.
	/// </summary>
	protected ConsoleOut() {
	}

	/// <summary>
	/// Attaches the console.
	/// </summary>
	/// <param name="forcenew">if set to <c>true</c> [forcenew].</param>
	public static void AttachParentConsole(bool forcenew = false) {
		// Attaches to the parent process console (-1). If there is none, or forcenew is set, a new
		// console is allocated. These are Windows kernel32 calls; elsewhere (Mono) the process
		// already writes to the terminal it was started from.
		if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
		if (forcenew || !AttachConsole(-1)) AllocConsole();
	}

	/// <summary>
	/// disable borders once.
	/// </summary>
	/// <returns></returns>
	public static bool DisableBordersOnce() => _DisableBordersOnce = true;

	/// <summary>
	/// Sets the borders.
	/// </summary>
	/// <param name="on">if set to <c>true</c> [on].</param>
	public static void SetBorders(bool on) => _IncludeBorders = on;
	/// <summary>
	/// check the internet result.
	/// </summary>
	/// <param name="forceinternet">if there is internet.</param>
	/// <returns>
	///   <br />
	/// </returns>
	public override InternetActionResult CheckInternet(bool? forceinternet) {
		// Always reports internet OK. forceinternet is ignored.
		return new InternetActionResult() { InternetResult = InternetResultEnum.OK };
	}

	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <param name="dialogtype">The dialogtype.</param>
	/// <returns></returns>
	public virtual (Color, Color?) DialogTypeToColor(DialogType dialogtype) {
		var style = dialogtype switch {
			DialogType.Success => Styles.SuccessStyle,
			DialogType.Warning => Styles.DefaultValueStyle,
			DialogType.Error => Styles.ErrorStyle,
			DialogType.Information => Styles.LabelPromptStyle,
			DialogType.Question => Styles.TableHeaderStyle,
			_ /* DialogType.OtherText */ => Styles.InputPromptStyle,
		};
		return (style.Foreground, style.Background);
	}

	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <param name="dialogtype">The dialogtype.</param>
	/// <param name="isfill"></param>
	/// <returns></returns>
	public static string DialogTypeToDXColorName(DialogType dialogtype, bool isfill) {
		return dialogtype switch {
			DialogType.Success => "@Success",
			DialogType.Warning => "@Warning",
			DialogType.Error => "@Critical",
			DialogType.Information => "@Information",
			DialogType.Question => "@Question",
			DialogType.None => isfill ? "@Window" : "@WindowText",
			_ /* DialogType.OtherText */ => isfill ? "@Window" : "@WindowText",
		};
	}

	/// <summary>
	/// Toes the console error.
	/// </summary>
	/// <param name="text">Input text</param>
	public override void ToConsoleError(string text) {
		Console.Error.WriteLine(text);
	}

	/// <summary>
	/// Monitors the keypress.
	/// </summary>
	/// <param name="timeout">The timeout.</param>
	/// <returns></returns>
	public ConsoleKeyInfo MonitorKeypress(TimeSpan? timeout) {
		System.Threading.CancellationTokenSource? cs = null;
		if (timeout != null) cs = new System.Threading.CancellationTokenSource(timeout.Value);
		// ReadKey blocks until a key arrives. The token is never passed to it, so the timeout does
		// not cut the wait short.
		ConsoleKeyInfo cki = (Console.ReadKey(true));
		cs?.Cancel();
		return cki;
	}

	/// <summary>
	/// Monitors the key press ASYNC.
	/// </summary>
	/// <param name="timeout">The timeout.</param>
	/// <returns></returns>
	public ConsoleKeyInfo MonitorKeyPressAsync(TimeSpan? timeout)
		=> Task.Run(() => MonitorKeypress(timeout)).ConfigureAwait(false).GetAwaiter().GetResult();

	/// <summary>
	/// Reads the input from console.
	/// </summary>
	/// <param name="ispassword">if set to <c>true</c> [ispassword].</param>
	/// <param name="defaultvalue">The defaultvalue.</param>
	/// <returns></returns>
	public string ReadInputFromConsole(bool ispassword, string defaultvalue) {
		string result = "";
		if (!ispassword) {
			// An empty line, or null at end of input, falls back to defaultvalue. Password input
			// never uses the default.
			result = Console.ReadLine();
			if (string.IsNullOrEmpty(result))
				result = defaultvalue;
		} else {
			while (true) {
				var info = MonitorKeypress(null);
				// Backspace on an empty password does nothing. Otherwise "\b \b" erases the last
				// echoed asterisk.
				if (info.Key == ConsoleKey.Backspace) {
					if (result.Length > 0) {
						result = result.Substring(0, result.Length - 1);
						System.Console.Write("\b \b");
					}
				} else if (info.Key == ConsoleKey.Enter) {
					break;
				} else {
					// Every other key is appended, including control keys such as Tab and arrows
					// with their KeyChar.
					result += info.KeyChar;
					System.Console.Write("*");
				}
			}
		}

		return result;
	}

	/// <summary>
	/// Sets the output.
	/// </summary>
	/// <param name="outwriter">The outwriter.</param>
	public void SetOut(TextWriter outwriter) {
		try {
			if (outwriter != null) {
				// The Lambda writer is never installed as Console.Out. Its plain WriteLine goes
				// back to the base TextWriter rather than to the logger.
				if (outwriter is not AWSLambdaLogTextWriter) {
					Console.SetOut(outwriter);
				}
			}
		} catch (System.Exception exc) {
			// The exception is logged and then rethrown, so callers still see the failure.
			Log.Exc(exc);
			throw;
		}
	}

	/// <summary>
	/// Sets the output console.
	/// </summary>
	/// <param name="filename">The filename.</param>
	public void SetOutToConsole(string filename = null) {
		// Does nothing if output is already on the console. Otherwise it closes the redirect
		// writer and restores the writer saved in Out. The filename parameter is unused.
		if (LogOut != null) {
			LogOut?.Close();
			LogOut = null;
			SetOut(Out);
		}
	}

	/// <summary>
	/// Sets the output file.
	/// </summary>
	/// <param name="filename">The filename.</param>
	public void SetOutToFile(string filename = null) {
		try {
			// Redirects only once UseLogOut is set. An existing LogOut is reused, not reopened.
			if (UseLogOut)
				if (LogOut == null) {
					// The writer from the configured log output comes first. Otherwise a file is
					// opened in append mode, from the configured filename or Log.DefaultLogFile_2.
					LogOut = Configuration.LogfileOut?.GetTextWriter() ?? new StreamWriter(Configuration.LogfileOut?.GetLogFilename() ?? Log.DefaultLogFile_2, true);
					SetOut(LogOut);
				}
		} catch (Exception exc) {
			Log.Exc(exc);
			throw;
		}
	}

	/// <summary>
	/// set that log should go the file/console.
	/// </summary>
	public virtual void SetLogToTextWriter() {
		UseLogOut = true;
	}

	/// <summary>
	/// Sets the log to console.
	/// </summary>
	public virtual void SetLogToInteractiveConsole() {
		UseLogOut = false;
	}

	/// <summary>
	/// Shows the dialog.
	/// </summary>
	/// <param name="resultitem">The resultitem.</param>
	/// <param name="title">The title.</param>
	/// <param name="choices">The choices.</param>
	/// <param name="args">The arguments.</param>
	/// <returns></returns>
	public override OutResult ShowDialog(API.ResultItem resultitem, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args) {
		string mess = resultitem.ToString(args);
		mess = mess?.EnsureMarkup();
		return ShowDialog(mess, title, choices, DialogType.Information, sanitize, false,
						  false, default, (resultitem as API.ResultRequestExceptionItem)?.Exception);
	}

	/// <summary>
	/// 
	/// </summary>
	/// <param name="bodytext"></param>
	/// <param name="continue_text"></param>
	/// <param name="choices"></param>
	/// <param name="continue_choice"></param>
	/// <param name="title"></param>
	/// <param name="sanitize"></param>
	/// <param name="timeOut"></param>
	/// <returns></returns>
	public override OutResult ShowQuestion(string bodytext, string continue_text, OutChoices choices = OutChoices.YesNo, OutResult continue_choice = OutResult.Yes, string title = null, bool sanitize = true, TimeSpan timeOut = default)
	{
		// Always returns continue_choice, whatever was answered. The answer only decides whether
		// continue_text is shown.
		if (this.ShowQuestion(bodytext, choices, title, sanitize, null, timeOut) == continue_choice) {
			DisableBordersOnce();
			ShowInfo(continue_text, OutChoices.OK, null, true);
		}
		return continue_choice;
	}

	/// <summary>
	/// Shows the task.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="text">The text.</param>
	/// <param name="task">The task.</param>
	/// <param name="text_oncomplete">The text oncomplete.</param>
	/// <param name="choices">The choices.</param>
	/// <param name="retry">The retry information.</param>
	public override API.ResultPair<T, OutResult> ShowTask<T>(string text, ORM.Model.ProgressTask<T> task, Func<T, string> text_oncomplete = null, OutChoices choices = OutChoices.OKCancel, (int retry_count_total, int retry_delay_seconds)? retry = null) {

		// No retry tuple means zero retries, so the task runs once.
		var (retry_count_total, retry_delay_seconds) = retry ?? (0, 0);

		DisableBordersOnce();

		API.ResultPair<T, OutResult> result = new API.ResultPair<T, OutResult>();
		// This token comes from a new exception built around the task, not from a live source.
		// Nothing shown ever cancels it.
		var cancellationToken = new TaskCanceledException(task.Task).CancellationToken;
		ShowInfo(text, OutChoices.None, null, true);
		var t = new Task<API.ResultPair<T, OutResult>>(() => {
			ORM.Model.RetriesProgress? retries = null;
			// A retry counter exists only when retries are wanted. A null counter means the first
			// failure ends the loop.
			if (retry_count_total > 0) {
				retries = new ORM.Model.RetriesProgress(total: retry_count_total);
			}
			while (true) {
				if (retries != null) {
					retries.Next();
					Progress(retries, () => $"Retryng in {retry_delay_seconds} seconds...");
				}
				var r = base.ShowTask(text, task, text_oncomplete, choices);
				// An unfinished result is retried until the counter completes. Each failure adds a
				// warning that carries the attempt number, then the loop sleeps
				// retry_delay_seconds.
				if (!r.Finished) {
					if (retries == null || retries.IsCompleted) {
						result.MergeItems(r);
						return result;
					} else {
						result.AddWarning(r.GetFirstError.Message, null, null, null, null, retries.CurrentInt);
						Thread.Sleep(retry_delay_seconds * 1000);
						continue;
					}
				} else {
					// On success only the object is copied. Warnings from earlier attempts stay in
					// result.
					result.Object = r.Object;
					return result;
				}
			}
		}, cancellationToken);
		t.Start();
		var res = t.GetAwaiter().GetResult();

		// The completion text is shown only when the result checks out. Its answer goes into
		// Object2.
		if (res.CheckAndShow(false)) {
			if (text_oncomplete != null) {
				var finaloption = ShowInfo(text_oncomplete(res.Object), choices);
				result.Object2 = finaloption;
			}
		}
		return result;
	}

	/// <summary>
	/// Gets the caption choices.
	/// </summary>
	/// <param name="choices">The choices.</param>
	/// <returns></returns>
	public static ((OutResult result, ConsoleKey consolekey)[] buttons, OutResult defaultbutton, string text)? GetChoicesSelection(OutChoices choices) {
		// OK and None return null, meaning no key is needed. Unlisted choice sets throw because
		// they need real interaction.
		switch (choices) {
			case OutChoices.OK:
			case OutChoices.None:
				return null;

			case OutChoices.OKCancel: return
						   (new[] { GetResultKey(OutResult.OK), GetResultKey(OutResult.Cancel) }, OutResult.OK, "[O]K, [C]ancel");

			case OutChoices.YesNo: return
						   (new[] { GetResultKey(OutResult.Yes), GetResultKey(OutResult.No) }, OutResult.Yes, "[Y]es, [N]o");

			case OutChoices.RetryCancel: return (
							   new[] { GetResultKey(OutResult.Retry), GetResultKey(OutResult.Cancel) }, OutResult.Retry, "[R]etry, [C]ancel");
			// The default button is Retry, not the first listed button.
			case OutChoices.AbortRetryIgnore: return (
				 new[] { GetResultKey(OutResult.Abort), GetResultKey(OutResult.Retry), GetResultKey(OutResult.Ignore) }, OutResult.Retry, "[A]bort, [R]etry, [I]gnore");

			case OutChoices.YesNoCancel: return (
							   new[] { GetResultKey(OutResult.Yes), GetResultKey(OutResult.No), GetResultKey(OutResult.Cancel) }, OutResult.Yes, "[Y]es, [N]o, [C]ancel");

			case OutChoices.YesAllNoCancel: return (
							   new[] {
								   GetResultKey(OutResult.Yes), GetResultKey(OutResult.AllYes), GetResultKey(OutResult.No), GetResultKey(OutResult.Cancel) }, OutResult.Yes, "[Y]es, [A]ll yes, [N]o, [C]ancel");

			// Continue uses O in the caption, but GetResultKey maps Continue to E, and
			// GetOutResult reads O.
			case OutChoices.CancelTryContinue: return (
							   new[] {
								   GetResultKey(OutResult.Cancel), GetResultKey(OutResult.TryAgain), GetResultKey(OutResult.Continue) },
								 OutResult.Continue,
								 "[C]ancel, [T]ry again, C[o]ntinue");


			default:
				throw new Exception("Needs user interaction!");
		}
	}

	/// <summary>
	/// Gets the out result.
	/// </summary>
	/// <param name="choices">The choices.</param>
	/// <returns></returns>
	protected static (OutResult outputResult, ConsoleKey matchingKey)[]? GetOutResult(OutChoices choices) {
		return GetChoicesSelection(choices)?.buttons;
	}

	/// <summary>
	/// Gets the out result.
	/// </summary>
	/// <param name="cki">The cki.</param>
	/// <param name="choices">The choices.</param>
	/// <returns></returns>
	protected static OutResult GetOutResult(ConsoleKeyInfo cki, OutChoices choices) {
		// Any key not listed picks the last, negative option. For example, Q with YesNo gives No.
		if (choices == OutChoices.None) {
			return OutResult.None;
		} else if (choices == OutChoices.OK) {
			return OutResult.OK;
		} else if (choices == OutChoices.OKCancel) {
			if (cki.Key == ConsoleKey.O) {
				return OutResult.OK;
			} else {
				return OutResult.Cancel;
			}
		} else if (choices == OutChoices.YesNo) {
			if (cki.Key == ConsoleKey.Y) {
				return OutResult.Yes;
			} else {
				return OutResult.No;
			}
		} else if (choices == OutChoices.YesNoCancel) {
			if (cki.Key == ConsoleKey.Y) {
				return OutResult.Yes;
			} else if (cki.Key == ConsoleKey.N) {
				return OutResult.No;
			} else {
				return OutResult.Cancel;
			}
		} else if (choices == OutChoices.RetryCancel) {
			if (cki.Key == ConsoleKey.R) {
				return OutResult.Retry;
			} else {
				return OutResult.Cancel;
			}
		} else if (choices == OutChoices.YesAllNoCancel) {
			if (cki.Key == ConsoleKey.Y) {
				return OutResult.Yes;
			} else if (cki.Key == ConsoleKey.A) {
				return OutResult.AllYes;
			} else if (cki.Key == ConsoleKey.N) {
				return OutResult.No;
			} else {
				return OutResult.Cancel;
			}
		} else if (choices == OutChoices.CancelTryContinue) {
			if (cki.Key == ConsoleKey.O) {
				return OutResult.Continue;
			} else if (cki.Key == ConsoleKey.T) {
				return OutResult.TryAgain;
			} else {
				return OutResult.Cancel;
			}
		} else if (choices == OutChoices.AbortRetryIgnore) {
			if (cki.Key == ConsoleKey.R) {
				return OutResult.Retry;
			} else if (cki.Key == ConsoleKey.I) {
				return OutResult.Ignore;
			} else {
				return OutResult.Abort;
			}
		} else {
			throw new Exception("Needs user interaction!");
		}
	}

	/// <summary>
	/// Runs the one action.
	/// </summary>
	/// <param name="value"></param>
	/// <param name="subject">The subject.</param>
	public virtual void RunOne(Action value, string subject) => RunOne<int>(() => { value(); return 0; }, subject);

	/// <summary>
	/// Runs the on long.
	/// </summary>
	/// <param name="value"></param>
	/// <param name="subject">The subject.</param>
	public virtual void RunOneLong(Action value, string subject) => RunOneLong<int>(() => { value(); return 0; }, subject);

	/// <summary>
	/// Uses the borders.
	/// </summary>
	/// <returns></returns>
	protected static bool UseBorders() => _IncludeBorders;

	/// <summary>
	/// Runs a long task with progress
	/// </summary>
	public abstract T RunOneLong2<T>(Func<T> value, bool async = true,
		[System.Runtime.CompilerServices.CallerArgumentExpression("value")]
							 string methodExpression = "");

	/// <summary>
	/// runs any function call as a "try"  - writes default error if non occurs
	/// </summary>
	/// <param name="value"></param>
	public abstract void RunOneLong2(Action value,
		[System.Runtime.CompilerServices.CallerArgumentExpression("value")]
							 string methodExpression = "");

	/// <summary>
	/// runs a function
	/// </summary>
	public virtual T RunOne<T>(Func<T> value, string subject, bool async = true) {
		T res;
		// async runs the function on the thread pool but still waits for it, so the call blocks
		// either way.
		if (async) res = Task.Run(value).GetAwaiter().GetResult();
		else res = value();
		// Only an unfinished Result counts as failure, and it is logged once through Handled. Any
		// other return value logs Completed.
		if (res is tornevo.Core.API.Result result && !result.Finished) {
			if (!result.Handled) {
				LogStatus(LogTaskStatus.Failed, subject, result.ErrorsToString);
				result.Handled = true;
			}
		} else LogStatus(LogTaskStatus.Completed, subject);
		return res;
	}

	/// <summary>
	/// log a status/log task status
	/// </summary>
	/// <param name="status"></param>
	/// <param name="prefix"></param>
	/// <param name="other_message"></param>
	/// <param name="subject"></param>
	public virtual string LogStatus(LogTaskStatus status, string? subject = null, string? other_message = null, string? prefix = null) {
		// The status's LogAttribute supplies both the caption and the severity. It is assumed to
		// exist, since attr is used without a null check.
		var attr = status.GetEnumAttr<LogAttribute, LogTaskStatus>(false);
		var dlg = attr.Criticality;
		prefix = prefix ?? "LOG";
		var eval = attr.Caption;
		var eval2 = eval;
		var eval3 = status.ToString();
		// Subject and message are joined into lines. A single line gets the caption appended.
		// Several lines put the status name into the prefix instead.
		var message1 = new[] { subject, other_message }.ToTextLines(true, 1);
		if (!message1.IsMultiLine()) message1 = message1 + " " + eval2;
		else prefix = prefix + " " + eval3;
		// Any severity other than Error becomes Success.
		var rtn = LogInfo(message1, prefix, (dlg == DialogType.Error) ? dlg : DialogType.Success);
		return rtn;
	}

	/// <summary>
	///  sends info to the user interface.
	/// </summary>
	/// <param name="message">The message.</param>
	/// <param name="prefix">The prefix.</param>
	/// <param name="dialogType">Type of the dialog.</param>
	/// <returns></returns>
	private string LogInfo(string message, string prefix, DialogType dialogType) {
		// Only the message is shown. Prefix and dialog type are not used here.
		ShowInfo(message, OutChoices.OK);
		return message;
	}

	/// <summary>
	/// Runs the one long.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <param name="value">The value.</param>
	/// <param name="subject">The subject.</param>
	/// <param name="async"></param>
	/// <returns></returns>
	public virtual T RunOneLong<T>(Func<T> value, string subject, bool async = true) {
		string action = subject;

		// Logs Starting before running, then RunOne logs Completed or Failed.
		LogStatus(LogTaskStatus.Starting, action);
		var t = RunOne(value, subject, async);
		return t;
	}

	/// <summary>
	/// 
	/// </summary>
	/// <param name="choices"></param>
	/// <returns></returns>
	protected virtual string? GetChoicesText(OutChoices choices) {
		return GetChoicesSelection(choices)?.text;
	}

	/// <summary>
	/// Gets the control text.
	/// </summary>
	/// <param name="control">The control.</param>
	/// <returns></returns>
	protected override string GetControlText(object control) {
		// Only a headless text control has text. Anything else gives an empty string.
		if (control is HeadlessTextControl terminalTextbox) return terminalTextbox.Content;
		else return "";
	}

	/// <summary>
	/// Processes the parts of the title.
	/// </summary>
	/// <param name="title">The title.</param>
	/// <param name="dialogtype">The dialogtype.</param>
	protected virtual void ProcessParts(ref string title, DialogType dialogtype) {
		// Only errors and warnings get a default title and the theme colour.
		if (dialogtype == DialogType.Error || dialogtype == DialogType.Warning) {
			title = string.IsNullOrEmpty(title) ? dialogtype.ToDefaultString() : title;
			title = title.AnsiColor(DialogTypeToColor(dialogtype).Item1);
		}
	}

	/// <summary>
	/// Gets the result key.
	/// </summary>
	/// <param name="res">The res.</param>
	/// <returns></returns>
	private static (OutResult, ConsoleKey) GetResultKey(OutResult res) {
		// OK and None share the O key. Abort uses B although its caption shows A.
		var key = res switch {
			OutResult.OK => ConsoleKey.O,
			OutResult.Abort => ConsoleKey.B,
			OutResult.AllYes => ConsoleKey.A,
			OutResult.Cancel => ConsoleKey.C,
			OutResult.Continue => ConsoleKey.E,
			OutResult.Ignore => ConsoleKey.I,
			OutResult.No => ConsoleKey.N,
			OutResult.None => ConsoleKey.O,
			OutResult.Retry => ConsoleKey.R,
			OutResult.TryAgain => ConsoleKey.T,
			OutResult.Yes => ConsoleKey.Y,
			_ => ConsoleKey.Spacebar
		};
		return (res, key);
	}

	/// <summary>
	/// Resets the progress bar.
	/// </summary>
	/// <param name="prog"></param>
	private void ResetProgress(tornevo.Core.ORM.Model.ProgressInstance? prog) {
		if (prog != null) {
			progress = prog;
		}

		// A partly drawn progress line is ended with a newline, so later output starts on a fresh
		// line.
		if (progress_currentpos > 0) {
			progress_currentpos = 0;
			Console.Out.WriteLine();
		}
	}

	/// <summary>
	/// Writes the exception.
	/// </summary>
	/// <param name="ex">The ex.</param>
	/// <param name="format">The format.</param>
	public virtual void WriteException(Exception ex, ExceptionFormats format) {
		// When output is redirected, the exception is shown as plain text. Otherwise
		// Spectre.Console renders it in the chosen format.
		if (UseLogOut)
			ShowError(Log.Exc2String(ex));
		else
			AnsiConsole.WriteException(ex, format);
	}

}
