/*
 * Prepares a DevExpress invoice report before it prints. Data comes from the report's data source,
 * and settings come from the invoice and header settings objects. The constructor hooks the
 * report's FillEmptySpace and BeforePrint events, wires BeforePrint handlers on tagged table rows,
 * and applies styles. At print time, Report_BeforePrint does most of the work: it picks one footer
 * panel, loads the header subreport, fills the custom-fields table, blanks or hides values and
 * labels the invoice does not need, and sets a watermark. The helper shares one cached invoice and
 * one report instance across all these handlers.
 */
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.myDATA;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Data;
using System.ComponentModel;
using System.Drawing.Printing;

namespace tornevo.Core
{
    namespace API.Reports
    {


        public class InvoiceReportHelper : CommonReportHelper
        {
            /// <summary>
            /// Paper kinds on which the owner's signature image may be put in the footer; Receipt80
            /// is left out, so receipts never get the image.
            /// </summary>
            private ReportPaperKindEnum[] ShowSignaturePhoto = new[] { ReportPaperKindEnum.A4, ReportPaperKindEnum.A5 };

            /// <summary>
            /// True only when the report is an InvoiceReportCommon whose PrepareForDesigner flag is
            /// set; ToggleFooter and SetupCustomFieldsTable return early in that case, and preview
            /// margin lines are shown.
            /// </summary>
            private bool PrepareForDesigner { get { return xtrareport is InvoiceReportCommon && (xtrareport as InvoiceReportCommon).PrepareForDesigner; } }

            /// <summary>
            /// May be null when passed in; Report_BeforePrint then loads the user's default header
            /// settings into it.
            /// </summary>
            private HeaderReportSettings HeaderSettings { get; set; }
            private InvoiceReportSettings InvoiceSettings { get; set; }
            private XtraReport xtrareport { get; set; }

            /// <summary>
            /// Backing field for Invoice; it holds the first data source row once that has been
            /// found.
            /// </summary>
            InvoiceForReport _invoice = null;

            InvoiceForReport Invoice
            {
                get
                {
                    // Lazy cache: the first non-null result is kept, but while the data source
                    // yields nothing, every access looks again.
                    if (_invoice != null) return _invoice;

                    // Only a data source of type List<InvoiceForReport> is read, and only its
                    // first element, so a multi-invoice list still prints the first invoice's
                    // values here.
                    _invoice = xtrareport != null && xtrareport.DataSource is List<InvoiceForReport> ? (xtrareport.DataSource as List<InvoiceForReport>).FirstOrDefault() : null;

                    return _invoice;
                }
            }
            /// <summary>
            /// Maps the printer paper kind to the report's own enum. For example, PaperKind.Custom
            /// gives Receipt80, A5 and A5Rotated give A5, and anything else, such as Letter, falls
            /// back to A4.
            /// </summary>
            ReportPaperKindEnum PaperKind
            {
                get
                {
                    if (xtrareport.PaperKind == System.Drawing.Printing.PaperKind.Custom)
                        return ReportPaperKindEnum.Receipt80;

                    if (xtrareport.PaperKind == System.Drawing.Printing.PaperKind.A5Rotated || xtrareport.PaperKind == System.Drawing.Printing.PaperKind.A5)
                        return ReportPaperKindEnum.A5;

                    return ReportPaperKindEnum.A4;
                }
            }


            /// <summary>
            /// Settings may be null. In that case Setup and PrepareStyles skip their table and
            /// style work, and FillEmptyTableRows does nothing.
            /// </summary>
            public InvoiceReportHelper(XtraReport xtrareport, InvoiceReportSettings invoicesettings, HeaderReportSettings headersettings)
                : base()
            {
                InvoiceSettings = invoicesettings;
                // The same settings object is also stored in the base class's MainReportSettings,
                // which ApplyStyle presumably uses for styling.
                MainReportSettings = invoicesettings;

                HeaderSettings = headersettings;
                this.xtrareport = xtrareport;

                // FillEmptySpace lets the helper draw a blank bordered table in the space left
                // below the item rows.
                xtrareport.FillEmptySpace += new DevExpress.XtraReports.UI.BandEventHandler(FillEmptyTableRows);
                xtrareport.BeforePrint += Report_BeforePrint;

                // Setup must run before styling, and both run at construction time, before any
                // data is bound; everything that depends on the invoice waits for
                // Report_BeforePrint.
                Setup();

                PrepareStyles();
            }

