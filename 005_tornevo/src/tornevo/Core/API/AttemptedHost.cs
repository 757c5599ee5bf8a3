/*
 * Holds the outcome of probing one host and port. The nullable flags stay null until a check runs;
 * Networking.TcpClientConnection sets Telnet and TelnetResult.
 */
using System;
using System.Net.NetworkInformation;

namespace tornevo.Core.API
{
    public class AttemptedHost
    {
        public DateTime Timestamp { get; set; }
        public string IP { get; set; }
        public int Port { get; set; }
        public bool? Ping { get; set; }
        public bool? Telnet { get; set; }
        public string TelnetResult { get; set; }
        public bool? API { get; set; }
        public string APIResult { get; set; }
        public string SerialNumber { get; internal set; }
        public string Model { get; internal set; }
        public short APIResultNumber { get; set; }
    }

}
