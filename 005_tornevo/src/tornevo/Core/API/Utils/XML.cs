/*
 * Static XML helpers built on System.Xml, LINQ to XML and XmlSerializer. They convert flat string
 * dictionaries to and from elements, serialize and deserialize objects, validate text against XSD
 * schemas and read schema files. GetAllXSDFiles walks a schema and, depth-first, every schema it
 * imports or includes, collecting namespace and reference details for each. The sample and
 * max-length helpers read compiled XmlSchemaSet objects: one writes a skeleton of nested elements
 * with placeholder text, and the other maps element paths to maxLength facets. Several methods
 * return failures as errors on a Result instead of throwing them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Text;
using System.IO.Compression;
using System.Linq;
using tornevo.Core.ORM;

namespace tornevo.Core.API.Utils;

public static class XML
{
   
    /// <summary>
    /// Each entry becomes a child of a &lt;root&gt; element, with the key as the element name:
    /// {"a": "1"} gives &lt;root&gt;&lt;a&gt;1&lt;/a&gt;&lt;/root&gt;. A key that is not a valid
    /// XML name makes the XElement constructor throw.
    /// </summary>
    public static XElement DictToXml(Dictionary<string, string> dict)
    {
        XElement root = new("root", dict.Select(kv => new XElement(kv.Key, kv.Value)));
        return root;
    }

    /// <summary>
    /// Reads only direct children. Each value is the element's concatenated text, and the key is
    /// the full XName, so a namespaced child gives "{namespace}local". Two children with the same
    /// name make ToDictionary throw.
    /// </summary>
    public static Dictionary<string, string> XmlToDict(XElement el)
    {
        return el.Elements().ToDictionary(key => key.Name.ToString(), val => val.Value);
    }


    /// <summary>
    /// obj is reset first, so a failed parse leaves the caller with null. Any exception is
    /// swallowed and reported only through the false return.
    /// </summary>
    public static bool TryDeserialize<T>(string message, ref T obj) where T : class
    {
        obj = default;
        try
        {
            obj = Deserialize<T>(message);
            return true;
        }
        catch (Exception)
        {
            // ignored
        }
        return false;
    }

    public static T Deserialize<T>(string message) where T : class
    {
        var stringReader = new StringReader(message);
        var serializer = new XmlSerializer(typeof(T));
        return serializer.Deserialize(stringReader) as T;
    }

    /// <summary>
    /// The whole file is read synchronously by blocking on ReadToEndAsync. Open, read and parse
    /// failures all end up as exceptions on the result, with Object left null.
    /// </summary>
    public static Result<T> Deserialize<T>(FileInfo f) where T : class
    {
        var ret = new Result<T>();
        StreamReader reader = null;
        try
        {
            using (reader = f.OpenText())
            {
                ret.Object = Deserialize<T>(reader.ReadToEndAsync().GetAwaiter().GetResult());
            }
        }
        catch (Exception ex)
        {
            ret.AddException(ex);
        }
        finally
        {
            reader?.Dispose();
        }
        return ret;
    }

    /// <summary>
    /// A non-null rootElementName overrides the XmlRoot of T. The entry is added to the overrides
    /// object passed in, so a caller's instance is changed by the call.
    /// </summary>
    public static string SerializeObject<T>(T obj, System.Xml.Serialization.XmlSerializerNamespaces xmlnm = null, System.Xml.Serialization.XmlAttributeOverrides overrides = null, string rootElementName = null)
    {
                if (rootElementName != null)
        {
            var attr = new System.Xml.Serialization.XmlAttributes
            {
                XmlRoot = new System.Xml.Serialization.XmlRootAttribute(rootElementName)
            };
            overrides ??= new System.Xml.Serialization.XmlAttributeOverrides();
                    overrides.Add(typeof(T), attr);
        }
                return SerializeObject(obj, typeof(T), xmlnm, overrides);
    }

        // https://stackoverflow.com/questions/63658071/uiachatpath-why-doesnt-xmlserializer-keep-the-namespace-and-just-apply-it-to
    // prevent .. default namespace and xsi:nil
    // https://stackoverflow.com/questions/2821500/removing-standard-namespaces-from-xmldocument-and-child-nodes
    public static string SerializeObject(object obj, Type objtype, System.Xml.Serialization.XmlSerializerNamespaces xmlnm = null, System.Xml.Serialization.XmlAttributeOverrides overrides = null, System.Text.Encoding encoding = null)
    {
        // When no namespaces are given, mapping the empty prefix to the empty namespace stops
        // XmlSerializer from adding its default xsi and xsd declarations.
        var ns = xmlnm ?? new System.Xml.Serialization.XmlSerializerNamespaces();
        if (ns.Count == 0)
            ns.Add("", "");

        // Defaults to UTF-8 without a byte order mark; output is indented and has no XML
        // declaration.
        var xws = new System.Xml.XmlWriterSettings
        {
            Encoding = encoding ?? new System.Text.UTF8Encoding(false),
            Indent = true,
            OmitXmlDeclaration = true
        };
        using (var mstr = new MemoryStream())
        using (var xwrtr = System.Xml.XmlWriter.Create(mstr, xws))
        {
            var xs = new System.Xml.Serialization.XmlSerializer(objtype, overrides);
            xs.Serialize(xwrtr, obj, ns);
            return encoding == null ? System.Text.Encoding.UTF8.GetString(mstr.ToArray()) : encoding.GetString(mstr.ToArray());
        }
    }

    public static Result ValidateAgainstXSD(string nm, string xsdfile, string xmltext)
    {
        // Wraps one schema into the dictionary form: the schema location is the key and the target
        // namespace the value.
        return ValidateAgainstXSD(new Dict<string>() { { xsdfile, nm } }, xmltext);
    }

    /// <summary>
    /// Keys are schema locations and values their target namespaces, matching the order
    /// XmlSchemaSet.Add(namespace, url) takes them. Every validation event adds an error plus its
    /// exception, and Object stays null when the document raises none. Schema loading errors and
    /// malformed XML throw out of the method instead of landing in the result.
    /// </summary>
    public static Result<List<XmlSchemaException>> ValidateAgainstXSD(Dict<string> xsd_url_nm, string xmltext )
    {
        var valres = new Result<List<XmlSchemaException>>();
        var settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.ValidationType = ValidationType.Schema;
        settings.ValidationEventHandler += (sender, e) =>
        {
            valres.Object ??= new List<XmlSchemaException>();
            valres.AddError(e.Message, source: "mydata xsd");
            valres.Object.Add(e.Exception);
        };
        XmlSchemaSet schemaSet = new XmlSchemaSet();
        foreach (var item in xsd_url_nm)
            schemaSet.Add(item.Value, item.Key);
        settings.Schemas.Add(schemaSet);
        using (StringReader s_o_data = new StringReader(xmltext))
        {
                using (XmlReader reader = XmlReader.Create(s_o_data, settings))
                {
                    // Reading through to the end is what drives validation; the handler fires as
                    // nodes are read.
                    while (reader.Read()) { }
                }
        }
        return valres;
    }



    // use solely for debug / logging purposes !!!
    public static string FormatXml(string xml)
    {
        try
        {
            // Load the XML string into an XDocument
            XDocument doc = XDocument.Parse(xml);

            // Save the formatted XML string
            return doc.ToString();
        }
        catch (Exception) // for text not really in xml format
        {
            return xml;
        }
    }

    /// <summary>
    /// Parse errors are recorded on the result, which is created with logStrategy, instead of being
    /// thrown. Object is set only on success.
    /// </summary>
    public static Result<XmlDocument> TryLoadXML(string text, LogStrategies logStrategy = LogStrategies.LogByDebugLevel)
    {
        var ret = new Result<XmlDocument>(logStrategy);
        try // try to load in xml format
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(text);
            ret.Object = doc;
        }
        catch (Exception x)
        {
            ret.AddException(x);
        }
        return ret;
    }

    /// <summary>
    /// Details of one schema file. GetXSDInfo fills them in, and FindRequiredXsdsAsync adds uri
    /// and, when asked, Content.
    /// </summary>
    public class XSDInfo
    {
#nullable enable
        public string? uri { get; set; }
        public XmlNodeList? importNodes { get; set; }
        public XmlNodeList? includeNodes { get; set; }

        public string? nameSpace { get; set; }
        public string? tag { get; set; }
        public string? Content { get; internal set; }
        public Dictionary<string, string> namespaces { get; internal set; }
        public IXmlSchemaInfo SchemaElement { get; internal set; }
#nullable disable
    }

    /// <summary>
    /// A relative or malformed path makes the Uri constructor throw. That failure, like any other
    /// in the walk, becomes a single error message on the result. The list starts with the given
    /// schema, followed by its references in depth-first order.
    /// </summary>
    public static Result<List<XSDInfo>> GetAllXSDFiles(string xsdfileuri, bool getcontent = false)
    {
        var ret = new Result<List<XSDInfo>>();
        try
        {
            List<XSDInfo> res = new();

            Uri uri = new Uri(xsdfileuri);
            FindRequiredXsdsAsync(uri, res, getcontent).GetAwaiter().GetResult();

            ret.Object = res;

        }
        catch (Exception ex)
        {
            ret.AddError(ex.Message);
        }
        return ret;
    }

    /// <summary>
    /// Each file is added to the list before its references are followed, and a reference whose URI
    /// string is already listed is not visited again. This keeps schemas that import each other
    /// from recursing forever. Reference locations are joined to rootpath, which is built from the
    /// current URI without its last segment. A failed download or parse throws and stops the whole
    /// walk. Reading and downloading are synchronous, so the returned task has already completed.
    /// </summary>
    private static async Task FindRequiredXsdsAsync(Uri uri, List<XSDInfo> xsdFiles, bool getcontent)
    {
        try
        {
            string basepath = $"{uri.Scheme}://{uri.Authority}";
            string rootpath = basepath + uri.Segments.Take(uri.Segments.Length - 1).ToText();
            string urifull = uri.ToString();
            string xsdContent;
            if (uri.IsFile)
            {
                xsdContent = File.ReadAllText(uri.LocalPath);
            }
            else
            {
                Result<string> res_download = WebUtils.DownloadContent(urifull);
                if (!res_download.Finished)
                    throw new Exception("res_download");
                xsdContent = res_download.Object;
            }

            Result<XSDInfo> res_xsdinfo = GetXSDInfo(xsdContent);
            if (!res_xsdinfo.Finished)
                throw new Exception("res_xsdinfo");
            var xsdinfo = res_xsdinfo.Object;

            xsdinfo.Content = getcontent ? xsdContent : null;
            xsdinfo.uri = urifull;

            xsdFiles.Add(xsdinfo);

            var references = new List<XmlNode>();
            references.AddRange(xsdinfo.importNodes.Cast<XmlNode>());
            references.AddRange(xsdinfo.includeNodes.Cast<XmlNode>());

            foreach (XmlNode node in references)
            {
                string xsdurl = node.Value;
                Uri _uri = new Uri(rootpath + xsdurl);
                if (!xsdFiles.Any(x => x.uri == _uri.ToString()))
                {
                    await FindRequiredXsdsAsync(_uri, xsdFiles, getcontent);
                }
            }
        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Compile fills in ElementSchemaType on the schema elements, which WriteElementRecursively
    /// relies on. Compile errors become the result's error message.
    /// </summary>
    public static Result<string> CreateSampleFromXSD(Dict<string> xsd_uri_nm, string rootname, string rootnm)
    {
        var ret = new Result<string>();
        try
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            foreach (var item in xsd_uri_nm)
                schemaSet.Add(item.Value, item.Key);
                schemaSet.Compile();

            XmlQualifiedName rootElement = new XmlQualifiedName(rootname, rootnm);
            string sampleXml = CreateSampleXml(schemaSet, rootElement);
            ret.Object = sampleXml;
        }
        catch (Exception ex)
        {
            ret.AddError(ex.Message);
        }
        return ret;
    }

    // will however fail for massive import of xsds like mydata dataList :) because schemaSet.Compile(); fail by design (circular definitions)

    public static string CreateSampleXml(XmlSchemaSet schemaSet, XmlQualifiedName rootElement)
    {
        // The root element is written here, and WriteSampleData fills only its content. If no
        // matching schema element is found, the output is an empty root element.
        using (var stringWriter = new StringWriter())
        {
            var settings = new XmlWriterSettings
            {
                Indent = true,
                OmitXmlDeclaration = true,
                ConformanceLevel = ConformanceLevel.Auto
            };

            using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                xmlWriter.WriteStartElement(rootElement.Name, rootElement.Namespace);
                WriteSampleData(xmlWriter, schemaSet, rootElement);
                xmlWriter.WriteEndElement();
            }
            return stringWriter.ToString();
        }
    }

    private static void WriteSampleData(XmlWriter xmlWriter, XmlSchemaSet schemaSet, XmlQualifiedName elementName)
    {
        WriteElement(xmlWriter, schemaSet, elementName);
    }

    // Helper method to find the schema element definition based on its qualified name
    private static XmlSchemaElement GetSchemaElement(XmlSchemaSet schemaSet, XmlQualifiedName elementName)
    {
        XmlSchemaElement? schemaElement = null;

        foreach (XmlSchema schema in schemaSet.Schemas())
        {
            XmlSchemaElement foundElement = FindElementRecursively(schema, elementName);
            if (foundElement != null)
            {
                schemaElement = foundElement;
                break;
            }
        }
        return schemaElement;
    }

#nullable enable
    // Recursive method to find the schema element definition for a given element name within a schema
    private static XmlSchemaElement? FindElementRecursively(XmlSchemaObject schemaObject, XmlQualifiedName elementName)
    {
        // An element matches by qualified name. A complex type is searched through the items of
        // its sequence or choice, depth-first, returning the first hit. Any other kind of object
        // yields null.
        if (schemaObject is XmlSchemaElement schemaElement && schemaElement.QualifiedName == elementName)
        {
            return schemaElement;
        }

        if (schemaObject is XmlSchemaComplexType complexType)
        {
            var schemaParticle = complexType.Particle;
            if (schemaParticle != null)
            {
                if (schemaParticle is XmlSchemaSequence schemaSequence)
                {
                    foreach (XmlSchemaObject particle in schemaSequence.Items)
                    {
                        XmlSchemaElement? foundElement = FindElementRecursively(particle, elementName);
                        if (foundElement != null)
                        {
                            return foundElement;
                        }
                    }
                }
                else if (schemaParticle is XmlSchemaChoice schemaChoice)
                {
                    foreach (XmlSchemaObject choice in schemaChoice.Items)
                    {
                        XmlSchemaElement? foundElement = FindElementRecursively(choice, elementName);
                        if (foundElement != null)
                        {
                            return foundElement;
                        }
                    }
                }
            }
        }
        return null;
    }

#nullable disable
    private static void WriteElement(XmlWriter xmlWriter, XmlSchemaSet schemaSet, XmlQualifiedName elementName)
    {

        XmlSchemaElement schemaElement = GetSchemaElement(schemaSet, elementName);
        if (schemaElement != null)
        {
            WriteElementRecursively(xmlWriter, schemaSet, schemaElement);
        }
    }

    private static void WriteElementRecursively(XmlWriter xmlWriter, XmlSchemaSet schemaSet, XmlSchemaElement schemaElement)
    {

            // A complex type with a sequence gets one child element per element item, each filled
            // recursively. Non-element items, choices and complex types without a particle write
            // nothing. Anything else, such as a simple type, gets fixed placeholder text.
            if (schemaElement.ElementSchemaType is XmlSchemaComplexType complexType)
        {
            var schemaParticle = complexType.Particle;
            if (schemaParticle != null)
            {
                if (schemaParticle is XmlSchemaSequence schemaSequence)
                {
                    foreach (XmlSchemaObject particle in schemaSequence.Items)
                    {
                        if (particle is XmlSchemaElement childElement)
                        {
                                xmlWriter.WriteStartElement(childElement.Name, childElement.QualifiedName.Namespace);
                            WriteElementRecursively(xmlWriter, schemaSet, childElement);
                            xmlWriter.WriteEndElement();
                        }
                    }
                }
                else if (schemaParticle is XmlSchemaChoice schemaChoice)
                {
                    }
            }
        }
        else
        {
            xmlWriter.WriteString("SampleDataForLeafNode");
        }
    }

    // determine maximum restrictions in case we start from definedtype.
#nullable enable
    public static Dictionary<string, int> GetElementMaxLength(XmlSchemaSet set, string xsdElementName, string nm)
    {
        // The name is looked up among the set's global types, not its elements. The set must be
        // compiled, because compilation fills GlobalTypes. An unknown name gives null and so an
        // empty dictionary.
        if (xsdElementName == null) throw new ArgumentException();
        var elname = new XmlQualifiedName(xsdElementName, nm);
        XmlSchemaObject? element = set.GlobalTypes[elname];
        var maxlengths = GetAllMaxLength(set, element);
        return maxlengths;
    }

    /// <summary>
    /// Simple types map their own name to their maxLength. Complex types merge the results of their
    /// sequence items, with later keys overwriting earlier ones. Elements resolve their named type
    /// globally and prefix each key with the element name. Example: a sequence holding element Addr
    /// of type AddrType, which holds City of type CityType with maxLength 30, yields
    /// {"Addr/City/CityType": 30}. Elements with anonymous types, and other objects, add nothing.
    /// </summary>
    public static Dictionary<string, int> GetAllMaxLength(XmlSchemaSet set, XmlSchemaObject obj)
    {
        Dictionary<string, int> maxlengths = new Dictionary<string, int>();

        if (obj is XmlSchemaSimpleType)
        {
            var xsdSimpleType = obj as XmlSchemaSimpleType;
            maxlengths[xsdSimpleType.QualifiedName.Name] = GetMaxLength(xsdSimpleType);
        }
        else if (obj is XmlSchemaComplexType)
        {
            var xsdComplexType = obj as XmlSchemaComplexType;
            // ContentTypeParticle is set by compilation and is read here as a sequence.
            var seq = xsdComplexType.ContentTypeParticle as XmlSchemaSequence;
            foreach (XmlSchemaObject? item in seq.Items)
            {
                var maxLengths = GetAllMaxLength(set, item);
                foreach (var (key, value) in maxLengths)
                {
                    maxlengths[key] = value;
                }
            }

        }
        else if (obj is XmlSchemaElement)
        {
            var xsdElement = obj as XmlSchemaElement;
            var el = set.GlobalTypes[xsdElement.SchemaTypeName];
            var scalars = GetAllMaxLength(set, el);
            foreach (KeyValuePair<string, int> item in scalars)
            {
                maxlengths[($"{xsdElement.QualifiedName.Name}/{item.Key}")] = item.Value;
            }
        }
        return maxlengths;
    }
#nullable disable
    public static int GetMaxLength(XmlSchemaSimpleType xsdSimpleType)
    {
        // -1 means no limit was found: either the content is not a restriction or it has no
        // maxLength facet. Only the first maxLength facet counts, and a non-integer value makes
        // int.Parse throw.
        if (xsdSimpleType.Content is not XmlSchemaSimpleTypeRestriction) return -1;

        var restr = xsdSimpleType.Content as XmlSchemaSimpleTypeRestriction;

        int maxLength = -1;
        foreach (XmlSchemaObject facet in restr.Facets)
        {
            if (facet is XmlSchemaMaxLengthFacet)
            {
                maxLength = int.Parse(((XmlSchemaFacet)facet).Value);
                break;
            }
        }

        return maxLength;
    }



    private static Result<XSDInfo> GetXSDInfo(string xsdContent)
    {
        var ret = new Result<XSDInfo>();
        var xsdinfo = new XSDInfo();
        // Binding the xs prefix to the XML Schema namespace lets the XPath queries below match
        // whatever prefix the file itself uses.
        XmlNamespaceManager nsmgr = new XmlNamespaceManager(new NameTable());
        nsmgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");
        var xsdDoc = new XmlDocument();
        // Content that is not well-formed XML throws here, outside the result.
        xsdDoc.LoadXml(xsdContent);

        xsdinfo.nameSpace = xsdDoc.DocumentElement.GetAttribute("targetNamespace");
        // Only prefixed declarations on the root element are kept, keyed by prefix, and a default
        // xmlns declaration is left out. Example: xmlns:tns="urn:x" gives {"tns": "urn:x"}.
        xsdinfo.namespaces = xsdDoc.DocumentElement.Attributes.Cast<XmlAttribute>()
            .Where(x => x.Name.StartsWith("xmlns:"))
            .ToDictionary(x => x.Name.Split(":").Last(), x => x.Value);
        // These queries select the schemaLocation attributes themselves, so each node's Value is
        // the referenced location. Imports or includes without schemaLocation are not listed.
        xsdinfo.importNodes = xsdDoc.SelectNodes("//xs:import/@schemaLocation", nsmgr);
        xsdinfo.includeNodes = xsdDoc.SelectNodes("//xs:include/@schemaLocation", nsmgr);
        xsdinfo.SchemaElement = xsdDoc.SchemaInfo;

        ret.Object = xsdinfo;
        return ret;
    }
    /* + + === #### 

        // try to match against validation schematron
        // https://github.com/sch-validator/sch-validator-dotnet

    */

    /// <summary>
    /// Schematron validation needs a Schematron engine (Messaging.Validators in the original
    /// setup), which this build does not have: the result is an error saying so. Nothing calls
    /// this; 004's UBL checks run an external validator program instead.
    /// </summary>
    public static Result<string> ValidateXmlAgainstSchematron(string inputxml, string schematronFilePath)
    {
        var ret = new Result<string>();
        ret.AddError("Schematron validation is not available in this build (no Schematron engine).", source: schematronFilePath);
        return ret;
    }

    public static bool CheckIfXML(string plainText)
    {
        // Null or blank input gives false. Only the first non-whitespace character is checked, so
        // a true result does not confirm well-formed XML.
        return plainText?.TrimStart()?.StartsWith("<") ?? false;
    }

    /// <summary>
    /// StringWriter reports UTF-16 by default. Overriding Encoding changes the encoding an
    /// XmlWriter built on it declares, which is UTF-8 unless another encoding is passed.
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        private Encoding encoding = Encoding.UTF8;

        public Utf8StringWriter(Encoding encoding = null)
        {
            if (encoding != null)
                this.encoding = encoding;
        }

        public override Encoding Encoding => encoding;
    }
}
