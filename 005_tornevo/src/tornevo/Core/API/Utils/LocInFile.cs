/*
 * Holds a line and column position as a mutable value type with settable properties.
 */
namespace tornevo.Core.API.Utils
{
    public struct LocInFile
    {
        public LocInFile(int lineNumber, int columnNumber)
        {
            LineNumber = lineNumber;
            ColumnNumber = columnNumber;
        }

        public int LineNumber { get; set; }
        public int ColumnNumber { get; set; }
    }
}
