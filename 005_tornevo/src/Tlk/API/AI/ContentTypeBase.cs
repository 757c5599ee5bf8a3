/*
 * Content block kinds; JsonStringEnumConverter writes them as their lowercase member names.
 */
using System.Text.Json.Serialization;

namespace Tlk.API.AI;

[System.Text.Json.Serialization.JsonConverter(typeof(JsonStringEnumConverter))]
public enum ContentTypeBase
{
	text,
	image,
	tool_use,
	tool_result,
}
