using System;
using System.CodeDom.Compiler;
using System.Dynamic;
using System.Xml.Serialization;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA
{
    [Serializable]
    [GeneratedCode("xsd", "4.8.9032.0")]
    [XmlType(Namespace = "http://www.aade.gr/myDATA/invoice/v1.0")]
    public enum InvoiceType
    {
        [XmlEnum(("1.1"))]
        Item11,

        [XmlEnum(("1.2"))]
        Item12,

        [XmlEnum(("1.3"))]
        Item13,

        [XmlEnum(("1.4"))]
        Item14,

        [XmlEnum(("1.5"))]
        Item15,

        [XmlEnum(("1.6"))]
        Item16,

        [XmlEnum(("2.1"))]
        Item21,

        [XmlEnum(("2.2"))]
        Item22,

        [XmlEnum(("2.3"))]
        Item23,

        [XmlEnum(("2.4"))]
        Item24,

        [XmlEnum(("3.1"))]
        Item31,

        [XmlEnum(("3.2"))]
        Item32,

        [XmlEnum(("4"))]
        Item4,

        [XmlEnum(("5.1"))]
        Item51,

        [XmlEnum(("5.2"))]
        Item52,

        [XmlEnum(("6.1"))]
        Item61,

        [XmlEnum(("6.2"))]
        Item62,

        [XmlEnum(("7.1"))]
        Item71,

        [XmlEnum(("8.1"))]
        Item81,

        [XmlEnum(("8.2"))]
        Item82,

        [XmlEnum(("8.4"))]
        Item84,

        [XmlEnum(("8.5"))]
        Item85,

        [XmlEnum(("8.6"))]
        Item86,

        [XmlEnum(("9.3"))]
        Item93,

        [XmlEnum(("11.1"))]
        Item111,

        [XmlEnum(("11.2"))]
        Item112,

        [XmlEnum(("11.3"))]
        Item113,

        [XmlEnum(("11.4"))]
        Item114,

        [XmlEnum(("11.5"))]
        Item115,

        [XmlEnum(("12"))]
        Item121,

        [XmlEnum(("13.1"))]
        Item131,

        [XmlEnum(("13.2"))]
        Item132,

        [XmlEnum(("13.3"))]
        Item133,

        [XmlEnum(("13.4"))]
        Item134,

        [XmlEnum(("13.30"))]
        Item1330,

        [XmlEnum(("13.31"))]
        Item1331,

        [XmlEnum(("14.1"))]
        Item141,

        [XmlEnum(("14.2"))]
        Item142,

        [XmlEnum(("14.3"))]
        Item143,

        [XmlEnum(("14.4"))]
        Item144,

        [XmlEnum(("14.5"))]
        Item145,

        [XmlEnum(("14.30"))]
        Item1430,

        [XmlEnum(("14.31"))]
        Item1431,

        [XmlEnum(("15.1"))]
        Item151,

        [XmlEnum(("16.1"))]
        Item161,

        [XmlEnum(("17.1"))]
        Item171,

        [XmlEnum(("17.2"))]
        Item172,

        [XmlEnum(("17.3"))]
        Item173,

        [XmlEnum(("17.4"))]
        Item174,

        [XmlEnum(("17.5"))]
        Item175,

        [XmlEnum(("17.6"))]
        Item176
    }
}
