/*
 * Declares IInvoiceReport, the contract an invoice report exposes. It combines the DevExpress
 * report, document-source, link and component interfaces with a Language setting and an untyped
 * DataSource. It also adds export to a PDF file or to a text file with TextExportOptions, plus an
 * Init method. Code holding a report through this interface needs no concrete report type.
 */
using DevExpress.XtraReports;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using System;
using DevExpress.XtraReports.Design;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Filtering;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Parameters;
using System.Xml.Serialization;
using DevExpress.XtraReports.Serialization;
using System.ComponentModel.Design.Serialization;
using DevExpress.XtraPrinting.Native;
using DaltaVio.ORM.Model;
using System.Data.SqlTypes;
using DevExpress.XtraRichEdit.Model;

namespace DaltaVio.API.Invoices.Reports
{
    internal interface IInvoiceReport : DevExpress.XtraReports.IReport, DevExpress.XtraPrinting.IDocumentSource, DevExpress.XtraPrinting.ILink, System.ComponentModel.IComponent, System.IDisposable, System.IServiceProvider, DevExpress.XtraReports.Native.IExtensionsProvider
    {
        string Language { get; set; }
        object DataSource { get; set; }
        void ExportToPdf(string fileneme);
        void ExportToText(string fileneme, DevExpress.XtraPrinting.TextExportOptions options);
        void Init();
    }
}
