/*
 * Web request states; None is first and therefore the default value.
 */
namespace tornevo.Core.WebRequests
{
    public enum WebRequestStatusEnum
    {
        None, Draft, Ok, Processing, Fail ,NotAuthorized, XMLError
    }
}
