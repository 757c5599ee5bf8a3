using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System.Net.Http;
using System.Linq;
using tornevo.Core.WebRequests.MyData;

namespace tornevo.Core.WebRequests.Ecos
{
    public partial class EcosRequest
    {
        /// <summary>
        /// The first technical (HTTP) error of an unfinished result; a finished one gives null.
        /// </summary>
        public static HttpResponseResultItem GetTechnicalError<T>(EcosResult<T> ecosResult)
        {
            return !ecosResult.Finished
                ? MyDataRequest.GetTechnicalErrors(ecosResult.Items).FirstOrDefault()
                : null;
        }
    }
}
