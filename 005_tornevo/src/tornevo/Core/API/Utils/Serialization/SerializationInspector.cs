/*
 * Prints to the console, through Spectre.Console, how Json.NET would treat each property of an
 * object, without serializing it. InspectSerialization resolves the object contract from the given
 * settings' contract resolver, or from a default one. It reads each property's value through its
 * value provider and asks ShouldSerializeProperty for a verdict. It then prints one line per
 * property with name, verdict, formatted value and type, plus notes on converters and renamed
 * properties.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Spectre.Console;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tornevo.Core.API.Utils.Serialization
{
    public class SerializationInspector
    {
        public static void InspectSerialization<T>(T obj, JsonSerializerSettings settings = null)
        {
            // Use the contract resolver directly
            var resolver = settings?.ContractResolver as DefaultContractResolver
                          ?? new DefaultContractResolver();

            // Get the contract directly without serializing
            var contract = resolver.ResolveContract(typeof(T)) as JsonObjectContract;

            // Types that don't resolve to an object contract, such as collections, primitives and
            // strings, get only a one-line notice.
            if (contract == null)
            {
                AnsiConsole.WriteLine($"Type {typeof(T).Name} is not resolved as an object contract.");
                return;
            }

            // Get all properties that would be serialized
            var properties = new List<(JsonProperty Property, object Value, bool IsSerializable)>();

            // Check each property against serialization rules without serializing
            foreach (var property in contract.Properties)
            {
                // A getter that throws is recorded with the error message as its value and marked
                // as not serialized, so one bad property does not stop the listing; a missing
                // value provider gives a null value.
                try
                {
                    // Get property value if possible
                    object valueObj = property.ValueProvider?.GetValue(obj);

                    // Check if this property would be serialized
                    bool isSerializable = ShouldSerializeProperty(property, obj, valueObj);

                    properties.Add((property, valueObj, isSerializable));
                }
                catch (Exception ex)
                {
                    properties.Add((property, $"Error getting value: {ex.Message}", false));
                }
            }

            // Display property analysis
            AnsiConsole.WriteLine($"\nSerialization inspection for {typeof(T).Name}:");
            AnsiConsole.WriteLine("------------------------------------------------");

            foreach (var (property, value, willSerialize) in properties)
            {
                // The name is left-aligned and padded to 20 characters and the verdict to 5, so
                // short names line up in columns.
                AnsiConsole.WriteLine(
                    $"Property: {property.PropertyName,-20} | " +
                    $"Will Serialize: {willSerialize,-5} | " +
                    $"Value: {FormatValue(value)} | " +
                    $"PropertyType: {property.PropertyType.Name}"
                );

                // Show custom serialization settings if they exist
                if (property.Converter != null)
                    AnsiConsole.WriteLine($"   → Using converter: {property.Converter.GetType().Name}");


                // Additional details about property mapping
                if (!string.IsNullOrEmpty(property.PropertyName) && property.PropertyName != property.UnderlyingName)
                    AnsiConsole.WriteLine($"   → Mapped from: {property.UnderlyingName}");
            }
        }



        /// <summary>
        /// Checks in order: ignored flag, ShouldSerialize predicate, a null value with Ignore
        /// handling, then DefaultValueHandling. It reads only the handling values stored on the
        /// JsonProperty itself.
        /// </summary>
        private static bool ShouldSerializeProperty(JsonProperty property, object parentObject, object value)
        {
            // Skip properties that are explicitly ignored
            if (property.Ignored)
                return false;

            // Check ShouldSerialize predicate if defined
            if (property.ShouldSerialize != null && !property.ShouldSerialize(parentObject))
                return false;

            // Check null value handling
            if (value == null && property.NullValueHandling == NullValueHandling.Ignore)
                return false;

            // Check default value handling
            if (property.DefaultValueHandling != null && property.DefaultValueHandling.Value.HasFlag(DefaultValueHandling.Ignore))
            {
                // A property whose DefaultValueHandling includes Ignore is reported as skipped
                // whatever its value.
                return false;
            }

            return true; // Property would be serialized
        }

        /// <summary>
        /// Null counts as default only for reference types; a value type is compared with its
        /// zero-initialized instance, e.g. 0 for int, and a non-null reference is never default.
        /// </summary>
        private static bool IsDefaultValue(object value, Type type)
        {
            if (value == null)
                return !type.IsValueType;

            if (type.IsValueType)
                return value.Equals(Activator.CreateInstance(type));

            return false;
        }

        /// <summary>
        /// Strings are quoted, DateTime uses the round-trip "O" format so the full time and kind
        /// show, and anything else uses ToString.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null)
                return "null";

            if (value is string strValue)
                return $"\"{strValue}\"";

            if (value is DateTime dateValue)
                return dateValue.ToString("O");

            return value.ToString();
        }
    }
}
