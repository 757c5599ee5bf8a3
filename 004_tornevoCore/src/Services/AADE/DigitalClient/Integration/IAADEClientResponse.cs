using System.Xml.Serialization;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.Services.AADE.DigitalClient.Integration
{
    /// <summary>
    /// Interface for Digital Client AADE responses
    /// </summary>
    public interface IAADEClientResponse
    {
        /// <summary>
        /// Index of the response
        /// </summary>
        int Index { get; set; }

        /// <summary>
        /// Status code of the response
        /// </summary>
        ResponseTypeStatusCodeEnum? StatusCode { get; set; }

        /// <summary>
        /// Errors associated with the response
        /// </summary>
        AADEClientResponseError[] Errors { get; set; }
    }
}
