/*
 * Models how a request authenticates and which headers it sends. Most RequestAuthorization
 * subclasses produce an Authorization header whose scheme comes from Type and whose parameter
 * comes from AuthorizationValue. The custom-header variant instead supplies two separate header
 * pairs. Create picks bearer or password authorization from stored app credentials. RequestHeader
 * holds the accept, user agent, content type and cache control settings applied to the outgoing
 * message.
 */
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Serialization;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Tlk.API.Licensing;

namespace tornevo.Core.WebRequests
{
    public abstract class RequestAuthorization
    {
        /// <summary>
        /// Set by ToHeaderAuthorizationValue so that subclasses can look at the request being
        /// authorized.
        /// </summary>
        protected HttpRequestMessage _currentRequest;
        public abstract string AuthorizationValue { get; }

        public void SetCurrentRequest(HttpRequestMessage request)
        {
            _currentRequest = request;
        }

        public AuthorizationTypes Type { get; set; }

        
        /// <summary>
        /// Returns null when the settings are usable, otherwise an item describing the problem; the
        /// base accepts everything.
        /// </summary>
        public virtual ResultItem Validate()
        {
            return null;
        }

        protected virtual string ToBase64String(string value)
        {
            // ASCII encoding turns any non-ASCII character into '?', so such names or passwords
            // are not sent as typed.
            byte[] byte_arr = System.Text.Encoding.ASCII.GetBytes(value);
            return Convert.ToBase64String(byte_arr);
        }

        public virtual System.Net.Http.Headers.AuthenticationHeaderValue ToHeaderAuthorizationValue(HttpRequestMessage currentRequest)
        {
            string val = this.AuthorizationValue;
            if (currentRequest != null)
                SetCurrentRequest(currentRequest);
            // The scheme is the short description of Type, and the parameter is AuthorizationValue
            // as computed by the subclass.
            var type = Type.GetAttrShortDesc();
            return new System.Net.Http.Headers.AuthenticationHeaderValue(type, val);
        }

        public virtual Dict<string> ToHeaderValues()
        {
            return null;
        }

        /// <summary>
        /// A bearer token wins. A token of any other type falls through to the secret key, giving
        /// Basic authorization from UserId and that key. The result is null when there is neither a
        /// bearer token nor a secret key.
        /// </summary>
        public static RequestAuthorization Create(AppCredentials credentials)
        {
            RequestAuthorization auth = null;
            var token = credentials.Token;

            if (token != null && token.AuthType == AuthorizationTypes.Bearer)
            {
                auth = new RequestAuthorizationBearer(token.Token, AuthorizationTypes.Bearer);
            }
            else
            { 
                var passwd = credentials.GetSecretKey();

                if (passwd != null)
                    return new RequestAuthorizationPassword(credentials.UserId, passwd);
            }

            return auth;
        }

        public virtual string Describe()
        {
            return $"{Type.GetAttrShortDesc()}: {AuthorizationValue}";
        }
    }

    public class RequestAuthorizationBearer : RequestAuthorization
    {
        public RequestAuthorizationBearer(string key, AuthorizationTypes type = AuthorizationTypes.Bearer)
        {
            Type = type;
            this.Key = key;
        }

        public string Key { get; }

        /// <summary>
        /// The key is sent as it is, without encoding.
        /// </summary>
        public override string AuthorizationValue => Key;
    }

    public class RequestAuthorizationCredentials : RequestAuthorizationPassword
    {
        public AppCredentials AppCredentials { get; }

        /// <summary>
        /// The password is passed as null because the Password override below reads it from the
        /// credentials on each access.
        /// </summary>
        public RequestAuthorizationCredentials(AppCredentials appCredentials, AuthorizationTypes authorization = AuthorizationTypes.Basic) : base(appCredentials.UserId, (string)null, authorization)
        {
            this.AppCredentials = appCredentials;
        }

        public RequestAuthorizationCredentials(string userId, (string id, string key) env_var, AuthorizationTypes authorization = AuthorizationTypes.Basic) : this(new AppCredentials(userId, env_var), authorization)
        {
            
        }

        /// <summary>
        /// Fetched on every read, so AuthorizationValue follows changes to the stored secret.
        /// </summary>
        public override string Password => AppCredentials.GetSecretKey();
    }

