/*
 * XML bindings for elements of a structure document in the "urn:fdc:difi.no:2017:vefa:structure-1"
 * namespace. Element holds its term, name, description, data type, references and cardinality. Its
 * derived properties sort its references by Type into a business term, rules and code lists, and
 * resolve the matching code list and XSD schema element through static lookups on Structure. They
 * also render the element's path as text. The caller must assign FullPathPair before any
 * path-based member is read, and OriginalBusTerms before CodeList is read for an element with code
 * lists. The schema element, parent elements and child elements are each looked up once and then
 * cached on the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model.UBL;
using tornevo.Core.ORM.Github;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    #region Elements

    [XmlRoot(ElementName = "Namespace", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
    public class Namespace
    {
        [XmlAttribute(AttributeName = "prefix")]
        public string Prefix { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Value", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
    public class Value
    {
        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlText]
        public string Text { get; set; }

        public override string ToString() => Type + ":" + Text;
    }

    [XmlRoot(ElementName = "Element", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
    public class Element : CommonElement, IElement, ITerm
    {
        [XmlElement(ElementName = "Term", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public string Term { get; set; }

        [XmlElement(ElementName = "Name", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Description", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public string Description { get; set; }

        [XmlElement(ElementName = "DataType", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public string DataType { get; set; }

        [XmlElement(ElementName = "Reference", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public List<Reference> Reference { get; set; }

        [XmlElement(ElementName = "Value", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public Value Value { get; set; }

        [XmlAttribute(AttributeName = "cardinality")]
        public string Cardinality { get; set; }
         
        [XmlElement(ElementName = "Element", Namespace = "urn:fdc:difi.no:2017:vefa:structure-1")]
        public RulesDetails RulesDetails => SchemaElement.RulesDetails;

        public bool IsList => RulesDetails.IsList;

        public bool IsMandatory => RulesDetails.IsMandatory;

        public BusTerm[] AllBusTerms => BusTerm.AllFromText(BusinessTerm, "XX");

        public BusTerm BusTerm => AllBusTerms.FirstOrDefault();

        /// <summary>
        /// Text of the first reference typed "BUSINESS_TERM", or null when there is none;
        /// AllBusTerms and BusTerm are parsed from this value.
        /// </summary>
        public string BusinessTerm => Reference.FirstOrDefault(x => x.Type == "BUSINESS_TERM")?.Text;

        [XmlIgnore]
        public BusTerm[] OriginalBusTerms { get; set; }

        /// <summary>
        /// Position of this element's first BusTerm within OriginalBusTerms, matched by ToString;
        /// -1 when absent.
        /// </summary>
        int IndexOnOriginal => OriginalBusTerms.ToList().FindIndex(x => BusTerm.ToString() == x.ToString());

        public List<string> Rules => Reference.Where(x => x.Type == "RULE").Select(x => x.Text).ToList(); 

        public List<string> CodeListNames => Reference.Where(x => x.Type == "CODE_LIST").Select(x => x.Text).ToList(); 

        /// <summary>
        /// Picks the code list whose position matches the business term's position, clamped to the
        /// last name: with 2 names, index 0 gives the first name and index 3 gives the second.
        /// </summary>
        string OneCodeListName => CodeListNames[Math.Min(CodeListNames.Count - 1, IndexOnOriginal)];

        /// <summary>
        /// Null when the element references no code list; otherwise the first Structure code list
        /// whose Identifier matches, and First throws InvalidOperationException if none matches.
        /// </summary>
        public CodeList CodeList => CodeListNames?.Any() != true ? null :
            Structure.CodeLists?.First(x => x.Identifier == OneCodeListName); 

        /// <summary>
        /// A resolved code list's own description takes precedence over the raw DataType text.
        /// </summary>
        public string DataType2 => CodeList?.ToString2() ?? DataType;

        public List<Code> CodeListValues => CodeList?.Code;

        public List<(string, string)> FullPathPair { get; set; }

        public List<string> FullPath => FullPathPair.Select(x => x.Item1).ToList();  

        public string FullPathText => FullPathToText("", "/");

        public string FullPathPairText => FullPairPathToText("", "/");
         
        /// <summary>
        /// Keeps only the text after the last occurrence of removeprefix, e.g. "cbc:ID" with ":"
        /// gives "ID".
        /// </summary>
        static string PathToString(string term, string removeprefix = ":") =>
            term.Split(removeprefix).Last() ?? "";
          
        /// <summary>
        /// ("cac:Party", "BG-4") gives "Party(BG-4)"; a null term gives just "Party".
        /// </summary>
        static string PathPairToString((string,string) pair, string removeprefix = ":") =>
            PathToString(pair.Item1, removeprefix) + (pair.Item2 != null ? "(" + pair.Item2 + ")" : ""); 
         
        /// <summary>
        /// With skipitems 0 and hide_bt_forlast set, the final entry is printed without its term.
        /// For example, [("cac:Party","BG-4"),("cbc:Name","BT-27")] with ":" and "." gives
        /// "Party(BG-4).Name".
        /// </summary>
        string FullPairPathToText(string removeprefix = ":", string separator = "/", int skipitems = 0, bool hide_bt_forlast = true) =>
            TextUtils.ToText(FullPathPair.Skip(skipitems).Select((x, index) =>
                hide_bt_forlast && index == FullPathTotalCount - 1 ? PathToString(x.Item1, removeprefix) : 
                PathPairToString(x, removeprefix)), separator); 

        /// <summary>
        /// Unlike FullPairPathToText, this drops every business term and joins only the names.
        /// </summary>
        string FullPathToText(string removeprefix = ":", string separator = "/") =>
            TextUtils.ToText(FullPath.Select(x=> PathToString(x, removeprefix)), separator);
         
        public string FullPropertyPathText => FullPathToText(":", ".");

        public string FullPropertyWithBTPathText => FullPairPathToText(":", ".");

        public List<string> FullBusTermPath => FullPathPair.Select(x => x.Item2).ToList();

        [XmlIgnore]
        public string XMLFile { get; set; }

        /// <summary>
        /// Holds the lookup outcome even when nothing was found, so a missing schema element is not
        /// looked up again on every read.
        /// </summary>
        Result<SchemaElement> schemaelement = null;

         public SchemaElement SchemaElement =>
            schemaelement != null ? schemaelement.Object : GetSchemaElement();

        /// <summary>
        /// Looks up the schema element keyed by FullPathText and caches the outcome; calling it
        /// directly repeats the lookup and replaces the cached value.
        /// </summary>
        public SchemaElement GetSchemaElement()
        {
            Result<SchemaElement> result = new Result<SchemaElement>();
            var element = Structure.GetSchemaElement(FullPathText);

            if (element != null)
                result.Object = element;

            schemaelement = result;

            return result.Object;
        }

        Element[] parentelements = null;

        /// <summary>
        /// Looks up elements for every path entry except the last, each keyed by a (name-with-term,
        /// name) pair. The array is built on first read, so later changes to FullPathPair are not
        /// reflected.
        /// </summary>
        public Element[] Parentlements
        {
            get
            {
                if (parentelements == null)
                    parentelements = Structure.GetElements(FullPathPair.Take(FullPathTotalCount - 1).Select(x => (PathPairToString(x, ""), PathToString(x.Item1, "")))).ToArray();

                return parentelements;
            }
        }

        public int FullPathTotalCount => FullPath.Count;

        /// <summary>
        /// True when the element is mandatory, or when it has exactly one child element.
        /// </summary>
        public bool IsMandatoryOrOnlyOneChild => IsMandatory || ChildElements.Length == 1;         

        /// <summary>
        /// A top-level element has no parents, so All returns true. A parent that could not be
        /// resolved (null) counts as not mandatory.
        /// </summary>
        public bool IsFullPathMandatory => Parentlements.All(x => x?.IsMandatory ?? false);
         
        Element[] childelements = null;

        /// <summary>
        /// Keyed by the full path including this element itself, and cached after the first read
        /// like Parentlements.
        /// </summary>
        public Element[] ChildElements
        {
            get
            {
                if (childelements == null)
                    childelements = Structure.GetChildElements(FullPathPair.Select(x => PathPairToString(x, ""))).ToArray();

                return childelements;
            } 
        }

        [XmlIgnore]
        public string Description2 { get; internal set; }
        /// <summary>
        /// Builds six columns in this order: business term, or "BT-XXX" when there is none; the
        /// "min..max" cardinality; the tab-indented dotted path; the bracketed data type, or four
        /// spaces to keep alignment; "type:text" of the value; and the description with whitespace
        /// collapsed, or "" when description is false.
        /// </summary>
        public string[] ToArray(int indentation = 0, bool description = true)
        {
            // Negative indentation is treated as zero.
            indentation = Math.Max(indentation, 0);
            string[] arr = new string[6];

            arr[0] = BusinessTerm ?? "BT-XXX";
            arr[1] = RulesDetails.ToString();

            arr[2] = TextUtils.RepeatString("\t", indentation) + FullPairPathToText(":", ".");  
            arr[3] = DataType2 != null ? "[" + DataType2 + "]" : "    ";
            arr[4] = Value?.ToString();
            arr[5] = !description ? "" : Description?.RemoveWhiteSpace(" ");              
            
            return arr;
        }

        /// <summary>
        /// Same columns as ToArray, except the description column prefers Description2 when it is
        /// set.
        /// </summary>
        public string[] ToArray2(int indentation = 0, bool description = true)
        {
            indentation = Math.Max(indentation, 0);
            string[] arr = new string[6];

            arr[0] = BusinessTerm ?? "BT-XXX";
            arr[1] = RulesDetails.ToString();
             
            arr[2] = TextUtils.RepeatString("\t", indentation) + FullPairPathToText(":", ".");  
            arr[3] = DataType2 != null ? "[" + DataType2 + "]" : "    ";
            arr[4] = Value?.ToString();
            arr[5] = !description ? "" : (Description2 ?? Description)?.RemoveWhiteSpace(" ");

            return arr;
        }


        /// <summary>
        /// Joins the ToArray columns into a single line of text.
        /// </summary>
        internal string DistinctText() =>
             TextUtils.ToText(ToArray(), "/t");

    }

    public class CommonElement
    {
        /// <summary>
        /// Maps null to an empty string instead of failing.
        /// </summary>
        internal string RemoveWhiteSpace(string text) =>
            text != null ? text.RemoveWhiteSpace(" ") : "";

        protected List<Element> GetElements(List<string> include)
        {
            var components = new List<Element>();

            return components;
        }
    }

    #endregion Elements
}
