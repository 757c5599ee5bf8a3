/*
 * Runs a function up to retry.count times, or once when retry is null, sleeping secondsBetween
 * seconds after each unfinished attempt. The first finished attempt is passed through UpdateItems
 * with warnings excluded and then merged into a fresh Result. If no attempt finishes, a "Max
 * retries exceeded" error is added.
 */
namespace tornevo.Core.API.Utils
{
    public static class TaskUtils
    {
        public static Result<F> Execute<F>(this Func<F> func, (int count, int secondsBetween)? retry = null)
        {
            var rval = new Result<F>();

            var maxretries = retry?.count ?? 1;
            var secondesBetweenRetry = retry?.secondsBetween ?? 0;

            Result<F> result = null;
            for (var i = 0; i < maxretries; i++)
            {
                try
                {
                    result = func.ToResult();
                }
                catch (Exception ex)
                {
                    // When no earlier result exists, the exception becomes a result carrying the
                    // attempt number, for example "(retry 1/3: timeout".
                    result ??= new Result<F>(new ResultItem("(retry " + (i + 1) + "/" + maxretries + ": " + ex.Message));
                }

                if (!result.Finished)
                {
                    // The pause also happens after the final unfinished attempt.
                    Thread.Sleep(secondesBetweenRetry * 1000);
                    continue;
                }
                else
                {
                    result.UpdateItems(excludekind: ResultItemKindEnum.Warning);
                    rval.Merge(result);
                    break;
                }
            }

            if (!rval.Finished)
                rval.AddError("Max retries exceeded (" + maxretries + ")");

            // The object comes from the last attempt, even when that attempt did not finish.
            rval.Object = result.Object;

            return rval;

        }

    }

}
