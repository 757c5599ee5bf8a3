/*
 * Records the result of probing one IP and port: when the attempt was made, whether ping, the TCP
 * reply check and the API answered, their raw replies, and the device's serial number and model.
 */
using System;

namespace tornevo.Core.API.Networking
{
	public class AttemptedHost
	{
		public DateTime 	Timestamp 			{ get; set; }
		public string 		IP					{ get; set; }
		public int 			Port				{ get; set; }
		public bool? 		Ping				{ get; set; }
		public bool? 		Telnet				{ get; set; }
		public string 		TelnetResult		{ get; set; }
		public bool? 		API					{ get; set; }
		public string 		APIResult			{ get; set; }
		public string 		SerialNumber { get; internal set; }
		public string 		Model		 { get; internal set; }
		public short		APIResultNumber		{ get; set; }

		public AttemptedHost()
		{
		}
	}
}
