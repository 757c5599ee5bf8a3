/*
 * Binds an xs:element from XML Schema, with its name, type, ref, occurrence attributes and
 * annotation. The occurrence strings are parsed on demand, with "unbounded" mapped to
 * int.MaxValue. RulesDetails is built once from these values and supplies the list flag, the
 * mandatory flag and the "min..max" label that Element uses.
 */
using tornevo.Core.API.Utils;
using System.Xml.Serialization;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    [XmlRoot(ElementName = "element", Namespace = "http://www.w3.org/2001/XMLSchema")]
    public class SchemaElement
    {
        [XmlElement(ElementName = "annotation", Namespace = "http://www.w3.org/2001/XMLSchema")]
        public Annotation Annotation { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; } 

        [XmlAttribute(AttributeName = "type")]
        public string Type { get; set; }

        [XmlAttribute(AttributeName = "ref")]
        public string Ref { get; set; } 

        [XmlAttribute(AttributeName = "minOccurs")]
        public string MinOccurs { get; set; }

        [XmlAttribute(AttributeName = "maxOccurs")]
        public string MaxOccurs { get; set; } 

        /// <summary>
        /// An absent attribute yields null rather than a default; any non-numeric text makes
        /// int.Parse throw FormatException.
        /// </summary>
        public int? MinOccursValue =>
             MinOccurs == null ? null : int.Parse(MinOccurs);

        public int? MaxOccursValue =>
             MaxOccurs == null ? null :
             MaxOccurs == "unbounded" ? int.MaxValue :
             int.Parse(MaxOccurs);

        /// <summary>
        /// Built on first access; the bounds are copied at that moment, so later changes to
        /// MinOccurs or MaxOccurs are not picked up.
        /// </summary>
        RulesDetails rulesdetails = null;
        public RulesDetails RulesDetails
        {
            get
            {
                if (rulesdetails == null)
                    rulesdetails = new RulesDetails(this);
                return rulesdetails;
            }  
        }
         
        public string ObjectClass =>
            Annotation?.Documentation?.Component?.ObjectClass?.Replace(" ", "");

        public string ObjectClassRef =>
            TextUtils.ToText([ObjectClass, Ref], "/");

        internal string ToString3() =>
            TextUtils.ToText([ObjectClassRef, MinOccurs, MaxOccurs], "\t");
    }
     
    public class RulesDetails
    {
        public RulesDetails(SchemaElement element)
        {
            MinOccurs = element.MinOccursValue;
            MaxOccurs = element.MaxOccursValue;
            // Only an unbounded maximum marks a list; maxOccurs="5" does not.
            IsList = AnyMaxOccurs;
            // A null MinOccurs compares as false, so an element with no minOccurs attribute counts
            // as optional.
            IsMandatory = MinOccurs > 0;
        }

        public int? MinOccurs { get; private set; }

        public int? MaxOccurs { get; private set; }

        public bool AnyMaxOccurs => MaxOccurs == int.MaxValue;

        string anySymbol = "oo";

        public bool IsList { get; } 

        public bool IsMandatory { get; set; }

        /// <summary>
        /// Produces labels such as "1..oo" for minOccurs 1 with maxOccurs unbounded, or "0..1".
        /// </summary>
        public override string ToString() =>
            TextUtils.ToTSV([$"{MinOccurs}..{(AnyMaxOccurs ? anySymbol : (object)MaxOccurs)}"], false); 
    }
}
