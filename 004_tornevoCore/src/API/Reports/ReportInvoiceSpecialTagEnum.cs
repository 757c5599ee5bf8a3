/*
 * Internal report tags VisibleForIndividual (0, the default) and HideIfEmpty (1).
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports;
internal enum ReportInvoiceSpecialTagEnum
{
    VisibleForIndividual,
    HideIfEmpty
}
