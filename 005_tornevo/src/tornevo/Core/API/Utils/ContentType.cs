/*
 * Kinds of content, such as request, response, error or logs; Response has the value zero.
 */
namespace tornevo.Core.API.Utils
{
    public enum ContentType : int
    {
        Response,
        Request,
        Error,
        Logs,
        Other,
        Info,
        Plain,
    }
}
