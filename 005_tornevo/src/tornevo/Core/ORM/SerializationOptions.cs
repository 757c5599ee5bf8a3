namespace tornevo.Core.ORM;

/// <summary>
/// Each option is one bit so several can be OR-ed together, e.g. CamelCase | IgnoreNull is 0xA0.
/// </summary>
[Flags]
public enum SerializationOptions
{
    None                      = 0x0000,
    OmitQuotes                = 0x0001,
    AsXmlAttribute            = 0x0002,
    AsXmlElement              = 0x0004,
    AsRequestParameter        = 0x0008,
    IncludeXmlNamespace       = 0x0010,
    CamelCase                 = 0x0020,
    PascalCase                = 0x0040,
    IgnoreNull                = 0x0080,
    IncludeNull               = 0x0100,
    ConditionalSerialization  = 0x0200,
    ValidateOnSerialize       = 0x0400,
    UseOrderValue             = 0x0800,
    EnumValueAsString         = 0x1000,
    Ignore                    = 0x2000
}