            /// <summary>
            /// Applies the style settings to the whole report and then to every text-bearing
            /// control, after loading the settings' child objects those styles are read from.
            /// </summary>
            private void PrepareStyles()
            {
                if (InvoiceSettings != null)
                {
                    InvoiceSettings.LoadChildren();

                    ApplyStyle(xtrareport);

                    // Page number controls get a solid white background whatever the style applied
                    // above sets.
                    xtrareport.AllControls<XRPageInfo>().ToList().ForEach(p => p.BackColor = Color.White);

                    // BasicBorderColor is stored as an ARGB integer and converted here to the
                    // report's default border color.
                    xtrareport.BorderColor = Color.FromArgb(InvoiceSettings.BasicBorderColor);
                    var items = xtrareport.AllControls<XRTable>().Where(p => TagContains(p.Tag, "xrtable_items") || TagContains(p.Tag, "xrtable_payments"));

                    xtrareport.AllControls<XRFieldEmbeddableControl>().ToList().ForEach(p =>
                    {
                        ApplyStyle(p);
                    });
                }
            }

            /// <summary>
            /// Subscribes row-level print handlers on the tagged tables and arranges which footer
            /// controls print only on the last page and where the page number shows.
            /// </summary>
            private void Setup()
            {
                xtrareport.ShowPreviewMarginLines = PrepareForDesigner;

                if (InvoiceSettings != null)
                {
                    var tables = xtrareport.AllControls<XRTable>();
                    // When settings are present, the report must contain tables tagged
                    // xrtable_items, xrtable_header_items, xrtable_payments,
                    // xrtable_header_payments and xrtable_footer_basic, because their rows are
                    // dereferenced below without null checks.
                    var table_items = tables.FirstOrDefault(p => TagContains(p.Tag, "xrtable_items"));
                    var table_header_items = tables.FirstOrDefault(p => TagContains(p.Tag, "xrtable_header_items"));
                    var table_payments = tables.FirstOrDefault(p => TagContains(p.Tag, "xrtable_payments"));
                    var table_header_payments = tables.FirstOrDefault(p => TagContains(p.Tag, "xrtable_header_payments"));
                    var table_footer_basic = tables.FirstOrDefault(p => TagContains(p.Tag, "xrtable_footer_basic"));


                    // Only the first row of each item, payment and header table gets the handler,
                    // while every footer row does; TableRows_BeforePrint then decides per row
                    // whether it prints.
                    table_items.Rows[0].BeforePrint += TableRows_BeforePrint;
                    table_header_items.Rows[0].BeforePrint += TableRows_BeforePrint;
                    table_payments.Rows[0].BeforePrint += TableRows_BeforePrint;
                    table_header_payments.Rows[0].BeforePrint += TableRows_BeforePrint;

                    table_footer_basic.Rows.Cast<XRTableRow>().ToList().ForEach(x => x.BeforePrint += TableRows_BeforePrint);

                    // When the footer stays in the page footer band on every page, bracketed
                    // (data-bound) text, pictures and barcodes there are wired to OnlyOnLoadPage
                    // so they show only on the last page.
                    if (!InvoiceSettings.FooterOnLastPageOnly)
                    {
                        var pageFooter = xtrareport.Bands.FirstOrDefault(p => p is PageFooterBand);
                        // Only controls whose text contains "[" are treated as bound fields; fixed
                        // captions keep printing on every page.
                        pageFooter.AllControls<XRFieldEmbeddableControl>().Where(p => p.Text.Contains("[")).ToList().ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        });

                        pageFooter.AllControls<XRPictureBox>().ToList().ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        });

                        pageFooter.AllControls<XRBarCode>().ToList().ForEach(p =>
                        {
                            p.PrintOnPage += OnlyOnLoadPage;
                        });
                    }

                    // Page info controls are optional; only the one matching PageInfoLocation
                    // stays visible, so Top hides the bottom one and vice versa.
                    XRPageInfo pageinfo_top = xtrareport.AllControls<XRPageInfo>().FirstOrDefault(p => TagContains(p.Tag, "xrpageinfo_top"));

                    if (pageinfo_top != null)
                        pageinfo_top.Visible = InvoiceSettings.PageInfoLocation == PageInfoLocationEnum.Top;

                    XRPageInfo pageinfo_bottom = xtrareport.AllControls<XRPageInfo>().FirstOrDefault(p => TagContains(p.Tag, "xrpageinfo_bottom"));

