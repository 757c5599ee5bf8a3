/*
 * Token counts from a usage object. JsonPropertyName maps the snake_case keys, and any key missing
 * from the JSON leaves its count at zero.
 */
using System.Text.Json.Serialization;

namespace Tlk.API.AI;

public class UsageBase
{
	[JsonPropertyName("input_tokens")]
	public int InputTokens { get; set; }

	[JsonPropertyName("output_tokens")]
	public int OutputTokens { get; set; }

	[JsonPropertyName("cache_creation_input_tokens")]
	public int CacheCreationInputTokens { get; set; }

	[JsonPropertyName("cache_read_input_tokens")]
	public int CacheReadInputTokens { get; set; }
}
