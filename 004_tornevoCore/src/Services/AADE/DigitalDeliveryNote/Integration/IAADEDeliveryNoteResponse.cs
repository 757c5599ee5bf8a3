using System.Xml.Serialization;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.Services.AADE.DigitalDeliveryNote.Integration
{
    /// <summary>
    /// Interface for Delivery Note AADE responses
    /// </summary>
    public interface IAADEDeliveryNoteResponse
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
        DDNResponseError[] Errors { get; set; }
    }
}
