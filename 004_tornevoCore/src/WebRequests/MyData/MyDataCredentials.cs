/*
 * Credentials for the myDATA service that always set the production and development urls to fixed
 * defaults, whatever url is passed to the base.
 */
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests.MyData
{
    public class MyDataCredentials : AppCredentials
    {
        public const string _Url_Prod_Default = "https://mydatapi.aade.gr/myDATA";
        public const string _Url_Dev_Default = "https://mydataapidev.aade.gr";

        public MyDataCredentials(string userid, string secretkey, string url = _Url_Dev_Default) : base(userid, secretkey, url)
        {
            Url_Prod = _Url_Prod_Default;
            Url_Dev = _Url_Dev_Default;
        }
    }
}
