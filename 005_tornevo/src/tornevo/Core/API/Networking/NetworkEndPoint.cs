/*
 * Extends IPEndPoint so an endpoint can be built from text, probed over the network and printed
 * back. PingAsync and IsTcpPortOpenAsync wait at most a timeout in milliseconds and turn any
 * exception into an unreachable result. ParseIP_Port splits address-and-port text, and Validate
 * wraps that parse in a Result that carries the exception instead of throwing it.
 */
using tornevo.Core.API.Utils;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace tornevo.Core.API.Networking
{
	/// <summary>
	/// IPv4 and IPv6 compatible.
	/// </summary>
    public class NetworkEndPoint : IPEndPoint
    {
		/// <summary>
		/// IPAddress.Parse throws FormatException when the text is not an address.
		/// </summary>
		public NetworkEndPoint(string address, int port) : base(IPAddress.Parse(address), port)
		{ }

		public NetworkEndPoint(IPAddress address, int port) : base(address, port)
		{ }

		public async Task<(bool IsReachable, long? RoundtripTime)> PingAsync(int timeout = 1000)
		{
			try
			{
				using (var ping = new System.Net.NetworkInformation.Ping())
				{
					var reply = await ping.SendPingAsync(this.Address, timeout);
					// The round-trip time is returned with any status, so it only means something
					// when IsReachable is true.
					return (reply.Status == IPStatus.Success, reply.RoundtripTime);
				}
			}
			catch
			{
				return (false, null);
			}
		}

		public async Task<bool> IsTcpPortOpenAsync(int timeout = 1000)
		{
			try
			{
				using (var client = new TcpClient())
				{
					var connectTask = client.ConnectAsync(this.Address, this.Port);

					// The connect races a delay. On timeout, the pending connect is dropped when
					// the using block disposes the client.
					if (await Task.WhenAny(connectTask, Task.Delay(timeout)) == connectTask)
					{
						// Connection succeeded
						return client.Connected;
					}
					else
					{
						// Timeout reached
						return false;
					}
				}
			}
			catch
			{
				return false;
			}
		}


		public bool IsLoopback => IPAddress.IsLoopback(this.Address);

		public bool IsLinkLocal => this.Address.IsIPv6LinkLocal;

		public string AddressFamily => this.Address.AddressFamily.ToString();


		public override string ToString() => new string[] { this.Address.ToString(), this.Port == 0 ? "" : this.Port.ToString() }.ToText(":", removeempty: true);



		public static NetworkEndPoint? ParseIP_Port(string endpoint, bool validate = false)
		{
			endpoint = endpoint.Trim();
			var split = endpoint.Split(new char[] { ':', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			var strip = split[0];
			IPAddress ip;
			if (validate && !IPAddress.TryParse(split[0], out ip))
				throw new FormatException($"Invalid IP address ({strip}).");
			if (split.Length == 2)
			{
				var port_str = split[1];
				int port = 0;
				// With validate, the port must be a number from 1 to 65535. Without it, bad text
				// throws from IPAddress.Parse or int.Parse.
				if (validate && (!int.TryParse(port_str, out port) 
							|| (port <= 0 || port >= 65536)))
					throw new FormatException($"Invalid port number ({port_str}).");
				return new NetworkEndPoint(split[0], int.Parse(port_str));
			}
			else
			{
				return new NetworkEndPoint(split[0], 0);
			}
		}


		// Example of validation on IP:port format
		public static Result<NetworkEndPoint> Validate(string endpoint)
		{
			var result = new Result<NetworkEndPoint>();
			try { 
				// Called without validation, so parse failures surface as exceptions from the
				// Parse calls, which are stored on the result.
				var ip_port = NetworkEndPoint.ParseIP_Port(endpoint);
				result.Object = ip_port; 
			}
			catch (Exception exc) { result.AddException(exc); } 
			return result;
		}
	}
}
