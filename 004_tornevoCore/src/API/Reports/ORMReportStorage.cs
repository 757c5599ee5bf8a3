using DevExpress.XtraReports.Extensions;
using DevExpress.XtraReports.UI;
using tornevo.Core.ORM.Model;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace tornevo.Core.API.Reports
{
    /// <summary>
    /// The report layouts of the Reports table, both as the report list of ReportsApi and as the
    /// storage the report designer opens and saves layouts in. A layout's url is its report code.
    /// </summary>
    public class ORMReportStorage : ReportStorageExtension, IReportStorage
    {
        private readonly ORMReportStorageCore storage;

        public ORMReportStorage(ReportTypeEnum reporttype, object value)
        {
            storage = new ORMReportStorageCore(reporttype, value);
            CurrentReportType = reporttype;
        }

        public Report[] Items => storage.Items;

        public ReportTypeEnum CurrentReportType { get => storage.CurrentReportType; set => storage.CurrentReportType = value; }

        public Report GetSelectedReport(ReportTypeEnum reporttype) => storage.GetSelectedReport(reporttype);

        public Report GetReport(ReportTypeEnum? reporttype, ReportPaperKindEnum? paperkind, bool? selected) => storage.GetReport(reporttype, paperkind, selected);

        public void Reload(bool forcereload) => storage.Reload(forcereload);

        private Report GetByUrl(string url) => int.TryParse(url, out int code) ? Items?.FirstOrDefault(p => p.Code == code) : null;

        public override bool IsValidUrl(string url) => GetByUrl(url) != null;

        public override bool CanSetData(string url) => GetByUrl(url) != null;

        public override byte[] GetData(string url) => GetByUrl(url)?.Data;

        /// <summary>
        /// Saves the designed layout into its report record and reads the list again.
        /// </summary>
        public override void SetData(XtraReport report, string url)
        {
            var record = GetByUrl(url);
            if (record == null)
                return;

            using (var stream = new MemoryStream())
            {
                report.SaveLayoutToXml(stream);
                record.Data = stream.ToArray();
            }
            record.SaveChanges();
            Reload(true);
        }

        public override Dictionary<string, string> GetUrls() =>
            (Items ?? new Report[0]).Where(p => p.Visible && p.Type == CurrentReportType).ToDictionary(p => p.Code.ToString(), p => p.GetDescription());
    }
}
