/*
 * Holds two static network helpers that log as they go. GetIPDetails walks the interfaces that are
 * up, logs each one's name, MAC and gateways, and collects their unicast addresses that have a
 * nonzero IPv4 mask. TcpClientConnection opens a TCP connection to an AttemptedHost, reads one
 * reply, records it on the host and returns true only when the reply starts with 0014|.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace tornevo.Core.API.Networking
{
	public class Legacy
	{
		/// <summary>
		/// Lists all the IP Addresses of the machine
		/// </summary>
		public static IPAddressInformation[] GetIPDetails()
		{
			List<IPAddress> gatewayIPAddressList = new List<IPAddress>();
			List<IPAddressInformation> ipAddressList = new List<IPAddressInformation>();
			Log.WriteLine("Discovering network:");
			foreach (var n in NetworkInterface.GetAllNetworkInterfaces().Where(
										  p => p.OperationalStatus == OperationalStatus.Up))
			{
				var ns = n.Name + "\n";
				ns += "Operational? " + (n.OperationalStatus == OperationalStatus.Up) + "\n";
				ns += "MAC: " + n.GetPhysicalAddress() + "\n";
				ns += "Gateways:";
				Log.WriteLine(ns);
				var ipProps = n.GetIPProperties();
				var gatewayAddr = ipProps.GatewayAddresses;
				// An interface with no gateway hits the continue below, so none of its addresses
				// is returned.
				if (gatewayAddr.Count > 0)
				{
					foreach (var g in gatewayAddr)
						Log.WriteLine("\t" + g.Address);
					var ga = gatewayAddr.Select(p => p.Address);
					gatewayIPAddressList.AddRange(ga);
				}
				else
					continue;
				Log.WriteLine("IP Addresses:");
				foreach (var ipAddress in ipProps.UnicastAddresses.Where(
					p => p.IPv4Mask.Address > 0))
				{
					Log.WriteLine("\t" + ipAddress.Address + " / " + ipAddress.IPv4Mask);
					ipAddressList.Add(ipAddress);
				}
			}
			return ipAddressList.ToArray();
		}


		/// <summary>
		/// The older TCP connection method, for the TorneVo 
		/// devices that are still in use.
		/// </summary>
		public static bool TcpClientConnection(AttemptedHost athost)
		{
			byte[] data = new byte[1024];
			bool retval = false;
			// Telnet turns true as soon as the connection opens, whatever the reply says; only the
			// return value depends on the reply prefix.
			athost.Telnet = false;
			try
			{
				TcpClient client = new TcpClient(athost.IP, athost.Port);
				athost.Telnet = true;
				NetworkStream stream = client.GetStream();
				// A single Read is made, so the reply is whatever arrived first, at most 1024
				// bytes, decoded as ASCII.
				int bytesRead = stream.Read(data, 0, data.Length);
				string response = Encoding.ASCII.GetString(data, 0, bytesRead);
				athost.TelnetResult = response;
				if (response.StartsWith("0014|"))
				{
					athost.Telnet = true;
					retval = true;
				}
				Log.WriteLine("Connect to " + athost.IP + " " + athost.Port + " : Connected");
				Log.WriteLine("Response from telnet: " + response);
				Log.WriteLine("Disconnecting from " + athost.IP);
				stream.Close();
				client.Close();
				return retval;
			}
			catch (SocketException exc)
			{
				// Only SocketException is caught here. A failed connect leaves Telnet false and
				// returns false, and it is also logged to telnet.log in the app data folder when
				// query logging is on.
				if (Configuration.LogQueries)
					Log.WriteLine("telnet on " + athost.IP + " " + athost.Port +
										   " : " + Log.Exc2String(exc),
							Path.Combine(Configuration.app_data_dir, "telnet.log"));
				Log.WriteLine("Connect to " + athost.IP + " " + athost.Port + ": Unable to connect to server");
				return false;
			}
		}
	}
}
