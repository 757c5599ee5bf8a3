/*
 * Pretty-prints a JSON document and replaces string property values that hold JSON with their
 * parsed structure, so embedded payloads appear indented instead of as escaped text. The public
 * entry parses the input, lets the private recursive walk rewrite the tree in place, and then
 * formats the result. IsJson is only a cheap bracket test that decides whether parsing a string is
 * attempted.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.Json;
using Formatting = Newtonsoft.Json.Formatting;

namespace tornevo.Core.API.Utils.Serialization
{
    public static class JsonPrint
    {

        public static string PrettyPrintJsonWithInnerJson(string json, int maxDepth = 10)
        {
            var token = JToken.Parse(json);
            PrettyPrintInnerJson(token, maxDepth);
            return token.ToString(Formatting.Indented);
        }

        /// <summary>
        /// remainingDepth counts only embedded JSON strings: descending into ordinary objects and
        /// arrays keeps it, while expanding a string lowers it by one, so with maxDepth 1 a JSON
        /// string inside a JSON string stays text.
        /// </summary>
        private static void PrettyPrintInnerJson(JToken token, int remainingDepth)
        {
            if (remainingDepth <= 0)
                return;

            if (token is JObject obj)
            {
                // Iterates over a snapshot of the properties because their values are replaced
                // inside the loop.
                foreach (var prop in obj.Properties().ToList())
                {
                    if (prop.Value.Type == JTokenType.String)
                    {
                        string valueStr = prop.Value.Value<string>();
                        if (IsJson(valueStr))
                        {
                            try
                            {
                                JToken innerToken = JToken.Parse(valueStr);
                                PrettyPrintInnerJson(innerToken, remainingDepth - 1);
                                // Only reached when parsing succeeded; text like {not json} passes
                                // IsJson but throws, and the catch leaves the original string in
                                // place.
                                prop.Value = innerToken;
                            }
                            catch (JsonReaderException) { }
                        }
                    }
                    else
                    {

                        PrettyPrintInnerJson(prop.Value, remainingDepth);
                    }
                }
            }
            else if (token is JArray array)
            {
                // String items that sit directly inside an array are never expanded, because the
                // recursion only acts on objects and arrays.
                foreach (JToken item in array)
                {
                    PrettyPrintInnerJson(item, remainingDepth);
                }
            }
        }

        public static bool IsJson(string input)
        {
            // Checks only the first and last non-blank characters, so " [1,2] " gives true and
            // "{x" gives false; the content itself is not validated.
            if (string.IsNullOrWhiteSpace(input)) return false;
            input = input.Trim();
            bool isObject = input.StartsWith("{") && input.EndsWith("}");
            bool isArray = input.StartsWith("[") && input.EndsWith("]");
            return isObject || isArray;
        }
    }
}
