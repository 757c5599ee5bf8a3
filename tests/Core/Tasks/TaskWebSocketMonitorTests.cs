using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using tornevo.Core.Model.Executor;
using tornevo.Core.Model.Executor.Monitor;
using Xunit;

namespace Core.Tests.Tasks;

[Collection("AnsiConsole")]
public class TaskWebSocketMonitorTests
{
    [Fact] // A13: the monitor server listens on its localhost port and answers plain HTTP with its health text, and ends when disposed (the WebSocket upgrade itself needs .NET Framework's HttpListener; Mono 6.8 has none)
    public void Monitor_AnswersHealthCheck_AndEndsWhenDisposed()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0); probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port; probe.Stop();

        var monitor = new TaskWebSocketMonitor(port);
        monitor.Attach(new TaskManager(), false);
        var running = monitor.Start();
        try
        {
            using var client = new HttpClient();
            Assert.Equal("Task Monitor Server is running", client.GetStringAsync($"http://localhost:{port}/").Result);
        }
        finally { monitor.Dispose(); } // Stop alone waits for one more request
        // (under Mono, Start's final HttpListener.Stop after Close throws ObjectDisposedException: the task ends faulted)
        Assert.Same(running, System.Threading.Tasks.Task.WhenAny(running, System.Threading.Tasks.Task.Delay(5000)).Result);
    }
}
