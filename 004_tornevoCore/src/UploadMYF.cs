using tornevo.Core.API.Utils;
using tornevo.Core.WebRequests;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace tornevo.Core
{
    /// <summary>
    /// Zips a file and posts it as multipart form data to the MyF upload service with Basic
    /// authentication.
    /// </summary>
    public static class UploadMYF
    {
        // Define the URL of the MyF API endpoint for uploading files
        private static string url = "https://www1.gsis.gr/myf/oltp/api/post/file";

        // Define the Execute method that takes a username, password, file path and a file name as parameters
        public static UploadMYFResponse Execute(string username, string pass, string path, string fileName)
        {
            // The file is zipped next to the original as name plus ".zip" and an existing file of
            // that name is overwritten; the zip is not deleted afterwards.
            UploadMYFResponse r = new UploadMYFResponse();

            // Create the user name and password
            string _userid = username + ":" + pass;

            // Get full path to the file to be uploaded
            string _filename = Path.Combine(path, fileName);

            // Compress the file using the Compress utility class
            using (FileStream outFile = new FileStream(_filename + ".zip", FileMode.Create))
            {
                Compress.CompressFile(outFile, _filename);
            }

            // Append ".zip" to the file name to indicate that it has been compressed
            _filename += ".zip";

            // Get a data separator string for multipart/form-data
            var boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");

            // Create a separator string that will separate each part of the upload
            byte[] separator = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

            // Use TLS 1.2 for the connection
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Declare a variable for the web response that will be created after making the request
            WebResponse resp = null;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            // Set request settings to indicate that it is a multipart form post
            req.ContentType = "multipart/form-data; boundary=" + boundary;
            req.Method = "POST";
            // Keep the connection alive
            req.KeepAlive = true;
            // Use the default credentials for the connection
            req.Credentials = CredentialCache.DefaultCredentials;

            try
            {
                // Set request headers
                byte[] authBytes = Encoding.ASCII.GetBytes(_userid);
                var authStr = Convert.ToBase64String(authBytes);
                // The Basic header holds "username:pass" base64 encoded as ASCII, so characters
                // outside ASCII in either value become '?'.
                req.Headers.Add("Authorization: Basic " + authStr);

                // Get Stream of request to write the data
                Stream reqStream = req.GetRequestStream();

                // Insert a starting separator string
                // containing the boundary key
                reqStream.Write(separator, 0, separator.Length);

                // Insert the path of the compressed file
                byte[] refNoBuf = Encoding.UTF8.GetBytes(_filename);
                // This first part has no Content-Disposition header and carries the full local
                // path of the zip.
                reqStream.Write(refNoBuf, 0, refNoBuf.Length);

                // Insert another separator string,
                // containing the boundary key
                reqStream.Write(separator, 0, separator.Length);

                // Similarly, insert headers to indicate that
                // the next chuck will include file data
                string headerTemplate = "Content-Disposition: form-data; name=\"{0}\";" +
                  "filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";
                // For fileName "a.xml" the posted part is named "file" with filename "a.xml.zip".
                string header =
                  string.Format(headerTemplate, "file", (fileName + ".zip"), "application/octet-stream");
                byte[] headerBytes = Encoding.UTF8.GetBytes(header);
                reqStream.Write(headerBytes, 0, headerBytes.Length);

                // Open the file stream to read
                FileStream fileStream = new FileStream(_filename,
                             FileMode.Open, FileAccess.Read);

                // Define a buffer for use during writes
                byte[] buff = new byte[4096];
                int bytesRead = 0;

                // Write the file chuck by chuck
                while ((bytesRead = fileStream.Read(buff, 0, buff.Length)) != 0)
                {
                    reqStream.Write(buff, 0, bytesRead);
                }
                fileStream.Close();

                // Insert a final separator string
                // containing boundary key followed by
                // two hyphens denoting it is the
                // end of the travel of data
                byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                // The closing boundary ends with two extra hyphens, which marks the end of the
                // multipart body.
                reqStream.Write(trailer, 0, trailer.Length);
                reqStream.Close();
                reqStream = null;

                // Request the response from the server
                resp = req.GetResponse();

                // Get response Stream and Wrap it in a StreamReader for easy reading
                Stream respStream = resp.GetResponseStream();
                StreamReader respReader = new StreamReader(respStream);

                // Read the response and parse it as an XML document
                string respContent = respReader.ReadToEnd();
                // The body must be XML whose root is "result"; otherwise parsing or the element
                // lookups throw and the outer catch marks the upload as failed.
                XDocument respHtmlDoc = XDocument.Parse(respContent);

                // Read the status of the upload from the response
                if (respHtmlDoc.Element("result").Element("status").Value == "OK")
                {
                    r.UploadId = respHtmlDoc.Element("result").Element("id").Value;
                    r.Status = WebRequestStatusEnum.Ok;
                }
                else if (respHtmlDoc.Element("result").Element("status").Value == "PROCESSING")
                {
                    r.UploadId = respHtmlDoc.Element("result").Element("id").Value;
                    r.Status = WebRequestStatusEnum.Processing;
                }
                else if (respHtmlDoc.Element("result").Element("status").Value == "FAIL")
                {
                    r.UploadId = respHtmlDoc.Element("result").Element("id").Value;
                    r.Status = WebRequestStatusEnum.Fail;
                    // A FAIL response with no error element leaves Error unset and only logs the
                    // exception.
                    try
                    {
                        r.Error = respHtmlDoc.Element("result").Element("errors").Element("error").Value;
                        Log.WriteLine("UploadMYF:" + r.Error, true);
                    }
                    catch (Exception ex)
                    {
                        Log.Exc(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                string m = ex.Message;
                Log.WriteLine("UploadMYF:" + ex.Message, true);
                // Every WebException is reported as NotAuthorized, including timeouts and server
                // errors.
                if (ex is WebException)
                {
                    r.Status = WebRequestStatusEnum.NotAuthorized;
                }
                else
                {
                    r.Status = WebRequestStatusEnum.Fail;
                }
                r.Error = m;
            }
            finally
            {
                // Close response
                if (resp != null)
                {
                    resp.Close();
                    resp = null;
                }
                req = null;
            }

            return r;
        }
    }
}
