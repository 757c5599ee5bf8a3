/*
 * Holds a user id, secret key and base URL for a web service. It classifies the base URL as
 * development, production or unknown by comparing it with Url_Dev and Url_Prod, which only this
 * class or a subclass can set.
 */
namespace tornevo.Core.WebRequests
{
    public class Credentials
    {
        public Credentials(string userid, string secretkey, string baseurl = null)
        {
            UserId = userid;
            SecretKey = secretkey;
            BaseUrl = baseurl;
        }

        public string UserId { get; set; }

        public string SecretKey { get; set; }

        public string BaseUrl { get; set; }

        public string Url_Dev { get; protected set; }

        public string Url_Prod { get; protected set; }

        public virtual UrlServiceEnum GetUrlService(string baseurl = null)
        {
            string baseurl2 = baseurl ?? BaseUrl;
            return GetUrlService(baseurl2, Url_Dev, Url_Prod);
        }

        /// <summary>
        /// Uses plain string equality and checks development first. With both URLs null, as the
        /// constructor leaves them, a null baseurl counts as Development.
        /// </summary>
        public static UrlServiceEnum GetUrlService(string baseurl, string urldev, string urlprod)
        {
            string baseurl2 = baseurl;
            if (baseurl2 == urldev) return UrlServiceEnum.Development;
            else if (baseurl2 == urlprod) return UrlServiceEnum.Production;
            else return UrlServiceEnum.Unknown;
        }

        public bool IsProduction { get => GetUrlService() == UrlServiceEnum.Production; }

        public bool IsNonProduction
        { get => (GetUrlService() != UrlServiceEnum.Production && GetUrlService() != UrlServiceEnum.Unknown); }

        public enum UrlServiceEnum
        {
            Unknown,
            Production,
            Development
        }
    }
}
