/*
 * Presents the Report records as the report designer's storage, with each report's Guid text as
 * its url. Every list, type and selection call goes to the single ORMReportStorageCore built in
 * the constructor. IsValidUrl, CanSetData, GetData and SetData all find their record through Find.
 * SetData writes the designed layout as XML bytes into Data and saves the record. GetUrls offers
 * only the reports of CurrentReportType.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraReports.Extensions;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// The report layouts of the database (Reports) as the report designer's storage: a layout's
    /// url is its Guid; reading gives its layout (Data), saving writes the designed layout back.
    /// It is also the application's report list (IReportStorage, over ORMReportStorageCore).
    /// </summary>
    public class ORMReportStorage : ReportStorageExtension, IReportStorage
    {
        readonly ORMReportStorageCore core;

        public ORMReportStorage(ReportTypeEnum reporttype, object value)
        {
            // The report type goes to the core twice, as argument and as CurrentReportType, so
            // GetUrls filters by that type from the first call.
            core = new ORMReportStorageCore(reporttype, value) { CurrentReportType = reporttype };
        }

        public Report[] Items => core.Items;

        public ReportTypeEnum CurrentReportType { get => core.CurrentReportType; set => core.CurrentReportType = value; }

        public Report GetSelectedReport(ReportTypeEnum reporttype) => core.GetSelectedReport(reporttype);

        public Report GetReport(ReportTypeEnum? reporttype, ReportPaperKindEnum? paperkind, bool? selected) => core.GetReport(reporttype, paperkind, selected);

        public void Reload(bool forcereload) => core.Reload(forcereload);

        /// <summary>
        /// The url is compared with Guid.ToString(), so a Guid written in another format or casing
        /// matches nothing; null Items also gives null.
        /// </summary>
        Report Find(string url) => Items?.FirstOrDefault(r => r.Guid.ToString() == url);

        public override bool IsValidUrl(string url) => Find(url) != null;

        public override bool CanSetData(string url) => Find(url) != null;

        public override byte[] GetData(string url) => Find(url)?.Data;

        public override void SetData(XtraReport report, string url)
        {
            var stored = Find(url);
            // An unknown url drops the layout without creating a record or reporting anything.
            if (stored == null) return;
            using (var ms = new MemoryStream())
            {
                report.SaveLayoutToXml(ms);
                // Data is replaced before SaveChanges, so the record in memory holds the new
                // layout even when the save fails.
                stored.Data = ms.ToArray();
            }
            var r = stored.SaveChanges();
            // A failed save is only shown in a dialog; the method returns normally either way.
            if (!r.Finished) Configuration.Out.ShowDialog(r.GetFirstError);
        }

        /// <summary>
        /// The key is the Guid text and the value the Name; ToDictionary would throw if two records
        /// shared a Guid.
        /// </summary>
        public override Dictionary<string, string> GetUrls()
            => (Items ?? new Report[0]).Where(r => r.Type == CurrentReportType).ToDictionary(r => r.Guid.ToString(), r => r.Name);
    }
}
