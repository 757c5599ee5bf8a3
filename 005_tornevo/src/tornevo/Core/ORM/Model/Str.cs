/*
 * Immutable text value tagged with a language. It serialises to JSON as value and language, with
 * the language written as its enum name, and converts to and from plain strings.
 */
using tornevo.Core.ORM.Model.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace tornevo.Core.ORM.Model
{
    public readonly record struct Str
    {
        [JsonProperty("value")] public string Value { get; init; }
        [JsonProperty("language"), JsonConverter(typeof(StringEnumConverter))] public LangEnum Language { get; init; }

        public Str(string value, LangEnum language = LangEnum.el)
        {
            // Null becomes an empty string, so values built here never hold null.
            Value = value ?? string.Empty;
            Language = language;
        }
        public static implicit operator string(Str lstr) => lstr.Value;
        /// <summary>
        /// Plain strings convert as Greek text.
        /// </summary>
        public static implicit operator Str(string value) => new(value, LangEnum.el);
        public static Str El(string value) => new(value, LangEnum.el);
        public static Str En(string value) => new(value, LangEnum.en);
        public static Str Es(string value) => new(value, LangEnum.es);
        public static Str Ar(string value) => new(value, LangEnum.ar);
        public override string ToString() => Value;
    }
   
}
