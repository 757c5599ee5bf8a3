/*
 * Parses JSON text once, at construction, and hands out the canonical form as a string or as UTF-8
 * bytes. The constructor reads the text into a token tree. Write then walks it depth-first into
 * one builder: objects and arrays recurse, integers and floats get their numeric forms, and every
 * member name and string value goes through WriteString. FormatNumber and WriteString hold the
 * rules for numbers and escaping.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace tornevo.Core.API.Utils.Serialization
{
    /// <summary>
    /// Canonical JSON text (RFC 8785): object members sorted by their names' UTF-16 code units, no
    /// whitespace, minimal string escaping and numbers in the ECMAScript form, so that equal data
    /// always gives the same text (and the same signature).
    /// </summary>
    public class JsonCanonicalizer
    {
        /// <summary>
        /// Computed once in the constructor; both getters only read it.
        /// </summary>
        private readonly string encoded;

        public JsonCanonicalizer(string jsonText)
        {
            // DateParseHandling.None keeps date-like strings as the text they were, so no date is
            // reformatted. FloatParseHandling.Double makes every fractional number a double for
            // FormatNumber. A null jsonText makes StringReader throw ArgumentNullException.
            using (var reader = new JsonTextReader(new StringReader(jsonText)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
            {
                var sb = new StringBuilder();
                Write(JToken.ReadFrom(reader), sb);
                encoded = sb.ToString();
            }
        }

        public string GetEncodedString() => encoded;

        /// <summary>
        /// Encodes on each call, so each caller gets its own array.
        /// </summary>
        public byte[] GetEncodedUTF8() => Encoding.UTF8.GetBytes(encoded);

        private static void Write(JToken token, StringBuilder sb)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    sb.Append('{');
                    bool first = true;
                    // Ordinal comparison orders names by UTF-16 code units, not by culture: "B"
                    // (0x42) sorts before "a" (0x61).
                    foreach (var p in ((JObject)token).Properties().OrderBy(p => p.Name, StringComparer.Ordinal))
                    {
                        if (!first) sb.Append(',');
                        first = false;
                        WriteString(p.Name, sb);
                        sb.Append(':');
                        Write(p.Value, sb);
                    }
                    sb.Append('}');
                    break;
                case JTokenType.Array:
                    sb.Append('[');
                    bool firstItem = true;
                    foreach (var item in (JArray)token)
                    {
                        if (!firstItem) sb.Append(',');
                        firstItem = false;
                        Write(item, sb);
                    }
                    sb.Append(']');
                    break;
                case JTokenType.Integer:
                    // Integers are written as plain invariant digits with no exponent: 1000000
                    // stays "1000000".
                    sb.Append(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
                    break;
                case JTokenType.Float:
                    sb.Append(FormatNumber(Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture)));
                    break;
                case JTokenType.Boolean:
                    sb.Append((bool)((JValue)token).Value ? "true" : "false");
                    break;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    sb.Append("null");
                    break;
                // Strings, and any other value kind, are written as the quoted invariant text of
                // their value.
                default:
                    WriteString(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture), sb);
                    break;
            }
        }

        /// <summary>
        /// The ECMAScript Number-to-String form: integers without a fraction, otherwise the shortest
        /// round-trip digits with a lower-case exponent.
        /// </summary>
        private static string FormatNumber(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d))
                throw new ArgumentException("NaN and Infinity are not valid JSON numbers.");
            // Catches both 0 and -0, which compare equal, so negative zero prints as "0".
            if (d == 0) return "0";
            // Whole numbers smaller than 1e21 in size print with no fraction or exponent: 123.0
            // gives "123".
            if (Math.Floor(d) == d && Math.Abs(d) < 1e21)
                return d.ToString("0", CultureInfo.InvariantCulture);
            // "R" gives the shortest digits that round-trip. Some values come back in .NET
            // exponent form, which is rewritten below.
            var text = d.ToString("R", CultureInfo.InvariantCulture);
            int e = text.IndexOf('E');
            if (e < 0) return text;
            var exp = int.Parse(text.Substring(e + 1), CultureInfo.InvariantCulture);
            // Trace: "1.5E-07" splits at the E, the exponent parses to -7, and the result is
            // "1.5e-7". "1E+21" gives "1e+21".
            return text.Substring(0, e) + "e" + (exp >= 0 ? "+" : "-") + Math.Abs(exp).ToString(CultureInfo.InvariantCulture);
        }

        private static void WriteString(string s, StringBuilder sb)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
