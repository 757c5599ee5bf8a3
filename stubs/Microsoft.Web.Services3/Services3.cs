// Stand-in for Web Services Enhancements 3.0 (Microsoft.Web.Services3; not served here): the SOAP
// client with policies, filters and a username token, as the tax-registry lookup uses it: a call
// goes out as SoapHttpClientProtocol sends it, after the policy's client output filters ran on the
// envelope and its WS-Security header (the username tokens) was added.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using System.Xml;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security;

namespace Microsoft.Web.Services3
{
    /// <summary>A SOAP message.</summary>
    public class SoapEnvelope : XmlDocument
    {
        public SoapContext Context { get; } = new SoapContext();
    }

    public class SoapContext
    {
        public static SoapContext Current { get; internal set; }
        public WebRequest WebRequest { get; internal set; }
        public Security.Security Security { get; } = new Security.Security();
    }

    public enum SoapFilterResult { Continue, Terminate }

    public abstract class SoapFilter
    {
        public abstract SoapFilterResult ProcessMessage(SoapEnvelope envelope);
    }

    /// <summary>The generated SOAP proxies derive from this client; SetPolicy gives the policy its calls go out with.</summary>
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
        public Policy Policy { get; private set; }

        public void SetPolicy(Policy policy) => Policy = policy;
        /// <summary>
        /// The policy name is ignored and an empty policy is set; WSE 3.0 looks the name up in the
        /// configured policy file and applies its assertions, so for a client set up this way no
        /// filters run and no tokens are added.
        /// </summary>
        public void SetPolicy(string policyName) => Policy = new Policy();

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);
            SoapContext.Current = new SoapContext { WebRequest = request };
            return request;
        }

        /// <summary>The message is written into an envelope, the policy's client output filters run on it and its
        /// WS-Security header is added; then it goes out.</summary>
        protected override XmlWriter GetWriterForMessage(SoapClientMessage message, int bufferSize) =>
            new PolicyWriter(base.GetWriterForMessage(message, bufferSize), Policy);

        sealed class PolicyWriter : XmlWriter
        {
            const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            readonly XmlWriter target;
            readonly Policy policy;
            readonly System.IO.StringWriter text = new System.IO.StringWriter();
            readonly XmlWriter buffer;
            bool sent;
            int depth;

            public PolicyWriter(XmlWriter target, Policy policy)
            {
                this.target = target; this.policy = policy;
                buffer = Create(text, new XmlWriterSettings { OmitXmlDeclaration = true });
            }

            public override void Flush()
            {
                buffer.Flush();
                // Sent once, when the whole envelope is written (the serializer also flushes on the way).
                if (sent || depth > 0 || text.GetStringBuilder().Length == 0) return;
                sent = true;
                var envelope = new SoapEnvelope();
                envelope.LoadXml(text.ToString());
                foreach (var assertion in policy?.Assertions ?? new List<PolicyAssertion>())
                    assertion.CreateClientOutputFilter(new FilterCreationContext())?.ProcessMessage(envelope);
                var tokens = envelope.Context.Security.Tokens.OfType<Security.Tokens.UsernameToken>().ToList();
                if (tokens.Count > 0)
                {
                    var root = envelope.DocumentElement;
                    var header = root.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Header")
                        ?? (XmlElement)root.PrependChild(envelope.CreateElement(root.Prefix, "Header", root.NamespaceURI));
                    var security = header.AppendChild(envelope.CreateElement("wsse", "Security", Wsse));
                    foreach (var t in tokens)
                    {
                        var token = security.AppendChild(envelope.CreateElement("wsse", "UsernameToken", Wsse));
                        token.AppendChild(envelope.CreateElement("wsse", "Username", Wsse)).InnerText = t.Username ?? "";
                        // Only plain-text passwords are written; a token with SendHashed gets no
                        // Password element here, where WSE 3.0 sends a password digest together
                        // with a nonce and a creation time.
                        if (t.PasswordOption == Security.Tokens.PasswordOption.SendPlainText)
                            token.AppendChild(envelope.CreateElement("wsse", "Password", Wsse)).InnerText = t.Password ?? "";
                    }
                }
                envelope.DocumentElement.WriteTo(target);
                target.Flush();
            }

            public override void Close() { Flush(); target.Close(); }
            public override WriteState WriteState => buffer.WriteState;
            public override string LookupPrefix(string ns) => buffer.LookupPrefix(ns);
            public override void WriteBase64(byte[] b, int i, int n) => buffer.WriteBase64(b, i, n);
            public override void WriteCData(string t) => buffer.WriteCData(t);
            public override void WriteCharEntity(char c) => buffer.WriteCharEntity(c);
            public override void WriteChars(char[] b, int i, int n) => buffer.WriteChars(b, i, n);
            public override void WriteComment(string t) => buffer.WriteComment(t);
            public override void WriteDocType(string n, string p, string s, string d) => buffer.WriteDocType(n, p, s, d);
            public override void WriteEndAttribute() => buffer.WriteEndAttribute();
            public override void WriteEndDocument() { while (depth > 0) WriteEndElement(); }
            public override void WriteEndElement() { depth--; buffer.WriteEndElement(); }
            public override void WriteEntityRef(string n) => buffer.WriteEntityRef(n);
            public override void WriteFullEndElement() { depth--; buffer.WriteFullEndElement(); }
            public override void WriteProcessingInstruction(string n, string t) => buffer.WriteProcessingInstruction(n, t);
            public override void WriteRaw(char[] b, int i, int n) => buffer.WriteRaw(b, i, n);
            public override void WriteRaw(string d) => buffer.WriteRaw(d);
            public override void WriteStartAttribute(string p, string l, string ns) => buffer.WriteStartAttribute(p, l, ns);
            public override void WriteStartDocument() { }
            public override void WriteStartDocument(bool standalone) { }
            public override void WriteStartElement(string p, string l, string ns) { depth++; buffer.WriteStartElement(p, l, ns); }
            public override void WriteString(string t) => buffer.WriteString(t);
            public override void WriteSurrogateCharEntity(char lo, char hi) => buffer.WriteSurrogateCharEntity(lo, hi);
            public override void WriteWhitespace(string ws) => buffer.WriteWhitespace(ws);
        }
    }
}

