/*
 * Wraps a blocking TCP client socket. The constructor stores the host, port and timeout. Start
 * resolves the host to an IPv4 address and connects; Send and Receive exchange bytes using
 * Encoding, ASCII by default; EnsureClose shuts the socket down. Start, Send(byte[]) and Receive
 * record exceptions in their ECRResult and call EnsureClose instead of throwing. Send and Receive
 * use the Socket that Start creates, so Start must run first. Connected keeps Start's result, and
 * progress messages go to Out.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace tornevo.Core.API.Utils
{
    public class ECRResult : Result<string>
    {

    }

    public class TcpClientAsync
    {
        const int BufferSize = 4096;
        public IOut Out = Configuration.Out;
        public Encoding Encoding = Encoding.ASCII;
        private string hostname = null;
        private int port = 0;
        private TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private Socket Socket = null;
        public ECRResult Connected = null;

        public TcpClientAsync(string hostname, int port, TimeSpan? timeout = null)
        {
            // If TLS 1.2 is not already enabled in the process-wide ServicePointManager setting,
            // it becomes the only protocol set there.
            if (!ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Tls12)) ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            this.hostname = hostname;
            this.port = port;
            // The 20-second default here replaces the 30-second field initializer.
            this.Timeout = timeout ?? TimeSpan.FromSeconds(20);
        }

        public ECRResult Start()
        {
            ECRResult result = new ECRResult();
            try
            {
                // A literal IP address is used as given; anything else is resolved through
                // WebUtils.GetOneIPAddress, restricted to IPv4.
                if (!IPAddress.TryParse(hostname, out IPAddress iPAddress))
                    iPAddress = WebUtils.GetOneIPAddress(hostname, AddressFamily.InterNetwork);

                IPEndPoint connectionPoint = new IPEndPoint(iPAddress, port);
                Socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                Out.ShowInfo("Connecting to " + hostname, OutChoices.OK);

                // The token cancels the connect once Timeout elapses. The resulting cancellation
                // exception lands in the catch below like any other failure.
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(Timeout);
                Socket.ConnectAsync(connectionPoint, cancellationTokenSource.Token).GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                result.AddException(exception);
                // If the socket was never created, EnsureClose's own catch turns the failure into
                // a warning in a result that is discarded here.
                EnsureClose();
            }
            // The result is stored even when it holds an exception.
            Connected = result;
            return result;
        }

        public ECRResult EnsureClose()
        {
            ECRResult result = new ECRResult();
            try
            {
                Socket.Shutdown(SocketShutdown.Both);
                Socket.Close();
                Out.ShowInfo("Closed socket connected to '" + hostname + "'.", OutChoices.OK);
            }
            catch(Exception ex)
            {
                result.AddWarning(ex.Message);
            }

            return result;
        }

        public ECRResult Receive()
        {
            ECRResult result = new ECRResult();
            try
            {
                Out.ShowInfo("Receiving data...", OutChoices.OK);
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(Timeout);
                List<ArraySegment<byte>> arraySegments = new List<ArraySegment<byte>>();
                int receivedBytes = 0;

                // Each pass reads into a fresh 4096-byte buffer and stops after the first read
                // that returns fewer than 4096 bytes. Example: 5000 bytes read as 4096 and then
                // 904 give two segments and receivedBytes 5000.
                while (true)
                {
                    ArraySegment<byte> buffer = new ArraySegment<byte>(new byte[BufferSize], 0, BufferSize);
                    var reslen = Socket.ReceiveAsync(buffer, SocketFlags.None).GetAwaiter().GetResult();
                    arraySegments.Add(buffer);
                    receivedBytes += reslen;
                    if (reslen < BufferSize)
                    {
                        break;
                    }
                }

                // Every segment before the last is full, so taking receivedBytes from the
                // concatenation drops only the unused tail of the last buffer.
                var resByteSingle = arraySegments.SelectMany(x => x.ToArray()).Take(receivedBytes);
                byte[] byteSingle = resByteSingle.ToArray();

                string byteStringRecv = null;

                // When zero bytes arrive, Object stays unset and only the byte count is logged.
                if (receivedBytes > 0)
                {
                    var encoding = Encoding.GetString(byteSingle);
                    result.Object = encoding;
                    // The hex form is used only for the log message below.
                    byteStringRecv = TextUtils.ToHexString(Encoding, result.Object).Item1;
                }

                Out.ShowInfo(new string[] { $"Received {receivedBytes} bytes from server."
                    , receivedBytes > 0 ? TextUtils.ToTextLines(new string[] { "Message received: ", result.Object, byteStringRecv }, true) : null
                }.ToTextLines(true), OutChoices.OK);
            }
            catch(Exception ex)
            {
                result.AddException(ex);
                EnsureClose();
            }

            return result;
        }

        public ECRResult Send(byte[] byteData)
        {
            ECRResult result = new ECRResult();

            try
            {
                CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(Timeout);

                byte[] receiveBuffer = new byte[BufferSize];
                ArraySegment<byte> byteSingle = new ArraySegment<byte>(byteData, 0, byteData.Length);
                // The send is not awaited, so a failure after it starts is not caught here and the
                // result reports success.
                // .NET Framework has no SendAsync with a cancellation token (SocketTaskExtensions).
                Socket.SendAsync(byteSingle, SocketFlags.None);
            }
            catch(Exception ex)
            {
                result.AddException(ex);
                EnsureClose();
            }

            return result;
        }

        public ECRResult Send(string data)
        {
            // With the default ASCII encoding, characters outside ASCII are encoded as "?". This
            // call is outside any try, so an encoding failure throws to the caller.
            byte[] byteData = Encoding.GetBytes(data);
            Out.ShowInfo("Sending message: " + data, OutChoices.OK);

            return Send(byteData);
        }
    }
}
