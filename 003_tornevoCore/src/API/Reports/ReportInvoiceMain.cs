/*
 * Declares a report contract that joins DevExpress report, printing-link and component interfaces,
 * adding an Init step that takes three ReportSettings for main, header and footer, plus an enum of
 * two special tags.
 */
using System;

namespace tornevo.Core.API.Reports
{
    internal interface IInvoiceReport : DevExpress.XtraReports.IReport, DevExpress.XtraPrinting.IDocumentSource, DevExpress.XtraPrinting.ILink, System.ComponentModel.IComponent, System.IDisposable, System.IServiceProvider, DevExpress.XtraReports.Native.IExtensionsProvider
    {
        void Init(ORM.Model.ReportSettings report_main, ORM.Model.ReportSettings report_header, ORM.Model.ReportSettings report_footer);
    }

    internal enum ReportInvoiceSpecialTagEnum
    {
        VisibleForIndividual,
        HideIfEmpty    
    }
}
