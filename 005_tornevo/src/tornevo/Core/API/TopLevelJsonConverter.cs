/*
 * Write-only Json.NET converter for any class type. WriteJson clears its visited set and calls
 * WriteJsonInternal, which converts the value to a JToken and chooses how to write it by the
 * token's depth. Reading always throws NotImplementedException.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Formatting = Newtonsoft.Json.Formatting;

namespace tornevo.Core.API
{
    public class TopLevelJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType.IsClass;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            throw new NotImplementedException("Deserialization is not supported.");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            visitedObjects.Clear();
            WriteJsonInternal(writer, value, serializer);
        }

        private void WriteJsonInternal(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var jToken = JToken.FromObject(value);

            // At depth 1 the token is written as compact raw JSON, and any other depth goes
            // through the normal serializer.
            if (GetDepth(jToken) == 1)
            {
                writer.WriteRawValue(jToken.ToString(Formatting.None));
            }
            else
            {

                serializer.Serialize(writer, value);
            }
        }

        /// <summary>
        /// Counts parent links up to the root, so a token with no parent has depth 0.
        /// </summary>
        private int GetDepth(JToken token)
        {
            if (token.Parent == null)
            {
                return 0;
            }

            return 1 + GetDepth(token.Parent);
        }

        private readonly HashSet<object> visitedObjects = new HashSet<object>(new ObjectReferenceEqualityComparer());

        /// <summary>
        /// Equals uses == on object operands, which compares references.
        /// </summary>
        private class ObjectReferenceEqualityComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return x == y;
            }

            public int GetHashCode(object obj)
            {
                return obj.GetHashCode();
            }
        }
    }
}
