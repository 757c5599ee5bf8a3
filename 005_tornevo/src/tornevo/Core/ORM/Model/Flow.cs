/*
 * Describes a flow and runs it as a chain of steps. Flow is the ORM row of the Flows table and can
 * load its Flowstep rows. FlowProcess<T> runs its FlowSteps array in order, giving each step the
 * result's Object and feeding the FlowResult that step returns into the next entry. The chain
 * advances through events rather than a loop: each step's AsyncAction2 raises ActionFinished,
 * which re-enters ProcessNextCommand, and the shared index field records the next step. Listeners
 * see FlowBegin, then StepBegin and StepFinish per step, then FlowFinish.
 */
using System.Data;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core;
using DevExpress.Utils;
using System.Threading;

namespace tornevo.Core.ORM.Model;

[ClassAttributes(TableName = "Flows")]
public class Flow : ORMObject
{
    public Flow()
    {
        Code = -1;
    }

    public Flow(Dict row) : base(row)
    { }

    public Flow(DataRow row) : base(row)
    { }
    public override void LoadChildren(bool ondemand)
    {
        if (Code > 0 & ondemand)
        {
            // Runs only when ondemand is true and the flow has a saved code above zero, and the
            // steps are queried by flow_code.
            Flowsteps = Configuration.conn.ORMListObject<Flowstep>("flow_code = " + Code, null, null, null, false, false, true, -1).ToList();
        }
    }
    public FlowsEnum FlowEnum { get; set; }

    [ModelAttributes(RelTable = nameof(Flowsteps))]
    public List<Flowstep>? Flowsteps { get; set; }

    [ModelAttributes(Field = "flow_code")]
    public override int Code
    {
        get;

        set;
    }

    [ModelAttributes(Field = "flow_visible", ApiProvider = APIProviderEnum.No)]
    public override bool Visible
    {
        get;

        set;
    }

    [ModelAttributes(Field = "flow_name")]
    public string flow_name
    {
        get;

        set;
    }

    [ModelAttributes(Field = "flow_desc")]
    public string flow_desc
    {
        get;

        set;
    }

    [ModelAttributes(Field = "flow_funinit")]
    public string flow_funinit
    {
        get;

        set;
    }

    public static FlowsEnum GetByFlowStepName(FlowStepsEnum flowstep)
    {
        // Drops the first and last underscore-separated parts of the step name and prefixes
        // "FLOW_". A step that no flow is named after is of the flow its name begins with: the
        // service provider's sending steps (STEP_SERVICEPROVIDER_SEND_*) of FLOW_SERVICEPROVIDER_INVOICES,
        // the sign box's check (SignBoxDllVersion) of SignBox; First throws when none matches.
        var name = flowstep.ToString();
        // Example: a step named STEP_A_B_C gives FLOW_A_B, while a two-part name such as STEP_A
        // gives just FLOW_.
        var search_name = "FLOW_" + name.Split("_").Skip(1).SkipLast(1).ToText("_");
        var flows = EnumUtils.GetAllValues<FlowsEnum>();
        var ret = flows.FirstOrDefault(x => x.ToString() == search_name);
        // FirstOrDefault returns the enum's default value on a miss, so the name is compared again
        // to tell a miss from a real match.
        if (ret.ToString() != search_name)
            ret = flows.First(x => name.StartsWith(x.ToString()) || x.ToString().StartsWith("FLOW_" + name.Split("_").ElementAtOrDefault(1) + "_"));
        return ret;
    }
}

public class FlowProcess<T> : Flow
{
    public delegate void FlowBeginHandler(object o, FlowArgs<T> args);
    public delegate void FlowFinishHandler(object o, FlowArgs<T> args);
    public delegate void StepBeginHandler(object o, StepArgs<T> args);
    public delegate void StepFinishHandler(object o, StepArgs<T> args);

    public FlowStepProcess<T>[] FlowSteps { get; set; }

