/*
 * Asks the remote service for the processing state of an earlier upload and maps the XML reply
 * onto an UploadMYFResponse. The upload id fills the {0} placeholder of the address, and the
 * credentials go out as a Basic Authorization header. The status text of the result element
 * selects Ok, Processing or Fail, and a FAIL also copies the first error text.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace DaltaVio.WebRequests {

	class StatusMYF {

		private static string url = "https://www1.gsis.gr/myf/oltp/api/post/status/{0}";

		public static UploadMYFResponse Exetute(string username, string pass, string uploadid) {

			string  userAuth = username + ":" + pass;

			UploadMYFResponse response = new UploadMYFResponse() { UploadId = uploadid };

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(string.Format(url, uploadid));

			// Set Method
			request.Method = "GET";
			request.KeepAlive = true;
			request.Credentials = CredentialCache.DefaultCredentials;

			// Basic credentials are "user:pass" in ASCII, then Base64: user "a" and pass "b" give
			// "a:b" and the header value "Basic YTpi".
			byte[] data = Encoding.ASCII.GetBytes(userAuth);
			string strAuth = Convert.ToBase64String(data);

			request.Headers.Add("Authorization: Basic " + strAuth);

			WebResponse webResponse = null;
			try {

				webResponse = request.GetResponse();
				Stream dataStream = webResponse.GetResponseStream();

				// Open the stream using a StreamReader for easy access.
				StreamReader reader = new StreamReader(dataStream);

				// Read the content.
				string retval = reader.ReadToEnd();

				XDocument xml = XDocument.Parse(retval);

				// A reply without a result or status element throws NullReferenceException into
				// the outer catch and ends as Fail. A status other than the three checked leaves
				// Status unset.
				if (xml.Element("result").Element("status").Value == "OK") {

					response.Status = WebRequestStatusEnum.Ok;

				} else if (xml.Element("result").Element("status").Value == "PROCESSING") {

					response.Status = WebRequestStatusEnum.Processing;
				
				} else if (xml.Element("result").Element("status").Value == "FAIL") {

					response.Status = WebRequestStatusEnum.Fail;

					try {
						response.Error = xml.Element("result").Element("errors").Element("error").Value;
						Utils.WriteLine("StatusMYF:" + response.Error, true);
					} catch (Exception ex) {
						Utils.Exc(ex);
					}

				}

			} catch (Exception ex) {

				string err = ex.Message;
				Utils.WriteLine("StatusMYF:" + ex.Message, true);

				// Any WebException, whatever its cause, is reported as NotAuthorized; every other
				// exception becomes Fail, and its message becomes Error.
				if (ex is WebException) {
					response.Status = WebRequestStatusEnum.NotAuthorized;
				} else {
					response.Status = WebRequestStatusEnum.Fail;
				}

				response.Error = err;

			} finally {
				if (webResponse != null) {
					webResponse.Close();
					webResponse = null;
				}
				request = null;
			}

			return response;

		}

	}

}
