/*
 * Lists schema rule sets, each tagged with its rule-set name through CommonAttribute.
 */
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    public enum SchemaRules
    {
        [CommonAttribute("CEN-EN16931-UBL")]
        SCH_CEN_UBL = 0,

        [CommonAttribute("PEPPOL-EN16931-UBL")]
        SCH_PEPPOL_UBL = 1
    }
}
