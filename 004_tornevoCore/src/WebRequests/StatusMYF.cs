/*
 * Asks a remote service for the processing status of a previously submitted upload, identified by
 * uploadid, and returns it as an UploadMYFResponse. Exetute issues one GET with Basic credentials,
 * parses the XML reply and maps the result/status text to WebRequestStatusEnum. Errors raised
 * while requesting or parsing are logged and reported through Status and Error rather than thrown.
 * The finally block closes the response on every path.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Xml.Linq;


namespace tornevo.Core.WebRequests
{
        public class StatusMYF
        {
                /// <summary>
                /// The {0} placeholder receives the upload id through string.Format in Exetute.
                /// </summary>
                static string url = "https://www1.gsis.gr/myf/oltp/api/post/status/{0}";
                public static UploadMYFResponse Exetute(string username, string pass, string uploadid)
                {
                        string credentials = username + ":" + pass;

                        UploadMYFResponse res = new UploadMYFResponse();

                        res.UploadId = uploadid;

                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(string.Format(url, uploadid));
                        httpWebRequest.Method = "GET";
                        httpWebRequest.KeepAlive = true;
                        // Besides the process default credentials, an explicit Authorization
                        // header carries username:pass as ASCII Base64. For example, user a with
                        // password b gives Basic YTpi.
                        httpWebRequest.Credentials = CredentialCache.DefaultCredentials;

                        byte[] cred = Encoding.ASCII.GetBytes(credentials);
                        string value = Convert.ToBase64String(cred);
                        httpWebRequest.Headers.Add("Authorization: Basic " + value);
                        WebResponse httpWebResponse = null;

                        try
                        {
                                httpWebResponse = httpWebRequest.GetResponse();

                                Stream rs = httpWebResponse.GetResponseStream();

                                StreamReader sr = new StreamReader(rs);

                                string xmlStatus = sr.ReadToEnd();

                                XDocument doc = XDocument.Parse(xmlStatus);

                                // Only OK, PROCESSING and FAIL are recognized, and any other
                                // status text leaves Status at its default. A missing result or
                                // status element throws a NullReferenceException, which the outer
                                // catch reports as Fail.
                                if (doc.Element("result").Element("status").Value == "OK")
                                {
                                        res.Status = WebRequestStatusEnum.Ok;
                                }

                                else if (doc.Element("result").Element("status").Value == "PROCESSING")
                                {
                                        res.Status = WebRequestStatusEnum.Processing;
                                }

                                else if (doc.Element("result").Element("status").Value == "FAIL")
                                {
                                        res.Status = WebRequestStatusEnum.Fail;

                                        // The error text is read in its own try so that a FAIL
                                        // reply without errors/error still returns Fail. Only the
                                        // first error element is taken.
                                        try
                                        {
                                                res.Error = doc.Element("result").Element("errors").Element("error").Value;

                                                Log.WriteLine("StatusMYF:" + res.Error, true);
                                        }
                                        catch (Exception ex)
                                        {
                                                Log.Exc(ex);
                                        }


                                }
                        }
                        catch (Exception ex)
                        {
                                string _exc = ex.Message;

                                Log.WriteLine("StatusMYF:" + ex.Message, true);


                                // WebException covers both HTTP error statuses and connection
                                // failures, and all of them are reported as NotAuthorized. Parse
                                // errors and other exceptions become Fail, and Error carries the
                                // exception message in both cases.
                                if (ex is System.Net.WebException)
                                {
                                        res.Status = WebRequestStatusEnum.NotAuthorized;
                                }

                                else
                                {
                                        res.Status = WebRequestStatusEnum.Fail;
                                }

                                res.Error = _exc;
                        }


                        finally
                        {
                                // Closing the response releases the connection even when reading
                                // or parsing failed.
                                if (httpWebResponse != null)
                                {
                                        httpWebResponse.Close();
                                        httpWebResponse = null;
                                }

                                httpWebRequest = null;
                        }

                        return res;
                }
        }
}
