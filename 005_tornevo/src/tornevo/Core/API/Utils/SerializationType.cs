/*
 * Choice of XML or JSON serialization; XML is the zero default.
 */
namespace tornevo.Core.API.Utils
{
    public enum SerializationType
    {
        XML,
        JSON
    }
}
