/*
 * Declares classes that XmlSerializer maps to the XML Schema import, annotation and documentation
 * elements, so these schema fragments can be read into objects or written back out. Import carries
 * the namespace and schemaLocation attributes. Annotation holds a single documentation child,
 * which in turn holds a single Component element in the UN/CEFACT documentation namespace.
 */
using System.Xml.Serialization;

#pragma warning disable 1591

namespace tornevo.Core.ORM.Model.myDATA.UBL {
    using System.Xml.Serialization;


    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("import", Namespace="http://www.w3.org/2001/XMLSchema")]
    public class Import {
        
        /// <summary>
        /// Backs Namespace and is serialized as the namespace attribute; a null value means the
        /// attribute is left out on output.
        /// </summary>
        private string namespaceField;
        
        private string schemaLocationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="namespace")]
        public string Namespace {
            get {
                return this.namespaceField;
            }
            set {
                this.namespaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName="schemaLocation")]
        public string SchemaLocation {
            get {
                return this.schemaLocationField;
            }
            set {
                this.schemaLocationField = value;
            }
        }
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("annotation", Namespace="http://www.w3.org/2001/XMLSchema")]
    public class Annotation {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("documentation", Namespace="http://www.w3.org/2001/XMLSchema")]
        public Documentation Documentation {
            // Null when the annotation has no documentation element, and then none is written.
            get;
            set;
        }
    }
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("documentation", Namespace="http://www.w3.org/2001/XMLSchema")]
    public class Documentation {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Component", Namespace="urn:un:unece:uncefact:documentation:2")]
        public Component Component {
            // Bound to the documentation:2 namespace rather than the XML Schema one, so a
            // Component element in any other namespace is not read here.
            get;
            set;
        }
    }
}

#pragma warning restore 1591
