/*
 * Prepares DevExpress reports and their print previews. Grid and pivot controls are wrapped into a
 * report's Detail band, print fonts are shrunk from DefaultFont, grid captions come from
 * resources, and a modal ribbon preview is shown with zoom commands hidden and margin and
 * page-setup commands shown. The fit variant also scales output to one page wide and, when the
 * preview form loads, applies A4 with equal margins. CustomPrintDialogRunner saves copies and
 * margins to a JSON file when the print dialog returns OK, and LoadDialogSettings reads that file
 * back, so its PrintingSystem and SettingsFile must be set before Run.
 */
using System.Globalization;
using System.Resources;
using tornevo.Core;
using tornevo.Core.API;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using System.Security.Cryptography;
using static tornevo.Core.AppAppearanceCore;
using static tornevo.Core.Log;
using WorkflowConfiguration = tornevo.Core.Configuration;
using Margins = System.Drawing.Printing.Margins;
using PaperKind = System.Drawing.Printing.PaperKind;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Templates;
using DevExpress.XtraPrinting.Preview;
using DevExpress.LookAndFeel;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;

namespace DaltaVio.ReportFiles
{

    public class ReportsHelper
    {
        /// <summary>
        /// Computed once at type initialisation as 82% of DefaultFont's size, so a 10pt default
        /// gives 8.2pt; later changes to DefaultFont do not reach this field.
        /// </summary>
        public static Font RegularFont = new(DefaultFont.FontFamily, (float)(DefaultFont.Size * 0.82));
        /// <summary>
        /// Same family and size as RegularFont, only bold; it is built from RegularFont's value at
        /// initialisation.
        /// </summary>
        public static Font BoldFont = new(RegularFont, FontStyle.Bold);
        /// <summary>
        /// The grid prints through a WinControlContainer in the Detail band; afterwards its row
        /// print font is set to SmallRegular.
        /// </summary>
        public static void AddGridAsDetailBand(XtraReport report, DevExpress.XtraGrid.GridControl gridcontrol)
        {
            // Add the grid control container to the report's Detail band.
            report.Bands[DevExpress.XtraReports.UI.BandKind.Detail].Controls.Add(
                new DevExpress.XtraReports.UI.WinControlContainer()
                {
                    WinControl = gridcontrol
                });
            // MainView must be a GridView, because the as-cast gives null for any other view type.
            var gv = gridcontrol.MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            gv.AppearancePrint.Row.Font = SmallRegular;
            // Without UsePrintStyles the AppearancePrint font set above would not be used when
            // printing.
            gv.OptionsPrint.UsePrintStyles = true;
        }
        /// <summary>
        /// Only adds the container; print appearance for pivots is set separately by
        /// PreparePivotGrid.
        /// </summary>
        public static void AddPivotGridAsDetailBand(XtraReport report, PivotGridControl pivotcontrol)
        {
            // Add the grid control container to the report's Detail band.
            report.Bands[DevExpress.XtraReports.UI.BandKind.Detail].Controls.Add(
                new DevExpress.XtraReports.UI.WinControlContainer()
                {
                    WinControl = pivotcontrol
                });
        }
        
