using System.Xml.Serialization;
using tornevo.Core.API.UBL;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    /// <summary>
    /// The envelope of a UBL invoice (standard business document) and the XML namespaces the
    /// invoice is written and read with.
    /// </summary>
    [XmlRoot("StandardBusinessDocument", Namespace = UBLNamespaces.StandardBusinessDocumentHeader)]
    public class StandardBusinessDocument
    {
        [XmlElement("Invoice", Namespace = UBLNamespaces.Invoice)]
        public global::tornevo.Core.API.UBL.InvoiceType Invoice { get; set; }

        /// <summary>
        /// Prefixes of the component namespaces (cac, cbc).
        /// </summary>
        public static XmlSerializerNamespaces GetNamespaces()
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("cac", UBLNamespaces.Cac);
            ns.Add("cbc", UBLNamespaces.Cbc);
            return ns;
        }

        /// <summary>
        /// Prefixes of the document elements: the invoice (default namespace) and its envelope.
        /// </summary>
        public static XmlSerializerNamespaces GetElementNamespaces()
        {
            var ns = new XmlSerializerNamespaces();
            ns.Add("", UBLNamespaces.Invoice);
            ns.Add("sh", UBLNamespaces.StandardBusinessDocumentHeader);
            return ns;
        }
    }
}
