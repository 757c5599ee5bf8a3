/*
 * Builds the final XML text for an API request by serializing the request object and then
 * re-wrapping the output. The serializer output is parsed, and its root's child elements are
 * rebuilt recursively in the request's namespace under a data element. Custom elements from the
 * request are then appended. Everything is wrapped in a root element that declares the namespace
 * prefix, the XML Schema instance namespace and the schema location, and errors and exceptions
 * come back in the Result instead of being thrown.
 */
using tornevo.Core;
using tornevo.Core.API;
using System;
using System.Xml.Linq;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Utils.Serialization
{
    public static class XmlDocumentCreator
    {
        /// <summary>
        /// The request is checked before the serializer, so when both are null only the request
        /// error is reported.
        /// </summary>
        public static Result<string> CreateXmlDocument(this IApiSerializer serializer, IXmlApiRequest request)
        {
            Result<string> r = new Result<string>();
            try
            {
                if (request == null)
                {
                    r.AddError("Request cannot be null");
                    return r;
                }

                if (serializer == null)
                {
                    r.AddError("Serializer cannot be null");
                    return r;
                }

                // Class attributes are read for the request's runtime type, and their Options
                // drive the serialization call.
                var attributesClass = serializer.GetClassAttributes(request.GetType(), true);

                var rs = serializer.Serialize(request, request.GetDataElementName(), attributesClass.Options);
                if (rs.HasErrors)
                {
                    r.Merge(rs);
                    return r;
                }


                // The serializer's own root element is discarded; only its children are carried
                // into the new body.
                var doc = XDocument.Parse(rs.Object);
                var elements = doc.Root?.Elements();
                if (elements == null)
                {
                    r.AddError("No elements generated from serialization");
                    return r;
                }

                XNamespace ns = XNamespace.Get(request.GetXmlNamespace());
                XNamespace xsiNs = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");

                // The body element reuses the data element name that was passed to the serializer,
                // now placed in the request namespace.
                var bodyContent = new XElement(ns + request.GetDataElementName());

                foreach (var el in elements)
                {
                    // rebuild element with new namespace
                    var elementWithNamespace = CopyElementWithNamespace(el, ns);
                    bodyContent.Add(elementWithNamespace);
                }

                // Get custom elements
                var customElements = request.CreateCustomElements(ns);

                // Add custom elements
                if (customElements != null && customElements.Length > 0)
                {
                    bodyContent.Add(customElements);
                }

                // Create the root element with attributes
                var rootElement = new XElement(
                    ns + request.GetRootElementName(),
                    new XAttribute(XNamespace.Xmlns + request.GetNamespacePrefix(), request.GetXmlNamespace()),
                    new XAttribute(XNamespace.Xmlns + "xsi", xsiNs),
                    new XAttribute(xsiNs + "schemaLocation", request.GetSchemaLocation()),
                    bodyContent
                );

                // Create the document
                var document = new XDocument(
                    new XDeclaration("1.0", "UTF-8", null),
                    rootElement
                );

                r.Object = document.ToString();
            }
            catch (Exception e)
            {
                // Any exception from parsing or building, such as malformed serializer output, is
                // stored in r, and Object stays unset.
                r.AddException("XML document creation failed", e);
            }

            return r;
        }

        // Helper method to copy an element with a new namespace, preserving attributes
        private static XElement CopyElementWithNamespace(XElement source, XNamespace ns)
        {
            // Create new element with the target namespace
            var result = new XElement(ns + source.Name.LocalName);

            // Copy all attributes (including namespace declarations, schemaLocation, etc.)
            foreach (var attr in source.Attributes())
            {
                // Attribute names are copied unchanged, so only element names move to the new
                // namespace; namespaced attributes keep their original namespace.
                result.Add(new XAttribute(attr.Name, attr.Value));
            }

            // Copy child elements and text content
            if (source.HasElements)
            {
                // Recursion rebuilds the whole subtree in the target namespace. An element with
                // child elements keeps only those children, so text mixed in between them is not
                // copied; a leaf element gets its text value.
                foreach (var child in source.Elements())
                {
                    result.Add(CopyElementWithNamespace(child, ns));
                }
            }
            else
            {
                // text content
                result.Value = source.Value;
            }

            return result;
        }
    }
}
