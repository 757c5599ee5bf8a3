/*
 * Text formats a caller can pick, from JSON and XML to tab- or comma-separated values, Markdown
 * and HTML, plus Default for the system format. Each member carries English and Greek
 * descriptions.
 */
namespace tornevo.Core.API.Utils
{
    using tornevo.Core.ORM.Model.Attributes;

    public enum TextFormatEnum
    {
        [Common("JavaScript Object Notation format", "Μορφή JavaScript Object Notation")]
        JSON,
        [Common("Extensible Markup Language format", "Μορφή Extensible Markup Language")]
        XML,
        [Common("Tab separated values format", "Μορφή τιμών χωρισμένων με tab")]
        TSV,
        [Common("Comma separated values format", "Μορφή τιμών χωρισμένων με κόμμα")]
        CSV,
        [Common("Markdown text formatting", "Μορφοποίηση κειμένου Markdown")]
        Markdown,
        [Common("HyperText Markup Language format", "Μορφή HyperText Markup Language")]
        HTML,
        /// <summary>
        /// Default is last, with the value 6, so default(TextFormatEnum) is JSON, not Default.
        /// </summary>
        [Common("Use system default format", "Προεπιλεγμένη μορφή συστήματος")]
        Default
    }
}
