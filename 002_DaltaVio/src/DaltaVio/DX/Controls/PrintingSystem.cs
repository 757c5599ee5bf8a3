using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraPdfViewer;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Preview;
using DevExpress.XtraReports.UI;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// This class will act as a Document Viewer that you create at runtime to house the Pdf Viewer or the reportPreview
    /// So it has a DocumentSource propery which can be either a Pdf file or a report
    /// And it has methods to set the documentsource based on the type of the documentsource
    /// </summary>
    internal class InvoiceViewer
    {

        public XtraUserControl InnerViewer { get; internal set; }

        public object DocumentSource { get; internal set; }

       
        internal void SetDocumentSource(string pdffile)
        {
            // A PDF path only applies when the inner viewer is a PdfViewer; otherwise nothing
            // changes and DocumentSource keeps its old value.
            PdfViewer pdfViewer = InnerViewer as PdfViewer;
            if(pdfViewer != null) 
            {
                DocumentSource = pdffile;
                pdfViewer.LoadDocument(pdffile);
            }
        }

        internal void SetDocumentSource(XtraReport xtrareport)
        {
            // A report only applies when the inner viewer is a DocumentViewer; any other viewer
            // leaves DocumentSource unchanged.
            DocumentViewer documentViewer = InnerViewer as DocumentViewer;
            if (documentViewer != null)
            {
                DocumentSource = xtrareport;
                documentViewer.DocumentSource = xtrareport;
            }
        }
    }
    /// <summary>
    /// Claims every printing and preview command and marks it handled without doing anything, so
    /// none of them run while this handler is in use.
    /// </summary>
    public class DisableAllCommandHandler : ICommandHandler
    {
        public virtual void HandleCommand(PrintingSystemCommand command, object[] args, IPrintControl control, ref bool handled)
        {
            handled = true;
        }
        public virtual bool CanHandleCommand(PrintingSystemCommand command, IPrintControl control)
        {
            // Returning true for every command routes all of them to HandleCommand.
            return true;
        }
    }
}
