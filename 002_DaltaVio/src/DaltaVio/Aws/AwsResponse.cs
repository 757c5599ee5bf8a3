namespace DaltaVio.Aws
{
   
    /// <summary>
    /// Result of an S3 operation: a status, an optional payload such as an object list, and an
    /// error text on failure.
    /// </summary>
    public class AwsResponse
    {


        AwsResponseEnum status;
        object data;

        string errormessage;

        /// <summary>
        /// Gets and sets the Status property.
        /// </summary>
        public AwsResponseEnum Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Gets and sets the Data property.
        /// </summary>
        public object Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Gets and sets the ErrorMessage property.
        /// </summary>
        public string ErrorMessage
        {
            get { return errormessage; }
            set { errormessage = value; }
        }
    }
}
