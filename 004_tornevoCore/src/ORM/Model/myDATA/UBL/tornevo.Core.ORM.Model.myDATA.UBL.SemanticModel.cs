/*
 * XML bindings for a SemanticModel document listing business terms, each with an id attribute and
 * a TermName. Ids starting with "BG" count as term groups, and ToString2 formats a term as "id:
 * name".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
 
namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    [XmlRoot(ElementName = "BusinessTerm")]
    public class BusinessTerm
    { 
        [XmlElement(ElementName = "TermName")]
        public string TermName { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } 

        public bool IsBusinessTermGroup => Id.StartsWith("BG");

        /// <summary>
        /// Not read from XML; only code in the same assembly can set it.
        /// </summary>
        [XmlIgnore]
        public string Description { get; internal set; } 

        public string ToString2() => Id + ": " + TermName;
    }

    [XmlRoot(ElementName = "SemanticModel")]
    public class SemanticModel
    {
        [XmlElement(ElementName = "BusinessTerm")]
        public List<BusinessTerm> BusinessTerm { get; set; }
    }
}
