/*
 * Validates, saves and deletes report records, and turns a stored report into a generated
 * DevExpress document. Edit runs CheckName through ValidateEdit, then saves the report and its
 * optional settings in one transaction. Delete also moves the invoice or header selection when the
 * deleted report was the one selected. LoadReport builds the report from a built-in 40mm receipt
 * class or from the stored XML layout, then runs SetResources before it attaches the data source
 * and builds the document. Margins read from JSON are cached in Configuration.Margins and reused
 * by every later call.
 */
using System;
using System.Data.Common;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using tornevo.Core.API.Reports;
using tornevo.Core.API.Utils;
using tornevo.Core.API.Utils.Extensions;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.Sql;
using alneria.Connectivity;
using static tornevo.Core.Configuration;
using System.Linq;
using DevExpress.Drawing.Printing;
using DevExpress.XtraPrinting.Export.Pdf;
using DevExpress.XtraReports.UI;
using tornevo.Core.API.Authentication;

namespace tornevo.Core.API
{
#pragma warning disable 1591
    public class ReportsApi : APIClass
    {
        /// <summary>
        /// Lazily matches each bracketed expression and captures its inside, so "[Total] of
        /// [Items.Price]" yields "Total" and "Items.Price".
        /// </summary>
        private const string pattern = @"\[(.*?)\]";
        public static IReportStorage reportStorage { get; set; }

        /// <summary>
        /// Returns null when the name passes; otherwise it returns the empty-name item or a
        /// repo_name item. The repo_name item means another visible report of the same type has
        /// this name. The guid test leaves out the report's own row, so resaving an unchanged
        /// report does not clash with itself.
        /// </summary>
        private static ResultItem CheckName(Provider<Report> provider)
        {
            var r = CommonAPI.CheckNullOrEmptyString(provider.GetField("Name"));

            if (r != null)
                return r;

            Dict repws = conn.SelectLocalRecord("Reports",
                @"repo_visible = 1 and repo_type = @repo_type and repo_name = @repo_name and repo_guid <> @repo_quid",
                new[] { conn.Db.DbParameter("@repo_type", (int)provider.Object.Type), conn.Db.DbParameter("@repo_name", provider.Object.Name), conn.Db.DbParameter("@repo_quid", provider.Object.Guid.ToString()) });

            if (repws != null && repws.Count > 0)
                return new ResultItem { Field = "repo_name", Message = Resource1.Report_NameIsAlreadyUsed };

            return null;
        }

        /// <summary>
        /// Works on provider.Result rather than a new Result, so the caller must set it first, as
        /// Edit does. Edit then reads Finished to decide whether to save.
        /// </summary>
        internal static Result ValidateEdit(Provider<Report> provider)
        {
            var r = provider.Result;

            if (!r.Check(CheckName(provider)))
                return r;

            return r;
        }

        /// <summary>
        /// With checkonly set, or after failed validation, it returns before any write. Otherwise
        /// the report and its optional settings are saved in one ConnContext transaction.
        /// Exceptions from the saves or the commit are merged into r, and Success is "OK" only when
        /// Commit was reached.
        /// </summary>
        public static Result Edit(Provider<Report> provider, Provider<ReportSettings> provider2, bool checkonly = false)
        {
            provider.Result = new Result();

            Result r = ValidateEdit(provider);
            if (!r.Finished || checkonly)
                return r;

            var ok = false;
            try
            {
                long version = ConnBase.CurrentVersion > 0 ? ConnBase.CurrentVersion : conn.AskForCurrentVersion();
                using (ConnContext ctx = new(version, null))
                {
                    ctx.BeginTransaction();
                    var code = provider.Object.Code;
                    DataChange dataChange = provider.Object.SaveChanges();

                    if (code <= 0)
                    {
                        code = dataChange.AffectedCode;
                    }

                    // A null provider2 or a null settings object only skips this save; the report
                    // is still committed.
                    if (provider2 != null && provider2.Object != null)
                    {
                        provider2.Object.Save();
                    }

                    ctx.Commit();
                    ok = true;
                }
            }
            catch (Exception ex)
            {
                ConnContext.ResetStatic();
                r.MergeItems(HandleDBExceptions(ex, true));
            }

            if (ok)
            {
                 r.Success = "OK";
            }

            return r;
        }

