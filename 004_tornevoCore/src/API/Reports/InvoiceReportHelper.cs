/*
 * Adjusts a DevExpress invoice report at run time from the invoice settings and the first invoice
 * in the report's data source. The constructor hooks the report's FillEmptySpace and BeforePrint
 * events. Setup then wires per-row BeforePrint handlers and per-page footer handlers, and
 * PrepareStyles applies colors and styles. At print time, Report_BeforePrint calls ToggleFooter to
 * drop the footer panel that does not match the main grid, loads the header subreport and fills
 * the custom fields table. It also blanks or hides captions and values and sets the watermark.
 * Controls are found mostly by matching their Tag with TagContains, and the cached Invoice is
 * shared by every handler.
 */
using DevExpress.XtraReports.UI;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// Bound to one XtraReport for its whole life, because the constructor attaches its handlers to
    /// that report's events. It inherits ApplyStyle, TagContains and MainReportSettings from
    /// CommonReportHelper.
    /// </summary>
    public class InvoiceReportHelper : CommonReportHelper
    {
        /// <summary>
        /// True only for an InvoiceReportCommon whose PrepareForDesigner flag is set. In that case
        /// ToggleFooter, the custom fields table and caption hiding are skipped, and preview margin
        /// lines are shown.
        /// </summary>
        private bool PrepareForDesigner
        {
            get
            {
                return xtrareport is InvoiceReportCommon && (xtrareport as InvoiceReportCommon).PrepareForDesigner;
            }
        }

        /// <summary>
        /// May be null when the helper is constructed. Report_BeforePrint then loads the user's
        /// default on the first print and keeps it here for later prints.
        /// </summary>
        private HeaderReportSettings HeaderSettings { get; set; }
        private InvoiceReportSettings InvoiceSettings { get; set; }
        private XtraReport xtrareport { get; set; }

        /// <summary>
        /// These fragments are matched against control tags. The two footer panel tags decide which
        /// panel ToggleFooter removes. Element_Footer later finds whichever footer panel remains.
        /// </summary>
        private static string xrpanel_footer_basic = "xrpanel_footer_basic";
        private static string xrpanel_footer_payments = "xrpanel_footer_payments";
        private static string Element_Footer = "xrpanel_footer";
        private static string Element_CustomerBalances = "customerbalances";
        private static string Element_Invoice_Value = "invoice_value";

        /// <summary>
        /// One label/value pair for the custom fields table. WholeRow and EndGroup change how
        /// PopulateTable4 places the pair and which borders it adds.
        /// </summary>
        public struct CustomFieldInfo
        {
            public string Label { get; }
            public string Value { get; }
            public bool WholeRow { get; }
            public bool EndGroup { get; }

            public CustomFieldInfo(string label, string value, bool wholeRow = false, bool endGroup = false)
            {
                Label = label;
                Value = value;
                WholeRow = wholeRow;
                EndGroup = endGroup;
            }
        }
        /// <summary>
        /// The settings are also stored as MainReportSettings on the base class. The handlers are
        /// attached before Setup and PrepareStyles run, and both of those do nothing to the layout
        /// when invoicesettings is null.
        /// </summary>
        public InvoiceReportHelper(XtraReport xtrareport, InvoiceReportSettings invoicesettings, HeaderReportSettings headersettings)
        {
            this.InvoiceSettings = invoicesettings;
            this.MainReportSettings = invoicesettings;
            this.HeaderSettings = headersettings;
            this.xtrareport = xtrareport;
            this.xtrareport.FillEmptySpace += FillEmptyTableRows;
            this.xtrareport.BeforePrint += Report_BeforePrint;
            this.Setup();
            PrepareStyles();
        }

        /// <summary>
        /// The children of the settings are loaded before any style is applied. Page info controls
        /// always get a white background, whatever the style sets.
        /// </summary>
        private void PrepareStyles()
        {
            if (this.InvoiceSettings != null)
            {
                InvoiceSettings.LoadChildren(true);
                ApplyStyle(xtrareport);
                xtrareport.AllControls<XRPageInfo>().ToList().ForEach((p) => p.BackColor = Color.White);
                // BasicBorderColor is stored as a packed ARGB integer.
                xtrareport.BorderColor = Color.FromArgb(InvoiceSettings.BasicBorderColor);

                // Every control that can embed fields is styled one by one, after the report
                // itself.
                xtrareport.AllControls<XRFieldEmbeddableControl>().ToList().ForEach(p =>
                {
                    ApplyStyle(p);
                });
            }
        }

        private InvoiceForReport _invoice = null;
        /// <summary>
        /// Lazily takes the first element of DataSource when it is a List&lt;InvoiceForReport&gt;.
        /// Only a non-null result is cached, so a missing invoice is looked up again on every
        /// access.
        /// </summary>
        private InvoiceForReport Invoice
        {
            get
            {
                if (_invoice != null)
                    return _invoice;
                _invoice = (xtrareport != null && xtrareport.DataSource is List<InvoiceForReport>) ?
                    (xtrareport.DataSource as List<InvoiceForReport>).FirstOrDefault() : null;
                return _invoice;
            }
        }

        /// <summary>
        /// Only these paper kinds can show the owner's signature image; receipts never do.
        /// </summary>
        private ReportPaperKindEnum[] ShowSignaturePhoto = new ReportPaperKindEnum[] { ReportPaperKindEnum.A4, ReportPaperKindEnum.A5 };

        /// <summary>
        /// Custom paper is treated as a receipt and split by width: a PageWidth of 150 gives
        /// Receipt40mm and 300 gives Receipt80mm. A5 and A5Rotated both map to A5, and every other
        /// paper kind maps to A4.
        /// </summary>
        private ReportPaperKindEnum PaperKind
        {
            get
            {
                if (xtrareport.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.Custom)
                    return xtrareport.PageWidth <= 160 ?
                        ReportPaperKindEnum.Receipt40mm : ReportPaperKindEnum.Receipt80mm;
                else if (xtrareport.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.A5Rotated || xtrareport.PaperKind == DevExpress.Drawing.Printing.DXPaperKind.A5)
                    return ReportPaperKindEnum.A5;
                else
                    return ReportPaperKindEnum.A4;
            }
        }

        /// <summary>
        /// The preview margin lines follow PrepareForDesigner even when InvoiceSettings is null.
        /// </summary>
        private void Setup()
        {
            xtrareport.ShowPreviewMarginLines = PrepareForDesigner;

            if (this.InvoiceSettings != null)
            {
                // All five tagged tables are required when settings are given. Their Rows[0] is
                // used without a null check, so a layout missing any of them throws here.
                var xrtables = xtrareport.AllControls<XRTable>();
                XRTable xrtable_items = xrtables.FirstOrDefault((p) => TagContains(p.Tag, "xrtable_items"));
                XRTable xrtable_header_items = xrtables.FirstOrDefault((p) => TagContains(p.Tag, "xrtable_header_items"));

                XRTable xrtable_payments = xrtables.FirstOrDefault((p) => TagContains(p.Tag, "xrtable_payments"));
                XRTable xrtable_header_payments = xrtables.FirstOrDefault((p) => TagContains(p.Tag, "xrtable_header_payments"));
                XRTable xrtable_footer_basic = xrtables.FirstOrDefault((p) => TagContains(p.Tag, "xrtable_footer_basic"));
                // Only the first row of each grid table is hooked, so TableRows_BeforePrint can
                // cancel the whole grid that does not match the invoice's main grid.
                xrtable_items.Rows[0].BeforePrint += TableRows_BeforePrint; ;
                xrtable_header_items.Rows[0].BeforePrint += TableRows_BeforePrint; ;

                xrtable_payments.Rows[0].BeforePrint += TableRows_BeforePrint; ;
                xrtable_header_payments.Rows[0].BeforePrint += TableRows_BeforePrint;
                // Every footer row is hooked so that any of them can be cancelled by the
                // row_hide_empty_* checks.
                xrtable_footer_basic.Rows.Cast<XRTableRow>().ToList().ForEach(x => x.BeforePrint += TableRows_BeforePrint);

                // When the footer prints on every page, its field-bound texts (texts containing
                // "["), pictures and barcodes are cleared on all pages but the last by
                // OnlyOnLoadPage.
                if (!InvoiceSettings.FooterOnLastPageOnly)
                {
                    // This assumes a PageFooterBand exists; footer_band is used without a null
                    // check.
                    var footer_band = xtrareport.Bands.FirstOrDefault((p) => p is PageFooterBand);
                    footer_band.AllControls<XRFieldEmbeddableControl>().Where((p) => p.Text.Contains("[")).ToList().
                        ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        }
                        );
                    footer_band.AllControls<XRPictureBox>().ToList().
                        ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        }
                        );

                    footer_band.AllControls<XRBarCode>().ToList().
                        ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        }
                        );
                }

                // Each page info control is shown only when PageInfoLocation names its position.
                // Any other value hides both.
                var TopPageInfo = xtrareport.AllControls<XRPageInfo>().FirstOrDefault((p) => TagContains(p.Tag, "xrpageinfo_top"));
                if (TopPageInfo != null)
                    TopPageInfo.Visible = InvoiceSettings.PageInfoLocation == PageInfoLocationEnum.Top;
                var BottomPageInfo = xtrareport.AllControls<XRPageInfo>().FirstOrDefault((p) => TagContains(p.Tag, "xrpageinfo_bottom"));
                if (BottomPageInfo != null)
                    BottomPageInfo.Visible = InvoiceSettings.PageInfoLocation == PageInfoLocationEnum.Bottom;
            }
        }

        /// <summary>
        /// Keeps one of the two footer panels. A PaymentMethods main grid keeps the payments panel;
        /// any other grid keeps the basic panel. The kept panel then gets its QR code, signature
        /// label, signature image and notes cell prepared.
        /// </summary>
        private void ToggleFooter()
        {
            if (PrepareForDesigner)
                return;
            if (Invoice != null)
            {
                string panel_to_remove = null;
                if (Invoice.GetInternalInvoice().VDetail.MainGrid == VoucherGrids.PaymentMethods)
                    panel_to_remove = xrpanel_footer_basic;
                else
                    panel_to_remove = xrpanel_footer_payments;

                var xrpanel_to_remove = xtrareport.AllControls<XRPanel>().FirstOrDefault((p) => TagContains(p.Tag, panel_to_remove));

                if (xrpanel_to_remove != null)
                {
                    var footerband = xtrareport.Bands.FirstOrDefault((p) => p is PageFooterBand);
                    // The Cast is deferred, so it is enumerated only after the Remove below and
                    // yields the panel that stays. It throws if the footer band holds a control
                    // that is not an XRPanel.
                    var all_panels = footerband.Controls.Cast<XRPanel>();
                    footerband.Controls.Remove(xrpanel_to_remove);

                    var xrpanel = all_panels.FirstOrDefault();
                    // The kept panel moves to the top of the band, and the band height is reset to
                    // zero.
                    xrpanel.LocationF = new PointF(0, 10);
                    footerband.HeightF = 0;
                    var barcode = xrpanel.AllControls<XRBarCode>().FirstOrDefault();

                    // Byte compaction lets the QR code hold any characters of a URL.
                    if (barcode?.Symbology is DevExpress.XtraPrinting.BarCode.QRCodeGenerator qr)
                        qr.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;

                    // The first non-null URL wins: provider URL, then the myDATA URL, then
                    // QRCodeURL. An empty or blank string is not skipped by ?? and leads to the
                    // barcode being hidden.
                    var qrurl = Invoice.GetInternalInvoice().GetProviderUrl() ?? Invoice.myDATA_QRUrl ?? Invoice.QRCodeURL;
                    if (barcode != null)
                    {
                        if (!string.IsNullOrWhiteSpace(qrurl))
                        {
                            barcode.Text = qrurl;
                            barcode.SizeF = new SizeF(100, 100);
                        }
                        else
                        {
                            barcode.Visible = false;
                        }
                    }

                    // The margin band is found by the name "BottomMargin" and is required.
                    var bottom_margin = xtrareport.AllControls<BottomMarginBand>().FirstOrDefault(x => x.Name == "BottomMargin");
                    bottom_margin.HeightF = 70;
                    // The label is found by its literal text, which holds a field placeholder. It
                    // is made multiline with markup, and its font shrinks by 1.5 points.
                    var FPA_business = xtrareport.AllControls<XRLabel>().FirstOrDefault(x => x.Text == "[Signature]");
                    if (FPA_business != null)
                    {
                        FPA_business.Multiline = true;
                        FPA_business.CanGrow = true;
                        FPA_business.WordWrap = true;
                        FPA_business.AllowMarkupText = true;

                        FPA_business.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                        UpdateFontDelta(FPA_business, -1.5f);
                    }

                    // All of these must hold: the paper is A4 or A5, and the panel has a picture
                    // box. The internal invoice must be an Invoice, and its owner must have a
                    // signature image. A manual invoice needs ShowSignatureOnManual. The invoice
                    // must be issued by the owner and be either a sales document or one with a
                    // payment methods grid.
                    if (ShowSignaturePhoto.Contains(PaperKind))
                    {
                        var pic = xrpanel.AllControls<XRPictureBox>().FirstOrDefault();
                        if (pic != null
                            && Invoice.GetInternalInvoice() is Invoice invoice
                            && Invoice.GetOwner().HasSignatureImage
                            && ((!invoice.Manual) || invoice.ShowSignatureOnManual)
                            && invoice.IssuedByOwner()
                            && (invoice.IsSales || invoice.VDetail.MainGrid == VoucherGrids.PaymentMethods))
                        {
                            pic.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;

                            int MAX_HEIGHT;
                            int MAX_WIDTH = 0;
                            if (PaperKind == ReportPaperKindEnum.A4)
                            {
                                MAX_HEIGHT = Configuration.ImageInvSignMaxHeight_A4;
                                MAX_WIDTH = Configuration.ImageInvSignMaxWidth_A4;
                            }
                            else if (PaperKind == ReportPaperKindEnum.A5)
                            {
                                MAX_HEIGHT = Configuration.ImageInvSignMaxHeight_A5;
                                MAX_WIDTH = Configuration.ImageInvSignMaxWidth_A5;
                            }
                            else
                            {
                                MAX_HEIGHT = Configuration.ImageInvSignMaxHeight_Receipt80;
                                MAX_WIDTH = Configuration.ImageInvSignMaxWidth_Receipt80;
                            }

                            // Clone hands the report its own Image object instead of the owner's.
                            var img = (Image)Invoice.GetOwner().SignatureImageOrNull.Clone();
                            // The target box comes from the image size and the paper's limits.
                            // Squeeze then fits the image into that box.
                            var maxsize = Imaging.GetMaxSizeKeepRation(img.Width, img.Height, MAX_WIDTH, MAX_HEIGHT);
                            pic.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;


                            pic.SizeF = new SizeF(maxsize.width, maxsize.height);

                            pic.ImageSource = new DevExpress.XtraPrinting.Drawing.ImageSource(img);
                        }
                    }
                    // The notes cell is found by its placeholder text and gets markup and a font
                    // 1.5 points smaller.
                    var FPA_Notes = xrpanel.AllControls<XRTableCell>().FirstOrDefault((x) => x.Text != null && TextContains(x.Text, "[Notes]"));

                    if (FPA_Notes is XRTableCell cell_FPA_Notes)
                    {
                        cell_FPA_Notes.Multiline = true;
                        cell_FPA_Notes.AllowMarkupText = true;
                        UpdateFontDelta(cell_FPA_Notes, -1.5f);
                    }

                    // Payment cells accept markup only in the basic footer panel.
                    if (TagContains(xrpanel.Tag, xrpanel_footer_basic))
                    {
                        var payment_cells = xrpanel.AllControls<XRLabel>().Where(x => TagContains(x.Tag, "payment_cells"));
                        payment_cells.ToList().ForEach(x => x.AllowMarkupText = true);
                    }
                }
            }
        }

        /// <summary>
        /// Works from the effective font, which may be inherited from a style. For example, an
        /// effective 9pt font with delta -1.5 becomes 7.5pt, keeping its name and style.
        /// </summary>
        private static void UpdateFontDelta(XRLabel el, float delta)
        {
            var cur_font = el.GetEffectiveFont();
            var new_size = cur_font.Size + delta;
            UpdateFont(el, new_size);
        }

        /// <summary>
        /// Setting Font on the control fixes the size there, overriding any inherited font.
        /// </summary>
        private static void UpdateFont(XRLabel el, float new_size)
        {
            var cur_font = el.GetEffectiveFont();
            el.Font = new Font(cur_font.Name, new_size, cur_font.Style);
        }

        /// <summary>
        /// The last page is the one with PageIndex equal to PageCount - 1. With 3 pages, page index
        /// 2 keeps its content and pages 0 and 1 are blanked. Barcodes are hidden, field texts are
        /// emptied, and pictures lose their image and are hidden.
        /// </summary>
        private void OnlyOnLoadPage(object sender, PrintOnPageEventArgs e)
        {
            if (e.PageCount - 1 == e.PageIndex)
            {
            }
            else
            {
                if (sender is XRBarCode)
                    (sender as XRBarCode).Visible = false;
                else if (sender is XRFieldEmbeddableControl)
                    (sender as XRFieldEmbeddableControl).Text = string.Empty;
                else if (sender is XRPictureBox)
                {
                    (sender as XRPictureBox).ImageSource = null;
                    (sender as XRPictureBox).Visible = false;
                }
            }
        }

        /// <summary>
        /// Rows of a grid that does not match the main grid are cancelled outright. Otherwise,
        /// specially tagged rows are cancelled when all the amounts they show are empty. Each of
        /// these checks reads the cached Invoice, so it must not be null.
        /// </summary>
        private void TableRows_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            XRTableRow row = sender as XRTableRow;
            XRTable tt = row.Parent as XRTable;
            if (!this.IsVisibleMainGrid(tt))
                e.Cancel = true;
            else
            {
                if (TagContains(row.Tag, "row_hide_empty_extravat"))
                {
                    // All three conditions must hold to hide the row: no extra tax, no nonzero
                    // FPANetAmountExtra_1, and an empty TotalQuantityByUnitMeasurement_4.
                    if (Invoice.TotalExtraTax == 0 && (!Invoice.FPANetAmountExtra_1.HasValue || Invoice.FPANetAmountExtra_1.Value == 0) && string.IsNullOrEmpty(Invoice.TotalQuantityByUnitMeasurement_4))
                        e.Cancel = true;
                }
                else if (TagContains(row.Tag, "row_hide_empty_extra_a5"))
                {
                    if (Invoice.TotalExtraTax == 0 && Invoice.TotalExtraAmount == 0
                        && (!Invoice.FPANetAmountExtra_1.HasValue || Invoice.FPANetAmountExtra_1.Value == 0) && string.IsNullOrEmpty(Invoice.PaymentMethod_4))
                        e.Cancel = true;
                }
                else if (TagContains(row.Tag, "row_hide_empty_withheld_a5"))
                {
                    // A missing FPANetAmount_3 counts as empty here, but a zero value does not.
                    if (Invoice.TotalDtaxAndDeductionsAmount == 0 && string.IsNullOrEmpty(Invoice.PaymentMethod_3) && !Invoice.FPANetAmount_3.HasValue)
                        e.Cancel = true;
                }

                // Bottom borders are removed only outside header tables, so header rows keep their
                // lines when HorizontalLines is off.
                if (!TagContains(tt.Tag, "_header_"))
                {
                    if (!InvoiceSettings.HorizontalLines)
                        foreach (XRTableCell cell in row.AllControls<XRTableCell>())
                        {
                            cell.Borders = cell.Borders & ~DevExpress.XtraPrinting.BorderSide.Bottom;
                        }
                }
            }
        }

        /// <summary>
        /// An Items main grid hides the payment tables, and a PaymentMethods grid hides the item
        /// tables. Every other table, and every table under any other grid, stays visible.
        /// </summary>
        private bool IsVisibleMainGrid(XRTable xrtable)
        {
            if (Invoice.GetInternalInvoice().MainGrid == VoucherGrids.Items && (TagContains(xrtable.Tag, "xrtable_payments") || TagContains(xrtable.Tag, "xrtable_header_payments")))
                return false;
            else if (Invoice.GetInternalInvoice().MainGrid == VoucherGrids.PaymentMethods && (TagContains(xrtable.Tag, "xrtable_items") || TagContains(xrtable.Tag, "xrtable_header_items")))
                return false;
            return true;
        }

        /// <summary>
        /// Runs on FillEmptySpace and fills the leftover space with a one-row table as tall as the
        /// band. Its cells copy the widths of the visible main grid's last row.
        /// </summary>
        protected void FillEmptyTableRows(object sender, BandEventArgs e)
        {
            if (this.InvoiceSettings == null)
                return;

            // The first table tagged as items or payments whose grid is visible is the template.
            // Without one, nothing is added.
            var xrtable = (sender as XtraReport).AllControls<XRTable>().FirstOrDefault((p) => (TagContains(p.Tag, "xrtable_items") || TagContains(p.Tag, "xrtable_payments")) && IsVisibleMainGrid(p));
            if (xrtable == null)
                return;
            XRTableCellCollection masterCells = xrtable.Rows.LastRow.Cells;

            // Create a new rows table.
            XRTable fillTable = XRTable.CreateTable(
                new RectangleF(new PointF(xrtable.LocationF.X, 0), new SizeF(xrtable.SizeF.Width,
                    e.Band.HeightF)), 1, masterCells.Count);

            // Start the editing operations.
            fillTable.BeginInit();
            // Fill the table with cells whose width and style corresponds
            // to master cells.
            foreach (XRTableRow fillRow in fillTable)
            {
                for (int i = 0; i < masterCells.Count; i++)
                {
                    fillRow.Cells[i].WidthF = masterCells[i].WidthF;

                    // With VerticalLines, each cell takes the master borders plus a bottom line.
                    // Otherwise, with HorizontalLines off, only a top line is drawn. Otherwise the
                    // cells keep the borders CreateTable gave them.
                    if (this.InvoiceSettings.VerticalLines)
                        fillRow.Cells[i].Borders = masterCells[i].Borders | DevExpress.XtraPrinting.BorderSide.Bottom;
                    else if (!this.InvoiceSettings.HorizontalLines)
                        fillRow.Cells[i].Borders = DevExpress.XtraPrinting.BorderSide.Top;
                }
            }

            fillTable.EndInit();
            // Style is applied after EndInit so the new table matches the report's styling.
            ApplyStyle(fillTable);
            e.Band.Controls.Add(fillTable);
        }

        /// <summary>
        /// Defaults to Greek and switches to the first invoice's language when the data source has
        /// one. That language drives the header subreport, the custom fields and the watermark
        /// translations.
        /// </summary>
        protected void Report_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var language = CultureNamesEnum.el;

            // ToggleFooter runs first, so the later xrpanel_footer lookup finds the panel that was
            // kept.
            ToggleFooter();


            // The header subreport is found by name. It is required once a header report loads,
            // because ReportSource is then set on it.
            var xrsubreport = (sender as XtraReport).AllControls<XRSubreport>().FirstOrDefault(p => p.Name == "xrsubreport_header");

            InvoiceDatasource invoiceDatasource = (sender as XtraReport).DataSource as InvoiceDatasource;

            if (invoiceDatasource != null && invoiceDatasource.Count > 0)
            {
                var invoice = invoiceDatasource.FirstOrDefault();

                language = invoice.Language;

                if (HeaderSettings == null)
                {
                    if (HeaderSettings == null)
                    {
                        HeaderSettings = HeaderReportSettings.GetUsersDefault(false);
                        HeaderSettings.Report = ReportsApi.reportStorage.GetSelectedReport(ReportTypeEnum.Header);
                    }
                }
                CustomerForHeaderReport customer = null;

                var owner = invoice.GetOwner(language);
                bool isOtherCountry = owner.CountryCode == invoice.CustomerCountryCode;
                customer = new CustomerForHeaderReport(owner, isOtherCountry, language);

                // PaperKind is copied only when the header report's PaperKind is a non-null
                // ReportPaperKindEnum.
                if (HeaderSettings?.Report?.PaperKind is ReportPaperKindEnum)
                    customer.PaperKind = HeaderSettings.Report.PaperKind;

                var result_subreport = ReportsApi.LoadReport(HeaderSettings,
                    language, new HeaderDatasource(new CustomerForHeaderReport[] { customer }), null);

                // If loading does not finish, the subreport keeps its current source.
                if (result_subreport.Finished)
                {
                    xrsubreport.ReportSource = result_subreport.Object;
                }
            }
            // BeforePrint is synchronous, so the async custom field setup, which may await B2G
            // publish details, is run to completion here.
            AsyncHelper.BlockUntilCompletion(async () => await SetupCustomFieldsTable2(language));

            var xrpanel_footer = xtrareport.AllControls<XRPanel>().FirstOrDefault(p => TagContains(p.Tag, Element_Footer));
            // A ReportFooterBand prints once at the end of the report. Moving the panel there from
            // the page footer makes it appear only on the last page.
            if (InvoiceSettings != null && InvoiceSettings.FooterOnLastPageOnly)
            {
                var FooterPage = xtrareport.Bands.FirstOrDefault(p => p is ReportFooterBand);
                var footer = xtrareport.Bands.FirstOrDefault(p => p is PageFooterBand);

                if (footer != null && FooterPage != null && xrpanel_footer != null)
                {
                    footer.Controls.Remove(xrpanel_footer);
                    FooterPage.Controls.Add(xrpanel_footer);
                }
            }

            // Balance controls are emptied when there is no invoice, when the invoice hides
            // balances, or when the settings turn them off.
            if (Invoice == null || !Invoice.ShowBalances || (InvoiceSettings != null && !InvoiceSettings.ShowCustomerBalances))
            {
                var xrcontrols_remove_balances = xtrareport.AllControls<XRControl>()
                    .Where(p => TagContains(p.Tag, Element_CustomerBalances));
                foreach (var xrcontrol in xrcontrols_remove_balances)
                {
                    xrcontrol.Text = string.Empty;
                }
            }

            if (!PrepareForDesigner && Invoice != null)
            {
                // The customer's identity number caption and value are hidden unless the invoice
                // asks to show them.
                var labels_to_remove = new List<string>();
                if (!this.Invoice.ShowAMKALabel)
                    labels_to_remove.AddRange(new string[] { "[CustomerAMKA]", "ΑΜΚΑ:", "S.S.N.:" });

                // Maps each field placeholder to its caption texts in both languages. Keys with a
                // leading space are separate entries from those without, so both spellings of a
                // placeholder get their own captions. GetOtherLabelsToHideIfEmpty picks from this
                // map using the invoice.
                Dictionary<string, string[]> hideIfNone = new Dictionary<string, string[]>()
                {
                    { "[CustomerTaxaName]", new string [] {"Δ.Ο.Υ.:","T.O.:" } },
                    { "[CustomerPhones]", new string [] {"ΤΗΛΕΦΩΝΟ:","TELEPHONE:" } },
                    { " [CustomerTaxaName]", new string [] {"ΔΟΥ:","ΤΟ:" } },
                    { " [CustomerPhones]", new string [] {"ΤΗΛ.:","TEL.:" } },
                };
                labels_to_remove.AddRange(GetOtherLabelsToHideIfEmpty(hideIfNone, Invoice));
                HideTextInControls(xtrareport, labels_to_remove.ToArray(), false);
            }

            var invoice_for_report = Invoice?.GetInternalInvoice();
            if (invoice_for_report != null)
            {
                // When values are not available, amount and balance controls are emptied, and
                // their bindings are cleared so data binding cannot fill them again.
                if (invoice_for_report.VDetail.AllowEmptyValues == AllowEmptyValuesEnum.ValuesNotAvailable)
                {
                    var xrcontrols = xtrareport.AllControls<XRControl>()
                        .Where(p => TagContains(p.Tag, Element_Invoice_Value) || TagContains(p.Tag, Element_CustomerBalances));
                    foreach (var xrcontrol in xrcontrols)
                    {
                        xrcontrol.Text = string.Empty;
                        xrcontrol.DataBindings.Clear();
                    }
                }
            }

            // The caption of the invi_dtax cell is replaced only when the customer's total after
            // withholding is positive and differs from TotalAfterDTax.
            if (this.Invoice != null && invoice_for_report != null && invoice_for_report.TotalAfterDTaxForCustomer > 0 && invoice_for_report.TotalAfterDTaxForCustomer != invoice_for_report.TotalAfterDTax)
            {
                var total_cell_dtax = xrpanel_footer.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "invi_dtax");
                if (total_cell_dtax != null)
                {

                    total_cell_dtax.Text = "ΠΛΗΡΩΤΕΟ ΠΟΣΟ";
                }
            }

            if (this.Invoice != null && invoice_for_report != null && invoice_for_report.VATCountry_OtherThanOwners)
            {
                // The ISO code is put in parentheses, for example "(DE)", and inserted into the
                // translated tax captions.
                var vatcountry = $"({invoice_for_report.VATCountry.ISO3166_2})";
                var total_cell = xrpanel_footer.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "total_tax");
                if (total_cell != null)
                    total_cell.Text = String.Format(Translations.Resource(language, "InvoiceReport_TotalNetTaxWithCountry"), vatcountry);
                var col_total_cell = xtrareport.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "colinvt_tax");
                if (col_total_cell != null)
                    col_total_cell.Text = String.Format(Translations.Resource(language, "InvoiceReport_InvoiceTaxWithCountry"), vatcountry);
            }


            if (this.Invoice != null)
            {

                // With a zero withholding percentage, footer controls tagged onlywithdtax are
                // emptied.
                if (this.Invoice.DtaxPerc == 0 && xrpanel_footer != null)
                {
                    xrpanel_footer.AllControls<XRFieldEmbeddableControl>().Where(p => TagContains(p.Tag, "onlywithdtax")).ToList().
                        ForEach(p => p.Text = string.Empty);
                }
            }
            // With a payment methods main grid, the footer's payment and total quantity cells are
            // emptied.
            if (invoice_for_report != null && invoice_for_report.VDetail.MainGrid == VoucherGrids.PaymentMethods)
            {
                xrpanel_footer.AllControls<XRFieldEmbeddableControl>().Where(p => TagContains(p.Tag, "payment_cells") || TagContains(p.Tag, "total_quantity_cells")).ToList().
                ForEach(p => p.Text = string.Empty);
            }

            // The watermark is chosen by priority: deviation type, then voucher type 656, then
            // manual, then not final. A non-final invoice gets the proforma text when it is
            // primary, machine signed and its voucher detail includes quantities; otherwise it
            // gets the draft text. Only an Invoice can produce a status text.
            if (this.Invoice != null && invoice_for_report != null && this.InvoiceSettings != null && !this.InvoiceSettings.HideWaterMark)
            {
                string watermark_str = null;
                var paperkind = this.PaperKind;
                if (invoice_for_report is Invoice invoice4)
                {
                    if (invoice4.DeviationType != default)
                    {
                        var transtatuscode = TranslateUtils.TranslateEnum<TransmittedByRecipient>(MyDataListTypesEnum.DocumentDeviationType.ToString(), invoice4.DeviationType, language.ToString()); //translated
                        watermark_str = transtatuscode.ToUpper2();
                    }
                    else if (invoice4.VoucherType == 656)
                    {
                        var new_text_handwritten = TranslateUtils.TranslateEnum<RelationInvoiceEnum>(RelationInvoiceEnum.TIMALS_Aplopoiimeno, language.ToString());
                        // A line break follows each slash so the long translated text wraps on the
                        // watermark.
                        watermark_str = new_text_handwritten.ToUpper2().Replace("/", "/" + CommonAPI.NEWLINE);
                    }
                    else if (invoice4.Manual)
                    {
                        watermark_str = Translations.Resource(language, "invi_code_manual").ToUpper2();
                    }
                    else if (!invoice4.IsFinal)
                    {
                        string draft_str = string.Empty;
                        if (invoice4.IsPrimary && invoice4.MachineSign && PersistentData.ObjectLists.GetVoucherDetail(invoice4.VoucherType).IncludesQuantities)
                            draft_str = Translations.Resource(language, "ProtimologioWatermark");
                        else
                            draft_str = Translations.Resource(language, "Draft");
                        watermark_str = draft_str.ToUpper2().ToUpper2();
                    }

                    if (invoice4.IsTesting() == true || Configuration.APIClientTestingEndpoint)
                    {
                        // The testing line is added under the status text (an empty status is
                        // dropped), one line apart.
                        watermark_str = new[] { watermark_str, "www.testing.oxy.gr 4.2.26" }.ToTextLines(true, num_of_lines_between: 1);
                    }
                }
                // No text leaves an empty watermark, so a watermark from an earlier print does not
                // carry over.
                if (watermark_str == null)
                    xtrareport.Watermark.Text = "";
                else
                {
                    var watermark_obj = InvoiceReportHelper.CreateTextWatermark(watermark_str, paperkind);
                    xtrareport.Watermark.CopyFrom(watermark_obj);
                }
            }
        }



        /// <summary>
        /// Builds the list in a fixed order: dispatch date, VAT exemption categories, B2G details,
        /// then the invoice's non-empty custom fields. The list is placed with two fields per row
        /// in Row mode. Nothing happens when no control is tagged xrtable_cf.
        /// </summary>
        private async Task SetupCustomFieldsTable2(CultureNamesEnum language)
        {
            if (PrepareForDesigner)
                return;

            var cf_table = xtrareport.AllControls<XRTable>().FirstOrDefault(p => TagContains(p.Tag, "xrtable_cf"));
            if (cf_table is XRTable)
            {
                int fieldsperrow = 2;
                int maxrows = 5;

                Invoice invoice = this.Invoice.GetInternalInvoice();
                var listcf = new List<CustomFieldInfo>();
                if (invoice.DispatchDate is DateTime dispatchDate)
                {
                    listcf.Add(new CustomFieldInfo("ΗΜ/ΝΙΑ ΔΙΑΚΙΝΗΣΗΣ", dispatchDate.ToDefaultString("dd/MM/yyyy")));
                }

                // Exemption categories are listed only when the VAT country is the owner's. Each
                // distinct category goes on its own line of one whole-row field.
                if (invoice.Items != null && !invoice.VATCountry_OtherThanOwners)
                {
                    var all_vatexemption = invoice.Items.Where(x => x.VatExemptionCategoryMyData is not null).Select(x => x.VatExemptionCategoryMyData).Distinct();
                    if (all_vatexemption.Any())
                        listcf.Add(new CustomFieldInfo(Translations.Resource(language, "InvoiceDocReportSalesinvoicerowtype_vatExemptionCategory"), string.Join("\n", all_vatexemption.Select(x => x.S(language.ToString()) ?? "")), true));
                }

                // B2G details are added only when the actual provider has B2G enabled and the
                // invoice validates. The three contract and budget fields are added even when
                // empty, as empty strings.
                if (invoice.GetActualProvider()?.B2GEnabled == true
                    && invoice.IsValidForB2G(null).Finished)
                {
                    var res_b2g = await ORM.Model.Parochos.InvoiceConverter.SetPublishDetails(invoice);
                    if (res_b2g.Finished && res_b2g.Object2 is ORM.Model.External.AAHTRecord ahht)
                    {
                        listcf.Add(new CustomFieldInfo("ΑΝΑΘΕΤΟΥΣΑ ΑΡΧΗ", ahht.Description, true));
                    }

                    var aaht_authcode = invoice.B2G_ContractIdentifier;
                    var budget_id = invoice.B2G_BudgetIdentifier;
                    // The budget type is looked up in BudgetTypeMap only when it has a value.
                    var budget_type = invoice.B2G_BudgetType.HasValue ? ORM.Model.Invoice.BudgetTypeMap[invoice.B2G_BudgetType] : null;
                    listcf.Add(new CustomFieldInfo("ΑΔΑΜ ΣΥΜΒΑΣΗΣ", aaht_authcode ?? ""));
                    listcf.Add(new CustomFieldInfo("ΑΝΑΓΝ. ΣΥΜΒΑΣΗΣ (ΑΔΑ)", budget_id ?? ""));
                    listcf.Add(new CustomFieldInfo("ΤΥΠΟΣ ΠΡΟΫΠΟΛ.", budget_type ?? "", true));
                }

                var non_empty_cf = invoice.GetNonEmptyCustomFieldValues("invoices");
                if (non_empty_cf.Any())
                    listcf.AddRange(non_empty_cf.Select(x => new CustomFieldInfo(x.Item1, x.Item2)));

                PopulateTable4(cf_table, listcf, fieldsperrow, maxrows, PopulateMode.Row);
            }
        }

        /// <summary>
        /// In Row mode each field fills a label cell and a value cell left to right. The next row
        /// starts once fieldsperrow * 2 cells are used, and filling stops when the table runs out
        /// of rows or cells; maxrows is not used. For example, with fieldsperrow 2 and four cells
        /// per row, a WholeRow field first fills cells 0 and 1, hides cells 2 and 3, and sends the
        /// next field to row 1.
        /// </summary>
        public void PopulateTable4(XRTable cfTable, List<CustomFieldInfo> listcf, int fieldsperrow, int maxrows, PopulateMode mode)
        {
            bool remove_borders = true;
            int rowIndex = 0;
            int cellIndex = 0;

            foreach (var fieldsInfo in listcf)
            {
                if (mode == PopulateMode.Row)
                {
                    if (cfTable.Rows.Count <= rowIndex || cfTable.Rows[rowIndex].Cells.Count <= cellIndex) break;
                    remove_borders = false;
                    XRTableCell labelCell = cfTable.Rows[rowIndex].Cells[cellIndex];
                    labelCell.Text = fieldsInfo.Label + ":";
                    ApplyStyle(labelCell, ReportRegions.Labels);
                    cellIndex++;

                    XRTableCell valueCell = cfTable.Rows[rowIndex].Cells[cellIndex];
                    valueCell.Text = fieldsInfo.Value ?? String.Empty;
                    ApplyStyle(valueCell, ReportRegions.BoundFields);
                    cellIndex++;


                    if (fieldsInfo.WholeRow)
                    {
                        // Hidden cells give their width to the visible ones in the row, so a
                        // whole-row value spans the table.
                        cfTable.ProcessHiddenCellMode = ProcessHiddenCellMode.ResizeCellsEqually;
                        XRTableRow currentRow = cfTable.Rows[rowIndex];
                        currentRow.Cells[cellIndex - 1].Borders |= DevExpress.XtraPrinting.BorderSide.Right;
                        while (cellIndex < currentRow.Cells.Count)
                        {
                            currentRow.Cells[cellIndex].Visible = false;
                            cellIndex++;
                        }
                    }

                    if (fieldsInfo.EndGroup)
                    {
                        XRTableRow currentRow = cfTable.Rows[rowIndex];
                        // The bottom border goes on the last filled cell of the row.
                        if (cellIndex > 1)
                        {
                            currentRow.Cells[cellIndex - 1].Borders |= DevExpress.XtraPrinting.BorderSide.Bottom;
                        }
                    }

                    if (cellIndex == fieldsperrow * 2)
                    {
                        rowIndex++;
                        cellIndex = 0;
                    }
                }
                else if (mode == PopulateMode.Column)
                {
                    // In Column mode the fields run down a label/value column pair for maxrows
                    // rows, then move to the next pair. Cells are added when a row is too short. A
                    // WholeRow field moves straight to the next pair.
                    if (cfTable.Rows.Count <= rowIndex) break;
                    while (cfTable.Rows[rowIndex].Cells.Count <= cellIndex + 1) cfTable.Rows[rowIndex].Cells.Add(new XRTableCell());
                    remove_borders = false;
                    XRTableCell labelCell = cfTable.Rows[rowIndex].Cells[cellIndex];
                    labelCell.Text = fieldsInfo.Label + ":";
                    ApplyStyle(labelCell, ReportRegions.Labels);

                    XRTableCell valueCell = cfTable.Rows[rowIndex].Cells[cellIndex + 1];
                    valueCell.Text = fieldsInfo.Value ?? String.Empty;
                    ApplyStyle(valueCell, ReportRegions.BoundFields);

                    if (fieldsInfo.EndGroup)
                    {
                        // EndGroup draws a right border on this value column in every row that has
                        // it, closing the group.
                        foreach (var row in cfTable.Rows.Cast<XRTableRow>())
                        {
                            if (row.Cells.Count > cellIndex + 1)
                            {
                                row.Cells[cellIndex + 1].Borders |= DevExpress.XtraPrinting.BorderSide.Right;
                            }
                        }
                    }

                    if (fieldsInfo.WholeRow)
                    {
                        cellIndex += 2;
                        rowIndex = 0;
                    }
                    else
                    {
                        rowIndex++;
                        if (rowIndex == maxrows)
                        {
                            rowIndex = 0;
                            cellIndex += 2;
                        }
                    }
                }
            }

            // With no field placed, for example an empty list or a table without rows, all borders
            // are removed so the empty table prints no lines.
            if (remove_borders)
            {
                foreach (var row in cfTable.Rows.Cast<XRTableRow>())
                {
                    foreach (var cell in row.Cells.Cast<XRTableCell>()) cell.Borders = DevExpress.XtraPrinting.BorderSide.None;
                }
            }
        }



        /// <summary>
        /// Draws the text diagonally in front of the page content, partly transparent. The base
        /// font size is 55 for A4, 45 for A5, 30 for 80mm receipts and 20 for 40mm receipts. Text
        /// longer than 40 characters loses 25 points, and text longer than 25 characters loses 20.
        /// For example, a 50-character text on A4 gets 30 points.
        /// </summary>
        private static DevExpress.XtraPrinting.Drawing.Watermark CreateTextWatermark(string text, ReportPaperKindEnum paperkind)
        {
            DevExpress.XtraPrinting.Drawing.Watermark watermark = new()
            {
                Text = text,
                TextDirection = DevExpress.XtraPrinting.Drawing.DirectionMode.ForwardDiagonal
            };
            float fontSize = 55;

            if (paperkind == ReportPaperKindEnum.A5)
                fontSize -= 10;
            else if (paperkind == ReportPaperKindEnum.Receipt80mm)
                fontSize = 30;
            else if (paperkind == ReportPaperKindEnum.Receipt40mm)
                fontSize = 20;

            if (text.Length > 40)
                fontSize -= 25;
            else if (text.Length > 25)
                fontSize -= 20;

            // Only the size changes; the default font name of the watermark is kept.
            watermark.Font = new DevExpress.Drawing.DXFont(watermark.Font.Name, fontSize);
            watermark.ForeColor = Color.DodgerBlue;
            watermark.TextTransparency = 150;
            watermark.ShowBehind = false;
            return watermark;
        }




    }



}
