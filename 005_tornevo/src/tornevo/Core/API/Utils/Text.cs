/*
 * Provides text helpers: a digits-only check and JSON parsing and writing through Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace tornevo.Core.API.Utils
{
    public class Text
    {


        public static bool IsUnsignedInteger(string text)
        {
            // True unless some character is not 0–9. An empty string is true, "-1" is false, and
            // there is no length limit.
            Regex r = new Regex("[^0-9]");
            return !r.IsMatch(text);
        }



        /// <summary>
        /// The Error callback marks failure and sets Handled, so deserialization goes on after an
        /// error. MissingMemberHandling.Error makes an unknown JSON property count as a failure
        /// too. result may still hold a partly filled object when false is returned.
        /// </summary>
        public static bool TryParseJson<T>(string text, out T result, bool logexc = true)
        {
            bool success = true;
            var settings = new JsonSerializerSettings
            {
                Error = (sender, args) =>
                {
                    success = false;
                    args.ErrorContext.Handled = true;
                    if (logexc)
                        Log.Exc(args.ErrorContext.Error);
                },
                MissingMemberHandling = MissingMemberHandling.Error,
            };
            result = JsonConvert.DeserializeObject<T>(text, settings);

            return success;
        }
        public static string SerializeObject(object obj, char quotechar = '"')
        {
            StringBuilder sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            using (JsonTextWriter jsonWriter = new JsonTextWriter(sw))
            {
                // Passing '\'' writes property names and strings in single quotes.
                jsonWriter.QuoteChar = quotechar;
                JsonSerializer ser = new JsonSerializer();
                ser.Serialize(jsonWriter, obj);
            }
            return sb.ToString();
        }
    }





}
