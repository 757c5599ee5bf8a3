/*
 * A Json.NET converter that accepts every type but reports that it can neither read nor write, so
 * the serializer never calls ReadJson or WriteJson and uses its default handling instead.
 */
using System;
using tornevo.Core.API.Utils;
using Newtonsoft.Json;

namespace tornevo.Core.ORM.Model.Parochos {
	public class ModelBTAttributesConverter : JsonConverter {
		public override bool CanConvert(Type objectType) {
			return true;
		}
		public override bool CanRead { get; } = false;
		public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer) {
			throw new NotImplementedException("Unnecessary because CanRead is false. The type will skip the converter.");
		}

		public override bool CanWrite { get; } = false;
		public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer) {
			throw new NotImplementedException("Unnecessary because CanWrite is false. The type will skip the converter.");
		}
	}
}
