/*
 * Builds DevExpress invoice reports and writes them as PDF, text or PNG files.
 * PrepareReportSettings turns form and header codes into settings taken from the shared report
 * storage. PrepareReport fills in default header and invoice reports and loads the report over an
 * InvoiceDatasource. Export prepares one report per provider, appends later pages to the first
 * report, then writes the requested files. The shared storage is created lazily by
 * EnsureReportStorage, which runs before the storage is read.
 */
using DevExpress.XtraReports.UI;
using tornevo.Core.API.Reports;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.Model.Logging;
using System;
using System.Linq;
using System.Drawing.Imaging;
using System.Text;
using DevExpress.XtraPrinting;
using System.IO;

namespace tornevo.Core.API
{
    public class InvoicesExport<T> : APIClass where T : Invoice, new()
    {
        /// <summary>
        /// File name used when no filename is given, so a PDF lands at app_temp_dir/view.pdf.
        /// </summary>
        internal static string exportfilenameprefix = "view";

        /// <summary>
        /// Loads the owner for the configured customer code before handing over to the base generic
        /// Get.
        /// </summary>
        internal static new Result Get(Provider<Invoice> provider)
        {
            provider.Object.LoadOwner(Configuration.opt_cust_code);
            return Get<Invoice>(provider);
        }

        /// <summary>
        /// The storage loads its report list once on construction, and later calls reuse that
        /// instance.
        /// </summary>
        public static void EnsureReportStorage()
        {

            if (ReportsApi.reportStorage == null)
                ReportsApi.reportStorage = new ORMReportStorageCore(ReportTypeEnum.Invoice, null);


        }

        /// <summary>
        /// Returns (invoice settings, header settings). Either one stays null when its code is
        /// missing or no stored report has that code.
        /// </summary>
        public static (ReportSettings, ReportSettings) PrepareReportSettings(InvoiceFormEnum? formCode, InvoiceHeaderEnum? headerCode)
        {
            // Points taken off each font size that is set, for the 80mm and B forms.
            int FormB_FixedDifference = 2;

            EnsureReportStorage();
            ReportSettings userssettings = null;
            ReportSettings userheadersettings = null;
            Report report;

            if (formCode.HasValue)
            {

                // The 40mm receipt report is built in memory with code 23 instead of being looked
                // up in storage.
                if (formCode == InvoiceFormEnum.Form40mm)
                {
                    userssettings = InvoiceReportSettings.GetUsersDefault();
                    userssettings.Report = new Report() { Code = 23, Type = ReportTypeEnum.Invoice, PaperKind = ReportPaperKindEnum.Receipt40mm, Visible = true };
                    InvoiceReportCommon.SetDefaultReportSettingsFontSizes(userssettings as InvoiceReportSettings);
                }
                else
                {
                    // The enum value doubles as the stored report Code. A null storage or Items
                    // gives a null report, and the settings then stay null.
                    report = ReportsApi.reportStorage?.Items?.FirstOrDefault(p => p.Code == (int)formCode.Value);
                    if (report != null)
                    {
                        userssettings = InvoiceReportSettings.GetUsersDefault();
                        userssettings.Report = report;
                        if (formCode == InvoiceFormEnum.Form80mm || formCode == InvoiceFormEnum.FormB)
                        {
                            // Only InvoiceReportSettings carries these font sizes; any other
                            // settings type is left unchanged.
                            if (userssettings is InvoiceReportSettings fsettings)
                            {
                                // Example: a BasicFontSize of 9 becomes 7. An unset
                                // Style_1FontSize then becomes 6.5, because it is derived after
                                // the basic size has shrunk.
                                fsettings.BasicFontSize -= 2;
                                if (fsettings.LabelFontSize != null)
                                    fsettings.LabelFontSize -= FormB_FixedDifference;
                                if (fsettings.BoundFontSize != null)
                                    fsettings.BoundFontSize -= FormB_FixedDifference;
                                if (fsettings.Style_1FontSize != null)
                                    fsettings.Style_1FontSize -= FormB_FixedDifference;
                                else
                                    fsettings.Style_1FontSize = fsettings.BasicFontSize - 0.5m;
                                if (fsettings.Style_2FontSize != null)
                                    fsettings.Style_2FontSize -= FormB_FixedDifference;
                            }
                        }
                    }
                }
            }

            // Checked apart from formCode.HasValue. Form40mm forces the in-memory header with code
            // 24 even when a headerCode is given.
            if (formCode == InvoiceFormEnum.Form40mm)
            {
                userheadersettings = HeaderReportSettings.GetUsersDefault();
                userheadersettings.Report = new Report() { Code = 24, Type = ReportTypeEnum.Header, PaperKind = ReportPaperKindEnum.Receipt40mm, Visible = true };

            }
            else
                if (headerCode.HasValue)
            {
                report = ReportsApi.reportStorage?.Items?.FirstOrDefault(p => p.Code == (int)headerCode.Value);
                if (report != null)
                {
                    userheadersettings = HeaderReportSettings.GetUsersDefault();
                    userheadersettings.Report = report;
                }
            }

            return (userssettings, userheadersettings);
        }

