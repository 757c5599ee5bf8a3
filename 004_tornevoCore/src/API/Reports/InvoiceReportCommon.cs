using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// Base of the invoice layouts (A4, A5, 40mm, modern): the paper kind the layout is made for,
    /// and Init, which hooks the invoice report helper (styles from the settings, footer, header
    /// subreport, watermark) onto the layout.
    /// </summary>
    public class InvoiceReportCommon : XtraReport, IInvoiceReport
    {
        /// <summary>
        /// Paper kind the layout is drawn for; set by each layout before its InitializeComponent.
        /// </summary>
        public ReportPaperKindEnum ReportPaperKind { get; set; }

        /// <summary>
        /// True while the layout is shown in the designer: the helper then keeps every panel and
        /// shows the margin lines, and fills no invoice data.
        /// </summary>
        public bool PrepareForDesigner { get; set; }

        /// <summary>
        /// Null settings are allowed: without invoice settings no style is applied, and without
        /// header settings the user's default header is loaded when the report prints. The footer
        /// settings are not used by the invoice layouts.
        /// </summary>
        public void Init(ReportSettings report_main, ReportSettings report_header, ReportSettings report_footer)
        {
            new InvoiceReportHelper(this, report_main as InvoiceReportSettings, report_header as HeaderReportSettings);
        }

        /// <summary>
        /// Font sizes of the settings for the paper kind of their report. The 40mm receipt prints in
        /// its own small font (InvoiceReport_40.FontSize), so its basic size is that font's and the
        /// region sizes are cleared, which makes every region keep the basic size. Other paper kinds
        /// keep the sizes they have.
        /// </summary>
        public static void SetDefaultReportSettingsFontSizes(InvoiceReportSettings settings)
        {
            if (settings?.Report?.PaperKind != ReportPaperKindEnum.Receipt40mm)
                return;

            settings.BasicFontSize = 5;
            settings.LabelFontSize = null;
            settings.BoundFontSize = null;
            settings.Style_1FontSize = null;
            settings.Style_2FontSize = null;
        }
    }
}
