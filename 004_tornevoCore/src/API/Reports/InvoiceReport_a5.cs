/*
 * Builds an A5 invoice layout on the DevExpress reporting engine. The constructor sets the paper
 * kind, builds every band and control in InitializeComponent, then calls the inherited Init.
 * Layout geometry and label text come from the class's resource file through ApplyResources, so
 * the code here mostly places controls into bands, tables and rows and sets their borders, padding
 * and tags. One object data source typed to InvoiceForReport feeds the report and two detail
 * report bands: Payments prints first at level 0, then Items at level 1. Controls carry tag
 * strings such as {style_1}, invoice_value and row_hide_empty_withheld_a5, which this class sets
 * but never reads.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;
using tornevo.Core.Utils;
using Newtonsoft.Json;
using Spectre.Console;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    ///     A class that represents a invoice for reports.
    /// </summary>
    public class InvoiceReport_a5 : InvoiceReportCommon
    {
        /// <summary>
        ///     Initializes a new instance of the InvoiceReport_a5 class.
        /// </summary>
        /// <remarks>
        ///     This constructor initializes a new instance of the InvoiceReport_a5 class. It sets the ReportPaperKind to
        ///     ReportPaperKindEnum.A5 and calls the InitializeComponent method to initialize the components of the report.
        ///     Additionally, it calls the Init method with null arguments to set up the report template.
        /// </remarks>
        public InvoiceReport_a5()
        {
            // Set first, so the A5 value is already in place when InitializeComponent and Init
            // run.
            ReportPaperKind = ReportPaperKindEnum.A5;
            InitializeComponent();
            // Runs only after InitializeComponent, when every control field below has been
            // assigned; calling it earlier would leave those fields null.
            Init(null, null, null);
        }

        /// <summary>
        /// Page-header table with three rows, holding the invoice date and relative fields and the
        /// customer phone, occupation and tax-number cells. Two cells in its second row are tagged
        /// {VisibleForIndividual}.
        /// </summary>
        protected XRTable xrTable3;
        protected DetailBand Detail;
        protected PageFooterBand PageFooter;
        protected PageHeaderBand PageHeader;
        protected TopMarginBand TopMargin;
        protected BottomMarginBand BottomMargin;
        /// <summary>
        /// Shared by the report and both detail report bands. It is created with the components
        /// container, so Dispose releases it, and it is also registered in ComponentStorage.
        /// </summary>
        protected DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        protected XRTableRow xrTableRow2;
        protected XRTableCell xrTableCell4;
        protected XRTableCell invi_date;
        protected XRTableRow xrTableRow4;
        protected XRTableCell xrTableCell12;
        protected XRTableCell xrTableCell13;
        protected XRTableCell xrTableCell14;
        protected XRTableCell xrTableCell15;
        protected XRTableCell invi_relative;
        protected XRTableRow xrTableRow6;
        protected XRTableCell cust_occupation;
        protected XRTableCell xrTableCell23;
        protected XRTableCell xrTableCell26;
        protected XRTableCell cust_phone;
        protected XRTableCell xrTableCell52;
        protected XRTableCell cust_afm;
        protected XRTableCell xrTableCell56;
        /// <summary>
        /// Evaluates to CustomerNewBalance when ShowCustomer is true, otherwise null.
        /// </summary>
        protected CalculatedField show_newbalance;
        /// <summary>
        /// Evaluates to CustomerPreviousBalance when ShowCustomer is true, otherwise an empty
        /// string. So with ShowCustomer false, this field yields '' while show_newbalance yields
        /// null.
        /// </summary>
        protected CalculatedField show_prevbalance;
        /// <summary>
        /// Declared without a modifier, so it is private, unlike most controls here. It sits in the
        /// page header next to the tables.
        /// </summary>
        XRSubreport xrsubreport_header;
        /// <summary>
        /// Sits in the top margin and is anchored to the bottom edge, so it stays next to the page
        /// body if the margin height changes.
        /// </summary>
        protected XRPageInfo xrPageInfo_top;
        protected XRPageInfo xrPageInfo_bottom;
        /// <summary>
        /// Header row for the payments list. Its six cells line up with the six cells of xrTable1's
        /// row, so a column added or removed in one table must be matched in the other.
        /// </summary>
        protected XRTable xrTable6;
        protected XRTableRow xrTableRow10;
        protected XRTableCell xrTableCell42;
        protected XRTableCell xrTableCell43;
        protected XRTableCell xrTableCell44;
        protected XRTableCell xrTableCell45;
        protected XRTableCell xrTableCell46;
        /// <summary>
        /// Header row for the item lines. Its nine cells line up with the nine cells of xrTable5,
        /// so both tables must change together.
        /// </summary>
        protected XRTable xrTable2;
        protected XRTableRow xrTableRow3;
        protected XRTableCell colitem_code;
        protected XRTableCell colinvt_desc;
        protected XRTableCell colinvt_uvalue;
        protected XRTableCell colinvt_discount;
        protected XRTableCell colinvt_net;
        protected XRTableCell colinvt_tax;
        protected XRTableCell colinvt_total;
        /// <summary>
        /// Repeats Detail1 once for each entry in the Payments member. Level 0 makes it print
        /// before DetailReport1.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        /// <summary>
        /// Repeats Detail2 once for each entry in the Items member. Level 1 places it after the
        /// payments.
        /// </summary>
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        protected XRTable xrTable1;
        protected XRTableRow xrTableRow1;
        protected XRTableCell xrTableCell1;
        protected XRTableCell xrTableCell70;
        protected XRTableCell xrTableCell2;
        protected XRTableCell xrTableCell6;
        protected XRTableCell xrTableCell71;
        protected XRTable xrTable5;
        protected XRTableRow xrTableRow9;
        protected XRTableCell xrTableCell31;
        protected XRTableCell xrTableCell36;
        protected XRTableCell xrTableCell37;
        protected XRTableCell xrTableCell38;
        protected XRTableCell xrTableCell39;
        protected XRTableCell xrTableCell40;
        protected XRTableCell xrTableCell41;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        /// <summary>
        /// Footer panel tagged xrpanel_footer_basic. It holds the QR code, a signature picture, the
        /// totals table xrTable4 and two labels. It sits in the page footer, so it repeats on every
        /// page.
        /// </summary>
        private XRPanel xrPanel1;
        /// <summary>
        /// Totals table with eight rows. Row 20 is tagged row_hide_empty_withheld_a5, and rows 11
        /// and 12 are tagged row_hide_empty_extra_a5. The last row has one cell spanning two rows.
        /// </summary>
        protected XRTable xrTable4;
        protected XRTableRow xrTableRow17;
        protected XRTableCell PaymentsAnalysis;
        protected XRTableCell total_net;
        protected XRTableCell invt_tax;
        protected XRTableCell total_tax2;
        protected XRTableCell total_discount;
        protected XRTableCell xrTableCell81;
        protected XRTableRow xrTableRow18;
        protected XRTableCell xrTableCell131;
        protected XRTableCell xrTableCell133;
        protected XRTableCell xrTableCell7;
        protected XRTableCell xrTableCell10;
        /// <summary>
        /// Bound to FPAAmount_1 and formatted with {0:c2}, which prints a currency value with two
        /// decimals in the current culture; for example, 12.5 prints as 12.50 plus the culture's
        /// currency sign.
        /// </summary>
        protected XRTableCell xrTableCell5;
        protected XRTableCell net_total;
        protected XRTableCell xrTableCell88;
        protected XRTableRow xrTableRow19;
        protected XRTableCell xrTableCell142;
        protected XRTableCell xrTableCell144;
        protected XRTableCell xrTableCell22;
        protected XRTableCell xrTableCell19;
        protected XRTableCell xrTableCell93;
        protected XRTableCell total_tax;
        protected XRTableCell xrTableCell95;
        protected XRTableRow xrTableRow20;
        protected XRTableCell xrTableCell121;
        private XRTableCell xrTableCell9;
        protected XRTableCell xrTableCell32;
        protected XRTableCell xrTableCell29;
        protected XRTableCell xrTableCell8;
        protected XRTableCell invi_dtax_amount_print;
        /// <summary>
        /// Tagged {onlywithdtax} and drawn without borders.
        /// </summary>
        protected XRTableCell xrTableCell134;
        protected XRTableCell xrTableCell109;
        protected XRTableRow xrTableRow22;
        protected XRTableCell NewCustomerDebt;
        protected XRTableCell invi_totalafterdtax;
        protected XRTableCell xrTableCell116;
        private XRTableRow xrTableRow5;
        private XRTableCell xrTableCell3;
        /// <summary>
        /// Second page-footer panel, tagged xrpanel_footer_payments. It holds its own signature
        /// picture, the balance table xrTable7 and two labels.
        /// </summary>
        private XRPanel xrPanel2;
        protected XRTable xrTable7;
        protected XRTableRow xrTableRow14;
        protected XRTableCell xrTableCell67;
        protected XRTableCell xrTableCell68;
        protected XRTableCell xrTableCell69;
        protected XRTableCell xrTableCell72;
        protected XRTableCell xrTableCell73;
        protected XRTableCell xrTableCell74;
        private XRTableRow xrTableRow15;
        private XRTableCell xrTableCell75;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        protected XRTableCell xrTableCell11;
        protected XRTableCell xrTableCell16;
        /// <summary>
        /// Has no controls of its own; KeepTogether and PrintAtBottom push it to the foot of the
        /// last page as one block.
        /// </summary>
        protected ReportFooterBand ReportFooter;
        private XRTableCell xrTableCell17;
        protected XRTableCell xrTableCell18;
        private XRTableCell xrTableCell21;
        protected XRTableCell xrTableCell90;
        /// <summary>
        /// This picture box and xrPictureBox1 both carry the tag xr_signature, one in each footer
        /// panel, and both use Squeeze sizing so an image can only be shrunk to fit, never
        /// enlarged.
        /// </summary>
        private XRPictureBox xr_signature1;
        private XRPictureBox xrPictureBox1;
        protected XRTableCell xrTableCell20;
        protected XRTableCell xrTableCell24;
        protected XRTableCell colinvt_unitmeasurement;
        protected XRTableCell colinvt_quantity_dec;
        private XRTableCell xrTableCell25;
        private XRTableCell xrTableCell27;
        /// <summary>
        /// QR symbology with byte compaction; AutoModule sizes the modules to the control, and
        /// ShowText is off, so only the code itself is drawn.
        /// </summary>
        private XRBarCode xr_barcode;
        private XRTable xrTable8;
        private XRTableRow xrTableRow16;
        private XRTableCell xrTableCell79;
        private XRTableCell xrTableCell84;
        private XRTableCell xrTableCell61;
        private XRTableCell xrTableCell62;
        private XRTableRow xrTableRow8;
        private XRTableCell xrTableCell28;
        private XRTableCell xrTableCell77;
        private XRTableCell xrTableCell83;
        private XRTableCell xrTableCell85;
        private XRTableRow xrTableRow28;
        private XRTableCell xrTableCell86;
        private XRTableCell xrTableCell87;
        private XRTableCell xrTableCell92;
        private XRTableCell xrTableCell94;
        private XRTableRow xrTableRow33;
        private XRTableCell xrTableCell60;
        private XRTableCell xrTableCell78;
        private XRTableCell xrTableCell80;
        private XRTableCell xrTableCell82;
        private XRTableRow xrTableRow29;
        private XRTableCell xrTableCell97;
        private XRTableCell xrTableCell98;
        private XRTableCell xrTableCell101;
        private XRTableCell xrTableCell103;
        private XRTableRow xrTableRow11;
        private XRTableCell xrTableCell34;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell47;
        private XRTableCell xrTableCell48;
        private XRTableCell xrTableCell49;
        private XRTableCell xrTableCell50;
        private XRTableCell xrTableCell53;
        private XRTableRow xrTableRow12;
        private XRTableCell xrTableCell51;
        private XRTableCell xrTableCell54;
        private XRTableCell xrTableCell55;
        private XRTableCell xrTableCell57;
        private XRTableCell xrTableCell58;
        private XRTableCell xrTableCell59;
        private XRTableCell xrTableCell63;
        private XRTableCell xrTableCell65;
        private XRTableCell xrTableCell89;
        private XRTableCell xrTableCell66;
        private XRTableCell xrTableCell76;
        /// <summary>
        /// Created at the start of InitializeComponent; it stays null if that method never ran,
        /// which is why Dispose checks it.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        ///     Dispose  the components of the report.
        /// </summary>
        /// <param name="disposing">true if the components should be disposed; false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container only during an explicit dispose, not during finalization, and
            // skips it when the container was never created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Called in every case, so base-class resources are released whether or not the
            // container existed.
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        ///     Initializes the components of the report.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceReport_a5));
            var qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();

            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            xrPageInfo_top = new XRPageInfo();
            BottomMargin = new BottomMarginBand();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrPageInfo_bottom = new XRPageInfo();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            PageHeader = new PageHeaderBand();
            xrTable8 = new XRTable();
            xrTableRow16 = new XRTableRow();
            xrTableCell79 = new XRTableCell();
            xrTableCell84 = new XRTableCell();
            xrTableCell61 = new XRTableCell();
            xrTableCell62 = new XRTableCell();
            xrTableRow8 = new XRTableRow();
            xrTableCell28 = new XRTableCell();
            xrTableCell77 = new XRTableCell();
            xrTableCell83 = new XRTableCell();
            xrTableCell85 = new XRTableCell();
            xrTableRow28 = new XRTableRow();
            xrTableCell86 = new XRTableCell();
            xrTableCell87 = new XRTableCell();
            xrTableCell92 = new XRTableCell();
            xrTableCell94 = new XRTableCell();
            xrTableRow33 = new XRTableRow();
            xrTableCell60 = new XRTableCell();
            xrTableCell78 = new XRTableCell();
            xrTableCell80 = new XRTableCell();
            xrTableCell82 = new XRTableCell();
            xrTableRow29 = new XRTableRow();
            xrTableCell97 = new XRTableCell();
            xrTableCell98 = new XRTableCell();
            xrTableCell101 = new XRTableCell();
            xrTableCell103 = new XRTableCell();
            xrTable6 = new XRTable();
            xrTableRow10 = new XRTableRow();
            xrTableCell42 = new XRTableCell();
            xrTableCell43 = new XRTableCell();
            xrTableCell44 = new XRTableCell();
            xrTableCell45 = new XRTableCell();
            xrTableCell17 = new XRTableCell();
            xrTableCell46 = new XRTableCell();
            xrTable2 = new XRTable();
            xrTableRow3 = new XRTableRow();
            colitem_code = new XRTableCell();
            colinvt_desc = new XRTableCell();
            colinvt_quantity_dec = new XRTableCell();
            colinvt_unitmeasurement = new XRTableCell();
            colinvt_uvalue = new XRTableCell();
            colinvt_discount = new XRTableCell();
            colinvt_net = new XRTableCell();
            colinvt_tax = new XRTableCell();
            colinvt_total = new XRTableCell();
            xrsubreport_header = new XRSubreport();
            xrTable3 = new XRTable();
            xrTableRow2 = new XRTableRow();
            xrTableCell4 = new XRTableCell();
            xrTableCell14 = new XRTableCell();
            invi_date = new XRTableCell();
            xrTableCell15 = new XRTableCell();
            invi_relative = new XRTableCell();
            xrTableCell26 = new XRTableCell();
            xrTableRow4 = new XRTableRow();
            xrTableCell12 = new XRTableCell();
            xrTableCell11 = new XRTableCell();
            xrTableCell65 = new XRTableCell();
            xrTableCell89 = new XRTableCell();
            xrTableCell16 = new XRTableCell();
            xrTableCell13 = new XRTableCell();
            cust_phone = new XRTableCell();
            xrTableCell52 = new XRTableCell();
            xrTableRow6 = new XRTableRow();
            cust_occupation = new XRTableCell();
            xrTableCell23 = new XRTableCell();
            xrTableCell66 = new XRTableCell();
            xrTableCell76 = new XRTableCell();
            cust_afm = new XRTableCell();
            xrTableCell27 = new XRTableCell();
            xrTableCell56 = new XRTableCell();
            xrTableCell25 = new XRTableCell();
            PageFooter = new PageFooterBand();
            xrPanel2 = new XRPanel();
            xrPictureBox1 = new XRPictureBox();
            xrTable7 = new XRTable();
            xrTableRow14 = new XRTableRow();
            xrTableCell67 = new XRTableCell();
            xrTableCell68 = new XRTableCell();
            xrTableCell69 = new XRTableCell();
            xrTableCell72 = new XRTableCell();
            xrTableCell73 = new XRTableCell();
            xrTableCell74 = new XRTableCell();
            xrTableRow15 = new XRTableRow();
            xrTableCell75 = new XRTableCell();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrPanel1 = new XRPanel();
            xr_barcode = new XRBarCode();
            xr_signature1 = new XRPictureBox();
            xrTable4 = new XRTable();
            xrTableRow17 = new XRTableRow();
            PaymentsAnalysis = new XRTableCell();
            total_net = new XRTableCell();
            invt_tax = new XRTableCell();
            total_tax2 = new XRTableCell();
            total_discount = new XRTableCell();
            xrTableCell81 = new XRTableCell();
            xrTableRow18 = new XRTableRow();
            xrTableCell131 = new XRTableCell();
            xrTableCell133 = new XRTableCell();
            xrTableCell7 = new XRTableCell();
            xrTableCell10 = new XRTableCell();
            xrTableCell5 = new XRTableCell();
            net_total = new XRTableCell();
            xrTableCell88 = new XRTableCell();
            xrTableRow19 = new XRTableRow();
            xrTableCell142 = new XRTableCell();
            xrTableCell144 = new XRTableCell();
            xrTableCell22 = new XRTableCell();
            xrTableCell19 = new XRTableCell();
            xrTableCell93 = new XRTableCell();
            total_tax = new XRTableCell();
            xrTableCell95 = new XRTableCell();
            xrTableRow20 = new XRTableRow();
            xrTableCell121 = new XRTableCell();
            xrTableCell9 = new XRTableCell();
            xrTableCell32 = new XRTableCell();
            xrTableCell29 = new XRTableCell();
            xrTableCell8 = new XRTableCell();
            invi_dtax_amount_print = new XRTableCell();
            xrTableCell134 = new XRTableCell();
            xrTableCell109 = new XRTableCell();
            xrTableRow11 = new XRTableRow();
            xrTableCell34 = new XRTableCell();
            xrTableCell35 = new XRTableCell();
            xrTableCell47 = new XRTableCell();
            xrTableCell48 = new XRTableCell();
            xrTableCell49 = new XRTableCell();
            xrTableCell50 = new XRTableCell();
            xrTableCell53 = new XRTableCell();
            xrTableRow12 = new XRTableRow();
            xrTableCell51 = new XRTableCell();
            xrTableCell54 = new XRTableCell();
            xrTableCell55 = new XRTableCell();
            xrTableCell57 = new XRTableCell();
            xrTableCell58 = new XRTableCell();
            xrTableCell59 = new XRTableCell();
            xrTableCell63 = new XRTableCell();
            xrTableRow22 = new XRTableRow();
            NewCustomerDebt = new XRTableCell();
            xrTableCell21 = new XRTableCell();
            xrTableCell90 = new XRTableCell();
            invi_totalafterdtax = new XRTableCell();
            xrTableCell116 = new XRTableCell();
            xrTableRow5 = new XRTableRow();
            xrTableCell3 = new XRTableCell();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            show_newbalance = new CalculatedField();
            show_prevbalance = new CalculatedField();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrTable1 = new XRTable();
            xrTableRow1 = new XRTableRow();
            xrTableCell1 = new XRTableCell();
            xrTableCell70 = new XRTableCell();
            xrTableCell2 = new XRTableCell();
            xrTableCell6 = new XRTableCell();
            xrTableCell18 = new XRTableCell();
            xrTableCell71 = new XRTableCell();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrTable5 = new XRTable();
            xrTableRow9 = new XRTableRow();
            xrTableCell31 = new XRTableCell();
            xrTableCell36 = new XRTableCell();
            xrTableCell24 = new XRTableCell();
            xrTableCell20 = new XRTableCell();
            xrTableCell37 = new XRTableCell();
            xrTableCell38 = new XRTableCell();
            xrTableCell39 = new XRTableCell();
            xrTableCell40 = new XRTableCell();
            xrTableCell41 = new XRTableCell();
            ReportFooter = new ReportFooterBand();
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            resources.ApplyResources(Detail, "Detail");
            Detail.Expanded = false;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TopMargin
            // 
            TopMargin.Controls.AddRange(new XRControl[] {
            xrPageInfo_top});
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPageInfo_top
            // 
            xrPageInfo_top.AnchorVertical = VerticalAnchorStyles.Bottom;
            resources.ApplyResources(xrPageInfo_top, "xrPageInfo_top");
            xrPageInfo_top.Name = "xrPageInfo_top";
            xrPageInfo_top.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo_top.StylePriority.UseTextAlignment = false;
            xrPageInfo_top.Tag = "xrPageInfo_top";
            // 
            // BottomMargin
            // 
            BottomMargin.Controls.AddRange(new XRControl[] {
            xrLabel4,
            xrLabel3,
            xrPageInfo_bottom});
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel4
            // 
            resources.ApplyResources(xrLabel4, "xrLabel4");
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel3
            // 
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.StylePriority.UseFont = false;
            // 
            // xrPageInfo_bottom
            // 
            resources.ApplyResources(xrPageInfo_bottom, "xrPageInfo_bottom");
            xrPageInfo_bottom.Name = "xrPageInfo_bottom";
            xrPageInfo_bottom.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo_bottom.StylePriority.UseTextAlignment = false;
            xrPageInfo_bottom.Tag = "xrPageInfo_bottom";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(tornevo.Core.ORM.Model.InvoiceForReport);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] {
            xrTable8,
            xrTable6,
            xrTable2,
            xrsubreport_header,
            xrTable3});
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            // 
            // xrTable8
            // 
            resources.ApplyResources(xrTable8, "xrTable8");
            xrTable8.Name = "xrTable8";
            xrTable8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTable8.Rows.AddRange(new XRTableRow[] {
            xrTableRow16,
            xrTableRow8,
            xrTableRow28,
            xrTableRow33,
            xrTableRow29});
            xrTable8.StylePriority.UsePadding = false;
            xrTable8.StylePriority.UseTextAlignment = false;
            xrTable8.Tag = "xrtable_cf";
            // 
            // xrTableRow16
            // 
            xrTableRow16.Cells.AddRange(new XRTableCell[] {
            xrTableCell79,
            xrTableCell84,
            xrTableCell61,
            xrTableCell62});
            resources.ApplyResources(xrTableRow16, "xrTableRow16");
            xrTableRow16.Name = "xrTableRow16";
            // 
            // xrTableCell79
            // 
            xrTableCell79.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell79.CanShrink = true;
            resources.ApplyResources(xrTableCell79, "xrTableCell79");            
            xrTableCell79.Multiline = true;
            xrTableCell79.Name = "xrTableCell79";
            xrTableCell79.StylePriority.UseBorders = false;
            xrTableCell79.WordWrap = false;
            // 
            // xrTableCell84
            // 
            xrTableCell84.CanShrink = true;
            xrTableCell84.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell84, "xrTableCell84");            
            xrTableCell84.Multiline = true;
            xrTableCell84.Name = "xrTableCell84";
            xrTableCell84.StylePriority.UseBorders = false;
            // 
            // xrTableCell61
            // 
            xrTableCell61.CanShrink = true;
            xrTableCell61.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell61, "xrTableCell61");            
            xrTableCell61.Multiline = true;
            xrTableCell61.Name = "xrTableCell61";
            xrTableCell61.StylePriority.UseBorders = false;
            xrTableCell61.WordWrap = false;
            // 
            // xrTableCell62
            // 
            xrTableCell62.CanShrink = true;
            xrTableCell62.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell62, "xrTableCell62");            
            xrTableCell62.Multiline = true;
            xrTableCell62.Name = "xrTableCell62";
            xrTableCell62.StylePriority.UseBorders = false;
            // 
            // xrTableRow8
            // 
            xrTableRow8.Cells.AddRange(new XRTableCell[] {
            xrTableCell28,
            xrTableCell77,
            xrTableCell83,
            xrTableCell85});
            resources.ApplyResources(xrTableRow8, "xrTableRow8");
            xrTableRow8.Name = "xrTableRow8";
            // 
            // xrTableCell28
            // 
            xrTableCell28.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell28.CanShrink = true;
            resources.ApplyResources(xrTableCell28, "xrTableCell28");            
            xrTableCell28.Multiline = true;
            xrTableCell28.Name = "xrTableCell28";
            xrTableCell28.StylePriority.UseBorders = false;
            xrTableCell28.WordWrap = false;
            // 
            // xrTableCell77
            // 
            xrTableCell77.CanShrink = true;
            resources.ApplyResources(xrTableCell77, "xrTableCell77");            
            xrTableCell77.Multiline = true;
            xrTableCell77.Name = "xrTableCell77";
            // 
            // xrTableCell83
            // 
            xrTableCell83.CanShrink = true;
            resources.ApplyResources(xrTableCell83, "xrTableCell83");            
            xrTableCell83.Multiline = true;
            xrTableCell83.Name = "xrTableCell83";
            xrTableCell83.WordWrap = false;
            // 
            // xrTableCell85
            // 
            xrTableCell85.CanShrink = true;
            xrTableCell85.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell85, "xrTableCell85");            
            xrTableCell85.Multiline = true;
            xrTableCell85.Name = "xrTableCell85";
            xrTableCell85.StylePriority.UseBorders = false;
            // 
            // xrTableRow28
            // 
            xrTableRow28.Cells.AddRange(new XRTableCell[] {
            xrTableCell86,
            xrTableCell87,
            xrTableCell92,
            xrTableCell94});
            resources.ApplyResources(xrTableRow28, "xrTableRow28");
            xrTableRow28.Name = "xrTableRow28";
            // 
            // xrTableCell86
            // 
            xrTableCell86.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell86.CanShrink = true;
            resources.ApplyResources(xrTableCell86, "xrTableCell86");            
            xrTableCell86.Multiline = true;
            xrTableCell86.Name = "xrTableCell86";
            xrTableCell86.StylePriority.UseBorders = false;
            xrTableCell86.WordWrap = false;
            // 
            // xrTableCell87
            // 
            xrTableCell87.CanShrink = true;
            resources.ApplyResources(xrTableCell87, "xrTableCell87");            
            xrTableCell87.Multiline = true;
            xrTableCell87.Name = "xrTableCell87";
            // 
            // xrTableCell92
            // 
            xrTableCell92.CanShrink = true;
            resources.ApplyResources(xrTableCell92, "xrTableCell92");            
            xrTableCell92.Multiline = true;
            xrTableCell92.Name = "xrTableCell92";
            xrTableCell92.WordWrap = false;
            // 
            // xrTableCell94
            // 
            xrTableCell94.CanShrink = true;
            xrTableCell94.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell94, "xrTableCell94");            
            xrTableCell94.Multiline = true;
            xrTableCell94.Name = "xrTableCell94";
            xrTableCell94.StylePriority.UseBorders = false;
            // 
            // xrTableRow33
            // 
            xrTableRow33.Cells.AddRange(new XRTableCell[] {
            xrTableCell60,
            xrTableCell78,
            xrTableCell80,
            xrTableCell82});
            resources.ApplyResources(xrTableRow33, "xrTableRow33");
            xrTableRow33.Name = "xrTableRow33";
            // 
            // xrTableCell60
            // 
            xrTableCell60.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell60.CanShrink = true;
            resources.ApplyResources(xrTableCell60, "xrTableCell60");            
            xrTableCell60.Multiline = true;
            xrTableCell60.Name = "xrTableCell60";
            xrTableCell60.StylePriority.UseBorders = false;
            // 
            // xrTableCell78
            // 
            xrTableCell78.CanShrink = true;
            resources.ApplyResources(xrTableCell78, "xrTableCell78");            
            xrTableCell78.Multiline = true;
            xrTableCell78.Name = "xrTableCell78";
            // 
            // xrTableCell80
            // 
            xrTableCell80.CanShrink = true;
            resources.ApplyResources(xrTableCell80, "xrTableCell80");            
            xrTableCell80.Multiline = true;
            xrTableCell80.Name = "xrTableCell80";
            // 
            // xrTableCell82
            // 
            xrTableCell82.CanShrink = true;
            xrTableCell82.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell82, "xrTableCell82");            
            xrTableCell82.Multiline = true;
            xrTableCell82.Name = "xrTableCell82";
            xrTableCell82.StylePriority.UseBorders = false;
            // 
            // xrTableRow29
            // 
            xrTableRow29.Cells.AddRange(new XRTableCell[] {
            xrTableCell97,
            xrTableCell98,
            xrTableCell101,
            xrTableCell103});
            resources.ApplyResources(xrTableRow29, "xrTableRow29");
            xrTableRow29.Name = "xrTableRow29";
            // 
            // xrTableCell97
            // 
            xrTableCell97.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell97.CanShrink = true;
            resources.ApplyResources(xrTableCell97, "xrTableCell97");            
            xrTableCell97.Multiline = true;
            xrTableCell97.Name = "xrTableCell97";
            xrTableCell97.StylePriority.UseBorders = false;
            xrTableCell97.WordWrap = false;
            // 
            // xrTableCell98
            // 
            xrTableCell98.CanShrink = true;
            xrTableCell98.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell98, "xrTableCell98");            
            xrTableCell98.Multiline = true;
            xrTableCell98.Name = "xrTableCell98";
            xrTableCell98.StylePriority.UseBorders = false;
            // 
            // xrTableCell101
            // 
            xrTableCell101.CanShrink = true;
            xrTableCell101.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell101, "xrTableCell101");            
            xrTableCell101.Multiline = true;
            xrTableCell101.Name = "xrTableCell101";
            xrTableCell101.StylePriority.UseBorders = false;
            xrTableCell101.WordWrap = false;
            // 
            // xrTableCell103
            // 
            xrTableCell103.CanShrink = true;
            xrTableCell103.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell103, "xrTableCell103");            
            xrTableCell103.Multiline = true;
            xrTableCell103.Name = "xrTableCell103";
            xrTableCell103.StylePriority.UseBorders = false;
            // 
            // xrTable6
            // 
            xrTable6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable6, "xrTable6");
            xrTable6.Name = "xrTable6";
            xrTable6.Rows.AddRange(new XRTableRow[] {
            xrTableRow10});
            xrTable6.StylePriority.UseBorders = false;
            xrTable6.StylePriority.UseFont = false;
            xrTable6.StylePriority.UsePadding = false;
            xrTable6.StylePriority.UseTextAlignment = false;
            xrTable6.Tag = "xrtable_header_payments";
            // 
            // xrTableRow10
            // 
            xrTableRow10.Cells.AddRange(new XRTableCell[] {
            xrTableCell42,
            xrTableCell43,
            xrTableCell44,
            xrTableCell45,
            xrTableCell17,
            xrTableCell46});
            resources.ApplyResources(xrTableRow10, "xrTableRow10");
            xrTableRow10.Name = "xrTableRow10";
            // 
            // xrTableCell42
            // 
            xrTableCell42.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell42.CanShrink = true;
            resources.ApplyResources(xrTableCell42, "xrTableCell42");
            xrTableCell42.Name = "xrTableCell42";
            xrTableCell42.StylePriority.UseBorders = false;
            xrTableCell42.StylePriority.UseFont = false;
            xrTableCell42.StylePriority.UsePadding = false;
            xrTableCell42.Tag = "{style_1}";
            // 
            // xrTableCell43
            // 
            xrTableCell43.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell43.CanShrink = true;
            resources.ApplyResources(xrTableCell43, "xrTableCell43");
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.StylePriority.UseBorders = false;
            xrTableCell43.StylePriority.UseFont = false;
            xrTableCell43.Tag = "{style_1}";
            // 
            // xrTableCell44
            // 
            xrTableCell44.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell44.CanShrink = true;
            resources.ApplyResources(xrTableCell44, "xrTableCell44");
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.StylePriority.UseBorders = false;
            xrTableCell44.StylePriority.UseFont = false;
            xrTableCell44.Tag = "{style_1}";
            // 
            // xrTableCell45
            // 
            xrTableCell45.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell45.CanShrink = true;
            resources.ApplyResources(xrTableCell45, "xrTableCell45");
            xrTableCell45.Name = "xrTableCell45";
            xrTableCell45.StylePriority.UseBorders = false;
            xrTableCell45.StylePriority.UseFont = false;
            xrTableCell45.Tag = "{style_1}";
            // 
            // xrTableCell17
            // 
            xrTableCell17.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            xrTableCell17.Name = "xrTableCell17";
            xrTableCell17.StylePriority.UseBorders = false;
            xrTableCell17.Tag = "{style_1}";
            // 
            // xrTableCell46
            // 
            xrTableCell46.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell46.CanShrink = true;
            resources.ApplyResources(xrTableCell46, "xrTableCell46");
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.StylePriority.UseBorders = false;
            xrTableCell46.StylePriority.UseFont = false;
            xrTableCell46.Tag = "{style_1}";
            // 
            // xrTable2
            // 
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new XRTableRow[] {
            xrTableRow3});
            xrTable2.StylePriority.UseBorders = false;
            
            xrTable2.StylePriority.UsePadding = false;
            xrTable2.StylePriority.UseTextAlignment = false;
            xrTable2.Tag = "xrtable_header_items";
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new XRTableCell[] {
            colitem_code,
            colinvt_desc,
            colinvt_quantity_dec,
            colinvt_unitmeasurement,
            colinvt_uvalue,
            colinvt_discount,
            colinvt_net,
            colinvt_tax,
            colinvt_total});
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            xrTableRow3.Name = "xrTableRow3";
            // 
            // colitem_code
            // 
            colitem_code.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colitem_code, "colitem_code");
            colitem_code.Name = "colitem_code";
            colitem_code.StylePriority.UseBorders = false;
            colitem_code.StylePriority.UseFont = false;
            colitem_code.Tag = "{style_1}";
            // 
            // colinvt_desc
            // 
            colinvt_desc.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_desc, "colinvt_desc");
            colinvt_desc.Name = "colinvt_desc";
            colinvt_desc.StylePriority.UseBorders = false;
            colinvt_desc.StylePriority.UseFont = false;
            colinvt_desc.Tag = "{style_1}";
            // 
            // colinvt_quantity_dec
            // 
            colinvt_quantity_dec.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_quantity_dec, "colinvt_quantity_dec");
            colinvt_quantity_dec.Name = "colinvt_quantity_dec";
            colinvt_quantity_dec.StylePriority.UseBorders = false;
            colinvt_quantity_dec.StylePriority.UseFont = false;
            colinvt_quantity_dec.Tag = "{style_1}";
            // 
            // colinvt_unitmeasurement
            // 
            colinvt_unitmeasurement.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_unitmeasurement, "colinvt_unitmeasurement");
            colinvt_unitmeasurement.Name = "colinvt_unitmeasurement";
            colinvt_unitmeasurement.StylePriority.UseBorders = false;
            colinvt_unitmeasurement.StylePriority.UseFont = false;
            colinvt_unitmeasurement.Tag = "{style_1}";
            // 
            // colinvt_uvalue
            // 
            colinvt_uvalue.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_uvalue, "colinvt_uvalue");
            colinvt_uvalue.Name = "colinvt_uvalue";
            colinvt_uvalue.StylePriority.UseBorders = false;
            colinvt_uvalue.StylePriority.UseFont = false;
            colinvt_uvalue.Tag = "{style_1}";
            // 
            // colinvt_discount
            // 
            colinvt_discount.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_discount, "colinvt_discount");
            colinvt_discount.Name = "colinvt_discount";
            colinvt_discount.StylePriority.UseBorders = false;
            colinvt_discount.StylePriority.UseFont = false;
            colinvt_discount.Tag = "{style_1}";
            // 
            // colinvt_net
            // 
            colinvt_net.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_net, "colinvt_net");
            colinvt_net.Name = "colinvt_net";
            colinvt_net.StylePriority.UseBorders = false;
            colinvt_net.StylePriority.UseFont = false;
            colinvt_net.Tag = "{style_1}";
            // 
            // colinvt_tax
            // 
            colinvt_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(colinvt_tax, "colinvt_tax");
            colinvt_tax.Name = "colinvt_tax";
            colinvt_tax.StylePriority.UseBorders = false;
            colinvt_tax.StylePriority.UseFont = false;
            colinvt_tax.Tag = "{style_1}";
            // 
            // colinvt_total
            // 
            colinvt_total.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(colinvt_total, "colinvt_total");
            colinvt_total.Name = "colinvt_total";
            colinvt_total.StylePriority.UseBorders = false;
            colinvt_total.StylePriority.UseFont = false;
            colinvt_total.Tag = "{style_1}";
            // 
            // xrsubreport_header
            // 
            resources.ApplyResources(xrsubreport_header, "xrsubreport_header");
            xrsubreport_header.Name = "xrsubreport_header";
            // 
            // xrTable3
            // 
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new XRTableRow[] {
            xrTableRow2,
            xrTableRow4,
            xrTableRow6});
            xrTable3.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new XRTableCell[] {
            xrTableCell4,
            xrTableCell14,
            invi_date,
            xrTableCell15,
            invi_relative,
            xrTableCell26});
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            xrTableRow2.Name = "xrTableRow2";
            // 
            // xrTableCell4
            // 
            xrTableCell4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseBorderColor = false;
            xrTableCell4.StylePriority.UseBorderDashStyle = false;
            xrTableCell4.StylePriority.UseFont = false;
            xrTableCell4.StylePriority.UseForeColor = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Tag = "{style_1}";
            // 
            // xrTableCell14
            // 
            xrTableCell14.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Padding = new PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell14.StylePriority.UseBorders = false;
            xrTableCell14.StylePriority.UseFont = false;
            xrTableCell14.StylePriority.UsePadding = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            xrTableCell14.Tag = "{style_1}";
            // 
            // invi_date
            // 
            invi_date.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(invi_date, "invi_date");            
            invi_date.Multiline = true;
            invi_date.Name = "invi_date";
            invi_date.StylePriority.UseBorders = false;
            invi_date.StylePriority.UseFont = false;
            invi_date.StylePriority.UseTextAlignment = false;
            invi_date.Tag = "{style_1} {labels}";
            // 
            // xrTableCell15
            // 
            xrTableCell15.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseBorders = false;
            xrTableCell15.StylePriority.UseTextAlignment = false;
            xrTableCell15.Tag = "{style_1}";
            // 
            // invi_relative
            // 
            invi_relative.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(invi_relative, "invi_relative");
            invi_relative.Name = "invi_relative";
            invi_relative.StylePriority.UseBorders = false;
            invi_relative.StylePriority.UseFont = false;
            invi_relative.StylePriority.UseTextAlignment = false;
            invi_relative.Tag = "{style_1}";
            // 
            // xrTableCell26
            // 
            xrTableCell26.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell26, "xrTableCell26");
            xrTableCell26.Name = "xrTableCell26";
            xrTableCell26.StylePriority.UseBorders = false;
            xrTableCell26.StylePriority.UseTextAlignment = false;
            xrTableCell26.Tag = "{style_1}";
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new XRTableCell[] {
            xrTableCell12,
            xrTableCell11,
            xrTableCell65,
            xrTableCell89,
            xrTableCell16,
            xrTableCell13,
            cust_phone,
            xrTableCell52});
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            xrTableRow4.Name = "xrTableRow4";
            // 
            // xrTableCell12
            // 
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell12, "xrTableCell12");            
            xrTableCell12.Multiline = true;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell11
            // 
            xrTableCell11.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            xrTableCell11.Name = "xrTableCell11";
            xrTableCell11.StylePriority.UseBorders = false;
            xrTableCell11.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell65
            // 
            xrTableCell65.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell65, "xrTableCell65");            
            xrTableCell65.Multiline = true;
            xrTableCell65.Name = "xrTableCell65";
            xrTableCell65.StylePriority.UseBorders = false;
            xrTableCell65.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell89
            // 
            xrTableCell89.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell89, "xrTableCell89");
            xrTableCell89.Name = "xrTableCell89";
            xrTableCell89.StylePriority.UseBorders = false;
            xrTableCell89.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell16
            // 
            xrTableCell16.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.StylePriority.UseBorders = false;
            xrTableCell16.StylePriority.UseTextAlignment = false;
            xrTableCell16.Tag = "{VisibleForIndividual}";
            // 
            // xrTableCell13
            // 
            xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.StylePriority.UseBorders = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            xrTableCell13.Tag = "{VisibleForIndividual}";
            // 
            // cust_phone
            // 
            cust_phone.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(cust_phone, "cust_phone");
            cust_phone.Name = "cust_phone";
            cust_phone.StylePriority.UseBorders = false;
            cust_phone.StylePriority.UseFont = false;
            cust_phone.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell52
            // 
            xrTableCell52.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell52, "xrTableCell52");            
            xrTableCell52.Multiline = true;
            xrTableCell52.Name = "xrTableCell52";
            xrTableCell52.StylePriority.UseBorders = false;
            xrTableCell52.StylePriority.UseTextAlignment = false;
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new XRTableCell[] {
            cust_occupation,
            xrTableCell23,
            xrTableCell66,
            xrTableCell76,
            cust_afm,
            xrTableCell27,
            xrTableCell56,
            xrTableCell25});
            resources.ApplyResources(xrTableRow6, "xrTableRow6");
            xrTableRow6.Name = "xrTableRow6";
            // 
            // cust_occupation
            // 
            cust_occupation.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(cust_occupation, "cust_occupation");
            cust_occupation.Name = "cust_occupation";
            cust_occupation.StylePriority.UseBorders = false;
            cust_occupation.StylePriority.UseFont = false;
            cust_occupation.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell23
            // 
            xrTableCell23.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell23, "xrTableCell23");            
            xrTableCell23.Multiline = true;
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.StylePriority.UseBorders = false;
            xrTableCell23.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell66
            // 
            xrTableCell66.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell66, "xrTableCell66");            
            xrTableCell66.Multiline = true;
            xrTableCell66.Name = "xrTableCell66";
            xrTableCell66.StylePriority.UseBorders = false;
            xrTableCell66.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell76
            // 
            xrTableCell76.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell76, "xrTableCell76");            
            xrTableCell76.Multiline = true;
            xrTableCell76.Name = "xrTableCell76";
            xrTableCell76.StylePriority.UseBorders = false;
            xrTableCell76.StylePriority.UseTextAlignment = false;
            // 
            // cust_afm
            // 
            cust_afm.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(cust_afm, "cust_afm");
            cust_afm.Name = "cust_afm";
            cust_afm.StylePriority.UseBorders = false;
            cust_afm.StylePriority.UseFont = false;
            cust_afm.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell27
            // 
            xrTableCell27.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell27, "xrTableCell27");            
            xrTableCell27.Multiline = true;
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.StylePriority.UseBorders = false;
            xrTableCell27.StylePriority.UseFont = false;
            xrTableCell27.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell56
            // 
            xrTableCell56.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell56, "xrTableCell56");
            xrTableCell56.Name = "xrTableCell56";
            xrTableCell56.StylePriority.UseBorders = false;
            xrTableCell56.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell25
            // 
            xrTableCell25.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell25, "xrTableCell25");            
            xrTableCell25.Multiline = true;
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.StylePriority.UseBorders = false;
            xrTableCell25.StylePriority.UseTextAlignment = false;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new XRControl[] {
            xrPanel2,
            xrPanel1});
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            PageFooter.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            PageFooter.StylePriority.UsePadding = false;
            // 
            // xrPanel2
            // 
            xrPanel2.Controls.AddRange(new XRControl[] {
            xrPictureBox1,
            xrTable7,
            xrLabel6,
            xrLabel7});
            resources.ApplyResources(xrPanel2, "xrPanel2");
            xrPanel2.Name = "xrPanel2";
            xrPanel2.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            xrPanel2.StylePriority.UsePadding = false;
            xrPanel2.Tag = "xrpanel_footer_payments";
            // 
            // xrPictureBox1
            // 
            resources.ApplyResources(xrPictureBox1, "xrPictureBox1");
            xrPictureBox1.Name = "xrPictureBox1";
            xrPictureBox1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            xrPictureBox1.Tag = "xr_signature";
            // 
            // xrTable7
            // 
            resources.ApplyResources(xrTable7, "xrTable7");
            xrTable7.Name = "xrTable7";
            xrTable7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTable7.Rows.AddRange(new XRTableRow[] {
            xrTableRow14,
            xrTableRow15});
            
            xrTable7.StylePriority.UsePadding = false;
            // 
            // xrTableRow14
            // 
            xrTableRow14.Cells.AddRange(new XRTableCell[] {
            xrTableCell67,
            xrTableCell68,
            xrTableCell69,
            xrTableCell72,
            xrTableCell73,
            xrTableCell74});
            resources.ApplyResources(xrTableRow14, "xrTableRow14");
            xrTableRow14.Name = "xrTableRow14";
            // 
            // xrTableCell67
            // 
            xrTableCell67.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell67, "xrTableCell67");
            xrTableCell67.Name = "xrTableCell67";
            xrTableCell67.StylePriority.UseBorders = false;
            xrTableCell67.StylePriority.UseFont = false;
            xrTableCell67.StylePriority.UsePadding = false;
            xrTableCell67.StylePriority.UseTextAlignment = false;
            xrTableCell67.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell68
            // 
            xrTableCell68.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell68, "xrTableCell68");
            xrTableCell68.Name = "xrTableCell68";
            xrTableCell68.StylePriority.UseBorders = false;
            xrTableCell68.StylePriority.UseTextAlignment = false;
            xrTableCell68.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell69
            // 
            xrTableCell69.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell69, "xrTableCell69");
            xrTableCell69.Name = "xrTableCell69";
            xrTableCell69.StylePriority.UseBorders = false;
            xrTableCell69.StylePriority.UseFont = false;
            xrTableCell69.StylePriority.UseTextAlignment = false;
            xrTableCell69.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell72
            // 
            xrTableCell72.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell72, "xrTableCell72");
            xrTableCell72.Name = "xrTableCell72";
            xrTableCell72.StylePriority.UseBorders = false;
            xrTableCell72.StylePriority.UseTextAlignment = false;
            xrTableCell72.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell73
            // 
            xrTableCell73.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell73, "xrTableCell73");
            xrTableCell73.Name = "xrTableCell73";
            xrTableCell73.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            xrTableCell73.StylePriority.UseBorders = false;
            xrTableCell73.StylePriority.UseFont = false;
            xrTableCell73.StylePriority.UsePadding = false;
            xrTableCell73.StylePriority.UseTextAlignment = false;
            xrTableCell73.Tag = "{style_1} {style_2}";
            // 
            // xrTableCell74
            // 
            xrTableCell74.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell74, "xrTableCell74");
            xrTableCell74.Name = "xrTableCell74";
            xrTableCell74.StylePriority.UseBorders = false;
            xrTableCell74.StylePriority.UseFont = false;
            xrTableCell74.StylePriority.UseTextAlignment = false;
            xrTableCell74.Tag = "{style_1} {style_2} invoice_value";
            // 
            // xrTableRow15
            // 
            xrTableRow15.Cells.AddRange(new XRTableCell[] {
            xrTableCell75});
            resources.ApplyResources(xrTableRow15, "xrTableRow15");
            xrTableRow15.Name = "xrTableRow15";
            // 
            // xrTableCell75
            // 
            xrTableCell75.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell75, "xrTableCell75");
            xrTableCell75.Name = "xrTableCell75";
            xrTableCell75.RowSpan = 2;
            xrTableCell75.StylePriority.UseBorders = false;
            xrTableCell75.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel6
            // 
            resources.ApplyResources(xrLabel6, "xrLabel6");
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Tag = "{labels}";
            // 
            // xrLabel7
            // 
            resources.ApplyResources(xrLabel7, "xrLabel7");
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Tag = "{labels}";
            // 
            // xrPanel1
            // 
            xrPanel1.Controls.AddRange(new XRControl[] {
            xr_barcode,
            xr_signature1,
            xrTable4,
            xrLabel1,
            xrLabel2});
            resources.ApplyResources(xrPanel1, "xrPanel1");
            xrPanel1.Name = "xrPanel1";
            xrPanel1.Tag = "xrpanel_footer_basic";
            // 
            // xr_barcode
            // 
            this.xr_barcode.AutoModule = true;
            resources.ApplyResources(this.xr_barcode, "xr_barcode");
            this.xr_barcode.Name = "xr_barcode";
           
            this.xr_barcode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.xr_barcode.ShowText = false;
           
            this.xr_barcode.StylePriority.UsePadding = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.xr_barcode.Symbology = qrCodeGenerator1;
            this.xr_barcode.Tag = "xr_barcode";
            // 
            // xr_signature1
            // 
            resources.ApplyResources(xr_signature1, "xr_signature1");
            xr_signature1.Name = "xr_signature1";
            xr_signature1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            xr_signature1.Tag = "xr_signature";
            // 
            // xrTable4
            // 
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrTable4.Rows.AddRange(new XRTableRow[] {
            xrTableRow17,
            xrTableRow18,
            xrTableRow19,
            xrTableRow20,
            xrTableRow11,
            xrTableRow12,
            xrTableRow22,
            xrTableRow5});
            xrTable4.StylePriority.UsePadding = false;
            xrTable4.Tag = "xrtable_footer_basic";
            // 
            // xrTableRow17
            // 
            xrTableRow17.Cells.AddRange(new XRTableCell[] {
            PaymentsAnalysis,
            total_net,
            invt_tax,
            total_tax2,
            total_discount,
            xrTableCell81});
            resources.ApplyResources(xrTableRow17, "xrTableRow17");
            xrTableRow17.Name = "xrTableRow17";
            // 
            // PaymentsAnalysis
            // 
            PaymentsAnalysis.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(PaymentsAnalysis, "PaymentsAnalysis");
            PaymentsAnalysis.Name = "PaymentsAnalysis";
            PaymentsAnalysis.StylePriority.UseBorders = false;
            PaymentsAnalysis.StylePriority.UseFont = false;
            PaymentsAnalysis.StylePriority.UseTextAlignment = false;
            PaymentsAnalysis.Tag = "{style_1}";
            // 
            // total_net
            // 
            total_net.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(total_net, "total_net");
            total_net.Name = "total_net";
            total_net.StylePriority.UseBorders = false;
            total_net.StylePriority.UseFont = false;
            total_net.StylePriority.UseTextAlignment = false;
            total_net.Tag = "{style_1}";
            // 
            // invt_tax
            // 
            invt_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(invt_tax, "invt_tax");
            invt_tax.Name = "invt_tax";
            invt_tax.StylePriority.UseBorders = false;
            invt_tax.StylePriority.UseFont = false;
            invt_tax.StylePriority.UseTextAlignment = false;
            invt_tax.Tag = "{style_1}";
            // 
            // total_tax2
            // 
            total_tax2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(total_tax2, "total_tax2");
            total_tax2.Name = "total_tax2";
            total_tax2.StylePriority.UseBorders = false;
            total_tax2.StylePriority.UseFont = false;
            total_tax2.StylePriority.UseTextAlignment = false;
            total_tax2.Tag = "{style_1}";
            // 
            // total_discount
            // 
            total_discount.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(total_discount, "total_discount");
            total_discount.Name = "total_discount";
            total_discount.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            total_discount.StylePriority.UseBorders = false;
            total_discount.StylePriority.UseFont = false;
            total_discount.StylePriority.UsePadding = false;
            total_discount.StylePriority.UseTextAlignment = false;
            total_discount.Tag = "{style_1}";
            // 
            // xrTableCell81
            // 
            xrTableCell81.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell81, "xrTableCell81");
            xrTableCell81.Name = "xrTableCell81";
            xrTableCell81.StylePriority.UseBorders = false;
            xrTableCell81.StylePriority.UseTextAlignment = false;
            xrTableCell81.Tag = "{style_1} invoice_value";
            // 
            // xrTableRow18
            // 
            xrTableRow18.Cells.AddRange(new XRTableCell[] {
            xrTableCell131,
            xrTableCell133,
            xrTableCell7,
            xrTableCell10,
            xrTableCell5,
            net_total,
            xrTableCell88});
            resources.ApplyResources(xrTableRow18, "xrTableRow18");
            xrTableRow18.Name = "xrTableRow18";
            // 
            // xrTableCell131
            // 
            xrTableCell131.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell131, "xrTableCell131");
            xrTableCell131.Name = "xrTableCell131";
            xrTableCell131.StylePriority.UseBorders = false;
            xrTableCell131.StylePriority.UseFont = false;
            xrTableCell131.StylePriority.UseTextAlignment = false;
            xrTableCell131.Tag = "payment_cells";
            // 
            // xrTableCell133
            // 
            xrTableCell133.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(xrTableCell133, "xrTableCell133");
            xrTableCell133.Name = "xrTableCell133";
            xrTableCell133.StylePriority.UseBorders = false;
            xrTableCell133.StylePriority.UseTextAlignment = false;
            xrTableCell133.Tag = "payment_cells invoice_value";
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Tag = "invoice_value";
            // 
            // xrTableCell10
            // 
            xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell5
            // 
            xrTableCell5.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell5.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "FPAAmount_1", "{0:c2}")});
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Tag = "invoice_value";
            // 
            // net_total
            // 
            net_total.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(net_total, "net_total");
            net_total.Name = "net_total";
            net_total.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            net_total.StylePriority.UseBorders = false;
            net_total.StylePriority.UseFont = false;
            net_total.StylePriority.UsePadding = false;
            net_total.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell88
            // 
            xrTableCell88.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell88, "xrTableCell88");
            xrTableCell88.Name = "xrTableCell88";
            xrTableCell88.StylePriority.UseBorders = false;
            xrTableCell88.StylePriority.UseTextAlignment = false;
            xrTableCell88.Tag = "invoice_value";
            // 
            // xrTableRow19
            // 
            xrTableRow19.Cells.AddRange(new XRTableCell[] {
            xrTableCell142,
            xrTableCell144,
            xrTableCell22,
            xrTableCell19,
            xrTableCell93,
            total_tax,
            xrTableCell95});
            resources.ApplyResources(xrTableRow19, "xrTableRow19");
            xrTableRow19.Name = "xrTableRow19";
            // 
            // xrTableCell142
            // 
            xrTableCell142.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell142, "xrTableCell142");
            xrTableCell142.Name = "xrTableCell142";
            xrTableCell142.StylePriority.UseBorders = false;
            xrTableCell142.StylePriority.UseFont = false;
            xrTableCell142.StylePriority.UseTextAlignment = false;
            xrTableCell142.Tag = "payment_cells";
            // 
            // xrTableCell144
            // 
            xrTableCell144.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(xrTableCell144, "xrTableCell144");
            xrTableCell144.Name = "xrTableCell144";
            xrTableCell144.StylePriority.UseBorders = false;
            xrTableCell144.StylePriority.UseTextAlignment = false;
            xrTableCell144.Tag = "payment_cells invoice_value";
            // 
            // xrTableCell22
            // 
            xrTableCell22.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell22, "xrTableCell22");
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.StylePriority.UseBorders = false;
            xrTableCell22.StylePriority.UseTextAlignment = false;
            xrTableCell22.Tag = "invoice_value";
            // 
            // xrTableCell19
            // 
            xrTableCell19.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell19, "xrTableCell19");
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.StylePriority.UseBorders = false;
            xrTableCell19.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell93
            // 
            xrTableCell93.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell93, "xrTableCell93");            
            xrTableCell93.Multiline = true;
            xrTableCell93.Name = "xrTableCell93";
            xrTableCell93.StylePriority.UseBorders = false;
            xrTableCell93.StylePriority.UseTextAlignment = false;
            xrTableCell93.Tag = "invoice_value";
            // 
            // total_tax
            // 
            total_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(total_tax, "total_tax");
            total_tax.Name = "total_tax";
            total_tax.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            total_tax.StylePriority.UseBorders = false;
            total_tax.StylePriority.UseFont = false;
            total_tax.StylePriority.UsePadding = false;
            total_tax.StylePriority.UseTextAlignment = false;            
            // 
            // xrTableCell95
            // 
            xrTableCell95.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell95, "xrTableCell95");
            xrTableCell95.Name = "xrTableCell95";
            xrTableCell95.StylePriority.UseBorders = false;
            xrTableCell95.StylePriority.UseTextAlignment = false;
            xrTableCell95.Tag = "invoice_value";
            // 
            // xrTableRow20
            // 
            xrTableRow20.Cells.AddRange(new XRTableCell[] {
            xrTableCell121,
            xrTableCell9,
            xrTableCell32,
            xrTableCell29,
            xrTableCell8,
            invi_dtax_amount_print,
            xrTableCell134,
            xrTableCell109});
            resources.ApplyResources(xrTableRow20, "xrTableRow20");
            xrTableRow20.Name = "xrTableRow20";
            xrTableRow20.Tag = "row_hide_empty_withheld_a5";
            // 
            // xrTableCell121
            // 
            xrTableCell121.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell121, "xrTableCell121");
            xrTableCell121.Name = "xrTableCell121";
            xrTableCell121.StylePriority.UseBorders = false;
            xrTableCell121.StylePriority.UseFont = false;
            xrTableCell121.StylePriority.UseTextAlignment = false;
            xrTableCell121.Tag = "payment_cells";
            // 
            // xrTableCell9
            // 
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.Tag = "payment_cells invoice_value";
            // 
            // xrTableCell32
            // 
            xrTableCell32.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell32, "xrTableCell32");            
            xrTableCell32.Multiline = true;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.StylePriority.UseBorders = false;
            xrTableCell32.StylePriority.UseTextAlignment = false;
            xrTableCell32.Tag = "invoice_value";
            // 
            // xrTableCell29
            // 
            xrTableCell29.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell29, "xrTableCell29");            
            xrTableCell29.Multiline = true;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.StylePriority.UseBorders = false;
            xrTableCell29.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell8
            // 
            xrTableCell8.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell8, "xrTableCell8");            
            xrTableCell8.Multiline = true;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.Tag = "invoice_value";
            // 
            // invi_dtax_amount_print
            // 
            invi_dtax_amount_print.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(invi_dtax_amount_print, "invi_dtax_amount_print");
            invi_dtax_amount_print.Name = "invi_dtax_amount_print";
            invi_dtax_amount_print.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            invi_dtax_amount_print.StylePriority.UseBorders = false;
            invi_dtax_amount_print.StylePriority.UseFont = false;
            invi_dtax_amount_print.StylePriority.UsePadding = false;
            invi_dtax_amount_print.StylePriority.UseTextAlignment = false;            
            // 
            // xrTableCell134
            // 
            xrTableCell134.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(xrTableCell134, "xrTableCell134");
            xrTableCell134.Name = "xrTableCell134";
            xrTableCell134.StylePriority.UseBorders = false;
            xrTableCell134.StylePriority.UseTextAlignment = false;
            xrTableCell134.Tag = "{onlywithdtax}";
            // 
            // xrTableCell109
            // 
            xrTableCell109.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell109, "xrTableCell109");
            xrTableCell109.Name = "xrTableCell109";
            xrTableCell109.StylePriority.UseBorders = false;
            xrTableCell109.StylePriority.UseTextAlignment = false;
            xrTableCell109.Tag = "invoice_value";
            // 
            // xrTableRow11
            // 
            xrTableRow11.Cells.AddRange(new XRTableCell[] {
            xrTableCell34,
            xrTableCell35,
            xrTableCell47,
            xrTableCell48,
            xrTableCell49,
            xrTableCell50,
            xrTableCell53});
            resources.ApplyResources(xrTableRow11, "xrTableRow11");
            xrTableRow11.Name = "xrTableRow11";
            xrTableRow11.Tag = "row_hide_empty_extra_a5";
            // 
            // xrTableCell34
            // 
            xrTableCell34.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell34, "xrTableCell34");
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.StylePriority.UseBorders = false;
            xrTableCell34.StylePriority.UseFont = false;
            xrTableCell34.StylePriority.UseTextAlignment = false;
            xrTableCell34.Tag = "payment_cells";
            // 
            // xrTableCell35
            // 
            resources.ApplyResources(xrTableCell35, "xrTableCell35");            
            xrTableCell35.Multiline = true;
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.Tag = "payment_cells invoice_value";
            // 
            // xrTableCell47
            // 
            xrTableCell47.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell47, "xrTableCell47");
            xrTableCell47.Name = "xrTableCell47";
            xrTableCell47.StylePriority.UseBorders = false;
            xrTableCell47.StylePriority.UseTextAlignment = false;
            xrTableCell47.Tag = "{style_1}";
            // 
            // xrTableCell48
            // 
            xrTableCell48.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell48, "xrTableCell48");
            xrTableCell48.Name = "xrTableCell48";
            xrTableCell48.StylePriority.UseBorders = false;
            xrTableCell48.StylePriority.UseTextAlignment = false;
            xrTableCell48.Tag = "{style_1}";
            // 
            // xrTableCell49
            // 
            xrTableCell49.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTableCell49, "xrTableCell49");
            xrTableCell49.Name = "xrTableCell49";
            xrTableCell49.StylePriority.UseBorders = false;
            xrTableCell49.StylePriority.UseTextAlignment = false;
            xrTableCell49.Tag = "{style_1}";
            // 
            // xrTableCell50
            // 
            xrTableCell50.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell50, "xrTableCell50");
            xrTableCell50.Name = "xrTableCell50";
            xrTableCell50.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            xrTableCell50.StylePriority.UseBorders = false;
            xrTableCell50.StylePriority.UseFont = false;
            xrTableCell50.StylePriority.UsePadding = false;
            xrTableCell50.StylePriority.UseTextAlignment = false;            
            // 
            // xrTableCell53
            // 
            xrTableCell53.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell53, "xrTableCell53");
            xrTableCell53.Name = "xrTableCell53";
            xrTableCell53.StylePriority.UseBorders = false;
            xrTableCell53.StylePriority.UseTextAlignment = false;
            xrTableCell53.Tag = "invoice_value";
            // 
            // xrTableRow12
            // 
            xrTableRow12.Cells.AddRange(new XRTableCell[] {
            xrTableCell51,
            xrTableCell54,
            xrTableCell55,
            xrTableCell57,
            xrTableCell58,
            xrTableCell59,
            xrTableCell63});
            resources.ApplyResources(xrTableRow12, "xrTableRow12");
            xrTableRow12.Name = "xrTableRow12";
            xrTableRow12.Tag = "row_hide_empty_extra_a5";
            // 
            // xrTableCell51
            // 
            xrTableCell51.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell51, "xrTableCell51");            
            xrTableCell51.Multiline = true;
            xrTableCell51.Name = "xrTableCell51";
            xrTableCell51.StylePriority.UseBorders = false;
            xrTableCell51.StylePriority.UseFont = false;
            xrTableCell51.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell54
            // 
            resources.ApplyResources(xrTableCell54, "xrTableCell54");            
            xrTableCell54.Multiline = true;
            xrTableCell54.Name = "xrTableCell54";
            // 
            // xrTableCell55
            // 
            xrTableCell55.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell55, "xrTableCell55");            
            xrTableCell55.Multiline = true;
            xrTableCell55.Name = "xrTableCell55";
            xrTableCell55.StylePriority.UseBorders = false;
            xrTableCell55.StylePriority.UseTextAlignment = false;
            xrTableCell55.Tag = "invoice_value";
            // 
            // xrTableCell57
            // 
            xrTableCell57.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell57, "xrTableCell57");            
            xrTableCell57.Multiline = true;
            xrTableCell57.Name = "xrTableCell57";
            xrTableCell57.StylePriority.UseBorders = false;
            xrTableCell57.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell58
            // 
            xrTableCell58.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell58, "xrTableCell58");            
            xrTableCell58.Multiline = true;
            xrTableCell58.Name = "xrTableCell58";
            xrTableCell58.StylePriority.UseBorders = false;
            xrTableCell58.StylePriority.UseTextAlignment = false;
            xrTableCell58.Tag = "invoice_value";
            // 
            // xrTableCell59
            // 
            xrTableCell59.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell59, "xrTableCell59");
            xrTableCell59.Name = "xrTableCell59";
            xrTableCell59.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            xrTableCell59.StylePriority.UseBorders = false;
            xrTableCell59.StylePriority.UseFont = false;
            xrTableCell59.StylePriority.UsePadding = false;
            xrTableCell59.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell63
            // 
            xrTableCell63.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell63, "xrTableCell63");
            xrTableCell63.Name = "xrTableCell63";
            xrTableCell63.StylePriority.UseBorders = false;
            xrTableCell63.StylePriority.UseTextAlignment = false;
            xrTableCell63.Tag = "invoice_value";
            // 
            // xrTableRow22
            // 
            xrTableRow22.Cells.AddRange(new XRTableCell[] {
            NewCustomerDebt,
            xrTableCell21,
            xrTableCell90,
            invi_totalafterdtax,
            xrTableCell116});
            resources.ApplyResources(xrTableRow22, "xrTableRow22");
            xrTableRow22.Name = "xrTableRow22";
            // 
            // NewCustomerDebt
            // 
            NewCustomerDebt.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(NewCustomerDebt, "NewCustomerDebt");
            NewCustomerDebt.Name = "NewCustomerDebt";
            NewCustomerDebt.StylePriority.UseBorders = false;
            NewCustomerDebt.StylePriority.UseFont = false;
            NewCustomerDebt.StylePriority.UsePadding = false;
            NewCustomerDebt.StylePriority.UseTextAlignment = false;
            NewCustomerDebt.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell21
            // 
            xrTableCell21.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell21, "xrTableCell21");
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.StylePriority.UseBorders = false;
            xrTableCell21.StylePriority.UseTextAlignment = false;
            xrTableCell21.Tag = "customerbalances {style_1}";
            // 
            // xrTableCell90
            // 
            xrTableCell90.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(xrTableCell90, "xrTableCell90");
            xrTableCell90.Name = "xrTableCell90";
            xrTableCell90.StylePriority.UseBorders = false;
            xrTableCell90.StylePriority.UseTextAlignment = false;
            xrTableCell90.Tag = "{style_1}";
            // 
            // invi_totalafterdtax
            // 
            invi_totalafterdtax.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(invi_totalafterdtax, "invi_totalafterdtax");            
            invi_totalafterdtax.Name = "invi_totalafterdtax";
            invi_totalafterdtax.Padding = new PaddingInfo(4, 4, 0, 0, 100F);
            invi_totalafterdtax.StylePriority.UseBorders = false;
            invi_totalafterdtax.StylePriority.UseFont = false;
            invi_totalafterdtax.StylePriority.UsePadding = false;
            invi_totalafterdtax.StylePriority.UseTextAlignment = false;
            invi_totalafterdtax.Tag = "{style_1} {style_2}";
            // 
            // xrTableCell116
            // 
            xrTableCell116.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(xrTableCell116, "xrTableCell116");
            xrTableCell116.Name = "xrTableCell116";
            xrTableCell116.StylePriority.UseBorders = false;
            xrTableCell116.StylePriority.UseFont = false;
            xrTableCell116.StylePriority.UseTextAlignment = false;
            xrTableCell116.Tag = "{style_1} {style_2} invoice_value";
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new XRTableCell[] {
            xrTableCell3});
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            xrTableRow5.Name = "xrTableRow5";
            // 
            // xrTableCell3
            // 
            xrTableCell3.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.RowSpan = 2;
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Tag = "{labels}";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Tag = "{labels}";
            // 
            // show_newbalance
            // 
            show_newbalance.Expression = "Iif([ShowCustomer] == True, [CustomerNewBalance], null)";
            show_newbalance.Name = "show_newbalance";
            // 
            // show_prevbalance
            // 
            show_prevbalance.Expression = "iif([ShowCustomer], [CustomerPreviousBalance], \'\')";
            show_prevbalance.Name = "show_prevbalance";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "Payments";
            this.DetailReport.DataSource = this.objectDataSource1;
            resources.ApplyResources(this.DetailReport, "DetailReport");
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable1});
            resources.ApplyResources(this.Detail1, "Detail1");
            this.Detail1.Name = "Detail1";
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(this.xrTable1, "xrTable1");
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {this.xrTableRow1});
            this.xrTable1.StylePriority.UseBorders = false;
            this.xrTable1.Tag = "xrtable_payments";
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell1,
            this.xrTableCell70,
            this.xrTableCell2,
            this.xrTableCell6,
            this.xrTableCell18,
            this.xrTableCell71});
            resources.ApplyResources(this.xrTableRow1, "xrTableRow1");
            this.xrTableRow1.Name = "xrTableRow1";
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell1.CanShrink = true;
            resources.ApplyResources(this.xrTableCell1, "xrTableCell1");
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UsePadding = false;
            // 
            // xrTableCell70
            // 
            this.xrTableCell70.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell70, "xrTableCell70");
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCell70.StylePriority.UseBorders = false;
            this.xrTableCell70.StylePriority.UsePadding = false;
            this.xrTableCell70.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell2, "xrTableCell2");            
            this.xrTableCell2.Multiline = true;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.StylePriority.UsePadding = false;
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell6, "xrTableCell6");
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            this.xrTableCell6.StylePriority.UseBorders = false;
            this.xrTableCell6.StylePriority.UsePadding = false;
            // 
            // xrTableCell18
            // 
            this.xrTableCell18.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell18, "xrTableCell18");
            this.xrTableCell18.Name = "xrTableCell18";
            this.xrTableCell18.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCell18.StylePriority.UseBorders = false;
            this.xrTableCell18.StylePriority.UsePadding = false;
            this.xrTableCell18.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell71
            // 
            this.xrTableCell71.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(this.xrTableCell71, "xrTableCell71");
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            this.xrTableCell71.StylePriority.UseBorders = false;
            this.xrTableCell71.StylePriority.UsePadding = false;
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail2});
            this.DetailReport1.DataMember = "Items";
            this.DetailReport1.DataSource = this.objectDataSource1;
            resources.ApplyResources(this.DetailReport1, "DetailReport1");
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrTable5});
            resources.ApplyResources(this.Detail2, "Detail2");
            this.Detail2.Name = "Detail2";
            // 
            // xrTable5
            // 
            this.xrTable5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(this.xrTable5, "xrTable5");
            this.xrTable5.Name = "xrTable5";
            this.xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] {this.xrTableRow9});
            this.xrTable5.StylePriority.UseBorders = false;
            this.xrTable5.Tag = "xrtable_items";
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] {
            this.xrTableCell31,
            this.xrTableCell36,
            this.xrTableCell24,
            this.xrTableCell20,
            this.xrTableCell37,
            this.xrTableCell38,
            this.xrTableCell39,
            this.xrTableCell40,
            this.xrTableCell41});
            resources.ApplyResources(this.xrTableRow9, "xrTableRow9");
            this.xrTableRow9.Name = "xrTableRow9";
            // 
            // xrTableCell31
            // 
            this.xrTableCell31.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell31, "xrTableCell31");
            this.xrTableCell31.Name = "xrTableCell31";
            this.xrTableCell31.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            this.xrTableCell31.StylePriority.UseBorders = false;
            this.xrTableCell31.StylePriority.UsePadding = false;
            this.xrTableCell31.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell36, "xrTableCell36");            
            this.xrTableCell36.Multiline = true;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            this.xrTableCell36.StylePriority.UseBorders = false;
            this.xrTableCell36.StylePriority.UsePadding = false;
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell24
            // 
            this.xrTableCell24.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell24, "xrTableCell24");
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            this.xrTableCell24.StylePriority.UseBorders = false;
            this.xrTableCell24.StylePriority.UsePadding = false;
            this.xrTableCell24.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell20
            // 
            this.xrTableCell20.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell20, "xrTableCell20");
            this.xrTableCell20.Name = "xrTableCell20";
            this.xrTableCell20.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            this.xrTableCell20.StylePriority.UseBorders = false;
            this.xrTableCell20.StylePriority.UsePadding = false;
            this.xrTableCell20.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell37
            // 
            this.xrTableCell37.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell37, "xrTableCell37");
            this.xrTableCell37.Name = "xrTableCell37";
            this.xrTableCell37.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            this.xrTableCell37.StylePriority.UseBorders = false;
            this.xrTableCell37.StylePriority.UsePadding = false;
            this.xrTableCell37.StylePriority.UseTextAlignment = false;
            this.xrTableCell37.Tag = "invoice_value";
            // 
            // xrTableCell38
            // 
            this.xrTableCell38.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell38, "xrTableCell38");
            this.xrTableCell38.Name = "xrTableCell38";
            this.xrTableCell38.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            this.xrTableCell38.StylePriority.UseBorders = false;
            this.xrTableCell38.StylePriority.UsePadding = false;
            this.xrTableCell38.StylePriority.UseTextAlignment = false;
            this.xrTableCell38.Tag = "invoice_value";
            // 
            // xrTableCell39
            // 
            this.xrTableCell39.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell39, "xrTableCell39");
            this.xrTableCell39.Name = "xrTableCell39";
            this.xrTableCell39.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            this.xrTableCell39.StylePriority.UseBorders = false;
            this.xrTableCell39.StylePriority.UsePadding = false;
            this.xrTableCell39.StylePriority.UseTextAlignment = false;
            this.xrTableCell39.Tag = "invoice_value";
            // 
            // xrTableCell40
            // 
            this.xrTableCell40.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left;
            resources.ApplyResources(this.xrTableCell40, "xrTableCell40");
            this.xrTableCell40.Name = "xrTableCell40";
            this.xrTableCell40.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            this.xrTableCell40.StylePriority.UseBorders = false;
            this.xrTableCell40.StylePriority.UsePadding = false;
            this.xrTableCell40.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.Borders = DevExpress.XtraPrinting.BorderSide.Bottom | DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right;
            resources.ApplyResources(this.xrTableCell41, "xrTableCell41");
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            this.xrTableCell41.StylePriority.UseBorders = false;
            this.xrTableCell41.StylePriority.UsePadding = false;
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.Tag = "invoice_value";
            // 
            // ReportFooter
            // 
            resources.ApplyResources(this.ReportFooter, "ReportFooter");
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.PrintAtBottom = true;
            // 
            // InvoiceReport_a5
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.PageHeader,
            this.PageFooter,
            this.DetailReport,
            this.DetailReport1,
            this.ReportFooter});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {this.show_newbalance, this.show_prevbalance});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            resources.ApplyResources(this, "$this");
            this.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 4, 0, 0, 100F);
            this.Version = "20.1";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion 
    }
}