        /// <summary>
        /// Internal records are refused before anything is deleted. Code and Type are read first
        /// because both are needed after the delete. When the generic delete finishes and the
        /// shared ReportSettings selects this report, the selection moves to another visible report
        /// of the same type. If none is returned, the selection becomes null, and the settings are
        /// saved.
        /// </summary>
        public static Result Delete(Provider<Report> provider, long? version, bool checkchildren = true)
        {
            if (provider.Object.IsInternalRecord)
            {
                Result r2 = new();
                r2.AddError(Resource1.Common_CannotDeleteAnInternalRecord);
                return r2;
            }

            Result r = default;

            var code = provider.Object.Code;
            var type = provider.Object.Type;

            r = Delete<Report>(code, version, checkchildren);
            if (!r.Finished)
                return r;


            var repsettings = conn.ORMObject<ReportSettings>("");

            if (repsettings != null)
            {
                // Invoice reports are compared with the invoice selection; every other type is
                // compared with the header selection. Example: deleting invoice report 7 while
                // SelectedInvoiceReportCode is 7 triggers the change.
                if ((type == ReportTypeEnum.Invoice
                        ? repsettings.SelectedInvoiceReportCode
                        : repsettings.SelectedHeaderReportCode) == code)
                {
                    Report report = conn.ORMObject<Report>("repo_visible = 1 and repo_type = " + (int)type);

                    if (type == ReportTypeEnum.Invoice)
                        repsettings.SelectedInvoiceReportCode = report?.Code;
                    else
                        repsettings.SelectedHeaderReportCode = report?.Code;

                    repsettings.SaveChanges();
                }
            }

            return r;
        }

        /// <summary>
        /// The file is read only while Configuration.Margins is null; once it is set, the cache
        /// serves every file name. If any of the four keys is missing, nothing is cached and null
        /// is returned, so the next call reads the file again. Values are parsed as decimal and
        /// truncated, so "12.7" becomes 12.
        /// </summary>
        public static Margins LoadMargins(string filename)
        {
            if (Configuration.Margins == null)
            {
                var margins = CommonAPI.ReadJsonSettings(filename.WithFileExt(FileExt.json));

                if (margins.Finished &&
                    margins.Object != null &&
                    margins.Object.ContainsKey("MarginBottom") &&
                    margins.Object.ContainsKey("MarginTop") &&
                    margins.Object.ContainsKey("MarginLeft") &&
                    margins.Object.ContainsKey("MarginRight"))
                {
                    // The order must stay left, right, top, bottom, because CreateDrawingMargins
                    // passes the entries to Margins in that order.
                    int[] margin = { (int)decimal.Parse(margins.Object["MarginLeft"].ToString()),
                                     (int)decimal.Parse(margins.Object["MarginRight"].ToString()),
                                     (int)decimal.Parse(margins.Object["MarginTop"].ToString()),
                                     (int)decimal.Parse(margins.Object["MarginBottom"].ToString())};

                    Configuration.Margins = margin;
                }
            }

            if (Configuration.Margins != null)
                return CreateDrawingMargins(Configuration.Margins);
            else return null;
        }

        /// <summary>
        /// The two assemblies are registered as trusted first, so DevExpress layout deserialization
        /// accepts their types. Receipt40mm reports use InvoiceReport_40 or Header0_40 and skip the
        /// stored layout, the margin file and the A5 change. Other paper kinds load
        /// report.Report.Data as an XML layout, and only the Invoice and Header types get a helper.
        /// </summary>
        public static Result<XtraReport> LoadReport(ReportSettings report, CultureNamesEnum culturename, IObjectDataSourceForReport objectdatasource, ReportSettings report_header)
        {
            Result<XtraReport> r = new();

            DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(InvoiceForReport).Assembly);
            DevExpress.Utils.DeserializationSettings.RegisterTrustedAssembly(typeof(HeaderDatasource).Assembly);


            if (report.Report.PaperKind == ReportPaperKindEnum.Receipt40mm)
            {
                XtraReport _report;
                if (report.Report.Type == ReportTypeEnum.Invoice)
                {
                    var p = new InvoiceReport_40();
                    new Reports.InvoiceReportHelper(p, report as InvoiceReportSettings, report_header as HeaderReportSettings);
                    _report = p;
                }
                else
                {
                    var q = new Header0_40();
                    new Reports.HeaderReportHelper(q, report as HeaderReportSettings);
                    _report = q;
                }

                // Captions and display formats are written into the control texts before the data
                // source is attached. CreateDocument then renders the report, so the returned
                // report is already generated.
                SetResources(report.Report, _report, culturename, objectdatasource, true);

                _report.DataSource = objectdatasource;
                _report.CreateDocument();

                r.Object = _report;

                return r;
            }
            else
            {
                XtraReport _report = new();

                using (MemoryStream x = new(report.Report.Data))
                {
                    _report.LoadLayoutFromXml(x);
                }

                if (report.Report.Type == ReportTypeEnum.Invoice)
                {
                    new Reports.InvoiceReportHelper(_report, report as InvoiceReportSettings, report_header as HeaderReportSettings);

                    var dialogToSeek = "dialog-invoice";

                    // These come from the shared margin cache; null keeps the layout's own
                    // margins.
                    Margins margins = LoadMargins(dialogToSeek);

                    if (margins != default)
                        _report.Margins = margins;

                    ChangeIfA5Rotated(_report);
                }
                else if (report.Report.Type == ReportTypeEnum.Header)
                    new Reports.HeaderReportHelper(_report, report as HeaderReportSettings);


                SetResources(report.Report, _report, culturename, objectdatasource, true);

                _report.DataSource = objectdatasource;

                _report.CreateDocument();

                r.Object = _report;

                return r;
            }
        }

        

