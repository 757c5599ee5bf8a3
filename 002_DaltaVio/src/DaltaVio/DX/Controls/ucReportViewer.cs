using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraPrinting.Preview;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// The preview of a report (the invoice in the invoices list, the layouts in the options):
    /// the report built from the selected layout and the data source, or the PDF file of an
    /// invoice issued through another myDATA provider; a text panel while there is nothing to show.
    /// </summary>
    public class ucReportViewer : MyUserControl
    {
        readonly DocumentViewer documentViewer = new DocumentViewer { Dock = DockStyle.Fill };
        readonly PdfViewer pdfViewer = new PdfViewer { Dock = DockStyle.Fill, Visible = false };
        readonly LabelControl emptyLabel = new LabelControl { Dock = DockStyle.Fill, AutoSizeMode = LabelAutoSizeMode.None, Visible = false };

        public ucReportViewer()
        {
            emptyLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            Controls.Add(documentViewer);
            Controls.Add(pdfViewer);
            Controls.Add(emptyLabel);
        }

        public CultureNamesEnum CultureName { get; set; } = CultureNamesEnum._default;
        public ReportTypeEnum MainReportType { get; set; } = ReportTypeEnum.Invoice;
        public IObjectDataSourceForReport ObjectDatasource { get; set; }
        public ReportSettings ReportSettings { get; set; }
        public bool EnableDesigner { get; set; }
        public bool ShowSettings { get; set; }
        public object UCElements { get; set; }

        /// <summary>Raised when the viewer asks its host to close it.</summary>
        public event EventHandler OnCloseRequest;
        /// <summary>Raised when the report shown changes.</summary>
        public event EventHandler ReportLayoutChanged;

        /// <summary>
        /// Shows the report of the given type for the data source (the PDF file instead, when one
        /// is given).
        /// </summary>
        public void Init(ReportTypeEnum reporttype, IObjectDataSourceForReport datasource, bool enabledesigner, string pdffilename = null)
        {
            MainReportType = reporttype;
            ObjectDatasource = datasource;
            EnableDesigner = enabledesigner;
            if (!string.IsNullOrEmpty(pdffilename))
            {
                pdfViewer.LoadDocument(pdffilename);
                pdfViewer.Visible = true;
                documentViewer.Visible = false;
            }
            else
            {
                pdfViewer.CloseDocument();
                pdfViewer.Visible = false;
                documentViewer.Visible = true;
                documentViewer.DocumentSource = null;
                if (reporttype == ReportTypeEnum.Invoice && datasource is InvoiceDatasource invoices)
                {
                    InvoicesExport<Invoice>.EnsureReportStorage();
                    var result = InvoicesExport<Invoice>.PrepareReport(invoices, ReportSettings, CultureName);
                    if (result.Finished)
                        documentViewer.DocumentSource = result.Object;
                    else
                        ToggleEmptyPanel(true, true, result.GetFirstError?.Message);
                }
            }
            ReportLayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the text panel (with the text, when given) instead of the report, or the report
        /// again; clear drops the report shown.
        /// </summary>
        public void ToggleEmptyPanel(bool show, bool clear = false, string text = null)
        {
            if (text != null) emptyLabel.Text = text;
            if (show && clear)
            {
                documentViewer.DocumentSource = null;
                pdfViewer.CloseDocument();
            }
            emptyLabel.Visible = show;
            if (show) emptyLabel.BringToFront();
        }
    }
}
