/*
 * Runs an HttpListener on a loopback port that was found free a moment before. A background thread
 * handles one request at a time: it reads the body, copies the headers, and records method, path
 * with query, body and headers in Requests. It then writes the status, content type and UTF-8 text
 * returned by the reply function. The reply function receives the request and its body, so a test
 * can answer by path. Dispose stops the listener, which makes the waiting GetContext throw and
 * ends the thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Core.Tests;

/// <summary>
/// A small HTTP server on 127.0.0.1 for code that takes its endpoint from a setting or a parameter: answers every
/// request with the given reply and keeps what it was sent.
/// </summary>
sealed class LocalHttp : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Func<HttpListenerRequest, string, (int status, string contentType, string body)> reply;
    public readonly List<(string method, string path, string body, WebHeaderCollection headers)> Requests = new();
    public string Url { get; }

    public LocalHttp(Func<HttpListenerRequest, string, (int, string, string)> reply)
    {
        this.reply = reply;
        // Binding a TcpListener to port 0 and stopping it again gives a port number that was free
        // at that moment, which the HttpListener then takes.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // HttpListener prefixes must end with a slash, and tests append paths such as api/items
        // directly to Url.
        Url = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(Url);
        listener.Start();
        // As a background thread, it does not keep the process alive while it waits in GetContext.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            // GetContext throws once the listener is stopped or closed, and returning then ends
            // the thread.
            try { ctx = listener.GetContext(); } catch { return; }
            // The whole body is read before the reply function runs, and UTF-8 is used if the
            // request gives no encoding.
            string body = new StreamReader(ctx.Request.InputStream, ctx.Request.ContentEncoding ?? Encoding.UTF8).ReadToEnd();
            var headers = new WebHeaderCollection();
            headers.Add(ctx.Request.Headers);
            // Each record is added under a lock on the list itself.
            lock (Requests) Requests.Add((ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, body, headers));
            var (status, type, text) = reply(ctx.Request, body);
            // A null reply text is sent as an empty body.
            var bytes = Encoding.UTF8.GetBytes(text ?? "");
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    public void Dispose()
    {
        // Any exception from Stop or Close is ignored.
        try { listener.Stop(); listener.Close(); } catch { }
    }
}