        /// <summary>
        /// An A5Rotated report in portrait becomes A5 in landscape. A landscape A5Rotated report,
        /// or any other paper kind, is left as it is.
        /// </summary>
        public static void ChangeIfA5Rotated(XtraReport xtrareport)
        {
            if(xtrareport.PaperKind == DXPaperKind.A5Rotated && xtrareport.Landscape==false)
            {
                xtrareport.PaperKind = DXPaperKind.A5;
                xtrareport.Landscape = true;
            }
        }

        /// <summary>
        /// Expects at least four entries, in the order left, right, top, bottom; a shorter array
        /// throws IndexOutOfRangeException.
        /// </summary>
        private static Margins CreateDrawingMargins(int[] margins)
        {
            return new Margins(
                    margins[0],
                    margins[1],
                    margins[2],
                    margins[3]
                );
        }

        /// <summary>
        /// Captions come from the report's resource for the culture and are matched by control
        /// name. XRPageInfo controls receive them as Format, field controls as Text. Only Invoice
        /// reports get metadata, so only they receive display formats, and only when
        /// setdisplayformat is true. The data source, when given, is finally switched to the
        /// culture.
        /// </summary>
        public static void SetResources(Report report, XtraReport xtrareport, CultureNamesEnum culturename, IObjectDataSourceForReport objectdatasource = null, bool setdisplayformat = true)
        {
            DBMetadata dBMetadata = null;
            if (report.Type == ReportTypeEnum.Invoice)
                dBMetadata = ORMObject.GetDBMetadata(typeof(InvoiceForReport));

            var Mask_CurrencySymbol = Configuration.CurrencySymbol;

            ReportResource res = report.GetResourcesForCulture(culturename.ToString());

            if (res != null)
            {
                foreach (XRPageInfo dataFeild in xtrareport.AllControls<XRPageInfo>())
                {
                    var Caption = res.GetCaption(dataFeild.Name);
                    if (Caption != null)
                        dataFeild.Format = Caption;
                }
            }


            if (res != null || (dBMetadata != null && setdisplayformat))
            {
                foreach (XRFieldEmbeddableControl dataFeild in xtrareport.AllControls<XRFieldEmbeddableControl>())
                {
                    if (res != null)
                    {
                        var Caption = res.GetCaption(dataFeild.Name);
                        if (Caption != null)
                            dataFeild.Text = Caption;
                    }

                    if (dBMetadata != null && setdisplayformat)
                    {
                        // Matches are taken after the caption was applied, so bracketed fields
                        // inside a caption get formatted too.
                        MatchCollection matches = Regex.Matches(dataFeild.Text, pattern);
                        foreach (Match match in matches)
                        {
                            if (match.Groups.Count <= 1)
                                continue;

                            var index = (string)match.Groups[1].ToString();

                            if (index.Contains('!'))
                            {
                                //already published - contains display format
                                continue;
                            }

                            // A dotted name looks up its second part in the item or payment
                            // metadata; for example, "Items.Price" searches InvoiceItemForReport
                            // for Price. A name with any other prefix finds no field, and parts
                            // after the second are ignored.
                            var split = index.Split('.');

                            ORMField field = null;

                            if (split.Length > 1)
                            {

                                if (split[0] == "Items")
                                {
                                    var dBMetadataItem = ORMObject.GetDBMetadata(typeof(InvoiceItemForReport));
                                    field = dBMetadataItem.GetField(split[1]);
                                }
                                else if (split[0] == "Payments")
                                {
                                    var dBMetadataItem = ORMObject.GetDBMetadata(typeof(InvoicePaymentForReport));
                                    field = dBMetadataItem.GetField(split[1]);
                                }
                            }
                            else
                            {
                                field = dBMetadata.GetField(index);
                            }

                            if (field != default && field.FieldAttributes != default)
                            {
                                string displayformat = field.FieldAttributes.DisplayFormat;

                                if (!string.IsNullOrWhiteSpace(displayformat))
                                {
                                    if (displayformat.Contains("$"))
                                            displayformat = displayformat.Replace("$", Mask_CurrencySymbol);

                                    // Example: with DisplayFormat "0.00 $" and currency symbol
                                    // "€", "[Total]" becomes "[Total!0.00 €]". Replace changes
                                    // every copy of the expression at once, so later matches of
                                    // the same text find nothing left to replace.
                                    dataFeild.Text = dataFeild.Text.Replace(match.Groups[0].ToString(),
                                                                             $"[{index}!{displayformat}]");
                                }
                            }
                        }
                    }
                }
            }

            if (objectdatasource != null)
                objectdatasource.SetLanguage(culturename);
        }

        /// <summary>
        /// Parses the hex digits as an unsigned 16-bit value, so "41" gives 'A'. A "0x" prefix
        /// throws FormatException, and values above FFFF throw OverflowException.
        /// </summary>
        public static char HexToChar(string hex)
        {
            return (char)ushort.Parse(hex, System.Globalization.NumberStyles.HexNumber);
        }
    }
#pragma warning restore 1591
}
