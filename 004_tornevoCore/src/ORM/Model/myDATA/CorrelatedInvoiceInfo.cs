namespace tornevo.Core.ORM.Model.myDATA
{
    /// <summary>
    /// A document this invoice refers to in myDATA: its MARK, its myDATA type and how the two are
    /// related.
    /// </summary>
    public struct CorrelatedInvoiceInfo
    {
        public CorrelatedInvoiceInfo(long mark, InvoiceType invoicetype, RelationInvoiceEnum? relation)
        {
            this.mark = mark;
            this.invoicetype = invoicetype;
            this.relation = relation;
        }

        public long mark;
        public InvoiceType invoicetype;
        public RelationInvoiceEnum? relation;
    }
}
