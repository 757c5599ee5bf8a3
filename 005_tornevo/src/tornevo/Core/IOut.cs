using tornevo.Core.API.Utils;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Spectre.Console;
using tornevo.Core.Model.Executor;
using tornevo.Core.Monitoring;
using System.Collections.Generic;
using tornevo.Core.Output;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using tornevo.Core.ORM.Model.Logging;

namespace tornevo.Core;

/// <summary>
/// The output contract for dialogs, prompts, progress and measurement, covering both console and UI
/// hosts.
/// </summary>
public interface IOut
{
	event EventHandler<CustomHyperlinkClickEventArgs> HyperlinkClick;
	event LoadedChangedHandler LoadedChanged;
	delegate void LoadedChangedHandler(bool isloading);
	TextDecorationBase TextFormat { get; }

	/// <summary>
	/// Macro that calls all available text window writers and displays message information.
	/// The text messages are cleaned, translated and decorated to add some highlight to the output. 
	/// The result of the user selection is returned, or None if user terminated the dialog.
	/// </summary>
	/// <param name="bodytext">Text content to display</param>
	/// <param name="title">The message header caption</param>
	/// <param name="choices">Button selection list</param>
	/// <param name="dialogtype">Category of the dialog</param>
	/// <param name="sanitize">Convert text to invariant format and replace all known or unknwon formats instead of substirings</param>
	/// <param name="istextbox">Allow for multiline edit mode</param>
	/// <returns>Returns the result of user selection</returns>
	OutResult ShowDialog(string bodytext, string title, OutChoices choices = OutChoices.OK,
		DialogType dialogtype = DialogType.None, bool sanitize = true,
		bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default,
		Exception exc = null, string[] message_extra = null, object uccontrol = null,
		OutResult? defaultValue = null, int autoclose = 0);

	/// <summary>
	/// Macro that calls all available text window writers and displays message information from ResultItem properties.
	/// The ResultItem is converted to Text before displayed by calling DumpTo() extensio to a string content.
	/// The text messages are cleaned, translated and decorated to add some highlight to the output. 
	/// The result of the user selection is returned, or None if user terminated the dialog.
	/// </summary>
	/// <param name="resultitem">The item that contains the message information</param>
	/// <param name="title">The message header caption</param>
	/// <param name="choices">Button selection list</param>
	/// <param name="sanitize">Convert text to invariant format and replace all known or unknwon formats instead of substirings</param>
	/// <returns>Returns the result of user selection</returns>
	OutResult ShowDialog(ResultItem resultitem, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args);

	/// <summary>
	/// Macro that calls all available text window writers and feedback results from a Result object.
	/// Warnings and Errors are included in the result information.
	/// Also flags for showing extra properties can be included.
	/// The result information is converted to Text before displayed.
	/// The resulting text is cleaned, translated and decorated to add some highlight to the output. 
	/// The result of the user selection is returned, or None if user terminated the dialog.
	/// </summary>
	/// <typeparam name="T">Type of IResult</typeparam>
	/// <param name="title">The message header caption</param>
	/// <param name="choices">Button selection list</param>
	/// <param name="sanitize">Convert text to invariant format and replace all known or unknwon formats instead of substirings</param>
	/// <returns>Returns the result of user selection</returns>
	OutResult ShowDialog<T>(Result<T> res, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args)
		where T : class;

	/// <summary>
	/// By default a retry is not set. The tuple gives the number of retries and the delay between
	/// them in seconds.
	/// </summary>
	ResultPair<T, OutResult> ShowTask<T>(string text, ProgressTask<T> task, Func<T, string> text_oncomplete = null, OutChoices choices = OutChoices.OKCancel, (int retry_count_total, int retry_delay_seconds)? retry = null);
	/// <summary>
	/// When false, a dialog cannot wait for the user, so callers should rely on default values.
	/// </summary>
	bool IsInteractive { get; }

	Result ShowProgress(int numtasks, Func<ProgressInstance, Result> task);
	T Status<T>(string caption, Func<StatusContext, T> action);

