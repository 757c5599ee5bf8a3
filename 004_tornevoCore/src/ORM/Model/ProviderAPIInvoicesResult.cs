/*
 * Result type that holds an array of ProviderSave, built from the request kind and JSON settings,
 * with no Lambda context.
 */
using tornevo.Core.WebRequests.Provider;
using tornevo.Core.API.Utils.Serialization;

namespace tornevo.Core.ORM.Model
{
    public class ProviderAPIInvoicesResult : ProviderResult<ProviderSave[]>
    {
        
        public ProviderAPIInvoicesResult(InvRequestKind? requestkind, JsonSettings jsonSettings) : base(requestkind, jsonSettings, null)
        {
        }
    }
}
