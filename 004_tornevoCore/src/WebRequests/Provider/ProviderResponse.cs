/*
 * Response document whose inherited response array is filled once, at construction, from a
 * sequence of provider response items.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.WebRequests.Provider
{
    public class ProviderResponse : ResponseDoc
    {
        public ProviderResponse(IEnumerable<ProviderResponseType> list)
        {
            response = list.ToArray();
        }
    }
}
