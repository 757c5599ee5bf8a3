/*
 * Pairs a Newtonsoft JsonProperty with a visibility-tagged description and an expected type. Code
 * that walks serialized properties can then ask three things without reading the raw property:
 * whether it is hidden from users, whether it matches a name and declaring type, and whether the
 * serializer demands it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using System;

namespace tornevo.Core.API.Utils.Serialization
{
    public class JsonPropertyExt
    {
        public DescriptionWithVisibility Description { get; set; }

        /// <summary>
        /// Internal and UserNotReady both count as internal. Description must be set, because the
        /// getter reads it with no null check.
        /// </summary>
        public bool IsInternalOnly
        {
            get => Description.Visibility == MessageVisibility.Internal || Description.Visibility == MessageVisibility.UserNotReady;
        }
        public System.Type DeclaringType => JsonProperty.DeclaringType;
        public Newtonsoft.Json.Serialization.JsonProperty JsonProperty { get; set; }
        public System.Type ExpectedPropertyType { get; set; }

        public    JsonPropertyExt(JsonProperty jp, DescriptionWithVisibility description, Type expectedPropertyType)
        {
            JsonProperty = jp;
            Description = description;
            ExpectedPropertyType = expectedPropertyType;
        }
        /// <summary>
        /// A null typeFullName matches any declaring type. Otherwise both the property name and the
        /// declaring type's full name are compared with EqNoCase.
        /// </summary>
        internal bool IsPropertyOf(string propertyName, string typeFullName=null)
        {
            return propertyName.EqNoCase(this.JsonProperty.PropertyName) && (typeFullName==null || typeFullName.EqNoCase(this.DeclaringType?.FullName));
        }
        /// <summary>
        /// Only Required.Always and Required.DisallowNull give true; Default and AllowNull give
        /// false.
        /// </summary>
        internal bool IsRequired()
        {
            return this.JsonProperty.Required == Required.Always || this.JsonProperty.Required == Required.DisallowNull;
        }
    }
}
