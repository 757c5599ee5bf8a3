/*
 * Wraps an AWS CloudWatch Events client bound to the EU West 1 region and exposes synchronous rule
 * operations: creating an enabled scheduled rule, attaching a target, disabling a rule and
 * deleting it. Each method builds an SDK request, blocks on the async call and reports the outcome
 * in a Result<bool> rather than throwing. Any exception is recorded on the result under a
 * "class.method" label, and the result's Object is then left unset. One client, created in the
 * constructor, is shared by every call. AddTarget refers to a rule only by name, so that rule is
 * expected to exist already.
 */
using Amazon.Runtime;
using Amazon.CloudWatchEvents;
using Amazon.CloudWatchEvents.Model;
using tornevo.Core.API;

namespace tornevo.Core.Aws
{
    public class AwsCloudWatchEvents
    {
        private AmazonCloudWatchEventsClient client;

        public AwsCloudWatchEvents(string accessId, string accessKey)
        {
            // The region is fixed here, so every rule this instance touches lives in EU West 1,
            // whatever region the key pair is normally used with.
            client = new AmazonCloudWatchEventsClient(accessId, accessKey, Amazon.RegionEndpoint.EUWest1);
        }

        /// <summary>
        /// The schedule expression is passed through unchecked; an invalid one surfaces as an SDK
        /// exception recorded on the result.
        /// </summary>
        public Result<bool> CreateRule(string ruleName, string scheduleExpression)
        {
            Result<bool> aResult = new Result<bool>();

            try
            {
                var request = new PutRuleRequest
                {
                    Name = ruleName,
                    ScheduleExpression = scheduleExpression,
                    State = RuleState.ENABLED
                };

                // GetAwaiter().GetResult() blocks the calling thread and rethrows the SDK's own
                // exception instead of wrapping it in an AggregateException.
                var response = client.PutRuleAsync(request).GetAwaiter().GetResult();

                // Success means HTTP 200 only; any other status yields false without adding an
                // error entry.
                aResult.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception exc)
            {
                aResult.AddException(exc, nameof(AwsCloudWatchEvents) + "." + nameof(CreateRule));
            }

            return aResult;
        }

        public Result<bool> AddTarget(string ruleName, string targetArn)
        {
            Result<bool> aResult = new Result<bool>();

            try
            {
                var request = new PutTargetsRequest
                {
                    Rule = ruleName,
                    Targets =
                    [
                        new Target
                        {
                            // The target Id is always "1", so calling this again for the same rule
                            // replaces that target rather than adding a second one.
                            Id = "1",
                            Arn = targetArn
                        }
                    ]
                };

                var response = client.PutTargetsAsync(request).GetAwaiter().GetResult();

                // True only when no entry failed; each failed entry also adds an error carrying
                // its code and message.
                aResult.Object = response.FailedEntries.Count == 0;

                if (response.FailedEntries.Count > 0)
                {
                    foreach (var failed in response.FailedEntries)
                    {
                        aResult.AddError("Failed to add target: " + failed.ErrorCode + " - " + failed.ErrorMessage);
                    }
                }
            }
            catch (Exception exc)
            {
                aResult.AddException(exc, nameof(AwsCloudWatchEvents) + "." + nameof(AddTarget));
            }

            return aResult;
        }

        public Result<bool> DisableRule(string ruleName)
        {
            Result<bool> aResult = new Result<bool>();

            try
            {
                var request = new DisableRuleRequest
                {
                    Name = ruleName
                };

                var response = client.DisableRuleAsync(request).GetAwaiter().GetResult();

                aResult.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception exc)
            {
                aResult.AddException(exc, nameof(AwsCloudWatchEvents) + "." + nameof(DisableRule));
            }

            return aResult;
        }

        public Result<bool> DeleteRule(string ruleName)
        {
            Result<bool> aResult = new Result<bool>();

            try
            {
                var request = new DeleteRuleRequest
                {
                    Name = ruleName
                };

                var response = client.DeleteRuleAsync(request).GetAwaiter().GetResult();

                aResult.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception exc)
            {
                aResult.AddException(exc, nameof(AwsCloudWatchEvents) + "." + nameof(DeleteRule));
            }

            return aResult;
        }
    }
}
