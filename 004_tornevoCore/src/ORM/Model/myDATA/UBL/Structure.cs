using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    /// <summary>
    /// Reference of a structure element (business term, rule or code list), e.g.
    /// &lt;Reference type="BUSINESS_TERM"&gt;BT-1&lt;/Reference&gt;.
    /// </summary>
    [XmlRoot(ElementName = "Reference", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
    public class Reference
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    /// <summary>
    /// A code list of the UBL assets (codelist folder).
    /// </summary>
    [XmlRoot(ElementName = "CodeList", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
    public class CodeList
    {
        [XmlElement(ElementName = "Name", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Identifier", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public string Identifier { get; set; }

        [XmlElement(ElementName = "Code", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public List<Code> Code { get; set; }

        /// <summary>
        /// The list as a data type, e.g. "UNCL1001-inv (Document name code)".
        /// </summary>
        public string ToString2() => Identifier + (Name != null ? " (" + Name + ")" : "");
    }

    [XmlRoot(ElementName = "Code", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
    public class Code
    {
        [XmlElement(ElementName = "Id", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public string Id { get; set; }

        [XmlElement(ElementName = "Name", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Description", Namespace = "urn:fdc:difi.no:2017:vefa:structure:codelist-1")]
        public string Description { get; set; }
    }

    /// <summary>
    /// The UBL invoice structure of the current UBL assets (Assign.UBLMetadata): the elements of the
    /// syntax file with their paths, the code lists, and the schema (XSD) element each path leads
    /// to. Read on first use and again when the assets change.
    /// </summary>
    public static class Structure
    {
        const string xs = "http://www.w3.org/2001/XMLSchema";
        const string vefa = "urn:fdc:difi.no:2017:vefa:structure-1";

        static UBLMetadata loadedfor;
        static List<CodeList> codelists;
        static List<Element> elements;
        static Dictionary<string, string> elementtypes;      // global schema element -> its type
        static Dictionary<string, XElement[]> typechildren;  // complex type -> its sequence elements
        static Dictionary<string, SchemaElement> schemaelements;

        public static List<CodeList> CodeLists => Load() ? codelists : null;

        public static List<Element> Elements => Load() ? elements : null;

        /// <summary>
        /// The schema element of a path such as "ubl:Invoice/cac:AccountingSupplierParty/cac:Party";
        /// null when the schema has no such path.
        /// </summary>
        public static SchemaElement GetSchemaElement(string fullpath)
        {
            if (!Load() || string.IsNullOrEmpty(fullpath)) return null;
            if (schemaelements.TryGetValue(fullpath, out var found)) return found;

            var steps = fullpath.Split('/').Select(LocalName).ToArray();
            XElement xelement = null;
            string type = elementtypes.TryGetValue(steps[0], out var roottype) ? roottype : null;
            foreach (var step in steps.Skip(1))
            {
                if (type == null || !typechildren.TryGetValue(type, out var children)) return null;
                xelement = children.FirstOrDefault(x => LocalName((string)x.Attribute("ref") ?? (string)x.Attribute("name")) == step);
                if (xelement == null) return null;
                type = elementtypes.TryGetValue(step, out var steptype) ? steptype : LocalName((string)xelement.Attribute("type"));
            }

            found = xelement == null ? null : (SchemaElement)new XmlSerializer(typeof(SchemaElement)).Deserialize(xelement.CreateReader());
            schemaelements[fullpath] = found;
            return found;
        }

        /// <summary>
        /// The element at each step of a path: the first step's element, the element of the first two
        /// steps, and so on (null where the structure has none). A step is the term with its business
        /// term, e.g. "cac:Party(BG-4)".
        /// </summary>
        public static IEnumerable<Element> GetElements(IEnumerable<(string pairpath, string name)> steps)
        {
            var path = steps.Select(x => x.pairpath).ToList();
            for (int i = 1; i <= path.Count; i++)
                yield return Elements?.FirstOrDefault(x => PairPath(x).SequenceEqual(path.Take(i)));
        }

        /// <summary>
        /// The elements directly under the element of the path.
        /// </summary>
        public static IEnumerable<Element> GetChildElements(IEnumerable<string> pairpath)
        {
            var path = pairpath.ToList();
            return Elements?.Where(x => x.FullPathPair.Count == path.Count + 1 && PairPath(x).Take(path.Count).SequenceEqual(path))
                ?? Enumerable.Empty<Element>();
        }

        static IEnumerable<string> PairPath(Element element) =>
            element.FullPathPair.Select(x => x.Item1 + (x.Item2 != null ? "(" + x.Item2 + ")" : ""));

        static string LocalName(string name) => name?.Split(':').Last();

        static bool Load()
        {
            var metadata = Assign.UBLMetadata;
            if (metadata == null) return false;
            if (loadedfor == metadata) return true;

            codelists = Directory.Exists(metadata.CodeListsFolder)
                ? Directory.GetFiles(metadata.CodeListsFolder, "*.xml").Select(f =>
                    {
                        using var reader = File.OpenText(f);
                        return (CodeList)new XmlSerializer(typeof(CodeList)).Deserialize(reader);
                    }).ToList()
                : new List<CodeList>();

            elements = new List<Element>();
            var syntaxfile = Path.Combine(metadata.SyntaxFolder ?? "", metadata.SyntaxInvoiceRelativeFile ?? "");
            if (File.Exists(syntaxfile))
            {
                var serializer = new XmlSerializer(typeof(Element));
                var doc = XDocument.Load(syntaxfile);
                var root = doc.Descendants(XName.Get("Document", vefa)).FirstOrDefault();
                var rootterm = (string)root?.Element(XName.Get("Term", vefa));
                foreach (var xel in doc.Descendants(XName.Get("Element", vefa)))
                {
                    var element = (Element)serializer.Deserialize(xel.CreateReader());
                    element.Reference ??= new List<Reference>();
                    element.XMLFile = syntaxfile;
                    // The path runs from the document through every enclosing element to this one.
                    var path = xel.AncestorsAndSelf(XName.Get("Element", vefa)).Reverse()
                        .Select(x => ((string)x.Element(XName.Get("Term", vefa)),
                                      x.Elements(XName.Get("Reference", vefa)).FirstOrDefault(r => (string)r.Attribute("type") == "BUSINESS_TERM")?.Value));
                    element.FullPathPair = new[] { (rootterm, (string)null) }.Where(x => x.Item1 != null).Concat(path).ToList();
                    elements.Add(element);
                }
            }

            elementtypes = new Dictionary<string, string>();
            typechildren = new Dictionary<string, XElement[]>();
            if (Directory.Exists(metadata.RootFolder))
            {
                foreach (var xsd in Directory.GetFiles(metadata.RootFolder, "*.xsd", SearchOption.AllDirectories))
                {
                    var schema = XDocument.Load(xsd).Root;
                    if (schema == null) continue;
                    foreach (var el in schema.Elements(XName.Get("element", xs)).Where(x => x.Attribute("name") != null && x.Attribute("type") != null))
                        elementtypes[(string)el.Attribute("name")] = LocalName((string)el.Attribute("type"));
                    foreach (var ct in schema.Elements(XName.Get("complexType", xs)).Where(x => x.Attribute("name") != null))
                        typechildren[(string)ct.Attribute("name")] = ct.Descendants(XName.Get("element", xs)).ToArray();
                }
            }

            schemaelements = new Dictionary<string, SchemaElement>();
            loadedfor = metadata;
            return true;
        }
    }
}
