/*
 * Passes a draft-07 JSON schema through the converter and reads the wrapped result under
 * components.schemas, keyed by the given name. It checks nullable types, merged enum descriptions,
 * the removed $schema keyword and a nested array item. It also checks that malformed JSON comes
 * back as an error result.
 */
using Newtonsoft.Json.Linq;
using tornevo.Core.API.Utils.Schemas;
using Xunit;

namespace Core.Tests.Docs;

public class SchemaToOpenApiTests
{
    [Fact] // C76: a JSON schema becomes an OpenAPI 3.0 component: nullable types, enum descriptions merged, metadata dropped, nested properties converted
    public void ConvertAndWrap_MakesAnOpenApiComponent()
    {
        var schema = @"{ ""$schema"": ""http://json-schema.org/draft-07/schema#"", ""type"": ""object"",
            ""properties"": {
              ""note"": { ""type"": [""string"", ""null""] },
              ""kind"": { ""type"": ""integer"", ""description"": ""Είδος"", ""enum"": [1, 2], ""enumDescriptions"": { ""1"": ""Τιμολόγιο"" } },
              ""lines"": { ""type"": ""array"", ""items"": { ""type"": ""object"", ""properties"": { ""qty"": { ""type"": [""number"", ""null""] } } } } } }";

        var res = JsonSchemaToOpenApiConverter.ConvertAndWrap(schema, "Invoice");
        Assert.False(res.HasErrors);
        var invoice = JObject.Parse(res.Object)["components"]["schemas"]["Invoice"];
        Assert.Null(invoice["$schema"]);
        Assert.Equal("string", (string)invoice["properties"]["note"]["type"]);
        // A type array such as ["string", "null"] becomes a single type plus nullable: true.
        Assert.True((bool)invoice["properties"]["note"]["nullable"]);
        // The enum is folded into the description: the original text, a blank line, a header line,
        // then one bullet per enum value. Value 1 has an entry in enumDescriptions and gets its
        // text after a colon. Value 2 has none and is listed bare.
        Assert.Equal("Είδος\n\nΔιαθέσιμες επιλογές:\n  - `1`: Τιμολόγιο\n  - `2`", (string)invoice["properties"]["kind"]["description"]);
        Assert.Null(invoice["properties"]["kind"]["enumDescriptions"]);
        Assert.Equal("number", (string)invoice["properties"]["lines"]["items"]["properties"]["qty"]["type"]);

        // Malformed input must give an error result rather than an exception.
        Assert.True(JsonSchemaToOpenApiConverter.Convert("{ not json").HasErrors);
    }
}
