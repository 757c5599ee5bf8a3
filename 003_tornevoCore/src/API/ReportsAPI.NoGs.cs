/*
 * Validates, saves and deletes report records, and builds DevExpress XtraReport objects from
 * stored XML layouts. ReportsApi keeps names unique among visible reports of the same type. It
 * keeps a single selected report per type, both when saving and when the selected report is
 * deleted. LoadReport loads the layout, applies invoice margins and A5 orientation, then localized
 * captions and field display formats, and finally renders with the given data source. Template
 * saves an Invoice-derived object twice inside one transaction.
 */
using System;
using System.IO;
using System.Linq;
using tornevo.Core;
using tornevo.Core.ORM;
using alneria.Connectivity;
using tornevo.Core.ORM.Model;
using System.Web;
using System.Drawing.Printing;
using DevExpress.XtraReports.UI;
using System.Text.RegularExpressions;
using tornevo.Core.Sql;
using DevExpress.Utils;
using tornevo.Core.API.Reports;
using System.IO.Compression;
using ISqlCeScripting;
using SqlCeScripting;

namespace tornevo.Core.API
{
    class ReportsApi : APIClass
    {
        #region Check funcs
        /// <summary>
        /// Returns null when the name is valid, otherwise the first problem found; an empty name is
        /// reported before any database query runs.
        /// </summary>
        static ResultItem CheckName(Provider<Report> provider)
        {
            var result_item = CommonAPI.CheckNullOrEmptyString(provider.GetField("Name"));
            if (result_item != null) return result_item;

            // The query excludes this report's own guid, so saving a report under its unchanged
            // name does not count as a clash.
            tornevo.Core.Dict reporttable =
                       Configuration.conn.SelectLocalRecord("Reports",
                           "repo_visible = 1 and repo_type = @repo_type and repo_name = @repo_name and repo_guid <> @repo_quid",
                           new System.Data.Common.DbParameter[] { Configuration.conn.Db.DbParameter("@repo_type", (int)provider.Object.Type), Configuration.conn.Db.DbParameter("@repo_name", provider.Object.Name), Configuration.conn.Db.DbParameter("@repo_quid", provider.Object.Guid.ToString()) });
            // Any matching row means another visible report of the same type already uses the
            // name.
            if (reporttable != null && reporttable.Count > 0)
                return new ResultItem() { Field = "repo_name", Message = Resource1.Report_NameIsAlreadyUsed };

            return null;
        }
        #endregion

        #region Edit
        internal static Result ValidateEdit(Provider<Report> provider)
        {
            Result result = provider.Result;
            if (!result.Check(CheckName(provider))) return result;
            return result;
        }

