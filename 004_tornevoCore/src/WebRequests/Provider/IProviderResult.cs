/*
 * Internal provider result holding application and HTTP error lists, plus the inherited
 * obstruction cause.
 */
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.WebRequests.Provider
{
    interface IProviderResult: ITransmissionFailureItem
    {
        List<ProviderResultItem> Errors { get; set; }
        List<ProviderHttpResultItem> HttpErrors { get; set; }
    }
}
