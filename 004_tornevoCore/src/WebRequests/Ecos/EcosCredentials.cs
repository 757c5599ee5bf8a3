/*
 * Ecos credentials: hands user id, secret key and URL to the base Credentials, then sets its own
 * environment URLs.
 */
using tornevo.Core.API;
using System.Net.Http;

namespace tornevo.Core.WebRequests.Ecos
{
    /// <summary>
    /// https://explorer.s1ecos.gr/
    /// 
    /// Documentation -> https://www.s1ecos.gr/epilogesin-ypiresion/documentation/api-technical-documentation
    /// </summary>
    public class EcosCredentials : Credentials
    {
        public EcosCredentials(string userid, string secretkey, string url) : base(userid, secretkey, url)
        {
            // These assignments run after the base constructor, so they replace any values it set;
            // only the development URL is given here.
            Url_Prod = null;
            Url_Dev = "https://einvoice-demo-portal.s1ecos.gr/";
        }
    }
}
