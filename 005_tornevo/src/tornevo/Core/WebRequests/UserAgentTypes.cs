using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// User-Agent header values a request may send (the short description is the header text).
    /// </summary>
    public enum UserAgentTypes
    {
        [ORM.Model.Attributes.ShortDescription("Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2;)")]
        UserAgentMozilla40,
    }
}
