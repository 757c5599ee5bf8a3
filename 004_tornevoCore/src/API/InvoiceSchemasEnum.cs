/*
 * Invoice schema ids; Clear20, given no value, follows 20 and takes 21.
 */
using System.Xml.Serialization;
using tornevo.Core.ORM.Model.Attributes;

namespace tornevo.Core.API
{
    public enum InvoiceSchemasEnum
    {
        Init = 1,
        myDATA_BasicSupport = 10,
        myDATA_TaxCategoryWithour_Zero = 20,
        Clear20,
    }
}
