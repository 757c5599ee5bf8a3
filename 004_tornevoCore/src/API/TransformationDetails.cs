/*
 * Two plain value types for invoice transformations. TransformInvoiceRelation pairs an initial and
 * a relative invoice with two enum values. TransformationDetails holds InitVT, NewVT, a relation
 * kind and whether several initial invoices are supported.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API
{
    public struct TransformInvoiceRelation
    {
        public TransformInvoiceEnum Type { get; set; }
        public RelationInvoiceEnum Type2 { get; set; }
        public Invoice Relative { get; set; }
        public Invoice Initial { get; set; }

        public TransformInvoiceRelation(TransformInvoiceEnum type, RelationInvoiceEnum type2, Invoice relative, Invoice initial)
        {
            this.Type = type;
            this.Type2 = type2;
            this.Relative = relative;
            this.Initial = initial;
        }
    }

    public struct TransformationDetails
    {
        public int InitVT { get; set; }
        public int NewVT { get; set; }
        public RelationInvoiceEnum Kind { get; set; }
        public bool SupportsMultipleInit { get; set; }
    }
}
