/*
 * Builds DevExpress invoice reports and exports them as PDF or tab-separated text into the
 * application's temp directory. Export turns each invoice provider into a report through
 * PrepareReport. PrepareReport wraps the invoice in an InvoiceDatasource, fills in missing header
 * and invoice settings from the user's defaults and loads the report through ReportsApi. Pages of
 * later invoices are appended to the first report, so one file holds them all.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using tornevo.Core.API.Reports;
using tornevo.Core.ORM.Model;
using static tornevo.Core.ORM.Model.CustomField;

namespace tornevo.Core.API
{
	public class InvoicesExport : APIClass
	{
		/// <summary>
		/// Base file name used when no filename is passed, so the default output is view.pdf or
		/// view.txt.
		/// </summary>
		internal static string exportfilenameprefix = "view";

		[ModelAttributes(ApiProvider = APIProviderEnum.MEGA)]
		internal static Result Get(Provider<Invoice> provider)
		{
			// Loads the invoice's owner using the configured customer code before the generic Get
			// runs.
			provider.Object.LoadOwner(Configuration.opt_cust_code, false, false);
			return Get<Invoice>(provider);
		}
		internal static Result<DevExpress.XtraReports.UI.XtraReport> PrepareReport(InvoiceDatasource report_datasource, ReportSettings report = null, CultureNamesEnum culturename = CultureNamesEnum.Undefined, ReportSettings report_header = null, ChangeReportSettingsEnum changesettings = ChangeReportSettingsEnum.DontChange)
		{
			// Created on first use and kept in shared configuration, so later calls reuse the same
			// storage.
			if (_Configuration.reportStorage == null)
			{
				_Configuration.reportStorage = new API.Reports.ORMReportStorage(ReportTypeEnum.Invoice, null);
			}


			if (report_header == null)
			{
				report_header = HeaderReportSettings.GetUsersDefault(false);
				report_header.Report = _Configuration.reportStorage.GetSelectedReport(ReportTypeEnum.Header);
			}

			ReportPaperKindEnum? papr = null;

			// A required paper kind is only looked up when settings may be changed, so DontChange
			// leaves papr null.
			if (changesettings == ChangeReportSettingsEnum.ChangeWithoutWarning || changesettings == ChangeReportSettingsEnum.ChangeWithWarning)
				papr = GetRequiredPaperKind(report_datasource);



			// The given settings are replaced by the user's default invoice settings when none are
			// given or a paper kind is required. A different report is fetched only when the
			// selected report's paper kind differs.
			if (report == null || papr != null)
			{
				report = InvoiceReportSettings.GetUsersDefault(false);
				Report reportnew = _Configuration.reportStorage.GetSelectedReport(ReportTypeEnum.Invoice);

				if (papr != null && reportnew.PaperKind != papr)
				{
					reportnew = _Configuration.reportStorage.GetReport(ReportTypeEnum.Invoice, papr, !papr.HasValue);
					if (changesettings == ChangeReportSettingsEnum.ChangeWithWarning)
					{
						// When the app is not in its loaded state, it is restored to show the
						// warning and switched back to loading afterwards.
						bool notloaded = !Configuration.Out.Loaded;

						if (notloaded)
							Configuration.Out.RestoreApp();

						Configuration.Out.ShowWarning(String.Format(Resource1.InvoiceExport_SpecificPaperKindRequired, papr.ToString()));

						if (notloaded)
							Configuration.Out.LoadingApp();
					}
				}

				report.Report = reportnew;
			}
			Result<DevExpress.XtraReports.UI.XtraReport> result = ReportsApi.LoadReport(report, culturename, report_datasource, report_header);

			return result;
		}
		private static ReportPaperKindEnum? GetRequiredPaperKind(InvoiceDatasource invoices)
		{
			if (invoices==null)
				return null;
			else
				return null;
		}

		internal static Result<DevExpress.XtraReports.UI.XtraReport> PrepareReport(Invoice invoice, ReportSettings report = null, ReportSettings report_header = null, ReportSettings report_footer = null, CultureNamesEnum culturename = CultureNamesEnum.Undefined, ChangeReportSettingsEnum changesettings = ChangeReportSettingsEnum.ChangeWithoutWarning)
		{
			InvoiceDatasource rep_inv = new InvoiceDatasource(invoice);

			Result<DevExpress.XtraReports.UI.XtraReport> result = PrepareReport(rep_inv, report, culturename, report_header, changesettings);

			return result;
		}

		/// <summary>
		/// PDF export is always requested here. The tuple's exportpdf value is passed as the
		/// exporttxt argument, so it decides whether a text file is written as well.
		/// </summary>
		public static Result<object> Invoices_Export((Provider<Invoice> provider, bool showwarnings, bool exportpdf, CultureNamesEnum culturename, string filename) args)
		{

			Result<object> result = new Result<object>();

			var result0 = Export(args.provider, args.showwarnings, null, null, null, args.culturename, true, args.exportpdf, args.filename);

			result.MergeItems(result0);

			result.Object = result0.Object;

			return result;
		}


		[ModelAttributes(ApiProvider = APIProviderEnum.MEGA)]
		internal static Result<DevExpress.XtraReports.UI.XtraReport> Export(Provider<Invoice> provider, bool showwarnings, ReportSettings report = null, ReportSettings report_header = null, ReportSettings report_footer = null, CultureNamesEnum culturename = CultureNamesEnum.Undefined, bool exportpdf = true, bool exporttxt = false, string filename = null)
		{
			return Export(new Provider<Invoice>[] { provider }, showwarnings, report, report_header, report_footer, culturename, exportpdf, exporttxt, filename);
		}

		[ModelAttributes(ApiProvider = APIProviderEnum.MEGA)]
		internal static Result<DevExpress.XtraReports.UI.XtraReport> Export(Provider<Invoice>[] providers, bool showwarnings, ReportSettings report = null, ReportSettings report_header = null, ReportSettings report_footer = null, CultureNamesEnum culturename = CultureNamesEnum.Undefined, bool exportpdf = true, bool exporttxt = false, string filename = null)
		{

			ChangeReportSettingsEnum sttngs = showwarnings ? ChangeReportSettingsEnum.ChangeWithWarning : ChangeReportSettingsEnum.ChangeWithoutWarning;

			// The first provider's report holds all the pages, so the array needs at least one
			// element; an empty array throws.
			Result<DevExpress.XtraReports.UI.XtraReport> result = PrepareReport(providers[0].Object, report, report_header, report_footer, culturename, sttngs);

			// With text export only the first invoice is included, because pages are appended only
			// when exporttxt is false.
			if (!exporttxt)
				for (int i = 1; i < providers.Length; i++)
				{
					var result1 = PrepareReport(providers[i].Object, report, report_header, report_footer, culturename, sttngs);

					result.MergeItems(result1);
					foreach (Page page in result1.Object.Pages)
					{
						// Each appended page gets its own report's watermark, so it keeps that
						// watermark inside the first report.
						page.AssignWatermark((PageWatermark)result1.Object.Watermark);
					}
					result.Object.Pages.AddRange(result1.Object.Pages);
					result.Object.PrintingSystem.ContinuousPageNumbering = false;
				}

			// Any failure, including items merged from appended reports, returns before any file
			// is written.
			if (!result.Finished)
				return result;

			if (exportpdf)
			{
				result.Object.ExportToPdf(Path.Combine(Configuration.app_temp_dir, (filename ?? exportfilenameprefix) + ".pdf"));
			}

			if (exporttxt)
			{
				// Written as tab-separated text in the system's default encoding.
				result.Object.ExportToText(Path.Combine(Configuration.app_temp_dir, (filename ?? exportfilenameprefix) + ".txt"), new TextExportOptions("\t", System.Text.Encoding.Default));
			}



			return result;
		}


	}
}
