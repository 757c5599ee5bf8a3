using tornevo.Core.API;
using tornevo.Core.ORM.Model;
using Newtonsoft.Json;
using System.Net.Http;

namespace tornevo.Core.WebRequests.Ecos
{
    public partial class EcosRequest
    {
    }
}
