/*
 * Builds an A4 invoice layout on the DevExpress reporting engine and then restyles it in code. The
 * constructor first loads the designer layout through InitializeComponent, whose controls take
 * their layout properties from the class's resource file. That layout binds to one object data
 * source typed as InvoiceForReport, with payment rows and item rows as two detail levels. It then
 * calls the base Init and finally ApplyModernStyle, which runs three passes in a fixed order:
 * colours and fonts, wrapping panels, then thin row borders and a divider. Each pass writes
 * straight onto control fields, and a later pass reads state an earlier one leaves, so their order
 * matters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;
using System.Text.Json;
using DevExpress.XtraPrinting;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// Gets the ReportPaperKind property and the Init method used in the constructor from
    /// InvoiceReportCommon.
    /// </summary>
    public class ModernInvoiceReport : InvoiceReportCommon
    {
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRPageInfo xrPageInfo_top;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        /// <summary>
        /// Detail level 0, bound to the Payments member of objectDataSource1.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRTable xrTable1;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell1;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell70;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell6;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell55;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell71;
        /// <summary>
        /// The one data source for the whole report, typed as InvoiceForReport; the report and both
        /// detail bands point to it and pick nested collections by DataMember. It is created inside
        /// the components container, which is what Dispose releases.
        /// </summary>
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        /// <summary>
        /// Holds the header, client and items panels and the header tables; ApplyRoundedCorners and
        /// ApplyLineStyling add a wrapper panel and a divider to it at runtime.
        /// </summary>
        private DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        private DevExpress.XtraReports.UI.XRPanel headerPanel;
        private DevExpress.XtraReports.UI.XRPictureBox companyLogo;
        private DevExpress.XtraReports.UI.XRLabel companyName;
        private DevExpress.XtraReports.UI.XRLabel companyDetails;
        private DevExpress.XtraReports.UI.XRLabel invoiceTitle;
        private DevExpress.XtraReports.UI.XRTable invoiceDetailsTable;
        private DevExpress.XtraReports.UI.XRPanel clientInfoPanel;
        private DevExpress.XtraReports.UI.XRLabel clientInfoTitle;
        private DevExpress.XtraReports.UI.XRLabel billingInfoTitle;
        private DevExpress.XtraReports.UI.XRLabel clientInfoDetails;
        private DevExpress.XtraReports.UI.XRLabel billingInfoDetails;
        private DevExpress.XtraReports.UI.XRPanel itemsPanel;
        private DevExpress.XtraReports.UI.XRPanel totalsPanel;
        private DevExpress.XtraReports.UI.XRTable xrTable8;
        private DevExpress.XtraReports.UI.XRTable xrTable6;
        private DevExpress.XtraReports.UI.XRSubreport xrsubreport_header;
        private DevExpress.XtraReports.UI.XRTable xrTable3;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow2;
        private DevExpress.XtraReports.UI.XRTableCell invi_type2;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell4;
        private DevExpress.XtraReports.UI.XRTableCell invi_intcode;
        private DevExpress.XtraReports.UI.XRTableCell invi_date;
        private DevExpress.XtraReports.UI.XRTable xrTable2;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow3;
        private DevExpress.XtraReports.UI.XRTableCell colitem_code;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_desc;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_quantity_dec;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_unitmeasurement;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_uvalue;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_discount;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_net;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_tax;
        private DevExpress.XtraReports.UI.XRTableCell colinvt_total;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRTable xrTable4;
        private DevExpress.XtraReports.UI.XRTableCell total_net;
        private DevExpress.XtraReports.UI.XRTableCell net_total;
        private DevExpress.XtraReports.UI.XRTableCell total_tax;
        private DevExpress.XtraReports.UI.XRTableCell invi_dtax;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell28;
        private DevExpress.XtraReports.UI.XRTableCell totalpayment;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        /// <summary>
        /// Carries the totals, notes, payment, signature and footer panels, printed at the foot of
        /// each page.
        /// </summary>
        private DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        private DevExpress.XtraReports.UI.XRPanel xrPanel2;
        private DevExpress.XtraReports.UI.XRBarCode xr_barcode2;
        private DevExpress.XtraReports.UI.XRPictureBox xr_signature2;
        private DevExpress.XtraReports.UI.XRTable xrTable7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
        private DevExpress.XtraReports.UI.XRBarCode xr_barcode1;
        private DevExpress.XtraReports.UI.XRPictureBox xr_signature1;
        /// <summary>
        /// Detail level 1, bound to the Items member; ApplyRoundedCorners reads the height of its
        /// first band.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        private DevExpress.XtraReports.UI.XRTable xrTable5;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow9;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell31;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell36;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell58;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell37;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell38;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell39;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell40;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell41;
        /// <summary>
        /// Named styles registered in the StyleSheet at the end of InitializeComponent; their ARGB
        /// values repeat the palette in ApplyColorScheme, so a colour change has to be made in both
        /// places.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle modernHeaderStyle;
        private DevExpress.XtraReports.UI.XRControlStyle modernDetailStyle;
        private DevExpress.XtraReports.UI.XRControlStyle modernAlternatingRowStyle;
        private DevExpress.XtraReports.UI.XRControlStyle modernTotalsStyle;
        private DevExpress.XtraReports.UI.XRControlStyle modernAccentStyle;
        private DevExpress.XtraReports.UI.XRTableRow invoiceNumberRow;
        private DevExpress.XtraReports.UI.XRTableCell invoiceNumberLabelCell;
        private DevExpress.XtraReports.UI.XRTableCell invoiceNumberValueCell;
        private DevExpress.XtraReports.UI.XRTableRow invoiceDateRow;
        private DevExpress.XtraReports.UI.XRTableCell invoiceDateLabelCell;
        private DevExpress.XtraReports.UI.XRTableCell invoiceDateValueCell;
        private DevExpress.XtraReports.UI.XRTable totalsTable;
        private DevExpress.XtraReports.UI.XRTableRow subtotalRow;
        private DevExpress.XtraReports.UI.XRTableCell subtotalLabelCell;
        private DevExpress.XtraReports.UI.XRTableCell subtotalValueCell;
        private DevExpress.XtraReports.UI.XRTableRow taxRow;
        private DevExpress.XtraReports.UI.XRTableCell taxLabelCell;
        private DevExpress.XtraReports.UI.XRTableCell taxValueCell;
        private DevExpress.XtraReports.UI.XRTableRow totalRow;
        private DevExpress.XtraReports.UI.XRTableCell totalLabelCell;
        private DevExpress.XtraReports.UI.XRTableCell totalValueCell;
        private DevExpress.XtraReports.UI.XRPanel notesPanel;
        private DevExpress.XtraReports.UI.XRLabel notesTitle;
        private DevExpress.XtraReports.UI.XRLabel notesContent;
        private DevExpress.XtraReports.UI.XRPanel paymentPanel;
        private DevExpress.XtraReports.UI.XRLabel paymentTitle;
        private DevExpress.XtraReports.UI.XRTable paymentTable;
        private DevExpress.XtraReports.UI.XRTableRow paymentRow;
        private DevExpress.XtraReports.UI.XRTableCell payment1Cell;
        private DevExpress.XtraReports.UI.XRTableCell payment2Cell;
        private DevExpress.XtraReports.UI.XRPanel signaturePanel;
        private DevExpress.XtraReports.UI.XRLabel issuerSignatureLabel;
        private DevExpress.XtraReports.UI.XRLine issuerSignatureLine;
        private DevExpress.XtraReports.UI.XRLabel recipientSignatureLabel;
        private DevExpress.XtraReports.UI.XRLine recipientSignatureLine;
        private DevExpress.XtraReports.UI.XRPanel footerPanel;
        private DevExpress.XtraReports.UI.XRLabel footerInfo;
        /// <summary>
        /// Owns the components created with it, here objectDataSource1; Dispose releases it only
        /// when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ModernInvoiceReport()
        {
            // Paper size on the base class, set before the layout is built and before the base
            // Init runs.
            ReportPaperKind = ReportPaperKindEnum.A4;
            
            InitializeComponent();
            // Base initialisation, called with all three arguments null once the designer controls
            // exist.
            Init(null, null, null);
            // Runs last so its values replace those the resource file applied.
            ApplyModernStyle();
        }

        /// <summary>
        /// Sets the report-wide font first, so any control without its own font inherits Segoe UI
        /// 9; the passes then set fonts per control. ApplyRoundedCorners must come before
        /// ApplyLineStyling, because the divider's position is computed from the xrTable3 location
        /// that ApplyRoundedCorners resets.
        /// </summary>
        private void ApplyModernStyle()
        {
            // Configure modern styles
            this.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F);
            
            // Add color scheme
            ApplyColorScheme();
            
            // Add rounded corners
            ApplyRoundedCorners();
            
            // Configure lines and borders
            ApplyLineStyling();
        }

        /// <summary>
        /// Paints chosen tables and cells with a four-colour palette. Each block checks its field
        /// for null, and InitializeComponent assigns every one of these fields before the
        /// constructor reaches this call. Each cell gets its own explicit DXFont, so these cells no
        /// longer follow the report-wide font.
        /// </summary>
        private void ApplyColorScheme()
        {
            // Modern color palette
            System.Drawing.Color primaryColor = System.Drawing.Color.FromArgb(47, 85, 151);     // Professional blue
            // secondaryColor backs the invoice-type cell, the even rows of xrTable5 and three
            // totals cells; textColor is used only for the two footer labels.
            System.Drawing.Color secondaryColor = System.Drawing.Color.FromArgb(244, 246, 248); // Light gray
            // accentColor marks only invi_dtax and xrTableCell28, which also get a larger 10-point
            // bold font.
            System.Drawing.Color accentColor = System.Drawing.Color.FromArgb(241, 90, 41);      // Attention orange
            System.Drawing.Color textColor = System.Drawing.Color.FromArgb(55, 65, 81);          // Dark gray text
            
            // Apply to header sections
            if (this.xrsubreport_header != null)
            {
                this.xrsubreport_header.BackColor = System.Drawing.Color.White;
            }
            
            // Apply to table headers
            if (this.xrTable2 != null)
            {
                this.xrTable2.BackColor = primaryColor;
                // Walks the cells the table holds at construction time, so cells added to xrTable2
                // afterwards are not restyled.
                foreach (DevExpress.XtraReports.UI.XRTableRow row in this.xrTable2.Rows)
                {
                    foreach (DevExpress.XtraReports.UI.XRTableCell cell in row.Cells)
                    {
                        cell.ForeColor = System.Drawing.Color.White;
                        cell.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
                    }
                }
            }
            
            // Apply to totals
            if (this.xrTable6 != null)
            {
                this.xrTable6.BackColor = primaryColor;
                // Same treatment as the item header table: white semibold text over primaryColor.
                foreach (DevExpress.XtraReports.UI.XRTableRow row in this.xrTable6.Rows)
                {
                    foreach (DevExpress.XtraReports.UI.XRTableCell cell in row.Cells)
                    {
                        cell.ForeColor = System.Drawing.Color.White;
                        cell.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
                    }
                }
            }
            
            // Style invoice details table
            if (this.xrTable3 != null)
            {
                this.xrTable3.BackColor = System.Drawing.Color.White;
                this.xrTable3.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                
                // Style the header cell (invoice type)
                this.invi_type2.BackColor = secondaryColor;
                // Inverted colours for the invoice-type cell: primaryColor text on the light
                // secondary background, so it stands apart from the white table.
                this.invi_type2.ForeColor = primaryColor;
                this.invi_type2.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
            }
            
            // Style the line items table
            if (this.xrTable5 != null)
            {
                this.xrTable5.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                
                // Alternate row coloring
                DevExpress.XtraReports.UI.XRControlStyle alternatingRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
                alternatingRowStyle.BackColor = secondaryColor;
                alternatingRowStyle.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                alternatingRowStyle.BorderWidth = 1F;
                alternatingRowStyle.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                alternatingRowStyle.Name = "AlternatingRowStyle";
                
                // The style has to sit in this report's StyleSheet for the name lookup on the next
                // line to find it.
                this.StyleSheet.Add(alternatingRowStyle);
                // EvenStyleName links by name, so it must equal the Name set above; this style is
                // separate from modernAlternatingRowStyle, which has a different name and is not
                // linked to xrTable5.
                this.xrTable5.EvenStyleName = "AlternatingRowStyle";
            }
            
            // Style totals section
            if (this.xrTable4 != null)
            {
                this.xrTable4.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                
                // The net and tax cells share the light background with primaryColor text, while
                // the two accent cells below are set larger and bold.
                this.total_net.BackColor = secondaryColor;
                this.total_net.ForeColor = primaryColor;
                this.total_net.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
                
                this.net_total.BackColor = secondaryColor;
                this.net_total.ForeColor = primaryColor;
                this.net_total.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
                
                this.total_tax.BackColor = secondaryColor;
                this.total_tax.ForeColor = primaryColor;
                this.total_tax.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
                
                this.invi_dtax.BackColor = accentColor;
                this.invi_dtax.ForeColor = System.Drawing.Color.White;
                this.invi_dtax.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 10F, DevExpress.Drawing.DXFontStyle.Bold);
                
                this.xrTableCell28.BackColor = accentColor;
                this.xrTableCell28.ForeColor = System.Drawing.Color.White;
                this.xrTableCell28.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 10F, DevExpress.Drawing.DXFontStyle.Bold);
            }
            
            // Style payment section
            if (this.totalpayment != null)
            {
                // totalpayment has its own null check outside the xrTable4 block and is styled in
                // primaryColor with white text.
                this.totalpayment.BackColor = primaryColor;
                this.totalpayment.ForeColor = System.Drawing.Color.White;
                this.totalpayment.Font = new DevExpress.Drawing.DXFont("Segoe UI Semibold", 9F);
            }
            
            // Style footer
            if (this.xrLabel1 != null && this.xrLabel2 != null)
            {
                // Both footer labels are styled only when both fields are set; they get a smaller
                // 8-point font in the dark gray textColor.
                this.xrLabel1.Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F);
                this.xrLabel1.ForeColor = textColor;
                
                this.xrLabel2.Font = new DevExpress.Drawing.DXFont("Segoe UI", 8F);
                this.xrLabel2.ForeColor = textColor;
            }
        }

        /// <summary>
        /// Gives xrTable3 a bordered container: a new panel takes the table's former bounds and the
        /// table moves inside it at the origin. It also computes a panel size for the item table
        /// from the header height and the item detail band height; only a 1-unit light gray border
        /// is set on each panel.
        /// </summary>
        private void ApplyRoundedCorners()
        {
            // Add rounded corners to tables
            if (this.xrTable3 != null)
            {
                // Wrap header table in a panel
                DevExpress.XtraReports.UI.XRPanel headerRoundedPanel = new DevExpress.XtraReports.UI.XRPanel();
                // Copying the table's location and size first makes the panel occupy the space the
                // table had in the page header.
                headerRoundedPanel.LocationF = this.xrTable3.LocationF;
                headerRoundedPanel.SizeF = this.xrTable3.SizeF;
                // CanGrow lets the panel stretch if the table inside grows beyond the copied
                // height.
                headerRoundedPanel.CanGrow = true;
                headerRoundedPanel.BorderWidth = 1F;
                headerRoundedPanel.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                
                headerRoundedPanel.Controls.Add(this.xrTable3);
                // As a child of the panel, the table's location is relative to the panel, so (0,0)
                // puts it at the panel's top-left; ApplyLineStyling later reads this new Y of 0.
                this.xrTable3.LocationF = new DevExpress.Utils.PointFloat(0, 0);
                
                // The panel, with the table inside, joins the page header's controls.
                this.PageHeader.Controls.Add(headerRoundedPanel);
            }
            
            // Create rounded panels for tables with actual content
            if (this.xrTable2 != null && this.xrTable5 != null)
            {
                // Calculate combined height for the table panel
                float combinedHeight = this.xrTable2.HeightF + (this.DetailReport1.Bands[0].HeightF * 5);
                
                // Create panel for items table
                DevExpress.XtraReports.UI.XRPanel itemsRoundedPanel = new DevExpress.XtraReports.UI.XRPanel();
                itemsRoundedPanel.LocationF = this.xrTable2.LocationF;
                // Height is the header table plus room for five item rows: a 25-unit header and a
                // 20-unit detail band give 25 + 20 × 5 = 125.
                itemsRoundedPanel.SizeF = new System.Drawing.SizeF(this.xrTable2.WidthF, combinedHeight);
                itemsRoundedPanel.CanGrow = true;
                itemsRoundedPanel.BorderWidth = 1F;
                itemsRoundedPanel.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
            }
        }

        /// <summary>
        /// Gives every cell of xrTable3 and xrTable5 a 0.5-unit light gray bottom border only,
        /// replacing any other sides, then adds a horizontal divider to the page header below
        /// xrTable3.
        /// </summary>
        private void ApplyLineStyling()
        {
            // Apply modern row dividers with thin lines
            if (this.xrTable3 != null)
            {
                foreach (DevExpress.XtraReports.UI.XRTableRow row in this.xrTable3.Rows)
                {
                    foreach (DevExpress.XtraReports.UI.XRTableCell cell in row.Cells)
                    {
                        cell.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                        cell.BorderWidth = 0.5F;
                        cell.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                    }
                }
            }
            
            // On xrTable5 this cell-level bottom border is thinner than the 1-unit bottom border
            // the table itself gets in InitializeComponent.
            if (this.xrTable5 != null)
            {
                foreach (DevExpress.XtraReports.UI.XRTableRow row in this.xrTable5.Rows)
                {
                    foreach (DevExpress.XtraReports.UI.XRTableCell cell in row.Cells)
                    {
                        cell.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
                        cell.BorderWidth = 0.5F;
                        cell.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
                    }
                }
            }
            
            // Add dividing line between header and content
            DevExpress.XtraReports.UI.XRLine divider = new DevExpress.XtraReports.UI.XRLine();
            // Y is the table's Y plus its height plus a 10-unit gap. After ApplyRoundedCorners the
            // table's Y is 0 inside its panel, so a 25-unit-high table puts the divider at 0 + 25
            // + 10 = 35 from the top of the page header.
            divider.LocationF = new DevExpress.Utils.PointFloat(0, this.xrTable3.LocationF.Y + this.xrTable3.HeightF + 10);
            // Fixed width of 730 and height of 1, starting at X = 0; it does not follow the table
            // or page width.
            divider.SizeF = new System.Drawing.SizeF(730, 1);
            divider.LineWidth = 1F;
            divider.ForeColor = System.Drawing.Color.FromArgb(230, 230, 230);
            
            this.PageHeader.Controls.Add(divider);
        }

        /// <summary>
        /// Releases the components container, and with it the object data source, only on explicit
        /// disposal, then always calls the base implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control, wires panels, tables and rows into their parents and adds the
        /// bands to the report between BeginInit and EndInit calls, which mark the start and end of
        /// batch initialisation. Most layout properties come from ApplyResources, keyed by each
        /// control's name, so renaming a control also means renaming its resource entries. The
        /// report and both detail bands share objectDataSource1: Payments at level 0 and Items at
        /// level 1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModernInvoiceReport));
            DevExpress.XtraPrinting.BarCode.Code128Generator code128Generator1 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            DevExpress.XtraPrinting.BarCode.Code128Generator code128Generator2 = new DevExpress.XtraPrinting.BarCode.Code128Generator();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xrPageInfo_top = new DevExpress.XtraReports.UI.XRPageInfo();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell70 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell55 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell71 = new DevExpress.XtraReports.UI.XRTableCell();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.headerPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.companyLogo = new DevExpress.XtraReports.UI.XRPictureBox();
            this.companyName = new DevExpress.XtraReports.UI.XRLabel();
            this.companyDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.invoiceTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.invoiceDetailsTable = new DevExpress.XtraReports.UI.XRTable();
            this.invoiceNumberRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.invoiceNumberLabelCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.invoiceNumberValueCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.invoiceDateRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.invoiceDateLabelCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.invoiceDateValueCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.clientInfoPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.clientInfoTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.billingInfoTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.clientInfoDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.billingInfoDetails = new DevExpress.XtraReports.UI.XRLabel();
            this.itemsPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.xrTable8 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTable6 = new DevExpress.XtraReports.UI.XRTable();
            this.xrsubreport_header = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.invi_type2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.invi_intcode = new DevExpress.XtraReports.UI.XRTableCell();
            this.invi_date = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.colitem_code = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_desc = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_quantity_dec = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_unitmeasurement = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_uvalue = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_discount = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_net = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_tax = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_total = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.total_net = new DevExpress.XtraReports.UI.XRTableCell();
            this.net_total = new DevExpress.XtraReports.UI.XRTableCell();
            this.total_tax = new DevExpress.XtraReports.UI.XRTableCell();
            this.invi_dtax = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.totalpayment = new DevExpress.XtraReports.UI.XRTableCell();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.totalsPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.totalsTable = new DevExpress.XtraReports.UI.XRTable();
            this.subtotalRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.subtotalLabelCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.subtotalValueCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.taxRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.taxLabelCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.taxValueCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.totalRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.totalLabelCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.totalValueCell = new DevExpress.XtraReports.UI.XRTableCell();
            this.notesPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.notesTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.notesContent = new DevExpress.XtraReports.UI.XRLabel();
            this.paymentPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.paymentTitle = new DevExpress.XtraReports.UI.XRLabel();
            this.paymentTable = new DevExpress.XtraReports.UI.XRTable();
            this.paymentRow = new DevExpress.XtraReports.UI.XRTableRow();
            this.payment1Cell = new DevExpress.XtraReports.UI.XRTableCell();
            this.payment2Cell = new DevExpress.XtraReports.UI.XRTableCell();
            this.signaturePanel = new DevExpress.XtraReports.UI.XRPanel();
            this.issuerSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.issuerSignatureLine = new DevExpress.XtraReports.UI.XRLine();
            this.recipientSignatureLabel = new DevExpress.XtraReports.UI.XRLabel();
            this.recipientSignatureLine = new DevExpress.XtraReports.UI.XRLine();
            this.footerPanel = new DevExpress.XtraReports.UI.XRPanel();
            this.footerInfo = new DevExpress.XtraReports.UI.XRLabel();
            this.xr_barcode1 = new DevExpress.XtraReports.UI.XRBarCode();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xr_barcode2 = new DevExpress.XtraReports.UI.XRBarCode();
            this.xr_signature2 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.xrTable7 = new DevExpress.XtraReports.UI.XRTable();
            this.xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xr_signature1 = new DevExpress.XtraReports.UI.XRPictureBox();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell58 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            this.modernHeaderStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.modernDetailStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.modernAlternatingRowStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.modernTotalsStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            this.modernAccentStyle = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDetailsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalsTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Expanded = false;
            resources.ApplyResources(this.Detail, "Detail");
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPageInfo_top});
            resources.ApplyResources(this.TopMargin, "TopMargin");
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPageInfo_top
            // 
            resources.ApplyResources(this.xrPageInfo_top, "xrPageInfo_top");
            this.xrPageInfo_top.Name = "xrPageInfo_top";
            this.xrPageInfo_top.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // BottomMargin
            // 
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel3,
            this.xrLabel5});
            resources.ApplyResources(this.BottomMargin, "BottomMargin");
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel3
            // 
            resources.ApplyResources(this.xrLabel3, "xrLabel3");
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // xrLabel5
            // 
            resources.ApplyResources(this.xrLabel5, "xrLabel5");
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            // 
            // DetailReport
            // 
            this.DetailReport.DataMember = "Payments";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(InvoiceForReport);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // Detail1
            // 
            this.Detail1.Name = "Detail1";
            // 
            // xrTable1
            // 
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell55.Name = "xrTableCell55";
            this.xrTableCell71.Name = "xrTableCell71";
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.headerPanel,
            this.clientInfoPanel,
            this.itemsPanel,
            this.xrTable8,
            this.xrTable6,
            this.xrsubreport_header,
            this.xrTable3,
            this.xrTable2});
            resources.ApplyResources(this.PageHeader, "PageHeader");
            this.PageHeader.Name = "PageHeader";
            // 
            // headerPanel
            // 
            resources.ApplyResources(this.headerPanel, "headerPanel");
            this.headerPanel.BorderWidth = 0F;
            this.headerPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.companyLogo,
            this.companyName,
            this.companyDetails,
            this.invoiceTitle,
            this.invoiceDetailsTable});
            this.headerPanel.Name = "headerPanel";
            // 
            // companyLogo
            // 
            resources.ApplyResources(this.companyLogo, "companyLogo");
            this.companyLogo.Name = "companyLogo";
            this.companyLogo.Sizing = DevExpress.XtraPrinting.ImageSizeMode.ZoomImage;
            // 
            // companyName
            // 
            resources.ApplyResources(this.companyName, "companyName");
            this.companyName.Name = "companyName";
            // 
            // companyDetails
            // 
            resources.ApplyResources(this.companyDetails, "companyDetails");
            this.companyDetails.Name = "companyDetails";
            // 
            // invoiceTitle
            // 
            resources.ApplyResources(this.invoiceTitle, "invoiceTitle");
            this.invoiceTitle.Name = "invoiceTitle";
            // 
            // invoiceDetailsTable
            // 
            resources.ApplyResources(this.invoiceDetailsTable, "invoiceDetailsTable");
            this.invoiceDetailsTable.Name = "invoiceDetailsTable";
            this.invoiceDetailsTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.invoiceNumberRow,
            this.invoiceDateRow});
            // 
            // invoiceNumberRow
            // 
            this.invoiceNumberRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.invoiceNumberLabelCell,
            this.invoiceNumberValueCell});
            this.invoiceNumberRow.Name = "invoiceNumberRow";
            resources.ApplyResources(this.invoiceNumberRow, "invoiceNumberRow");
            // 
            // invoiceNumberLabelCell
            // 
            resources.ApplyResources(this.invoiceNumberLabelCell, "invoiceNumberLabelCell");
            this.invoiceNumberLabelCell.Name = "invoiceNumberLabelCell";
            // 
            // invoiceNumberValueCell
            // 
            resources.ApplyResources(this.invoiceNumberValueCell, "invoiceNumberValueCell");
            this.invoiceNumberValueCell.Name = "invoiceNumberValueCell";
            // 
            // invoiceDateRow
            // 
            this.invoiceDateRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.invoiceDateLabelCell,
            this.invoiceDateValueCell});
            this.invoiceDateRow.Name = "invoiceDateRow";
            resources.ApplyResources(this.invoiceDateRow, "invoiceDateRow");
            // 
            // invoiceDateLabelCell
            // 
            resources.ApplyResources(this.invoiceDateLabelCell, "invoiceDateLabelCell");
            this.invoiceDateLabelCell.Name = "invoiceDateLabelCell";
            // 
            // invoiceDateValueCell
            // 
            resources.ApplyResources(this.invoiceDateValueCell, "invoiceDateValueCell");
            this.invoiceDateValueCell.Name = "invoiceDateValueCell";
            // 
            // clientInfoPanel
            // 
            resources.ApplyResources(this.clientInfoPanel, "clientInfoPanel");
            this.clientInfoPanel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.clientInfoPanel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.clientInfoPanel.BorderWidth = 1F;
            this.clientInfoPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.clientInfoTitle,
            this.billingInfoTitle,
            this.clientInfoDetails,
            this.billingInfoDetails});
            this.clientInfoPanel.Name = "clientInfoPanel";
            // 
            // clientInfoTitle
            // 
            resources.ApplyResources(this.clientInfoTitle, "clientInfoTitle");
            this.clientInfoTitle.Name = "clientInfoTitle";
            // 
            // billingInfoTitle
            // 
            resources.ApplyResources(this.billingInfoTitle, "billingInfoTitle");
            this.billingInfoTitle.Name = "billingInfoTitle";
            // 
            // clientInfoDetails
            // 
            resources.ApplyResources(this.clientInfoDetails, "clientInfoDetails");
            this.clientInfoDetails.Multiline = true;
            this.clientInfoDetails.Name = "clientInfoDetails";
            // 
            // billingInfoDetails
            // 
            resources.ApplyResources(this.billingInfoDetails, "billingInfoDetails");
            this.billingInfoDetails.Multiline = true;
            this.billingInfoDetails.Name = "billingInfoDetails";
            // 
            // itemsPanel
            // 
            resources.ApplyResources(this.itemsPanel, "itemsPanel");
            this.itemsPanel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.itemsPanel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.itemsPanel.BorderWidth = 1F;
            this.itemsPanel.Name = "itemsPanel";
            // 
            // xrTable8
            // 
            resources.ApplyResources(this.xrTable8, "xrTable8");
            this.xrTable8.Name = "xrTable8";
            // 
            // xrTable6
            // 
            resources.ApplyResources(this.xrTable6, "xrTable6");
            this.xrTable6.Name = "xrTable6";
            // 
            // xrsubreport_header
            // 
            resources.ApplyResources(this.xrsubreport_header, "xrsubreport_header");
            this.xrsubreport_header.Name = "xrsubreport_header";
            // 
            // xrTable3
            // 
            resources.ApplyResources(this.xrTable3, "xrTable3");
            this.xrTable3.Name = "xrTable3";
            // 
            // xrTable2
            // 
            resources.ApplyResources(this.xrTable2, "xrTable2");
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable2.Name = "xrTable2";
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Name = "xrTableRow2";
            this.invi_type2.Name = "invi_type2";
            this.xrTableCell4.Name = "xrTableCell4";
            this.invi_intcode.Name = "invi_intcode";
            this.invi_date.Name = "invi_date";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(this.colitem_code, "colitem_code");
            this.colitem_code.Name = "colitem_code";
            resources.ApplyResources(this.colinvt_desc, "colinvt_desc");
            this.colinvt_desc.Name = "colinvt_desc";
            resources.ApplyResources(this.colinvt_quantity_dec, "colinvt_quantity_dec");
            this.colinvt_quantity_dec.Name = "colinvt_quantity_dec";
            resources.ApplyResources(this.colinvt_unitmeasurement, "colinvt_unitmeasurement");
            this.colinvt_unitmeasurement.Name = "colinvt_unitmeasurement";
            resources.ApplyResources(this.colinvt_uvalue, "colinvt_uvalue");
            this.colinvt_uvalue.Name = "colinvt_uvalue";
            resources.ApplyResources(this.colinvt_discount, "colinvt_discount");
            this.colinvt_discount.Name = "colinvt_discount";
            resources.ApplyResources(this.colinvt_net, "colinvt_net");
            this.colinvt_net.Name = "colinvt_net";
            resources.ApplyResources(this.colinvt_tax, "colinvt_tax");
            this.colinvt_tax.Name = "colinvt_tax";
            resources.ApplyResources(this.colinvt_total, "colinvt_total");
            this.colinvt_total.Name = "colinvt_total";
            // 
            // xrLabel1
            // 
            resources.ApplyResources(this.xrLabel1, "xrLabel1");
            this.xrLabel1.Name = "xrLabel1";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(this.xrLabel2, "xrLabel2");
            this.xrLabel2.Name = "xrLabel2";
            // 
            // xrTable4
            // 
            resources.ApplyResources(this.xrTable4, "xrTable4");
            this.xrTable4.Name = "xrTable4";
            this.total_net.Name = "total_net";
            this.net_total.Name = "net_total";
            this.total_tax.Name = "total_tax";
            this.invi_dtax.Name = "invi_dtax";
            this.xrTableCell28.Name = "xrTableCell28";
            this.totalpayment.Name = "totalpayment";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Name = "ReportFooter";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.totalsPanel,
            this.notesPanel,
            this.paymentPanel,
            this.signaturePanel,
            this.footerPanel});
            resources.ApplyResources(this.PageFooter, "PageFooter");
            this.PageFooter.Name = "PageFooter";
            // 
            // totalsPanel
            // 
            resources.ApplyResources(this.totalsPanel, "totalsPanel");
            this.totalsPanel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.totalsPanel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.totalsPanel.BorderWidth = 1F;
            this.totalsPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.totalsTable});
            this.totalsPanel.Name = "totalsPanel";
            // 
            // totalsTable
            // 
            resources.ApplyResources(this.totalsTable, "totalsTable");
            this.totalsTable.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.totalsTable.Name = "totalsTable";
            this.totalsTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.subtotalRow,
            this.taxRow,
            this.totalRow});
            // 
            // subtotalRow
            // 
            this.subtotalRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.subtotalLabelCell,
            this.subtotalValueCell});
            this.subtotalRow.Name = "subtotalRow";
            resources.ApplyResources(this.subtotalRow, "subtotalRow");
            resources.ApplyResources(this.subtotalLabelCell, "subtotalLabelCell");
            this.subtotalLabelCell.Name = "subtotalLabelCell";
            resources.ApplyResources(this.subtotalValueCell, "subtotalValueCell");
            this.subtotalValueCell.Name = "subtotalValueCell";
            // 
            // taxRow
            // 
            this.taxRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.taxLabelCell,
            this.taxValueCell});
            this.taxRow.Name = "taxRow";
            resources.ApplyResources(this.taxRow, "taxRow");
            resources.ApplyResources(this.taxLabelCell, "taxLabelCell");
            this.taxLabelCell.Name = "taxLabelCell";
            resources.ApplyResources(this.taxValueCell, "taxValueCell");
            this.taxValueCell.Name = "taxValueCell";
            // 
            // totalRow
            // 
            this.totalRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.totalLabelCell,
            this.totalValueCell});
            this.totalRow.Name = "totalRow";
            resources.ApplyResources(this.totalRow, "totalRow");
            resources.ApplyResources(this.totalLabelCell, "totalLabelCell");
            this.totalLabelCell.Name = "totalLabelCell";
            resources.ApplyResources(this.totalValueCell, "totalValueCell");
            this.totalValueCell.Name = "totalValueCell";
            // 
            // notesPanel
            // 
            resources.ApplyResources(this.notesPanel, "notesPanel");
            this.notesPanel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.notesPanel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.notesPanel.BorderWidth = 1F;
            this.notesPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.notesTitle,
            this.notesContent});
            this.notesPanel.Name = "notesPanel";
            // 
            // notesTitle
            // 
            resources.ApplyResources(this.notesTitle, "notesTitle");
            this.notesTitle.Name = "notesTitle";
            // 
            // notesContent
            // 
            resources.ApplyResources(this.notesContent, "notesContent");
            this.notesContent.Multiline = true;
            this.notesContent.Name = "notesContent";
            // 
            // paymentPanel
            // 
            resources.ApplyResources(this.paymentPanel, "paymentPanel");
            this.paymentPanel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.paymentPanel.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.paymentPanel.BorderWidth = 1F;
            this.paymentPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.paymentTitle,
            this.paymentTable});
            this.paymentPanel.Name = "paymentPanel";
            // 
            // paymentTitle
            // 
            resources.ApplyResources(this.paymentTitle, "paymentTitle");
            this.paymentTitle.Name = "paymentTitle";
            // 
            // paymentTable
            // 
            resources.ApplyResources(this.paymentTable, "paymentTable");
            this.paymentTable.Name = "paymentTable";
            this.paymentTable.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {
            this.paymentRow});
            // 
            // paymentRow
            // 
            this.paymentRow.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.payment1Cell,
            this.payment2Cell});
            this.paymentRow.Name = "paymentRow";
            resources.ApplyResources(this.paymentRow, "paymentRow");
            this.payment1Cell.Name = "payment1Cell";
            resources.ApplyResources(this.payment1Cell, "payment1Cell");
            this.payment2Cell.Name = "payment2Cell";
            resources.ApplyResources(this.payment2Cell, "payment2Cell");
            // 
            // signaturePanel
            // 
            this.signaturePanel.BorderWidth = 0F;
            this.signaturePanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.issuerSignatureLabel,
            this.issuerSignatureLine,
            this.recipientSignatureLabel,
            this.recipientSignatureLine});
            resources.ApplyResources(this.signaturePanel, "signaturePanel");
            this.signaturePanel.Name = "signaturePanel";
            // 
            // issuerSignatureLabel
            // 
            resources.ApplyResources(this.issuerSignatureLabel, "issuerSignatureLabel");
            this.issuerSignatureLabel.Name = "issuerSignatureLabel";
            // 
            // issuerSignatureLine
            // 
            resources.ApplyResources(this.issuerSignatureLine, "issuerSignatureLine");
            this.issuerSignatureLine.Name = "issuerSignatureLine";
            // 
            // recipientSignatureLabel
            // 
            resources.ApplyResources(this.recipientSignatureLabel, "recipientSignatureLabel");
            this.recipientSignatureLabel.Name = "recipientSignatureLabel";
            // 
            // recipientSignatureLine
            // 
            resources.ApplyResources(this.recipientSignatureLine, "recipientSignatureLine");
            this.recipientSignatureLine.Name = "recipientSignatureLine";
            // 
            // footerPanel
            // 
            resources.ApplyResources(this.footerPanel, "footerPanel");
            this.footerPanel.BorderWidth = 0F;
            this.footerPanel.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.footerInfo,
            this.xr_barcode1});
            this.footerPanel.Name = "footerPanel";
            // 
            // footerInfo
            // 
            resources.ApplyResources(this.footerInfo, "footerInfo");
            this.footerInfo.Name = "footerInfo";
            // 
            // xr_barcode1
            // 
            resources.ApplyResources(this.xr_barcode1, "xr_barcode1");
            this.xr_barcode1.Name = "xr_barcode1";
            this.xr_barcode1.ShowText = false;
            this.xr_barcode1.Symbology = code128Generator1;
            // 
            // xrPanel2
            // 
            resources.ApplyResources(this.xrPanel2, "xrPanel2");
            this.xrPanel2.Name = "xrPanel2";
            // 
            // xr_barcode2
            // 
            resources.ApplyResources(this.xr_barcode2, "xr_barcode2");
            this.xr_barcode2.Name = "xr_barcode2";
            this.xr_barcode2.Symbology = code128Generator2;
            // 
            // xr_signature2
            // 
            resources.ApplyResources(this.xr_signature2, "xr_signature2");
            this.xr_signature2.Name = "xr_signature2";
            // 
            // xrTable7
            // 
            resources.ApplyResources(this.xrTable7, "xrTable7");
            this.xrTable7.Name = "xrTable7";
            // 
            // xrLabel7
            // 
            resources.ApplyResources(this.xrLabel7, "xrLabel7");
            this.xrLabel7.Name = "xrLabel7";
            // 
            // xrLabel8
            // 
            resources.ApplyResources(this.xrLabel8, "xrLabel8");
            this.xrLabel8.Name = "xrLabel8";
            // 
            // xrPanel1
            // 
            resources.ApplyResources(this.xrPanel1, "xrPanel1");
            this.xrPanel1.Name = "xrPanel1";
            // 
            // xr_signature1
            // 
            resources.ApplyResources(this.xr_signature1, "xr_signature1");
            this.xr_signature1.Name = "xr_signature1";
            // 
            // DetailReport1
            // 
            this.DetailReport1.DataMember = "Items";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Name = "Detail2";
            // 
            // xrTable5
            // 
            resources.ApplyResources(this.xrTable5, "xrTable5");
            this.xrTable5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTable5.BorderWidth = 1F;
            this.xrTable5.Name = "xrTable5";
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Name = "xrTableRow9";
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell58.Name = "xrTableCell58";
            this.xrTableCell27.Name = "xrTableCell27";
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell41.Name = "xrTableCell41";
            // 
            // modernHeaderStyle
            // 
            this.modernHeaderStyle.BackColor = System.Drawing.Color.FromArgb(47, 85, 151);
            this.modernHeaderStyle.BorderColor = System.Drawing.Color.White;
            this.modernHeaderStyle.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.modernHeaderStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            this.modernHeaderStyle.ForeColor = System.Drawing.Color.White;
            this.modernHeaderStyle.Name = "modernHeaderStyle";
            // 
            // modernDetailStyle
            // 
            this.modernDetailStyle.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.modernDetailStyle.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.modernDetailStyle.BorderWidth = 1F;
            this.modernDetailStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F);
            this.modernDetailStyle.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.modernDetailStyle.Name = "modernDetailStyle";
            this.modernDetailStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 2, 2, 100F);
            // 
            // modernAlternatingRowStyle
            // 
            this.modernAlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(244, 246, 248);
            this.modernAlternatingRowStyle.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.modernAlternatingRowStyle.BorderWidth = 1F;
            this.modernAlternatingRowStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F);
            this.modernAlternatingRowStyle.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.modernAlternatingRowStyle.Name = "modernAlternatingRowStyle";
            this.modernAlternatingRowStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 2, 2, 100F);
            // 
            // modernTotalsStyle
            // 
            this.modernTotalsStyle.BorderColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.modernTotalsStyle.BorderWidth = 1F;
            this.modernTotalsStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            this.modernTotalsStyle.ForeColor = System.Drawing.Color.FromArgb(55, 65, 81);
            this.modernTotalsStyle.Name = "modernTotalsStyle";
            this.modernTotalsStyle.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 2, 2, 100F);
            // 
            // modernAccentStyle
            // 
            this.modernAccentStyle.BackColor = System.Drawing.Color.FromArgb(241, 90, 41);
            this.modernAccentStyle.Font = new DevExpress.Drawing.DXFont("Segoe UI", 9F, DevExpress.Drawing.DXFontStyle.Bold);
            this.modernAccentStyle.ForeColor = System.Drawing.Color.White;
            this.modernAccentStyle.Name = "modernAccentStyle";
            // 
            // ModernInvoiceReport
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetailReport,
            this.PageHeader,
            this.ReportFooter,
            this.PageFooter,
            this.DetailReport1});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            resources.ApplyResources(this, "$this");
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] {
            this.modernHeaderStyle,
            this.modernDetailStyle,
            this.modernAlternatingRowStyle,
            this.modernTotalsStyle,
            this.modernAccentStyle});
            this.Version = "24.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.invoiceDetailsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.totalsTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paymentTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
