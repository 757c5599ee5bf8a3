/*
 * Closes the generic BaseModule over the Invoice model type, adding no members.
 */
using tornevo.Core.ORM.Model;

namespace DevExpress.MailClient.Win
{
    public class BaseModuleInvoice :BaseModule<Invoice> { }
}
