/*
 * XML binding for a Component entry in the UN/CEFACT documentation namespace, the annotation text
 * attached to a schema element. Each child element maps to a plain string, so cardinality, data
 * type and examples are kept as raw text with no parsing or validation. SchemaElement.ObjectClass
 * reaches this class through Annotation.Documentation.Component and strips spaces from
 * ObjectClass. The other fields are only carried as read from the XML.
 */
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    [XmlRoot(ElementName = "Component", Namespace = "urn:un:unece:uncefact:documentation:2")]
    public class Component
    {
        [XmlElement(ElementName = "ComponentType", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string ComponentType { get; set; }

        [XmlElement(ElementName = "DictionaryEntryName", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string DictionaryEntryName { get; set; }

        [XmlElement(ElementName = "Definition", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string Definition { get; set; }

        /// <summary>
        /// Read by SchemaElement.ObjectClass, which removes all spaces, and then joined with Ref to
        /// form ObjectClassRef.
        /// </summary>
        [XmlElement(ElementName = "ObjectClass", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string ObjectClass { get; set; }

        /// <summary>
        /// Stays as raw text; occurrence limits used for rules come from the schema element's
        /// minOccurs/maxOccurs attributes instead.
        /// </summary>
        [XmlElement(ElementName = "Cardinality", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string Cardinality { get; set; }

        [XmlElement(ElementName = "PropertyTerm", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string PropertyTerm { get; set; }

        [XmlElement(ElementName = "RepresentationTerm", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string RepresentationTerm { get; set; }

        [XmlElement(ElementName = "DataType", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string DataType { get; set; }

        [XmlElement(ElementName = "Examples", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string Examples { get; set; }

        [XmlElement(ElementName = "AlternativeBusinessTerms", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string AlternativeBusinessTerms { get; set; }

        [XmlElement(ElementName = "PropertyTermQualifier", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string PropertyTermQualifier { get; set; }

        [XmlElement(ElementName = "DataTypeQualifier", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string DataTypeQualifier { get; set; }

        [XmlElement(ElementName = "AssociatedObjectClass", Namespace = "urn:un:unece:uncefact:documentation:2")]
        public string AssociatedObjectClass { get; set; }
    }
}
