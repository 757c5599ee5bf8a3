using System.Collections.Generic;

using static tornevo.Core.PersistentData.ObjectLists;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.UI;

namespace tornevo.Core.ORM.Model
{
    /// <summary>
    /// a list of CustomerForHeaderReport to use as a datasource for a report
    /// </summary>
    [HighlightedClass]
    public class HeaderDatasource : List<CustomerForHeaderReport>, IObjectDataSourceForReport
    {
        /// <summary>
        /// custom constructor. Highlight the constructor to work even if not used on report
        /// </summary>
        [HighlightedMember]
        public HeaderDatasource() : base() { }
        /// <summary>
        /// Adds the given owners in order; calling it with no arguments gives an empty source.
        /// </summary>
        public HeaderDatasource(params CustomerForHeaderReport[] owner_for_report) : this()
        {
            this.AddRange(owner_for_report);
        }

        public ReportPaperKindEnum PaperKind { get; set; }

        public void SetLanguage(CultureNamesEnum lang)
        {
            // Sets the same language on every item currently in the list; items added later keep
            // their own language.
            this.ForEach(p => p.Language = lang);
        }


    }
}
