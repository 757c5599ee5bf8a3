/*
 * Describes when a task may run, as one of three schedules: a one-time start time, a one-time
 * delay counted from CanStartTime, or a recurring fixed interval or six-field cron expression.
 * IsTaskDue is the main entry point. It returns null when the task is due, and otherwise a
 * user-visible error ResultItem that explains the wait. SetCronExpression parses a cron expression
 * once and caches it in _parsedCronExpression, which IsCronTimeDue, GetNextCronRunTime and
 * GetCronDescription all reuse. Every cron calculation is done in UTC.
 */
using Cronos;
using tornevo.Core.API;


namespace tornevo.Core.Model.Executor;


public class ScheduleConfig
{
	public ScheduleType Type { get; set; }
	public DateTime? StartTime { get; set; }
	public TimeSpan? Interval { get; set; }
	/// <summary>
	/// Earliest moment the other conditions allow a delayed one-time task to start; while it is
	/// null, such a task is never reported due.
	/// </summary>
	public DateTime? CanStartTime { get; set; }
	public string? CronExpression { get; set; }
	/// <summary>
	/// Set together with CronExpression only when parsing succeeds, so an invalid expression leaves
	/// the previous pair unchanged.
	/// </summary>
	private CronExpression? _parsedCronExpression;


	/// <summary>
	/// Builds a one-time schedule whose Interval is counted from CanStartTime; with a null
	/// interval, nothing holds the task back.
	/// </summary>
	public ScheduleConfig(TimeSpan? interval)
	{
		Type = ScheduleType.OneTime;
		StartTime = null;
		Interval = interval;
	}


	public ScheduleConfig(DateTime startTime)
	{
		Type = ScheduleType.OneTime;
		StartTime = null;
		Interval = null;
	}


	/// <summary>
	/// Without a start time, the first run is allowed from Configuration.UtcNow onward.
	/// </summary>
	public ScheduleConfig(DateTime? startTime, TimeSpan interval)
	{
		Type = ScheduleType.Recurring;
		StartTime = startTime ?? Configuration.UtcNow;
		Interval = interval;
	}


	/// <summary>
	/// Interval stays null, so IsTaskDue must take the cron branch; throws ArgumentException for an
	/// invalid expression.
	/// </summary>
	public ScheduleConfig(string cronExpression)
	{
		Type = ScheduleType.Recurring;
		SetCronExpression(cronExpression);
	}


	public void SetCronExpression(string cronExpression)
	{
		try
		{
			_parsedCronExpression = Cronos.CronExpression.Parse(cronExpression, CronFormat.IncludeSeconds);
			CronExpression = cronExpression;
		}
		catch (CronFormatException ex)
		{
			throw new ArgumentException($"Invalid cron expression: {ex.Message}", nameof(cronExpression));
		}
	}


