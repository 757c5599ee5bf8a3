/*
 * Contract supplying namespace, prefix, schema location, element names, extra elements created in
 * the given XNamespace, and the endpoint path of an XML API request.
 */
using System.Xml.Linq;

namespace tornevo.Core.API.Utils.Serialization;

public interface IXmlApiRequest
{
    string GetXmlNamespace();
    string GetNamespacePrefix();
    string GetSchemaLocation();
    string GetRootElementName();
    string GetDataElementName();
    XElement[] CreateCustomElements(XNamespace ns);
    string GetEndpointPath();
}
