/*
 * Combinable serialization flags, one distinct bit each from 0x0001 up to 0x40000000, covering
 * naming case, null handling, XML form, output targets and publishing scope. The highest bit used
 * is bit 30, so every value fits in the default int base type.
 */
namespace tornevo.Core.ORM;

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
    /// <summary>
    /// IgnoreNull and IncludeNull are separate bits, and nothing in the type stops both from being
    /// set at once; CamelCase and PascalCase are likewise separate.
    /// </summary>
    IgnoreNull                = 0x0080,
    IncludeNull               = 0x0100,
    ConditionalSerialization  = 0x0200,
    ValidateOnSerialize       = 0x0400,
    UseOrderValue             = 0x0800,
    EnumValueAsString         = 0x1000,
    Ignore                    = 0x2000,
    Serialize                 = 0x00004000,
    IncludeOnSerialize        = 0x00008000,
    Editable                  = 0x00010000,
    PublishOptions_App        = 0x00020000,
    OutputJSON                = 0x00040000,
    OutputXML                 = 0x00080000,
    Selective                 = 0x00100000,
    PublishOptions_Public     = 0x00200000,
    MobilePreferredOptions    = 0x00400000,
    Data                      = 0x00800000,
    API                       = 0x01000000,
    ShowInCompactTable        = 0x02000000,
    SerializeBase64           = 0x04000000,
    PropertyMode              = 0x08000000,
    Optional                  = 0x10000000,
    DoNotSerializeIfDefault   = 0x20000000,
    DataMember                = 0x40000000,

    /// <summary>
    /// __ALL holds only the two output bits, 0x40000 | 0x80000 = 0xC0000, not every flag.
    /// </summary>
    __ALL                     = OutputJSON | OutputXML
}
