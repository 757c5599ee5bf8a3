using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.WebRequests
{
    /// <summary>
    /// Content types of requests and replies: the format ("json", "xml"...) and the media type
    /// sent in the Content-Type header.
    /// </summary>
    public enum MediaTypes
    {
        [DataFormat("none", "text/plain")]
        None,
        [DataFormat("json", "application/json")]
        ApplicationJson,
        [DataFormat("xml", "application/xml")]
        ApplicationXml,
        [DataFormat("pdf", "application/pdf")]
        ApplicationPdf,
        [DataFormat("form", "application/x-www-form-urlencoded")]
        ApplicationFormUrlEncoded,
    }
}
