/*
 * Replaces the program's output in tests and never opens a window. Each dialog or input box
 * records its kind and text in Shown, then takes its reply from a queue filled beforehand. When
 * the replies run out nothing blocks. ShowDialog then returns OutResult.None, and ShowInputBox
 * returns null with Cancel.
 */
using System;
using System.Collections.Generic;
using tornevo.Core;
using tornevo.Core.API;

namespace Core.Tests;

/// <summary>Headless output whose dialogs answer from a script and remember what they showed.</summary>
public class ScriptedOut : OutBase
{
    /// <summary>
    /// The constructor's answers are queued here in order, and each ShowDialog call takes one of
    /// them.
    /// </summary>
    public readonly Queue<OutResult> Answers = new();
    public readonly List<(DialogType type, string text)> Shown = new();
    /// <summary>
    /// Typed input texts, taken one per ShowInputBox call.
    /// </summary>
    public readonly Queue<string> Inputs = new();

    public ScriptedOut(params OutResult[] answers) { foreach (var a in answers) Answers.Enqueue(a); }

    public override bool IsInteractive => false;
    protected override string GetControlText(object control) => control?.ToString();
    public override Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information, string image = null,
        CornerPosition position = CornerPosition.BottomRight, bool placeRelativeToForm = false) => new Result();

    public override InternetActionResult CheckInternet(bool? forceinternet) => new() { InternetResult = InternetResultEnum.NO_Cancel }; // no internet here

    public override System.Threading.Tasks.Task<(T, OutResult)> ShowInputBox<T>(string bodytext, string title = null, string initialValue = null,
        OutChoices choices = OutChoices.YesNo, tornevo.Core.Output.InputRequirement requirement = null, InputKindEnum inputKind = InputKindEnum.SingleLine)
    {
        // An input box is recorded as a Question whatever its kind, before any input is taken.
        Shown.Add((DialogType.Question, bodytext));
        var text = Inputs.Count > 0 ? Inputs.Dequeue() : null;
        // The text is cast through object, so T must be string or a type a string or null casts
        // to. For a value type such as int the cast throws.
        return System.Threading.Tasks.Task.FromResult(((T)(object)text, text == null ? OutResult.Cancel : OutResult.OK));
    }

    public override OutResult ShowDialog(string text, string title, OutChoices choices = OutChoices.OK, DialogType dialogtype = DialogType.None, bool sanitize = true,
        bool fixedwidth = false, bool istextbox = false, TimeSpan timeOut = default, Exception exc = null, string[] message_extra = null, object uccontrol = null,
        OutResult? defaultValue = null, int autoclosea = 0)
    {
        // The dialog is recorded before the answer is taken, so dialogs that get no scripted
        // answer still appear in Shown.
        Shown.Add((dialogtype, text));
        return Answers.Count > 0 ? Answers.Dequeue() : OutResult.None;
    }
}
