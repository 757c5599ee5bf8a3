/*
 * Internal report type that takes all of its behaviour from InvoiceReportCommon and adds only a
 * parameterless constructor.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraPrinting.BarCode;

using System.IO.Compression;
using System.Linq.Expressions;


using Newtonsoft.Json;

using tornevo.Core.ORM.Model;

using tornevo.Core;
using tornevo.Core.API.Utils;

namespace tornevo.Core.API.Reports;

internal class Report2 : InvoiceReportCommon
{
	public Report2()
	{ }
}
