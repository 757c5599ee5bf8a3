/*
 * Tracks progress of long-running work as ProgressInstance counters that can mirror onto a
 * Spectre.Console progress task. ProgressTask<T> starts a function on its own task and reports
 * through Progress<ProgressInstance>. With a known total it counts the steps the function reports
 * via Next; otherwise a TimerProgress ticks once a second with elapsed time until the task ends.
 * TimerProgress, CounterProgress and RetriesProgress differ in how Next moves Current and how the
 * caption is written.
 */
using tornevo.Core.API.Utils;
using Spectre.Console;
using System.Net.WebSockets;
using System.Timers;
using static tornevo.Core.ORM.Model.ProgressInstance;

namespace tornevo.Core.ORM.Model;

public static class ProgressTaskExtensions
{
    /// <summary>
    /// The wrapped task gets no progress instance, so Next needs one passed in explicitly.
    /// </summary>
    public static ProgressTask<T> ToProgressTask<T>(this Task<T> task)
    {
        return new ProgressTask<T>(task);
    }
}

public class TimerProgress : ProgressInstance
{
    public TimerProgress(TimeSpan? finish = null, TimeSpan? current = null) : base(null)
    {
        if (finish.HasValue) Total = Convert.ToInt64(finish.Value.TotalSeconds);
        if (current.HasValue) Current = Convert.ToInt64(current.Value.TotalSeconds);
    }

    DateTime? Last { get; set; }

    public override void Next(long? newvalue = null)
    {
        if (newvalue != null)
        {
            Current = (long)newvalue;
        }
        else if (Last == null)
        {
            Current = 0;
        }
        else
        {
            // Adds the seconds elapsed since the last tick, rounded to the nearest whole second.
            // The first tick without a value sets Current to 0.
            Current += Convert.ToInt64(Configuration.Now.Subtract(Last.Value).TotalSeconds);
        }

        Last = Configuration.Now;
        ProgressChanged?.Invoke(this, this);
    }

    public override string? GetCaptionStatus()
    {
        // m\:ss shows only the minutes component of the span, so 3725 seconds appears as 2:05.
        string current = Format(CurrentTimeSpan);
        string finish = Format(FinishTimeSpan);
        if (Total is not null && Total.Value > 0)
            return current + (finish != null ? " / " + finish : "");
        else
            return current;
    }

    private string Format(TimeSpan? ts) => ts.HasValue ? $"{ts:m\\:ss}" : "";


    public TimeSpan CurrentTimeSpan => TimeSpan.FromSeconds(Current);

    public TimeSpan? FinishTimeSpan => Total is null ? null : TimeSpan.FromSeconds(Total.Value);
}

public class CounterProgress : ProgressInstance
{
    public CounterProgress(long current = 0) : base(null, current) { }

    public override string? GetCaptionStatus()
    {
        return $"{Current}";
    }
}

public class RetriesProgress : ProgressInstance
{
    public RetriesProgress(long total, long current = 0) : base(total, current) { }

    public override string? GetCaptionStatus()
    {
        return $"{Current} / {Total}";
    }
}

public class ProgressInstanceList : List<ProgressInstance> { }
public class ProgressInstance
{
    public ProgressInstance(long? total, long current = 0)
    {
        Id = Crypto.random.Next(1000);
        Total = total;
        Current = current;
    }

    public ProgressInstance(Spectre.Console.ProgressTask? spectretask) : this(null, 0)
    {
        SpectreTask = spectretask;
    }

    public Spectre.Console.ProgressTask? SpectreTask { get; set; }

    public bool IsStopped { get; set; }
    public ProgressStatus Status
    {
        get
        {
            // Current 0 wins over every other state, and Completed needs a positive Total matched
            // exactly. A Current past Total counts as in progress or stopped.
            if (Current == 0)
                return ProgressStatus.NotStarted;
            else if (Total is > 0 and long total && Current == total)
                return ProgressStatus.Completed;
            else if (IsStopped)
                return ProgressStatus.Stopped;
            else
                return ProgressStatus.InProgress;
        }
    }

    public bool IsCompleted => Status == ProgressStatus.Completed;

    public int Id { get; set; }

