/*
 * Holds the plain data shapes the schema serializers read: tables of property rows, tables of enum
 * values, and a nested SchemaProperty tree with validation limits. EnumAPIValue,
 * PropertyAPIDescription and SchemaProperty share name and description fields through
 * SchemaBaseItem. The classes carry no logic beyond constructor defaults.
 */
namespace tornevo.Core.API.Utils.Schemas
{
    // API Table Classes for direct table representation without JSON parsing
    public class EnumAPIValue : SchemaBaseItem
    {
        public EnumAPIValue(string name, string? description = null, string? shortDescription = null, string? value = null, string? notes = null) : base(name, description, shortDescription)
        {
            // Value and Notes are stored as passed, so a null argument replaces the "" initializer
            // with null; the Markdown serializer checks both with TextUtils.IsEmpty before writing
            // them.
            Value = value;
            Notes = notes;
        }

        public string Value { get; set; } = "";
        public string Notes { get; set; } = "";
    }

    public class PropertyAPIDescription : SchemaBaseItem
    {
        public PropertyAPIDescription(string name, string? description = null, string? shortDescription = null, string[]? type = null, RequiredEnum? required = null, string? notes = null) : base(name, description, shortDescription)
        {
            // A null type list becomes an empty array, so Type can be enumerated without a null
            // check; the TypeScript serializer turns an empty list into "any".
            Type = type ?? System.Array.Empty<string>();
            // A null argument is stored as Optional, so Required is non-null after this
            // constructor, although the property type still allows null to be set later.
            Required = required ?? RequiredEnum.Optional;
            Notes = notes ?? "";
        }

        public string[] Type { get; set; } = System.Array.Empty<string>();
        public RequiredEnum? Required { get; set; } = RequiredEnum.Optional;
        public string Notes { get; set; } = "";
    }

    public class PropertyAPITable
    {
        /// <summary>
        /// The Markdown serializer derives link targets from this name: "Order Properties" gives
        /// the type key "Order" and the anchor "order-properties".
        /// </summary>
        public string TableName { get; set; } = "";
        public string TableDescription { get; set; } = "";
        /// <summary>
        /// A root table's description is printed once under the Markdown title and not again under
        /// its own heading, and root tables get no entry in the type-to-anchor map.
        /// </summary>
        public bool IsRootTable { get; set; } = false;
        public List<PropertyAPIDescription> Rows { get; set; } = new List<PropertyAPIDescription>();
    }

    public class EnumAPITable
    {
        /// <summary>
        /// The " Values" suffix is stripped for the link map, so "Status Values" maps the type
        /// "Status" to the anchor "status-values".
        /// </summary>
        public string TableName { get; set; } = "";
        public string TableDescription { get; set; } = "";
        public List<EnumAPIValue> Rows { get; set; } = new List<EnumAPIValue>();
    }

    public class SchemaDocument
    {
        public string Schema { get; set; } = "";
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string? APIVersion { get; set; }
        public List<SchemaProperty> Properties { get; set; } = new List<SchemaProperty>();
    }

    public class SchemaBaseItem
    {
        public SchemaBaseItem(string name, string? description = null, string? shortDescription = null)
        {
            Name = name;
            Description = description;
            ShortDescription = shortDescription;
        }

        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string? ShortDescription { get; set; }
    }

    public class SchemaProperty : SchemaBaseItem
    {
        /// <summary>
        /// Passes a null name, so Name stays null until it is set.
        /// </summary>
        public SchemaProperty() : base(null) { }

        public SchemaProperty(string name, string? description = null, string? shortDescription = null) : base(name, description, shortDescription)
        {
        }

        public List<SchemaType> Types { get; set; } = new List<SchemaType>();
        /// <summary>
        /// Defaults to required, the opposite of PropertyAPIDescription, which defaults to
        /// Optional.
        /// </summary>
        public bool IsRequired { get; set; } = true;
        public bool IsNullable { get; set; } = false;
        public SchemaProperty? ArrayItems { get; set; }
        public List<SchemaProperty> Properties { get; set; } = new List<SchemaProperty>();
        public SchemaValidation Validation { get; set; } = new SchemaValidation();
        public List<object> Examples { get; set; } = new List<object>();
        public List<SchemaBaseItem> EnumValues { get; set; } = new List<SchemaBaseItem>();
        public string? EnumType { get; set; } = null; // For enum fields, stores the enum type name
        public string? DefaultValue { get; set; } = null;
    }


    /// <summary>
    /// Every limit is nullable; null leaves that limit unset.
    /// </summary>
    public class SchemaValidation
    {
        public int? MinLength { get; set; }
        public int? MaxLength { get; set; }
        public decimal? Minimum { get; set; }
        public decimal? Maximum { get; set; }
        public string? Pattern { get; set; }
        public string? Format { get; set; }
        public decimal? MultipleOf { get; set; }
    }
}
