/*
 * Lays out a 147-wide roll-paper header whose detail band holds one bordered panel with two
 * centred labels bound to CustomerForHeaderReport: LineA_80mm in bold markup at the report's 6pt
 * font, and LineB_80mm in 5pt Segoe UI below it. The panel's xrpanel_main tag is what the header
 * helper searches for when it applies the user's border setting.
 */
namespace tornevo.Core.API.Reports {
    /// <summary>
    /// Header of the 40mm receipt (the header subreport of InvoiceReport_40): the 80mm header's
    /// lines A and B on a 147-wide roll paper. Receipt headers carry no logo.
    /// </summary>
    public class Header0_40 : HeaderReportCommon {
        private System.ComponentModel.IContainer components = null;

        public Header0_40() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            xrPanel1 = new DevExpress.XtraReports.UI.XRPanel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(components);
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // BottomMargin
            // 
            BottomMargin.HeightF = 2F;
            BottomMargin.Name = "BottomMargin";
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrPanel1 });
            Detail.HeightF = 80F;
            Detail.Name = "Detail";
            // 
            // xrPanel1
            // 
            xrPanel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            xrPanel1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { xrLabel4, xrLabel5 });
            xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrPanel1.Name = "xrPanel1";
            xrPanel1.SizeF = new System.Drawing.SizeF(147F, 75F);
            xrPanel1.StylePriority.UseBorders = false;
            xrPanel1.Tag = "xrpanel_main";
            // 
            // xrLabel4
            // 
            xrLabel4.AllowMarkupText = true;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(5F, 5F);
            xrLabel4.Multiline = true;
            xrLabel4.Name = "xrLabel4";
            xrLabel4.SizeF = new System.Drawing.SizeF(137F, 23F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "<b>[LineA_80mm]</b>";
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel5.Font = new DevExpress.Drawing.DXFont("Segoe UI", 5F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(5F, 28F);
            xrLabel5.Multiline = true;
            xrLabel5.Name = "xrLabel5";
            xrLabel5.SizeF = new System.Drawing.SizeF(137F, 45F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "[LineB_80mm]";
            xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // TopMargin
            // 
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(tornevo.Core.ORM.Model.CustomerForHeaderReport);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // Header0_40
            // 
            Bands.AddRange(new DevExpress.XtraReports.UI.Band[] { Detail, TopMargin, BottomMargin });
            ComponentStorage.AddRange(new System.ComponentModel.IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Font = new DevExpress.Drawing.DXFont("Segoe UI", 6F, DevExpress.Drawing.DXFontStyle.Bold);
            Margins = new DevExpress.Drawing.DXMargins(0F, 0F, 0F, 2F);
            PageHeight = 140;
            PageWidth = 147;
            PaperKind = DevExpress.Drawing.Printing.DXPaperKind.Custom;
            RollPaper = true;
            ((System.ComponentModel.ISupportInitialize)(objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRPanel xrPanel1;
    }
}
