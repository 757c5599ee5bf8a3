using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Core.Tests.Network;

/// <summary>One-request HTTP listener on 127.0.0.1: records what came in and answers with the given status and body.</summary>
public sealed class LocalHttpServer : IDisposable
{
    readonly HttpListener listener = new();
    public string Url { get; }
    public HttpListenerRequest Request { get; private set; }
    public string Body { get; private set; }
    public Task Served { get; }

    public LocalHttpServer(int status, string reply)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();
        Url = $"http://127.0.0.1:{port}/";
        listener.Prefixes.Add(Url);
        listener.Start();
        Served = Task.Run(async () =>
        {
            var ctx = await listener.GetContextAsync();
            Request = ctx.Request;
            Body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            using (var w = new StreamWriter(ctx.Response.OutputStream)) w.Write(reply);
        });
    }

    public void Dispose() => listener.Close();
}