        internal static Result Edit(Provider<Report> provider, Provider<ReportSettings> provider2, bool checkonly = false)
        {
            // Resets provider.Result first, because ValidateEdit builds on provider.Result and
            // items from an earlier call would otherwise carry over.
            provider.Result = new Result();
            Result result = ValidateEdit(provider);
            // With checkonly set, validation runs but nothing is written.
            if (!result.Finished || checkonly) return result;

            bool success = false;
            try
            {
                //insert - update
                
                long currentVersion = (alneria.Connectivity.ConnBase.CurrentVersion > 0 ? alneria.Connectivity.ConnBase.CurrentVersion : Configuration.conn.AskForCurrentVersion());
                using (ConnContext connContext = new ConnContext(currentVersion))
                {
                    connContext.BeginTransaction();

                    var code = provider.Object.Code;

                    // A newly selected report clears repo_selected on every other visible report
                    // of its type; e.g. Code 1005, Type 2 gives "repo_code <> 1005 and
                    // repo_visible = 1 and repo_type = 2 and repo_selected = 1". New reports with
                    // Code 0 omit the code exclusion.
                    if( provider.Object.Selected )
                    {
                        Configuration.conn.UpdateLocalRecords("Reports",
                            (provider.Object.Code > 0 ? "repo_code <> " + provider.Object.Code.ToString() + " and " : "") + "repo_visible = 1 and repo_type = " + (int)provider.Object.Type + " and repo_selected = 1", new System.Data.Common.DbParameter[] { Configuration.conn.Db.DbParameter("@repo_selected", false) }, true, null, false, null, null, true);
                    }

                    DataChange dataChange = provider.Object.SaveChanges(
                    false
                    , false
                    , null
                    );
                    if (code <= 0)
                    {
                        code = (int)dataChange.AffectedCode;
                    }

                    // Settings are optional and are saved in the same transaction as the report.
                    if (provider2 != null && provider2.Object != null)
                    {
                        provider2.Object.Save(
                          false
                          , false
                          , false
                          , null
                          );
                    }

                    // Commit runs only after every save has succeeded; an exception skips it, so
                    // success stays false and no "OK" is set.
                    connContext.Commit();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the static connection context is reset, and the exception is turned
                // into result items.
                tornevo.Core.Sql.ConnContext.ResetStatic();
                result.MergeItems(APIClass.HandleDBExceptions(ex, true));
            }

            if (success)
            {
                result.Success = "OK";
            }

            return result;
        }
        #endregion

        #region Delete
        internal static Result Delete(Provider<Report> provider, long? version, bool checkchildren = true)
        {
            // Codes below 1000 are internal records and are refused before any database work; e.g.
            // 999 is rejected and 1000 proceeds.
            if (provider.Object.Code < 1000)
            {
                Result r = new Result();
                r.AddError(Resource1.Common_CannotDeleteAnInternalRecord, null, null, null, null, null);
                return r;
            }
            Result result = new Result();

            // Selected and Type are captured before deleting, because the selection handling below
            // needs them after the record is gone.
            bool selected = provider.Object.Selected;
            var type = provider.Object.Type;

            result = Delete<Report>(provider.Object.Code, version, checkchildren);
            if (!result.Finished) return result;

             // if we're deleting the report being the currently selected one, mark another random one as the selected one
            if (selected)
            {
                // Takes whichever visible report of the same type the query returns first. Saving
                // it through Edit also runs name validation and clears any other selection of that
                // type.
                Report report = Configuration.conn.ORMObject<Report>("repo_visible = 1 and repo_type = " + (int)type);
                if (report != null)
                {
                    report.Selected = true;
                    Edit(new Provider<Report>(report, version), null);
                }
            }

            return result;

        }
        #endregion

        #region Helper static methods
        /// <summary>
        /// The first successful read is cached in Configuration.Margins, and later calls return the
        /// cache whatever filename they pass. All four keys must be present. Values are parsed as
        /// decimal and truncated, so "12.7" becomes 12.
        /// </summary>
        internal static Margins LoadMargins(string filename)
        {
            if (Configuration.Margins == null)
            {
                Result<tornevo.Core.Dict> res = CommonAPI.ReadJsonSettings(filename+".json");
                if (res.Finished && res.Object != null && res.Object.ContainsKey("MarginBottom") && res.Object.ContainsKey("MarginTop") && res.Object.ContainsKey("MarginLeft") && res.Object.ContainsKey("MarginRight"))
                {
                    // The order left, right, top, bottom matches the Margins constructor used by
                    // CreateDrawingMargins.
                    int[] dec = new System.Int32[]{
                        (int)decimal.Parse(res.Object["MarginLeft"].ToString()),//left
                        (int)decimal.Parse(res.Object["MarginRight"].ToString()),//right
                        (int)decimal.Parse(res.Object["MarginTop"].ToString()),//top
                        (int)decimal.Parse(res.Object["MarginBottom"].ToString()),//bottom
                    };
                    Configuration.Margins = dec;
                }
            }

            // Returns null when no settings were found, so callers keep the margins stored in the
            // layout.
            if (Configuration.Margins != null)
                return CreateDrawingMargins(Configuration.Margins);
            else
                return null;
        }

        /// <summary>
        /// returns a XtraReport object for a report
        /// </summary>
        internal static Result<XtraReport> LoadReport(ReportSettings report, CultureNamesEnum culturename, IObjectDataSourceForReport objectdatasource, ReportSettings report_header)
        {
            Result<XtraReport> result = new Result<XtraReport>();

            // Registers the data source assemblies as trusted before LoadLayoutFromXml, so
            // DevExpress layout deserialization accepts their types.
            DeserializationSettings.RegisterTrustedAssembly(typeof(InvoiceForReport).Assembly);
            DeserializationSettings.RegisterTrustedAssembly(typeof(HeaderDatasource).Assembly);

            XtraReport xtrareport = new XtraReport();
            // The layout is stored as XML bytes in report.Report.Data.
            using (MemoryStream ms = new MemoryStream(report.Report.Data))
            {
                xtrareport.LoadLayoutFromXml(ms);
            }

            //This before SetResources because SetResources uses localized parameters in RecordCountIf
            if (report.Report.Type == ReportTypeEnum.Invoice)
            {
                // The helper is created only for its effect on xtrareport; the instance itself is
                // not used afterwards.
                InvoiceReportHelper invoicereporthelper = new InvoiceReportHelper(xtrareport, report as InvoiceReportSettings, report_header as HeaderReportSettings);

                var settingsname = "dialog-invoice";
                var mymargins = LoadMargins(settingsname);
                if (mymargins != null) xtrareport.Margins = mymargins;

                // Runs after the margins are applied; it changes only paper kind and orientation.
                ChangeIfA5Rotated(xtrareport);

            }
            else if (report.Report.Type == ReportTypeEnum.Header)
                new HeaderReportHelper(xtrareport, report as HeaderReportSettings);

            SetResources(report.Report, xtrareport, culturename, objectdatasource, true);

            // The data source must be set before CreateDocument, which generates the pages from
            // it.
            xtrareport.DataSource = objectdatasource;
            xtrareport.CreateDocument();
            result.Object = xtrareport;
            return result;
        }
        private static void ChangeIfA5Rotated(XtraReport xtrareport)
        {
            // A5Rotated in portrait becomes A5 in landscape; a report already set to landscape is
            // left unchanged.
            if (xtrareport.PaperKind == PaperKind.A5Rotated && xtrareport.Landscape == false)
            {
                xtrareport.PaperKind = PaperKind.A5;
                xtrareport.Landscape = true;
            }
        }
        /// <summary>
        /// Expects at least four entries, in the order left, right, top, bottom.
        /// </summary>
        private static Margins CreateDrawingMargins(int[] margins)
        {
            return new Margins(margins[0], margins[1], margins[2], margins[3]);
        }


        /// <summary>
        /// Replaces the captions of page-info and field controls with culture resources looked up
        /// by control name. For invoices it also rewrites each [field] in a field control's text
        /// into [field!format], using the ORM display format. Display formats are applied only for
        /// invoices, since dbmetadata is set only for that type.
        /// </summary>
        internal static void SetResources(Report report, DevExpress.XtraReports.UI.XtraReport xtrareport, CultureNamesEnum culturename, IObjectDataSourceForReport objectdatasource = null, bool setdisplayformat = true)
        {
            DBMetadata dbmetadata = null;
            if (report.Type == ReportTypeEnum.Invoice)
            {
                dbmetadata = ORMObject.GetDBMetadata(typeof(InvoiceForReport));
            }

            var currencysymbol = tornevo.Core.Configuration.CurrencySymbol;

            var resources = report.GetResourcesForCulture(culturename.ToString());
            if (resources != null)
            {

                foreach (var xrpageinfo in xtrareport.AllControls<XRPageInfo>())
                {
                    var caption = resources.GetCaption(xrpageinfo.Name);
                    if (caption != null)
                        ((XRPageInfo)xrpageinfo).Format = caption;
                }

                foreach (var xrfield in xtrareport.AllControls<XRFieldEmbeddableControl>())
                {
                    var caption = resources.GetCaption(xrfield.Name);
                    if (caption != null)
                        ((XRFieldEmbeddableControl)xrfield).Text = caption;

                    if (dbmetadata != null && setdisplayformat)
                    {
                        // Each bracketed expression is one match; e.g. "Total: [Amount]" yields
                        // group 1 "Amount".
                        MatchCollection matches = Regex.Matches(((XRFieldEmbeddableControl)xrfield).Text, pattern);

                        foreach (var m in matches)
                        {
                            var match = m as Match;
                            if (match.Groups.Count > 1)
                            {
                                var fieldname = match.Groups[1].ToString();

                                // A name that already contains '!' already carries a format, so it
                                // is skipped rather than formatted a second time.
                                if (fieldname.Contains('!'))
                                {
                                    continue;
                                }

                                // "Items.X" and "Payments.X" are looked up in the item and payment
                                // metadata. Any other dotted prefix leaves ormfield null, and a
                                // plain name is looked up in the invoice metadata.
                                var splits = fieldname.Split('.');
                                ORMField ormfield = null;
                                if (splits.Length > 1)
                                {
                                    if (splits[0] == "Items")
                                    {
                                        DBMetadata itemsdb = ORMObject.GetDBMetadata(typeof(InvoiceItemForReport));
                                        ormfield = itemsdb.GetField(splits[1]);
                                    }
                                    else if(splits[0] == "Payments")
                                    {
                                        DBMetadata itemsdb = ORMObject.GetDBMetadata(typeof(InvoicePaymentForReport));
                                        ormfield = itemsdb.GetField(splits[1]);
                                    }
                                }
                                else
                                     ormfield = dbmetadata.GetField(fieldname);
                                if (ormfield != null && ormfield.FieldAttributes != null)
                                {
                                    var displayformat = ormfield.FieldAttributes.DisplayFormat;

                                    if (!string.IsNullOrWhiteSpace(displayformat))
                                    {
                                        // "$" in the format becomes the configured currency
                                        // symbol; e.g. "[Amount]" with format "0.00 $" and symbol
                                        // "€" becomes "[Amount!0.00 €]". Replace changes every
                                        // occurrence of that bracket text in the control.
                                        if (displayformat.Contains("$"))
                                            displayformat = displayformat.Replace("$", currencysymbol);
                                        ((XRFieldEmbeddableControl)xrfield).Text = ((XRFieldEmbeddableControl)xrfield).Text.Replace(match.Groups[0].ToString(), string.Format(@"[{0}!{1}]", fieldname, displayformat));
                                    }
                                }
                            }

                        }
                    }
                }
            }

            // The language is set on the data source even when no resources exist for the culture.
            if (objectdatasource != null)
                objectdatasource.SetLanguage(culturename);
        }

        /// <summary>
        /// The lazy quantifier makes "[A] and [B]" give two matches instead of one spanning both.
        /// </summary>
        const string pattern = @"\[(.*?)\]";
        #endregion

        #region String functions
        /// <summary>
        /// Parses the hex text as a 16-bit code unit, e.g. "41" gives 'A'. Text that is not hex, or
        /// is above FFFF, makes UInt16.Parse throw.
        /// </summary>
        public static char HexToChar(string hex)
        {
            return (char)UInt16.Parse(hex, System.Globalization.NumberStyles.HexNumber);
        }
        #endregion

    }

