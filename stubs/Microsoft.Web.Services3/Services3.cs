// Stand-in for Web Services Enhancements 3.0 (Microsoft.Web.Services3; not served here): the SOAP
// client with policies, filters and a username token, as the tax-registry lookup uses it. The
// SOAP services can't be reached from here: a call through the client fails with a WebException
// saying so before anything is sent.
using System.Collections.Generic;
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
        public void SetPolicy(string policyName) => Policy = new Policy();

        protected override WebRequest GetWebRequest(Uri uri) =>
            throw new WebException($"The SOAP service at {uri?.Host} can't be reached from here.", WebExceptionStatus.ConnectFailure);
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
