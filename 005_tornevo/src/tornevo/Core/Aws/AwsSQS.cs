/*
 * Wraps an SQS client fixed to the EU West 1 region and exposes sending, receiving and deleting
 * queue messages. Each method builds the SDK request and blocks until the async call finishes.
 * Instead of throwing, each method returns its outcome in a Result, with any exception recorded
 * there under an "AwsSQS.Method" source tag. DeleteMessage takes the receipt handle that a Message
 * returned by ReceiveMessages carries.
 */
using System;
using Amazon.SQS;
using Amazon.SQS.Model;
using tornevo.Core.API;
using Message = Amazon.SQS.Model.Message;

namespace tornevo.Core.Aws
{
    public class AwsSQS
    {
        private AmazonSQSClient client = null;

        public AwsSQS(string accessId, string accessKey)
        {
            // The region is fixed here, and the access id and key passed in are used as the
            // client's credentials.
            this.client = new AmazonSQSClient(accessId, accessKey, Amazon.RegionEndpoint.EUWest1);
        }

        public Result<bool> SendMessage(string queueUrl, string messageBody, Dictionary<string, MessageAttributeValue> messageAttributes)
        {
            Result<bool> r = new();

            try
            {
                var sendMessageRequest = new SendMessageRequest
                {
                    QueueUrl = queueUrl,
                    MessageBody = messageBody,
                    MessageAttributes = messageAttributes
                };

                // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
                // exception rather than an AggregateException, so the catch below sees the SDK's
                // own exception type.
                var sendMessageResponse = client.SendMessageAsync(sendMessageRequest).GetAwaiter().GetResult();
                // Only an HTTP 200 counts as success; any other status yields false without an
                // exception.
                r.Object = sendMessageResponse.HttpStatusCode == System.Net.HttpStatusCode.OK;

            }
            catch (Exception e)
            {
                r.AddException(e, $"{nameof(AwsSQS)}.{nameof(SendMessage)}");
            }
            return r;
        }
        public Result<List<Message>> ReceiveMessages(string queueUrl, int maxMessages, List<string> attributeNames = null)
        {
            Result<List<Message>> r = new();
            try
            {
                var request = new ReceiveMessageRequest
                {
                    QueueUrl = queueUrl,
                    MaxNumberOfMessages = maxMessages,
                    MessageAttributeNames = attributeNames ?? new List<string> { "All" }
                };

                var response = client.ReceiveMessageAsync(request).GetAwaiter().GetResult();
                r.Object = response.Messages;
            }
            catch (Exception e)
            {
                r.AddException(e, $"{nameof(AwsSQS)}.{nameof(ReceiveMessages)}");
            }
            return r;
        }

        public Result<bool> DeleteMessage(string queueUrl, string receiptHandle)
        {
            Result<bool> r = new();

            try
            {
                var deleteMessageRequest = new DeleteMessageRequest
                {
                    ReceiptHandle = receiptHandle,
                    QueueUrl = queueUrl
                };

                var response = client.DeleteMessageAsync(deleteMessageRequest).GetAwaiter().GetResult();
                // As with sending, success means exactly HTTP 200.
                r.Object = response.HttpStatusCode == System.Net.HttpStatusCode.OK;
            }
            catch (Exception ex)
            {
                r.AddException(ex, $"{nameof(AwsSQS)}.{nameof(DeleteMessage)}");
            }
            return r;
        }
    }
}
