using System;
using System.Drawing;
using DevExpress.XtraReports.UI;
using tornevo.Core;

namespace DaltaVio.ReportFiles
{
    /// <summary>
    /// The frame of a printed statement: a header with the title, the customer (the report's data
    /// source, one Customer) and the period; the caller puts the grid in the detail band
    /// (ReportsHelper.AddGridAsDetailBand); page numbers at the foot.
    /// </summary>
    public class ContactReport : XtraReport
    {
        public ContactReport(ActivityEnum activity, DateTime from, DateTime to)
            : this(activity == ActivityEnum.Purchases ? Resource1.CustomersCard_Purchases : Resource1.CustomersCard, from, to)
        {
        }

        protected ContactReport(string title, DateTime from, DateTime to)
        {
            var header = new ReportHeaderBand { HeightF = 90 };
            header.Controls.Add(new XRLabel { Text = title, Font = ReportsHelper.BoldFont, BoundsF = new RectangleF(0, 0, 650, 25) });
            header.Controls.Add(new XRLabel { Text = "[FullName]", Font = ReportsHelper.BoldFont, BoundsF = new RectangleF(0, 30, 650, 20) });
            header.Controls.Add(new XRLabel { Text = Resource1.AFM + ": [AFM]", Font = ReportsHelper.RegularFont, BoundsF = new RectangleF(0, 50, 650, 20) });
            header.Controls.Add(new XRLabel { Text = $"{from:dd/MM/yyyy} - {to:dd/MM/yyyy}", Font = ReportsHelper.RegularFont, BoundsF = new RectangleF(0, 70, 650, 20) });
            Bands.Add(header);
            Bands.Add(new DetailBand { HeightF = 100 });
            var footer = new PageFooterBand { HeightF = 25 };
            footer.Controls.Add(new XRPageInfo { Font = ReportsHelper.RegularFont, BoundsF = new RectangleF(550, 0, 100, 20) });
            Bands.Add(footer);
        }
    }

    /// <summary>
    /// The printed sales or purchases book of the company (the data source holds the owner) for a
    /// period; the caller puts the pivot grid in the detail band.
    /// </summary>
    public class BookReport : ContactReport
    {
        public BookReport(ActivityEnum activity, DateTime from, DateTime to)
            : base(activity == ActivityEnum.Purchases ? Resource1.PurchasesBοοkReport : Resource1.SalesBookReport, from, to)
        {
            Landscape = true;
        }
    }
}
