using System.Drawing;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// The customer card CustomersExport writes to PDF and text: the data source holds one
    /// Individual; its name, VAT number and tax office, address, phones and e-mail.
    /// </summary>
    public class CustomerReport : XtraReport
    {
        /// <summary>
        /// Lays out the card. The arguments are the main, header and footer settings of the report
        /// layouts; the card has one plain look, so they may be null.
        /// </summary>
        public void Init(ReportSettings report_main, ReportSettings report_header, ReportSettings report_footer)
        {
            var header = new ReportHeaderBand { HeightF = 30 };
            header.Controls.Add(new XRLabel { Text = "Καρτέλα πελάτη", BoundsF = new RectangleF(0, 0, 650, 25) });
            Bands.Add(header);
            var detail = new DetailBand { HeightF = 140 };
            string[] lines = { "[FullName]", "ΑΦΜ: [AFM]", "ΔΟΥ: [TaxAuthorityText]", "Διεύθυνση: [FullAddress]", "Τηλέφωνα: [Phone1] [Phone2]", "Email: [Email]" };
            for (int i = 0; i < lines.Length; i++)
                detail.Controls.Add(new XRLabel { Text = lines[i], BoundsF = new RectangleF(0, i * 20, 650, 20) });
            Bands.Add(detail);
        }
    }
}
