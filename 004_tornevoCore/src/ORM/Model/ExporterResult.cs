/*
 * Holds an XML export's text, its schema validation event and saved flag.
 */
using System.Xml.Schema;

namespace tornevo.Core.ORM.Model
{
    public class ExporterResult
    {
        public string xmlcontent { get; set; }
        public ValidationEventArgs ValidationArgs { get; set; }
        public bool IsSaved { get; set; }
    }
}
