/*
 * Result type for a single ProviderSave. The constructor passes the request kind and Lambda
 * context to the base, with no JSON settings.
 */
using Amazon.DynamoDBv2.Model;
using tornevo.Core.API.mydata.Providers;
using tornevo.Core.WebRequests;
using tornevo.Core.WebRequests.Parochos;
using tornevo.Core.WebRequests.Provider;

namespace tornevo.Core.ORM.Model
{
    public class ProviderAPIInvoiceResult : ProviderResult<ProviderSave>
    {
        public ProviderAPIInvoiceResult(InvRequestKind? requestkind, Amazon.Lambda.Core.ILambdaContext context) : base(requestkind, null, context)
        {
        }
    }
}
