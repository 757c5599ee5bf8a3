/*
 * Serializes an object once with default Json.NET settings and returns ten altered copies of that
 * text, keyed by name, for testing parsers against escaped, reformatted and re-quoted JSON.
 */
using Newtonsoft.Json;

namespace tornevo.Core.API.Utils.Serialization;

public class JsonTestEscapeGenerator
{
	public static Dictionary<string, string> Generate<T>(T obj)
	{
		var json = JsonConvert.SerializeObject(obj);

		// Each variant is a text replacement on the original string, not a new serialization.
		// ConcatenatedParts rejoins both halves and so equals Original. MixedEscapedQuotes doubles
		// backslashes after adding them, so {"a":1} becomes {\\"a\\":1}.
		var variants = new Dictionary<string, string>
		{
			["Original"] = json,
			["SingleQuotes"] = json.Replace('"', '\''),
			["EscapedBackslashes"] = json.Replace("\\", "\\\\"),
			["NewlineEscapeSequences"] = json.Replace("{", "{\n").Replace("}", "\n}").Replace("[", "[\n")
				.Replace("]", "\n]").Replace(",", ",\n"),
			["EscapedUnicode"] =
				json.Replace("\"", "\\\""), // Simple version: no actual unicode, but """ style escaping
			["EscapedQuotesAndNewlines"] = json.Replace("\"", "\\\"").Replace("{", "{\n").Replace("}", "\n}")
				.Replace("[", "[\n").Replace("]", "\n]").Replace(",", ",\n"),
			["EscapedForwardSlashes"] = json.Replace("/", "\\/"),
			["MixedEscapedQuotes"] = json.Replace("\"", "\\\"").Replace("\\", "\\\\"),
			["NestedQuotes"] = json.Replace("\"", "\\\"").Replace("'", "\""),
			["ConcatenatedParts"] = json.Substring(0, json.Length / 2) + json.Substring(json.Length / 2),
		};

		return variants;
	}
}
