namespace tornevo.Core.API.Utils.Schemas.TypeScript
{
    /// <summary>
    /// Class-level TypeScript attribute with descriptions and hierarchical properties.
    /// Comes before property attributes in the attribute precedence.
    /// </summary>
    public class ClassAttribute
    {
        public string Description { get; set; } = "";

        public ClassAttribute(string description = "")
        {
            Description = description;
        }

        /// <summary>
        /// Generates the Class decorator string for TypeScript output.
        /// </summary>
        public string ToTypeScript()
        {
            // An empty description gives no decorator, and the caller then skips the line.
            if (string.IsNullOrEmpty(Description))
                return "";

            var parameters = new List<string>();

            if (!string.IsNullOrEmpty(Description))
                parameters.Add($"description: \"{EscapeString(Description)}\"");

            return $"@Class({{ {string.Join(", ", parameters)} }})";
        }

        /// <summary>
        /// Only double quotes and newlines are escaped; backslashes are left unchanged.
        /// </summary>
        private string EscapeString(string? input) => input?.Replace("\"", "\\\"").Replace("\n", "\\n") ?? "";
    }

    /// <summary>
    /// Property-level TypeScript attribute with detailed constraints and examples.
    /// Comes after class attributes in the attribute precedence.
    /// </summary>
    public class PropertyAttribute
    {
        public string Description { get; set; } = "";

        public PropertyAttribute(string description = "")
        {
            Description = description;
        }

        /// <summary>
        /// Generates the Property decorator string for TypeScript output.
        /// </summary>
        public string ToTypeScript()
        {
            // As for classes, there is no decorator without a description.
            if (string.IsNullOrEmpty(Description))
                return "";

            var parameters = new List<string>();

            if (!string.IsNullOrEmpty(Description))
                parameters.Add($"description: \"{EscapeString(Description)}\"");

            return $"@Property({{ {string.Join(", ", parameters)} }})";
        }

        private string EscapeString(string? input) => input?.Replace("\"", "\\\"").Replace("\n", "\\n") ?? "";
    }

    /// <summary>
    /// TypeScript enum value attribute with basic metadata.
    /// Used for enum value descriptions and documentation.
    /// </summary>
    public class EnumValueAttribute
    {
        public string Description { get; set; } = "";

        public EnumValueAttribute(string description = "")
        {
            Description = description;
        }

        /// <summary>
        /// Generates the EnumValue decorator string - currently returns empty since TypeScript enums don't support decorators.
        /// </summary>
        public string ToTypeScript()
        {
            // Always empty, so Description has no effect on the output.
            return "";
        }

        private string EscapeString(string? input) => input?.Replace("\"", "\\\"").Replace("\n", "\\n") ?? "";
    }
}
