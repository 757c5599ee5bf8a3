/*
 * Describes one notification to send for an invoice: the channel code and the ';'-separated
 * recipients are required and set by the constructor, while Cc addresses and a template identifier
 * are optional and stay null until assigned.
 */
namespace tornevo.Core.ORM.Model.Parochos
{
	public class Message
	{
		public Message(int type, string recipients)
		{
			this.type = type;
			this.recipients = recipients;
		}

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, "Type of message to be sent (Email = 0, SMS = 1, Viber = 2)")]
		public int type { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(true, "Email or mobile number of the recipients separated by ;")]
		public string recipients { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Cc emails separated by “;”")]
		public string cC { get; set; }

		[tornevo.Core.ORM.Model.UBL.ModelBTAttributes(false, "Identifier of message template, when\r\nnot included the default message template is applied.")]
		public string templateIdentifier { get; set; }
	}
}