                    if (pageinfo_bottom != null)
                        pageinfo_bottom.Visible = InvoiceSettings.PageInfoLocation == PageInfoLocationEnum.Bottom;
                }
            }

            /// <summary>
            /// Keeps one of two footer panels in the page footer band, based on the invoice's main
            /// grid, and then fills the signature image, QR code and signature label in the
            /// remaining footer content.
            /// </summary>
            private void ToggleFooter()
            {
                if (PrepareForDesigner) return;

                if (Invoice != null)
                {
                    string panel_to_remove = null;

                    // An Items grid drops the basic footer panel and keeps the payments footer;
                    // any other grid drops the payments footer.
                    if (Invoice.GetInternalInvoice().VDetail.MainGrid == VoucherGrids.Items)
                    {
                        panel_to_remove = "xrpanel_footer_basic";
                    }
                    else
                    {
                        panel_to_remove = "xrpanel_footer_payments";
                    }


                    var xrpanel_footer = xtrareport.AllControls<XRPanel>().FirstOrDefault(p => TagContains(p.Tag, panel_to_remove));


                    if (xrpanel_footer != null)
                    {
                        var pageFooter = xtrareport.Bands.FirstOrDefault(p => p is PageFooterBand);

                        // After removal, the first control left in the page footer band is taken
                        // as the content panel; every remaining control must be an XRPanel for the
                        // Cast to succeed.
                        pageFooter.Controls.Remove(xrpanel_footer);

                        XRPanel xrpanel_footer_content = pageFooter.Controls.Cast<XRPanel>().First();


                        // The kept panel is moved to a fixed 10-unit offset from the band top, and
                        // the band height is set to 0.
                        xrpanel_footer_content.LocationF = new PointF(0, 10);

                        pageFooter.HeightF = 0;


                        if (ShowSignaturePhoto.Contains(PaperKind))
                        {

                            XRPictureBox xrpb = xrpanel_footer_content.AllControls<XRPictureBox>().FirstOrDefault();

                            // The signature image is only used when the owner (read as a Customer)
                            // has one, the invoice is not manual, is issued by the owner, and is
                            // either a sales invoice or an Items-grid voucher.
                            if (xrpb != null &&
                                (Invoice.GetOwner(CultureNamesEnum.el, false) as Customer).HasSignatureImage &&
                                !Invoice.GetInternalInvoice().Manual &&
                                Invoice.GetInternalInvoice().IssuedByOwner() &&
                                (Invoice.GetInternalInvoice().IsSales || Invoice.GetInternalInvoice().VDetail.MainGrid == VoucherGrids.Items)
                               )
                            {
                                xrpb.ImageAlignment = ImageAlignment.MiddleCenter;

                                int maxHeight;
                                int maxWidth = 0;

                                // Size limits come from configuration per paper kind. The
                                // Receipt80 branch only matters if ShowSignaturePhoto ever
                                // includes it.
                                if (PaperKind == ReportPaperKindEnum.A4)
                                {
                                    maxHeight = Configuration.ImageInvSignMaxHeight_A4;
                                    maxWidth = Configuration.ImageInvSignMaxWidth_A4;
                                }
                                else if (PaperKind == ReportPaperKindEnum.A5)
                                {
                                    maxHeight = Configuration.ImageInvSignMaxHeight_A5;
                                    maxWidth = Configuration.ImageInvSignMaxWidth_A5;
                                }
                                else
                                {
                                    maxHeight = Configuration.ImageInvSignMaxHeight_Receipt80;
                                    maxWidth = Configuration.ImageInvSignMaxWidth_Receipt80;
                                }

                                // A clone of the stored signature image goes to the picture box,
                                // so the report holds its own Image instance.
                                var image = (Image)(Invoice.GetOwner(CultureNamesEnum.el, false) as Customer).SignatureImageOrNull.Clone();

                                // The box is resized to the size this returns for the image within
                                // the limits, and Squeeze mode then fits the image into that box.
                                var newsize = Imaging.GetMaxSizeKeepRation(image.Width, image.Height, maxWidth, maxHeight);

                                // resize from (w x h) to (new w x new h)
                                xrpb.Sizing = ImageSizeMode.Squeeze;
                                xrpb.SizeF = new SizeF(newsize.width, newsize.height);
                                xrpb.Image = image;
                            }
                        }

                        XRBarCode xrbc = xrpanel_footer_content.AllControls<XRBarCode>().FirstOrDefault();


                        // The myDATA QR URL wins when it is not null; otherwise the invoice's own
                        // QR URL is used. If both are blank or whitespace, the barcode is hidden.
                        var qrcodeurl = Invoice.myDATA_QRUrl ?? Invoice.QRCodeURL;

                        if (xrbc != null)
                        {
                            if (!String.IsNullOrWhiteSpace(qrcodeurl))
                            {
                                xrbc.Text = qrcodeurl;
                                // A found QR code is forced to a fixed 100 x 100 size whatever its
                                // designed size.
                                xrbc.SizeF = new SizeF(100, 100);
                            }
                            else
                                xrbc.Visible = false;
                        }


                        // Only a label whose text is exactly "[Signature]" is matched; it is set
                        // to wrap, grow and accept markup, so a multi-line value stays centred.
                        var lbls = xtrareport.AllControls<XRLabel>().FirstOrDefault(x => x.Text == "[Signature]");
                        if (lbls != null)
                        {
                            lbls.Multiline = true;
                            lbls.CanGrow = true;
                            lbls.WordWrap = true;
                            lbls.AllowMarkupText = true;
                            lbls.TextAlignment = TextAlignment.MiddleCenter;
                        }
                    }

                }


            }

            /// <summary>
            /// PrintOnPage handler for footer controls. On the last page (PageIndex equal to
            /// PageCount - 1) it changes nothing. For example, with 3 pages, only index 2 keeps its
            /// content.
            /// </summary>
            private void OnlyOnLoadPage(object sender, PrintOnPageEventArgs e)
            {
                if (e.PageCount - 1 == e.PageIndex)
                {

                }
                else
                {
                    // Barcodes are hidden, text controls are blanked, and pictures lose their
                    // image and are hidden. Barcodes are checked first, and anything else is left
                    // as is.
                    if (sender is XRBarCode)
                    {
                        (sender as XRBarCode).Visible = false;
                    }

                    //Default display to empty if not on the last page
                    else if (sender is XRFieldEmbeddableControl)
                        (sender as XRFieldEmbeddableControl).Text = string.Empty;
                    else if (sender is XRPictureBox)
                    {
                        (sender as XRPictureBox).Image = null;
                        (sender as XRPictureBox).Visible = false;
                    }

                }
            }

            /// <summary>
            /// Per-row print filter. It drops rows of tables that IsVisibleMainGrid rejects, drops
            /// optional total rows whose amounts are all empty, and strips bottom borders when
            /// horizontal lines are off.
            /// </summary>
            private void TableRows_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
            {

                var row = (sender as XRTableRow);
                var xrTable = (row.Parent as XRTable);


                if (!IsVisibleMainGrid(xrTable))
                {
                    // Returning here also skips the border changes below for rows that will not
                    // print.
                    e.Cancel = true;
                    return;
                }

                if (TagContains(row.Tag, "row_hide_empty_extravat"))
                {
                    // The extra-VAT row prints if any one of these has a value: the extra tax, the
                    // first extra net VAT amount (null and 0 both count as empty), or the fourth
                    // quantity-by-unit text.
                    if (Invoice.TotalExtraTax == 0 && (!Invoice.FPANetAmountExtra_1.HasValue || Invoice.FPANetAmountExtra_1.Value == 0) && String.IsNullOrEmpty(Invoice.TotalQuantityByUnitMeasurement_4))
                        e.Cancel = true;
                }
                else if (TagContains(row.Tag, "row_hide_empty_extra_a5"))
                {
                    // The A5 extra row also prints when only the extra amount is non-zero or the
                    // fourth payment method text is set.
                    if (Invoice.TotalExtraTax == 0 && Invoice.TotalExtraAmount == 0 && (!Invoice.FPANetAmountExtra_1.HasValue || Invoice.FPANetAmountExtra_1.Value == 0) && String.IsNullOrEmpty(Invoice.PaymentMethod_4))
                        e.Cancel = true;
                }
                else if (TagContains(row.Tag, "row_hide_empty_withheld_a5"))
                {
                    // The withheld row is dropped only when the deduction total is 0, the third
                    // payment method is empty, and the third net amount has no value; a value of 0
                    // still keeps it.
                    if (Invoice.TotalDtaxAndDeductionsAmount == 0 && String.IsNullOrEmpty(Invoice.PaymentMethod_3) && !Invoice.FPANetAmount_3.HasValue)
                        e.Cancel = true;

                }


                // Header tables (tag containing "_header_") keep their bottom borders; all other
                // rows lose them when HorizontalLines is off.
                if (!TagContains(xrTable.Tag, "_header_") && !InvoiceSettings.HorizontalLines)
                {
                    foreach (XRTableCell cell in row.AllControls<XRTableCell>())
                    {
                        cell.Borders &= ~BorderSide.Bottom;
                    }
                }
            }

            /// <summary>
            /// Reads the invoice's MainGrid, not VDetail.MainGrid as ToggleFooter does. It returns
            /// false for the payment tables when that grid is Payments, false for the item tables
            /// when it is Items, and true for every other table.
            /// </summary>
            private bool IsVisibleMainGrid(XRTable xrtable)
            {
                if (Invoice.GetInternalInvoice().MainGrid == VoucherGrids.Payments && (TagContains(xrtable.Tag, "xrtable_payments") || TagContains(xrtable.Tag, "xrtable_header_payments")))
                    return false;
                else if (Invoice.GetInternalInvoice().MainGrid == VoucherGrids.Items && (TagContains(xrtable.Tag, "xrtable_items") || TagContains(xrtable.Tag, "xrtable_header_items")))
                    return false;

                return true;
            }

            /// <summary>
            /// FillEmptySpace handler. It adds to the filling band a one-row table, as tall as the
            /// band, that copies the visible item or payment table's x position, width and last-row
            /// column widths.
            /// </summary>
            protected void FillEmptyTableRows(object sender, BandEventArgs e)
            {
                if (InvoiceSettings == null) return;

                var items = (sender as XtraReport).AllControls<XRTable>().FirstOrDefault(p => (TagContains(p.Tag, "xrtable_items") || TagContains(p.Tag, "xrtable_payments")) && IsVisibleMainGrid(p));

                // With no visible item or payment table, nothing is added.
                if (items == null) return;

                // The last row's cells set both the column count and the widths, so a table whose
                // last row has fewer cells produces fewer filler columns.
                var template = items.Rows.LastRow.Cells;

                XRTable table = XRTable.CreateTable(new RectangleF(new PointF(items.LocationF.X, 0), new SizeF(items.SizeF.Width, e.Band.HeightF)), rowCount: 1, colCount: template.Count);
                table.BeginInit();

                foreach (XRTableRow row in table)
                {

                    for (int k = 0; k < template.Count; k++)
                    {
                        row.Cells[k].WidthF = template[k].WidthF;
                        // With vertical lines on, each filler cell keeps its template cell's
                        // borders plus a bottom edge. With horizontal lines off, only a top edge
                        // is drawn. Otherwise, the borders CreateTable gave are left.
                        if (InvoiceSettings.VerticalLines)
                            row.Cells[k].Borders = template[k].Borders | BorderSide.Bottom;
                        else if (!InvoiceSettings.HorizontalLines)
                            row.Cells[k].Borders = BorderSide.Top;
                    }

                }

                table.EndInit();
                // Styled after EndInit and before it is added to the band, like the report's other
                // controls.
                ApplyStyle(table);
                e.Band.Controls.Add(table);
            }


            /// <summary>
            /// Runs once before the report prints. ToggleFooter comes first, so the footer panel
            /// lookup further down only sees the panel that was kept.
            /// </summary>
            protected void Report_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
            {
                // Greek is the default language; the first data source row's language replaces it
                // when there is data.
                CultureNamesEnum language = CultureNamesEnum.el;

                ToggleFooter();

                //Subreport header
                var xrheader = (sender as XtraReport).AllControls<XRSubreport>().FirstOrDefault(p => p.Name == "xrsubreport_header");

                var ds = (sender as XtraReport).DataSource as InvoiceDatasource;

                if (ds != null && ds.Count > 0)
                {
                    var invoice = ds.First();

                    language = invoice.Language;

                    if (HeaderSettings == null)
                    {
                        HeaderSettings = HeaderReportSettings.GetUsersDefault(false);
                        // Default header settings are loaded only when none were passed in, and
                        // the selected header report layout is attached to them.
                        HeaderSettings.Report = _Configuration.reportStorage.GetSelectedReport(ReportTypeEnum.Header);
                    }

                    CustomerForHeaderReport customer = null;

                    var cust = invoice.GetOwner(language, true);


                    // The second argument is true when the owner's country code equals the
                    // invoice's customer country code.
                    customer = new CustomerForHeaderReport(cust, cust.CountryCode == invoice.CustomerCountryCode, language);


                    // The header report's paper kind, when it has one, is copied to the customer
                    // object.
                    if (HeaderSettings?.Report?.PaperKind is ReportPaperKindEnum)
                        customer.PaperKind = HeaderSettings.Report.PaperKind;

                    var result = ReportsApi.LoadReport(HeaderSettings, language, new HeaderDatasource(customer));

                    // The header subreport is only replaced when loading finished and a subreport
                    // named xrsubreport_header exists; otherwise the designed source stays.
                    if (result.Finished && xrheader != null)
                    {
                        xrheader.ReportSource = result.Object;
                    }
                }

                SetupCustomFieldsTable(language);


                var xrpanel_footer = xtrareport.AllControls<XRPanel>().FirstOrDefault(p => TagContains(p.Tag, "xrpanel_footer"));


                // With FooterOnLastPageOnly set, the tagged footer panel moves from the page
                // footer band to the report footer band, so it prints once after the last detail.
                // All three must exist for the move.
                if (InvoiceSettings?.FooterOnLastPageOnly ?? false)
                {
                    var reportfooter = xtrareport.Bands.FirstOrDefault(p => p is ReportFooterBand);

                    var pageFooter = xtrareport.Bands.FirstOrDefault(p => p is PageFooterBand);

                    if (pageFooter != null && reportfooter != null && xrpanel_footer != null)
                    {
                        pageFooter.Controls.Remove(xrpanel_footer);
                        reportfooter.Controls.Add(xrpanel_footer);
                    }
                }


                // Balances are blanked when the invoice turns them off or the settings do; &&
                // binds tighter than ||, so each side is checked on its own.
                if (Invoice != null && !Invoice.ShowBalances || InvoiceSettings != null && !InvoiceSettings.ShowCustomerBalances)
                {
                    var ctrls_customer_balances = xtrareport.AllControls<XRControl>().Where(p => TagContains(p.Tag, "customerbalances"));

                    foreach (var ctrl in ctrls_customer_balances)
                    {
                        ctrl.Text = string.Empty;
                    }
                }

                if (!PrepareForDesigner && Invoice != null)
                {
                    var labels_to_remove = new List<XRControl>();


                    if (Invoice.CustomerType != CustomerTypeEnum.Payroll && Invoice.CustomerType != CustomerTypeEnum.Sponsor)
                    {
                        var nonvisiblefields = (sender as XtraReport).AllControls<XRControl>().Where(p =>
                            TagContains(p.Tag, ReportInvoiceSpecialTagEnum.VisibleForIndividual.ToString())
                        );

                        labels_to_remove.AddRange(nonvisiblefields);
                    }


                    var labels_to_disable = new List<string>();

                    // When the AMKA label is off, the AMKA field and both its Greek and English
                    // captions are added to the texts to hide.
                    if (!Invoice.ShowAMKALabel)
                        labels_to_disable.AddRange(new[] { "[CustomerAMKA]", "ΑΜΚΑ:", "S.S.N.:" });

                    // Each key is a bound field text, and each value holds the captions, in Greek
                    // and English, that go with it. Keys with a leading space pair the field with
                    // shorter caption forms.
                    var otherLabelsToDisable = new Dictionary<string, string[]>() {
                        { "[CustomerTaxaName]", new[] { "Δ.Ο.Υ.:", "T.O.:" } },
                        { "[CustomerPhones]", new[] { "ΤΗΛΕΦΩΝΟ:", "TELEPHONE:", } },

                        { " [CustomerTaxaName]", new[] { "ΔΟΥ:", "ΤΟ:"} },
                        { " [CustomerPhones]", new[] { "ΤΗΛ.:", "TEL.:"} },
                    };

                    labels_to_disable.AddRange(GetOtherLabelsToHideIfEmpty(otherLabelsToDisable, Invoice));

                    // All collected texts are passed to HideTextInControls together, with the
                    // invoice's resolved labels appended to the AMKA list.
                    HideTextInControls(xtrareport, labels_to_disable.ToArray(), false);
                }


                var invoicex = Invoice?.GetInternalInvoice();

                // With AllowEmptyValues set to HideCompletely, every invoice value and balance
                // control is blanked and unbound, so no data can refill it at print time.
                if (invoicex != null && invoicex.VDetail.AllowEmptyValues == AllowEmptyValuesEnum.HideCompletely)
                {
                    var ctrls_emptyvalues = xtrareport.AllControls<XRControl>().Where(p =>
                        TagContains(p.Tag, "invoice_value") || TagContains(p.Tag, "customerbalances"));

                    foreach (var ctrl_ev in ctrls_emptyvalues)
                    {
                        ctrl_ev.Text = String.Empty;
                        ctrl_ev.DataBindings.Clear();
                    }
                }


                // When the amount the customer pays after deductions is positive and differs from
                // the total after deductions, the footer dtax cell caption is replaced with a
                // fixed Greek caption.
                if (Invoice != null && invoicex != null && invoicex.TotalAfterDTaxForCustomer > 0 && invoicex.TotalAfterDTaxForCustomer != invoicex.TotalAfterDTax)
                {
                    var cell_dtax = xrpanel_footer?.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "invi_dtax");

                    if (cell_dtax != null)
                        cell_dtax.Text = "ΠΛΗΡΩΤΕΟ ΠΟΣΟ";
                }


                if (Invoice != null && invoicex != null && invoicex.VATCountry_OtherThanOwners)
                {
                    // For example, an ISO code of DE gives "(DE)", which is formatted into the
                    // localized tax total and tax column captions.
                    string countrytext = "(" + invoicex.VATCountry.ISO3166_2 + ")";

                    var cell_total_tax = xrpanel_footer?.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "total_tax");

                    if (cell_total_tax != null)
                        cell_total_tax.Text = String.Format(_MetaData.Resource(language, "InvoiceReport_TotalNetTaxWithCountry"), countrytext);

                    var cell_column_tax = xtrareport.AllControls<XRTableCell>().FirstOrDefault(x => x.Name == "colinvt_tax");

                    if (cell_column_tax != null)
                        cell_column_tax.Text = String.Format(_MetaData.Resource(language, "InvoiceReport_InvoiceTaxWithCountry"), countrytext);
                }


                // A zero deduction percentage blanks footer fields tagged onlywithdtax.
                if (Invoice != null && Invoice.DtaxPerc == 0)
                {
                    if (xrpanel_footer != null)
                    {
                        xrpanel_footer.AllControls<XRFieldEmbeddableControl>().Where(p => TagContains(p.Tag, "onlywithdtax")).ToList().ForEach(p => p.Text = string.Empty);
                    }
                }


                // For Items-grid vouchers, the footer's payment and total quantity cells are
                // blanked.
                if (invoicex != null && invoicex.VDetail.MainGrid == VoucherGrids.Items)
                {
                    xrpanel_footer?.AllControls<XRFieldEmbeddableControl>().Where(p =>
                        TagContains(p.Tag, "payment_cells") ||
                        TagContains(p.Tag, "total_quantity_cells"))
                        .ToList().ForEach(p => p.Text = string.Empty);
                }



                // The watermark is only touched when settings are present and HideWaterMark is
                // off; otherwise it stays as designed.
                if (Invoice != null && invoicex != null && InvoiceSettings != null && !InvoiceSettings.HideWaterMark)
                {
                    string watermarktext = null;
                    var pagesize = PaperKind;

                    // A non-zero deviation type takes priority; its translated name, upper-cased,
                    // becomes the watermark.
                    if (invoicex.DeviationType != 0)
                    {

                        var deviationText = Utils.Enums.TranslateEnum<TransmittedByRecipient>(MyDataListTypesEnum.ListTypeTransmittedByRecipient.ToString(), invoicex.DeviationType, language.ToString());

                        watermarktext = deviationText.ToUpper2();
                    }
                    else
                    {
                        if (invoicex.VoucherType == 656)
                        {
                            // For voucher type 656, slashes in the translated text are followed by
                            // a new line, so the watermark wraps there.
                            watermarktext = Utils.Enums.TranslateEnum<RelationInvoiceEnum>(RelationInvoiceEnum.QRCode, language.ToString()).ToUpper2().Replace("/", "/" + CommonAPI.NEWLINE);
                        }
                        else if (invoicex.Manual)
                        {
                            watermarktext = _MetaData.Resource(language, "invi_code_manual").ToUpper2();
                        }
                        else if (!invoicex.IsFinal)
                        {
                            string watermarkchoice = string.Empty;
                            // A non-final invoice that is primary, machine-signed and of a voucher
                            // type that includes quantities gets the ProtimologioWatermark
                            // resource; other non-final invoices get Draft.
                            if (invoicex.IsPrimary && invoicex.MachineSign && PersistentData.ObjectLists.GetVoucherDetail(invoicex.VoucherType).IncludesQuantities)
                                watermarkchoice = _MetaData.Resource(language, "ProtimologioWatermark");
                            else
                                watermarkchoice = _MetaData.Resource(language, "Draft");

                            watermarktext = watermarkchoice.ToUpper2().ToUpper2();
                        }
                    }

                    // Final, non-manual invoices with no deviation end up here with null text,
                    // which clears any watermark text.
                    if (watermarktext == null)
                        xtrareport.Watermark.Text = "";
                    else
                    {
                        xtrareport.Watermark.CopyFrom(
                            CreateTextWatermark(watermarktext, pagesize)
                            );
                    }
                }
            }

            /// <summary>
            /// Fills the table tagged xrtable_cf with up to five rows of label and value pairs. VAT
            /// exemption categories take a whole row, and custom field values pack two pairs per
            /// row.
            /// </summary>
            void SetupCustomFieldsTable(CultureNamesEnum language)
            {
                if (PrepareForDesigner) return;

                var xrtable = xtrareport.AllControls<XRTable>().FirstOrDefault(p => TagContains(p.Tag, "xrtable_cf"));

                if (xrtable != null)
                {
                    // Each row is read as two label and value pairs, so four cells, and the block
                    // has five rows.
                    int columns = 2; // 5x2
                    int itemstotal = 5;


                    var invoice = Invoice.GetInternalInvoice();

                    List<(string, string, bool)> attributes = new List<(string, string, bool)>();

                    // Exemption categories are listed only when the VAT country is the owner's.
                    // Distinct categories are joined by new lines into one value, with a missing
                    // translation becoming an empty string.
                    if (invoice.Items != null && !invoice.VATCountry_OtherThanOwners)
                    {
                        var vatexemptiondescriptions = invoice.Items.Where(x => x.VatExemptionCategoryMyData != null).Select(x => x.VatExemptionCategoryMyData).Distinct();

                        if (vatexemptiondescriptions.Any())
                            attributes.Add((_MetaData.Resource(language, "InvoiceDocReportSalesinvoicerowtype_vatExemptionCategory"), String.Join("\n", vatexemptiondescriptions.Select(x => x.S(language.ToString()) ?? "")), true));

                    }

                    var cusom_fields = invoice.GetNonEmptyCustomFieldValues("invoices");

                    if (cusom_fields.Any())
                        attributes.AddRange(cusom_fields.Select(x => (x.Item1, x.Item2, false)));

                    // Item3 marks a full-row entry (the exemption list), while custom fields are
                    // compressed two to a row.
                    var ones_to_show = attributes.Where(x => x.Item3).ToList();

                    var ones_to_compress = attributes.Where(x => !x.Item3).ToList();



                    attributes.Clear();

                    attributes.AddRange(ones_to_show.Take(itemstotal));

                    // Rows left over after the full-row entries take up to two compressed pairs
                    // each. For example, 1 full-row entry leaves 4 rows, so up to 8 custom fields
                    // are taken.
                    if (attributes.Count() < itemstotal)
                        attributes.AddRange(ones_to_compress.Take(columns * (itemstotal - attributes.Count())));




                    // Stays true only when nothing was written, for example with no attributes;
                    // the table's borders are then cleared.
                    bool hasvisible = true;
                    int row = 0, cell = 0;
                    foreach (var item in attributes)
                    {
                        // Stops once the table runs out of rows or cells, so a smaller designed
                        // table shows fewer entries.
                        if (xrtable.Rows.Count <= row || !(xrtable.Rows[row].Cells.Count > cell))
                        {
                            break;
                        }

                        hasvisible = false;

                        //Label

                        var cellItemLabel = xrtable.Rows[row].Cells[cell];
                        cellItemLabel.Text = item.Item1 + ":";
                        ApplyStyle(cellItemLabel, ReportRegions.Labels);
                        cell++;

                        //Value

                        var cellItemValue = xrtable.Rows[row].Cells[cell];
                        cellItemValue.Text = item.Item2 ?? "";
                        ApplyStyle(cellItemValue, ReportRegions.BoundFields);
                        cell++;

                        // A full-row entry closes its value cell with a right border and hides
                        // every cell after it. ResizeCellsEqually then spreads the row's width
                        // over the visible cells.
                        if (item.Item3)
                        {
                            xrtable.ProcessHiddenCellMode = ProcessHiddenCellMode.ResizeCellsEqually;

                            var row2 = xrtable.Rows[row];
                            row2.Cells[cell - 1].Borders |= BorderSide.Right;

                            while (cell < row2.Cells.Count)
                            {
                                row2.Cells[cell].Visible = false;
                                cell++;
                            }
                        }

                        // Moves to the next row after four cells. For example, an exemption row
                        // jumps cell to 4 at once, and the first custom field then starts at row
                        // 1, cell 0.
                        if (cell == columns * 2)
                        {
                            row++;
                            cell = 0;
                        }
                    }

                    if (hasvisible)
                    {
                        foreach (XRTableRow row1 in xrtable.Rows.Cast<XRTableRow>())
                        {
                            foreach (XRTableCell cell1 in row1.Cells.Cast<XRTableCell>())
                                cell1.Borders = 0;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds a diagonal, semi-transparent blue text watermark drawn in front of the
            /// content. Its font size depends on the paper kind and the text length.
            /// </summary>
            private static Watermark CreateTextWatermark(string text, ReportPaperKindEnum paperkind)
            {
                Watermark result = new Watermark();

                float watermarksize = 55;

                // The base size is 55 for A4, 45 for A5 and 30 for Receipt80. It then drops by 20
                // for texts over 25 characters and by 25 for texts over 40 characters. For
                // example, a 30-character text on A5 gives 25, and a 50-character text on a
                // receipt gives 5.
                if (paperkind == ReportPaperKindEnum.A5)
                    watermarksize -= 10;
                else if (paperkind == ReportPaperKindEnum.Receipt80)
                    watermarksize = 30;


                if (text.Length > 40)
                    watermarksize -= 25;
                else if (text.Length > 25)
                    watermarksize -= 20;

                result.Text = text;
                result.TextDirection = DirectionMode.ForwardDiagonal;
                // Only the size changes; the font family is taken from the new watermark's default
                // font.
                result.Font = new DevExpress.Drawing.DXFont(result.Font.Name, watermarksize);
                result.ForeColor = Color.DodgerBlue;
                result.TextTransparency = 150;
                result.ShowBehind = false; // Toggle watermark behind
                return result;
            }

        }

    }
}