    long? total;
    public long? Total
    {
        get => total;
        set
        {
            // The value is pushed to the Spectre task before it is stored, and a null total
            // becomes MaxValue 0.
            if (SpectreTask is not null)
                SpectreTask!.MaxValue = Convert.ToDouble(value);

            total = value;
        }
    }

    long current;
    public long Current
    {
        get => current;
        set
        {
            if (SpectreTask is not null)
                SpectreTask!.Value = Convert.ToDouble(value);

            current = value;
        }
    }
    public int CurrentInt => Convert.ToInt32(Current);

    public bool IsPercentage => Total > 0;
    /// <summary>
    /// Example: Current 37 of Total 110 gives 33.6, rounded to 34. The result is -1 when Total is
    /// not positive.
    /// </summary>
    protected int GetPercentage => IsPercentage ? Convert.ToInt32(((float)Current / (float)Total!.Value) * 100) : -1;

    public virtual string? GetCaptionStatus()
    {
        // Any positive Total shows a percentage; otherwise, including Total 0 or null, only the
        // count is shown.
        if (IsPercentage)
            return $"{GetPercentage}%";
        else if (Total.HasValue && Total.Value > 0) return $"{Current}/{Total!.Value}";
        else
            return $"{Current}";
    }
    public bool IsCounter => Total == 0;

    public float ResizeTo(int total_new)
    {
        float ret;
        // Scales Current to a new total: Current 37 of Total 110 resized to 20 gives 20 / (110 /
        // 37) ≈ 6.73. With Current 0, or Total 0 or null, Current is returned unchanged.
        if (Current != 0 && !IsCounter && (Total ?? 0) != 0) // 20*(37/110)
            ret = total_new / (((float)Total!.Value / (float)Current));
        else
            ret = Current;

        return ret;
    }

    public EventHandler<ProgressInstance>? ProgressChanged;

    public virtual void Next(long? newvalue = null)
    {
        Current = newvalue ?? Current + 1;
        ProgressChanged?.Invoke(this, this);
    }
}

public class ProgressTask<T> : Progress<ProgressInstance>
{
    public ProgressTask(Func<ProgressTask<T>, T> func, long? total = null, CancellationToken? cancel = default)
    {
        // Only a given total creates a counting ProgressInstance; otherwise the timer below
        // becomes the instance.
        cancel = cancel ?? CancellationToken.None;
        if (total.HasValue)
            TaskProgress = new ProgressInstance(total.Value, 0);

        // The task is created cold around func(this), so the function can call Next on this
        // ProgressTask to report.
        Task = CreateTask(func, cancel);
        Task.ConfigureAwait(false);
        Task.Start();

        if (ProgressInstance == null)
        {
            var timer_cancelsource = new CancellationTokenSource();
            TimerTask(1, timer_cancelsource.Token);
            // The continuation stops the timer loop once the task ends, whether it completed,
            // faulted or was cancelled.
            Task.ContinueWith(o => timer_cancelsource.Cancel());
        }
    }
    private void TimerTask(int seconds, CancellationToken token)
    {
        TimerProgress = new TimerProgress();

        Action action = () => Next(TimerProgress);

        System.Threading.Tasks.Task.Run(async delegate
        {
            while (!token.IsCancellationRequested)
            {
                action();
                // Cancelling the token also ends the pending Delay with an exception, which stops
                // the loop task.
                await System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(seconds), token);
            }
        }, token);
    }

    public ProgressTask(Task<T> task)
    {
        Task = task;
    }

    private Task<T> CreateTask(Func<ProgressTask<T>, T> func, CancellationToken? cancel) => new(o => func(this), cancel);

    public Task<T> Task { get; private set; }

    private ProgressInstance? TaskProgress { get; set; }
    private TimerProgress? TimerProgress { get; set; }

    public ProgressInstance? ProgressInstance => (TaskProgress ?? TimerProgress);

    public void Next(ProgressInstance? prog = null, long? newvalue = null)
    {
        prog = prog ?? ProgressInstance!;
        prog.Next(newvalue);
        // OnReport hands the instance to Progress<T>, which posts it to the captured
        // synchronization context or the thread pool for that class's ProgressChanged handlers.
        OnReport(prog);
    }
    public void Next(long i) => Next(ProgressInstance, i);
}
