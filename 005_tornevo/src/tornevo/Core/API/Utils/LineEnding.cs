namespace tornevo.Core.API.Utils
{
    using System;

    // Attribute to store string values associated with enum members.
    [AttributeUsage(AttributeTargets.Field)]
    public class LineEndingStringAttribute : Attribute
    {
        /// <summary>
        /// Set only through the constructor.
        /// </summary>
        public string Value { get; private set; }

        // Constructor to initialize the string value.
        public LineEndingStringAttribute(string value)
        {
            this.Value = value;
        }
    }

    // Enumeration representing different line ending types.
    // Each enum member is decorated with its corresponding string representation.
    public enum LineEnding
    {
        [LineEndingString("\n")]
        LF,    // Line Feed, common on UNIX-based systems

        [LineEndingString("\r\n")]
        CRLF,  // Carriage Return and Line Feed, typically used on Windows

        [LineEndingString("\r")]
        CR,    // Carriage Return, used on old Mac systems

        /// <summary>
        /// "platform" is a marker word rather than control characters. It has to be resolved to the
        /// running system's newline and cannot be written out as-is.
        /// </summary>
        [LineEndingString("platform")]
        Platform // Platform-specific, determined by the executing environment's default
    }
}