namespace Microsoft.Web.Services3.Design
{
    public class FilterCreationContext { }

    public abstract class PolicyAssertion
    {
        public abstract SoapFilter CreateClientOutputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateClientInputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateServiceInputFilter(FilterCreationContext context);
        public abstract SoapFilter CreateServiceOutputFilter(FilterCreationContext context);
    }

    public abstract class SecurityPolicyAssertion : PolicyAssertion
    {
        /// <summary>The SOAP actor of the client side ("" is the ultimate receiver).</summary>
        public string ClientActor { get; set; } = "";
        public string ServiceActor { get; set; } = "";
    }

    public class Policy
    {
        public Policy() { }
        public Policy(IEnumerable<PolicyAssertion> assertions) { Assertions.AddRange(assertions); }
        public List<PolicyAssertion> Assertions { get; } = new List<PolicyAssertion>();
    }
}

namespace Microsoft.Web.Services3.Security
{
    using Microsoft.Web.Services3.Security.Tokens;

    /// <summary>The WS-Security header of a message: the tokens it carries.</summary>
    public class Security
    {
        public List<SecurityToken> Tokens { get; } = new List<SecurityToken>();
    }

    /// <summary>An output filter that secures each message: SecureMessage adds the tokens.</summary>
    public abstract class SendSecurityFilter : SoapFilter
    {
        protected SendSecurityFilter(string actor, bool isClient) { Actor = actor; IsClient = isClient; }
        public string Actor { get; }
        public bool IsClient { get; }

        public abstract void SecureMessage(SoapEnvelope envelope, Security security);

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            SecureMessage(envelope, envelope.Context.Security);
            return SoapFilterResult.Continue;
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    public abstract class SecurityToken { }

    public enum PasswordOption { SendNone, SendHashed, SendPlainText }

    public class UsernameToken : SecurityToken
    {
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username; Password = password; PasswordOption = passwordOption;
        }
        public string Username { get; }
        public string Password { get; }
        public PasswordOption PasswordOption { get; }
    }
}

namespace Microsoft.Web.Services3.Addressing
{
    /// <summary>The WS-Addressing headers of a message.</summary>
    public class AddressingHeaders
    {
        static readonly string[] Namespaces = { "http://schemas.xmlsoap.org/ws/2004/08/addressing", "http://www.w3.org/2005/08/addressing" };

        /// <summary>
        /// The envelope is ignored; in WSE 3.0 this constructor reads the addressing headers
        /// (Action, To, MessageID and the like) from it, so here the object carries none of them.
        /// </summary>
        public AddressingHeaders(SoapEnvelope envelope) { }

        /// <summary>Takes the addressing header elements out of the envelope.</summary>
        public void RemoveXml(SoapEnvelope envelope)
        {
            var remove = new List<XmlNode>();
            foreach (XmlNode n in envelope.SelectNodes("//*"))
                if (Array.IndexOf(Namespaces, n.NamespaceURI) >= 0 && n.ParentNode?.LocalName == "Header") remove.Add(n);
            foreach (var n in remove) n.ParentNode.RemoveChild(n);
        }
    }
}
