/*
 * Supplies the pieces a flow run is built from. FlowResult<T> adds progress and completion events
 * and a cancelled state to Result<T>. AsyncAction2 runs one delegate either on the thread pool or
 * inline and reports its return value through ActionFinished. FlowProgressData tracks a step's
 * percentage against a cap.
 */
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using DevExpress.Utils;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model;

public class FlowResult<T> : Result<T>
{
    public event EventHandler? AsyncResult;
    public event EventHandler<FlowProgressData> Progress;

    public decimal ProgressPerc { get; set; }

    public void TriggerResultEvent()
    {
        if (AsyncResult is not null) AsyncResult(this, EventArgs.Empty);
    }

    public void TriggerProgressEvent(FlowProgressData data)
    {
        // The percentage is stored before handlers run, so they can read ProgressPerc.
        ProgressPerc = data.PercentDone;
        if (Progress is not null) Progress(this, data);
    }

    public void CancelResult(string message = "Operation cancelled.")
    {
        UserCancelled = true;
        // A null message marks the result cancelled without adding a warning.
        if (message != null) AddWarning(message, null, null, null, null, null, 0,null, MessageVisibility.User);
    }
}

public class AsyncAction2<T, K, L>
{
    public delegate void ActionFinishedHandler(object sender, T Result);
    public event ActionFinishedHandler? ActionFinished;
    /// <summary>
    /// Gets/sets delegate for actual functionality
    /// </summary>
    public Function2<T, K, L>? Func { get; set; }

    public async Task Start(K arg1, L arg2, bool async = true)
    {
        // With no Func nothing runs and ActionFinished is never raised.
        if (Func != null)
        {
            if (async)
            {
                try
                {
                    // Passing the token to Task.Run means a token cancelled before the work starts
                    // cancels the task without calling Func.
                    Task<T> workTask = Task.Run(() =>
                    {
                        CancellationToken.ThrowIfCancellationRequested();
                        T ret = Func!(arg1, arg2);

                        if (ret is FlowResult<object> flowResult && CancellationToken.IsCancellationRequested)
                        {
                            flowResult.CancelResult("Operation cancelled.");
                        }
                        return ret;
                    }, CancellationToken);
                    // Waits at most one hour, and on timeout WaitAsync throws TimeoutException,
                    // which is not caught here. Cancelling the token ends the wait with
                    // OperationCanceledException even while Func keeps running in the background.
                    await workTask.WaitAsync(TimeSpan.FromHours(1), CancellationToken);

                    if (ActionFinished != null)
                    {
                        var res = await workTask;
                        ActionFinished(this, res);
                    }
                }
                catch (OperationCanceledException)
                {
                    T? cancelledResult = default;
                    // Listeners still get a callback on cancellation: a new cancelled FlowResult
                    // when T is FlowResult<L>, as in FlowProcess, and default otherwise.
                    if (typeof(T) == typeof(FlowResult<L>))
                    {
                        var flowResult = new FlowResult<L>();
                        flowResult.CancelResult("Operation cancelled.");
                        cancelledResult = (T)(object)flowResult;
                    }

                    ActionFinished?.Invoke(this, cancelledResult);
                }
            }
            else
            {
                // The synchronous path checks the token once, before calling Func, and exceptions
                // from Func reach the caller.
                if (CancellationToken.IsCancellationRequested)
                {
                    T? cancelledResult = default;
                    if (typeof(T) == typeof(FlowResult<L>))
                    {
                        var flowResult = new FlowResult<L>();
                        flowResult.CancelResult("Operation cancelled.");
                        cancelledResult = (T)(object)flowResult;
                    }

                    ActionFinished?.Invoke(this, cancelledResult);
                }
                else
                {
                    T res = Func(arg1, arg2);
                    ActionFinished?.Invoke(this, res);
                }
            }
        }
    }

    public CancellationToken CancellationToken { get; set; } = CancellationToken.None;
}

public class FlowProgressData
{
    /// <summary>
    /// Defines how much this step overall contributes to the original total
    /// </summary>
    public int TempMaxPercentDone { get; protected set; } = 100;

    public FlowProgressData() { }
    public decimal PercentDone { get; set; }

    public long TotalBytes { get; set; }
    public long TransferredBytes { get; set; }

    public void SetTempMaxPercentDone(int maxPercentDone)
    {
        this.TempMaxPercentDone = maxPercentDone;
        TempRemainingPercentDone = maxPercentDone;
    }

    public decimal TempRemainingPercentDone { get; protected set; }

    public virtual int SetComplete(decimal? maxPercentDone = null)
    {
        // Example: after SetTempMaxPercentDone(50) remaining is 50. SetComplete(80) from
        // PercentDone 20 passes delta 30 and cap 80, so PercentDone becomes 50 and remaining 50.
        // With no argument the delta is 0 and PercentDone stays put.
        decimal _maxPercentToIncrease = maxPercentDone ?? TempRemainingPercentDone;
        decimal deltaPercentDone = _maxPercentToIncrease - TempRemainingPercentDone;

        return Increase(deltaPercentDone, _maxPercentToIncrease);
    }

    public virtual int Increase(decimal deltaPercentDone, decimal? maxPercentDone = null)
    {
        decimal _maxPercentToIncrease = maxPercentDone ?? TempMaxPercentDone;

        decimal newRemaining = _maxPercentToIncrease;

        if (deltaPercentDone > 0)
        {
            // PercentDone never passes the cap: from 40 with cap 100, Increase(80) yields 100, an
            // actual delta of 60 and remaining 40. A zero or negative delta leaves PercentDone
            // alone and resets remaining to the cap.
            decimal newPerc = Math.Min(PercentDone + deltaPercentDone, _maxPercentToIncrease);
            decimal actualDelta = newPerc - PercentDone;
            newRemaining = _maxPercentToIncrease - actualDelta;
            // Convert.ToInt32 rounds a decimal half to even, so 12.5 becomes 12, and the return
            // value is rounded the same way.
            PercentDone = Convert.ToInt32(newPerc);
        }

        TempRemainingPercentDone = newRemaining;

        return Convert.ToInt32(TempRemainingPercentDone);
    }
}
