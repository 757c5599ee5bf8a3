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
    public enum FuelCodes
    {

        [XmlEnum(("10"))]
        Item10,

        [XmlEnum(("11"))]
        Item11,

        [XmlEnum(("12"))]
        Item12,

        [XmlEnum(("13"))]
        Item13,

        [XmlEnum(("14"))]
        Item14,

        [XmlEnum(("15"))]
        Item15,

        [XmlEnum(("20"))]
        Item20,

        [XmlEnum(("21"))]
        Item21,

        [XmlEnum(("30"))]
        Item30,

        [XmlEnum(("31"))]
        Item31,

        [XmlEnum(("32"))]
        Item32,

        [XmlEnum(("33"))]
        Item33,

        [XmlEnum(("34"))]
        Item34,

        [XmlEnum(("35"))]
        Item35,

        [XmlEnum(("36"))]
        Item36,

        [XmlEnum(("37"))]
        Item37,

        [XmlEnum(("38"))]
        Item38,

        [XmlEnum(("40"))]
        Item40,

        [XmlEnum(("41"))]
        Item41,

        [XmlEnum(("42"))]
        Item42,

        [XmlEnum(("43"))]
        Item43,

        [XmlEnum(("44"))]
        Item44,

        [XmlEnum(("50"))]
        Item50,

        [XmlEnum(("60"))]
        Item60,

        [XmlEnum(("61"))]
        Item61,

        [XmlEnum(("70"))]
        Item70,

        [XmlEnum(("71"))]
        Item71,

        [XmlEnum(("72"))]
        Item72,

        [XmlEnum(("999"))]
        Item999
    }
}
