using tornevo.Core.API.Utils;

namespace Tlk.API.AI;

/// <summary>
/// A reply message: its text, author, the fixed prompt it answers (if any), when it was made and an
/// optional image.
/// </summary>
public class MessageResponseBase(string content, AIUser author, CommonMessages? common, DateTime? createdAt, ImageValue image) : IMessage
{
	public string TextContent { get; set; } = content;
	public ImageValue ImageContent { get; set; } = image;
	public AIUser Author { get; set; } = author;
	public DateTime? CreatedAt { get; } = createdAt;
	public CommonMessages? CommonMessage { get; set; } = common;

	public override string ToString() => TextContent;
}
