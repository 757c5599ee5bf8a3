/*
 * Internal DevExpress report contract adding Init, which takes main, header and footer
 * ReportSettings.
 */
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports;

internal interface IInvoiceReport: DevExpress.XtraReports.IReport
{
    void Init(ReportSettings report_main, ReportSettings report_header, ReportSettings report_footer);
}
