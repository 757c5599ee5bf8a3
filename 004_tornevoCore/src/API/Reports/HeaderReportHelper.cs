using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;
using System.Drawing;
using System.Linq;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// Applies the user's header settings to a header layout: the basic style (font family and
    /// colours) on the report and its texts, the border of the main panel, and how the logo is
    /// placed in its picture box.
    /// </summary>
    public class HeaderReportHelper : CommonReportHelper
    {
        private HeaderReportSettings HeaderSettings { get; set; }
        private XtraReport xtrareport { get; set; }

        private static string xrpanel_main = "xrpanel_main";

        public HeaderReportHelper(XtraReport xtrareport, HeaderReportSettings headersettings)
        {
            this.HeaderSettings = headersettings;
            this.MainReportSettings = headersettings;
            this.xtrareport = xtrareport;
            PrepareStyles();
        }

        /// <summary>
        /// Without settings the layout is left as designed.
        /// </summary>
        private void PrepareStyles()
        {
            if (this.HeaderSettings == null)
                return;

            HeaderSettings.LoadChildren(true);
            ApplyStyle(xtrareport);
            xtrareport.AllControls<XRFieldEmbeddableControl>().ToList().ForEach(p => ApplyStyle(p));

            var panel = xtrareport.AllControls<XRPanel>().FirstOrDefault(p => TagContains(p.Tag, xrpanel_main));
            if (panel != null)
            {
                panel.Borders = HeaderSettings.Borders ? BorderSide.All : BorderSide.None;
                panel.BorderColor = Color.FromArgb(HeaderSettings.BasicBorderColor);
            }

            xtrareport.AllControls<XRPictureBox>().ToList().ForEach(p =>
            {
                p.ImageAlignment = HeaderSettings.LogoAlignment;
                p.Sizing = HeaderSettings.LogoSizing;
            });
        }
    }
}
