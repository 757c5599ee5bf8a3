using Newtonsoft.Json;

/// <summary>
/// Sets null handling for the value it wraps. CanConvert accepts every type.
/// </summary>
public class CustomNullHandlingConverter : JsonConverter
{
    private readonly bool _keepNullsWhenSerializing;

    public CustomNullHandlingConverter(bool keepNullsWhenSerializing)
    {
        _keepNullsWhenSerializing = keepNullsWhenSerializing;
    }

    /// <summary>
    /// Settings are changed on the shared serializer and restored after. An exception during
    /// Serialize leaves them changed.
    /// </summary>
    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
        // Save the original setting
        var originalNullValueHandling = serializer.NullValueHandling;
        serializer.NullValueHandling = _keepNullsWhenSerializing
            ? NullValueHandling.Include // Include null values
            : NullValueHandling.Ignore;  // Exclude null values

        // Save the original ReferenceLoopHandling setting
        var originalReferenceLoopHandling = serializer.ReferenceLoopHandling;
        // Loops are skipped rather than raising errors while this converter writes.
        serializer.ReferenceLoopHandling = ReferenceLoopHandling.Ignore; // Handle circular references gracefully

        // Write the JSON
        serializer.Serialize(writer, value);

        // Restore the original settings
        serializer.NullValueHandling = originalNullValueHandling;
        serializer.ReferenceLoopHandling = originalReferenceLoopHandling;
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
        // Save the original setting
        var originalNullValueHandling = serializer.NullValueHandling;
        // Nulls are kept during reading whatever the setting on the serializer.
        serializer.NullValueHandling = NullValueHandling.Include; // Always process nulls during deserialization

        // Read the JSON
        var result = serializer.Deserialize(reader, objectType);

        // Restore the original setting
        serializer.NullValueHandling = originalNullValueHandling;

        return result;
    }

    public override bool CanConvert(Type objectType) => true; // Applies to all types
}
