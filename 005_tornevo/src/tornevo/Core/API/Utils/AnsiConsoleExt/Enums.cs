/*
 * Options for console reports: layout orientation, output to the console or to text, the kind of
 * each section, and whether properties show values only or key-value pairs.
 */
namespace tornevo.Core.API.Utils.AnsiConsoleExt
{
    public enum ReportOrientation
    {
        Horizontal,
        Vertical
    }

    public enum ReportOutput
    {
        Console,
        Text
    }

    public enum ReportSectionType
    {
        Text,
        Rule,
        SingleRecord,
        Collection,
        Dictionary,
        Panel
    }

    public enum PropertyDisplayMode
    {
        ValuesOnly,
        KeyValuePairs
    }
}
