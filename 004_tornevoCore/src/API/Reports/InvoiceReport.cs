/*
 * Builds a DevExpress invoice report entirely in code and binds it to an ObjectDataSource whose
 * type is InvoiceForReport. The constructor fixes A4 paper, builds the layout in
 * InitializeComponent, and then calls the inherited Init. The layout has a page header with the
 * customer and document tables, a header subreport and column headers. Two detail report bands
 * repeat over the "Payments" and "Items" collections. The page footer holds two panels, each with
 * its own totals table, QR barcode, signature image and labels. Many controls carry Tag strings
 * such as "{style_1}", "invoice_value", "customerbalances" or "payment_cells", which mark them as
 * groups; nothing in this class reads them.
 */
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
    public class InvoiceReport : InvoiceReportCommon
    {
        /// <summary>
        /// Owns the non-visual components; InitializeComponent creates it and objectDataSource1 is
        /// constructed with it, so Dispose releases the data source along with it.
        /// </summary>
        private global::System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The order matters: the paper kind is set first, then the controls are built, and Init
        /// runs last, after every control field has been assigned. Calling Init before
        /// InitializeComponent would hand it a report whose control fields are still null.
        /// </summary>
        public InvoiceReport()
        {
            ReportPaperKind = ReportPaperKindEnum.A4;
            InitializeComponent();
            // Init receives null for all three of its arguments.
            Init(null, null, null);
        }
        /// <summary>
        /// Standard dispose pattern: the owned container is released only on an explicit Dispose
        /// (disposing true), and the base report is always disposed afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null until InitializeComponent has run, so the check also covers a
            // report whose construction failed before that point.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code



        /// <summary>
        /// Creates every band and control, then calls BeginInit on the nine tables, the data source
        /// and the report so property changes are batched. Sizes, positions and texts come from the
        /// ComponentResourceManager resources, while borders, padding, tags and bindings are set in
        /// code. EndInit is called in the same order, with the report last. The report's Bands list
        /// adds the payments band before the items band, and the items band has Level 1 while the
        /// payments band has Level 0. The ReportFooter is kept together and printed at the bottom
        /// of the page.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceReport));
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator2 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            xrPageInfo_top = new DevExpress.XtraReports.UI.XRPageInfo();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrPageInfo_bottom = new DevExpress.XtraReports.UI.XRPageInfo();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow1 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell70 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell55 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell71 = new DevExpress.XtraReports.UI.XRTableCell();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            xrTable8 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow16 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell79 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell84 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell61 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell62 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow22 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell75 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell77 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell83 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell85 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow28 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell86 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell87 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell92 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell94 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow33 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell60 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell78 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell80 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell82 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow29 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell97 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell98 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell101 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell103 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable6 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow10 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell42 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell43 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell45 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell54 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
            xrsubreport_header = new DevExpress.XtraReports.UI.XRSubreport();
            xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            invi_type2 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            invi_intcode = new DevExpress.XtraReports.UI.XRTableCell();
            invi_date = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow5 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell17 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell18 = new DevExpress.XtraReports.UI.XRTableCell();
            invi_relative = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            cust_occupation = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            cust_address = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow13 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell59 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell66 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell73 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow11 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell50 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell51 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow14 = new DevExpress.XtraReports.UI.XRTableRow();
            cust_phone = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell52 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell89 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell91 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell53 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow15 = new DevExpress.XtraReports.UI.XRTableRow();
            cust_afm = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell99 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell56 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell57 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            colitem_code = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_desc = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_quantity_dec = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_unitmeasurement = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_uvalue = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_discount = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_net = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_tax = new DevExpress.XtraReports.UI.XRTableCell();
            colinvt_total = new DevExpress.XtraReports.UI.XRTableCell();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow17 = new DevExpress.XtraReports.UI.XRTableRow();
            PrevCustomerDebt = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell69 = new DevExpress.XtraReports.UI.XRTableCell();
            FpaDetails = new DevExpress.XtraReports.UI.XRTableCell();
            total_before_discount = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell74 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow18 = new DevExpress.XtraReports.UI.XRTableRow();
            NewCustomerDebt = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell76 = new DevExpress.XtraReports.UI.XRTableCell();
            total_net = new DevExpress.XtraReports.UI.XRTableCell();
            invt_tax = new DevExpress.XtraReports.UI.XRTableCell();
            total_tax2 = new DevExpress.XtraReports.UI.XRTableCell();
            total_discount = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell81 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow19 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell3 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            net_total = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell88 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow20 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell90 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell93 = new DevExpress.XtraReports.UI.XRTableCell();
            total_tax = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell95 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow21 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell9 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell102 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow37 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell122 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell123 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell124 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell125 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell126 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell127 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow36 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell111 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell113 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell115 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell116 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell117 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell120 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell118 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow35 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell100 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell104 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell105 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell106 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell108 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell110 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell20 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            invi_dtax = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow23 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell114 = new DevExpress.XtraReports.UI.XRTableCell();
            totalpayment = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow24 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell121 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell134 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow26 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell96 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell131 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell133 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow27 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell141 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell142 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell144 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow25 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell11 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
            show_newbalance = new DevExpress.XtraReports.UI.CalculatedField();
            show_prevbalance = new DevExpress.XtraReports.UI.CalculatedField();
            ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            xr_barcode2 = new DevExpress.XtraReports.UI.XRBarCode();
            xr_signature2 = new DevExpress.XtraReports.UI.XRPictureBox();
            xrTable7 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow12 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell63 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell64 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell65 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell67 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell68 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell72 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow30 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell107 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow31 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell109 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow32 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell112 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableRow34 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell119 = new DevExpress.XtraReports.UI.XRTableCell();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            xr_barcode1 = new DevExpress.XtraReports.UI.XRBarCode();
            xr_signature1 = new DevExpress.XtraReports.UI.XRPictureBox();
            DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell58 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell38 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell39 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)xrTable1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Expanded = false;
            resources.ApplyResources(Detail, "Detail");
            Detail.Name = "Detail";
            Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // TopMargin
            // 
            TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPageInfo_top });
            resources.ApplyResources(TopMargin, "TopMargin");
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrPageInfo_top
            // 
            resources.ApplyResources(xrPageInfo_top, "xrPageInfo_top");
            xrPageInfo_top.Name = "xrPageInfo_top";
            xrPageInfo_top.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo_top.StylePriority.UseTextAlignment = false;
            xrPageInfo_top.Tag = "xrPageInfo_top";
            // 
            // BottomMargin
            // 
            BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel3, xrPageInfo_bottom, xrLabel5 });
            resources.ApplyResources(BottomMargin, "BottomMargin");
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            // 
            // xrLabel3
            // 
            resources.ApplyResources(xrLabel3, "xrLabel3");
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.StylePriority.UseFont = false;
            // 
            // xrPageInfo_bottom
            // 
            resources.ApplyResources(xrPageInfo_bottom, "xrPageInfo_bottom");
            xrPageInfo_bottom.Name = "xrPageInfo_bottom";
            xrPageInfo_bottom.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrPageInfo_bottom.StylePriority.UseTextAlignment = false;
            xrPageInfo_bottom.Tag = "xrPageInfo_bottom";
            // 
            // xrLabel5
            // 
            resources.ApplyResources(xrLabel5, "xrLabel5");
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.StylePriority.UseTextAlignment = false;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail1 });
            DetailReport.DataMember = "Payments";
            DetailReport.DataSource = objectDataSource1;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable1 });
            resources.ApplyResources(Detail1, "Detail1");
            Detail1.Name = "Detail1";
            // 
            // xrTable1
            // 
            xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTable1, "xrTable1");
            xrTable1.Name = "xrTable1";
            xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow1 });
            xrTable1.StylePriority.UseBorders = false;
            xrTable1.Tag = "xrtable_payments";
            // 
            // xrTableRow1
            // 
            xrTableRow1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell1, xrTableCell70, xrTableCell2, xrTableCell6, xrTableCell55, xrTableCell71 });
            xrTableRow1.Name = "xrTableRow1";
            resources.ApplyResources(xrTableRow1, "xrTableRow1");
            // 
            // xrTableCell1
            // 
            xrTableCell1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell1.CanShrink = true;
            xrTableCell1.Name = "xrTableCell1";
            xrTableCell1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            xrTableCell1.StylePriority.UseBorders = false;
            xrTableCell1.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell1, "xrTableCell1");
            // 
            // xrTableCell70
            // 
            xrTableCell70.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell70.Name = "xrTableCell70";
            xrTableCell70.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            xrTableCell70.StylePriority.UseBorders = false;
            xrTableCell70.StylePriority.UsePadding = false;
            xrTableCell70.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell70, "xrTableCell70");
            // 
            // xrTableCell2
            // 
            xrTableCell2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell2.Multiline = true;
            xrTableCell2.Name = "xrTableCell2";
            xrTableCell2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            xrTableCell2.StylePriority.UseBorders = false;
            xrTableCell2.StylePriority.UsePadding = false;
            xrTableCell2.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell2, "xrTableCell2");
            // 
            // xrTableCell6
            // 
            xrTableCell6.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell6.Name = "xrTableCell6";
            xrTableCell6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 0, 100F);
            xrTableCell6.StylePriority.UseBorders = false;
            xrTableCell6.StylePriority.UsePadding = false;
            resources.ApplyResources(xrTableCell6, "xrTableCell6");
            // 
            // xrTableCell55
            // 
            xrTableCell55.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell55.Name = "xrTableCell55";
            xrTableCell55.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            xrTableCell55.StylePriority.UseBorders = false;
            xrTableCell55.StylePriority.UsePadding = false;
            xrTableCell55.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell55, "xrTableCell55");
            // 
            // xrTableCell71
            // 
            xrTableCell71.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell71.Name = "xrTableCell71";
            xrTableCell71.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 0, 0, 100F);
            xrTableCell71.StylePriority.UseBorders = false;
            xrTableCell71.StylePriority.UsePadding = false;
            xrTableCell71.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell71, "xrTableCell71");
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(tornevo.Core.ORM.Model.InvoiceForReport);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable8, xrTable6, xrsubreport_header, xrTable3, xrTable2 });
            resources.ApplyResources(PageHeader, "PageHeader");
            PageHeader.Name = "PageHeader";
            // 
            // xrTable8
            // 
            resources.ApplyResources(xrTable8, "xrTable8");
            xrTable8.Name = "xrTable8";
            xrTable8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrTable8.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow16, xrTableRow22, xrTableRow28, xrTableRow33, xrTableRow29 });
            xrTable8.StylePriority.UsePadding = false;
            xrTable8.StylePriority.UseTextAlignment = false;
            xrTable8.Tag = "xrtable_cf";
            // 
            // xrTableRow16
            // 
            xrTableRow16.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell79, xrTableCell84, xrTableCell61, xrTableCell62 });
            xrTableRow16.Name = "xrTableRow16";
            resources.ApplyResources(xrTableRow16, "xrTableRow16");
            // 
            // xrTableCell79
            // 
            xrTableCell79.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell79.CanShrink = true;
            xrTableCell79.Multiline = true;
            xrTableCell79.Name = "xrTableCell79";
            xrTableCell79.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell79, "xrTableCell79");
            xrTableCell79.WordWrap = false;
            // 
            // xrTableCell84
            // 
            xrTableCell84.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell84.CanShrink = true;
            xrTableCell84.Multiline = true;
            xrTableCell84.Name = "xrTableCell84";
            xrTableCell84.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell84, "xrTableCell84");
            // 
            // xrTableCell61
            // 
            xrTableCell61.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell61.CanShrink = true;
            xrTableCell61.Multiline = true;
            xrTableCell61.Name = "xrTableCell61";
            xrTableCell61.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell61, "xrTableCell61");
            xrTableCell61.WordWrap = false;
            // 
            // xrTableCell62
            // 
            xrTableCell62.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell62.CanShrink = true;
            xrTableCell62.Multiline = true;
            xrTableCell62.Name = "xrTableCell62";
            xrTableCell62.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell62, "xrTableCell62");
            // 
            // xrTableRow22
            // 
            xrTableRow22.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell75, xrTableCell77, xrTableCell83, xrTableCell85 });
            xrTableRow22.Name = "xrTableRow22";
            resources.ApplyResources(xrTableRow22, "xrTableRow22");
            // 
            // xrTableCell75
            // 
            xrTableCell75.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell75.CanShrink = true;
            xrTableCell75.Multiline = true;
            xrTableCell75.Name = "xrTableCell75";
            xrTableCell75.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell75, "xrTableCell75");
            xrTableCell75.WordWrap = false;
            // 
            // xrTableCell77
            // 
            xrTableCell77.CanShrink = true;
            xrTableCell77.Multiline = true;
            xrTableCell77.Name = "xrTableCell77";
            resources.ApplyResources(xrTableCell77, "xrTableCell77");
            // 
            // xrTableCell83
            // 
            xrTableCell83.CanShrink = true;
            xrTableCell83.Multiline = true;
            xrTableCell83.Name = "xrTableCell83";
            resources.ApplyResources(xrTableCell83, "xrTableCell83");
            xrTableCell83.WordWrap = false;
            // 
            // xrTableCell85
            // 
            xrTableCell85.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell85.CanShrink = true;
            xrTableCell85.Multiline = true;
            xrTableCell85.Name = "xrTableCell85";
            xrTableCell85.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell85, "xrTableCell85");
            // 
            // xrTableRow28
            // 
            xrTableRow28.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell86, xrTableCell87, xrTableCell92, xrTableCell94 });
            xrTableRow28.Name = "xrTableRow28";
            resources.ApplyResources(xrTableRow28, "xrTableRow28");
            // 
            // xrTableCell86
            // 
            xrTableCell86.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell86.CanShrink = true;
            xrTableCell86.Multiline = true;
            xrTableCell86.Name = "xrTableCell86";
            xrTableCell86.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell86, "xrTableCell86");
            xrTableCell86.WordWrap = false;
            // 
            // xrTableCell87
            // 
            xrTableCell87.CanShrink = true;
            xrTableCell87.Multiline = true;
            xrTableCell87.Name = "xrTableCell87";
            resources.ApplyResources(xrTableCell87, "xrTableCell87");
            // 
            // xrTableCell92
            // 
            xrTableCell92.CanShrink = true;
            xrTableCell92.Multiline = true;
            xrTableCell92.Name = "xrTableCell92";
            resources.ApplyResources(xrTableCell92, "xrTableCell92");
            xrTableCell92.WordWrap = false;
            // 
            // xrTableCell94
            // 
            xrTableCell94.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell94.CanShrink = true;
            xrTableCell94.Multiline = true;
            xrTableCell94.Name = "xrTableCell94";
            xrTableCell94.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell94, "xrTableCell94");
            // 
            // xrTableRow33
            // 
            xrTableRow33.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell60, xrTableCell78, xrTableCell80, xrTableCell82 });
            xrTableRow33.Name = "xrTableRow33";
            resources.ApplyResources(xrTableRow33, "xrTableRow33");
            // 
            // xrTableCell60
            // 
            xrTableCell60.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell60.CanShrink = true;
            xrTableCell60.Multiline = true;
            xrTableCell60.Name = "xrTableCell60";
            xrTableCell60.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell60, "xrTableCell60");
            // 
            // xrTableCell78
            // 
            xrTableCell78.CanShrink = true;
            xrTableCell78.Multiline = true;
            xrTableCell78.Name = "xrTableCell78";
            resources.ApplyResources(xrTableCell78, "xrTableCell78");
            // 
            // xrTableCell80
            // 
            xrTableCell80.CanShrink = true;
            xrTableCell80.Multiline = true;
            xrTableCell80.Name = "xrTableCell80";
            resources.ApplyResources(xrTableCell80, "xrTableCell80");
            // 
            // xrTableCell82
            // 
            xrTableCell82.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell82.CanShrink = true;
            xrTableCell82.Multiline = true;
            xrTableCell82.Name = "xrTableCell82";
            xrTableCell82.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell82, "xrTableCell82");
            // 
            // xrTableRow29
            // 
            xrTableRow29.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell97, xrTableCell98, xrTableCell101, xrTableCell103 });
            xrTableRow29.Name = "xrTableRow29";
            resources.ApplyResources(xrTableRow29, "xrTableRow29");
            // 
            // xrTableCell97
            // 
            xrTableCell97.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell97.CanShrink = true;
            xrTableCell97.Multiline = true;
            xrTableCell97.Name = "xrTableCell97";
            xrTableCell97.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell97, "xrTableCell97");
            xrTableCell97.WordWrap = false;
            // 
            // xrTableCell98
            // 
            xrTableCell98.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell98.CanShrink = true;
            xrTableCell98.Multiline = true;
            xrTableCell98.Name = "xrTableCell98";
            xrTableCell98.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell98, "xrTableCell98");
            // 
            // xrTableCell101
            // 
            xrTableCell101.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell101.CanShrink = true;
            xrTableCell101.Multiline = true;
            xrTableCell101.Name = "xrTableCell101";
            xrTableCell101.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell101, "xrTableCell101");
            xrTableCell101.WordWrap = false;
            // 
            // xrTableCell103
            // 
            xrTableCell103.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell103.CanShrink = true;
            xrTableCell103.Multiline = true;
            xrTableCell103.Name = "xrTableCell103";
            xrTableCell103.StylePriority.UseBorders = false;
            resources.ApplyResources(xrTableCell103, "xrTableCell103");
            // 
            // xrTable6
            // 
            xrTable6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable6, "xrTable6");
            xrTable6.Name = "xrTable6";
            xrTable6.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow10 });
            xrTable6.StylePriority.UseBorders = false;
            xrTable6.StylePriority.UseFont = false;
            xrTable6.StylePriority.UsePadding = false;
            xrTable6.StylePriority.UseTextAlignment = false;
            xrTable6.Tag = "xrtable_header_payments";
            // 
            // xrTableRow10
            // 
            xrTableRow10.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell42, xrTableCell43, xrTableCell44, xrTableCell45, xrTableCell54, xrTableCell46 });
            xrTableRow10.Name = "xrTableRow10";
            resources.ApplyResources(xrTableRow10, "xrTableRow10");
            // 
            // xrTableCell42
            // 
            xrTableCell42.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell42.CanShrink = true;
            xrTableCell42.Name = "xrTableCell42";
            xrTableCell42.StylePriority.UseBorders = false;
            xrTableCell42.StylePriority.UseFont = false;
            xrTableCell42.StylePriority.UsePadding = false;
            xrTableCell42.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell42, "xrTableCell42");
            // 
            // xrTableCell43
            // 
            xrTableCell43.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell43.CanShrink = true;
            xrTableCell43.Name = "xrTableCell43";
            xrTableCell43.StylePriority.UseBorders = false;
            xrTableCell43.StylePriority.UseFont = false;
            xrTableCell43.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell43, "xrTableCell43");
            // 
            // xrTableCell44
            // 
            xrTableCell44.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell44.CanShrink = true;
            xrTableCell44.Name = "xrTableCell44";
            xrTableCell44.StylePriority.UseBorders = false;
            xrTableCell44.StylePriority.UseFont = false;
            xrTableCell44.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell44, "xrTableCell44");
            // 
            // xrTableCell45
            // 
            xrTableCell45.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell45.CanShrink = true;
            xrTableCell45.Name = "xrTableCell45";
            xrTableCell45.StylePriority.UseBorders = false;
            xrTableCell45.StylePriority.UseFont = false;
            xrTableCell45.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell45, "xrTableCell45");
            // 
            // xrTableCell54
            // 
            xrTableCell54.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell54.Name = "xrTableCell54";
            xrTableCell54.StylePriority.UseBorders = false;
            xrTableCell54.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell54, "xrTableCell54");
            // 
            // xrTableCell46
            // 
            xrTableCell46.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell46.CanShrink = true;
            xrTableCell46.Name = "xrTableCell46";
            xrTableCell46.StylePriority.UseBorders = false;
            xrTableCell46.StylePriority.UseFont = false;
            xrTableCell46.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell46, "xrTableCell46");
            // 
            // xrsubreport_header
            // 
            xrsubreport_header.CanShrink = true;
            resources.ApplyResources(xrsubreport_header, "xrsubreport_header");
            xrsubreport_header.Name = "xrsubreport_header";
            // 
            // xrTable3
            // 
            xrTable3.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTable3.BorderWidth = 1F;
            resources.ApplyResources(xrTable3, "xrTable3");
            xrTable3.Name = "xrTable3";
            xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow2, xrTableRow4, xrTableRow5, xrTableRow6, xrTableRow8, xrTableRow13, xrTableRow11, xrTableRow14, xrTableRow15 });
            // 
            // xrTableRow2
            // 
            xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { invi_type2, xrTableCell4, invi_intcode, invi_date });
            xrTableRow2.Name = "xrTableRow2";
            resources.ApplyResources(xrTableRow2, "xrTableRow2");
            // 
            // invi_type2
            // 
            invi_type2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            invi_type2.Name = "invi_type2";
            invi_type2.StylePriority.UseBorders = false;
            invi_type2.StylePriority.UseFont = false;
            invi_type2.StylePriority.UseTextAlignment = false;
            invi_type2.Tag = "{style_1}";
            resources.ApplyResources(invi_type2, "invi_type2");
            // 
            // xrTableCell4
            // 
            xrTableCell4.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell4.Name = "xrTableCell4";
            xrTableCell4.StylePriority.UseBorders = false;
            xrTableCell4.StylePriority.UseTextAlignment = false;
            xrTableCell4.Tag = "{style_1}";
            resources.ApplyResources(xrTableCell4, "xrTableCell4");
            // 
            // invi_intcode
            // 
            invi_intcode.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            invi_intcode.Name = "invi_intcode";
            invi_intcode.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            invi_intcode.StylePriority.UseBorders = false;
            invi_intcode.StylePriority.UseFont = false;
            invi_intcode.StylePriority.UsePadding = false;
            invi_intcode.StylePriority.UseTextAlignment = false;
            invi_intcode.Tag = "{style_1} {labels}";
            resources.ApplyResources(invi_intcode, "invi_intcode");
            // 
            // invi_date
            // 
            invi_date.Borders = DevExpress.XtraPrinting.BorderSide.All;
            invi_date.Multiline = true;
            invi_date.Name = "invi_date";
            invi_date.StylePriority.UseBorders = false;
            invi_date.StylePriority.UseFont = false;
            invi_date.StylePriority.UseTextAlignment = false;
            invi_date.Tag = "{style_1} {labels}";
            resources.ApplyResources(invi_date, "invi_date");
            // 
            // xrTableRow4
            // 
            xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell12, xrTableCell13, xrTableCell14, xrTableCell15 });
            xrTableRow4.Name = "xrTableRow4";
            resources.ApplyResources(xrTableRow4, "xrTableRow4");
            // 
            // xrTableCell12
            // 
            xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell12.Multiline = true;
            xrTableCell12.Name = "xrTableCell12";
            xrTableCell12.RowSpan = 2;
            xrTableCell12.StylePriority.UseBorders = false;
            xrTableCell12.StylePriority.UseFont = false;
            xrTableCell12.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell12, "xrTableCell12");
            // 
            // xrTableCell13
            // 
            xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell13.Multiline = true;
            xrTableCell13.Name = "xrTableCell13";
            xrTableCell13.RowSpan = 2;
            xrTableCell13.StylePriority.UseBorders = false;
            xrTableCell13.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell13, "xrTableCell13");
            // 
            // xrTableCell14
            // 
            xrTableCell14.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell14.Name = "xrTableCell14";
            xrTableCell14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 100F);
            xrTableCell14.StylePriority.UseBorders = false;
            xrTableCell14.StylePriority.UsePadding = false;
            xrTableCell14.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell14, "xrTableCell14");
            // 
            // xrTableCell15
            // 
            xrTableCell15.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell15.Name = "xrTableCell15";
            xrTableCell15.StylePriority.UseBorders = false;
            xrTableCell15.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell15, "xrTableCell15");
            // 
            // xrTableRow5
            // 
            xrTableRow5.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell17, xrTableCell18, invi_relative });
            xrTableRow5.Name = "xrTableRow5";
            resources.ApplyResources(xrTableRow5, "xrTableRow5");
            // 
            // xrTableCell17
            // 
            xrTableCell17.Name = "xrTableCell17";
            resources.ApplyResources(xrTableCell17, "xrTableCell17");
            // 
            // xrTableCell18
            // 
            xrTableCell18.Name = "xrTableCell18";
            xrTableCell18.StylePriority.UseBorderColor = false;
            resources.ApplyResources(xrTableCell18, "xrTableCell18");
            // 
            // invi_relative
            // 
            invi_relative.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            invi_relative.Name = "invi_relative";
            invi_relative.StylePriority.UseBorders = false;
            invi_relative.StylePriority.UseFont = false;
            invi_relative.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(invi_relative, "invi_relative");
            // 
            // xrTableRow6
            // 
            xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { cust_occupation, xrTableCell23, xrTableCell26 });
            xrTableRow6.Name = "xrTableRow6";
            resources.ApplyResources(xrTableRow6, "xrTableRow6");
            // 
            // cust_occupation
            // 
            cust_occupation.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            cust_occupation.Multiline = true;
            cust_occupation.Name = "cust_occupation";
            cust_occupation.StylePriority.UseBorders = false;
            cust_occupation.StylePriority.UseFont = false;
            cust_occupation.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(cust_occupation, "cust_occupation");
            // 
            // xrTableCell23
            // 
            xrTableCell23.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell23.Multiline = true;
            xrTableCell23.Name = "xrTableCell23";
            xrTableCell23.StylePriority.UseBorders = false;
            xrTableCell23.StylePriority.UsePadding = false;
            xrTableCell23.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell23, "xrTableCell23");
            // 
            // xrTableCell26
            // 
            xrTableCell26.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell26.Multiline = true;
            xrTableCell26.Name = "xrTableCell26";
            xrTableCell26.StylePriority.UseBorders = false;
            xrTableCell26.StylePriority.UsePadding = false;
            xrTableCell26.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell26, "xrTableCell26");
            // 
            // xrTableRow8
            // 
            xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { cust_address, xrTableCell33, xrTableCell34 });
            xrTableRow8.Name = "xrTableRow8";
            resources.ApplyResources(xrTableRow8, "xrTableRow8");
            // 
            // cust_address
            // 
            cust_address.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            cust_address.Multiline = true;
            cust_address.Name = "cust_address";
            cust_address.RowSpan = 3;
            cust_address.StylePriority.UseBorders = false;
            cust_address.StylePriority.UseFont = false;
            cust_address.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(cust_address, "cust_address");
            // 
            // xrTableCell33
            // 
            xrTableCell33.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell33.Multiline = true;
            xrTableCell33.Name = "xrTableCell33";
            xrTableCell33.RowSpan = 3;
            xrTableCell33.StylePriority.UseBorders = false;
            xrTableCell33.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell33, "xrTableCell33");
            // 
            // xrTableCell34
            // 
            xrTableCell34.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell34.Name = "xrTableCell34";
            xrTableCell34.StylePriority.UseBorders = false;
            xrTableCell34.StylePriority.UseFont = false;
            xrTableCell34.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell34, "xrTableCell34");
            // 
            // xrTableRow13
            // 
            xrTableRow13.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell59, xrTableCell66, xrTableCell73 });
            xrTableRow13.Name = "xrTableRow13";
            resources.ApplyResources(xrTableRow13, "xrTableRow13");
            // 
            // xrTableCell59
            // 
            xrTableCell59.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell59.Name = "xrTableCell59";
            xrTableCell59.StylePriority.UseBorders = false;
            xrTableCell59.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell59, "xrTableCell59");
            // 
            // xrTableCell66
            // 
            xrTableCell66.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell66.Name = "xrTableCell66";
            xrTableCell66.StylePriority.UseBorders = false;
            xrTableCell66.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell66, "xrTableCell66");
            // 
            // xrTableCell73
            // 
            xrTableCell73.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell73.Name = "xrTableCell73";
            xrTableCell73.StylePriority.UseBorders = false;
            xrTableCell73.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell73, "xrTableCell73");
            // 
            // xrTableRow11
            // 
            xrTableRow11.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell49, xrTableCell50, xrTableCell51 });
            xrTableRow11.Name = "xrTableRow11";
            resources.ApplyResources(xrTableRow11, "xrTableRow11");
            // 
            // xrTableCell49
            // 
            xrTableCell49.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell49.Name = "xrTableCell49";
            xrTableCell49.StylePriority.UseBorders = false;
            xrTableCell49.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell49, "xrTableCell49");
            // 
            // xrTableCell50
            // 
            xrTableCell50.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell50.Name = "xrTableCell50";
            xrTableCell50.StylePriority.UseBorders = false;
            xrTableCell50.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell50, "xrTableCell50");
            // 
            // xrTableCell51
            // 
            xrTableCell51.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell51.Name = "xrTableCell51";
            xrTableCell51.StylePriority.UseBorders = false;
            xrTableCell51.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell51, "xrTableCell51");
            // 
            // xrTableRow14
            // 
            xrTableRow14.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { cust_phone, xrTableCell52, xrTableCell89, xrTableCell91, xrTableCell53 });
            xrTableRow14.Name = "xrTableRow14";
            resources.ApplyResources(xrTableRow14, "xrTableRow14");
            // 
            // cust_phone
            // 
            cust_phone.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            cust_phone.Multiline = true;
            cust_phone.Name = "cust_phone";
            cust_phone.StylePriority.UseBorders = false;
            cust_phone.StylePriority.UseFont = false;
            cust_phone.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(cust_phone, "cust_phone");
            // 
            // xrTableCell52
            // 
            xrTableCell52.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableCell52.Name = "xrTableCell52";
            xrTableCell52.StylePriority.UseBorders = false;
            xrTableCell52.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell52, "xrTableCell52");
            // 
            // xrTableCell89
            // 
            xrTableCell89.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableCell89.Multiline = true;
            xrTableCell89.Name = "xrTableCell89";
            xrTableCell89.StylePriority.UseBorders = false;
            xrTableCell89.StylePriority.UseTextAlignment = false;
            xrTableCell89.Tag = "{VisibleForIndividual}";
            resources.ApplyResources(xrTableCell89, "xrTableCell89");
            // 
            // xrTableCell91
            // 
            xrTableCell91.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell91.Multiline = true;
            xrTableCell91.Name = "xrTableCell91";
            xrTableCell91.StylePriority.UseBorders = false;
            xrTableCell91.StylePriority.UseTextAlignment = false;
            xrTableCell91.Tag = "{VisibleForIndividual}";
            resources.ApplyResources(xrTableCell91, "xrTableCell91");
            // 
            // xrTableCell53
            // 
            xrTableCell53.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell53.Multiline = true;
            xrTableCell53.Name = "xrTableCell53";
            xrTableCell53.RowSpan = 2;
            xrTableCell53.StylePriority.UseBorders = false;
            xrTableCell53.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell53, "xrTableCell53");
            // 
            // xrTableRow15
            // 
            xrTableRow15.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { cust_afm, xrTableCell35, xrTableCell99, xrTableCell56, xrTableCell57 });
            xrTableRow15.Name = "xrTableRow15";
            resources.ApplyResources(xrTableRow15, "xrTableRow15");
            // 
            // cust_afm
            // 
            cust_afm.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            cust_afm.Name = "cust_afm";
            cust_afm.StylePriority.UseBorders = false;
            cust_afm.StylePriority.UseFont = false;
            cust_afm.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(cust_afm, "cust_afm");
            // 
            // xrTableCell35
            // 
            xrTableCell35.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell35.Name = "xrTableCell35";
            xrTableCell35.StylePriority.UseBorders = false;
            xrTableCell35.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell35, "xrTableCell35");
            // 
            // xrTableCell99
            // 
            xrTableCell99.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell99.Multiline = true;
            xrTableCell99.Name = "xrTableCell99";
            xrTableCell99.StylePriority.UseBorders = false;
            xrTableCell99.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell99, "xrTableCell99");
            // 
            // xrTableCell56
            // 
            xrTableCell56.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell56.Name = "xrTableCell56";
            xrTableCell56.StylePriority.UseBorders = false;
            xrTableCell56.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell56, "xrTableCell56");
            // 
            // xrTableCell57
            // 
            xrTableCell57.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell57.Name = "xrTableCell57";
            xrTableCell57.StylePriority.UseBorders = false;
            xrTableCell57.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell57, "xrTableCell57");
            // 
            // xrTable2
            // 
            xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.All;
            resources.ApplyResources(xrTable2, "xrTable2");
            xrTable2.Name = "xrTable2";
            xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow3 });
            xrTable2.StylePriority.UseBorders = false;
            xrTable2.StylePriority.UsePadding = false;
            xrTable2.StylePriority.UseTextAlignment = false;
            xrTable2.Tag = "xrtable_header_items";
            // 
            // xrTableRow3
            // 
            xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { colitem_code, colinvt_desc, colinvt_quantity_dec, colinvt_unitmeasurement, colinvt_uvalue, colinvt_discount, colinvt_net, colinvt_tax, colinvt_total });
            xrTableRow3.Name = "xrTableRow3";
            resources.ApplyResources(xrTableRow3, "xrTableRow3");
            // 
            // colitem_code
            // 
            colitem_code.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colitem_code.Name = "colitem_code";
            colitem_code.StylePriority.UseBorders = false;
            colitem_code.StylePriority.UseFont = false;
            colitem_code.Tag = "{style_1}";
            resources.ApplyResources(colitem_code, "colitem_code");
            // 
            // colinvt_desc
            // 
            colinvt_desc.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_desc.Name = "colinvt_desc";
            colinvt_desc.StylePriority.UseBorders = false;
            colinvt_desc.StylePriority.UseFont = false;
            colinvt_desc.Tag = "{style_1}";
            resources.ApplyResources(colinvt_desc, "colinvt_desc");
            // 
            // colinvt_quantity_dec
            // 
            colinvt_quantity_dec.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_quantity_dec.Name = "colinvt_quantity_dec";
            colinvt_quantity_dec.StylePriority.UseBorders = false;
            colinvt_quantity_dec.StylePriority.UseFont = false;
            colinvt_quantity_dec.Tag = "{style_1}";
            resources.ApplyResources(colinvt_quantity_dec, "colinvt_quantity_dec");
            // 
            // colinvt_unitmeasurement
            // 
            colinvt_unitmeasurement.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_unitmeasurement.Name = "colinvt_unitmeasurement";
            colinvt_unitmeasurement.StylePriority.UseBorders = false;
            colinvt_unitmeasurement.StylePriority.UseFont = false;
            colinvt_unitmeasurement.Tag = "{style_1}";
            resources.ApplyResources(colinvt_unitmeasurement, "colinvt_unitmeasurement");
            // 
            // colinvt_uvalue
            // 
            colinvt_uvalue.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_uvalue.Name = "colinvt_uvalue";
            colinvt_uvalue.StylePriority.UseBorders = false;
            colinvt_uvalue.StylePriority.UseFont = false;
            colinvt_uvalue.Tag = "{style_1}";
            resources.ApplyResources(colinvt_uvalue, "colinvt_uvalue");
            // 
            // colinvt_discount
            // 
            colinvt_discount.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_discount.Name = "colinvt_discount";
            colinvt_discount.StylePriority.UseBorders = false;
            colinvt_discount.StylePriority.UseFont = false;
            colinvt_discount.Tag = "{style_1}";
            resources.ApplyResources(colinvt_discount, "colinvt_discount");
            // 
            // colinvt_net
            // 
            colinvt_net.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_net.Name = "colinvt_net";
            colinvt_net.StylePriority.UseBorders = false;
            colinvt_net.StylePriority.UseFont = false;
            colinvt_net.Tag = "{style_1}";
            resources.ApplyResources(colinvt_net, "colinvt_net");
            // 
            // colinvt_tax
            // 
            colinvt_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            colinvt_tax.Name = "colinvt_tax";
            colinvt_tax.StylePriority.UseBorders = false;
            colinvt_tax.StylePriority.UseFont = false;
            colinvt_tax.Tag = "{style_1}";
            resources.ApplyResources(colinvt_tax, "colinvt_tax");
            // 
            // colinvt_total
            // 
            colinvt_total.Borders = DevExpress.XtraPrinting.BorderSide.All;
            colinvt_total.Name = "colinvt_total";
            colinvt_total.StylePriority.UseBorders = false;
            colinvt_total.StylePriority.UseFont = false;
            colinvt_total.Tag = "{style_1}";
            resources.ApplyResources(colinvt_total, "colinvt_total");
            // 
            // xrLabel1
            // 
            resources.ApplyResources(xrLabel1, "xrLabel1");
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Tag = "{labels}";
            // 
            // xrLabel2
            // 
            resources.ApplyResources(xrLabel2, "xrLabel2");
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Tag = "{labels}";
            // 
            // xrTable4
            // 
            resources.ApplyResources(xrTable4, "xrTable4");
            xrTable4.Name = "xrTable4";
            xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow17, xrTableRow18, xrTableRow19, xrTableRow20, xrTableRow21, xrTableRow37, xrTableRow36, xrTableRow35, xrTableRow7, xrTableRow23, xrTableRow24, xrTableRow26, xrTableRow27, xrTableRow25 });
            xrTable4.StylePriority.UseBorders = false;
            xrTable4.Tag = "xrtable_footer_basic";
            // 
            // xrTableRow17
            // 
            xrTableRow17.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { PrevCustomerDebt, xrTableCell69, FpaDetails, total_before_discount, xrTableCell74 });
            xrTableRow17.Name = "xrTableRow17";
            resources.ApplyResources(xrTableRow17, "xrTableRow17");
            // 
            // PrevCustomerDebt
            // 
            PrevCustomerDebt.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            PrevCustomerDebt.Name = "PrevCustomerDebt";
            PrevCustomerDebt.StylePriority.UseBorders = false;
            PrevCustomerDebt.StylePriority.UseFont = false;
            PrevCustomerDebt.StylePriority.UseTextAlignment = false;
            PrevCustomerDebt.Tag = "{style_1} customerbalances";
            resources.ApplyResources(PrevCustomerDebt, "PrevCustomerDebt");
            // 
            // xrTableCell69
            // 
            xrTableCell69.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell69.Name = "xrTableCell69";
            xrTableCell69.StylePriority.UseBorders = false;
            xrTableCell69.StylePriority.UseTextAlignment = false;
            xrTableCell69.Tag = "{style_1} customerbalances";
            resources.ApplyResources(xrTableCell69, "xrTableCell69");
            // 
            // FpaDetails
            // 
            FpaDetails.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            FpaDetails.Name = "FpaDetails";
            FpaDetails.StylePriority.UseBorders = false;
            FpaDetails.StylePriority.UseFont = false;
            FpaDetails.StylePriority.UseTextAlignment = false;
            FpaDetails.Tag = "{style_1}";
            resources.ApplyResources(FpaDetails, "FpaDetails");
            // 
            // total_before_discount
            // 
            total_before_discount.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            total_before_discount.Name = "total_before_discount";
            total_before_discount.StylePriority.UseBorders = false;
            total_before_discount.StylePriority.UseFont = false;
            total_before_discount.StylePriority.UseTextAlignment = false;
            total_before_discount.Tag = "{style_1}";
            resources.ApplyResources(total_before_discount, "total_before_discount");
            // 
            // xrTableCell74
            // 
            xrTableCell74.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell74.Name = "xrTableCell74";
            xrTableCell74.StylePriority.UseBorders = false;
            xrTableCell74.StylePriority.UseTextAlignment = false;
            xrTableCell74.Tag = "{style_1} invoice_value";
            resources.ApplyResources(xrTableCell74, "xrTableCell74");
            // 
            // xrTableRow18
            // 
            xrTableRow18.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { NewCustomerDebt, xrTableCell76, total_net, invt_tax, total_tax2, total_discount, xrTableCell81 });
            xrTableRow18.Name = "xrTableRow18";
            resources.ApplyResources(xrTableRow18, "xrTableRow18");
            // 
            // NewCustomerDebt
            // 
            NewCustomerDebt.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            NewCustomerDebt.Name = "NewCustomerDebt";
            NewCustomerDebt.StylePriority.UseBorders = false;
            NewCustomerDebt.StylePriority.UseFont = false;
            NewCustomerDebt.StylePriority.UseTextAlignment = false;
            NewCustomerDebt.Tag = "customerbalances";
            resources.ApplyResources(NewCustomerDebt, "NewCustomerDebt");
            // 
            // xrTableCell76
            // 
            xrTableCell76.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell76.Name = "xrTableCell76";
            xrTableCell76.StylePriority.UseBorders = false;
            xrTableCell76.StylePriority.UseTextAlignment = false;
            xrTableCell76.Tag = "customerbalances";
            resources.ApplyResources(xrTableCell76, "xrTableCell76");
            // 
            // total_net
            // 
            total_net.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            total_net.Name = "total_net";
            total_net.StylePriority.UseBorders = false;
            total_net.StylePriority.UseFont = false;
            total_net.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(total_net, "total_net");
            // 
            // invt_tax
            // 
            invt_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            invt_tax.Name = "invt_tax";
            invt_tax.StylePriority.UseBorders = false;
            invt_tax.StylePriority.UseFont = false;
            invt_tax.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(invt_tax, "invt_tax");
            // 
            // total_tax2
            // 
            total_tax2.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            total_tax2.Name = "total_tax2";
            total_tax2.StylePriority.UseBorders = false;
            total_tax2.StylePriority.UseFont = false;
            total_tax2.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(total_tax2, "total_tax2");
            // 
            // total_discount
            // 
            total_discount.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            total_discount.Name = "total_discount";
            total_discount.StylePriority.UseBorders = false;
            total_discount.StylePriority.UseFont = false;
            total_discount.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(total_discount, "total_discount");
            // 
            // xrTableCell81
            // 
            xrTableCell81.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell81.Name = "xrTableCell81";
            xrTableCell81.StylePriority.UseBorders = false;
            xrTableCell81.StylePriority.UseTextAlignment = false;
            xrTableCell81.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell81, "xrTableCell81");
            // 
            // xrTableRow19
            // 
            xrTableRow19.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell3, xrTableCell7, xrTableCell10, xrTableCell5, net_total, xrTableCell88 });
            xrTableRow19.Name = "xrTableRow19";
            resources.ApplyResources(xrTableRow19, "xrTableRow19");
            // 
            // xrTableCell3
            // 
            xrTableCell3.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell3.Name = "xrTableCell3";
            xrTableCell3.StylePriority.UseBorders = false;
            xrTableCell3.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell3, "xrTableCell3");
            // 
            // xrTableCell7
            // 
            xrTableCell7.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell7.Multiline = true;
            xrTableCell7.Name = "xrTableCell7";
            xrTableCell7.StylePriority.UseBorders = false;
            xrTableCell7.StylePriority.UseTextAlignment = false;
            xrTableCell7.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell7, "xrTableCell7");
            // 
            // xrTableCell10
            // 
            xrTableCell10.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell10.Multiline = true;
            xrTableCell10.Name = "xrTableCell10";
            xrTableCell10.StylePriority.UseBorders = false;
            xrTableCell10.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell10, "xrTableCell10");
            // 
            // xrTableCell5
            // 
            xrTableCell5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell5.Multiline = true;
            xrTableCell5.Name = "xrTableCell5";
            xrTableCell5.StylePriority.UseBorders = false;
            xrTableCell5.StylePriority.UseTextAlignment = false;
            xrTableCell5.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell5, "xrTableCell5");
            // 
            // net_total
            // 
            net_total.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            net_total.Name = "net_total";
            net_total.StylePriority.UseBorders = false;
            net_total.StylePriority.UseFont = false;
            net_total.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(net_total, "net_total");
            // 
            // xrTableCell88
            // 
            xrTableCell88.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell88.Name = "xrTableCell88";
            xrTableCell88.StylePriority.UseBorders = false;
            xrTableCell88.StylePriority.UseTextAlignment = false;
            xrTableCell88.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell88, "xrTableCell88");
            // 
            // xrTableRow20
            // 
            xrTableRow20.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell90, xrTableCell22, xrTableCell19, xrTableCell93, total_tax, xrTableCell95 });
            xrTableRow20.Name = "xrTableRow20";
            resources.ApplyResources(xrTableRow20, "xrTableRow20");
            // 
            // xrTableCell90
            // 
            xrTableCell90.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell90.Name = "xrTableCell90";
            xrTableCell90.StylePriority.UseBorders = false;
            xrTableCell90.StylePriority.UseTextAlignment = false;
            xrTableCell90.Tag = "total_quantity_cells";
            resources.ApplyResources(xrTableCell90, "xrTableCell90");
            // 
            // xrTableCell22
            // 
            xrTableCell22.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell22.Name = "xrTableCell22";
            xrTableCell22.StylePriority.UseBorders = false;
            xrTableCell22.StylePriority.UseTextAlignment = false;
            xrTableCell22.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell22, "xrTableCell22");
            // 
            // xrTableCell19
            // 
            xrTableCell19.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell19.Name = "xrTableCell19";
            xrTableCell19.StylePriority.UseBorders = false;
            xrTableCell19.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell19, "xrTableCell19");
            // 
            // xrTableCell93
            // 
            xrTableCell93.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell93.Name = "xrTableCell93";
            xrTableCell93.StylePriority.UseBorders = false;
            xrTableCell93.StylePriority.UseTextAlignment = false;
            xrTableCell93.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell93, "xrTableCell93");
            // 
            // total_tax
            // 
            total_tax.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            total_tax.Name = "total_tax";
            total_tax.StylePriority.UseBorders = false;
            total_tax.StylePriority.UseFont = false;
            total_tax.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(total_tax, "total_tax");
            // 
            // xrTableCell95
            // 
            xrTableCell95.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell95.Name = "xrTableCell95";
            xrTableCell95.StylePriority.UseBorders = false;
            xrTableCell95.StylePriority.UseTextAlignment = false;
            xrTableCell95.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell95, "xrTableCell95");
            // 
            // xrTableRow21
            // 
            xrTableRow21.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell9, xrTableCell32, xrTableCell29, xrTableCell8, xrTableCell48, xrTableCell102 });
            xrTableRow21.Name = "xrTableRow21";
            resources.ApplyResources(xrTableRow21, "xrTableRow21");
            // 
            // xrTableCell9
            // 
            xrTableCell9.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell9.Name = "xrTableCell9";
            xrTableCell9.StylePriority.UseBorders = false;
            xrTableCell9.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell9, "xrTableCell9");
            // 
            // xrTableCell32
            // 
            xrTableCell32.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell32.Multiline = true;
            xrTableCell32.Name = "xrTableCell32";
            xrTableCell32.StylePriority.UseBorders = false;
            xrTableCell32.StylePriority.UseTextAlignment = false;
            xrTableCell32.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell32, "xrTableCell32");
            // 
            // xrTableCell29
            // 
            xrTableCell29.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell29.Multiline = true;
            xrTableCell29.Name = "xrTableCell29";
            xrTableCell29.StylePriority.UseBorders = false;
            xrTableCell29.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell29, "xrTableCell29");
            // 
            // xrTableCell8
            // 
            xrTableCell8.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell8.Multiline = true;
            xrTableCell8.Name = "xrTableCell8";
            xrTableCell8.StylePriority.UseBorders = false;
            xrTableCell8.StylePriority.UseTextAlignment = false;
            xrTableCell8.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell8, "xrTableCell8");
            // 
            // xrTableCell48
            // 
            xrTableCell48.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell48.Name = "xrTableCell48";
            xrTableCell48.StylePriority.UseBorders = false;
            xrTableCell48.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell48, "xrTableCell48");
            // 
            // xrTableCell102
            // 
            xrTableCell102.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell102.Name = "xrTableCell102";
            xrTableCell102.StylePriority.UseBorders = false;
            xrTableCell102.StylePriority.UseTextAlignment = false;
            xrTableCell102.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell102, "xrTableCell102");
            // 
            // xrTableRow37
            // 
            xrTableRow37.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell122, xrTableCell123, xrTableCell124, xrTableCell125, xrTableCell126, xrTableCell127 });
            xrTableRow37.Name = "xrTableRow37";
            xrTableRow37.Tag = "row_hide_empty_extravat";
            resources.ApplyResources(xrTableRow37, "xrTableRow37");
            // 
            // xrTableCell122
            // 
            xrTableCell122.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell122.Multiline = true;
            xrTableCell122.Name = "xrTableCell122";
            xrTableCell122.StylePriority.UseBorders = false;
            xrTableCell122.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell122, "xrTableCell122");
            // 
            // xrTableCell123
            // 
            xrTableCell123.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell123.Name = "xrTableCell123";
            xrTableCell123.StylePriority.UseBorders = false;
            xrTableCell123.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell123, "xrTableCell123");
            // 
            // xrTableCell124
            // 
            xrTableCell124.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell124.Name = "xrTableCell124";
            xrTableCell124.StylePriority.UseBorders = false;
            xrTableCell124.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell124, "xrTableCell124");
            // 
            // xrTableCell125
            // 
            xrTableCell125.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell125.Name = "xrTableCell125";
            xrTableCell125.StylePriority.UseBorders = false;
            xrTableCell125.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell125, "xrTableCell125");
            // 
            // xrTableCell126
            // 
            xrTableCell126.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell126.Name = "xrTableCell126";
            xrTableCell126.StylePriority.UseBorders = false;
            xrTableCell126.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell126, "xrTableCell126");
            // 
            // xrTableCell127
            // 
            xrTableCell127.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell127.Name = "xrTableCell127";
            xrTableCell127.StylePriority.UseBorders = false;
            xrTableCell127.StylePriority.UseTextAlignment = false;
            xrTableCell127.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell127, "xrTableCell127");
            // 
            // xrTableRow36
            // 
            xrTableRow36.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell111, xrTableCell113, xrTableCell115, xrTableCell116, xrTableCell117, xrTableCell120, xrTableCell118 });
            xrTableRow36.Name = "xrTableRow36";
            resources.ApplyResources(xrTableRow36, "xrTableRow36");
            // 
            // xrTableCell111
            // 
            xrTableCell111.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell111.Name = "xrTableCell111";
            xrTableCell111.StylePriority.UseBorders = false;
            xrTableCell111.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell111, "xrTableCell111");
            // 
            // xrTableCell113
            // 
            xrTableCell113.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell113.Name = "xrTableCell113";
            xrTableCell113.StylePriority.UseBorders = false;
            xrTableCell113.StylePriority.UseTextAlignment = false;
            xrTableCell113.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell113, "xrTableCell113");
            // 
            // xrTableCell115
            // 
            xrTableCell115.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell115.Name = "xrTableCell115";
            xrTableCell115.StylePriority.UseBorders = false;
            xrTableCell115.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell115, "xrTableCell115");
            // 
            // xrTableCell116
            // 
            xrTableCell116.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell116.Name = "xrTableCell116";
            xrTableCell116.StylePriority.UseBorders = false;
            xrTableCell116.StylePriority.UseTextAlignment = false;
            xrTableCell116.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell116, "xrTableCell116");
            // 
            // xrTableCell117
            // 
            xrTableCell117.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell117.Name = "xrTableCell117";
            xrTableCell117.StylePriority.UseBorders = false;
            xrTableCell117.StylePriority.UseFont = false;
            xrTableCell117.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell117, "xrTableCell117");
            // 
            // xrTableCell120
            // 
            xrTableCell120.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrTableCell120.Name = "xrTableCell120";
            xrTableCell120.StylePriority.UseBorders = false;
            xrTableCell120.StylePriority.UseFont = false;
            xrTableCell120.StylePriority.UseTextAlignment = false;
            xrTableCell120.Tag = "{onlywithdtax}";
            resources.ApplyResources(xrTableCell120, "xrTableCell120");
            // 
            // xrTableCell118
            // 
            xrTableCell118.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell118.Name = "xrTableCell118";
            xrTableCell118.StylePriority.UseBorders = false;
            xrTableCell118.StylePriority.UseTextAlignment = false;
            xrTableCell118.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell118, "xrTableCell118");
            // 
            // xrTableRow35
            // 
            xrTableRow35.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell100, xrTableCell104, xrTableCell105, xrTableCell106, xrTableCell108, xrTableCell110 });
            xrTableRow35.Name = "xrTableRow35";
            resources.ApplyResources(xrTableRow35, "xrTableRow35");
            // 
            // xrTableCell100
            // 
            xrTableCell100.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell100.Multiline = true;
            xrTableCell100.Name = "xrTableCell100";
            xrTableCell100.StylePriority.UseBorders = false;
            xrTableCell100.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell100, "xrTableCell100");
            // 
            // xrTableCell104
            // 
            xrTableCell104.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell104.Name = "xrTableCell104";
            xrTableCell104.StylePriority.UseBorders = false;
            xrTableCell104.StylePriority.UseTextAlignment = false;
            xrTableCell104.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell104, "xrTableCell104");
            // 
            // xrTableCell105
            // 
            xrTableCell105.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell105.Name = "xrTableCell105";
            xrTableCell105.StylePriority.UseBorders = false;
            xrTableCell105.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell105, "xrTableCell105");
            // 
            // xrTableCell106
            // 
            xrTableCell106.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell106.Name = "xrTableCell106";
            xrTableCell106.StylePriority.UseBorders = false;
            xrTableCell106.StylePriority.UseTextAlignment = false;
            xrTableCell106.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell106, "xrTableCell106");
            // 
            // xrTableCell108
            // 
            xrTableCell108.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell108.Name = "xrTableCell108";
            xrTableCell108.StylePriority.UseBorders = false;
            xrTableCell108.StylePriority.UseFont = false;
            xrTableCell108.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell108, "xrTableCell108");
            // 
            // xrTableCell110
            // 
            xrTableCell110.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell110.Name = "xrTableCell110";
            xrTableCell110.StylePriority.UseBorders = false;
            xrTableCell110.StylePriority.UseTextAlignment = false;
            xrTableCell110.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell110, "xrTableCell110");
            // 
            // xrTableRow7
            // 
            xrTableRow7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell20, xrTableCell21, xrTableCell24, xrTableCell25, invi_dtax, xrTableCell28 });
            xrTableRow7.Name = "xrTableRow7";
            resources.ApplyResources(xrTableRow7, "xrTableRow7");
            // 
            // xrTableCell20
            // 
            xrTableCell20.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell20.Name = "xrTableCell20";
            xrTableCell20.StylePriority.UseBorders = false;
            xrTableCell20.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell20, "xrTableCell20");
            // 
            // xrTableCell21
            // 
            xrTableCell21.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell21.Multiline = true;
            xrTableCell21.Name = "xrTableCell21";
            xrTableCell21.StylePriority.UseBorders = false;
            xrTableCell21.StylePriority.UseTextAlignment = false;
            xrTableCell21.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell21, "xrTableCell21");
            // 
            // xrTableCell24
            // 
            xrTableCell24.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell24.Multiline = true;
            xrTableCell24.Name = "xrTableCell24";
            xrTableCell24.StylePriority.UseBorders = false;
            xrTableCell24.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell24, "xrTableCell24");
            // 
            // xrTableCell25
            // 
            xrTableCell25.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell25.Multiline = true;
            xrTableCell25.Name = "xrTableCell25";
            xrTableCell25.StylePriority.UseBorders = false;
            xrTableCell25.StylePriority.UseTextAlignment = false;
            xrTableCell25.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell25, "xrTableCell25");
            // 
            // invi_dtax
            // 
            invi_dtax.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            invi_dtax.Name = "invi_dtax";
            invi_dtax.StylePriority.UseBorders = false;
            invi_dtax.StylePriority.UseFont = false;
            invi_dtax.StylePriority.UseTextAlignment = false;
            invi_dtax.Tag = "{style_1} {style_2}";
            resources.ApplyResources(invi_dtax, "invi_dtax");
            // 
            // xrTableCell28
            // 
            xrTableCell28.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell28.Name = "xrTableCell28";
            xrTableCell28.StylePriority.UseBorders = false;
            xrTableCell28.StylePriority.UseTextAlignment = false;
            xrTableCell28.Tag = "{style_1} {style_2} invoice_value";
            resources.ApplyResources(xrTableCell28, "xrTableCell28");
            // 
            // xrTableRow23
            // 
            xrTableRow23.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell114, totalpayment });
            xrTableRow23.Name = "xrTableRow23";
            resources.ApplyResources(xrTableRow23, "xrTableRow23");
            // 
            // xrTableCell114
            // 
            xrTableCell114.AllowMarkupText = true;
            xrTableCell114.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell114.Multiline = true;
            xrTableCell114.Name = "xrTableCell114";
            xrTableCell114.RowSpan = 7;
            xrTableCell114.StylePriority.UseBorders = false;
            xrTableCell114.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell114, "xrTableCell114");
            // 
            // totalpayment
            // 
            totalpayment.Borders = DevExpress.XtraPrinting.BorderSide.All;
            totalpayment.Name = "totalpayment";
            totalpayment.StylePriority.UseBorders = false;
            totalpayment.StylePriority.UseTextAlignment = false;
            totalpayment.Tag = "payment_cells";
            resources.ApplyResources(totalpayment, "totalpayment");
            // 
            // xrTableRow24
            // 
            xrTableRow24.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell121, xrTableCell30, xrTableCell134 });
            xrTableRow24.Name = "xrTableRow24";
            resources.ApplyResources(xrTableRow24, "xrTableRow24");
            // 
            // xrTableCell121
            // 
            xrTableCell121.Name = "xrTableCell121";
            resources.ApplyResources(xrTableCell121, "xrTableCell121");
            // 
            // xrTableCell30
            // 
            xrTableCell30.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell30.Name = "xrTableCell30";
            xrTableCell30.StylePriority.UseBorders = false;
            xrTableCell30.StylePriority.UseFont = false;
            xrTableCell30.StylePriority.UseTextAlignment = false;
            xrTableCell30.Tag = "payment_cells";
            resources.ApplyResources(xrTableCell30, "xrTableCell30");
            // 
            // xrTableCell134
            // 
            xrTableCell134.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell134.Name = "xrTableCell134";
            xrTableCell134.StylePriority.UseBorders = false;
            xrTableCell134.StylePriority.UseFont = false;
            xrTableCell134.StylePriority.UseTextAlignment = false;
            xrTableCell134.Tag = "payment_cells invoice_value";
            resources.ApplyResources(xrTableCell134, "xrTableCell134");
            // 
            // xrTableRow26
            // 
            xrTableRow26.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell96, xrTableCell131, xrTableCell133 });
            xrTableRow26.Name = "xrTableRow26";
            resources.ApplyResources(xrTableRow26, "xrTableRow26");
            // 
            // xrTableCell96
            // 
            xrTableCell96.Name = "xrTableCell96";
            xrTableCell96.StylePriority.UseFont = false;
            resources.ApplyResources(xrTableCell96, "xrTableCell96");
            // 
            // xrTableCell131
            // 
            xrTableCell131.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell131.Name = "xrTableCell131";
            xrTableCell131.StylePriority.UseBorders = false;
            xrTableCell131.StylePriority.UseFont = false;
            xrTableCell131.StylePriority.UseTextAlignment = false;
            xrTableCell131.Tag = "payment_cells";
            resources.ApplyResources(xrTableCell131, "xrTableCell131");
            // 
            // xrTableCell133
            // 
            xrTableCell133.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell133.Name = "xrTableCell133";
            xrTableCell133.StylePriority.UseBorders = false;
            xrTableCell133.StylePriority.UseTextAlignment = false;
            xrTableCell133.Tag = "payment_cells invoice_value";
            resources.ApplyResources(xrTableCell133, "xrTableCell133");
            // 
            // xrTableRow27
            // 
            xrTableRow27.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell141, xrTableCell142, xrTableCell144 });
            xrTableRow27.Name = "xrTableRow27";
            resources.ApplyResources(xrTableRow27, "xrTableRow27");
            // 
            // xrTableCell141
            // 
            xrTableCell141.Name = "xrTableCell141";
            resources.ApplyResources(xrTableCell141, "xrTableCell141");
            // 
            // xrTableCell142
            // 
            xrTableCell142.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            xrTableCell142.Name = "xrTableCell142";
            xrTableCell142.StylePriority.UseBorders = false;
            xrTableCell142.StylePriority.UseFont = false;
            xrTableCell142.StylePriority.UseTextAlignment = false;
            xrTableCell142.Tag = "payment_cells";
            resources.ApplyResources(xrTableCell142, "xrTableCell142");
            // 
            // xrTableCell144
            // 
            xrTableCell144.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell144.Name = "xrTableCell144";
            xrTableCell144.StylePriority.UseBorders = false;
            xrTableCell144.StylePriority.UseTextAlignment = false;
            xrTableCell144.Tag = "payment_cells invoice_value";
            resources.ApplyResources(xrTableCell144, "xrTableCell144");
            // 
            // xrTableRow25
            // 
            xrTableRow25.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell11, xrTableCell16, xrTableCell47 });
            xrTableRow25.Name = "xrTableRow25";
            resources.ApplyResources(xrTableRow25, "xrTableRow25");
            // 
            // xrTableCell11
            // 
            xrTableCell11.Name = "xrTableCell11";
            resources.ApplyResources(xrTableCell11, "xrTableCell11");
            // 
            // xrTableCell16
            // 
            xrTableCell16.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell16.Name = "xrTableCell16";
            xrTableCell16.StylePriority.UseBorders = false;
            xrTableCell16.StylePriority.UseFont = false;
            xrTableCell16.StylePriority.UseTextAlignment = false;
            xrTableCell16.Tag = "payment_cells";
            resources.ApplyResources(xrTableCell16, "xrTableCell16");
            // 
            // xrTableCell47
            // 
            xrTableCell47.Borders = DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell47.Name = "xrTableCell47";
            xrTableCell47.StylePriority.UseBorders = false;
            xrTableCell47.StylePriority.UseTextAlignment = false;
            xrTableCell47.Tag = "payment_cells invoice_value";
            resources.ApplyResources(xrTableCell47, "xrTableCell47");
            // 
            // show_newbalance
            // 
            show_newbalance.Expression = "Iif([ShowCustomer] == True, [CustomerNewBalance], null)";
            show_newbalance.Name = "show_newbalance";
            // 
            // show_prevbalance
            // 
            show_prevbalance.Expression = "iif([ShowCustomer], [CustomerPreviousBalance], '')";
            show_prevbalance.Name = "show_prevbalance";
            // 
            // ReportFooter
            // 
            resources.ApplyResources(ReportFooter, "ReportFooter");
            ReportFooter.KeepTogether = true;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.PrintAtBottom = true;
            // 
            // PageFooter
            // 
            PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel2, xrPanel1 });
            resources.ApplyResources(PageFooter, "PageFooter");
            PageFooter.Name = "PageFooter";
            // 
            // xrPanel2
            // 
            xrPanel2.CanShrink = true;
            xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xr_barcode2, xr_signature2, xrTable7, xrLabel7, xrLabel8 });
            resources.ApplyResources(xrPanel2, "xrPanel2");
            xrPanel2.Name = "xrPanel2";
            xrPanel2.Tag = "xrpanel_footer_payments";
            // 
            // xr_barcode2
            // 
            xr_barcode2.AutoModule = true;
            resources.ApplyResources(xr_barcode2, "xr_barcode2");
            xr_barcode2.Name = "xr_barcode2";
            xr_barcode2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xr_barcode2.ShowText = false;
            xr_barcode2.StylePriority.UseBorders = false;
            xr_barcode2.StylePriority.UsePadding = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            xr_barcode2.Symbology = qrCodeGenerator1;
            xr_barcode2.Tag = "xr_barcode";
            // 
            // xr_signature2
            // 
            xr_signature2.ImageAlignment = DevExpress.XtraPrinting.ImageAlignment.MiddleCenter;
            resources.ApplyResources(xr_signature2, "xr_signature2");
            xr_signature2.Name = "xr_signature2";
            xr_signature2.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            xr_signature2.Tag = "xr_signature";
            // 
            // xrTable7
            // 
            resources.ApplyResources(xrTable7, "xrTable7");
            xrTable7.Name = "xrTable7";
            xrTable7.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow12, xrTableRow30, xrTableRow31, xrTableRow32, xrTableRow34 });
            xrTable7.StylePriority.UseBorders = false;
            xrTable7.Tag = "xrtable_footer_payments";
            // 
            // xrTableRow12
            // 
            xrTableRow12.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell63, xrTableCell64, xrTableCell65, xrTableCell67, xrTableCell68, xrTableCell72 });
            xrTableRow12.Name = "xrTableRow12";
            resources.ApplyResources(xrTableRow12, "xrTableRow12");
            // 
            // xrTableCell63
            // 
            xrTableCell63.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell63.Name = "xrTableCell63";
            xrTableCell63.StylePriority.UseBorders = false;
            xrTableCell63.StylePriority.UseFont = false;
            xrTableCell63.StylePriority.UseTextAlignment = false;
            xrTableCell63.Tag = "customerbalances {style_1}";
            resources.ApplyResources(xrTableCell63, "xrTableCell63");
            // 
            // xrTableCell64
            // 
            xrTableCell64.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell64.Name = "xrTableCell64";
            xrTableCell64.StylePriority.UseBorders = false;
            xrTableCell64.StylePriority.UseTextAlignment = false;
            xrTableCell64.Tag = "customerbalances {style_1}";
            resources.ApplyResources(xrTableCell64, "xrTableCell64");
            // 
            // xrTableCell65
            // 
            xrTableCell65.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell65.Name = "xrTableCell65";
            xrTableCell65.StylePriority.UseBorders = false;
            xrTableCell65.StylePriority.UseFont = false;
            xrTableCell65.StylePriority.UseTextAlignment = false;
            xrTableCell65.Tag = "customerbalances {style_1}";
            resources.ApplyResources(xrTableCell65, "xrTableCell65");
            // 
            // xrTableCell67
            // 
            xrTableCell67.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell67.Name = "xrTableCell67";
            xrTableCell67.StylePriority.UseBorders = false;
            xrTableCell67.StylePriority.UseFont = false;
            xrTableCell67.StylePriority.UseTextAlignment = false;
            xrTableCell67.Tag = "customerbalances {style_1}";
            resources.ApplyResources(xrTableCell67, "xrTableCell67");
            // 
            // xrTableCell68
            // 
            xrTableCell68.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Top;
            xrTableCell68.Name = "xrTableCell68";
            xrTableCell68.StylePriority.UseBorders = false;
            xrTableCell68.StylePriority.UseFont = false;
            xrTableCell68.StylePriority.UseTextAlignment = false;
            xrTableCell68.Tag = "{style_1} {style_2}";
            resources.ApplyResources(xrTableCell68, "xrTableCell68");
            // 
            // xrTableCell72
            // 
            xrTableCell72.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Right;
            xrTableCell72.Name = "xrTableCell72";
            xrTableCell72.StylePriority.UseBorders = false;
            xrTableCell72.StylePriority.UseTextAlignment = false;
            xrTableCell72.Tag = "{style_1} {style_2} value";
            resources.ApplyResources(xrTableCell72, "xrTableCell72");
            // 
            // xrTableRow30
            // 
            xrTableRow30.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell107 });
            xrTableRow30.Name = "xrTableRow30";
            resources.ApplyResources(xrTableRow30, "xrTableRow30");
            // 
            // xrTableCell107
            // 
            xrTableCell107.AllowMarkupText = true;
            xrTableCell107.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrTableCell107.Multiline = true;
            xrTableCell107.Name = "xrTableCell107";
            xrTableCell107.RowSpan = 7;
            xrTableCell107.StylePriority.UseBorders = false;
            xrTableCell107.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell107, "xrTableCell107");
            // 
            // xrTableRow31
            // 
            xrTableRow31.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell109 });
            xrTableRow31.Name = "xrTableRow31";
            resources.ApplyResources(xrTableRow31, "xrTableRow31");
            // 
            // xrTableCell109
            // 
            xrTableCell109.Name = "xrTableCell109";
            resources.ApplyResources(xrTableCell109, "xrTableCell109");
            // 
            // xrTableRow32
            // 
            xrTableRow32.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell112 });
            xrTableRow32.Name = "xrTableRow32";
            resources.ApplyResources(xrTableRow32, "xrTableRow32");
            // 
            // xrTableCell112
            // 
            xrTableCell112.Name = "xrTableCell112";
            xrTableCell112.StylePriority.UseFont = false;
            resources.ApplyResources(xrTableCell112, "xrTableCell112");
            // 
            // xrTableRow34
            // 
            xrTableRow34.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell119 });
            xrTableRow34.Name = "xrTableRow34";
            resources.ApplyResources(xrTableRow34, "xrTableRow34");
            // 
            // xrTableCell119
            // 
            xrTableCell119.Name = "xrTableCell119";
            resources.ApplyResources(xrTableCell119, "xrTableCell119");
            // 
            // xrLabel7
            // 
            resources.ApplyResources(xrLabel7, "xrLabel7");
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Tag = "{labels}";
            // 
            // xrLabel8
            // 
            resources.ApplyResources(xrLabel8, "xrLabel8");
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Tag = "{labels}";
            // 
            // xrPanel1
            // 
            xrPanel1.CanShrink = true;
            xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xr_barcode1, xr_signature1, xrTable4, xrLabel1, xrLabel2 });
            resources.ApplyResources(xrPanel1, "xrPanel1");
            xrPanel1.Name = "xrPanel1";
            xrPanel1.Tag = "xrpanel_footer_basic";
            // 
            // xr_barcode1
            // 
            xr_barcode1.AutoModule = true;
            xr_barcode1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            resources.ApplyResources(xr_barcode1, "xr_barcode1");
            xr_barcode1.Name = "xr_barcode1";
            xr_barcode1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            xr_barcode1.ShowText = false;
            xr_barcode1.StylePriority.UseBorders = false;
            xr_barcode1.StylePriority.UsePadding = false;
            qrCodeGenerator2.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            xr_barcode1.Symbology = qrCodeGenerator2;
            xr_barcode1.Tag = "xr_barcode";
            // 
            // xr_signature1
            // 
            resources.ApplyResources(xr_signature1, "xr_signature1");
            xr_signature1.Name = "xr_signature1";
            xr_signature1.Sizing = DevExpress.XtraPrinting.ImageSizeMode.Squeeze;
            xr_signature1.Tag = "xr_signature";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail2 });
            DetailReport1.DataMember = "Items";
            DetailReport1.DataSource = objectDataSource1;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrTable5 });
            resources.ApplyResources(Detail2, "Detail2");
            Detail2.Name = "Detail2";
            // 
            // xrTable5
            // 
            xrTable5.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            resources.ApplyResources(xrTable5, "xrTable5");
            xrTable5.Name = "xrTable5";
            xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { xrTableRow9 });
            xrTable5.StylePriority.UseBorders = false;
            xrTable5.Tag = "xrtable_items";
            // 
            // xrTableRow9
            // 
            xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { xrTableCell31, xrTableCell36, xrTableCell58, xrTableCell27, xrTableCell37, xrTableCell38, xrTableCell39, xrTableCell40, xrTableCell41 });
            xrTableRow9.Name = "xrTableRow9";
            resources.ApplyResources(xrTableRow9, "xrTableRow9");
            // 
            // xrTableCell31
            // 
            xrTableCell31.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell31.Name = "xrTableCell31";
            xrTableCell31.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            xrTableCell31.StylePriority.UseBorders = false;
            xrTableCell31.StylePriority.UsePadding = false;
            xrTableCell31.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell31, "xrTableCell31");
            // 
            // xrTableCell36
            // 
            xrTableCell36.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell36.Multiline = true;
            xrTableCell36.Name = "xrTableCell36";
            xrTableCell36.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            xrTableCell36.StylePriority.UseBorders = false;
            xrTableCell36.StylePriority.UsePadding = false;
            xrTableCell36.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell36, "xrTableCell36");
            // 
            // xrTableCell58
            // 
            xrTableCell58.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell58.Name = "xrTableCell58";
            xrTableCell58.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            xrTableCell58.StylePriority.UseBorders = false;
            xrTableCell58.StylePriority.UsePadding = false;
            xrTableCell58.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell58, "xrTableCell58");
            // 
            // xrTableCell27
            // 
            xrTableCell27.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell27.Name = "xrTableCell27";
            xrTableCell27.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 0, 4, 0, 100F);
            xrTableCell27.StylePriority.UseBorders = false;
            xrTableCell27.StylePriority.UsePadding = false;
            xrTableCell27.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell27, "xrTableCell27");
            // 
            // xrTableCell37
            // 
            xrTableCell37.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell37.Name = "xrTableCell37";
            xrTableCell37.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            xrTableCell37.StylePriority.UseBorders = false;
            xrTableCell37.StylePriority.UsePadding = false;
            xrTableCell37.StylePriority.UseTextAlignment = false;
            xrTableCell37.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell37, "xrTableCell37");
            // 
            // xrTableCell38
            // 
            xrTableCell38.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell38.Name = "xrTableCell38";
            xrTableCell38.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            xrTableCell38.StylePriority.UseBorders = false;
            xrTableCell38.StylePriority.UsePadding = false;
            xrTableCell38.StylePriority.UseTextAlignment = false;
            xrTableCell38.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell38, "xrTableCell38");
            // 
            // xrTableCell39
            // 
            xrTableCell39.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell39.Name = "xrTableCell39";
            xrTableCell39.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            xrTableCell39.StylePriority.UseBorders = false;
            xrTableCell39.StylePriority.UsePadding = false;
            xrTableCell39.StylePriority.UseTextAlignment = false;
            xrTableCell39.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell39, "xrTableCell39");
            // 
            // xrTableCell40
            // 
            xrTableCell40.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell40.Name = "xrTableCell40";
            xrTableCell40.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            xrTableCell40.StylePriority.UseBorders = false;
            xrTableCell40.StylePriority.UsePadding = false;
            xrTableCell40.StylePriority.UseTextAlignment = false;
            resources.ApplyResources(xrTableCell40, "xrTableCell40");
            // 
            // xrTableCell41
            // 
            xrTableCell41.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            xrTableCell41.Name = "xrTableCell41";
            xrTableCell41.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 4, 0, 100F);
            xrTableCell41.StylePriority.UseBorders = false;
            xrTableCell41.StylePriority.UsePadding = false;
            xrTableCell41.StylePriority.UseTextAlignment = false;
            xrTableCell41.Tag = "invoice_value";
            resources.ApplyResources(xrTableCell41, "xrTableCell41");
            // 
            // xrControlStyle1
            // 
            xrControlStyle1.BackColor = System.Drawing.Color.DarkRed;
            xrControlStyle1.BorderColor = System.Drawing.Color.White;
            xrControlStyle1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrControlStyle1.BorderWidth = 2F;
            xrControlStyle1.Font = new DevExpress.Drawing.DXFont("Constantia", 9.75F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(161))) });
            xrControlStyle1.ForeColor = System.Drawing.Color.White;
            xrControlStyle1.Name = "xrControlStyle1";
            // 
            // InvoiceReport
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin, DetailReport, PageHeader, ReportFooter, PageFooter, DetailReport1 });
            CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { show_newbalance, show_prevbalance });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            resources.ApplyResources(this, "$this");
            Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 4, 0, 0, 100F);
            ShowPreviewMarginLines = false;
            ShowPrintMarginsWarning = false;
            StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { xrControlStyle1 });
            Version = "23.2";
            ((System.ComponentModel.ISupportInitialize)xrTable1).EndInit();
            ((System.ComponentModel.ISupportInitialize)objectDataSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable8).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable6).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable3).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable2).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable4).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable7).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrTable5).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();

        }

        #endregion



        /// <summary>
        /// Customer and document header block of nine rows; several cells use RowSpan, for example
        /// cust_address, which spans three rows.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRTable xrTable3;
        protected DevExpress.XtraReports.UI.XRTable xrTable2;
        /// <summary>
        /// The payments row has six cells, matching the six header cells of xrTable6 in the page
        /// header.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRTable xrTable1;
        /// <summary>
        /// Footer totals table of fourteen rows inside xrPanel1. Its cells are tagged for grouping,
        /// for example "customerbalances" on the balance cells and "payment_cells" on the payment
        /// rows.
        /// </summary>
        protected DevExpress.XtraReports.UI.XRTable xrTable4;
        protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo_top;
        protected DevExpress.XtraReports.UI.DetailBand Detail;
        /// <summary>
        /// Repeats its Detail1 band once for each element of the "Payments" member of
        /// objectDataSource1, at Level 0.
        /// </summary>
        protected DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        protected DevExpress.XtraReports.UI.PageHeaderBand PageHeader;
        protected DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        protected DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Typed as InvoiceForReport and set both as the report's DataSource and as the source of
        /// the two detail report bands. Field names such as ShowCustomer in the calculated fields
        /// resolve against this type.
        /// </summary>
        protected DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        protected DevExpress.XtraReports.UI.DetailBand Detail1;
        protected XRTableRow xrTableRow1;
        protected XRTableCell xrTableCell1;
        protected XRTableCell xrTableCell6;
        protected XRTableRow xrTableRow3;
        protected XRTableCell colinvt_desc;
        protected XRTableCell colinvt_uvalue;
        protected XRTableRow xrTableRow2;
        protected XRTableCell invi_type2;
        protected XRTableCell xrTableCell4;
        protected XRTableCell invi_intcode;
        protected XRTableCell invi_date;
        protected XRTableRow xrTableRow4;
        protected XRTableCell xrTableCell12;
        protected XRTableCell xrTableCell13;
        protected XRTableCell xrTableCell14;
        protected XRTableRow xrTableRow5;
        protected XRTableCell xrTableCell17;
        protected XRTableCell invi_relative;
        protected XRTableRow xrTableRow6;
        protected XRTableCell cust_occupation;
        protected XRTableCell xrTableCell23;
        protected XRTableRow xrTableRow14;
        protected XRTableCell cust_phone;
        protected XRTableCell xrTableCell52;
        protected XRTableRow xrTableRow15;
        protected XRTableCell cust_afm;
        protected XRTableCell xrTableCell56;
        protected XRTableCell colitem_code;
        protected XRTableCell colinvt_discount;
        protected XRTableCell colinvt_net;
        protected XRTableCell colinvt_tax;
        protected XRTableCell colinvt_total;
        protected XRTableRow xrTableRow17;
        protected XRTableCell PrevCustomerDebt;
        protected XRTableCell xrTableCell69;
        protected XRTableCell total_before_discount;
        protected XRTableCell xrTableCell74;
        protected XRTableCell FpaDetails;
        protected XRTableRow xrTableRow18;
        protected XRTableCell NewCustomerDebt;
        protected XRTableCell xrTableCell76;
        protected XRTableCell total_net;
        protected XRTableCell invt_tax;
        protected XRTableCell total_tax2;
        protected XRTableCell total_discount;
        protected XRTableCell xrTableCell81;
        protected XRTableRow xrTableRow19;
        protected XRTableCell net_total;
        protected XRTableCell xrTableCell88;
        protected XRTableRow xrTableRow20;
        protected XRTableCell total_tax;
        protected XRTableCell xrTableCell95;
        protected XRTableRow xrTableRow21;
        protected XRTableCell xrTableCell102;
        protected XRTableRow xrTableRow23;
        protected XRTableRow xrTableRow24;
        protected XRTableCell xrTableCell121;
        protected XRTableCell xrTableCell134;
        protected XRTableRow xrTableRow26;
        protected XRTableCell xrTableCell96;
        protected XRTableCell xrTableCell131;
        protected XRTableCell xrTableCell133;
        protected XRTableRow xrTableRow27;
        protected XRTableCell xrTableCell141;
        protected XRTableCell xrTableCell144;
        protected XRTableCell xrTableCell70;
        protected XRTableCell xrTableCell71;
        protected XRTableCell xrTableCell2;
        protected XRTableCell xrTableCell5;
        protected XRTableCell xrTableCell9;
        protected XRTableCell xrTableCell8;
        protected XRTableCell xrTableCell90;
        /// <summary>
        /// Yields CustomerNewBalance when ShowCustomer is true, and null otherwise.
        /// </summary>
        protected DevExpress.XtraReports.UI.CalculatedField show_newbalance;
        /// <summary>
        /// Yields CustomerPreviousBalance when ShowCustomer is true; otherwise it yields an empty
        /// string rather than null, unlike show_newbalance.
        /// </summary>
        protected DevExpress.XtraReports.UI.CalculatedField show_prevbalance;
        protected XRTableCell xrTableCell93;
        protected XRTableCell xrTableCell3;
        protected XRTableCell xrTableCell7;
        protected XRTableCell xrTableCell10;
        protected XRTableCell xrTableCell22;
        protected XRTableCell xrTableCell19;
        protected XRTableCell xrTableCell32;
        protected XRTableCell xrTableCell29;
        protected XRTableRow xrTableRow25;
        protected XRTableCell xrTableCell16;
        protected XRTableCell xrTableCell47;
        /// <summary>
        /// Sits in the page header with CanShrink set, so it takes less height when it renders
        /// little content. No report source is assigned in this class.
        /// </summary>
        private DevExpress.XtraReports.UI.XRSubreport xrsubreport_header;
        protected DevExpress.XtraReports.UI.XRPageInfo xrPageInfo_bottom;
        protected XRTableCell xrTableCell18;
        protected XRTableCell xrTableCell15;
        protected XRTableCell xrTableCell26;
        protected XRTableRow xrTableRow8;
        protected XRTableCell cust_address;
        protected XRTableCell xrTableCell33;
        /// <summary>
        /// Allows markup text and is multiline, so its content can carry formatting tags.
        /// </summary>
        protected XRTableCell xrTableCell114;
        protected XRTableCell xrTableCell11;
        private XRTableRow xrTableRow7;
        protected XRTableCell xrTableCell30;
        protected XRTableCell xrTableCell142;
        /// <summary>
        /// Repeats Detail2 for each element of "Items" at Level 1, after the Level 0 payments band.
        /// </summary>
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport1;
        private DevExpress.XtraReports.UI.DetailBand Detail2;
        /// <summary>
        /// The item row has nine cells, matching the nine column headers of xrTable2 (code,
        /// description, quantity, unit, unit value, discount, net, tax, total).
        /// </summary>
        protected XRTable xrTable5;
        protected XRTableRow xrTableRow9;
        protected XRTableCell xrTableCell31;
        protected XRTableCell xrTableCell36;
        protected XRTableCell xrTableCell37;
        protected XRTableCell xrTableCell38;
        protected XRTableCell xrTableCell39;
        protected XRTableCell xrTableCell40;
        protected XRTableCell xrTableCell41;
        protected XRTable xrTable6;
        protected XRTableRow xrTableRow10;
        protected XRTableCell xrTableCell42;
        protected XRTableCell xrTableCell43;
        protected XRTableCell xrTableCell44;
        protected XRTableCell xrTableCell45;
        protected XRTableCell xrTableCell46;
        protected XRTableCell xrTableCell53;
        protected XRTableCell xrTableCell57;
        /// <summary>
        /// The only style in the report's StyleSheet: a dark red background, white text and white
        /// 2-point borders, in Constantia 9.75 with GdiCharSet 161.
        /// </summary>
        private DevExpress.XtraReports.UI.XRControlStyle xrControlStyle1;
        /// <summary>
        /// Tagged "xrpanel_footer_basic"; it groups the barcode, signature, totals table xrTable4
        /// and two labels, and can shrink.
        /// </summary>
        protected XRPanel xrPanel1;
        protected DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        protected DevExpress.XtraReports.UI.PageFooterBand PageFooter;
        protected XRLabel xrLabel1;
        protected XRLabel xrLabel2;
        protected XRLabel xrLabel3;
        protected XRTableCell xrTableCell20;
        protected XRTableCell xrTableCell21;
        protected XRTableCell xrTableCell24;
        protected XRTableCell xrTableCell25;
        protected XRTableCell invi_dtax;
        protected XRTableCell xrTableCell28;
        protected XRTableCell xrTableCell48;
        /// <summary>
        /// Tagged "xrpanel_footer_payments"; it holds its own barcode, signature, xrTable7 and
        /// labels, and sits in the same PageFooter as xrPanel1.
        /// </summary>
        protected XRPanel xrPanel2;
        protected XRLabel xrLabel5;
        /// <summary>
        /// Five rows; the first holds the balance and value cells, and the others each hold a
        /// single cell, with xrTableCell107 allowing markup.
        /// </summary>
        protected XRTable xrTable7;
        protected XRTableRow xrTableRow12;
        protected XRTableCell xrTableCell63;
        protected XRTableCell xrTableCell64;
        protected XRTableCell xrTableCell65;
        protected XRTableCell xrTableCell68;
        protected XRTableCell xrTableCell72;
        protected XRTableRow xrTableRow30;
        protected XRTableCell xrTableCell107;
        protected XRTableRow xrTableRow31;
        protected XRTableCell xrTableCell109;
        protected XRTableRow xrTableRow32;
        protected XRTableCell xrTableCell112;
        protected XRTableRow xrTableRow34;
        protected XRTableCell xrTableCell119;
        protected XRLabel xrLabel7;
        protected XRLabel xrLabel8;
        protected XRTableCell xrTableCell67;
        protected XRTableCell xrTableCell34;
        private XRTableRow xrTableRow13;
        private XRTableRow xrTableRow11;
        protected XRTableCell xrTableCell59;
        protected XRTableCell xrTableCell66;
        protected XRTableCell xrTableCell73;
        protected XRTableCell xrTableCell49;
        protected XRTableCell xrTableCell50;
        protected XRTableCell xrTableCell51;
        private XRTableCell xrTableCell35;
        private XRTableCell xrTableCell54;
        protected XRTableCell xrTableCell55;
        private XRTableCell totalpayment;
        private DevExpress.XtraReports.UI.XRPictureBox xr_signature2;
        private DevExpress.XtraReports.UI.XRPictureBox xr_signature1;
        protected XRTableCell colinvt_unitmeasurement;
        protected XRTableCell colinvt_quantity_dec;
        private XRTableCell xrTableCell58;
        protected XRTableCell xrTableCell27;
        private DevExpress.XtraReports.UI.XRTable xrTable8;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow16;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell79;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell61;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell62;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell84;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow22;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell75;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell77;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell83;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell85;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow28;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell86;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell87;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell92;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell94;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow29;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell97;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell98;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell101;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell103;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow33;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell60;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell78;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell80;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell82;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell89;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell91;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell99;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow36;
        protected XRTableCell xrTableCell111;
        protected XRTableCell xrTableCell113;
        protected XRTableCell xrTableCell115;
        protected XRTableCell xrTableCell116;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell117;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell118;
        private DevExpress.XtraReports.UI.XRTableRow xrTableRow35;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell100;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell104;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell105;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell106;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell108;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell110;
        private DevExpress.XtraReports.UI.XRTableCell xrTableCell120;
        /// <summary>
        /// Both barcodes use their own QRCodeGenerator with Byte compaction, AutoModule on and the
        /// text hidden; each carries the Tag "xr_barcode".
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode xr_barcode2;
        private DevExpress.XtraReports.UI.XRBarCode xr_barcode1;
        /// <summary>
        /// Tagged "row_hide_empty_extravat"; it is the only row in xrTable4 with a tag on the row
        /// itself rather than on its cells.
        /// </summary>
        private XRTableRow xrTableRow37;
        private XRTableCell xrTableCell122;
        private XRTableCell xrTableCell123;
        private XRTableCell xrTableCell124;
        private XRTableCell xrTableCell125;
        private XRTableCell xrTableCell126;
        private XRTableCell xrTableCell127;
    }
}
