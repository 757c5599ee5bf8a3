/*
 * Gives the InvoiceItemExtra partial class two static strings initialised from the matching
 * InvoiceDocReport fields.
 */
using DevExpress.XtraGrid.Views.Grid;

using DaltaVio.DX.Modules.Reports;

namespace DaltaVio.Mod.Invoices
{
    public partial class InvoiceItemExtra : EditFormUserControl
    {
        private static string categ_behaviourtext = InvoiceDocReport.categ_behaviourtext;
        private static string categ_entitytext = InvoiceDocReport.categ_entitytext;
    }
}
