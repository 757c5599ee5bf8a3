using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using tornevo.Core;
using tornevo.Core.API.Admin;
using tornevo.Core.ORM.Model;

/// <summary>
/// The progress panel of one flow (FlowProcess&lt;T&gt;, e.g. the move of the data to the cloud):
/// it lists the flow's steps (ConfigureStepsFromFlow, drawn by the derived view) and follows the
/// flow's events: a step that begins is marked started, its progress reports move its bar, a step
/// that ends is marked completed, failed or cancelled, and the end of the flow shows the outcome
/// in the status band and turns Cancel into Close. Start runs the flow with the initial object.
/// </summary>
public class FlowProgressUIBase<T> : FlowProgressUIBase where T : ORMObject, new()
{
    protected FlowProcess<T> flowProcess;
    protected T initialObject;
    bool running;

    public FlowProgressUIBase() : base()
    {
    }

    /// <summary>The flow this panel shows (set by Init).</summary>
    public FlowProcess<T> FlowProcess => flowProcess;

    /// <summary>The outcome of the last run (null until the flow finished).</summary>
    public FlowResult<T> LastResult { get; private set; }

    /// <summary>Raised on the UI thread when the flow finished (successfully or not).</summary>
    public event EventHandler<FlowArgs<T>> FlowFinished;

    /// <summary>
    /// Binds the panel to a flow and the object the flow starts with, and lists its steps.
    /// </summary>
    public virtual void Init(FlowProcess<T> flow, T initial, bool includeStepProgressBar = false)
    {
        Detach();
        flowProcess = flow;
        initialObject = initial;
        if (flowProcess != null)
        {
            flowProcess.FlowBegin += FlowProcess_FlowBegin;
            flowProcess.FlowFinish += FlowProcess_FlowFinish;
            flowProcess.StepBegin += FlowProcess_StepBegin;
            flowProcess.StepFinish += FlowProcess_StepFinish;
            foreach (var step in flowProcess.FlowSteps ?? new FlowStepProcess<T>[0])
                step.StepProgress += Step_StepProgress;
        }
        headerLabel.Text = flowProcess == null ? "" : (flowProcess.flow_name ?? FlowCaption(flowProcess.FlowEnum));
        ConfigureStepsFromFlow(includeStepProgressBar);
        ResetAllSteps();
        statusLabel.UpdateContent(DialogType.Information, "Αναμονή για την έναρξη της ροής...");
    }

    void Detach()
    {
        if (flowProcess == null) return;
        flowProcess.FlowBegin -= FlowProcess_FlowBegin;
        flowProcess.FlowFinish -= FlowProcess_FlowFinish;
        flowProcess.StepBegin -= FlowProcess_StepBegin;
        flowProcess.StepFinish -= FlowProcess_StepFinish;
        foreach (var step in flowProcess.FlowSteps ?? new FlowStepProcess<T>[0])
            step.StepProgress -= Step_StepProgress;
    }

    /// <summary>Starts the flow with the initial object (the Start button does the same).</summary>
    public virtual void Start()
    {
        if (flowProcess == null || running) return;
        running = true;
        startButton.Enabled = false;
        cancelButton.Tag = null;
        cancelButton.Text = "Ακύρωση";
        var start = new FlowResult<T> { Object = initialObject };
        flowProcess.Start(start, true);
    }

    protected override void StartButton_Click(object sender, EventArgs e) => Start();

    protected override void FlowProcessCancel()
    {
        flowProcess?.Cancel();
    }

    /// <summary>Clears the marks of a previous run (the derived views redraw their steps).</summary>
    protected virtual void ResetAllSteps()
    {
        progressBar.Position = 0;
    }

    /// <summary>
    /// The two captions of a step: its number ("Βήμα 2") and its name (the step's Name, else the
    /// description of its FlowStepsEnum value, else the value's name).
    /// </summary>
    protected (string stepNumberCaption, string stepCaption) GetStepDisplayCaptions(FlowStepProcess<T> step)
    {
        int index = flowProcess?.FlowSteps == null ? -1 : Array.IndexOf(flowProcess.FlowSteps, step);
        string number = index >= 0 ? $"Βήμα {index + 1}" : "";
        string caption = step?.Name;
        if (string.IsNullOrWhiteSpace(caption) && step != null)
            caption = EnumDescription(step.FlowStepEnum);
        return (number, caption ?? "");
    }

    static string EnumDescription(Enum value)
    {
        var field = value.GetType().GetField(value.ToString());
        var descr = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault()?.Description;
        return string.IsNullOrWhiteSpace(descr) ? value.ToString() : descr;
    }

    static string FlowCaption(FlowsEnum flow)
    {
        var field = typeof(FlowsEnum).GetField(flow.ToString());
        var common = field?.GetCustomAttributes(false).OfType<tornevo.Core.ORM.Model.Attributes.CommonAttribute>().FirstOrDefault();
        return common?.GetOneDescription() ?? flow.ToString();
    }

