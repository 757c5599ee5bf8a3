/*
 * Report module choices: grid or pivot display, and which data entity a report covers.
 */
namespace DaltaVio.DX.Modules.Reports
{
    public enum GridTypeEnum
    {
        Grid, Pivot
    }
    public enum DataEntityEnum
    {
        Item, Invoice, GroupedInvoices, GroupedInvoicesFinal, Customer, Book, GroupedInvoicesList, GeneralAccounts
    }
}
