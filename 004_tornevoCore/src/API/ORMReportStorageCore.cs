/*
 * Keeps an array of Report rows read through the configured connection and answers lookups by
 * type, paper kind and selected flag.
 */
using tornevo.Core.ORM.Model;
using System;
using System.Linq;


namespace tornevo.Core.API
{
    class ORMReportStorageCore : IReportStorage
    {
        private ReportTypeEnum invoice;
        private object value;
        ORM.Model.Report[] items;

        /// <summary>
        /// Loads the list on construction. A non-empty list is kept until Reload(true) is called.
        /// </summary>
        public ORMReportStorageCore()
        {
            Reload(forcereload: false);
        }

        public ORMReportStorageCore(ReportTypeEnum invoice, object value) : this()
        {
            this.invoice = invoice;
            this.value = value;
        }

        public Report[] Items { get { return items; } }

        public ReportTypeEnum CurrentReportType { get; set; }
    

        public Report GetReport(ReportTypeEnum? reporttype, ReportPaperKindEnum? paperkind, bool? selected)
        {


            // A null filter matches any value and the first match wins. The lookup reads the items
            // of the shared ReportsApi.reportStorage, not this instance's own array.
            return ReportsApi.reportStorage.Items.FirstOrDefault(p => (reporttype == null || reporttype == p.Type) && (paperkind == null || paperkind == p.PaperKind) && (selected == null || selected == p.Selected));

        }

        public Report GetSelectedReport(ReportTypeEnum reporttype)
        {
            return GetReport(reporttype, null, true);
        }

        public void Reload(bool forcereload)
        {
            // Queries the database only when the array is null or empty, or when a reload is
            // forced.
            if ((items == null || items.Length == 0) | forcereload)
                items = Configuration.conn.ORMListObject<Report>().ToArray();
        }


    }
}
