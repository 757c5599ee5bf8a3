using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace tornevo.Core.API.Reports
{
    public class InvoiceReport_40 : InvoiceReportCommon
    {
        public string FontFamily { get; set; } = "Sans Serif";
        public float FontSize { get; set; } = 5F;

        private System.ComponentModel.IContainer components = null;

        #region Designer generated code

        public InvoiceReport_40()
        {
            this.ReportPaperKind = tornevo.Core.ORM.Model.ReportPaperKindEnum.Receipt40mm;

            InitializeComponent();
            BeforePrint += InvoiceReport_40_BeforePrint;
            PageFooter.BeforePrint += PageFooter_BeforePrint;
        }

        private void PageFooter_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
        }

        private void InvoiceReport_40_BeforePrint(object sender, System.ComponentModel.CancelEventArgs e)
        {
            foreach (var ctrl in AllControls<XRFieldEmbeddableControl>())
                ctrl.Font = new DevExpress.Drawing.DXFont(FontFamily, FontSize);

            MakeBold(xrTableCell4);
            MakeBold(xrTableCell14);
            MakeBold(invi_dtax);

            this.xrLabel3.StylePriority.UseFont = true;
            this.xrLabel3.Font = new DevExpress.Drawing.DXFont(FontFamily, FontSize);

            this.DetailReport.Visible = false;
            this.xrTable6.Visible = false;

            var invoice = (this.DataSource as List<tornevo.Core.ORM.Model.InvoiceForReport>)?.FirstOrDefault();
            if (invoice != null)
            {
                var myDataTypeCode = invoice.InvoiceMyDataTypeCode;
                bool isEtoomarel   = myDataTypeCode == "11.1" || myDataTypeCode == "11.2";
                bool isPistotiko   = myDataTypeCode == "2.1"  || myDataTypeCode == "2.2" ||
                                     myDataTypeCode == "2.3"  || myDataTypeCode == "11.2";

                this.PageHeader.HeightF = this.xrTable3.LocationFloat.Y + (isEtoomarel ? 55 : 82);

                if (isEtoomarel)
                {
                    xrTableCell14.Text      = "ΠΕΛΑΤΗΣ ΛΙΑΝΙΚΗΣ";
                    xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
                    xrTableRow6.Visible     = false;
                    xrTableRow15.Visible    = false;
                    xrTableRow8.Visible     = false;
                    xrTableCell14.Borders   = DevExpress.XtraPrinting.BorderSide.Bottom;
                    xrTableCell14.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
                    xrTableCell14.StylePriority.UseBorders = true;
                }

                xrTableCell_items_hdr2_label.Text =
                    (isPistotiko ? "Ποσ" : "Ποσ(ΜΜ)") + " " +
                    (isEtoomarel ? "Τιμή Μον." : "Καθ.Αξ. Μον.") + " (ΦΠΑ)";

                string unitValueExpr = isEtoomarel ? "[Items.UnitValueRoundedGross]" : "[Items.UnitValueRounded]";
                xrTableCell_itemdetail.Text = isPistotiko
                    ? "[Items.QuantityFormatted] X " + unitValueExpr + " (ΦΠΑ [Items.TaxFormatted])"
                    : "[Items.QuantityFormatted] ([Items.UnitMeasurement]) X " + unitValueExpr + " (ΦΠΑ [Items.TaxFormatted])";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator2 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.PageHeader = new DevExpress.XtraReports.UI.PageHeaderBand();
            this.PageFooter = new DevExpress.XtraReports.UI.PageFooterBand();
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.DetailReport1 = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail2 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrsubreport_header = new DevExpress.XtraReports.UI.XRSubreport();
            this.xrTable8 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow_cf1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell79 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell84 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell61 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell62 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_cf2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell75 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell77 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell83 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell85 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_cf3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell86 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell87 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell92 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell94 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_cf4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell60 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell78 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell80 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell82 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_cf5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell97 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell98 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell101 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell103 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable6 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow_ph = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell42 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell43 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell44 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell45 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell54 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell46 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable3 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell4 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow38 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell12 = new DevExpress.XtraReports.UI.XRTableCell();
            this.invi_intcode = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell34 = new DevExpress.XtraReports.UI.XRTableCell();
            this.invi_date = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow11 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell14 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell13 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow15 = new DevExpress.XtraReports.UI.XRTableRow();
            this.cust_afm = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell35 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell33 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_hidden = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell15 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell49 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cust_occupation = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell23 = new DevExpress.XtraReports.UI.XRTableCell();
            this.cust_address = new DevExpress.XtraReports.UI.XRTableCell();
            this.cust_phone = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell52 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell89 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell91 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell99 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell56 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell26 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell50 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow14 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRow39 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableRow_items_hdr1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_items_hdr1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_items_hdr2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_items_hdr2_label = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell_items_hdr2_value = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable2 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.colitem_code = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_desc = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_quantity_dec = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_unitmeasurement = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_uvalue = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_tax = new DevExpress.XtraReports.UI.XRTableCell();
            this.colinvt_total = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable1 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow_pay = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell1 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell70 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell6 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell55 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell71 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable5 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell36 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow9b = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_itemdetail = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell41 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_itemhidden = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell31 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell58 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell27 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell37 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell40 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrPanel2 = new DevExpress.XtraReports.UI.XRPanel();
            this.xrTable4 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow17 = new DevExpress.XtraReports.UI.XRTableRow();
            this.FpaDetails = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow18 = new DevExpress.XtraReports.UI.XRTableRow();
            this.total_net = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell5 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow19 = new DevExpress.XtraReports.UI.XRTableRow();
            this.total_tax2 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell7 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow20 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell22 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell93 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow21 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell32 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell8 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow37 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell123 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell125 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow36 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell113 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell116 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow35 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell104 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell106 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell21 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell25 = new DevExpress.XtraReports.UI.XRTableCell();
            this.invt_tax = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell10 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell19 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell29 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell124 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell115 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell105 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell24 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable4b = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow_t3 = new DevExpress.XtraReports.UI.XRTableRow();
            this.net_total = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell88 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t4 = new DevExpress.XtraReports.UI.XRTableRow();
            this.total_tax = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell95 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t9 = new DevExpress.XtraReports.UI.XRTableRow();
            this.invi_dtax = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell28 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow23 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell114 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_pm = new DevExpress.XtraReports.UI.XRTableRow();
            this.totalpayment = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow24 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell30 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell134 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow26 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell131 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell133 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow27 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell142 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell144 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow25 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell16 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell47 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t1 = new DevExpress.XtraReports.UI.XRTableRow();
            this.total_before_discount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell74 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t2 = new DevExpress.XtraReports.UI.XRTableRow();
            this.total_discount = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell81 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t5 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell48 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell102 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t6 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell126 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell127 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t7 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell117 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell120 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell118 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_t8 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell108 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell110 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTable7 = new DevExpress.XtraReports.UI.XRTable();
            this.xrTableRow12 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell63 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell64 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell65 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell67 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow_tot = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell68 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableCell72 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow30 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell107 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow31 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell109 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow32 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell112 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrTableRow34 = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell119 = new DevExpress.XtraReports.UI.XRTableCell();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xr_barcode1 = new DevExpress.XtraReports.UI.XRBarCode();
            this.xr_barcode2 = new DevExpress.XtraReports.UI.XRBarCode();
            this.xr_barcode_qr = new DevExpress.XtraReports.UI.XRBarCode();
            this.xrTableRow_barcode = new DevExpress.XtraReports.UI.XRTableRow();
            this.xrTableCell_barcode = new DevExpress.XtraReports.UI.XRTableCell();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            this.show_newbalance = new DevExpress.XtraReports.UI.CalculatedField();
            this.show_prevbalance = new DevExpress.XtraReports.UI.CalculatedField();
            this.xrControlStyle1 = new DevExpress.XtraReports.UI.XRControlStyle();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4b)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            // 
            // BottomMargin
            // 
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrLabel3, this.xrLabel5 });
            // 
            // xrLabel3
            // 
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.SizeF = new System.Drawing.SizeF(147F, 15F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Tag = "{labels}";
            this.xrLabel3.Text = "[Signature]";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(57F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.SizeF = new System.Drawing.SizeF(100F, 15F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Tag = "{labels}";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // Detail
            // 
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            // 
            // ReportFooter
            // 
            this.ReportFooter.HeightF = 0F;
            this.ReportFooter.KeepTogether = true;
            this.ReportFooter.Name = "ReportFooter";
            this.ReportFooter.PrintAtBottom = true;
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrsubreport_header, this.xrTable8, this.xrTable3, this.xrTable2, this.xrTable6 });
            this.PageHeader.HeightF = 260F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrsubreport_header
            // 
            this.xrsubreport_header.LocationFloat = new DevExpress.Utils.PointFloat(0F, 65F);
            this.xrsubreport_header.Name = "xrsubreport_header";
            this.xrsubreport_header.SizeF = new System.Drawing.SizeF(147F, 80F);
            this.xrsubreport_header.Tag = "xrsubreport_header";
            // 
            // xrTable8
            // 
            this.xrTable8.BorderColor = System.Drawing.Color.LightGray;
            this.xrTable8.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable8.CanShrink = true;
            this.xrTable8.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable8.Name = "xrTable8";
            this.xrTable8.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable8.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow_cf1, this.xrTableRow_cf2, this.xrTableRow_cf3, this.xrTableRow_cf4, this.xrTableRow_cf5 });
            this.xrTable8.SizeF = new System.Drawing.SizeF(147F, 65F);
            this.xrTable8.StylePriority.UseBorders = false;
            this.xrTable8.Tag = "xrtable_cf";
            InitItemsHeader(this.xrTableRow_cf1, "xrTableRow_cf1", this.xrTableCell79, this.xrTableCell84, this.xrTableCell61, this.xrTableCell62, "xrTableCell79", "xrTableCell84", "xrTableCell61", "xrTableCell62");
            InitItemsHeader(this.xrTableRow_cf2, "xrTableRow_cf2", this.xrTableCell75, this.xrTableCell77, this.xrTableCell83, this.xrTableCell85, "xrTableCell75", "xrTableCell77", "xrTableCell83", "xrTableCell85");
            InitItemsHeader(this.xrTableRow_cf3, "xrTableRow_cf3", this.xrTableCell86, this.xrTableCell87, this.xrTableCell92, this.xrTableCell94, "xrTableCell86", "xrTableCell87", "xrTableCell92", "xrTableCell94");
            InitItemsHeader(this.xrTableRow_cf4, "xrTableRow_cf4", this.xrTableCell60, this.xrTableCell78, this.xrTableCell80, this.xrTableCell82, "xrTableCell60", "xrTableCell78", "xrTableCell80", "xrTableCell82");
            InitItemsHeader(this.xrTableRow_cf5, "xrTableRow_cf5", this.xrTableCell97, this.xrTableCell98, this.xrTableCell101, this.xrTableCell103, "xrTableCell97", "xrTableCell98", "xrTableCell101", "xrTableCell103");
            // 
            // xrTable3
            // 
            this.xrTable3.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 145F);
            this.xrTable3.Name = "xrTable3";
            this.xrTable3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable3.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow2, this.xrTableRow38, this.xrTableRow4, this.xrTableRow11, this.xrTableRow6, this.xrTableRow15, this.xrTableRow8, this.xrTableRow_hidden, this.xrTableRow14, this.xrTableRow39, this.xrTableRow_items_hdr1, this.xrTableRow_items_hdr2 });
            this.xrTable3.SizeF = new System.Drawing.SizeF(147F, 82F);
            this.xrTable3.CanShrink = true;
            this.xrTable3.StylePriority.UseBorders = false;
            // 
            // xrTableRow2
            // 
            this.xrTableRow2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell4 });
            this.xrTableRow2.Name = "xrTableRow2";
            this.xrTableRow2.HeightF = 10F;
            // 
            // xrTableCell4
            // 
            this.xrTableCell4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell4.Name = "xrTableCell4";
            this.xrTableCell4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.xrTableCell4.Weight = 157D;
            this.xrTableCell4.StylePriority.UseBorders = true;
            this.xrTableCell4.StylePriority.UseFont = false;
            this.xrTableCell4.StylePriority.UseTextAlignment = false;
            this.xrTableCell4.Text = "[VoucherTypeName]";
            // 
            // xrTableRow38
            // 
            this.xrTableRow38.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell12, this.invi_intcode });
            this.xrTableRow38.Name = "xrTableRow38";
            this.xrTableRow38.HeightF = 9F;
            // 
            // xrTableCell12
            // 
            this.xrTableCell12.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell12.Name = "xrTableCell12";
            this.xrTableCell12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell12.Weight = 70D;
            this.xrTableCell12.StylePriority.UseBorders = true;
            this.xrTableCell12.StylePriority.UseFont = false;
            this.xrTableCell12.StylePriority.UseTextAlignment = false;
            this.xrTableCell12.Text = "Σειρά / Αριθμός";
            // 
            // invi_intcode
            // 
            this.invi_intcode.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.invi_intcode.Name = "invi_intcode";
            this.invi_intcode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.invi_intcode.Weight = 87D;
            this.invi_intcode.StylePriority.UseBorders = true;
            this.invi_intcode.StylePriority.UseTextAlignment = false;
            this.invi_intcode.Text = "[SeriesInternalCode]";
            // 
            // xrTableRow4
            // 
            this.xrTableRow4.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell34, this.invi_date });
            this.xrTableRow4.Name = "xrTableRow4";
            this.xrTableRow4.HeightF = 9F;
            // 
            // xrTableCell34
            // 
            this.xrTableCell34.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell34.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrTableCell34.Name = "xrTableCell34";
            this.xrTableCell34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell34.Weight = 70D;
            this.xrTableCell34.StylePriority.UseBorders = true;
            this.xrTableCell34.StylePriority.UseFont = false;
            this.xrTableCell34.StylePriority.UseTextAlignment = false;
            this.xrTableCell34.Text = "Ημ/νία";
            // 
            // invi_date
            // 
            this.invi_date.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.invi_date.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.invi_date.Name = "invi_date";
            this.invi_date.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.invi_date.Weight = 87D;
            this.invi_date.StylePriority.UseBorders = true;
            this.invi_date.StylePriority.UseTextAlignment = false;
            this.invi_date.Text = "[Date]";
            // 
            // xrTableRow11
            // 
            this.xrTableRow11.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell14 });
            this.xrTableRow11.Name = "xrTableRow11";
            this.xrTableRow11.HeightF = 9F;
            // 
            // xrTableCell14
            // 
            this.xrTableCell14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell14.Name = "xrTableCell14";
            this.xrTableCell14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell14.Weight = 157D;
            this.xrTableCell14.StylePriority.UseBorders = false;
            this.xrTableCell14.StylePriority.UseFont = false;
            this.xrTableCell14.StylePriority.UseTextAlignment = false;
            this.xrTableCell14.Text = "ΠΕΛΑΤΗΣ";
            // 
            // xrTableRow6
            // 
            this.xrTableRow6.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell13 });
            this.xrTableRow6.Name = "xrTableRow6";
            this.xrTableRow6.HeightF = 9F;
            // 
            // xrTableCell13
            // 
            this.xrTableCell13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell13.Multiline = true;
            this.xrTableCell13.Name = "xrTableCell13";
            this.xrTableCell13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell13.Weight = 157D;
            this.xrTableCell13.StylePriority.UseBorders = false;
            this.xrTableCell13.StylePriority.UseTextAlignment = false;
            this.xrTableCell13.Text = "[CustomerName]";
            // 
            // xrTableRow15
            // 
            this.xrTableRow15.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.cust_afm, this.xrTableCell35 });
            this.xrTableRow15.Name = "xrTableRow15";
            this.xrTableRow15.HeightF = 9F;
            // 
            // cust_afm
            // 
            this.cust_afm.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.cust_afm.Name = "cust_afm";
            this.cust_afm.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.cust_afm.Weight = 57D;
            this.cust_afm.StylePriority.UseBorders = false;
            this.cust_afm.StylePriority.UseFont = false;
            this.cust_afm.StylePriority.UseTextAlignment = false;
            this.cust_afm.Text = "ΑΦΜ:";
            // 
            // xrTableCell35
            // 
            this.xrTableCell35.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell35.Name = "xrTableCell35";
            this.xrTableCell35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell35.Weight = 100D;
            this.xrTableCell35.StylePriority.UseBorders = false;
            this.xrTableCell35.StylePriority.UseTextAlignment = false;
            this.xrTableCell35.Text = "[CustomerAFM]";
            // 
            // xrTableRow8
            // 
            this.xrTableRow8.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell33 });
            this.xrTableRow8.Name = "xrTableRow8";
            this.xrTableRow8.HeightF = 9F;
            // 
            // xrTableCell33
            // 
            this.xrTableCell33.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell33.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrTableCell33.Multiline = true;
            this.xrTableCell33.Name = "xrTableCell33";
            this.xrTableCell33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell33.Weight = 157D;
            this.xrTableCell33.StylePriority.UseBorders = false;
            this.xrTableCell33.StylePriority.UseTextAlignment = false;
            this.xrTableCell33.Text = "[Billto_OneLine]";
            // 
            // xrTableRow_hidden
            // 
            this.xrTableRow_hidden.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell15, this.xrTableCell49, this.cust_occupation, this.xrTableCell23, this.cust_address, this.cust_phone, this.xrTableCell52, this.xrTableCell89, this.xrTableCell91, this.xrTableCell99, this.xrTableCell56, this.xrTableCell26, this.xrTableCell50 });
            this.xrTableRow_hidden.Name = "xrTableRow_hidden";
            this.xrTableRow_hidden.HeightF = 0F;
            this.xrTableRow_hidden.Visible = false;
            InitSimpleCell(this.xrTableCell15, "xrTableCell15", 10F);
            InitSimpleCell(this.xrTableCell49, "xrTableCell49", 10F);
            InitSimpleCell(this.cust_occupation, "cust_occupation", 10F);
            InitSimpleCell(this.xrTableCell23, "xrTableCell23", 10F);
            InitSimpleCell(this.cust_address, "cust_address", 10F);
            InitSimpleCell(this.cust_phone, "cust_phone", 10F);
            InitSimpleCell(this.xrTableCell52, "xrTableCell52", 10F);
            InitSimpleCell(this.xrTableCell89, "xrTableCell89", 10F);
            InitSimpleCell(this.xrTableCell91, "xrTableCell91", 10F);
            InitSimpleCell(this.xrTableCell99, "xrTableCell99", 10F);
            InitSimpleCell(this.xrTableCell56, "xrTableCell56", 10F);
            InitSimpleCell(this.xrTableCell26, "xrTableCell26", 10F);
            InitSimpleCell(this.xrTableCell50, "xrTableCell50", 10F);
            // 
            // xrTableRow14
            // 
            this.xrTableRow14.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { new DevExpress.XtraReports.UI.XRTableCell { Name = "xrTableRow14_dummy", Weight = 157D, Visible = false } });
            this.xrTableRow14.Name = "xrTableRow14";
            this.xrTableRow14.HeightF = 0F;
            this.xrTableRow14.Visible = false;
            // 
            // xrTableRow39
            // 
            this.xrTableRow39.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { new DevExpress.XtraReports.UI.XRTableCell { Name = "xrTableRow39_dummy", Weight = 157D, Visible = false } });
            this.xrTableRow39.Name = "xrTableRow39";
            this.xrTableRow39.HeightF = 0F;
            this.xrTableRow39.Visible = false;
            // 
            // xrTableRow_items_hdr1
            // 
            this.xrTableRow_items_hdr1.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell_items_hdr1 });
            this.xrTableRow_items_hdr1.Name = "xrTableRow_items_hdr1";
            this.xrTableRow_items_hdr1.HeightF = 9F;
            // 
            // xrTableCell_items_hdr1
            // 
            this.xrTableCell_items_hdr1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell_items_hdr1.Name = "xrTableCell_items_hdr1";
            this.xrTableCell_items_hdr1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell_items_hdr1.Weight = 157D;
            this.xrTableCell_items_hdr1.StylePriority.UseBorders = false;
            this.xrTableCell_items_hdr1.StylePriority.UseFont = false;
            this.xrTableCell_items_hdr1.StylePriority.UseTextAlignment = false;
            this.xrTableCell_items_hdr1.Text = "Περιγραφή";
            // 
            // xrTableRow_items_hdr2
            // 
            this.xrTableRow_items_hdr2.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell_items_hdr2_label, this.xrTableCell_items_hdr2_value });
            this.xrTableRow_items_hdr2.Name = "xrTableRow_items_hdr2";
            this.xrTableRow_items_hdr2.HeightF = 9F;
            // 
            // xrTableCell_items_hdr2_label
            // 
            this.xrTableCell_items_hdr2_label.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell_items_hdr2_label.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrTableCell_items_hdr2_label.Name = "xrTableCell_items_hdr2_label";
            this.xrTableCell_items_hdr2_label.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 2, 0, 2, 100F);
            this.xrTableCell_items_hdr2_label.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell_items_hdr2_label.Weight = 112D;
            this.xrTableCell_items_hdr2_label.StylePriority.UseBorders = false;
            this.xrTableCell_items_hdr2_label.StylePriority.UseFont = false;
            this.xrTableCell_items_hdr2_label.StylePriority.UsePadding = false;
            this.xrTableCell_items_hdr2_label.StylePriority.UseTextAlignment = false;
            this.xrTableCell_items_hdr2_label.Text = "Ποσ(ΜΜ) Τιμή Μον. (%ΦΠΑ)";
            // 
            // xrTableCell_items_hdr2_value
            // 
            this.xrTableCell_items_hdr2_value.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell_items_hdr2_value.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrTableCell_items_hdr2_value.Name = "xrTableCell_items_hdr2_value";
            this.xrTableCell_items_hdr2_value.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 2, 100F);
            this.xrTableCell_items_hdr2_value.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell_items_hdr2_value.Weight = 45D;
            this.xrTableCell_items_hdr2_value.StylePriority.UseBorders = false;
            this.xrTableCell_items_hdr2_value.StylePriority.UseFont = false;
            this.xrTableCell_items_hdr2_value.StylePriority.UsePadding = false;
            this.xrTableCell_items_hdr2_value.StylePriority.UseTextAlignment = false;
            this.xrTableCell_items_hdr2_value.Text = "Τελ. Αξία";
            // 
            // xrTable2
            // 
            this.xrTable2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 245F);
            this.xrTable2.Name = "xrTable2";
            this.xrTable2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable2.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow3 });
            this.xrTable2.SizeF = new System.Drawing.SizeF(147F, 0F);
            this.xrTable2.Visible = false;
            this.xrTable2.StylePriority.UseBorders = false;
            this.xrTable2.Tag = "xrtable_header_items";
            // 
            // xrTableRow3
            // 
            this.xrTableRow3.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.colitem_code, this.colinvt_desc, this.colinvt_quantity_dec, this.colinvt_unitmeasurement, this.colinvt_uvalue, this.colinvt_tax, this.colinvt_total });
            this.xrTableRow3.Name = "xrTableRow3";
            this.xrTableRow3.HeightF = 0F;
            // 
            // colitem_code
            // 
            this.colitem_code.Name = "colitem_code";
            this.colitem_code.Weight = 22D;
            this.colitem_code.Visible = false;
            this.colitem_code.Text = "ΚΩΔ.";
            // 
            // colinvt_desc
            // 
            this.colinvt_desc.Name = "colinvt_desc";
            this.colinvt_desc.Weight = 50D;
            this.colinvt_desc.Visible = false;
            this.colinvt_desc.Text = "ΠΕΡΙΓΡΑΦΗ";
            // 
            // colinvt_quantity_dec
            // 
            this.colinvt_quantity_dec.Name = "colinvt_quantity_dec";
            this.colinvt_quantity_dec.Weight = 13D;
            this.colinvt_quantity_dec.Visible = false;
            this.colinvt_quantity_dec.Text = "ΠΟΣ.";
            // 
            // colinvt_unitmeasurement
            // 
            this.colinvt_unitmeasurement.Name = "colinvt_unitmeasurement";
            this.colinvt_unitmeasurement.Weight = 15D;
            this.colinvt_unitmeasurement.Visible = false;
            this.colinvt_unitmeasurement.Text = "ΜΜ";
            // 
            // colinvt_uvalue
            // 
            this.colinvt_uvalue.Name = "colinvt_uvalue";
            this.colinvt_uvalue.Weight = 22D;
            this.colinvt_uvalue.Visible = false;
            this.colinvt_uvalue.Text = "ΤΙΜΗ";
            // 
            // colinvt_tax
            // 
            this.colinvt_tax.Name = "colinvt_tax";
            this.colinvt_tax.Weight = 17D;
            this.colinvt_tax.Visible = false;
            this.colinvt_tax.Text = "ΦΠΑ";
            // 
            // colinvt_total
            // 
            this.colinvt_total.Name = "colinvt_total";
            this.colinvt_total.Weight = 18D;
            this.colinvt_total.Visible = false;
            this.colinvt_total.Text = "ΠΟΣΟ";
            // 
            // xrTable6
            // 
            this.xrTable6.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrTable6.LocationFloat = new DevExpress.Utils.PointFloat(0F, 245F);
            this.xrTable6.Name = "xrTable6";
            this.xrTable6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable6.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow_ph });
            this.xrTable6.SizeF = new System.Drawing.SizeF(147F, 10F);
            this.xrTable6.StylePriority.UseBorders = false;
            this.xrTable6.Tag = "xrtable_header_payments";
            // 
            // xrTableRow_ph
            // 
            this.xrTableRow_ph.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell42, this.xrTableCell43, this.xrTableCell44, this.xrTableCell45, this.xrTableCell54, this.xrTableCell46 });
            this.xrTableRow_ph.Name = "xrTableRow_ph";
            this.xrTableRow_ph.HeightF = 10F;
            // 
            // xrTableCell42
            // 
            this.xrTableCell42.Name = "xrTableCell42";
            this.xrTableCell42.Weight = 28D;
            this.xrTableCell42.Text = "ΠΟΣΟ";
            // 
            // xrTableCell43
            // 
            this.xrTableCell43.Name = "xrTableCell43";
            this.xrTableCell43.Weight = 48D;
            this.xrTableCell43.Text = "ΤΥΠΟΣ";
            // 
            // xrTableCell44
            // 
            this.xrTableCell44.Name = "xrTableCell44";
            this.xrTableCell44.Weight = 15D;
            this.xrTableCell44.Text = "ΔΟΣΕΙΣ";
            // 
            // xrTableCell45
            // 
            this.xrTableCell45.Name = "xrTableCell45";
            this.xrTableCell45.Weight = 24D;
            this.xrTableCell45.Text = "ΗΜ. ΛΗΞ. ΕΠΙΤΑΓΗΣ";
            // 
            // xrTableCell54
            // 
            this.xrTableCell54.Name = "xrTableCell54";
            this.xrTableCell54.Weight = 22D;
            this.xrTableCell54.Text = "ΑΡ. ΕΠΙΤΑΓΗΣ";
            // 
            // xrTableCell46
            // 
            this.xrTableCell46.Name = "xrTableCell46";
            this.xrTableCell46.Weight = 20D;
            this.xrTableCell46.Text = "ΤΡΑΠΕΖΑ";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail1 });
            this.DetailReport.DataMember = "Payments";
            this.DetailReport.DataSource = this.objectDataSource1;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable1 });
            this.Detail1.HeightF = 10F;
            this.Detail1.Name = "Detail1";
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTable1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable1.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow_pay });
            this.xrTable1.SizeF = new System.Drawing.SizeF(147F, 10F);
            this.xrTable1.StylePriority.UseBorders = false;
            this.xrTable1.Tag = "xrtable_payments";
            // 
            // xrTableRow_pay
            // 
            this.xrTableRow_pay.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell1, this.xrTableCell70, this.xrTableCell2, this.xrTableCell6, this.xrTableCell55, this.xrTableCell71 });
            this.xrTableRow_pay.Name = "xrTableRow_pay";
            this.xrTableRow_pay.HeightF = 10F;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.Weight = 28D;
            this.xrTableCell1.Tag = "invoice_value";
            this.xrTableCell1.Text = "[Payments.Amount]";
            this.xrTableCell1.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell70
            // 
            this.xrTableCell70.Name = "xrTableCell70";
            this.xrTableCell70.Weight = 48D;
            this.xrTableCell70.Text = "[Payments.PaymentMethod]";
            this.xrTableCell70.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.Weight = 15D;
            this.xrTableCell2.Text = "[Payments.Installments]";
            this.xrTableCell2.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell6
            // 
            this.xrTableCell6.Name = "xrTableCell6";
            this.xrTableCell6.Weight = 24D;
            this.xrTableCell6.Text = "[Payments.PaymentDueDate]";
            this.xrTableCell6.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell55
            // 
            this.xrTableCell55.Name = "xrTableCell55";
            this.xrTableCell55.Weight = 22D;
            this.xrTableCell55.Text = "[Payments.Number]";
            this.xrTableCell55.StylePriority.UseTextAlignment = false;
            // 
            // xrTableCell71
            // 
            this.xrTableCell71.Name = "xrTableCell71";
            this.xrTableCell71.Weight = 20D;
            this.xrTableCell71.Text = "[Payments.Bank]";
            this.xrTableCell71.StylePriority.UseTextAlignment = false;
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail2 });
            this.DetailReport1.DataMember = "Items";
            this.DetailReport1.DataSource = this.objectDataSource1;
            this.DetailReport1.Level = 1;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable5 });
            this.Detail2.HeightF = 18F;
            this.Detail2.Name = "Detail2";
            // 
            // xrTable5
            // 
            this.xrTable5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable5.Name = "xrTable5";
            this.xrTable5.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 100F);
            this.xrTable5.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow9, this.xrTableRow9b, this.xrTableRow_itemhidden });
            this.xrTable5.SizeF = new System.Drawing.SizeF(147F, 18F);
            this.xrTable5.StylePriority.UseBorders = false;
            this.xrTable5.StylePriority.UsePadding = false;
            this.xrTable5.Tag = "xrtable_items";
            // 
            // xrTableRow9
            // 
            this.xrTableRow9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell36 });
            this.xrTableRow9.Name = "xrTableRow9";
            this.xrTableRow9.HeightF = 9F;
            // 
            // xrTableCell36
            // 
            this.xrTableCell36.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell36.Multiline = true;
            this.xrTableCell36.Name = "xrTableCell36";
            this.xrTableCell36.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 0, 100F);
            this.xrTableCell36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell36.Weight = 157D;
            this.xrTableCell36.StylePriority.UseBorders = false;
            this.xrTableCell36.StylePriority.UsePadding = false;
            this.xrTableCell36.StylePriority.UseTextAlignment = false;
            this.xrTableCell36.Text = "[Items.Description]";
            // 
            // xrTableRow9b
            // 
            this.xrTableRow9b.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell_itemdetail, this.xrTableCell41 });
            this.xrTableRow9b.Name = "xrTableRow9b";
            this.xrTableRow9b.HeightF = 9F;
            // 
            // xrTableCell_itemdetail
            // 
            this.xrTableCell_itemdetail.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell_itemdetail.Name = "xrTableCell_itemdetail";
            this.xrTableCell_itemdetail.Padding = new DevExpress.XtraPrinting.PaddingInfo(4, 2, 0, 2, 100F);
            this.xrTableCell_itemdetail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.xrTableCell_itemdetail.Weight = 112D;
            this.xrTableCell_itemdetail.StylePriority.UseBorders = false;
            this.xrTableCell_itemdetail.StylePriority.UsePadding = false;
            this.xrTableCell_itemdetail.StylePriority.UseTextAlignment = false;
            this.xrTableCell_itemdetail.Text = "[Items.Quantity] ([Items.UnitMeasurement]) X [Items.UnitValueRounded] (ΦΠΑ [Items.Tax])";
            // 
            // xrTableCell41
            // 
            this.xrTableCell41.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell41.Name = "xrTableCell41";
            this.xrTableCell41.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 4, 0, 2, 100F);
            this.xrTableCell41.Tag = "invoice_value";
            this.xrTableCell41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell41.Weight = 45D;
            this.xrTableCell41.StylePriority.UseBorders = false;
            this.xrTableCell41.StylePriority.UsePadding = false;
            this.xrTableCell41.StylePriority.UseTextAlignment = false;
            this.xrTableCell41.Text = "[Items.Total]";
            // 
            // xrTableRow_itemhidden
            // 
            this.xrTableRow_itemhidden.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell31, this.xrTableCell58, this.xrTableCell27, this.xrTableCell37, this.xrTableCell40 });
            this.xrTableRow_itemhidden.Name = "xrTableRow_itemhidden";
            this.xrTableRow_itemhidden.HeightF = 0F;
            this.xrTableRow_itemhidden.Visible = false;
            InitSimpleCell(this.xrTableCell31, "xrTableCell31", 32F);
            InitSimpleCell(this.xrTableCell58, "xrTableCell58", 32F);
            InitSimpleCell(this.xrTableCell27, "xrTableCell27", 32F);
            InitSimpleCell(this.xrTableCell37, "xrTableCell37", 32F);
            InitSimpleCell(this.xrTableCell40, "xrTableCell40", 29F);
            this.xrTableCell31.Text = "[Items.ItemCode]";
            this.xrTableCell58.Text = "[Items.Quantity]";
            this.xrTableCell27.Text = "[Items.UnitMeasurement]";
            this.xrTableCell37.Text = "[Items.UnitValue]";
            this.xrTableCell37.Tag = "invoice_value";
            this.xrTableCell40.Text = "[Items.Tax]";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrPanel2, this.xrPanel1 });
            this.PageFooter.Name = "PageFooter";
            // 
            // xrPanel1
            // 
            this.xrPanel1.CanShrink = true;
            this.xrPanel1.CanGrow = true;
            this.xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xrTable4, this.xrTable4b });
            this.xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPanel1.Name = "xrPanel1";
            this.xrPanel1.SizeF = new System.Drawing.SizeF(147F, 300F);
            this.xrPanel1.Tag = "xrpanel_footer_basic";
            // 
            // xrTable4
            // 
            this.xrTable4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable4.Name = "xrTable4";
            this.xrTable4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable4.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow17, this.xrTableRow18, this.xrTableRow19, this.xrTableRow20, this.xrTableRow21, this.xrTableRow37, this.xrTableRow36, this.xrTableRow35, this.xrTableRow7, this.xrTableRow_t3, this.xrTableRow_t4, this.xrTableRow_t9, this.xrTableRow23, this.xrTableRow_pm, this.xrTableRow24, this.xrTableRow26, this.xrTableRow27, this.xrTableRow25, this.xrTableRow_barcode, this.xrTableRow_t1, this.xrTableRow_t2, this.xrTableRow_t5, this.xrTableRow_t6, this.xrTableRow_t7, this.xrTableRow_t8 });
            this.xrTable4.SizeF = new System.Drawing.SizeF(147F, 0F);
            this.xrTable4.CanShrink = true;
            this.xrTable4.CanGrow = true;
            this.xrTable4.StylePriority.UseBorders = false;
            this.xrTable4.Tag = "xrtable_footer_basic";
            // 
            // xrTableRow17
            // 
            this.xrTableRow17.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.FpaDetails });
            this.xrTableRow17.Name = "xrTableRow17";
            this.xrTableRow17.HeightF = 0F;
            this.xrTableRow17.Visible = false;
            // 
            // FpaDetails
            // 
            this.FpaDetails.Name = "FpaDetails";
            this.FpaDetails.Weight = 157D;
            this.FpaDetails.Visible = false;
            this.FpaDetails.Text = "ΑΝΑΛΥΣΗ ΥΠΟΛΟΓΙΣΜΟΥ Φ.Π.Α.";
            // 
            // VAT breakdown rows
            // 
            InitLabelValueRow(this.xrTableRow18, "xrTableRow18", this.total_net, "total_net", null, this.xrTableCell5, "xrTableCell5", "invoice_value", null, true, false);
            this.total_net.Text = "Καθαρή αξία ΦΠΑ [FPAValue_1]";
            this.xrTableCell5.Text = "[FPANetAmount_1]";
            InitLabelValueRow(this.xrTableRow19, "xrTableRow19", this.total_tax2, "total_tax2", null, this.xrTableCell7, "xrTableCell7", "invoice_value", null, false, false);
            this.total_tax2.Text = "ΦΠΑ [FPAValue_1]";
            this.xrTableCell7.Text = "[FPAAmount_1]";
            InitLabelValueRow(this.xrTableRow20, "xrTableRow20", this.xrTableCell22, "xrTableCell22", null, this.xrTableCell93, "xrTableCell93", "invoice_value", "row_hide_empty_extravat", false, false);
            this.xrTableCell22.Text = "Καθαρή αξία ΦΠΑ [FPAValue_2]";
            this.xrTableCell93.Text = "[FPANetAmount_2]";
            InitLabelValueRow(this.xrTableRow21, "xrTableRow21", this.xrTableCell32, "xrTableCell32", null, this.xrTableCell8, "xrTableCell8", "invoice_value", "row_hide_empty_extravat", false, false);
            this.xrTableCell32.Text = "ΦΠΑ [FPAValue_2]";
            this.xrTableCell8.Text = "[FPAAmount_2]";
            InitLabelValueRow(this.xrTableRow37, "xrTableRow37", this.xrTableCell123, "xrTableCell123", null, this.xrTableCell125, "xrTableCell125", "invoice_value", "row_hide_empty_extravat", false, false);
            this.xrTableCell123.Text = "Καθαρή αξία ΦΠΑ [FPAValue_3]";
            this.xrTableCell125.Text = "[FPANetAmount_3]";
            InitLabelValueRow(this.xrTableRow36, "xrTableRow36", this.xrTableCell113, "xrTableCell113", null, this.xrTableCell116, "xrTableCell116", "invoice_value", "row_hide_empty_extravat", false, false);
            this.xrTableCell113.Text = "ΦΠΑ [FPAValue_3]";
            this.xrTableCell116.Text = "[FPAAmount_3]";
            InitLabelValueRow(this.xrTableRow35, "xrTableRow35", this.xrTableCell104, "xrTableCell104", null, this.xrTableCell106, "xrTableCell106", "invoice_value", "row_hide_empty_extravat", false, false);
            this.xrTableCell104.Text = "Καθαρή αξία ΦΠΑ [FPAValue_4]";
            this.xrTableCell106.Text = "[FPANetAmount_4]";
            InitLabelValueRow(this.xrTableRow7, "xrTableRow7", this.xrTableCell21, "xrTableCell21", null, this.xrTableCell25, "xrTableCell25", "invoice_value", "row_hide_empty_extravat", false, true);
            this.xrTableCell21.Text = "ΦΠΑ [FPAValue_4]";
            this.xrTableCell25.Text = "[FPAAmount_4]";
            // 
            // unused cells
            // 
            this.invt_tax.Name = "invt_tax";
            this.invt_tax.Visible = false;
            this.invt_tax.Weight = 1D;
            this.xrTableCell10.Name = "xrTableCell10";
            this.xrTableCell10.Visible = false;
            this.xrTableCell10.Weight = 1D;
            this.xrTableCell19.Name = "xrTableCell19";
            this.xrTableCell19.Visible = false;
            this.xrTableCell19.Weight = 1D;
            this.xrTableCell29.Name = "xrTableCell29";
            this.xrTableCell29.Visible = false;
            this.xrTableCell29.Weight = 1D;
            this.xrTableCell124.Name = "xrTableCell124";
            this.xrTableCell124.Visible = false;
            this.xrTableCell124.Weight = 1D;
            this.xrTableCell115.Name = "xrTableCell115";
            this.xrTableCell115.Visible = false;
            this.xrTableCell115.Weight = 1D;
            this.xrTableCell105.Name = "xrTableCell105";
            this.xrTableCell105.Visible = false;
            this.xrTableCell105.Weight = 1D;
            this.xrTableCell24.Name = "xrTableCell24";
            this.xrTableCell24.Visible = false;
            this.xrTableCell24.Weight = 1D;
            // 
            // xrTable4b
            // 
            this.xrTable4b.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable4b.Name = "xrTable4b";
            this.xrTable4b.SizeF = new System.Drawing.SizeF(0F, 0F);
            this.xrTable4b.Visible = false;
            this.xrTable4b.StylePriority.UseBorders = false;
            this.xrTable4b.Tag = "xrtable_footer_totals";
            // 
            // totals rows
            // 
            InitTotRow(this.xrTableRow_t3, "xrTableRow_t3", this.net_total, "net_total", null, this.xrTableCell88, "xrTableCell88", "invoice_value", false, false);
            this.net_total.Text = "Σύνολο καθαρής αξίας";
            this.xrTableCell88.Text = "[TotalNet]";
            InitTotRow(this.xrTableRow_t4, "xrTableRow_t4", this.total_tax, "total_tax", null, this.xrTableCell95, "xrTableCell95", "invoice_value", false, false);
            this.total_tax.Text = "Σύνολο ΦΠΑ";
            this.xrTableCell95.Text = "[TotalTax]";
            // 
            // xrTableRow_t9
            // 
            this.xrTableRow_t9.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.invi_dtax, this.xrTableCell28 });
            this.xrTableRow_t9.Name = "xrTableRow_t9";
            this.xrTableRow_t9.HeightF = 11F;
            // 
            // invi_dtax
            // 
            this.invi_dtax.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.invi_dtax.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.invi_dtax.Name = "invi_dtax";
            this.invi_dtax.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.invi_dtax.Weight = 110D;
            this.invi_dtax.StylePriority.UseBorders = false;
            this.invi_dtax.StylePriority.UseFont = false;
            this.invi_dtax.StylePriority.UseTextAlignment = false;
            this.invi_dtax.Text = "ΠΛΗΡΩΤΕΟ";
            // 
            // xrTableCell28
            // 
            this.xrTableCell28.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrTableCell28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrTableCell28.Name = "xrTableCell28";
            this.xrTableCell28.Tag = "invoice_value";
            this.xrTableCell28.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            this.xrTableCell28.Weight = 47D;
            this.xrTableCell28.StylePriority.UseBorders = false;
            this.xrTableCell28.StylePriority.UseFont = false;
            this.xrTableCell28.StylePriority.UseTextAlignment = false;
            this.xrTableCell28.Text = "[TotalAfterDTax]";
            // 
            // xrTableRow23
            // 
            this.xrTableRow23.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell114 });
            this.xrTableRow23.Name = "xrTableRow23";
            this.xrTableRow23.HeightF = 9F;
            this.xrTableRow23.CanGrow = true;
            this.xrTableRow23.CanShrink = true;
            // 
            // xrTableCell114
            // 
            this.xrTableCell114.AllowMarkupText = true;
            this.xrTableCell114.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell114.CanGrow = true;
            this.xrTableCell114.Multiline = true;
            this.xrTableCell114.Name = "xrTableCell114";
            this.xrTableCell114.Weight = 157D;
            this.xrTableCell114.Font = new DevExpress.Drawing.DXFont("Sans Serif", 6F);
            this.xrTableCell114.StylePriority.UseBorders = false;
            this.xrTableCell114.StylePriority.UseFont = true;
            this.xrTableCell114.StylePriority.UseTextAlignment = false;
            this.xrTableCell114.Text = "[Notes]";
            // 
            // xrTableRow_pm
            // 
            this.xrTableRow_pm.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.totalpayment });
            this.xrTableRow_pm.Name = "xrTableRow_pm";
            this.xrTableRow_pm.HeightF = 0F;
            this.xrTableRow_pm.Visible = false;
            // 
            // totalpayment
            // 
            this.totalpayment.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.totalpayment.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.totalpayment.Name = "totalpayment";
            this.totalpayment.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            this.totalpayment.Weight = 157D;
            this.totalpayment.Tag = "payment_cells";
            this.totalpayment.StylePriority.UseBorders = false;
            this.totalpayment.StylePriority.UseTextAlignment = false;
            this.totalpayment.Text = "ΤΡΟΠΟΣ ΠΛΗΡΩΜΗΣ";
            // 
            // payment rows
            // 
            InitPaymentRow(this.xrTableRow24, "xrTableRow24", this.xrTableCell30, "xrTableCell30", this.xrTableCell134, "xrTableCell134", false);
            InitPaymentRow(this.xrTableRow26, "xrTableRow26", this.xrTableCell131, "xrTableCell131", this.xrTableCell133, "xrTableCell133", false);
            InitPaymentRow(this.xrTableRow27, "xrTableRow27", this.xrTableCell142, "xrTableCell142", this.xrTableCell144, "xrTableCell144", false);
            InitPaymentRow(this.xrTableRow25, "xrTableRow25", this.xrTableCell16, "xrTableCell16", this.xrTableCell47, "xrTableCell47", true);
            this.xrTableCell30.Text = "[PaymentMethod_1]";
            this.xrTableCell134.Text = "[PaymentAmount_1]";
            this.xrTableCell131.Text = "[PaymentMethod_2]";
            this.xrTableCell133.Text = "[PaymentAmount_2]";
            this.xrTableCell142.Text = "[PaymentMethod_3]";
            this.xrTableCell144.Text = "[PaymentAmount_3]";
            this.xrTableCell16.Text = "[PaymentMethod_4]";
            this.xrTableCell47.Text = "[PaymentAmount_4]";
            // 
            // hidden totals rows
            // 
            InitBalanceCalcRow(this.xrTableRow_t1, "xrTableRow_t1", this.total_before_discount, "total_before_discount", "ΑΞΙΑ ΠΡΟ ΕΚΠΤΩΣΗΣ", this.xrTableCell74, "xrTableCell74", "[TotalBeforeDiscount]", "invoice_value");
            InitBalanceCalcRow(this.xrTableRow_t2, "xrTableRow_t2", this.total_discount, "total_discount", "ΕΚΠΤΩΣΗ", this.xrTableCell81, "xrTableCell81", "[TotalDiscount]", "invoice_value");
            InitBalanceCalcRow(this.xrTableRow_t5, "xrTableRow_t5", this.xrTableCell48, "xrTableCell48", "ΕΠΙΒΑΡΥΝΣΕΙΣ", this.xrTableCell102, "xrTableCell102", "[TotalExtraAmount]", "invoice_value");
            InitBalanceCalcRow(this.xrTableRow_t6, "xrTableRow_t6", this.xrTableCell126, "xrTableCell126", "ΦΠΑ ΕΠΙΒΑΡ.", this.xrTableCell127, "xrTableCell127", "[TotalExtraTax]", "invoice_value");
            // 
            // xrTableRow_t7
            // 
            this.xrTableRow_t7.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell117, this.xrTableCell120, this.xrTableCell118 });
            this.xrTableRow_t7.Name = "xrTableRow_t7";
            this.xrTableRow_t7.HeightF = 0F;
            this.xrTableRow_t7.Visible = false;
            // 
            // xrTableCell117
            // 
            this.xrTableCell117.Name = "xrTableCell117";
            this.xrTableCell117.Weight = 80D;
            this.xrTableCell117.Text = "ΠΑΡ. ΦΟΡΟΣ";
            this.xrTableCell117.Visible = false;
            // 
            // xrTableCell120
            // 
            this.xrTableCell120.Name = "xrTableCell120";
            this.xrTableCell120.Weight = 30D;
            this.xrTableCell120.Text = "[DtaxPerc]";
            this.xrTableCell120.Tag = "{onlywithdtax}";
            this.xrTableCell120.Visible = false;
            // 
            // xrTableCell118
            // 
            this.xrTableCell118.Name = "xrTableCell118";
            this.xrTableCell118.Weight = 47D;
            this.xrTableCell118.Text = "[TotalDtaxAmount]";
            this.xrTableCell118.Tag = "invoice_value";
            this.xrTableCell118.Visible = false;
            InitBalanceCalcRow(this.xrTableRow_t8, "xrTableRow_t8", this.xrTableCell108, "xrTableCell108", "ΚΡΑΤΗΣΕΙΣ", this.xrTableCell110, "xrTableCell110", "[TotalDeductionsAmount]", "invoice_value");
            // 
            // xrTableRow_barcode
            // 
            this.xrTableRow_barcode.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell_barcode });
            this.xrTableRow_barcode.Name = "xrTableRow_barcode";
            this.xrTableRow_barcode.HeightF = 110F;
            this.xrTableRow_barcode.CanShrink = true;
            // 
            // xrTableCell_barcode
            // 
            this.xrTableCell_barcode.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTableCell_barcode.CanShrink = true;
            this.xrTableCell_barcode.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xr_barcode1 });
            this.xrTableCell_barcode.Name = "xrTableCell_barcode";
            this.xrTableCell_barcode.StylePriority.UseBorders = false;
            this.xrTableCell_barcode.Weight = 147D;
            // 
            // xr_barcode1
            // 
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.xr_barcode1.AutoModule = true;
            this.xr_barcode1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xr_barcode1.LocationFloat = new DevExpress.Utils.PointFloat(24F, 5F);
            this.xr_barcode1.Name = "xr_barcode1";
            this.xr_barcode1.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.xr_barcode1.ShowText = false;
            this.xr_barcode1.SizeF = new System.Drawing.SizeF(50F, 50F);
            this.xr_barcode1.StylePriority.UseBorders = false;
            this.xr_barcode1.StylePriority.UsePadding = false;
            this.xr_barcode1.Symbology = qrCodeGenerator1;
            this.xr_barcode1.Tag = "xr_barcode";
            // 
            // xrPanel2
            // 
            this.xrPanel2.CanShrink = true;
            this.xrPanel2.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { this.xr_barcode2, this.xrTable7 });
            this.xrPanel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 400F);
            this.xrPanel2.Name = "xrPanel2";
            this.xrPanel2.SizeF = new System.Drawing.SizeF(147F, 150F);
            this.xrPanel2.Tag = "xrpanel_footer_payments";
            // 
            // xrTable7
            // 
            this.xrTable7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrTable7.Name = "xrTable7";
            this.xrTable7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrTable7.Rows.AddRange(new DevExpress.XtraReports.UI.XRTableRow[] { this.xrTableRow12, this.xrTableRow_tot, this.xrTableRow30, this.xrTableRow31, this.xrTableRow32, this.xrTableRow34 });
            this.xrTable7.SizeF = new System.Drawing.SizeF(147F, 78F);
            this.xrTable7.StylePriority.UseBorders = false;
            // 
            // xrTableRow12
            // 
            this.xrTableRow12.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell63, this.xrTableCell64, this.xrTableCell65, this.xrTableCell67 });
            this.xrTableRow12.Name = "xrTableRow12";
            this.xrTableRow12.HeightF = 9F;
            // 
            // xrTableCell63
            // 
            this.xrTableCell63.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell63.Name = "xrTableCell63";
            this.xrTableCell63.Weight = 38D;
            this.xrTableCell63.StylePriority.UseBorders = false;
            this.xrTableCell63.StylePriority.UseFont = false;
            this.xrTableCell63.Text = "ΠΡ. ΥΠΟΛΟΙΠΟ";
            // 
            // xrTableCell64
            // 
            this.xrTableCell64.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell64.Name = "xrTableCell64";
            this.xrTableCell64.Weight = 40D;
            this.xrTableCell64.StylePriority.UseBorders = false;
            this.xrTableCell64.StylePriority.UseTextAlignment = false;
            this.xrTableCell64.Text = "[CustomerPreviousBalance]";
            // 
            // xrTableCell65
            // 
            this.xrTableCell65.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell65.Name = "xrTableCell65";
            this.xrTableCell65.Weight = 38D;
            this.xrTableCell65.StylePriority.UseBorders = false;
            this.xrTableCell65.StylePriority.UseFont = false;
            this.xrTableCell65.Text = "ΝΕΟ ΥΠΟΛΟΙΠΟ";
            // 
            // xrTableCell67
            // 
            this.xrTableCell67.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            this.xrTableCell67.Name = "xrTableCell67";
            this.xrTableCell67.Weight = 41D;
            this.xrTableCell67.StylePriority.UseBorders = false;
            this.xrTableCell67.StylePriority.UseTextAlignment = false;
            this.xrTableCell67.Text = "[CustomerNewBalance]";
            // 
            // xrTableRow_tot
            // 
            this.xrTableRow_tot.Cells.AddRange(new DevExpress.XtraReports.UI.XRTableCell[] { this.xrTableCell68, this.xrTableCell72 });
            this.xrTableRow_tot.Name = "xrTableRow_tot";
            this.xrTableRow_tot.HeightF = 9F;
            // 
            // xrTableCell68
            // 
            this.xrTableCell68.Borders = DevExpress.XtraPrinting.BorderSide.Left;
            this.xrTableCell68.Name = "xrTableCell68";
            this.xrTableCell68.Weight = 80D;
            this.xrTableCell68.StylePriority.UseBorders = false;
            this.xrTableCell68.StylePriority.UseFont = false;
            this.xrTableCell68.Text = "ΣΥΝΟΛΟ";
            // 
            // xrTableCell72
            // 
            this.xrTableCell72.Borders = DevExpress.XtraPrinting.BorderSide.Right;
            this.xrTableCell72.Name = "xrTableCell72";
            this.xrTableCell72.Weight = 77D;
            this.xrTableCell72.StylePriority.UseBorders = false;
            this.xrTableCell72.StylePriority.UseTextAlignment = false;
            this.xrTableCell72.Text = "[TotalAfterDTax]";
            // 
            // notes rows
            // 
            InitTotalsDetailRow(this.xrTableRow30, "xrTableRow30", this.xrTableCell107, "xrTableCell107", "ΠΑΡΑΤΗΡΗΣΕΙΣ: [Notes]");
            InitTotalsDetailRow(this.xrTableRow31, "xrTableRow31", this.xrTableCell109, "xrTableCell109", "");
            InitTotalsDetailRow(this.xrTableRow32, "xrTableRow32", this.xrTableCell112, "xrTableCell112", "");
            InitTotalsDetailRow(this.xrTableRow34, "xrTableRow34", this.xrTableCell119, "xrTableCell119", "");
            // 
            // xr_barcode2
            // 
            qrCodeGenerator2.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.xr_barcode2.AutoModule = true;
            this.xr_barcode2.LocationFloat = new DevExpress.Utils.PointFloat(24F, 83F);
            this.xr_barcode2.Name = "xr_barcode2";
            this.xr_barcode2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 2, 2, 100F);
            this.xr_barcode2.ShowText = false;
            this.xr_barcode2.SizeF = new System.Drawing.SizeF(50F, 45F);
            this.xr_barcode2.StylePriority.UsePadding = false;
            this.xr_barcode2.Symbology = qrCodeGenerator2;
            this.xr_barcode2.Tag = "xr_barcode";
            // 
            // xr_barcode_qr
            // 
            this.xr_barcode_qr.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xr_barcode_qr.Name = "xr_barcode2_extra";
            this.xr_barcode_qr.SizeF = new System.Drawing.SizeF(0F, 0F);
            this.xr_barcode_qr.Visible = false;
            // 
            // show_newbalance
            // 
            this.show_newbalance.Expression = "Iif([ShowCustomer] == True, [CustomerNewBalance], null)";
            this.show_newbalance.Name = "show_newbalance";
            // 
            // show_prevbalance
            // 
            this.show_prevbalance.Expression = "iif([ShowCustomer], [CustomerPreviousBalance], '')";
            this.show_prevbalance.Name = "show_prevbalance";
            // 
            // xrControlStyle1
            // 
            this.xrControlStyle1.BackColor = System.Drawing.Color.DarkRed;
            this.xrControlStyle1.BorderColor = System.Drawing.Color.White;
            this.xrControlStyle1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrControlStyle1.BorderWidth = 2F;
            this.xrControlStyle1.Font = new DevExpress.Drawing.DXFont("Constantia", 8F, DevExpress.Drawing.DXFontStyle.Regular, DevExpress.Drawing.DXGraphicsUnit.Point, new DevExpress.Drawing.DXFontAdditionalProperty[] { new DevExpress.Drawing.DXFontAdditionalProperty("GdiCharSet", ((byte)(161))) });
            this.xrControlStyle1.ForeColor = System.Drawing.Color.White;
            this.xrControlStyle1.Name = "xrControlStyle1";
            // 
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(tornevo.Core.ORM.Model.InvoiceForReport);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // InvoiceReport_40
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { this.Detail, this.TopMargin, this.BottomMargin, this.DetailReport, this.PageHeader, this.ReportFooter, this.PageFooter, this.DetailReport1 });
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] { this.show_newbalance, this.show_prevbalance });
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { this.objectDataSource1 });
            this.DataSource = this.objectDataSource1;
            this.Font = new DevExpress.Drawing.DXFont("Sans Serif", 6F);
            this.Margins = new DevExpress.Drawing.DXMargins(0F, 0F, 0F, 0F);
            this.PageHeight = 1169;
            this.PageWidth = 157;
            this.PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            this.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
            this.ReportPaperKind = tornevo.Core.ORM.Model.ReportPaperKindEnum.Receipt40mm;
            this.RollPaper = true;
            this.ShowPreviewMarginLines = false;
            this.ShowPrintMarginsWarning = false;
            this.StyleSheet.AddRange(new DevExpress.XtraReports.UI.XRControlStyle[] { this.xrControlStyle1 });
            this.Version = "22.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrTable8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable4b)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrTable7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #region Bands

        protected DevExpress.XtraReports.UI.TopMarginBand           TopMargin;
        protected DevExpress.XtraReports.UI.BottomMarginBand        BottomMargin;
        protected DevExpress.XtraReports.UI.DetailBand              Detail;
        protected DevExpress.XtraReports.UI.PageHeaderBand          PageHeader;
        protected DevExpress.XtraReports.UI.PageFooterBand          PageFooter;
        protected DevExpress.XtraReports.UI.ReportFooterBand        ReportFooter;
        protected DevExpress.XtraReports.UI.DetailReportBand        DetailReport;
        protected DevExpress.XtraReports.UI.DetailBand              Detail1;
        protected DevExpress.XtraReports.UI.DetailReportBand        DetailReport1;
        protected DevExpress.XtraReports.UI.DetailBand              Detail2;

        // Header
        protected DevExpress.XtraReports.UI.XRSubreport             xrsubreport_header;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable8;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_cf1;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_cf2;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_cf3;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_cf4;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_cf5;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell79;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell84;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell61;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell62;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell75;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell77;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell83;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell85;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell86;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell87;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell92;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell94;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell60;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell78;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell80;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell82;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell97;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell98;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell101;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell103;

        // Payments header
        protected DevExpress.XtraReports.UI.XRTable                 xrTable6;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_ph;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell42;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell43;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell44;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell45;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell54;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell46;

        // Invoice info
        protected DevExpress.XtraReports.UI.XRTable                 xrTable3;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow2;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow38;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow4;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow6;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow8;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_hidden;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow14;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow15;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow11;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow39;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_items_hdr1;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_items_hdr2;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell_items_hdr1;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell_items_hdr2_label;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell_items_hdr2_value;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell4;
        protected DevExpress.XtraReports.UI.XRTableCell             invi_intcode;
        protected DevExpress.XtraReports.UI.XRTableCell             invi_date;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell12;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell13;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell34;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell33;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell35;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell14;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell15;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell49;
        protected DevExpress.XtraReports.UI.XRTableCell             cust_occupation;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell23;
        protected DevExpress.XtraReports.UI.XRTableCell             cust_address;
        protected DevExpress.XtraReports.UI.XRTableCell             cust_phone;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell52;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell89;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell91;
        protected DevExpress.XtraReports.UI.XRTableCell             cust_afm;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell99;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell56;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell26;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell50;

        // Items
        protected DevExpress.XtraReports.UI.XRTable                 xrTable2;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow3;
        protected DevExpress.XtraReports.UI.XRTableCell             colitem_code;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_desc;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_quantity_dec;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_unitmeasurement;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_uvalue;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_tax;
        protected DevExpress.XtraReports.UI.XRTableCell             colinvt_total;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable1;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_pay;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell1;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell70;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell2;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell6;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell55;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell71;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable5;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow9;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow9b;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_itemhidden;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell36;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell_itemdetail;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell41;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell31;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell58;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell27;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell37;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell40;

        // Footer
        protected DevExpress.XtraReports.UI.XRPanel                 xrPanel1;
        protected DevExpress.XtraReports.UI.XRPanel                 xrPanel2;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable4;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow17;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow18;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow19;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow20;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow21;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow37;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow36;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow35;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow7;
        protected DevExpress.XtraReports.UI.XRTableCell             FpaDetails;
        protected DevExpress.XtraReports.UI.XRTableCell             total_net;
        protected DevExpress.XtraReports.UI.XRTableCell             total_tax2;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell5;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell7;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell22;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell93;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell32;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell8;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell123;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell125;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell113;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell116;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell104;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell106;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell21;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell25;
        protected DevExpress.XtraReports.UI.XRTableCell             invt_tax;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell10;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell19;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell29;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell124;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell115;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell105;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell24;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable4b;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t1;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t2;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t3;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t4;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t5;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t6;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t7;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t8;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_t9;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow23;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_pm;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow24;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow26;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow27;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow25;
        protected DevExpress.XtraReports.UI.XRTableCell             total_before_discount;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell74;
        protected DevExpress.XtraReports.UI.XRTableCell             total_discount;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell81;
        protected DevExpress.XtraReports.UI.XRTableCell             net_total;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell88;
        protected DevExpress.XtraReports.UI.XRTableCell             total_tax;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell95;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell48;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell102;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell126;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell127;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell117;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell120;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell118;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell108;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell110;
        protected DevExpress.XtraReports.UI.XRTableCell             invi_dtax;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell28;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell114;
        protected DevExpress.XtraReports.UI.XRTableCell             totalpayment;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell30;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell134;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell131;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell133;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell142;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell144;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell16;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell47;
        protected DevExpress.XtraReports.UI.XRTable                 xrTable7;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow12;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_tot;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow30;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow31;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow32;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow34;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell63;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell64;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell65;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell67;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell68;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell72;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell107;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell109;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell112;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell119;
        protected DevExpress.XtraReports.UI.XRLabel                 xrLabel3;
        protected DevExpress.XtraReports.UI.XRLabel                 xrLabel5;
        protected DevExpress.XtraReports.UI.XRBarCode               xr_barcode1;
        protected DevExpress.XtraReports.UI.XRBarCode               xr_barcode2;
        protected DevExpress.XtraReports.UI.XRBarCode               xr_barcode_qr;
        protected DevExpress.XtraReports.UI.XRTableRow              xrTableRow_barcode;
        protected DevExpress.XtraReports.UI.XRTableCell             xrTableCell_barcode;
        private   DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private   DevExpress.XtraReports.UI.CalculatedField         show_newbalance;
        private   DevExpress.XtraReports.UI.CalculatedField         show_prevbalance;
        private   DevExpress.XtraReports.UI.XRControlStyle          xrControlStyle1;

        #endregion

        #region Helpers

        internal static void MakeBold(DevExpress.XtraReports.UI.XRFieldEmbeddableControl ctrl)
        {
            var f = ctrl.Font;
            ctrl.Font = new DevExpress.Drawing.DXFont(f.Name, f.Size, DevExpress.Drawing.DXFontStyle.Bold);
        }

        internal static void InitItemsHeader(
            DevExpress.XtraReports.UI.XRTableRow         row,
            string                                       name,
            DevExpress.XtraReports.UI.XRTableCell        c1,
            DevExpress.XtraReports.UI.XRTableCell        c2,
            DevExpress.XtraReports.UI.XRTableCell        c3,
            DevExpress.XtraReports.UI.XRTableCell        c4,
            string n1, string n2, string n3, string n4)
        {
            row.Cells.AddRange(new[] { c1, c2, c3, c4 });
            row.CanShrink = true;
            row.Name      = name;
            row.HeightF   = 9f;

            foreach (var (cell, cellName, w) in new[]
            {
                (c1, n1, 35f), (c2, n2, 43f), (c3, n3, 35f), (c4, n4, 44f)
            })
            {
                cell.CanShrink = true;
                cell.Name     = cellName;
                cell.Padding  = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 100F);
                cell.StylePriority.UsePadding = false;
                cell.Weight   = w;
            }
        }

        internal static void InitSimpleCell(
            DevExpress.XtraReports.UI.XRTableCell c,
            string name,
            float  w = 10f)
        {
            c.Name   = name;
            c.Weight = w;
            c.Visible = false;
            c.StylePriority.UseBorders = false;
        }

        internal static void InitLabelValueRow(
            DevExpress.XtraReports.UI.XRTableRow   row,
            string                                 name,
            DevExpress.XtraReports.UI.XRTableCell  cLabel,
            string                                 nLabel,
            string                                 tLabel,
            DevExpress.XtraReports.UI.XRTableCell  cValue,
            string                                 nValue,
            string                                 tValue,
            string                                 rowTag       = null,
            bool dashedTop    = false,
            bool dashedBottom = false)
        {
            row.Cells.AddRange(new[] { cLabel, cValue });
            row.Name  = name;
            row.HeightF = 9f;
            row.CanShrink = true;
            if (rowTag != null) row.Tag = rowTag;

            var borders = DevExpress.XtraPrinting.BorderSide.None;
            if (dashedTop)    borders |= DevExpress.XtraPrinting.BorderSide.Top;
            if (dashedBottom) borders |= DevExpress.XtraPrinting.BorderSide.Bottom;

            cLabel.Borders        = borders;
            cLabel.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            cLabel.Name           = nLabel;
            cLabel.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            cLabel.Weight         = 110d;
            if (tLabel != null) cLabel.Tag = tLabel;
            cLabel.StylePriority.UseBorders  = false;
            cLabel.StylePriority.UseFont     = false;
            cLabel.StylePriority.UseTextAlignment = false;

            cValue.Borders        = borders;
            cValue.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            cValue.Name           = nValue;
            cValue.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            cValue.Weight         = 47d;
            if (tValue != null) cValue.Tag = tValue;
            cValue.StylePriority.UseBorders  = false;
            cValue.StylePriority.UseFont     = false;
            cValue.StylePriority.UseTextAlignment = false;
        }

        internal static void InitTotRow(
            DevExpress.XtraReports.UI.XRTableRow   row,
            string                                 name,
            DevExpress.XtraReports.UI.XRTableCell  c1,
            string                                 n1,
            string                                 t1,
            DevExpress.XtraReports.UI.XRTableCell  c2,
            string                                 n2,
            string                                 t2,
            bool dashedTop    = false,
            bool dashedBottom = false)
        {
            row.Cells.AddRange(new[] { c1, c2 });
            row.Name   = name;
            row.HeightF = 9f;

            var borders = DevExpress.XtraPrinting.BorderSide.None;
            if (dashedTop)    borders |= DevExpress.XtraPrinting.BorderSide.Top;
            if (dashedBottom) borders |= DevExpress.XtraPrinting.BorderSide.Bottom;

            c1.Borders        = borders;
            c1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            c1.Name           = n1;
            c1.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            c1.Weight         = 110d;
            if (t1 != null) c1.Tag = t1;
            c1.StylePriority.UseBorders       = false;
            c1.StylePriority.UseFont          = false;
            c1.StylePriority.UseTextAlignment = false;

            c2.Borders        = borders;
            c2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            c2.Name           = n2;
            c2.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            c2.Weight         = 47d;
            if (t2 != null) c2.Tag = t2;
            c2.StylePriority.UseBorders       = false;
            c2.StylePriority.UseFont          = false;
            c2.StylePriority.UseTextAlignment = false;
        }

        internal static void InitPaymentRow(
            DevExpress.XtraReports.UI.XRTableRow  row,
            string                                name,
            DevExpress.XtraReports.UI.XRTableCell c1,
            string                                n1,
            DevExpress.XtraReports.UI.XRTableCell c2,
            string                                n2,
            bool lastRow = false)
        {
            row.Cells.AddRange(new[] { c1, c2 });
            row.Name   = name;
            row.HeightF = 9f;

            var borders = lastRow
                ? DevExpress.XtraPrinting.BorderSide.Bottom
                : DevExpress.XtraPrinting.BorderSide.None;

            c1.Borders        = borders;
            c1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            c1.Name           = n1;
            c1.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            c1.Weight         = 110d;
            c1.Tag            = "payment_cells";
            c1.StylePriority.UseBorders       = false;
            c1.StylePriority.UseFont          = false;
            c1.StylePriority.UseTextAlignment = false;

            c2.Borders        = borders;
            c2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            c2.Name           = n2;
            c2.TextAlignment  = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            c2.Weight         = 47d;
            c2.Tag            = "payment_cells invoice_value";
            c2.StylePriority.UseBorders       = false;
            c2.StylePriority.UseTextAlignment = false;
        }

        internal static void InitBalanceCalcRow(
            DevExpress.XtraReports.UI.XRTableRow  row,
            string                                name,
            DevExpress.XtraReports.UI.XRTableCell c1,
            string                                n1,
            string                                txt1,
            DevExpress.XtraReports.UI.XRTableCell c2,
            string                                n2,
            string                                txt2,
            string                                tag2 = null)
        {
            row.Cells.AddRange(new[] { c1, c2 });
            row.Name    = name;
            row.HeightF = 0f;
            row.Visible = false;

            c1.Name         = n1;
            c1.Weight       = 110d;
            c1.Text         = txt1;
            c1.Visible      = false;

            c2.Name         = n2;
            c2.Weight       = 47d;
            c2.Text         = txt2;
            c2.Visible      = false;

            if (tag2 != null) c2.Tag = tag2;
        }

        internal static void InitTotalsDetailRow(
            DevExpress.XtraReports.UI.XRTableRow   row,
            string                                 name,
            DevExpress.XtraReports.UI.XRTableCell  cell,
            string                                 cellName,
            string                                 text = "")
        {
            row.Cells.AddRange(new[] { cell });
            row.Name    = name;
            row.HeightF = 9f;

            cell.Name         = cellName;
            cell.Weight       = 157d;
            cell.Multiline    = true;
            cell.StylePriority.UseTextAlignment = false;
            cell.Text         = text;
        }

        #endregion

        #endregion
    }
}