        /// <summary>
        /// Loads the report through ReportsApi.LoadReport. With no invoice settings, or when a
        /// required paper kind is found, the user's default settings are used with the selected
        /// invoice report. With no header settings, the selected header report is used.
        /// </summary>
        public static Result<XtraReport> PrepareReport(InvoiceDatasource report_datasource, ReportSettings report = null
            , CultureNamesEnum culturename = CultureNamesEnum.el
            , ReportSettings report_header = null
            , ChangeReportSettingsEnum changesettings = ChangeReportSettingsEnum.DontChange
            )
        {

            EnsureReportStorage();
            if (report_header == null)
            {
                report_header = HeaderReportSettings.GetUsersDefault();
                report_header.Report = ReportsApi.reportStorage.GetSelectedReport(ReportTypeEnum.Header);
            }

            ReportPaperKindEnum? userpagekind = null;
            // A required paper kind is only looked for when the settings may change. DontChange
            // keeps the caller's report as it is.
            if (changesettings == ChangeReportSettingsEnum.ChangeWithoutWarning ||
                changesettings == ChangeReportSettingsEnum.ChangeWithWarning)
                userpagekind = GetRequiredPaperKind(report_datasource);

            if (report == null || userpagekind.HasValue)
            {
                report = InvoiceReportSettings.GetUsersDefault();
                var userdefimported = ReportsApi.reportStorage.GetSelectedReport(ReportTypeEnum.Invoice);
                if (userpagekind.HasValue && userdefimported.PaperKind != userpagekind)
                {
                    // userpagekind has a value in this branch, so selected is false and only a
                    // non-selected report of that paper kind can match. With no match, the
                    // settings get a null report.
                    userdefimported = ReportsApi.reportStorage.GetReport(ReportTypeEnum.Invoice, userpagekind, selected: userpagekind == null);


                    if (changesettings == ChangeReportSettingsEnum.ChangeWithWarning)
                    {
                        // If the app is not in its loaded state, it is restored so the warning can
                        // be shown, then put back into its loading state.
                        var restore = !Configuration.Out.Loaded;
                        if(restore)
                            Configuration.Out.RestoreApp();
                        Configuration.Out.ShowWarning(string.Format(Resource1.InvoiceExport_SpecificPaperKindRequired, userpagekind.ToString()));
                        if (restore)
                            Configuration.Out.LoadingApp();
                    }

                }
                report.Report = userdefimported;

            }
            var export = ReportsApi.LoadReport(report, culturename, report_datasource, report_header);
            return export;
        }


        /// <summary>
        /// Returns null for every datasource, so userpagekind in PrepareReport stays null and the
        /// paper-kind switch and its warning are not reached.
        /// </summary>
        private static ReportPaperKindEnum? GetRequiredPaperKind(InvoiceDatasource invoices)
        {
            return null;
        }

        public static Result<XtraReport> PrepareReport(Invoice invoice, ReportSettings report = null
            , ReportSettings report_header = null
            , ReportSettings report_footer = null
            , CultureNamesEnum culturename = CultureNamesEnum.el
            , ChangeReportSettingsEnum changesettings = ChangeReportSettingsEnum.ChangeWithoutWarning
            )
        {
            // Unlike the datasource overload, this one defaults to ChangeWithoutWarning.
            var report_datasource = new InvoiceDatasource(invoice);
            var export = PrepareReport(report_datasource, report, culturename, report_header, changesettings);
            return export;

        }


        /// <summary>
        /// The export the signing flow runs through Configuration2.InvoicesExport: the PDF, and with
        /// ExportTxt the text file the sign box reads.
        /// </summary>
        public static Result<object> Invoices_Export(Configuration2.InvoiceExportArgs<T> args)
        {
            var result = new Result<object>();
            // No report, header or footer settings are passed, so the storage defaults apply. PDF
            // output is always on and PNG always off. The result copies the messages and carries
            // the built report as its object.
            var result0 = Export(args.Provider, args.ShowWarnings, null, null, null, args.CultureName, true, args.ExportTxt, false, args.FileName);
            result.MergeItems(result0);
            result.Object = result0.Object;
            return result;
        }

        public static Result<XtraReport> Export(Provider<T> provider, bool showwarnings,
            ReportSettings report = null,
            ReportSettings report_header = null,
            ReportSettings report_footer = null,
            CultureNamesEnum culturename = CultureNamesEnum.el,
            bool exportpdf = true, bool exporttxt = false, bool exportpng = false, string? filename = null)
        {
            // Wraps the single provider so both overloads share the array path.
            return Export(new Provider<T>[] { provider }, showwarnings, report, report_header, report_footer, culturename, exportpdf, exporttxt, exportpng, filename);
        }

