/*
 * Contract that turns property tables and optional enum tables into schema text wrapped in a
 * Result; the title defaults to "API Schema" and both versions default to null.
 */
namespace tornevo.Core.API.Utils.Schemas
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface for JSON Schema serializers.
    /// </summary>
    public interface ISchemaSerializer
    {
        Result<string> GetResultFromTables(List<PropertyAPITable> tables, List<EnumAPITable> enumTables = null, string title = "API Schema", string schemaVersion = null, string apiVersion = null);
    }
}
