/*
 * Uploads a file to the remote service as a zip inside a multipart/form-data POST with Basic
 * authentication, and reads back an id and a status. Execute first writes path\fileName.zip beside
 * the source. It then builds the request body by hand from boundary lines, the part header and the
 * zip bytes, and parses the XML reply the same way the status query does. The returned
 * UploadMYFResponse carries the id that a later status call needs. Errors are caught and turned
 * into Fail or NotAuthorized, with the exception message as Error.
 */
using DevExpress.XtraGrid.Columns;
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;

namespace DaltaVio.WebRequests {

	static class UploadMYF {

        private static string url = "https://www1.gsis.gr/myf/oltp/api/post/file";

		internal static UploadMYFResponse Execute(string username, string pass, string path, string fileName) {

			UploadMYFResponse response = new UploadMYFResponse();

			string userAuth = username + ":" + pass;

			string zipName = path + "\\" + fileName;

			// Compress xml
			using (var fs = new FileStream(zipName + ".zip", FileMode.Create)) {
				Utils.CompressFile(fs, zipName);
			}

			zipName += ".zip";

			// Ticks in hexadecimal make it unlikely that the boundary appears inside the zip: 255
			// ticks would give "ff". The same text must match the Content-Type header and every
			// delimiter.
			string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
			byte[] formItemBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			WebResponse webResponse = null;
			HttpWebRequest request = (HttpWebRequest)(HttpWebRequest.Create(url));
			request.ContentType = "multipart/form-data; boundary=" + boundary;

			// Set Method
			request.Method = "POST";
			request.KeepAlive = true;
			request.Credentials = CredentialCache.DefaultCredentials;

			try {

				byte[] data = System.Text.Encoding.ASCII.GetBytes(userAuth);
				string strAuth = Convert.ToBase64String(data);

				request.Headers.Add("Authorization: Basic " + strAuth);

				// Post Data
				// Write data to Request
				Stream requestStream = request.GetRequestStream();

				// Body order: delimiter, the full zip path as UTF-8, delimiter, the file part
				// header, the zip bytes, then the closing delimiter.
				requestStream.Write(formItemBytes, 0, formItemBytes.Length);

				byte[] name = System.Text.Encoding.UTF8.GetBytes(zipName);

				requestStream.Write(name, 0, name.Length);
				requestStream.Write(formItemBytes, 0, formItemBytes.Length);

				string formfiles = "Content-Disposition: form-data; name=\"{0}\";filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
				string formitemfile = string.Format(formfiles, "file", fileName + ".zip", "application/octet-stream");
				byte[] formitembytesfile = System.Text.Encoding.UTF8.GetBytes(formitemfile);

				requestStream.Write(formitembytesfile, 0, formitembytesfile.Length);

				//Write file to stream
				var f = new FileStream(zipName, FileMode.Open, FileAccess.Read);

				var buff = new Byte[4096];
				int c = 0;

				// Copies in 4096-byte chunks and writes only the c bytes each Read returned, so
				// the last partial chunk adds no padding.
				while ((c = f.Read(buff, 0, buff.Length)) != 0) {
					requestStream.Write(buff, 0, c);
				}

				f.Close();

				// The trailing "--" after the boundary marks the end of the multipart body.
				byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
				requestStream.Write(trailer, 0, trailer.Length);

				requestStream.Close();
				requestStream = null;

				// Get response
				webResponse = request.GetResponse();

				Stream dataStream = webResponse.GetResponseStream();

				// Open the stream using a StreamReader for easy access.
				StreamReader reader = new StreamReader(dataStream);

				// Read the content.
				string retval = reader.ReadToEnd();

				XDocument xml = XDocument.Parse(retval);

				// All three statuses read the id element. If it is missing, the exception falls to
				// the outer catch and the result is Fail with UploadId unset.
				if (xml.Element("result").Element("status").Value == "OK") {

					response.UploadId = xml.Element("result").Element("id").Value;
					response.Status = WebRequestStatusEnum.Ok;

				} else if (xml.Element("result").Element("status").Value == "PROCESSING") {

					response.UploadId = xml.Element("result").Element("id").Value;
					response.Status = WebRequestStatusEnum.Processing;

				} else if (xml.Element("result").Element("status").Value == "FAIL") {

					response.UploadId = xml.Element("result").Element("id").Value;
					response.Status = WebRequestStatusEnum.Fail;

					try {
						response.Error = xml.Element("result").Element("errors").Element("error").Value;
						Utils.WriteLine("UploadMYF:" + response.Error, true);
					} catch (Exception ex) {
						Utils.Exc(ex);
					}

				}

			} catch(Exception ex) {

				string err = ex.Message;
				Utils.WriteLine("UploadMYF:" + ex.Message, true);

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
