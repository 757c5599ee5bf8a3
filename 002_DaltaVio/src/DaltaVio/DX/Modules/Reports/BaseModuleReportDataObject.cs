/*
 * Binds the generic BaseModule to ReportDataObject as a named subclass that adds no members.
 */
using DevExpress.MailClient.Win;
using tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules.Reports
{
	public class BaseModuleReportDataObject : BaseModule<ReportDataObject>
	{
	}
}
