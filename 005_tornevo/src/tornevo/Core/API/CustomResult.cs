/*
 * Turns an HTTP status, reason phrase and response body into result items.
 * HttpResponseExceptionItem and HttpResponseResultItem both implement IHttpExceptionItem. Both
 * fill themselves through the shared static HttpResponseCommonItem, which sets the code, the item
 * kind and the parsed body. HttpResponseResultItem then builds its text, short and HTML messages
 * from those fields, and HttpResponseResult adds a JSON view of its string content.
 */
namespace tornevo.Core.API
{
    using tornevo.Core.API.Utils;
    using tornevo.Core.API.Utils.Serialization;
    using tornevo.Core.ORM.Model;
    using Newtonsoft.Json;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Text.Json.Serialization;
    using System.Xml.Linq;

    public class HttpResponseExceptionItem : ResultRequestExceptionItem, IHttpExceptionItem
    {
        /// <summary>
        /// Passes a null second argument to the base, then fills the HTTP fields through the shared
        /// helper.
        /// </summary>
        public HttpResponseExceptionItem(System.Exception e, string source, string reasonPhrase, HttpStatusCode? statusCode, string message, System.DateTime TimeStamp) : base(e, null)
        {
            HttpResponseResultItem.HttpResponseCommonItem(this, source, reasonPhrase, statusCode, message, TimeStamp);
        }

        public HttpStatusCode? StatusCode { get; set; }
        public System.DateTime TimeStamp { get; set; }
        public string ReasonPhrase { get; set; }
        public Dict MessageValues { get; set; }

        public void SetHttpResultItem(string source, string reasonPhrase, HttpStatusCode? statusCode, string message, System.DateTime TimeStamp)
        {
            HttpResponseResultItem.HttpResponseCommonItem(this, source, reasonPhrase, statusCode, message, TimeStamp);
        }

        /// <summary>
        /// Copies from another item with a null message, so the helper leaves the body fields
        /// alone, and then takes the other item's MessageValues.
        /// </summary>
        public void SetHttpResultItem(IHttpExceptionItem other)
        {
            SetHttpResultItem(other.Source, other.ReasonPhrase, other.StatusCode, null, other.TimeStamp);
            this.MessageValues = other.MessageValues;
        }
    }

    public class HttpResponseResultItem : ResultItem, IHttpExceptionItem
    {
        public HttpStatusCode? StatusCode { get; set; }
        public System.DateTime TimeStamp { get; set; }
        public string ReasonPhrase { get; set; }
        public Dict MessageValues { get; set; }

        public HttpResponseResultItem(HttpResponseMessage msg, string source, string message, System.DateTime TimeStamp) : this(source, msg.ReasonPhrase, msg.StatusCode, message, TimeStamp)
        {

        }

        public HttpResponseResultItem(string source, string reasonPhrase, HttpStatusCode? statusCode, string message, System.DateTime TimeStamp)
        {
            SetHttpResultItem(source, reasonPhrase, statusCode, message, TimeStamp);
        }

        public virtual void SetHttpResultItem(string source, string reasonPhrase, HttpStatusCode? statusCode, string message, System.DateTime TimeStamp)
        {
            HttpResponseCommonItem(this, source, reasonPhrase, statusCode, message, TimeStamp);
        }

        public virtual void SetHttpResultItem(IHttpExceptionItem other)
        {
            SetHttpResultItem(other.Source, other.ReasonPhrase, other.StatusCode, null, other.TimeStamp);
            this.MessageValues = other.MessageValues;
        }

        private string message2 = "";
        public static void HttpResponseCommonItem(IHttpExceptionItem i, string source, string reasonPhrase, HttpStatusCode? statusCode, string message, System.DateTime TimeStamp)
        {
            // A missing status code becomes 0, and that 0 also ends up in Code as text.
            int? statusCodeInt = statusCode is HttpStatusCode c ? (int)c : 0;

            if (i is IHttpExceptionItem ei)
            {
                ei.Source = source;
                ei.Code = statusCodeInt.ToString();
                // A body that parses as JSON into Dict fills MessageValues; any other body is kept
                // as plain text in Message2.
                if (!string.IsNullOrWhiteSpace(message))
                {
                    try
                    {
                        ei.MessageValues = JsonConvert.DeserializeObject<Dict>(message);
                    }
                    catch  
                    { 
                        ei.Message2 = message; 
                    }
                }
            }

            // A status of 404 makes the item an Error and 302 a Warning; below 300, including 0,
            // Kind is left as it was.
            if (statusCodeInt >= 400)
                i.Kind = ResultItemKindEnum.Error;
            else if (statusCodeInt >= 300)
                i.Kind = ResultItemKindEnum.Warning;

            i.StatusCode = statusCode;
            i.ReasonPhrase = reasonPhrase;
            i.TimeStamp = TimeStamp;
        }

        public override string GetMessage(LangEnum? lang = null) => GetCommonMessage(lang) ?? Message;
        public override string Message2
        {
            get
            {
                // Parsed body values come out as one key: value pair per line; without them the
                // message2 field is returned.
                if (MessageValues is not null)
                    return MessageValues?.Select(x => x.Key + ": " + x.Value?.ToString()).ToTextLines();
                else
                    return message2;
            }

        }

        public override string ToShortMessage()
        {
            // Appends the body's title value, when there is one, on a line after the base short
            // message.
            return new[] { base.ToShortMessage(), MessageValues?.ContainsKey("title") == true ? MessageValues["title"] : "" }.ToTextLines();
        }

        /// <summary>
        /// Example: StatusCode 404 with ReasonPhrase null gives 404 - NotFound.
        /// </summary>
        public override string Message => $"{(int)this.StatusCode} - {ReasonPhrase ?? StatusCode.ToString()}";

        public override string ToHtmlString(params string[] args)
        {
            var msg = this.Message;

            // The __ attribute name is a placeholder that the final Replace strips from the
            // serialized text, together with its leading space.
            XElement container = new XElement("font", new XAttribute("__", "Consolas"));
            XElement msg_elem = new XElement("b");
            XElement br_elem = new XElement("br");

            // The first paragraph holds Message in bold and the second holds Message2. Both are
            // added as text, so XML special characters are escaped on output.
            XElement p1 = new XElement("p", new XAttribute("align", "left"));
            container.Add(p1);
            msg_elem.Add(msg);
            p1.AddFirst(msg_elem);

            XElement p2 = new XElement("p", new XAttribute("align", "left"));
            p2.Add(Message2);
            container.Add(p2);



            var htmlText = container.ToString().Replace(" __", "");
            return htmlText;
        }
    }

    public class HttpResponseResult : HttpResponseResult<string>
    {
        internal string GetResponseInfo()
        {
            // Runs the string content through AnsiConsoleFormat.SerializeContentText and
            // re-serializes the object it yields with JSON(); null content gives null.
            if (Content is not null)
            {
                var serinfo = AnsiConsoleFormat.SerializeContentText(Content);
                object res = serinfo.DeserializedObject;
                var ret = res.JSON();

                return ret;
            }
            return null;
        }
    }

    public class HttpResponseResultBlob : HttpResponseResult<byte[]>
    {
    }
}