    int IndexOf(FlowStepProcess<T> step) => flowProcess?.FlowSteps == null ? -1 : Array.IndexOf(flowProcess.FlowSteps, step);

    void OnUI(Action action)
    {
        if (IsDisposed) return;
        if (IsHandleCreated && InvokeRequired)
            BeginInvoke(action);
        else
            action();
    }

    void FlowProcess_FlowBegin(object o, FlowArgs<T> args) => OnUI(() =>
    {
        LastResult = null;
        ResetAllSteps();
        statusLabel.UpdateContent(DialogType.Information, GetStatusMessage("ξεκίνησε"));
    });

    void FlowProcess_StepBegin(object o, StepArgs<T> args) => OnUI(() =>
    {
        int i = IndexOf(args.Step);
        MarkStepAsStarted(i);
        var (number, caption) = GetStepDisplayCaptions(args.Step);
        statusLabel.UpdateContent(DialogType.Information, GetStatusMessage(caption, number));
    });

    void FlowProcess_StepFinish(object o, StepArgs<T> args) => OnUI(() =>
    {
        int i = IndexOf(args.Step);
        if (flowProcess?.IsCancellationRequested == true)
            MarkStepAsCancelled(i);
        else if (args.Result != null && args.Result.HasErrors)
            MarkStepAsFailed(i, args.Result.ErrorsToString);
        else
            MarkStepAsCompleted(i);
        if (flowProcess?.FlowSteps?.Length > 0 && i >= 0)
            progressBar.Position = (int)Math.Round(100.0 * (i + 1) / flowProcess.FlowSteps.Length);
    });

    void Step_StepProgress(StepProgressArgs<T> args) => OnUI(() =>
    {
        int i = IndexOf(args.Step);
        UpdateStepProgress(i, (int)Math.Max(0, Math.Min(100, args.PercentDone)));
    });

    void FlowProcess_FlowFinish(object o, FlowArgs<T> args) => OnUI(() =>
    {
        running = false;
        LastResult = args.Result;
        if (flowProcess?.IsCancellationRequested == true)
            statusLabel.UpdateContent(DialogType.Warning, GetStatusMessage("ακυρώθηκε"));
        else if (args.Result != null && args.Result.HasErrors)
            statusLabel.UpdateContent(DialogType.Error, GetStatusMessage("απέτυχε") + " " + args.Result.ErrorsToString);
        else
        {
            progressBar.Position = 100;
            statusLabel.UpdateContent(DialogType.Success, GetStatusMessage("ολοκληρώθηκε"));
        }
        // The flow is over: Cancel now only closes the window; Start may run it again.
        cancelButton.Text = "Κλείσιμο";
        cancelButton.Tag = "Close";
        startButton.Enabled = true;
        FlowFinished?.Invoke(this, args);
    });

    protected override void Dispose(bool disposing)
    {
        if (disposing) Detach();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Shows a flow's progress in a window of its own, centred over parent (or the main window):
    /// the view by viewType (VerticalLabels, HorizontalThin, else the step bar), started at once
    /// with autoStart. DLG shows the window modally (the call returns when it is closed).
    /// </summary>
    public static FlowProgressUIBase<T> ShowProgressForFlow(FlowProcess<T> flow, T initialObject,
        Control parent = null, bool autoStart = false, UIViewType viewType = UIViewType.Normal,
        bool showOverallProgress = true, bool showAdvancedSettings = true)
    {
        FlowProgressUIBase<T> ui;
        switch (viewType)
        {
            case UIViewType.VerticalLabels: ui = new FlowProgressUIVerticalLabels<T>(); break;
            case UIViewType.HorizontalThin: ui = new FlowProgressUIHorizontalThin<T>(showOverallProgress); break;
            default: ui = new FlowProgressUIStepBar<T>(); break;
        }
        ui.progressBar.Visible = showOverallProgress;
        ui.settingsPanel.Visible = showAdvancedSettings && ui.settingsPanel.Controls.Count > 0;
        ui.Dock = DockStyle.Fill;
        ui.Init(flow, initialObject);

        var owner = (parent as Form) ?? parent?.FindForm() ?? (Form)DaltaVio._Program.mainFormNew;
        var form = new XtraForm
        {
            Text = ui.headerLabel.Text,
            StartPosition = owner != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen,
            ClientSize = new Size(ui.Width, ui.Height),
            FormBorderStyle = FormBorderStyle.FixedDialog,
            MinimizeBox = false,
            MaximizeBox = false,
            ShowInTaskbar = false,
        };
        form.Controls.Add(ui);
        form.FormClosing += (s, e) =>
        {
            // A running flow is cancelled first (the user is asked by the Cancel button).
            if (ui.running && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                ui.CancelButton_Click(ui.cancelButton, EventArgs.Empty);
            }
        };
        if (autoStart)
            form.Shown += (s, e) => ui.Start();

        if (viewType == UIViewType.DLG)
        {
            if (owner != null) form.ShowDialog(owner); else form.ShowDialog();
        }
        else
        {
            if (owner != null) form.Show(owner); else form.Show();
        }
        return ui;
    }
}
