using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.SignBox
{
    /// <summary>
    /// Represents a response from the web service query that relates to the <see cref="EchoRequest"/>
    /// </summary>
    public class EchoResponse : DeviceCommonResponse
    {
        /// <summary>
        /// Carries only the common Status and Response. There are no command-specific fields.
        /// </summary>
        public EchoResponse()
        {

        }
    }
}
