namespace DaltaVio
{
    public partial class InvoiceForm
    {
    }
}