    public event StepFinishHandler StepFinish;
    public event StepBeginHandler StepBegin;
    public event StepBeginHandler StepPause;
    public event StepBeginHandler StepResume;
    public event FlowBeginHandler FlowBegin;
    public event FlowFinishHandler FlowFinish;

    private CancellationTokenSource _cancellationTokenSource;

    public CancellationToken CancellationToken => _cancellationTokenSource?.Token ?? CancellationToken.None;

    public bool IsCancellationRequested => _cancellationTokenSource?.IsCancellationRequested ?? false;

    /// <summary>
    /// Points at the next step to run. Once a step has begun it is one past that step, which is why
    /// StepFinish uses index - 1.
    /// </summary>
    int index = 0;

    public FlowProcess()
    {
        Code = -1;
    }

    public FlowProcess(Dict row) : base(row)
    { }

    public FlowProcess(DataRow row) : base(row)
    { }

    /// <summary>
    /// Entry point for Start and for every ActionFinished event. The chain runs fire-and-forget, so
    /// an exception from a step or from AsyncAction2, such as its one-hour timeout, is not thrown
    /// to the caller; it is added as a user-visible message to the result passed in here.
    /// </summary>
    void ProcessNextCommand(object sender, FlowResult<T> result)
    {
        var o = (object)sender;
        ProcessNextCommandInternal(o, result).ContinueWith(t =>
        {
            if (t.Exception != null)
            {
                result.AddException(t.Exception, MessageVisibility.User);
            }
        });
    }
    async Task ProcessNextCommandInternal(object o, FlowResult<T> result)
    {
        // Checked on every entry, ahead of StepFinish, so once cancellation is requested the step
        // that just ended gets no StepFinish and FlowFinish is raised with a cancelled result.
        if (IsCancellationRequested)
        {
            result.CancelResult("Operation cancelled.");
            FlowFinish?.Invoke(o, new FlowArgs<T> { Flow = this, Result = result });
            return;
        }
        if (index > 0)
        {
            StepFinish?.Invoke(o, new StepArgs<T> { Step = FlowSteps[index - 1], Result = result });
        }

        // The flow continues only while the result reports Finished. The initial result passed to
        // Start is checked here too, so one that is not Finished ends the flow before any step
        // runs.
        if (!result.Finished)
        {
            FlowFinish?.Invoke(o, new FlowArgs<T> { Flow = this, Result = result });
            return;
        }

        if (FlowSteps.Length > index)
        {
            var fs = FlowSteps[index++];
            StepBegin?.Invoke(o, new StepArgs<T> { Step = FlowSteps[index - 1], Result = null });
            AsyncAction2<FlowResult<T>, FlowStepProcess<T>, T> aa = new AsyncAction2<FlowResult<T>, FlowStepProcess<T>, T>() { Func = fs.Action, CancellationToken = CancellationToken };
            if (aa.Func is not null)
            {
                // The step's returned FlowResult arrives through this event and becomes the result
                // for the next entry.
                aa.ActionFinished += ProcessNextCommand;
                try
                {
                    // With async false the action and every following entry run on the calling
                    // thread, so the whole chain runs before Start returns.
                    await aa.Start(fs, result.Object, async);
                }
                catch (OperationCanceledException)
                {
                    // Reached when the action's OperationCanceledException escapes AsyncAction2,
                    // which happens in its synchronous mode. Its async mode handles cancellation
                    // itself and reports through ActionFinished.
                    result.CancelResult("Operation cancelled.");
                    StepFinish?.Invoke(o, new StepArgs<T> { Step = fs, Result = result });
                    FlowFinish?.Invoke(o, new FlowArgs<T> { Flow = this, Result = result });
                }
            }
            else
            {
                // A step without an action is skipped: the flow moves straight on, and StepFinish
                // is still raised for it with the unchanged result.
                await ProcessNextCommandInternal(o, result);
            }
        }

        else
        {
            FlowFinish?.Invoke(o, new FlowArgs<T> { Flow = this, Result = result });
        }
    }

