/*
 * Binds an xs:sequence as the list of schema elements it contains.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    [XmlRoot(ElementName = "sequence", Namespace = "http://www.w3.org/2001/XMLSchema")]
    public class Sequence
    {
        [XmlElement(ElementName = "element", Namespace = "http://www.w3.org/2001/XMLSchema")]
        public List<SchemaElement> Element { get; set; }
    }
}
