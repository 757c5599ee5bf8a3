/*
 * Checks the ECR echo message over a real loopback TCP socket. A TcpListener on a free port plays
 * the terminal: it accepts one connection, keeps what it receives and answers with a fixed frame.
 * The test then checks the two-byte length prefix and the text that were sent, and the fields the
 * echo parsed from the answer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using tornevo.Core;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.AADE;
using Xunit;

namespace Core.Tests.POS;

[Collection("AnsiConsole")]
public class EcrMessageTests
{
    [Fact] // C23: an ECR message goes to the terminal over TCP (length-prefixed) and the terminal's answer is read back
    public void Echo_IsSentOverTcp_AndTheAnswerIsParsed()
    {
        ProgramSetup.Console();
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        var terminal = new TcpListener(IPAddress.Loopback, 0);
        terminal.Start();
        int port = ((IPEndPoint)terminal.LocalEndpoint).Port;
        var served = Task.Run(() =>
        {
            using var s = terminal.AcceptSocket();
            var buf = new byte[256];
            int n = s.Receive(buf);
            // The answer is sent as raw ASCII without a length prefix, and the same string is
            // expected back in r.Object.
            s.Send(Encoding.ASCII.GetBytes("EFPOS0010X/THello back/I00042:1.02"));
            return (n, buf);
        });

        var echo = new ECRMessageEcho("Hello from ECR");
        var client = new TcpClientAsync("127.0.0.1", port, TimeSpan.FromSeconds(5));
        client.Start();                      // as ECRPOS.Echo does
        var r = echo.Call(client);
        terminal.Stop();

        Assert.True(r.Finished, r.GetFirstError?.Message);
        var (n, buf) = served.Result;
        const string sent = "ECR0010X/Hello from ECR";
        // The sent text has 23 characters, so n is 25: two prefix bytes, 0 and 23, then the text.
        Assert.Equal(sent.Length + 2, n);
        Assert.Equal(new byte[] { 0, (byte)sent.Length }, new[] { buf[0], buf[1] });
        Assert.Equal(sent, Encoding.ASCII.GetString(buf, 2, n - 2));
        Assert.Equal("EFPOS0010X/THello back/I00042:1.02", r.Object);
        Assert.Equal(("Hello back", "00042", "1.02"), (echo.Response.text, echo.Response.tid, echo.Response.app_version));
    }
}