    bool async { get; set; }

    public void Start(FlowResult<T>? o, bool async = true)
    {
        // Resets the step position and replaces the token source, so a later Start runs the flow
        // again from the first step with an uncancelled token.
        index = 0;
        this.async = async;
        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = new CancellationTokenSource();
        FlowBegin?.Invoke(this, new FlowArgs<T> { Flow = this, Result = null });
        ProcessNextCommand(null, o);
    }

    public virtual Result<T>? CreateInitialObject(object useValues = null)
    {
        return null;
    }

    public void Cancel()
    {
        if (_cancellationTokenSource is not null && !_cancellationTokenSource.IsCancellationRequested)
        {
            _cancellationTokenSource.Cancel();
        }
    }
}

public class FlowStepProcess<T> : Flowstep
{
    public delegate void StepProgressHandler(StepProgressArgs<T> args);

    public Function2<FlowResult<T>, FlowStepProcess<T>, T> Action { get; set; }


    public FlowStepProcess()
    {
        Code = -1;
    }

    public FlowStepProcess(Dict row) : base(row)
    { }

    public FlowStepProcess(DataRow row) : base(row)
    { }

    /// <summary>
    /// Starts from an empty row and names the step after its enum value when the base constructor
    /// has not set a name.
    /// </summary>
    public FlowStepProcess(FlowStepsEnum flowstepenum, Function2<FlowResult<T>, FlowStepProcess<T>, T> action) : this(new Dict())
    {
        FlowStepEnum = flowstepenum;
        Action = action;
        if (Name is null) Name = Enum.GetName(typeof(FlowStepsEnum), FlowStepEnum);
    }

    public event StepProgressHandler StepProgress;

    public void InvokeStepProgress(StepProgressArgs<T> args)
    {
        if (StepProgress is not null) StepProgress(args);
    }

    /// <summary>
    /// Wraps plain progress data without a step reference, so SetComplete or Increase on the
    /// wrapper does not raise StepProgress again.
    /// </summary>
    internal void InvokeStepProgress(FlowProgressData flowProgressData)
    {
        InvokeStepProgress(new StepProgressArgs<T>(flowProgressData));
    }

    /// <summary>
    /// Returns args bound to this step at 0%, so each SetComplete or Increase on them raises this
    /// step's StepProgress.
    /// </summary>
    public StepProgressArgs<T> GetProgressArgs()
    {
        return new StepProgressArgs<T>(new FlowProgressData() { PercentDone = 0 }, this);
    }

    public bool ShouldCancel(CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested == true)
        {
            return true;
        }

        return false;
    }
}

public class StepProgressArgs<T> : FlowProgressData
{
    public StepProgressArgs() { }
    public StepProgressArgs(FlowProgressData other, FlowStepProcess<T>? step = null) : base()
    {
        Step = step;
        PercentDone = other.PercentDone;
        TotalBytes = other.TotalBytes;
        TransferredBytes = other.TransferredBytes;
        TempMaxPercentDone = other.TempMaxPercentDone;
        TempRemainingPercentDone = other.TempRemainingPercentDone;
    }

    public FlowStepProcess<T> Step { get; set; }

    public override int SetComplete(decimal? maxPercentDone = null)
    {
        int ret = base.SetComplete(maxPercentDone);
        Step?.InvokeStepProgress(this);
        return ret;
    }

    public override int Increase(decimal deltaPercentDone, decimal? maxPercentDone = null)
    {
        int ret = base.Increase(deltaPercentDone, maxPercentDone);
        Step?.InvokeStepProgress(this);
        return ret;
    }
}

public class StepArgs<T>
{
    public FlowStepProcess<T> Step { get; set; }
    public FlowResult<T> Result { get; set; }
}

public class FlowArgs<T>
{
    public FlowProcess<T> Flow { get; set; }
    public FlowResult<T> Result { get; set; }
}
