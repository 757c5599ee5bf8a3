/*
 * Implements the interactive output layer on DevExpress WinForms: message dialogs, lookups, input
 * boxes, alerts, the wait form and cursor state, and it forwards invocation, box commands and
 * internet checks to _Program, the main form and RegistrationPanel. Each dialog method does its UI
 * work inside _Program.SafeInvoke and calls RestoreApp first, so a wait form opened by LoadingApp
 * is closed before the dialog appears. LoadingApp and RestoreApp share the Loaded flag and raise
 * LoadedChanged only when it flips: true when loading starts, false when it ends. CustomizeButtons
 * only hooks events, so it has to run before the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DaltaVio.DX;
using DaltaVio.DX.Controls;
using DevExpress.Utils;
using DevExpress.Utils.Html;
using DevExpress.Utils.Internal;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraSplashScreen;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Reflection;
using tornevo.Core.ORM.Model;
using tornevo.Core.Output;
using tornevo.Core.Output.Templates;
using tornevo.Core.Registration;
using AutoCloseOptions = DevExpress.XtraEditors.AutoCloseOptions;
using DialogResult = System.Windows.Forms.DialogResult;

namespace DaltaVio;

public class XtraOut : OutBase
{
    /// <summary>
    /// Shared by every dialog. ShowDialog treats only IconLeft_SvgImage as the SVG style; any other
    /// value, including this default, puts the HTML header with the icon and title into the text
    /// instead.
    /// </summary>
    public static MessBoxStyleEnum MessBoxStyle = MessBoxStyleEnum.IconTop_SvgImage;
    private static SvgImageCollection _svgimages = null;

    /// <summary>
    /// Built on first access at 64x64 by merging the various and dialog collections, then reused on
    /// later calls.
    /// </summary>
    public static SvgImageCollection SvgImages
    {
        get
        {
            if (_svgimages == null)
            {
                _svgimages = new SvgImageCollection();
                _svgimages.ImageSize = new System.Drawing.Size(64, 64);
                _svgimages.Merge(DaltaVio.DX.Controls.DXImage.GetVariousSvgImageCollection(64));
                _svgimages.Merge(DaltaVio.DX.Controls.DXImage.GetDialogSvgImageCollection(64));
            }

            return _svgimages;
        }
    }

    /// <summary>
    /// The argument becomes Delay directly and null falls back to 5000. Both call sites pass 5000,
    /// so a positive autoclose only turns auto-close on; its own value never sets the delay.
    /// </summary>
    private AutoCloseOptions AutoCloseOptions(int? seconds = 5000)
    {
        return new AutoCloseOptions() { Delay = seconds ?? 5000, ShowTimerOnDefaultButton = true };
    }

    /// <summary>
    /// When true, DebugDialogs writes trace lines to Log; callers also test it before building
    /// their messages.
    /// </summary>
    public static bool EnableDialogsLogs = false;

    public static bool debugmode = false;

    /// <summary>
    /// Builds the body from text, an optional exception and extra controls, fills in a title from
    /// dialogtype, and converts the button DialogResult back to an OutResult.
    /// </summary>
    public override OutResult ShowDialog(string text, string title = null, OutChoices choices = OutChoices.OK,
        DialogType dialogtype = DialogType.None, bool sanitize = true, bool fixedwidth = false,
        bool istextbox = false, TimeSpan timeSpan = new TimeSpan(), Exception exc = null, string[] message_extra = null, object uccontrol = null, OutResult? defalutValue = null, int autoclose = 0)
    {


        // The base call gets the arguments as passed, before the exception handling below changes
        // dialogtype, text and the flags.
        base.ShowDialog(text, title, choices, dialogtype, sanitize, fixedwidth, istextbox, timeSpan, exc, message_extra, uccontrol);
        Control[] controls = null;
        // uccontrol is used only when it is an object[]; Cast<Control> throws InvalidCastException
        // when an element is not a Control.
        if (uccontrol != null && uccontrol is object[] uc) controls = uc.Cast<Control>().ToArray();

            if (EnableDialogsLogs)
            DebugDialogs($"ShowDialog begin text:{text} title:{title}");

        // An exception turns the dialog into an Error dialog unless a type was given, appends
        // exc.ToString() to the text and forces a fixed-width text box so the stack trace stays
        // readable.
        if (exc != null)
        {
            dialogtype = dialogtype == DialogType.None ? DialogType.Error : dialogtype;
            text += exc.ToString();
            istextbox = true;
            fixedwidth = true;
        }


        // Defaults apply only to a null title; an empty string is kept as given.
        if (dialogtype == DialogType.Error)
        {
            if (title == null)
                title = Resource1.Common_Error;
        }
        else if (dialogtype == DialogType.Warning)
        {
            if (title == null)
                title = Resource1.Common_Warning;
        }
        else if (dialogtype == DialogType.Question)
        {
            if (title == null)
                title = Resource1.Common_Question;
        }

        else if (dialogtype == DialogType.Information)
        {
            if (title == null)
                title = Resource1.Common_Information;
        }
        else
        {
            if (title == null)
                title = Resource1.Common_Information;
        }

        // Enum names are matched, so OutChoices.YesNo becomes MessageBoxButtons.YesNo. If no name
        // matches, TryParse overwrites buttons with default(MessageBoxButtons), which is OK, not
        // the OKCancel assigned here.
        MessageBoxButtons buttons = MessageBoxButtons.OKCancel;
        System.Enum.TryParse(choices.ToString(), out buttons);
        // CancelTryContinue is mapped separately to the custom value from XtraOutExtra.
        if (choices == OutChoices.CancelTryContinue) buttons = XtraOutExtra.MessageBoxButtonsCancelTryContinue;

        // Only label content is sanitized; text-box content, exception text included, is shown
        // raw.
        if (sanitize && !istextbox)
            text = TextUtils.SanitizeDialogMessage(text);

        return _Program.SafeInvoke((a) =>
        {
             // Closes any wait form and resets the cursor so the dialog is not left behind the
             // splash form.
             RestoreApp();
            XtraMessageBox.SmartTextWrap = true;

            System.Drawing.Size? imageSize = null;
            var isSVG = MessBoxStyle == MessBoxStyleEnum.IconLeft_SvgImage;
            
            DxImageUri imageUri = null!;


            
            XtraBaseArgs dialogboxargs = null!;
            var dialogButtons = buttons.ToDialogResult();
            System.Drawing.Icon bigIcon = null;
            DialogResult ee;
            // Header markup with an image named after dialogtype at 40x40 and the title centered,
            // bold and two steps larger.
            var metn = $"<p align=center><image={dialogtype.ToString()};size=40,40><br><br><size=+2><b> {title}</b></size></p>";


            // Label content is centered and enlarged by MessageDecoration; text-box content is
            // left unchanged.
            string message = (istextbox ? text : MessageDecoration(text));
            if (EnableDialogsLogs) DebugDialogs($"ShowDialog: header: {metn} - message:{message}");
           
            Control ucmsgtbox = null;
            if (istextbox)
            {
                fixedwidth = true;
                ucmsgtbox = ucMessageBox.CreateTextControl(message, fixedwidth);
            }
            else
            {
                var label = ucMessageBox.CreateLabelControl(message, fixedwidth);
                // Removing the handler before adding it keeps a single subscription on the label.
                label.HyperlinkClick -= XtraOut_HyperlinkClick;
                label.HyperlinkClick += XtraOut_HyperlinkClick;
                ucmsgtbox = label;
            }


            // With no caller controls, the message control is the only one.
            if (controls == null)
            {
                controls = new Control[] { ucmsgtbox };
            }
            else
            if (!string.IsNullOrEmpty(text) && controls != null)
            {
                var cList = new List<Control>();
                cList.Add(ucmsgtbox);
                cList.AddRange(controls);
                controls = cList.ToArray();

            }

            if (controls == null)
            {
                // Without the SVG style, the header is folded into the text and the title is
                // cleared so it does not show twice. With the SVG style, the icon comes from
                // DxSvgImages keyed by the dialogtype name at 48x48.
                if (!isSVG && !istextbox)
                {
                    text = $"{metn} <br><br><br> {message}";
                    title = "";
                }
                else if (isSVG)
                {
                    imageUri = DXImage.DxSvgImages[dialogtype.ToString()];
                    imageSize = new System.Drawing.Size(48, 48);
                };

                dialogboxargs = new XtraMessageBoxArgs(DevExpress.LookAndFeel.UserLookAndFeel.Default, topmostform, text, title,
                    dialogButtons, bigIcon, 0, DefaultBoolean.True);

                var MessBoxArgs = dialogboxargs as XtraMessageBoxArgs;
                MessBoxArgs.TextPadding = new Padding(6, 6, 50, 10);
                dialogboxargs.ButtonPadding = new Padding(20, 30, 20, 20);
                // Any positive autoclose enables the five-second timer, shown on the default
                // button.
                if(autoclose > 0)
                    dialogboxargs.AutoCloseOptions = AutoCloseOptions(5000);

                var f1 = new Output.XtraMessageBoxFormPlus(MessBoxArgs, imageUri, imageSize);





                // Hooks the button styling before the form is shown; hooking it later would miss
                // the Showing event.
                CustomizeButtons(dialogboxargs);
                if (EnableDialogsLogs)
                    DebugDialogs("ShowMessageForm");

                ee = f1.ShowMessageForm();
            }
            else
            {
                // Dialog path: the title is blank because the header markup is passed separately,
                // with the control list, to ShowMessageBoxDialog.
                title = "";
                metn += " <br><br> ";
                dialogboxargs = new XtraDialogArgs(DevExpress.LookAndFeel.UserLookAndFeel.Default, topmostform,null, title, dialogButtons, 0, DefaultBoolean.True);

                var x = dialogboxargs as XtraDialogArgs;
                x.ButtonPadding = new Padding(20, 10, 30, 10);
                    var myForm = new XtraDialogFormPlus();
                CustomizeButtons(dialogboxargs);

                if (EnableDialogsLogs)
                    DebugDialogs($"ShowMessageBoxDialog: header{metn})");
                if (autoclose > 0)
                    dialogboxargs.AutoCloseOptions = AutoCloseOptions(5000);

                ee = myForm.ShowMessageBoxDialog(x, metn, controls, istextbox);
            }
            OutResult o = OutResult.None;
            // The two custom DialogResults map to TryAgain and Continue by name; the rest map by
            // their own name, so DialogResult.Yes becomes OutResult.Yes. A name with no match
            // leaves o at default(OutResult).
            System.Enum.TryParse(ee == XtraOutExtra.DialogResultTryAgain ? nameof(OutResult.TryAgain) : ee == XtraOutExtra.DialogResultContinue ? nameof(OutResult.Continue) : ee.ToString(), out o);

            return o;



        }, null);
    }

    /// <summary>
    /// A blank link is ignored. An absolute URI opens as a web site and an existing file path is
    /// started. The base hyperlink event is raised in every other case too, with the untrimmed
    /// link.
    /// </summary>
    private void XtraOut_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
    {
        string l = e.Link?.Trim();
        if (string.IsNullOrWhiteSpace(l)) return;
        if (Uri.IsWellFormedUriString(l, UriKind.Absolute))
        {
            ProcessUtils.ShowWebSite(l);
        }
        else if(File.Exists(l))
        {
            ProcessUtils.StartProcess(l);
        }
        base.OnHyperlinkClick(new CustomHyperlinkClickEventArgs(e.Link));
    }

    private void Dialogboxargs_HtmlElementMouseClick(object sender, DxHtmlElementMouseEventArgs e)
    {
    }


    /// <summary>
    /// Wraps text in centered markup two size steps larger.
    /// </summary>
    public string MessageDecoration(string text)
    {
        return $"<p align=center><size=+2>{text}</size></p>";
    }


    /// <summary>
    /// Ctrl+Alt+X sets the exit flag, but the application exits only when
    /// Configuration.ExitImmediately returns true.
    /// </summary>
    internal static void XtraDialogForm_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.X && e.Modifiers == (Keys.Control | Keys.Alt))
        {
            Configuration._ExitImmediately = true;
            if (Configuration.ExitImmediately())
            {
                Application.Exit();
            }
        }
    }


    /// <summary>
    /// Showing supplies the form, and its Shown handler restyles the form's direct SimpleButton
    /// children. Buttons nested inside other containers are not reached by Controls.OfType.
    /// </summary>
    public static void CustomizeButtons(XtraBaseArgs baseargs)
    { baseargs.Showing += (s, ea) =>
        {
          ea.Form.Shown += (se, eva) =>
          {
              var x = se as Form; if (x == null) return;
              // Lets the form resize to the buttons after they are widened below.
              x.AutoSizeMode = AutoSizeMode.GrowAndShrink;
              x.Controls.OfType<SimpleButton>().ToList().ForEach(x =>
              {
                  if (x == null) return;
                  // The two custom results get Greek captions; every button gets the color from
                  // DialogResultToColor, bold text, a height of 28 and 20 extra pixels of width.
                  if (x.DialogResult == XtraOutExtra.DialogResultContinue)
                    {
                      x.Text = "Συνέχεια";

                  }
                  else if (x.DialogResult == XtraOutExtra.DialogResultTryAgain)
                    {
                      x.Text = "Δοκίμασε ξανά";
                  }

                  x.Appearance.BackColor = XtraOutExtra.DialogResultToColor(x.DialogResult);

                  x.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
                  x.Height = 28;
                  x.Width +=20;
              });



          };

        };

    }


    /// <summary>
    /// Evaluated again on every access, so each dialog uses whichever form is topmost at that
    /// moment.
    /// </summary>
    public Form topmostform => DaltaVio.DX.Forms.FormUtils.GetTopForm();

    /// <summary>
    /// The view type picks the lookup. Dropdown returns the user's choice from ShowListLookup,
    /// while List and Button always report OK with the chosen item. Any other view type throws
    /// ArgumentException from inside SafeInvoke.
    /// </summary>
    public override (T, OutResult) ShowLookup<T>(string bodytext, List<T> datasource, string title = null,
        string defaultvalue = null, LookupViewType viewType = LookupViewType.Dropdown, OutChoices choices = OutChoices.OKCancel, string[] columns = null, string emptyListText = null)
    {


        return _Program.SafeInvoke((a) =>
        {
            RestoreApp();
            var dialogResult = (value: default(T), OutResult.None);
            var parent = topmostform;
            switch (viewType)
            {
                case LookupViewType.Dropdown:

                    dialogResult = XtraOutExtra.ShowListLookup(bodytext, datasource, title: title, parentform: parent, choices: choices, columns: columns);
                    break;

                case LookupViewType.List:
                    dialogResult = ((XtraOutExtra.ShowTileLookup(bodytext, datasource, title: title, parentform: parent)),
                        OutResult.OK);
                    break;

                case LookupViewType.Button:
                    dialogResult = (XtraOutExtra.ShowButtonLookup(bodytext, datasource, title: title, parentform: parent), OutResult.OK);
                    break;
                default:
                    throw new ArgumentException("Unsupported view type", "viewType");
            }

            return dialogResult;
        }, null);
    }
    /// <summary>
    /// All UI work runs synchronously inside SafeInvoke; the awaited Task.FromResult only makes the
    /// method async, and the result is already computed by then.
    /// </summary>
    public async override Task<(T, OutResult)> ShowInputBox<T>(string bodytext,
        string title = null, string initialValue = null, OutChoices choices = OutChoices.YesNo,
        InputRequirement? requirement = null, InputKindEnum inputKind = InputKindEnum.SingleLine)
    {

        // A missing requirement means optional input.
        requirement = requirement ?? new InputRequirement(false);
        var outresult = _Program.SafeInvoke((a) =>
        {
            RestoreApp();
            OutResult[] outResults = null;
            XtraInputBox.Buttons s = XtraInputBox.Buttons.OKCancel;
            // outResults lists the accepting result first and the declining result last, and the
            // result mapping below relies on that order. Choices other than these three throw.
            if (choices == OutChoices.OK)
            {
                s = XtraInputBox.Buttons.OK;
                outResults = new[] { OutResult.OK };
            }
            else if (choices == OutChoices.YesNo)
            {
                s = XtraInputBox.Buttons.YesNo;
                outResults = new[] { OutResult.Yes, OutResult.No };
            }
            else if (choices == OutChoices.OKCancel)
            {
                s = XtraInputBox.Buttons.OKCancel;
                outResults = new[] { OutResult.OK, OutResult.Cancel };
            }
            else
                throw new Exception($"Unsupported choices type ({s}).");


            DialogResult[] buttons = DevExpress.XtraEditors.Internal.XtraMessageHelper.MessageBoxButtonsToDialogResults(s);

            // An explicit initialValue takes precedence over requirement.InitialValue.
            var dialogboxargs = new XtraInputBoxArgs(null, topmostform

              , bodytext, title, initialValue ?? requirement?.InitialValue, buttons, 0, DefaultBoolean.Default);


            TextEdit editor = null;
            // Secret uses a single-line editor with the system password character; MultiLine uses
            // a MemoEdit.
            if (inputKind == InputKindEnum.SingleLine || inputKind == InputKindEnum.Secret)
            {
                editor = new DevExpress.XtraEditors.TextEdit();
                editor.Properties.UseSystemPasswordChar = inputKind == InputKindEnum.Secret;

            }
            else if (inputKind == InputKindEnum.MultiLine)
            {
                editor = new DevExpress.XtraEditors.MemoEdit();
            }

            editor.Properties.AllowHtmlDraw = DefaultBoolean.True;
            editor.Properties.ValidateOnEnterKey = true;
            editor.Properties.AllowNullInput = (requirement.IsRequired) ? DefaultBoolean.False : DefaultBoolean.True;
            // For required input, empty text cancels validation and resets the top form's
            // DialogResult to None, so the box stays open instead of closing with an empty value.
            editor.Validating += (s, e) =>
            {
                if (requirement.IsRequired && string.IsNullOrEmpty(editor.Text))
                {
                    e.Cancel = true;
                    var k = topmostform;
                    if (k != null)
                        k.DialogResult = DialogResult.None;
                }
            };
            dialogboxargs.Editor = editor;

            CustomizeButtons(dialogboxargs);
            dialogboxargs.AllowHtmlText = DefaultBoolean.True;
            dialogboxargs.ContentPadding = new Padding(6, 6, 50, 10);
            dialogboxargs.ButtonPadding = new Padding(20, 30, 20, 20);

            var ee = XtraInputBox.Show(dialogboxargs);


            // A null return with a DefaultValue gives the converted default and the first result.
            // A null return without one gives default(T) and the last result. Any other return
            // gives the converted text and the first result; for example, YesNo with "42" and
            // T=int gives (42, Yes).
            var value = default(T);
            var o = outResults.FirstOrDefault();
            if (ee == null && requirement.DefaultValue != null)
                value = ReflectionUtils.ConvertTo<T>(requirement.DefaultValue);
            else if (ee == null || ee == null) o = outResults.Last();
            else
                value = ReflectionUtils.ConvertTo<T>(ee);

            return (value, o);
        }, null);



        await Task.FromResult(0);
        return outresult;
    }



    /// <summary>
    /// Application-wide cursor; RestoreCursor clears it.
    /// </summary>
    public override void WaitCursor()
    {
        Application.UseWaitCursor = true;
    }
    public override void RestoreCursor()
    {
        Application.UseWaitCursor = false;
    }

    public override bool IsInteractive => true;

    public override event IOut.LoadedChangedHandler LoadedChanged;

    /// <summary>
    /// Form type passed to SplashScreenManager by LoadingApp.
    /// </summary>
    private static Type WaitFormType = typeof(WaitForm1);

    public override void Progress(ProgressInstance prog, Func<string> caption = null)
    {
        // At 100 or more nothing happens; closing is left to RestoreApp.
        if (prog.Current >= 100) return;
        LoadingApp(prog.GetCaptionStatus());
    }
    public override void LoadingApp(string? text = null,
        [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0)
    {


        // The wait form is used only when nobody handles LoadedChanged or the progress bar control
        // is disabled; otherwise only the flag and the cursor change below.
        if (LoadedChanged == null || !ScreenWaitProgressBarControl.ENABLED)
        {
            // With a wait form present and text given, only the description is updated, and the
            // early return skips the Loaded change and the wait cursor.
            if (text != null && SplashScreenManager.Default != null)
            {
                SplashScreenManager.Default.SetWaitFormDescription(text);
                if (EnableDialogsLogs)
                    DebugDialogs((filepath,membername,line));
                return;
            }
            // The wait form is parented to the top form, then the main form; with neither, it is
            // shown centered on screen, or shown again if one exists but is hidden.
            var form = topmostform ?? _Program.mainFormNew;
            if (form != null)
            {
                SplashScreenManager.ShowForm(form, WaitFormType, false, false, false);
                if (EnableDialogsLogs)
                    DebugDialogs((filepath, membername, line));
            }
            else
            {
                if (SplashScreenManager.Default == null)
                    SplashScreenManager.ShowForm(null, WaitFormType, false, false,
                        DevExpress.XtraSplashScreen.SplashFormStartPosition.CenterScreen);
                else if (!SplashScreenManager.Default.IsSplashFormVisible)
                    SplashScreenManager.ShowForm(WaitFormType, false, false);
                if (EnableDialogsLogs)
                    DebugDialogs((filepath, membername, line));
            }
        }
        // Raises LoadedChanged(true) only on the change from loaded to loading, so repeated calls
        // do not raise it again.
        if (Loaded)
        {
            Loaded = false;
            if (LoadedChanged != null) LoadedChanged(true);

        }
        WaitCursor();
    }

    /// <summary>
    /// Clears the cursor, raises LoadedChanged(false) only when Loaded changes to true, and closes
    /// a visible wait form.
    /// </summary>
    public override void RestoreApp(
        [CallerFilePath] string filepath = "", [CallerMemberName] string membername = "", [CallerLineNumber] int line = 0)
    {
        RestoreCursor();
        if (!Loaded)
        {
            Loaded = true;
            if (LoadedChanged != null) LoadedChanged(false);

        }
        if (SplashScreenManager.Default != null)
        {
            if (SplashScreenManager.Default.IsSplashFormVisible)
            {
                var async = true;
                // Closes synchronously while the form is still pending, and asynchronously
                // otherwise.
                if (SplashScreenManager.FormInPendingState)
                {
                    async = false;
                }
                SplashScreenManager.CloseForm(false, async); if (EnableDialogsLogs)
                    DebugDialogs((filepath, membername, line),async.ToDefaultString());
            }
            else
            {
                if (EnableDialogsLogs)
                    DebugDialogs((filepath, membername, line), "loading panel not visible");
            }
        }
        else
        {
            if (EnableDialogsLogs)
                DebugDialogs((filepath, membername, line),"no loading state to restore");
        }
    }


    /// <summary>
    /// A new AlertControl is created on each call, owned by the given Form or by the top form, with
    /// the "default" HTML template for the dialog type.
    /// </summary>
    public override Result ShowAlert(object owner, string caption, string text, DialogType dialogType = DialogType.Information,
        string image = null, CornerPosition cornerPosition = CornerPosition.BottomRight, bool placeRelativeToForm = false)
    {
        var r = new Result();
        AlertControl alert = new AlertControl();
        var topform = owner as Form ?? this.topmostform;

        var template = new AlertHtmlTemplate(alert, dialogType);
        template.Set("default");

        int desiredWidth = 400;
        int desiredHeight = 110;

        int paddingY = 10;
        int paddingX = 10;

        // desiredHeight is never negative, so AutoHeight is always turned off and the alert keeps
        // the fixed 400x110 size.
        if (desiredHeight >= 0) alert.AutoHeight = false;

        alert.GetDesiredAlertFormWidth += (o, e) =>
        { e.Width = desiredWidth;};

        alert.BeforeFormShow += (o, e) =>
         {
             // Only when asked is the alert moved to the chosen corner of the owner form, with
             // 10-pixel padding; otherwise DevExpress places it.
             if (placeRelativeToForm)
             {
                 e.Location = DXAlertControl.GetLocationRelativeToForm(topform, cornerPosition, alert, desiredWidth,
                     desiredHeight, paddingX, paddingY);
             }
         };

        // The icon is always the "Cancel" entry of SvgImages.
        var image2 = XtraOut.SvgImages["Cancel"];
        alert.FormShowingEffect = AlertFormShowingEffect.FadeIn;
        alert.ShowCloseButton = true;


        alert.Show(topform, caption, text, image2);



        // The Result is returned as created, since the alert is shown without waiting for it.
        return r;
    }

    /// <summary>
    /// Logs the caller's file, member and line with an optional message.
    /// </summary>
    private void DebugDialogs((string filepath, string membername, int line) value, string message = null)
    {
        if (EnableDialogsLogs)
            Log.WriteLineDebug(value,message);
    }
    private static void DebugDialogs(string message)
    { if (EnableDialogsLogs)
            Log.WriteLineDebug(message, true);
    }

    public override void DoEvents()
    {
        Application.DoEvents();
    }

    public override InternetActionResult CheckInternet(bool? forceinternet)
    {
        return RegistrationPanel.CheckInternet(forceinternet);
    }

    public override void SafeInvoke(Action<object> action, object arg)
    {
        _Program.SafeInvoke(action, arg);
    }

    public override T SafeInvoke<T>(Func<object, T> func, object arg) => _Program.SafeInvoke(func, arg);

    /// <summary>
    /// Runs synchronously on the main form and wraps the result in a completed task.
    /// </summary>
    public override Task<Result<T>> InvokeBoxCommand<T>(Func<object, Result<T>>? func, object obj)
    {
        var r = _Program.mainFormNew.InvokeBoxCommandT(func, obj);
        return Task.FromResult(r);
    }

    public override object InvokeBoxCommand(Func<object, object>? func, object obj)
    {
        return _Program.mainFormNew.InvokeBoxCommand(func, obj);

    }

    /// <summary>
    /// Cancels a change to true when UserRegInfo.CheckIfNotTrial returns false; changes to false
    /// and non-bool values pass.
    /// </summary>
    public static void ChangingEvent_CancelIfIrial(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
    {
        if (e.NewValue is bool v && v && !UserRegInfo.CheckIfNotTrial())
            e.Cancel = true;
    }

    public override object CreateTextControl(string content, bool font_fixedwidth = false, bool autowrap = true)
    { 
        return DaltaVio.DX.Controls.ucMessageBox.CreateTextControl(content,font_fixedwidth,autowrap);
    }

    public override object CreateLabelControl(string content, bool font_fixedwidth = false, bool autowrap = true)
    {
        // Links in this label are opened with ProcessUtils.ExploreFile, unlike the URL-or-file
        // handling used for labels in ShowDialog.
        var label = ucMessageBox.CreateLabelControl(content, font_fixedwidth, autowrap);
        label.HyperlinkClick +=
            (o, e) => { ProcessUtils.ExploreFile(e.Link); };
        return label;
    }

    protected override string GetControlText(object control)
    {
        // Anything that is not a Control gives an empty string.
        if (control is Control c) return c.Text;
        return "";
    }
}
