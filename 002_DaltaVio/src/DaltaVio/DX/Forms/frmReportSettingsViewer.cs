using System.Windows.Forms;
using DaltaVio.DX.Controls;
using tornevo.Core;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Forms
{
    /// <summary>
    /// The print settings of an invoice: its print preview with the layout chosen for it (the
    /// layouts can be edited, EnableDesigner) in a dialog of its own.
    /// </summary>
    public class frmReportSettingsViewer : MySimpleForm
    {
        readonly ucReportViewer viewer = new ucReportViewer { Dock = DockStyle.Fill, ShowSettings = true };

        public frmReportSettingsViewer(Invoice invoice)
        {
            Name = "frmReportSettingsViewer";
            Text = Resource1.InvoiceDocReport + " " + invoice?.ShortDescription;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(viewer);
            viewer.CultureName = Configuration2.Language;
            if (invoice != null)
                viewer.Init(ReportTypeEnum.Invoice, new InvoiceDatasource(invoice), true);
        }
    }
}
