/*
 * Origin of invoice data: Parochos (0, the default) or ERP (1).
 */
namespace tornevo.Core.API.Utils;

public enum InvoiceDataSourceType
{
    Parochos,
    ERP
}
