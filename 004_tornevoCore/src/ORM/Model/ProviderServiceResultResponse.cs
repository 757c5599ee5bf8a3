/*
 * Provider result over ProviderResponseType that is also an ISignProviderResponse;
 * SendInvoiceInner returns its outcome in this type.
 */
using tornevo.Core.API.mydata;
using tornevo.Core.Model.POS;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;
using Newtonsoft.Json;

namespace tornevo.Core.ORM.Model
{
    public class ProviderServiceResultResponse : ProviderResult<ProviderResponseType>, ISignProviderResponse
    {
        
    }
}
