/*
 * Minimal preload request that carries only a request identifier.
 */
using Amazon.Lambda.Core;
using tornevo.Core.API;
using tornevo.Core.WebRequests;

namespace tornevo.Core.Model.POS
{
    public class PreloadRequest : IPreloadRequest
    {
        public string RequestId { get; set; }

    }
}