	/// <summary>
	/// Adds an exception and extra lines to the plain error dialog.
	/// </summary>
	OutResult ShowError(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true, bool fixedwidth = false, bool istextbox = false,
		Exception exc = null, string[] message_extra = null);
	OutResult ShowError(params string[] textlines);
	OutResult ShowWarning(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true);
	OutResult ShowQuestion(string bodytext, OutChoices choices = OutChoices.YesNo, string title = null, bool sanitize = true, OutResult? defaultchoice = null, TimeSpan timeOut = default);
	/// <summary>
	/// continue_text and continue_choice offer an extra option that returns a fixed result.
	/// </summary>
	OutResult ShowQuestion(string bodytext, string continue_text, OutChoices choices = OutChoices.YesNo, OutResult continue_choice = OutResult.Yes, string title = null, bool sanitize = true, TimeSpan timeOut = default);
	OutResult ShowSuccess(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true);
	OutResult ShowInfo(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true);
	/// <summary>
	/// Returns both the parsed value and the button chosen, so a cancel can be told apart from
	/// empty input.
	/// </summary>
	Task<(T result, OutResult choice)> ShowInputBox<T>(string bodytext, string title = null, string initialValue = null,
		OutChoices choices = OutChoices.YesNo, InputRequirement requirement = null, InputKindEnum inputKind = InputKindEnum.SingleLine);
	Task<string> ShowInputBox(string bodytext, string title = null, string initialValue = null,
		OutChoices choices = OutChoices.YesNo, InputRequirement requirement = null, InputKindEnum inputKind = InputKindEnum.SingleLine);
	Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information, string image=null, CornerPosition cornerPosition = CornerPosition.BottomRight, bool placeRelativeToForm = false);
	/// <summary>
	/// Maps key presses to enum results. A defaultresult is returned when no mapped key applies.
	/// </summary>
	T ShowPromptKey<T>(string bodytext, Dict<T, IEnumerable<ConsoleKeyInfo>> results, string selections = null, T? defaultresult = null) where T : struct, Enum;
	OutResult ShowPromptKey(string caption, IEnumerable<ConsoleKeyInfo> resultcancel, IEnumerable<ConsoleKeyInfo> resultok, string selections = null, OutResult? defaultresult = null);

	/// <summary>
	/// Start and Complete bracket a measurement; Complete closes the one most recently started.
	/// </summary>
	TaskMeasurement StartMeasurement(string name);
	Result CompleteMeasurement(TaskStateEnum status = TaskStateEnum.Completed);
	TrackedTaskMeasurement GetMeasurement();

	/// <summary>
	/// The caller attributes are filled by the compiler so the call site can be traced; do not pass
	/// them.
	/// </summary>
	void LoadingApp(string text = null, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0);
	void Progress(ProgressInstance prog, Func<string> caption = null);
	void RestoreApp([CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0);
	void WaitCursor();
	void RestoreCursor();
	bool Loaded { get; set; }
	void DoEvents();
	InternetActionResult CheckInternet(bool? forceinternet);

	void ToConsoleError(string header_table);

	object CreateTextControl(string content, bool font_fixedwidth = false, bool autowrap = true);
	object CreateLabelControl(string content, bool font_fixedwidth = false, bool autowrap = true);

	/// <summary>
	/// Runs the action on the thread that owns the UI.
	/// </summary>
	void SafeInvoke(Action<object> action, object arg);
	T SafeInvoke<T>(Func<object, T> func, object arg);
	object InvokeBoxCommand(Func<object, object> func, object obj);
	Task<Result<T>> InvokeBoxCommand<T>(Func<object, Result<T>> func, object obj);
	(T value, OutResult result) ShowLookup<T>(string bodytext, List<T> datasource,
		string title = null, string defaultvalue = null, LookupViewType viewType = LookupViewType.List,
		OutChoices choices = OutChoices.OKCancel, string[] columns = null, string emptyListText = null)
		where T : CodeCaptionPair;
}

/// <summary>
/// A rule whose Expression decides from a user and a value; Ask collects that value.
/// </summary>
public interface IRuleSettings
{
    string Description { get; }
    Func<IAMUser, object, bool> Expression { get; }
    IEnumerable<object> Selections { get; }
    List<CodeCaptionPair> GetCaptions();
    void Ask();
    object value { get; }
}

public interface IExecutableContext
{
    ExecutableContext ExecutableTasks { get; set; }
}
