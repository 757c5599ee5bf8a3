/*
 * Extends Result<T> with the HTTP status, the request and response times, a success flag and the
 * response headers; the last two can be set only within the assembly.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.ORM.Model;
    using System;
    using System.Net;
    using System.Net.Http.Headers;

    public class HttpResponseResult<T> : Result<T>
    {
        public HttpStatusCode StatusCode { get; set; }

        public DateTime RequestTimestamp { get; set; }

        public DateTime ResponseTimestamp { get; set; }

        public bool IsSuccessStatusCode { get; internal set; }

        public HttpResponseHeaders ResponseHeaders { get; internal set; }
    }
}
