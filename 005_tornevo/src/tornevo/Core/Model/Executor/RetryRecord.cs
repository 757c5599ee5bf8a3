/*
 * Holds one retry attempt: its index, when it was made, when the next one is due and how many
 * retries remained before it. Records come only from CreateNext, which refuses when the policy has
 * none left. Example: MaxRetries 3, no prior retry, 09:00 and a one-hour interval give Index 1,
 * NextRetryTime 10:00, RetriesLeft 3.
 */
using tornevo.Core.API;

namespace tornevo.Core.Model.Executor
{
    public class RetryRecord
    {
        private RetryRecord(DateTime now, int newIndex, DateTime nextTime, int retriesLeft)
        {
            Index = newIndex;
            Time = now;
            NextRetryTime = nextTime;
            RetriesLeft = retriesLeft;
        }

        public static Result<RetryRecord> CreateNext(RetryPolicy retryPolicy, DateTime dateTime)
        {
            Result<RetryRecord> res = new Result<RetryRecord>();
            var retriesLeft = retryPolicy.GetRetriesLeft();
            if (retriesLeft > 0)
            {
                res.Object = new RetryRecord(dateTime, retryPolicy.CurrentRetry + 1, 
                    dateTime.Add(retryPolicy.RetryInterval), retriesLeft);
            }
            else res.AddError("No more retries left.");
            return res;
        }
        public DateTime NextRetryTime { get; }
        public int Index { get; }  // Represents the retry number (1 for first retry, 2 for second, etc.)
        public DateTime Time { get; }
        public int RetriesLeft { get; }
    }
}
