/*
 * Base for reply content blocks; each subclass fixes its serialized "type" value.
 */
using System.Text.Json.Serialization;

namespace Tlk.API.AI;

public abstract class ResponseContentBase
{
	[JsonPropertyName("type")]
	public abstract ContentTypeBase Type { get; }
}
