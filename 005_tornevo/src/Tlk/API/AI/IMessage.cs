/*
 * Shape of one chat message holding text or image content, its author and creation time.
 * CommonMessages tags stock messages, each with a Common caption.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.Attributes;

namespace Tlk.API.AI;

public interface IMessage
{
	string TextContent { get; set; }
	ImageValue ImageContent { get; set; }
	AIUser Author { get; set; }
	string ToString();
	DateTime? CreatedAt { get; }
	CommonMessages? CommonMessage { get; set; }
}

public enum CommonMessages
{
	[Common("Give me only an appropriate title for this this conversation?")]
	AskForTitle = 1,
	[Common("Command")]
	Command,
	[Common("Exit command")]
	Exit,
}