    public class RequestAuthorizationPassword : RequestAuthorization
    {
        public RequestAuthorizationPassword(string userId, string password) : this(userId, password, AuthorizationTypes.Basic)
        {

        }

        
        public RequestAuthorizationPassword(string name, string password, AuthorizationTypes type = AuthorizationTypes.Basic)
        {
            this.Name = name;
            this.Password = password;
            this.Type = type;
        }

        public string Name { get; set; }

        public virtual string Password { get; protected set; }

        public override string AuthorizationValue
        {
            get
            {
                // Basic form: base64 of "name:password". A null part becomes an empty string in
                // the concatenation, so a null password gives "name:".
                return ToBase64String(Name + ":" + Password);
            }
        }

        public override string Describe() => $" {Type.GetAttrShortDesc()}: {Name} / {Password}";
    }

    public class RequestAuthorization_CustomHeader : RequestAuthorization
    {
        public RequestAuthorization_CustomHeader((string key, string value) username, (string key, string value) password)
        {
            this.Username = username;
            this.Password = password;
        }

        /// <summary>
        /// No Authorization header is produced; the credentials travel only as the two headers from
        /// ToHeaderValues.
        /// </summary>
        public override string AuthorizationValue => null;

        public (string key, string value) Username { get; }

        public (string key, string value) Password { get; }

        public override ResultItem Validate()
        {
            // Checks run in order and stop at the first missing key or value, so each call reports
            // one problem.
            if (string.IsNullOrWhiteSpace(Username.key)) 
                return new ResultItem("`Username.key` is missing");
            else if (string.IsNullOrWhiteSpace(Username.value)) 
                return new ResultItem("Username (`" + Username.key + "`) is missing");
            else if (string.IsNullOrWhiteSpace(Password.key)) 
                return new ResultItem("`Password.key` is missing");
            else if (string.IsNullOrWhiteSpace(Password.value)) 
                return new ResultItem("Password (`" + Password.key + "`) is missing");
            else return null;
        }

        public override AuthenticationHeaderValue ToHeaderAuthorizationValue(HttpRequestMessage httpRequestMessage) => null;

        public override Dict<string> ToHeaderValues()
        {
            return new Dict<string>()
            {
                {Username.key, Username.value },
                {Password.key, Password.value }
            };
        }
    }

    public class RequestHeader : Dict<string>
    {
        /// <summary>
        /// Accept stays null unless a media type is given, and ContentType defaults to JSON.
        /// </summary>
        public RequestHeader(MediaTypes contentType = MediaTypes.ApplicationJson, MediaTypes? accept = null, string userAgent = null, bool setDictionary = false)
        {
            if (accept.HasValue)
                Accept = this.SetAccept(accept.Value);

            UserAgent = userAgent;

            ContentType = contentType;

            if (setDictionary)
                SetDictionaryValues();
        }

        public void SetDictionaryValues()
        {
        }

        public void SetDefaultUserAgent(UserAgentTypes useragent = UserAgentTypes.UserAgentMozilla40)
        {
            UserAgent = useragent.GetAttrShortDesc();
        }

        public static string GetMediaTypeValue(MediaTypes value) => value.GetAttrShortDesc<MediaTypes>();


        /// <summary>
        /// Null when no content type is set, which also makes AddToContentHeaders skip the header.
        /// </summary>
        public string ContentTypeValue => ContentType.HasValue ? GetMediaTypeValue(ContentType.Value) : null;

        public string SetAccept(MediaTypes mediatype)
        {
            Accept = GetMediaTypeValue(mediatype);

            return Accept;
        }

        public CacheControlHeaderValue CacheControl { get; set; }
        /// <summary>
        /// Creates the cache-control value on first use and returns the same instance afterwards,
        /// so callers can modify it in place.
        /// </summary>
        public CacheControlHeaderValue GetCacheControl()
        {
            CacheControl = CacheControl ?? new CacheControlHeaderValue();
            return CacheControl;
        }

        public string Accept { get; set; }

        public string UserAgent { get; set; }

        public MediaTypes? ContentType { get; set; }

        /// <summary>
        /// Content-Type belongs to the content headers rather than the request headers, which is
        /// why it is applied here.
        /// </summary>
        internal void AddToContentHeaders(HttpContentHeaders headers)
        {
            if (ContentType.HasValue)
                headers.ContentType = new MediaTypeHeaderValue(ContentTypeValue);
        }
    }
}