        /// <summary>
        /// Unlike ShowReportPreview, this scales the document to one page wide and forces A4 page
        /// settings when the preview form loads.
        /// </summary>
        public static void ShowReportFitPreview(XtraReport report, string tag)
        {
            // The tool is disposed only after the modal preview dialog below has closed.
            using (ReportPrintTool printTool = new ReportPrintTool(report, false))
            {
                MetaData.PreparePrintPreviewCommands(printTool.PrintingSystem, tag);

                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.Zoom, DevExpress.XtraPrinting.CommandVisibility.None);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.ZoomIn, DevExpress.XtraPrinting.CommandVisibility.None);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.ZoomOut, DevExpress.XtraPrinting.CommandVisibility.None);

                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.CustomMargins, DevExpress.XtraPrinting.CommandVisibility.All);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.PageSetup, DevExpress.XtraPrinting.CommandVisibility.All);


                // Runs after the command visibility calls above, so the ribbon is adjusted with
                // those settings already applied.
                MetaData.UpdateBarItemVisibility(printTool.PreviewRibbonForm);
                MetaData.RemoveEmptyRibbonGroups(printTool.PreviewRibbonForm.RibbonControl);

                // A value of 1 shrinks content so the widest row fits on a single page width.
                printTool.PrintingSystem.Document.AutoFitToPagesWidth = 1;
                printTool.PrintingSystem.ShowMarginsWarning = false;
                report.ShowPreviewMarginLines = false;
                // The handler fires while ShowRibbonPreviewDialog opens the form, so fit-to-page
                // and the A4 settings are applied after the document is built. Margins are in
                // hundredths of an inch, so 50 on each side is half an inch.
                printTool.PreviewRibbonForm.Load += (sender, e) =>
                {
                    var PrintingSystem = (sender as PrintPreviewRibbonFormEx).PrintingSystem;
                    PrintingSystem.ExecCommand(DevExpress.XtraPrinting.PrintingSystemCommand.FitToPage);
                    PrintingSystem.PageSettings.Assign(new System.Drawing.Printing.Margins(50, 50, 50, 50), DevExpress.Drawing.Printing.DXPaperKind.A4, true);
                };

                // Both preview form variants have their minimize box removed.
                printTool.PreviewRibbonForm.MinimizeBox = false;
                printTool.PreviewForm.MinimizeBox = false;

                printTool.PreviewRibbonForm.RibbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
                printTool.ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            }
        }
        /// <summary>
        /// Same command setup as ShowReportFitPreview, but without auto-fit or the Load handler, so
        /// the report's own page settings stay in effect.
        /// </summary>
        public static void ShowReportPreview(XtraReport report, string tag)
        {
            using (ReportPrintTool printTool = new ReportPrintTool(report, false))
            {
                MetaData.PreparePrintPreviewCommands(printTool.PrintingSystem, tag);

                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.Zoom, DevExpress.XtraPrinting.CommandVisibility.None);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.ZoomIn, DevExpress.XtraPrinting.CommandVisibility.None);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.ZoomOut, DevExpress.XtraPrinting.CommandVisibility.None);

                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.CustomMargins, DevExpress.XtraPrinting.CommandVisibility.All);
                printTool.PrintingSystem.SetCommandVisibility(DevExpress.XtraPrinting.PrintingSystemCommand.PageSetup, DevExpress.XtraPrinting.CommandVisibility.All);


                MetaData.UpdateBarItemVisibility(printTool.PreviewRibbonForm);
                MetaData.RemoveEmptyRibbonGroups(printTool.PreviewRibbonForm.RibbonControl);


                printTool.PreviewRibbonForm.MinimizeBox = false;
                printTool.PreviewForm.MinimizeBox = false;

                printTool.PreviewRibbonForm.RibbonControl.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
                printTool.ShowRibbonPreviewDialog(DevExpress.LookAndFeel.UserLookAndFeel.Default);

            }
        }
        /// <summary>
        /// Only the font family changes, to DefaultFont's family; each label and page-info keeps
        /// its own size and style.
        /// </summary>
        public static void SetFonts(DevExpress.XtraReports.UI.XtraReport report)
        {
            // Set label fonts.
            foreach (XRLabel label2 in report.AllControls<XRLabel>())
                label2.Font = new DevExpress.Drawing.DXFont(DefaultFont.FontFamily.Name, label2.Font.Size, label2.Font.Style);
            // Set page info fonts.
            foreach (XRPageInfo page in report.AllControls<XRPageInfo>())
                page.Font = new DevExpress.Drawing.DXFont(DefaultFont.FontFamily.Name, page.Font.Size, page.Font.Style);
        }
        internal static Font SmallRegular
        {
            get
            {
                return RegularFont;
            }
        }
        internal static Font SmallBold
        {
            get
            {
                return BoldFont;
            }
        }
        /// <summary>
        /// Header background becomes white, and all row, group and footer fonts use the small
        /// fonts; headers and footers use the bold one.
        /// </summary>
        internal static void PrepareGridView(GridView gv, bool keepfontsize = false)
        {
            gv.AppearancePrint.HeaderPanel.BackColor = System.Drawing.Color.White;
            gv.AppearancePrint.OddRow.Font = gv.AppearancePrint.EvenRow.Font = SmallRegular;
            gv.AppearancePrint.GroupRow.Font = gv.AppearancePrint.GroupFooter.Font = gv.AppearancePrint.Row.Font = SmallRegular;
            gv.AppearancePrint.HeaderPanel.Font = gv.AppearancePrint.FooterPanel.Font = SmallBold;
        }
        /// <summary>
        /// Null or "gr" in any case selects the configured culture, and any other value selects
        /// "en". For a visible column named "colTotal" the key read is "colTotal.Caption"; when the
        /// resource has no such key, GetString returns null and the caption becomes null. Hidden
        /// columns keep their captions.
        /// </summary>
        internal static void TranslateGridCaptions(GridView gv, string language)
        {
            

            // Strings are looked up in the resources belonging to the InvoiceForm type, whatever
            // grid is passed in.
            ResourceManager resourceManager = new ResourceManager(typeof(InvoiceForm));
            CultureInfo culture;
            if (language == null || language.ToLower() == "gr")
            {
                culture = new CultureInfo(WorkflowConfiguration.culture_name);
            }
            else
            {
                culture = new CultureInfo("en");
            }
            foreach (var item in gv.Columns.Cast<GridColumn>())
            {
                if (item.Visible)
                {
                    item.Caption = resourceManager.GetString(item.Name + ".Caption", culture);
                }
            }
        }
        /// <summary>
        /// UsePrintAppearance makes AppearancePrint take effect. Total values are aligned far
        /// (right in left-to-right layouts), and field headers repeat on each printed page.
        /// </summary>
        internal static void PreparePivotGrid(PivotGridControl pv)
        {
            pv.OptionsPrint.UsePrintAppearance = true;
            pv.AppearancePrint.FieldValueTotal.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            pv.OptionsPrint.PrintHeadersOnEveryPage = true;
        }
    }
    public class CustomPrintDialogRunner : DefaultPrintDialogRunner
    {
        public PrintingSystemBase PrintingSystem { get; set; }
        public string SettingsFile { get; set; }
        /// <summary>
        /// The base dialog runs first; only an OK result writes copies and the four PrintingSystem
        /// margins to SettingsFile with the json extension applied. After the write,
        /// Configuration.Margins is set to null.
        /// </summary>
        public override DialogResult Run(System.Drawing.Printing.PrintDocument document, UserLookAndFeel lookAndFeel, IWin32Window owner, PrintDialogAllowFlags flags)
        {
            
            var result = base.Run(document, lookAndFeel, owner, flags);
            if (result == DialogResult.OK)
            {
                var values = new Dict();
                values.Add("Copies", document.DefaultPageSettings.PrinterSettings.Copies);
                values.Add("MarginTop", PrintingSystem.PageMargins.Top);
                values.Add("MarginBottom", PrintingSystem.PageMargins.Bottom);
                values.Add("MarginLeft", PrintingSystem.PageMargins.Left);
                values.Add("MarginRight", PrintingSystem.PageMargins.Right);
                CommonAPI.WriteJsonSettings(values, SettingsFile.WithFileExt(FileExt.json, true, false));
                Configuration.Margins = null;
            }
            return result;
        }

        /// <summary>
        /// Adds nothing to the base behaviour; it only forwards the call.
        /// </summary>
        protected override PrintEditorForm CreatePrintDialog(System.Drawing.Printing.PrintDocument document, UserLookAndFeel lookAndFeel, PrintDialogAllowFlags flags)
        {
            return base.CreatePrintDialog(document, lookAndFeel, flags);
        }

        /// <summary>
        /// Builds the file name the same way Run does, so it finds what Run wrote. Only Copies is
        /// restored, and nothing is done when the read does not finish.
        /// </summary>
        internal static void LoadDialogSettings(string printDialog_SettingsFile, System.Drawing.Printing.PrintDocument printDocument, PrintingSystemBase ps)
        {
            var result = CommonAPI.ReadJsonSettings(printDialog_SettingsFile.WithFileExt(FileExt.json, true, false));
            if (result.Finished)
            {
                try
                {
                    var values = result.Object;
                    if (values.ContainsKey("Copies"))
                    {
                        // A stored 2 becomes "2" and then 2; values that are not numbers or exceed
                        // 32767 throw, and the catch below handles them.
                        printDocument.DefaultPageSettings.PrinterSettings.Copies = short.Parse(values["Copies"].ToString());
                    }
                   
                    
                }
                catch (Exception exc)
                {
                    // The exception is handed to Exc and not rethrown, so an unreadable entry
                    // leaves the copy count unchanged and printing continues.
                    Exc(exc);
                }

            }
        }
    }
}
