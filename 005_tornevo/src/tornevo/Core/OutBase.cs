using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Spectre.Console;

using Tlk.API.Licensing;

using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.SimplifiedHTML;
using tornevo.Core.Model.Executor;
using tornevo.Core.Monitoring;
using tornevo.Core.ORM.Model.Logging;
using Task = System.Threading.Tasks.Task;

using static tornevo.Core.API.CommonAPI;


namespace tornevo.Core;

/// <summary>
/// Headless base output: the virtual members do nothing, return defaults or pass straight through,
/// and an interactive front end overrides them.
/// </summary>
public abstract class OutBase : IOut
{
    public abstract bool IsInteractive { get; }


    protected abstract string GetControlText(object control);
	public abstract Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information, string image = null, CornerPosition position = CornerPosition.BottomRight, bool placeRelativeToForm = false);


	public virtual event IOut.LoadedChangedHandler LoadedChanged;
	public event EventHandler<CustomHyperlinkClickEventArgs> HyperlinkClick;
	protected void OnHyperlinkClick(CustomHyperlinkClickEventArgs e) => HyperlinkClick?.Invoke(this, e);

	public virtual string GetLogTitle(DebugAreas? debugarea, string text) =>
			new[] { debugarea != null ? $"[{debugarea}] " : "", text }.ToText();

    public static DialogType FromResultKind(API.ResultItemKindEnum kind)
    {
        switch (kind)
        {
            case API.ResultItemKindEnum.Error:
                return DialogType.Error;
            case API.ResultItemKindEnum.Warning:
                return DialogType.Warning;
            case API.ResultItemKindEnum.Information:
                return DialogType.Information;
            case API.ResultItemKindEnum.DataChanged:
                return DialogType.Success;
            default:
                return DialogType.None;
        }
    }

    /// <summary>
    /// The result item's kind chooses the dialog style; a null item gives an empty message and
    /// DialogType.None. The timeout and args beyond text formatting are not passed on.
    /// </summary>
    public virtual OutResult ShowDialog(API.ResultItem resultitem, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args)
    {
        string message = resultitem?.ToString(args) ?? "";
        return ShowDialog(message, title, choices, resultitem != null ? FromResultKind(resultitem.Kind) : DialogType.None, sanitize);
    }
    private ConsoleOut console => Configuration.ConsoleOut;

    /// <summary>
    /// A finished result is shown as a success with its object, an unfinished one as an error with
    /// its error items.
    /// </summary>
    public virtual OutResult ShowDialog<T>(Result<T> res, string title = "", OutChoices choices = OutChoices.OK, bool sanitize = true, TimeSpan timeOut = default, params string[] args)
        where T : class
    {
        string message = res == null ? "" : res.Finished ? res.Object?.ToString() ?? "" : res.ErrorsToString;
        return ShowDialog(message, title, choices, res == null ? DialogType.None : res.Finished ? DialogType.Success : DialogType.Error, sanitize, timeOut: timeOut);
    }

    /// <summary>
    /// Window shows a dialog for a specific time
    /// </summary>
    /// <param name="text">Body Text</param>
    /// <param name="title">Window Title</param>
    /// <param name="choices">buttons</param>
    /// <param name="dialogtype">Dialog is styled according to the type</param>
    /// <param name="sanitize">purge tags (html does support this)</param>
    /// <param name="fixedwidth">use fixed spacing font (html does support this)</param>
    /// <param name="istextbox">should the dialog content be provided as modifiable or not? (html does support this)</param>
    /// <param name="timeOut">auto close after predefined timeout </param>
    /// <param name="exc">exception for the text box</param>
    /// <param name="message_extra">additional text parameters to the text msg</param>
    /// <param name="uccontrol">replaces the text with a UserControl</param>
    /// <returns></returns>
    public virtual OutResult ShowDialog(string text, string title, OutChoices choices = OutChoices.OK, DialogType dialogtype = DialogType.None, bool sanitize = true, bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default, Exception exc = null, string[] message_extra = null, object uccontrol = null, OutResult? defaultValue = null, int autoclosea = 0)
    {
		// Only when the console output is in log mode is the dialog forwarded; defaultValue and
		// autoclosea are dropped on the way.
		Log.WriteLineDebug("Debugging ShowDialog: OutBase");
		if (console.UseLogOut)
		{
			Log.WriteLineDebug("Debugging ShowDialog: console.ShowDialog");
			// The default value and auto-close count are passed as null and 0 here whatever the
			// caller gave.
			return console.ShowDialog(text, title, choices, dialogtype, sanitize, fixedwidth, istextbox, timeOut, exc, message_extra, uccontrol, null, 0);
		}
		else
		{
			Log.WriteLineDebug("Debugging ShowDialog: default(OutResult)");
			// Without log output nothing is shown and callers get OutResult.None, never their
			// defaultValue, so a question must not treat None as consent.
			return OutResult.None;
		}
    }

    /// <summary>
    /// will display a message box with the /body/ text and an /X/ symbol
    /// the /OK/ button will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="bodytext">text to show on the window</param>
    /// <param name="choices">defines the options the prompt will show to the user, <see cref="OutChoices.OK"/> is the default</param>
    /// <param name="title">string shown on the window caption</param>
    /// <param name="sanitize">purge tags</param>
    /// <param name="exc">show the exception with the dialog</param>
    /// <param name="message_extra">extra string parameters that can be placed through into the message</param>
    /// <returns>/OK/ button, /Cancel/ button or default value in case none of those are available</returns>
    public OutResult ShowError(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true, bool fixedwidth = false, bool istextbox = false, Exception exc = null, string[] message_extra = null)
        => ShowDialog(bodytext, title, choices, DialogType.Error, sanitize, fixedwidth, istextbox, exc : exc, message_extra: message_extra);

    /// <summary>
    /// will display a message box with the text of the lines set as textlines, preceded by an /X/ symbol
    /// the /OK/ button will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="textlines">lines to show on the window</param>
    /// <returns>/OK/ button, /Cancel/ button or default value in case none of those are available</returns>
    public OutResult ShowError(params string[] textlines)
        => ShowError(string.Join(CommonAPI.NEWLINE, textlines));

    /// <summary>
    /// will display a message box with the /body/ text and a /?/ symbol
    /// the /Yes No/ buttons will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="bodytext">text to show on the window</param>
    /// <param name="choices">defines the options the prompt will show to the user, <see cref="OutChoices.YesNo"/> is the default</param>
    /// <param name="title">string shown on the window caption</param>
    /// <param name="sanitize">purge tags</param>
    /// <param name="defaultValue">specifies the result to return when the user interface should not appear</param>
    /// <returns>/Yes/Ok/ button, /No/ button or <paramref name="defaultValue"/> in case none of those are available</returns>
    public OutResult ShowQuestion(string bodytext, OutChoices choices = OutChoices.YesNo, string title = null, bool sanitize = true, OutResult? defaultValue = null, TimeSpan timeOut = default)
        => ShowDialog(bodytext, title, choices, DialogType.Question, sanitize, defaultValue: defaultValue, timeOut: timeOut);

    /// <summary>
    /// continue_text is not used here; continue_choice becomes the default value of the plain
    /// question.
    /// </summary>
    public virtual OutResult ShowQuestion(string bodytext, string continue_text, OutChoices choices = OutChoices.YesNo, OutResult continue_choice = OutResult.Yes, string title = null, bool sanitize = true, TimeSpan timeOut = default)
        => ShowQuestion(bodytext, choices, title, sanitize, continue_choice, timeOut: timeOut);

    /// <summary>
    /// will display a message box with the /body/ text and a /!/ symbol
    /// the /OK/ button will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="bodytext">text to show on the window</param>
    /// <param name="choices">defines the options the prompt will show to the user, <see cref="OutChoices.OK"/> is the default</param>
    /// <param name="title">string shown on the window caption</param>
    /// <param name="sanitize">purge tags</param>
    /// <returns>/OK/ button, /Cancel/ button or null (or any default value defined by the developer) in case none of those are available</returns>
    public OutResult ShowWarning(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true)
        => ShowDialog(bodytext, title, choices, DialogType.Warning, sanitize);

    /// <summary>
    /// will display a message box with the /body/ text and an /i/ symbol
    /// the /OK/ button will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="bodytext">text to show on the window</param>
    /// <param name="choices">defines the options the prompt will show to the user, <see cref="OutChoices.OK"/> is the default</param>
    /// <param name="title">string shown on the window caption</param>
    /// <param name="sanitize">purge tags</param>
    /// <returns>/OK/ button, /Cancel/ button or null (or any default value defined by the developer) in case none of those are available</returns>
    public OutResult ShowInfo(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true)
        => ShowDialog(bodytext, title, choices, DialogType.Information, sanitize);

    /// <summary>
    /// will display a message box with the /body/ text styled as a success
    /// the /OK/ button will be shown by default or otherwise set by the /choices/ parameter
    /// </summary>
    /// <param name="bodytext">text to show on the window</param>
    /// <param name="choices">defines the options the prompt will show to the user, <see cref="OutChoices.OK"/> is the default</param>
    /// <param name="title">string shown on the window caption</param>
    /// <param name="sanitize">purge tags</param>
    /// <returns>/OK/ button, /Cancel/ button or null (or any default value defined by the developer) in case none of those are available</returns>
    public OutResult ShowSuccess(string bodytext, OutChoices choices = OutChoices.OK, string title = null, bool sanitize = true)
        => ShowDialog(bodytext, title, choices, DialogType.Success, sanitize);


	/// <summary>
	/// In headless mode key prompts never wait for input and return None or default(T).
	/// </summary>
	public virtual OutResult ShowPromptKey(string caption, OutChoices choice, OutResult? defaultresult = null) =>
		OutResult.None;


	public virtual T ShowPromptKey<T>(string bodytext, Dict<T, IEnumerable<System.ConsoleKeyInfo>> results,
	                                  string selections = null,
	                                  T? defaultresult = null) where T : struct, Enum => default;
	/// <summary>
	/// Cancel and OK key sets may be null; they are stored in the map as given.
	/// </summary>
	public virtual OutResult ShowPromptKey(string caption,
	                                            IEnumerable<ConsoleKeyInfo> resultcancel = null,
	                                            IEnumerable<ConsoleKeyInfo> resultok = null,
	                                            string selections = null, OutResult? defaultresult = null) =>
		ShowPromptKey(caption, new Dict<OutResult, IEnumerable<ConsoleKeyInfo>>
		              {
			              {OutResult.Cancel, resultcancel},
			              {OutResult.OK, resultok},
		              }, selections, defaultresult);

	public virtual (T, OutResult) ShowLookup<T>(string bodytext, List<T> datasource, string title = null, string defaultvalue = null, LookupViewType viewType = LookupViewType.List, OutChoices choices = OutChoices.OKCancel, string[] columns = null, string emptyListText = null) where T : tornevo.Core.ORM.Model.CodeCaptionPair => default;

	/// <summary>
	/// Indicates whether the control has finished its startup.
	/// You need to manually change this from the control.
	/// Default: False
	/// </summary>
	public bool Loaded { get; set; }



    public virtual TextDecorationBase TextFormat => textformat;

    /// <summary>
    /// Sets the window/application to a loading state
    /// </summary>
    /// <param name="text">specifies the reason the window was set to a busy state</param>
    /// <param name="filepath"></param>
    /// <param name="membername"></param>
    /// <param name="line"></param>
    public virtual void LoadingApp(string text = null, [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0)
    {
    }

    /// <summary>
    /// Recover from a loading state
    /// </summary>
    /// <param name="filepath"></param>
    /// <param name="membername"></param>
    /// <param name="line"></param>
    public virtual void RestoreApp([CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0)
    {
    }

    /// <summary>
    /// Shows a waiting mouse cursor
    /// </summary>
    public virtual void WaitCursor()
    {
    }

    /// <summary>
    /// Shows a default mouse cursor
    /// </summary>
    public virtual void RestoreCursor()
    {
    }

    /// <summary>
    /// Equivalent of System.Windows.Forms.Application.DoEvents
    /// </summary>
    public virtual void DoEvents() => throw new Exception("Not Implemented");
    /// <summary>
    /// Checks internet connection and/or Host reachability
    /// </summary>
    /// <param name="forceinternet">Skips checking reachability if null</param>
    /// <returns></returns>
    public virtual InternetActionResult CheckInternet(bool? forceinternet) => throw new Exception("Not Implemented");
    /// <summary>
    /// Runs the action on the calling thread; a UI subclass can marshal it elsewhere.
    /// </summary>
    public virtual void SafeInvoke(Action<object> action, object arg) => action(arg);
    public virtual object InvokeBoxCommand(Func<object, object> func, object obj) => null;
    /// <summary>
    /// Returns a completed task holding a null result, so callers must check for null before
    /// reading it.
    /// </summary>
    public virtual Task<tornevo.Core.API.Result<T>> InvokeBoxCommand<T>(
		    Func<object, tornevo.Core.API.Result<T>> func,
		    object                             obj) => Task.FromResult((tornevo.Core.API.Result<T>)null);

	public virtual T SafeInvoke<T>(Func<object, T> func, object arg) => func(arg);

	/// <summary>
	/// Updates the progress bar of the loading app window
	/// </summary>
	/// <param name="prog"></param>
	/// <param name="caption"></param>
	public virtual void Progress(ORM.Model.ProgressInstance prog, Func<string> caption = null) { }

	public virtual object CreateTextControl(string content, bool font_fixedwidth = false, bool autowrap = true)
    {
        return new HeadlessTextControl(content, font_fixedwidth, autowrap);
    }

    public virtual object CreateLabelControl(string content, bool font_fixedwidth = false, bool autowrap = true)
    {
        return new HeadlessTextControl(content, font_fixedwidth, autowrap);
    }

    /// <summary>
    /// Shows an inline control with a label prompt and a default OK and Cancel button along with a progress. That control will execute the task and return the result
    /// </summary>
    /// <typeparam name="T">type of object resulting from the task</typeparam>
    /// <param name="text">Label above</param>
    /// <param name="task">task to be executed</param>
    /// <param name="text_oncomplete">text to be shown when the task is completed</param>
    /// <param name="choices">buttons</param>
    /// <param name="retry"></param>
    /// <returns></returns>
    public virtual ResultPair<T, OutResult> ShowTask<T>(string text, ORM.Model.ProgressTask<T> task,
                                                             Func<T, string> text_oncomplete = null,
                                                             OutChoices choices = OutChoices.OKCancel,
                                                             (int retry_count_total, int retry_delay_seconds)? retry = null)
    {
        // Blocks until the task finishes; a failure becomes an error on the result rather than an
        // exception, and the OutResult half stays at its default.
        ResultPair<T, OutResult> ret = new();

        try
        {
            var task_value = task.Task.ConfigureAwait(false).GetAwaiter().GetResult();
            ret.Object = task_value;
        }
        catch (Exception e)
        {
            // Only the message is kept; the stack trace of the failed task is lost.
            _ = ret.AddError(e.Message);
        }

        return ret;
    }
    /// <summary>
    /// No work is run here: the task delegate is never called and an empty result is returned.
    /// </summary>
    public virtual Result ShowProgress(int numtasks, Func<ORM.Model.ProgressInstance, Result> task)
    {
        var ret = new Result();

        return ret;
    }
	/// <summary>
	/// The action is never run in headless mode and default(T) comes back.
	/// </summary>
	public virtual T Status<T>(string caption, Func<StatusContext, T> action) => default(T);
	/// <summary>
	/// Converts the OutChoices to specific arrays.
	/// </summary>
	/// <param name="choices">Choice that will be used to return</param>
	/// <returns></returns>
	public static ((OutResult result, string name)[] options, PromptTypeEnum type) ToOutResults(OutChoices choices)
    {
        OutResult[] opt = null;
        // Only YesNo yields a Confirmation prompt; every other known choice set is a text
        // selection.
        var type        = PromptTypeEnum.TextSelection;

        switch (choices)
        {
            case OutChoices.OK:
                opt = new OutResult[] { OutResult.OK };
                break;
            // None still offers a single OK so that a prompt always has one option.
            case OutChoices.None:
                opt = new OutResult[] { OutResult.OK };
                break;
            case OutChoices.OKCancel:
                opt = new OutResult[] { OutResult.OK, OutResult.Cancel };
                break;
            case OutChoices.YesNo:
                opt = new OutResult[] { OutResult.Yes, OutResult.No };
                type = PromptTypeEnum.Confirmation;
                break;
            case OutChoices.RetryCancel:
                opt = new OutResult[] { OutResult.Retry, OutResult.Cancel };
                break;
            case OutChoices.AbortRetryIgnore:
                opt = new OutResult[] { OutResult.Abort, OutResult.Retry, OutResult.Ignore };
                break;
            case OutChoices.YesNoCancel:
                opt = new OutResult[] { OutResult.Yes, OutResult.No, OutResult.Cancel };
                break;
            case OutChoices.YesAllNoCancel:
                opt = new OutResult[] { OutResult.Yes, OutResult.AllYes, OutResult.No, OutResult.Cancel };
                break;
            case OutChoices.CancelTryContinue:
                opt = new OutResult[] { OutResult.Cancel, OutResult.TryAgain, OutResult.Continue };
                break;
            default:
                // Any choice set not listed cannot be mapped to options and is treated as needing
                // a person.
                throw new Exception("Needs user interaction!");
        }

        // Each option's display name is the enum member name, e.g. (OutResult.Retry, "Retry").
        return ((opt.Select(x => (x, x.ToString())).ToArray(), type));
    }

    /// <summary>
    /// For machines without visual support or console.
    /// </summary>
    /// <param name="text"></param>
    public virtual void ToConsoleError(string text)
    {
    }


    public virtual Task<(T, OutResult)> ShowInputBox<T>(string bodytext,
	                                                    string title = null,
	                                                    string initialValue = null,
	                                                    OutChoices choices = OutChoices.YesNo,
	                                                    Output.InputRequirement requirement = null,
	                                                    InputKindEnum inputKind = InputKindEnum.SingleLine)
	{
		// The default task is null, so awaiting it throws unless a subclass overrides this.
		return default;
	}

	/// <summary>
	/// Await this only on a subclass that overrides the generic ShowInputBox, because the base
	/// version returns a null task.
	/// </summary>
	public async virtual Task<string> ShowInputBox(              string               bodytext,
	                                               string               title        = null,
	                                               string               initialValue = null,
	                                               OutChoices           choices      = OutChoices.YesNo,
	                                               Output.InputRequirement requirement  = null,
	                                               InputKindEnum        inputKind    = InputKindEnum.SingleLine)
	{
		var (item1, _) = await ShowInputBox<string>(bodytext, title, initialValue, choices, requirement, inputKind);

		return item1;
	}


	/// <summary>
	/// Blocks on a Spectre.Console text prompt; the comparison is exact and case sensitive, unlike
	/// ShowConfirmation.
	/// </summary>
	public static async Task<bool> _ShowConfirmation(string confirmationText)
	{
		var textPrompt = new TextPrompt<string>("Please type '" + confirmationText + "' to confirm:");

		var result = AnsiConsole.Prompt(textPrompt);
		if (result == confirmationText)
		{
			AnsiConsole.WriteLine("action confirmed");
			return await Task.FromResult(true);
		}
		else
		{
			AnsiConsole.WriteLine("action cancelled");
			return await Task.FromResult(false);
		}
	}


	public virtual async Task<bool> ShowConfirmation(string confirmationText)
	{
		// With an auto result set, confirmation is always true whatever that result is, even No or
		// Cancel.
		if (ConsoleOut.AutoResult is {} autoresult)
		{
			Log.WriteLine(GetAutoResultMessage(autoresult));
			return true;
		}

		var result = await ShowInputBox("Please type '" + confirmationText + "' to confirm:",
		                                "Confirmation Required", string.Empty, OutChoices.OKCancel);
		// Match ignores case, so "Delete" confirms "delete"; a null answer from the input box
		// gives false only if EqNoCase handles null.
		return result.EqNoCase(confirmationText);
	}


	public async virtual Task<bool> ShowDeletionConfirmation() => await ShowConfirmation("delete");

	/// <summary>
	/// Only one measurement is tracked; starting a new one replaces the previous without completing
	/// it.
	/// </summary>
	private Monitoring.TrackedTaskMeasurement currentTaskMeasurement { get; set; }
	public         Monitoring.TaskMeasurement StartMeasurement(string name)
	{
		// The global manager creates and owns the measurement; this field only keeps the latest
		// for CompleteMeasurement.
		currentTaskMeasurement = GlobalTaskManager.StartMeasurement(name);
		return currentTaskMeasurement;
	}

	public Result CompleteMeasurement(TaskStateEnum status = TaskStateEnum.Completed)
	{
		Result ret = new();
		// Completing without a started measurement is reported as an error rather than thrown.
		if (currentTaskMeasurement == null)
			ret.AddError("Running task measurement is missing");

		else
		{
			var ret1 = currentTaskMeasurement.Complete(status: status);
			// On failure the comparison is skipped; the field is not cleared in either case, so a
			// second call completes the same measurement again.
			if (ret.Check(ret1).HasErrors) return ret;

			GlobalTaskManager.ShowComparison(ret1.Object.TaskName);
		}

		return ret;
	}

	public TrackedTaskMeasurement GetMeasurement() => currentTaskMeasurement;

	/// <summary>
	/// Null parts are skipped in joining; e.g. Yes and "OK" give "AutoResult is set to Yes.", the
	/// continue notice and "(for the only available option: `OK`)".
	/// </summary>
	protected string GetAutoResultMessage(OutResult? outresult, string singleOption = null) =>
			new[]
			{
					outresult.HasValue ? $"AutoResult is set to {outresult.Value}." : null,
					"Continuing without user confirmation",
					!singleOption.IsEmpty() ? $"(for the only available option: `{singleOption}`)" : null
			}.ToText();

	protected bool UseTimestamps { get; set; }    = true;
	protected bool UseSeverity   { get; set; }    = true;
	/// <summary>
	/// HTML decoration is the default text format unless TextFormat is overridden.
	/// </summary>
	private   tornevo.Core.API.Utils.TextDecorationBase textformat = new HtmlTextDecoration();
}
