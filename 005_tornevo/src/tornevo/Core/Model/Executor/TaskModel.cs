/*
 * Wraps an ORM Task as one row of a console view: each ModelProperty-tagged property builds a text
 * column, ANSI-colored where needed, from the task's state, schedule, retry policy, dependencies
 * and last run. Values are recomputed on every read, so elapsed times change between reads. Colors
 * come from GetStateColor, keyed by TaskStateEnum; it and GetStateMarkup are static and need no
 * instance. Durations go through DescribeDuration, which drops values outside a given window.
 * Several properties read State.Value, so they expect the task to have a state.
 */
using ConsoleUI.Colors;
using ConsoleUI.Utils;
using tornevo.Core.API.Utils.AnsiConsoleExt;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.Model.Executor;


public class TaskModel
{
	public TaskModel(Task task)
	{
		_task = task;
	}
#pragma warning disable CS8602 // Dereference of a possibly null reference.
	[ModelProperty("Name")]
	public string? Name => GetRunningStateMarkup(State.Value, _task.Name) + " (" + _task.UniqueId + ")";


	[ModelProperty("State")]
	public string? StateText => GetStateMarkup(State.Value, State.ToString(), State == TaskStateEnum.Running);


	[ModelProperty("UniqueId")]
	public string? UniqueId => _task.UniqueId;


	[ModelProperty("LastRun")]
	public string LastRunInfo => GetLastRunInfo(_task);


	[ModelProperty("Retry")]
	public string? RetryInfo => GetRetryInfo(_task);


	[ModelProperty("Dependencies")]
	public string DependenciesText => GetDependenciesText(_task);


	[ModelProperty("Schedule")]
	public string ScheduleText => GetScheduleText(_task);
#pragma warning restore CS8602 // Dereference of a possibly null reference.

	private Task _task { get; }
	public TaskStateEnum? State => _task.State;

	/// <summary>
	/// Minimum defaults to zero; e.g. with a window of 1s to 120s, a 150s duration returns "" and
	/// the caller leaves it out.
	/// </summary>
	private string DescribeDuration(TimeSpan duration, TimeSpan? minimum = null, TimeSpan? maximum = null, ConsoleUI.Colors.ConsoleColorPair? color = null)
	{
		minimum ??= TimeSpan.FromSeconds(0);

		// Skip if too small or too big
		if (maximum != null && duration > maximum || (minimum != null && duration < minimum))
			return "";

		string result = API.Utils.TextUtils.GetDurationDescription(duration, minimum);

		if (color != null)
			result = ColorUtils.AnsiColor(result, color);

		return result;
	}

	/// <summary>
	/// Unlike GetStateMarkup, leaves every state except Running uncolored.
	/// </summary>
	private string GetRunningStateMarkup(TaskStateEnum state, string? text, bool inverted = false)
	{
		text ??= state.ToString();

		if (state != TaskStateEnum.Running)
			return text;

		var colors = GetStateColor(state, inverted);
		return ColorUtils.AnsiColor(text, colors);
	}

	public static string GetStateMarkup(TaskStateEnum state, string? text, bool inverted = false)
	{
		text ??= state.ToString();
		var colors = GetStateColor(state, inverted);
		return ColorUtils.AnsiColor(text, colors);
	}

