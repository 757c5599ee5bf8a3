using System;
using System.Dynamic;
using System.Xml.Serialization;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA
{
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "4.8.9032.0")]
    [XmlType(Namespace = "https://www.aade.gr/myDATA/incomeClassificaton/v1.0")]
    public enum IncomeClassificationValueType
    {
        E3_106,

        E3_205,

        E3_210,

        E3_305,

        E3_310,

        E3_318,

        E3_561_001,

        E3_561_002,

        E3_561_003,

        E3_561_004,

        E3_561_005,

        E3_561_006,

        E3_561_007,

        E3_562,

        E3_563,

        E3_564,

        E3_565,

        E3_566,

        E3_567,

        E3_568,

        E3_570,

        E3_595,

        E3_596,

        E3_597,

        E3_880_001,

        E3_880_002,

        E3_880_003,

        E3_880_004,

        E3_881_001,

        E3_881_002,

        E3_881_003,

        E3_881_004,

        E3_598_001,

        E3_598_003,

        __E3_All
    }
}
