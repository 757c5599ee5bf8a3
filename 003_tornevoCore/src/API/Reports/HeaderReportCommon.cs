namespace tornevo.Core.API.Reports {
    /// <summary>
    /// Base of the header report layouts (Header0_80): a report of its own, whose layout the
    /// designer part fills.
    /// </summary>
    public class HeaderReportCommon : DevExpress.XtraReports.UI.XtraReport {
    }
}
