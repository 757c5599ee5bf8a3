using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraPrinting;

namespace DevExpress.MailClient.Win.Controls
{
    /// <summary>
    /// Export of a list to a file chosen by the user (the general-ledger report's Excel export).
    /// The format is the text of the ribbon's export button: XLS, XLSX, CSV, TXT, PDF, HTML.
    /// </summary>
    public static class ExportControl
    {
        static string Extension(string format)
        {
            switch ((format ?? "").ToUpperInvariant())
            {
                case "XLS":
                case "XLSX": return "xlsx";
                case "CSV": return "csv";
                case "TXT":
                case "TEXT": return "txt";
                case "PDF": return "pdf";
                case "HTML":
                case "HTM": return "html";
                default: return (format ?? "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// Prepares the save dialog for the format (filter, extension) and shows it; true when the
        /// user picked a file (dialog.FileName).
        /// </summary>
        public static bool ExportDialog(string format, SaveFileDialog dialog, IWin32Window owner)
        {
            var ext = Extension(format);
            dialog.DefaultExt = ext;
            dialog.AddExtension = true;
            dialog.OverwritePrompt = true;
            dialog.Filter = $"{ext.ToUpperInvariant()} (*.{ext})|*.{ext}|*.*|*.*";
            var result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
            return result == DialogResult.OK && !string.IsNullOrWhiteSpace(dialog.FileName);
        }

        /// <summary>
        /// Writes the view's visible rows and columns to filename in the format. link and
        /// printable (the composite print link and component of the printed reports) are used
        /// when no view is given; options are the caller's export options.
        /// </summary>
        public static void ExportTo(string format, string filename, object link, object printable, ColumnView view, ExportOptionsBase options = null)
        {
            if (string.IsNullOrWhiteSpace(filename))
                return;
            var dir = Path.GetDirectoryName(Path.GetFullPath(filename));
            if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            if (view == null)
            {
                // A print link renders its own document.
                if (link is DevExpress.XtraPrinting.LinkBase lb)
                {
                    lb.CreateDocument();
                    var ps = lb.PrintingSystem;
                    switch (Extension(format))
                    {
                        case "pdf": ps?.ExportToPdf(filename); break;
                        default: ps?.ExportToText(filename); break;
                    }
                }
                return;
            }

            switch (Extension(format))
            {
                case "xlsx": view.ExportToXlsx(filename, options as XlsxExportOptions); break;
                case "csv": view.ExportToCsv(filename); break;
                case "txt": view.ExportToText(filename); break;
                case "pdf": view.ExportToPdf(filename); break;
                case "html": view.ExportToHtml(filename); break;
                default: view.ExportToXlsx(filename); break;
            }
        }
    }
}