    class Template : APIClass
    {
        #region Edit
        /// <summary>
        /// Unlike ReportsApi.Edit, this does not reset provider.Result, so whatever items it
        /// already holds decide whether saving proceeds.
        /// </summary>
        internal static Result Edit<T>(Provider<T> provider, bool checkonly = false) where T : Invoice, new()
        {
            Result result = ValidateEdit(provider);
            if (!result.Finished || checkonly) return result;

            bool success = false;
            try
            {
                //insert - update
                long currentVersion = (alneria.Connectivity.ConnBase.CurrentVersion > 0 ? alneria.Connectivity.ConnBase.CurrentVersion : Configuration.conn.AskForCurrentVersion());
                using (ConnContext connContext = new ConnContext(currentVersion))
                {
                    connContext.BeginTransaction();

                    var code = provider.Object.Code;
                    DataChange dataChange = provider.Object.SaveChanges(
                    false
                    , false
                    , null
                    );
                    if (code <= 0)
                    {
                        code = (int)dataChange.AffectedCode;
                    }

                    // The second save passes true as its first argument and runs in the same
                    // transaction, so both saves commit together or not at all.
                    provider.Object.SaveChanges(
                      true
                      , false
                      , null
                      );

                    connContext.Commit();
                    success = true;
                }
            }
            catch (Exception ex)
            {
                tornevo.Core.Sql.ConnContext.ResetStatic();
                result.MergeItems(APIClass.HandleDBExceptions(ex, true));
            }

            if (success)
            {
                result.Success = "OK";
            }

            return result;
        }
        /// <summary>
        /// Performs no checks and returns provider.Result unchanged.
        /// </summary>
        internal static Result ValidateEdit<T>(Provider<T> provider) where T : Invoice, new()
        {
            Result result = provider.Result;
            return result;
        }
        #endregion
    }
}