	public static ConsoleUI.Colors.ConsoleColorPair GetStateColor(TaskStateEnum state, bool invert = false)
	{
		// Any state not listed falls back to white.
		var colors = state switch
		{
			TaskStateEnum.NotStarted => ConsoleUI.Colors.ConsoleColorPair.Default,
			TaskStateEnum.Running => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.Blue),
			TaskStateEnum.Completed => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.Green),
			TaskStateEnum.Failed => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.Red),
			TaskStateEnum.Disabled => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.Yellow),
			TaskStateEnum.Killing => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.DarkYellow),
			TaskStateEnum.Killed => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.Red),
			_ => ConsoleUI.Colors.ConsoleColorPair.FromColors(ConsoleColor.White)
		};

		if (invert) colors.GetInverse();
		return colors;
	}

	/// <summary>
	/// A delayed one-time schedule shows now plus the delay, e.g. Now 12:00:00 with 90s shows "One
	/// Time not before 12:01:30". A recurring schedule with no positive Interval, such as a
	/// cron-only schedule, returns an empty string.
	/// </summary>
	private string GetScheduleText(Task task)
	{
		if (task.Schedule.Type == ScheduleType.OneTime)
		{
			TimeSpan ts;
			string result = "One Time";
			DateTime? runOn = task.Schedule.StartTime;

			if (task.Schedule.Interval != null)
				runOn = Configuration.Now + task.Schedule.Interval;

			if (runOn != null)
				result += $" not before {runOn:HH:mm:ss}";

			if (task.TimeDue != null)
			{
				// TimeDue is shown only while it lies between 1 and 120 seconds.
				string timeDueDescription = DescribeDuration(ts = task.TimeDue.Value,
					TimeSpan.FromSeconds(1), TimeSpan.FromSeconds(120), GetStateColor(task.State.Value, true));

				if (!String.IsNullOrEmpty(timeDueDescription))
				{
					result += " (" + timeDueDescription + ")";
				}
			}

			return result;
		}
		else if (task.Schedule.Interval?.TotalSeconds > 0)
		{
			var intervalAsTimeSpan = TimeSpan.FromSeconds(task.Schedule.Interval?.TotalSeconds ?? 0);
			var strings = new string[2];

			strings[0] = "Every " + DescribeDuration(intervalAsTimeSpan, TimeSpan.FromSeconds(1));
			// An empty slot is left when no next run time is known.
			strings[1] = (task.NextRunTime == null ? "" : "Next: " + task.NextRunTime?.ToString("HH:mm:ss"));

			return API.Utils.TextUtils.ToText(strings, ", ");
		}

		return String.Empty;
	}

	private string GetDependenciesText(Task task)
	{
		// " - " marks a task without dependencies.
		return task.Dependencies.Any()
			? String.Join(", ", task.Dependencies.Select(GetDependencyStatus))
			: " - ";
	}

	private string GetDependencyStatus(Task dependency)
	{
		ConsoleColor color = ConsoleColor.White;

		// Colors each dependency name by how sure it is to run: red no, green definitely, yellow
		// expected, white by default.
		switch (Task.IfDependencyCanRun(dependency).Object)
		{
			case Task.CanRunEnum.No: color = ConsoleColor.Red; break;
			case Task.CanRunEnum.DefinitelyYes: color = ConsoleColor.Green; break;
			case Task.CanRunEnum.ExpectedYes: color = ConsoleColor.Yellow; break;
			case Task.CanRunEnum.DefaultYes: color = ConsoleColor.White; break;
		}

		return dependency.Name.AnsiColor(color);
	}

	private string? GetRetryInfo(Task task)
	{
		// Retries are off when MaxRetries is zero or less; otherwise text such as "Count: 1/3,
		// every 30s".
		var retryInfo = task.RetryPolicy.MaxRetries <= 0
			? " - "
			: $"Count: {task.RetryCount}/{task.RetryPolicy.MaxRetries}" + ", " + $"every {task.RetryPolicy.RetryInterval.TotalSeconds}s";
		return retryInfo?.EnsureMarkup(true);
	}

	/// <summary>
	/// Joins start, finish, last duration and time running with " / ". A running task shows its
	/// start and the colored time since start; a finished one shows start, finish and
	/// LastExecutionDuration.
	/// </summary>
	private string GetLastRunInfo(Task task)
	{
		var startOn = default(DateTime?);
		var finishOn = default(DateTime?);
		var executionTimeBest = default(TimeSpan?);
		var executionTimeWorst = default(TimeSpan?);
		IEnumerable<DateTime?> datesAll, datesDV;
		string dateFormat;
		string dateToHide;

		if (task.State == TaskStateEnum.Running && task.LastRunStartTime != null)
		{
			startOn = task.LastRunStartTime.Value;
			finishOn = null;
			executionTimeBest = null;
			executionTimeWorst = Configuration.Now - task.LastRunStartTime.Value;
		}
		else if (task.LastRunStartTime != null)
		{
			executionTimeBest = task.LastExecutionDuration;
			// Assumes a task that is not running but has started also has a finish time.
			finishOn = task.LastRunFinishTime!.Value;
			startOn = task.LastRunStartTime.Value;
		}

		// Detect duplicate dates
		var datesList = new DateTime?[2];
		// Full dates appear only when the start day, finish day and today differ, e.g. a start at
		// 23:59 yesterday with a finish today; otherwise only the time is shown.
		datesList[0] = finishOn?.Date;
		datesList[1] = startOn?.Date;

		datesAll = datesList.Where(x => x.HasValue).Distinct();
		datesDV = datesAll.ConcatOne(Configuration.Now.Date).Distinct();
		dateFormat = datesDV.Count() > 1 ? "yyyy-MM-dd HH:mm:ss" : "HH:mm:ss";
		// "-" fills a missing start or finish when the other exists, as for a running task; a task
		// that never ran gets empty slots.
		dateToHide = datesAll.Any() ? "-" : "";

		string info = API.Utils.TextUtils.ToText(new string?[]
		{
			(startOn == null ? dateToHide : task.LastRunStartTime?.ToString(dateFormat)),
			(finishOn == null ? dateToHide : finishOn?.ToString(dateFormat)),
			executionTimeBest == null ? null : DescribeDuration(executionTimeBest.Value) ?? "",
			executionTimeWorst == null ? null : DescribeDuration(executionTimeWorst.Value, null, null, GetStateColor(task.State.Value, true)) ?? "",
		}, " / ");

		return info?.EnsureMarkup(true);
	}
}
