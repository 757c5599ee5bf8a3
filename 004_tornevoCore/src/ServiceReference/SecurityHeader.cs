/*
 * Adds a WS-Security header carrying a username token to WCF messages. `SecurityHeader` builds the
 * token once in its constructor. When the message is written, it serializes the token with
 * `XmlSerializer` into a `Security` element in the OASIS secext namespace. `Password` marks its
 * value with the username-token `PasswordText` type, so the value is written as given.
 */
using System.ServiceModel.Channels;
using System.Xml;
using System.Xml.Serialization;

namespace tornevo.Core.ServiceReference
{
    public class SecurityHeader : MessageHeader
    {
        private readonly UsernameToken _usernameToken;

        public SecurityHeader(string id, string username, string password)
        {
            _usernameToken = new UsernameToken(id, username, password);
        }

        public override string Name => "Security";

        public override string Namespace => "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";

        protected override void OnWriteHeaderContents(XmlDictionaryWriter writer, MessageVersion messageVersion)
        {
            // A new serializer is created on each header write.
            var serializer = new XmlSerializer(typeof(UsernameToken));
            serializer.Serialize(writer, _usernameToken);
        }
    }

    [XmlRoot(Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class UsernameToken
    {
        /// <summary>
        /// `XmlSerializer` needs a parameterless constructor.
        /// </summary>
        public UsernameToken()
        {
        }

        public UsernameToken(string id, string username, string password)
        {
            Id = id;
            Username = username;
            Password = new Password { Value = password };
        }

        /// <summary>
        /// `Id` is written as an attribute in the WS-Security utility namespace, not the secext
        /// namespace of the element.
        /// </summary>
        [XmlAttribute(Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd")]
        public string Id { get; set; }

        [XmlElement]
        public string Username { get; set; }

        [XmlElement]
        public Password Password { get; set; }
    }

    public class Password
    {
        public Password()
        {
            Type = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";
        }

        [XmlAttribute]
        public string Type { get; set; }

        [XmlText]
        public string Value { get; set; }
    }
}
