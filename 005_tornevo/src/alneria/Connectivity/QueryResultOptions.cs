/*
 * Holds limits for a query, with defaults of a 60-second timeout and 100 records for both the
 * total and the matching counts, a stop strategy, and a continuation token that starts as null.
 */
using tornevo.Core.Aws;

namespace alneria.Connectivity
{
	public class QueryResultOptions
	{
		public const int DefaultTimeoutSec = 60;
		public const int DefaultLimitTotalRecords = 100;
		public const int DefaultLimitMatchingRecords = 100;

		public int TimeoutSec { get; set; } = DefaultTimeoutSec;
		public int LimitTotalRecords { get; set; } = DefaultLimitTotalRecords;
		public int LimitMatchingRecords { get; set; } = DefaultLimitMatchingRecords;
		public StopQueryStrategy StopStrategy { get; set; } = StopQueryStrategy.GetEmptyResultsAgain;
		public string NextToken { get; set; } = null;
	}

}