	public ResultItem? IsTaskDue(DateTime currentTime, DateTime? lastRunTime)
	{
		ResultItem? result = null;

		switch (Type)
		{
			case ScheduleType.OneTime:
				if (StartTime != null) // One Time because it only executes on start
				{
					if (currentTime < StartTime!.Value)
					{
						string message = "Run time is " + StartTime.Value + " and current time is " + currentTime;
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
					else if (lastRunTime != null)
					{
						string message = $"Expected empty last run time but found {lastRunTime.Value}";
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
				}
				else if (Interval != null) // One Time because it relies on dependencies exceeding intervals, real time
				{
					// Delay example: with CanStartTime 10:00:00 and Interval 30s, a check at
					// 10:00:20 fails because 10:00:30 is later, while a check at 10:00:30 passes.
					if (!CanStartTime.HasValue)
					{
						string message = $"Other dependencies are not met";
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
					else if ((CanStartTime!.Value.Add(Interval.Value) > currentTime))
					{
						string message = $"Delay has been set to {Interval.Value}; Can't start before {CanStartTime!.Value.Add(Interval.Value)}";
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
				}
				else // One time, nothing restricts the task from running
				{
				}

				break;
			case ScheduleType.Recurring:
				// A cron expression takes precedence over Interval for recurring schedules.
				if (!String.IsNullOrEmpty(CronExpression))
				{
					if (!IsCronTimeDue(currentTime))
					{
						var nextRun = GetNextCronRunTime(lastRunTime ?? currentTime);
						string message = $"Cron expression [{CronExpression}] not met. " + $"Next run scheduled for: {nextRun:yyyy-MM-dd HH:mm:ss}";
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
					else if (lastRunTime != null)
					{
						var nextRun = GetNextCronRunTime(lastRunTime.Value);
						if (nextRun > currentTime)
						{
							string message = $"Already executed for current cron interval. " + $"Next run scheduled for: {nextRun:yyyy-MM-dd HH:mm:ss}";
							result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
						}
					}
				}
				else if (lastRunTime != null)
				{
					// Assumes a recurring schedule without cron has an Interval; e.g. last run
					// 10:00 with a 5-minute interval is due from 10:05.
					if (currentTime < lastRunTime.Value.Add(Interval!.Value))
					{
						string message = $"Last run time is {lastRunTime.Value}; " +
							$"Interval is {Interval}; " +
							$"Next run time is {lastRunTime.Value.Add(Interval!.Value)}";
						result = new ResultItem(message, MessageVisibility.User, kind: ResultItemKindEnum.Error);
					}
				}
				else if (currentTime < StartTime)
				{
					result = new ResultItem("Task is not due to run: " + StartTime, MessageVisibility.User, kind: ResultItemKindEnum.Error);
				}

				break;
		}

		if (result != null)
		{
			result.Message.Insert(0, "Task is not due to run: ");
		}

		return result;
	}


	private bool IsCronTimeDue(DateTime currentTime)
	{
		if (_parsedCronExpression == null || String.IsNullOrEmpty(CronExpression))
			return false;

		// Searching exclusively from one second before now returns now itself when now is an
		// occurrence: for an every-minute cron, 10:01:00 yields 10:01:00 (due), while 10:01:30
		// yields 10:02:00 (not due). Any exception from the calculation is treated as not due.
		try
		{
			// Get the next occurrence starting just before the current time
			var nextOccurrence = _parsedCronExpression.GetNextOccurrence(
				currentTime.AddSeconds(-1),
				TimeZoneInfo.Utc,
				inclusive: false
			);

			if (nextOccurrence == null)
				return false;

			// The task is due if current time has reached or passed the next occurrence
			return nextOccurrence <= currentTime;
		}
		catch (Exception)
		{
			// In case of parsing/calculation errors, fall back to false
			return false;
		}
	}


	public DateTime? GetNextCronRunTime(DateTime fromTime)
	{
		if (_parsedCronExpression == null)
			return null;

		// Returns the first occurrence strictly after fromTime, or null when the schedule has
		// none.
		return _parsedCronExpression.GetNextOccurrence(fromTime, TimeZoneInfo.Utc);
	}


	// Helper method to validate a cron expression
	public static bool IsValidCronExpression(string cronExpression)
	{
		try
		{
			// Uses the same format as SetCronExpression, so both accept exactly the same
			// expressions.
			Cronos.CronExpression.Parse(cronExpression, CronFormat.IncludeSeconds);
			return true;
		}
		catch (CronFormatException)
		{
			return false;
		}
	}


	// Helper method to get a human-readable description of when the task will run
	public string GetCronDescription()
	{
		if (String.IsNullOrEmpty(CronExpression) || _parsedCronExpression == null)
			return String.Empty;

		// Return the next 5 occurrences as a basic description
		var nextOccurrences = new List<DateTime>();
		DateTime current = DateTime.UtcNow;

		// Each search starts from the previous result, and the loop stops early if the schedule
		// runs out, although the header still says five.
		for (int i = 0; i < 5; i++)
		{
			var next = _parsedCronExpression.GetNextOccurrence(current, TimeZoneInfo.Utc);

			if (next == null)
				break;

			nextOccurrences.Add(next.Value);

			current = next.Value;
		}

		return $"Cron Schedule [{CronExpression}]\n" + $"Next 5 occurrences:\n" + String.Join("\n", nextOccurrences.Select(d => d.ToString("yyyy-MM-dd HH:mm:ss")));
	}
}
