/*
 * Declares the UBL invoice type codes, each numbered by its code and tagged with a name and that
 * same code as text, plus the term interfaces that describe a UBL element.
 */
using System.Collections.Generic;
using System.Dynamic;
using tornevo.Core.ORM.Model.Attributes;
using tornevo.Core.ORM.Github;

namespace tornevo.Core.ORM.Model.myDATA.UBL
{
    public enum InvoiceTypeCode
    {
        [Common("Commercial invoice", "380")]
        CommercialInvoice = 380,

        [Common("Credit note", "381")]
        CreditNote = 381,
    }

    public interface ITerm
    {
        public string Term { get; set; }
    }

    /// <summary>
    /// IElement inherits the settable Term from ITerm and adds a get-only BusinessTerm, so each
    /// implementer must supply that value itself.
    /// </summary>
    public interface IElement : ITerm
    {
        public string BusinessTerm { get; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<Reference> Reference { get; set; }
        public string DataType { get; set; }
        public Value Value { get; set; }
    }
}
