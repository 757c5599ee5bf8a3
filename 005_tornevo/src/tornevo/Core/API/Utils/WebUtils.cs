/*
 * Resolves host addresses through DNS, classifies IPv4 addresses as private or not, and downloads
 * text, bytes or files over HTTP, recording failures in Result objects instead of throwing. File
 * downloads flow from DownloadFileIfMissing to DownloadFile, which stores a per-request timeout in
 * the request's Properties. DownloadFileAsync then checks the status with a cloned request and
 * streams the body into the file through DownloadDataAsync and CopyToAsync, reporting progress.
 * GetCancellationTokenSource turns the stored timeout, or the shared DefaultTimeout, into a linked
 * cancellation source. Blocking methods wait on async APIs with GetAwaiter().GetResult().
 */
using Amazon.Lambda.Core;
using tornevo.Core.ORM.Model;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using Alneria.WebRequests;

namespace tornevo.Core.API.Utils
{
    public static class WebUtils
    {
        private const string TimeoutPropertyKey = "RequestTimeout";

        /// <summary>
        /// Resolves this machine's own host name and keeps only its IPv4 addresses; the array is
        /// empty when it has none.
        /// </summary>
        public static IPAddress[] GetAllMyIPAddresses()
        {
            String hostName = Dns.GetHostName();
            return GetIPAddresses(hostName, AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Returns the first local IPv4 address that IsPrivateIP accepts, or null when none does.
        /// </summary>
        public static IPAddress GetPublicIpAddress()
            => GetAllMyIPAddresses().FirstOrDefault(x => x.IsPrivateIP());

        /// <summary>
        /// Walks the host's address list in DNS order and returns the first IPv4 address outside
        /// the ranges IsPrivateIP checks, or null.
        /// </summary>
        static private IPAddress GetExternalIPAddress()
        {
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                byte[] address = ip.GetAddressBytes();
                if (ip.AddressFamily == AddressFamily.InterNetwork && !ip.IsPrivateIP())
                {
                    return ip;
                }
            }
            return null;
        }

        public static bool IsPrivateIP(this IPAddress myIPAddress)
        {
            if (myIPAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                byte[] ipBytes = myIPAddress.GetAddressBytes();
                if (ipBytes[0] == 10)
                    return true;
                if (ipBytes[0] == 172 && ipBytes[1] >= 16 && ipBytes[1] <= 31)
                    return true;
                if (ipBytes[0] == 192 && ipBytes[1] == 168)
                    return true;
                if (ipBytes[0] == 169 && ipBytes[1] == 254)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares raw bytes, so addresses of different families (4 bytes against 16) are never
        /// equal, and equal lengths must match byte for byte.
        /// </summary>
        static private bool CompareIpAddress(IPAddress IPAddress1, IPAddress IPAddress2)
        {
            byte[] arrayIPAddress1 = IPAddress1.GetAddressBytes();
            byte[] arrayIPAddress2 = IPAddress2.GetAddressBytes();

            if (arrayIPAddress1.Length == arrayIPAddress2.Length)
            {
                for (int i = 0; i < arrayIPAddress1.Length; i++)
                {
                    if (arrayIPAddress1[i] != arrayIPAddress2[i])
                        return false;
                }
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Returns null when the host has no address of the requested family.
        /// </summary>
        public static IPAddress GetOneIPAddress(string hostname, AddressFamily family = AddressFamily.InterNetwork)
            => GetIPAddresses(hostname, family).FirstOrDefault();

        public static IPAddress[] GetIPAddresses(string hostname, AddressFamily family = AddressFamily.InterNetwork)
        {
            // Blocks the calling thread until the DNS lookup finishes; GetResult rethrows a failed
            // lookup out of this method.
            var host = Dns.GetHostEntryAsync(hostname).GetAwaiter().GetResult();
            return host.AddressList.Where(x => x.AddressFamily == family).ToArray();
        }

        /// <summary>
        /// This is a property, not a field, so each use calls HttpClientWrapper.GetHttpClient()
        /// again.
        /// </summary>
        private static HttpClient _httpClient => HttpClientWrapper.GetHttpClient();

        /// <summary>
        /// Any failure is recorded as a user-visible exception and Object stays unset. This
        /// includes a malformed URL rejected by the Uri constructor and a non-success status that
        /// makes GetStringAsync throw.
        /// </summary>
        public static Result<string> DownloadContent(string url)
        {
            Result<string> result = new Result<string>();
            try
            {
                Uri uri = new Uri(url);
                result.Object = Configuration.HttpClient.GetStringAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                result.AddException(ex, MessageVisibility.User);
            }
            return result;
        }
        /// <summary>
        /// Follows the same pattern as DownloadContent but returns the body as a byte array.
        /// </summary>
        public static Result<byte[]> DownloadBytes(string url)
        {
            Result<byte[]> result = new Result<byte[]>();
            try
            {
                Uri uri = new Uri(url);
                result.Object = Configuration.HttpClient.GetByteArrayAsync(uri).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                result.AddException(ex, MessageVisibility.User);
            }
            return result;
        }

        /// <summary>
        /// Downloads when onlyifmissing is false, when the file is absent, or when it exists with
        /// zero length; for example, an existing 0-byte file is fetched again. Object is set to the
        /// filename even when the download fails, so callers must check the merged errors.
        /// </summary>
        public async static Task<Result<string>> DownloadFileIfMissing(string url, string filename, bool onlyifmissing = true, string md5check = null, int maxtimeout_sec = 120)
        {
            FileInfo existing;
            Result<string> r = new Result<string>();
            // A FileInfo constructor never yields null, so this test passes for any non-null
            // filename.
            if (filename != null && (existing = new System.IO.FileInfo(filename)) != null)
            {
                if ((!onlyifmissing) || !Exists(filename) || existing.Length == 0)
                {
                    r.Merge(await DownloadFile(url, filename, md5check, maxtimeout_sec));
                }
                r.Object = filename;
            }
            else
                r.AddError("url " + url + " cannot get filename to download");
            return r;
        }

        public static bool Exists(string filename) => File.Exists(filename);

        /// <summary>
        /// Stores maxtimeout_sec on the request, where DownloadDataAsync later finds it through
        /// GetCancellationTokenSource. After the download it checks that the file exists and, when
        /// md5check is given, that its hash matches.
        /// </summary>
        public static async Task<Result> DownloadFile(string url, string filename, string md5check, int maxtimeout_sec = 120, ProgressInstance progress = null)
        {
            Result r = new Result();

            try
            {
                var client = HttpClientWrapperFactory.Get();
                var uri = new Uri(url);
                var reqmsg = new HttpRequestMessage(HttpMethod.Get, url);

                reqmsg.SetTimeout(TimeSpan.FromSeconds(maxtimeout_sec));

                // Uses the client from the _httpClient property; a null progress is replaced
                // inside DownloadFileAsync.
                var (Success, StatusCode, ErrorMessage) = await _httpClient.DownloadFileAsync(reqmsg, filename, default, progress);

                if (!Success)
                {
                    r.AddError($"Error downloading file {filename} ({StatusCode}) {ErrorMessage}");
                    return r;
                }
                if (File.Exists(filename))
                {
                    if (md5check != null)
                    {
                        // CheckMD5 returns null on a match or a ResultItem on a mismatch, and that
                        // item is handed to r.Check.
                        if (!r.Check(CheckMD5(filename, md5check))) return r;
                    }
                }
                else
                    r.AddError("File " + filename + " doesn't exist");

                return r;
            }
            catch (Exception e)
            {
                r.AddException(e, MessageVisibility.User);
                return r;
            }
        }

        /// <summary>
        /// Logs the file size and the computed hash, then compares them case-insensitively so upper
        /// and lower hex digits match. Returns null when they agree or when md5check is null. The
        /// logged size is whole kilobytes by integer division, so 5000 bytes shows as 4 Kb.
        /// </summary>
        public static ResultItem CheckMD5(string filename, string md5check)
        {
            {
                FileInfo fi = new FileInfo(filename);
                Log.WriteLine($"File Size in Bytes: {fi.Length}");
                string md5sum = Crypto.CalculateMD5(fi);
                Log.WriteLine($"MD5: " + md5sum);
                if (md5check != null && !TextUtils.EqNoCase(md5check, md5sum))
                {
                    Log.WriteLine($"Filename '{filename}' ({fi.Length / 1024} Kb) MD5 values mismatch " +
                        $"(expected: {md5check}, found: {md5sum}).");
                    return new ResultItem("Error downloading .pem file (MD5 values mismatch).", MessageVisibility.User);
                }
                return null;
            }
        }

        /// <summary>
        /// Forwards every progress change to Configuration.Out when one is set; otherwise the event
        /// is dropped.
        /// </summary>
        private static void Progress_ProgressChanged(object? sender, ProgressInstance progress)
        {
            Configuration.Out?.Progress(progress);
        }

        /// <summary>
        /// Download data asynchronous.
        /// Does not read byte by byte so it is fast! but gives good progress indication anyway
        /// </summary>
        /// <param name="httpclient">The http client</param>
        /// <param name="httpreqmsg">The httpreqmsg.</param>
        /// <param name="destination">Stream where the data is to be written to</param>
        /// <param name="progress">The progress.</param>
        /// <param name="canceltoken">The canceltoken.</param>
        private async static Task DownloadDataAsync(this HttpClient httpclient, HttpRequestMessage httpreqmsg, Stream destination,
            ProgressInstance? progress = null, CancellationToken canceltoken = default)
        {
            // Turns the timeout stored on the request, or DefaultTimeout, into a linked source. A
            // null source means the timeout is infinite, so the caller's token is used alone.
            using (var cts = httpreqmsg.GetCancellationTokenSource(canceltoken)) // Can return null
            {
                CancellationToken token = cts?.Token ?? canceltoken;
                // ResponseHeadersRead returns as soon as the headers arrive, so the body is
                // streamed from the connection instead of being buffered first.
                using (var response = await httpclient.SendAsync(httpreqmsg, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false))
                {
                    var contentLength = response.Content.Headers.ContentLength;
                    using (var download = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        // no progress... no contentLength... very sad
                        if (progress is null || !contentLength.HasValue)
                        {
                            // Without a progress object or a Content-Length there is no total to
                            // report against, so a plain copy is made.
                            await download.CopyToAsync(destination).ConfigureAwait(false);
                            return;
                        }
                        // Such progress and contentLength much reporting Wow!
                        if (progress != null) progress.Total = contentLength.Value;
                        // Total is set first so that each cumulative byte count reported by
                        // CopyToAsync can be measured against it.
                        await download.CopyToAsync(destination, 81920, progress, token).ConfigureAwait(false);
                    }
                }
            }
        }

        /// <summary>
        /// Download file of any size asynchronously
        /// </summary>
        /// <param name="httpclient">The http client.</param>
        /// <param name="httpreqmsg">The httpreqmsg.</param>
        /// <param name="filename">The filename.</param>
        /// <param name="canceltoken">The canceltoken.</param>
        /// <param name="progress">The progress.</param>
        private async static Task<(bool Success, int StatusCode, string ErrorMessage)> DownloadFileAsync(
            this HttpClient httpclient, HttpRequestMessage httpreqmsg, string filename, CancellationToken canceltoken = default,
            ProgressInstance progress = null)
        {
            // A throwaway ProgressInstance keeps the code below free of null checks.
            progress = progress ?? new ProgressInstance(0, 0);
            // Removing the handler before adding it keeps it attached once, even when the same
            // ProgressInstance is passed to several downloads.
            progress.ProgressChanged -= Progress_ProgressChanged;
            progress.ProgressChanged += Progress_ProgressChanged;

            // Clone the request and reset Options (as they are read-only in subsequent requests)
            var customRequest = new HttpRequestMessage(httpreqmsg.Method, httpreqmsg.RequestUri);
            // The clone copies headers only, and the request's Properties, including the stored
            // timeout, stay on the original. This status check is therefore bounded only by
            // canceltoken.
            foreach (var header in httpreqmsg.Headers)
            {
                customRequest.Headers.Add(header.Key, header.Value);
            }

            // Get both ways, if HttpCompletionOption.ResponseHeadersRead are supported, else it is fine to not to use this
            using (var response = await httpclient.SendAsync(customRequest, HttpCompletionOption.ResponseHeadersRead, canceltoken))
            {
                // This first response is used only for its status and is then disposed; the body
                // comes from a second send of the original request below.
                if (!response.IsSuccessStatusCode)
                {
                    // Marking the progress as stopped and advancing it lets listeners see that the
                    // download ended.
                    progress.IsStopped = true;
                    progress.Next();
                    return (false, (int)response.StatusCode, $"HTTP Error: {(int)response.StatusCode} {response.ReasonPhrase}");
                }
            }
            // FileMode.Create truncates any existing file, but only after the status check has
            // passed, so an HTTP error leaves an older file untouched.
            using (var file = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                await httpclient.DownloadDataAsync(httpreqmsg, file, progress, canceltoken);
            }

            return (true, (int)HttpStatusCode.OK, null); // success
        }

        /// <summary>
        /// Asynchronously reads the bytes from the source and writes them to the destination.
        /// </summary>
        /// <param name="source">The source stream to read from.</param>
        /// <param name="destination">The destination stream to write to.</param>
        /// <param name="bufferSize">The size of the buffer. This value must be greater than zero. The default size is 81920.</param>
        /// <param name="progress">The object to report changes to the download progress.</param>
        /// <param name="cancellationToken">A cancellation token to cancel the asynchronous operation. The default value is <see cref="CancellationToken.None"/>.</param>
        /// <returns>A task that represents the asynchronous copy operation.</returns>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> is negative.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="destination"/> is <see langword="null"/>.</exception>
        /// <exception cref="InvalidOperationException">The stream is currently in use by a previous read operation.</exception>
        /// <exception cref="OperationCanceledException">The token was canceled. This exception is stored into the returned task.</exception>
        /// <remarks>Copied from https://source.dot.net/#System.Private.CoreLib/shared/System/IO/Stream.cs,1896c78b9f65f42c </remarks>
        private async static Task CopyToAsync(this Stream source, Stream destination, int bufferSize, ProgressInstance progress = null,
            CancellationToken cancellationToken = default)
        {
            // Every argument is validated before any read, so a bad argument fails without
            // consuming the source.
            if (bufferSize < 0)
                throw new ArgumentOutOfRangeException(nameof(bufferSize));
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (!source.CanRead)
                throw new InvalidOperationException($"'{nameof(source)}' is not readable.");
            if (destination == null)
                throw new ArgumentNullException(nameof(destination));
            if (!destination.CanWrite)
                throw new InvalidOperationException($"'{nameof(destination)}' is not writable.");

            byte[] buffer = new byte[bufferSize];
            int totalBytesRead = 0;
            int bytesRead;
            while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) != 0)
            {
                await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken).ConfigureAwait(false);
                totalBytesRead += bytesRead;

                // Reports the running total rather than the chunk size; for example, reads of
                // 81920 and then 1000 bytes report 81920 and then 82920. DownloadDataAsync reaches
                // this overload only with a non-null progress.
                progress.Next(totalBytesRead);
            }
        }


        // https://social.msdn.microsoft.com/Forums/en-US/24f71db4-765b-4812-910b-d25f4663d56d/httpclient-timeout-for-httpcompletionoptionresponseheadersread-vs-httpcompletionoptionresponsecontentread?forum=csharpgeneral
        public async static Task<HttpResponseMessage> _SendAsync(this HttpClient httpclient, HttpRequestMessage request, CancellationToken cancellationToken = default)
        {
            // When the request's timeout is finite, the send runs under a linked source that
            // cancels on either the timeout or the caller's token, and that source is disposed
            // afterwards. Otherwise the caller's token is used directly.
            var cts = request.GetCancellationTokenSource(cancellationToken);
            if (cts != null)
            {
                // Wait pattern
                using (cts)
                {
                    return await httpclient.SendAsync(request, cts.Token).ConfigureAwait(false);
                }
            }
            return await httpclient.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// The caller owns the returned source and must dispose it. With a 120-second timeout it
        /// cancels 120 s after creation, or earlier if cancellationToken fires.
        /// </summary>
        private static CancellationTokenSource? GetCancellationTokenSource(this HttpRequestMessage request, CancellationToken cancellationToken = default)
        {
            var timeout = request.GetTimeout() ?? DefaultTimeout;
            if (timeout == Timeout.InfiniteTimeSpan)
            {
                return null;
            }

            var source = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            source.CancelAfter(timeout);
            return source;
        }

        public static void SetTimeout(this HttpRequestMessage request, TimeSpan? timeout)
        {
            _ = request ?? throw new ArgumentNullException(nameof(request));

            // A null timeout makes .Value throw InvalidOperationException, so callers must supply
            // a value.
            request.Properties[TimeoutOptionKey] = timeout.Value;
        }

        public static TimeSpan? GetTimeout(this HttpRequestMessage request)
        {
            _ = request ?? throw new ArgumentNullException(nameof(request));

            // Returns null when nothing is stored or the stored value is not a TimeSpan, which
            // lets callers fall back to DefaultTimeout.
            return request.Properties.TryGetValue(TimeoutOptionKey, out object value) && value is TimeSpan timeout ? timeout : null;
        }
        /// <summary>
        /// Shared, settable fallback for every request that has no timeout of its own. It is read
        /// each time a cancellation source is built, so a change affects later requests.
        /// </summary>
        public static TimeSpan DefaultTimeout { get; set; } = TimeSpan.FromSeconds(HttpClientConfig.DefaultTimeoutSeconds);

        /// <summary>
        /// GetTimeout and SetTimeout both use this one key of the request's properties (.NET Framework
        /// has no typed request options).
        /// </summary>
        private const string TimeoutOptionKey = "RequestTimeout";
    }
}
