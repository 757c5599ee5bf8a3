/*
 * Status codes for web requests, each member given an explicit integer.
 */
namespace DaltaVio.WebRequests
{
    public enum WebRequestStatusEnum
    {
        None = 0,

        Draft = 1,

        Ok =2,

        Processing=3,

        Fail = 4,

        NotAuthorized = 5,

        XMLError = 6
    }

}
