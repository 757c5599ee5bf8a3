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


		/// <summary>
		/// A terminal counts as discovered once it has a TerminalId.
		/// </summary>
		public bool Discovered => this.TerminalId is not null;
	}
}
