/*
 * Contract for the outcome of a signing request: request kind, endpoint, batch and user
 * identifiers, timestamps, result items and a finished flag. Request and response data are saved
 * and read back per InvoiceSigning, results can be merged, and the generic form adds a typed
 * Object.
 */
using System.Collections.ObjectModel;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;

namespace tornevo.Core.WebRequests.MyData
{

    public interface ISigningResult
    {

        InvRequestKind? RequestKind { get; set; }
        string BaseUrl { get; set; }
        string BatchId { get; set; }
        string UserId { get; set; }
        DateTime TimeStamp { get; }

        DateTime? CreatedAt { get; }
        object GetActualResponse(InvoiceSigning invsign);
        
        object GetActualRequest(InvoiceSigning invsign);
        
        void Merge(ISigningResult result);

        void SaveRequestData<K>(InvoiceSigning invsign, AadeBookInvoiceType aadeBookInvoiceType, K resptype);
        /// <summary>
        /// Unlike SaveRequestData, this requires K to implement IResponseType.
        /// </summary>
        void SaveResponseData<K>(InvoiceSigning invsign, K resptype) where K : IResponseType;
        bool Finished { get; }

        ObservableCollection<ResultItem> Items { get; set; }
    }
    public interface ISigningResult<T> : ISigningResult
    {
        T Object { get; set; }
    }

    
}
