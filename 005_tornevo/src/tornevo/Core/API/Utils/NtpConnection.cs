using System;
using System.Net;
using System.Net.Sockets;

namespace NtpClient
{
    /// <summary>
    /// A small SNTP client (RFC 4330) in place of the NtpClient package, which is not in the
    /// package lists: one request to the server's UDP port 123, the server's transmit time back.
    /// Time.GetNetworkTime is its user.
    /// </summary>
    public static class NtpConnection
    {
        private static readonly DateTime NtpEpoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The server's time (UTC). Throws SocketException on no answer within the timeout and
        /// InvalidOperationException on an answer that is not an SNTP reply.
        /// </summary>
        public static DateTime Utc(string server, int timeoutMilliseconds = 3000)
        {
            var request = new byte[48];
            request[0] = 0x1B; // leap indicator 0, version 3, mode 3 (client)

            using (var udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = timeoutMilliseconds;
                udp.Client.SendTimeout = timeoutMilliseconds;
                udp.Connect(server, 123);
                udp.Send(request, request.Length);
                IPEndPoint remote = null;
                var reply = udp.Receive(ref remote);
                if (reply.Length < 48 || (reply[0] & 0x07) != 4)
                    throw new InvalidOperationException("Not an SNTP server reply from " + server);

                // Transmit timestamp: seconds and fraction since 1900, big-endian, at offset 40.
                ulong seconds = ReadUInt32BigEndian(reply, 40);
                ulong fraction = ReadUInt32BigEndian(reply, 44);
                double milliseconds = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
                return NtpEpoch.AddMilliseconds(milliseconds);
            }
        }

        private static uint ReadUInt32BigEndian(byte[] b, int offset) =>
            (uint)(b[offset] << 24 | b[offset + 1] << 16 | b[offset + 2] << 8 | b[offset + 3]);
    }
}
