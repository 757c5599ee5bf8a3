/*
 * Describes how often and how many times something may be retried, and keeps the history of
 * retries made. While retries remain, each Retry call asks RetryRecord.CreateNext for the next
 * record, stores it and sets NextRetry to the current time plus RetryInterval. CurrentRetry is the
 * highest stored Index, and the description methods build user-facing text from it, MaxRetries and
 * NextRetry.
 */
using System.ComponentModel.DataAnnotations;
using tornevo.Core.API;
using tornevo.Core.API.Utils;


namespace tornevo.Core.Model.Executor
{
    public class RetryPolicy
    {
	    /// <summary>
	    /// Time comes from Configuration, so Now and every retry time follow the clock
	    /// Configuration provides.
	    /// </summary>
	    public static DateTime LocalNow => Configuration.Now;
        public static DateTimeOffset UtcNow => Configuration.UtcNow;
        public static DateTime Now => LocalNow;
        /// <summary>
        /// Maps the frequency to an interval before delegating; an undefined frequency value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public RetryPolicy(int maxRetries, RetryFrequency frequency) :this(maxRetries, GetRetryInterval(frequency))
		{
		}
		/// <summary>
		/// Records are kept in the order added; CurrentRetry relies on Index, not on position.
		/// </summary>
		protected List<RetryRecord> retries = new List<RetryRecord>();
        public RetryPolicy(int maxRetries, TimeSpan interval)
        {
            MaxRetries = maxRetries;
             RetryInterval = interval;
		}

		/// <summary>
		/// Copies only the interval; the source's retry history and NextRetry are not carried over.
		/// </summary>
		public RetryPolicy(RetryPolicy source, int maxRetries) :this(maxRetries, source.RetryInterval)
		{
		}

		public int MaxRetries { get; set; }
		public TimeSpan RetryInterval { get; set; }

		/// <summary>
		/// Returns the record with the highest Index, or null before any retry.
		/// </summary>
		public RetryRecord? GetCurrent() => retries.Any() ? retries.MaxBy(x => x.Index) : null;
		public int CurrentRetry => GetCurrent()?.Index ?? 0;
		public DateTime NextRetry { get; set; }
		
		/// <summary>
		/// Never maps to zero, so a policy built with it waits nothing between attempts.
		/// </summary>
		private static TimeSpan GetRetryInterval(RetryFrequency frequency)
		{
			var res = frequency switch
						{
							RetryFrequency.Never => TimeSpan.Zero,
							RetryFrequency.Immediate => TimeSpan.FromSeconds(1),
							RetryFrequency.FewSeconds => TimeSpan.FromSeconds(5),
							RetryFrequency.FewMinutes => TimeSpan.FromMinutes(5),
							RetryFrequency.Hourly => TimeSpan.FromHours(1),
							RetryFrequency.TwoHourly => TimeSpan.FromHours(2),
							RetryFrequency.FourHourly => TimeSpan.FromHours(4),
							RetryFrequency.TwiceADay => TimeSpan.FromHours(12),
							RetryFrequency.Daily => TimeSpan.FromDays(1),
							RetryFrequency.Weekly => TimeSpan.FromDays(7),
							_ => throw new ArgumentOutOfRangeException()
						};
			return res;
		}

		public DateTime? GetNextRetryTime(int? retryIndex = null)
		{
			retryIndex ??= CurrentRetry;
			// Defaults to the current retry and returns that record's Time, or null if no record
			// matches, including index 0 before any retry.
			return retries.FirstOrDefault(x => x.Index == retryIndex)?.Time;
		}
		public string GetDurationDescription(TimeSpan duration) => duration.GetDurationDescription(TimeSpan.FromSeconds(1));
		public string GetDescription()
		{
			var parts = new[]
			{
				GetCurrentDescription(),
                GetRemainingDescription(),
                GetNextRetryDescription()
			};
			return parts.ToText(" ", true);
        }
        
        private string GetCurrentDescription()
        {
            if(CurrentRetry == 0) return "This will be the first attempt.";
            return $"Attempt {CurrentRetry} made at {GetCurrent()?.Time}.";
		}

        
		/// <summary>
		/// Zero when NextRetry was never set; negative once NextRetry is in the past.
		/// </summary>
		public TimeSpan GetDurationUntilNextRetry() => NextRetry != default ? NextRetry.Subtract(Now) : default;
		public string GetNextRetryDescription()
		{
			var remainingDuration = GetDurationUntilNextRetry();
			// Example: NextRetry at 10:05 with Now at 10:00 gives "Next retry in" plus a
			// five-minute description; an unset NextRetry gives empty text.
			return remainingDuration == default ? "" : $"Next retry in {GetDurationDescription(remainingDuration)}.";
        }
		/// <summary>
		/// Example: MaxRetries 3 and CurrentRetry 1 yields "There are 2 retries left (Total: 3).";
		/// once CurrentRetry reaches MaxRetries it yields "No more retries left."
		/// </summary>
		public string GetRemainingDescription()
		{
			var parts = new List<string>();
			int retriesLeft = GetRetriesLeft();

			if (HasMoreRetries())
			{
				if (MaxRetries > 0)
					parts.Add($"There are {retriesLeft} retries left (Total: {MaxRetries}).");
				else if (MaxRetries == 0)
					parts.Add("There were no retries configured.");
			}
			else
			{
				parts.Add("No more retries left.");
			}
			return parts.ToText(" ", false);
		}

        public bool HasMoreRetries()
        {
            return CurrentRetry < MaxRetries;
        }
        /// <summary>
        /// Returns an error without changing anything when the limit is reached. Otherwise the
        /// record is stored and NextRetry set only when CreateNext finishes. Example: with
        /// ShortRetry's five-second interval, a call at 12:00:00 sets NextRetry to 12:00:05.
        /// </summary>
        public Result Retry()
        {
            var result = new Result();
            if (!HasMoreRetries())
            {
                result.AddError($"Retry limit exceeded ({MaxRetries}).");
                return result;
            }
            var res = result.Check(RetryRecord.CreateNext(this, Now));
            if (res.Finished)
            {
	            retries.Add(res.Object!);
	            NextRetry = Now.Add(RetryInterval);
            }
            return result;
        }

		public int GetRetriesLeft()
		{
            return MaxRetries - CurrentRetry;
		}
        
        // Example predefined policies
        public static RetryPolicy NeverRetry = new RetryPolicy(0, RetryFrequency.Never);
        /// <summary>
        /// Each predefined instance pairs a retry count with a frequency; for example, ShortRetry
        /// allows three retries five seconds apart.
        /// </summary>
        public static RetryPolicy ImmediateRetry = new RetryPolicy(1, RetryFrequency.Immediate);
        public static RetryPolicy ShortRetry = new RetryPolicy(3, RetryFrequency.FewSeconds);
        public static RetryPolicy MediumRetry = new RetryPolicy(5, RetryFrequency.FewMinutes);
        public static RetryPolicy LongRetry = new RetryPolicy(3, RetryFrequency.Hourly);
        public static RetryPolicy DailyRetry = new RetryPolicy(2, RetryFrequency.Daily);
    }
}
