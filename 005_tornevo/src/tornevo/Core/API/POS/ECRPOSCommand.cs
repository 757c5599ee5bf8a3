/*
 * Wraps one request for a point-of-sale terminal, built either from an ECR message object or from
 * plain text. The command passes on its request's control message, and the request passes on the
 * message object's Message as its token.
 */
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.AADE;

namespace tornevo.Core.API.POS
{
	public class ECRPOSCommand : IECRPOSCommand
	{
		public ECRPOSCommand()
		{
		}

		public ECRPOSCommand(ECRMessageBase ecrmessage): this()
		{
			// CommandRequest is still null here, so a new Request is always built. Compile then
			// runs on the message it now holds.
			this.CommandRequest = this.CommandRequest ?? new Request(ecrmessage);
			ecrmessage.Compile();
		}


		public ECRPOSCommand(string message): this()
		{
			this.CommandRequest = this.CommandRequest ?? new Request(message);
		}


		[ModelAttributes("request")]
		public Request CommandRequest { get; set; } = null!;

		/// <summary>
		/// The text the command carries: its request's.
		/// </summary>
		public string ControlMessage => CommandRequest?.ControlMessage;


		public class Request : IECRPOSCommand
		{
			public Request(ECRMessageBase ecrmessage)
			{
				this.ECRMessage = ecrmessage;
			}

			public Request(string message)
			{
				this.ControlMessage = message;
			}


			[ModelAttributes("token")] 
			public string Token => ECRMessage.Message;



			public string ControlMessage { get; }

			public ECRMessageBase ECRMessage { get; private set; } = null!;
		}

	}
}