        public static Result<XtraReport> Export(Provider<T>[] providers, bool showwarnings,
       ReportSettings report = null,
       ReportSettings report_header = null,
       ReportSettings report_footer = null,
                  CultureNamesEnum culturename = CultureNamesEnum.el,
            bool exportpdf = true, bool exporttxt = false, bool exportpng = false, string? filename = null)
        {

            var changesettings = showwarnings ? ChangeReportSettingsEnum.ChangeWithWarning : ChangeReportSettingsEnum.ChangeWithoutWarning;
            // providers must hold at least one entry, and the first one's report becomes the
            // container for every page.
            var export = PrepareReport(providers[0].Object, report, report_header, report_footer, culturename, changesettings);
            // When text output is requested, only the first provider's report is built and the
            // others are skipped.
            if (!exporttxt)
                for (int i = 1; i < providers.Length; i++)
                {
                    var temp = PrepareReport(providers[i].Object, report, report_header, report_footer, culturename, changesettings);
                    export.MergeItems(temp);

                    // Each page takes the watermark of the report it came from before it moves
                    // into the first report.
                    foreach (Page page in temp.Object.Pages)
                        page.AssignWatermark(temp.Object.Watermark);
                    export.Object.Pages.AddRange(temp.Object.Pages);
                    // Turns off continuous page numbering in the merged document, so each
                    // invoice's pages are numbered on their own.
                    export.Object.PrintingSystem.ContinuousPageNumbering = false;


                }

            // A report that did not finish is returned before any file is written. Its messages
            // include those merged from every provider.
            if (!export.Finished)
                return export;

            if (exportpdf)
            {
                Configuration.ConsoleOut.LogInfo("filename:" + (filename ?? "-"));
                Configuration.ConsoleOut.LogInfo("Configuration.app_temp_dir:" + Configuration.app_temp_dir);
                string fullpath = null;
                // A filename that already starts with the temp dir (case ignored) is used as is.
                // Otherwise it is joined under the temp dir, so "inv1" becomes app_temp_dir/inv1
                // before the extension is set.
                if (filename != null && TextUtils.StartsWithNoCase(filename, Configuration.app_temp_dir))
                    fullpath = filename;
                else
                    fullpath = FileSystem.CombineAndNormalize(Configuration.app_temp_dir,
                       filename ?? exportfilenameprefix);
                fullpath = fullpath.WithFileExt(FileExt.pdf);
                Configuration.ConsoleOut.LogInfo(fullpath, "Export PDF", DialogType.Information);

                FileSystem.EnsureCreateDirPath(fullpath);
                // Writes the company name as the PDF Producer metadata.
                var exportpdfoptions = new PdfExportOptions(); exportpdfoptions.DocumentOptions.Producer = Configuration.company_name;
                export.Object.ExportToPdf(fullpath, exportpdfoptions);


            }

            if (exporttxt)
            {
                // This path is built differently from the PDF one: ".txt" is appended and no
                // folder is created. Because Path.Combine returns a rooted second argument
                // unchanged, a full filename f ends up as f.txt. Columns are tab-separated and
                // written in Encoding.Default.
                export.Object.ExportToText(Path.Combine(Configuration.app_temp_dir,
                       (filename ?? exportfilenameprefix) + ".txt"), new TextExportOptions("\t", Encoding.Default));
            }

            if (exportpng)
            {
                string fullpath = null;
                if (filename != null && TextUtils.StartsWithNoCase(filename, Configuration.app_temp_dir))
                    fullpath = filename;
                else
                    fullpath = FileSystem.CombineAndNormalize(Configuration.app_temp_dir,
                       filename ?? exportfilenameprefix);
                fullpath = fullpath.WithFileExt(FileExt.png);
                Configuration.ConsoleOut.LogInfo(fullpath, "Export PNG", DialogType.Information);
                FileSystem.EnsureCreateDirPath(fullpath);
                // Renders a 360 dpi PNG with anti-aliased, grid-fitted text.
                var exportimageoptions = new ImageExportOptions()
                {
                    Format = ImageFormat.Png,
                    Resolution = 360,
                    TextRenderingMode = TextRenderingMode.AntiAliasGridFit
                };
                // The image is rendered to memory first, then written in one call that replaces
                // any existing file.
                using (MemoryStream ms = new MemoryStream())
                {
                   export.Object.ExportToImage(ms, exportimageoptions);
                    ms.Position = 0;
                    System.IO.File.WriteAllBytes(fullpath, ms.ToArray());

                }
            }


            return export;
        }


    }
}
