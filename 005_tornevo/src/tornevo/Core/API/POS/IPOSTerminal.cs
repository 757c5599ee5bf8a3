using tornevo.Core.API.Networking;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.POS
{
	public interface IPOSTerminal : IPOSTerminalBase
	{
		string SourceCode { get; set; }

		string VirtualTerminalId { get; set; }

		NetworkEndPoint IPAddress 
		{ get; 
		  set; 
		}


		public string Describe();
	}

	public static class POSTerminalExtensions
	{
		/// <summary>
		/// A terminal counts as discovered once it has a TerminalId. (An extension: .NET Framework
		/// runs no default interface members.)
		/// </summary>
		public static bool Discovered(this IPOSTerminal terminal) => terminal.TerminalId is not null;
	}
}
