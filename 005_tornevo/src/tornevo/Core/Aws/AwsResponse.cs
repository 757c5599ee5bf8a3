/*
 * Extends the generic Result for AWS calls with a status that is kept on the response and on each
 * item it adds.
 */
using tornevo.Core.API;

namespace tornevo.Core.Aws
{
    public class AwsResponse : Result<object>
    {

        public AwsResponse()
        {

        }
        /// <summary>
        /// Records the message as one item and copies its status onto the response.
        /// </summary>
        public AwsResponse(AwsResponseEnum status, string errormessage)
        {
            Items.Add(new AwsResponeResultItem()
            {
                Message = errormessage,
                Status = status
            });
            Status = status;
        }


        public AwsResponseEnum Status { get; set; }

    }

    public class AwsResponeResultItem : ResultItem
    {
        public AwsResponseEnum Status { get; set; }

        public AwsResponeResultItem() : base()
        {
        }
    }
}
