namespace tornevo.Core.API.Utils.Schemas
{
    /// <summary>
    /// Enum representing common schema types.
    /// </summary>
    public enum SchemaType
    {
        /// <summary>
        /// Values are implicit from 0.
        /// </summary>
        String,
        Integer,
        Number,
        Boolean,
        Object,
        Array,
        Null
    }

    /// <summary>
    /// Enum representing common required or not types.
    /// </summary>
    public enum RequiredEnum
    {
        Required,
        Optional
    }
}
