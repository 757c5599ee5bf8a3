/*
 * Adds a WS-Security username token to outgoing SOAP client messages through a WSE 3.0 policy
 * assertion. PESecurityAssertion hands its username and password to the SoapSecurityRequestFilter
 * it creates for client output. It returns null for the other three filter slots, so replies and
 * service-side messages get no filter. The request filter strips the addressing headers, adds the
 * token with the password in plain text, and tunes the HTTP connection before sending.
 */
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Addressing;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;

namespace tornevo.Core.WebRequests.Soap {

	public class PESecurityAssertion : SecurityPolicyAssertion {

		private string peUsername = null;

		private string pePassword = null;

		/// <summary>
		/// The parameterless constructors leave both credentials null, and they are passed to
		/// UsernameToken as they are.
		/// </summary>
		public PESecurityAssertion() {
		}

		public PESecurityAssertion(string peUsername, string pePassword) {
			this.peUsername = peUsername;
			this.pePassword = pePassword;
		}

		public override SoapFilter CreateClientOutputFilter(FilterCreationContext ctx) {
			return new SoapSecurityRequestFilter(this, peUsername, pePassword);
		}

		public override SoapFilter CreateClientInputFilter(FilterCreationContext ctx) {
			return null;
		}

		public override SoapFilter CreateServiceInputFilter(FilterCreationContext ctx) {
			return null;
		}

		public override SoapFilter CreateServiceOutputFilter(FilterCreationContext ctx) {
			return null;
		}

	}


	public class SoapSecurityRequestFilter : SendSecurityFilter {

		private string peUsername = null;

		private string pePassword = null;

		internal SoapSecurityRequestFilter(SecurityPolicyAssertion assert) : base(assert.ClientActor, true) {
		}

		internal SoapSecurityRequestFilter(SecurityPolicyAssertion assert, string peUsername, string pePassword) : base(assert.ClientActor, true) {
			this.peUsername = peUsername;
			this.pePassword = pePassword;
		}

		public override void SecureMessage(SoapEnvelope envelope, Security security) {

			AddressingHeaders addressing = new AddressingHeaders(envelope);
			addressing.RemoveXml(envelope);

			SecurityToken secureToken = null;

			secureToken = new UsernameToken(peUsername, pePassword, PasswordOption.SendPlainText);

			if (secureToken != null) {
				security.Tokens.Add(secureToken);
			}

		}

		public override SoapFilterResult ProcessMessage(SoapEnvelope envelope) {

			SoapContext requestContext = SoapContext.Current;

			System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)requestContext.WebRequest;
			// These settings apply to the ServicePoint shared by requests to the same endpoint:
			// there is no 100-Continue round trip before the body and no Nagle delay on small
			// writes.
			request.ServicePoint.Expect100Continue = false;
			request.ServicePoint.UseNagleAlgorithm = false;

			return base.ProcessMessage(envelope);

		}

	}

}
