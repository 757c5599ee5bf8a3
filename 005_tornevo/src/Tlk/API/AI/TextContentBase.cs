/*
 * Text reply block whose type is always text. IsLast becomes true as soon as any FinishReason is
 * set, and ToString returns an empty string when Text is null.
 */
using System.Text.Json.Serialization;

namespace Tlk.API.AI;

public class TextContentBase : ResponseContentBase
{
	[JsonPropertyName("type")]
	public override ContentTypeBase Type => ContentTypeBase.text;

	[JsonPropertyName("text")]
	public string Text { get; set; }
	public string Role { get; set; }
	public string FinishReason { get; set; }

	public bool IsLast => FinishReason != null;
	public override string ToString()
	{
		return Text?.ToString() ?? string.Empty;
	}
}
