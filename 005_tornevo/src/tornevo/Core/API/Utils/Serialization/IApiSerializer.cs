namespace tornevo.Core.API.Utils.Serialization
{
    using tornevo.Core.ORM;
    using tornevo.Core.ORM.Model;
    using System;

    /// <summary>
    /// Every operation reports through a Result or a Result-typed value, so failures reach the
    /// caller as data rather than as exceptions. Options default to None throughout.
    /// </summary>
    public interface IApiSerializer
    {
        /// <summary>
        /// Serializes an XML object to a string using XML serialization.
        /// </summary>
        /// <param name="obj">The XML object to serialize.</param>
        /// <param name="rootElementName">The name of the root element.</param>
        /// <param name="options">The serialization options.</param>
        /// <returns>A string representation of the serialized XML object.</returns>
        Result<string> Serialize(object obj, string rootElementName, SerializationOptions options = SerializationOptions.None);

        /// <summary>
        /// Deserializes a string to an XML object of type T.
        /// </summary>
        /// <typeparam name="T">The type of the XML object.</typeparam>
        /// <param name="content">The string to deserialize.</param>
        /// <param name="options">The deserialization options.</param>
        /// <returns>The deserialized XML object.</returns>
        Result<T> Deserialize<T>(string content, SerializationOptions options = SerializationOptions.None)
            where T : new();

        /// <summary>
        /// Fills an existing object instead of creating a new one, which is why no new() constraint
        /// applies here as it does on Deserialize.
        /// </summary>
        Result DeserializeInto(string content, object targetObject, SerializationOptions options = SerializationOptions.None);

        /// <summary>
        /// Validates an API object, excluding any properties that are ignored by the serializer (e.g., marked with API_JsonIgnoreSerializationAttribute or API_XmlIgnoreAttribute).
        /// </summary>
        /// <param name="obj">The object to validate.</param>
        /// <returns>Null if validation passes; otherwise, a string containing all validation error messages.</returns>
        Result ValidateObject(object obj);

        /// <summary>
        /// Retrieves class-level attributes for a given type using serializer-based logic.
        /// </summary>
        /// <param name="classType">The type from which to retrieve class attributes.</param>
        /// <param name="inherit">Specifies whether to include inherited attributes.</param>
        /// <returns>A <see cref="APIClassAttributes"/> instance containing the class attribute information.
        /// If an exception occurs, returns an empty <see cref="APIClassAttributes"/>.</returns>
        APIClassAttributes GetClassAttributes(Type classType, bool inherit = true);

        /// <summary>
        /// Builds a query string from the properties of an API object for use in GET requests.
        /// If RequestMethod is not specified, defaults to GET.
        /// Properties marked with GalsaNor_JsonIgnoreSerializationAttribute,
        /// GalsaNor_JsonIgnoreDeserializationAttribute, or XmlIgnoreAttribute will be excluded.
        /// If a property has GalsaNor_QueryNameAttribute with a non-empty Name, that name is used as the query key.
        /// Otherwise, the property name is used as the key.
        /// </summary>
        /// <param name="obj">The object whose properties will be used to build the query string.</param>
        /// <returns>A Result containing the query string (e.g., ?requestId=100&amp;instant=2023-10-01), or an error message if building fails.</returns>
        Result<String> BuildRequestParameters(object obj, SerializationOptions options = SerializationOptions.None);
    }
}
