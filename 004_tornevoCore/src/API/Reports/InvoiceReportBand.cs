using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports;
