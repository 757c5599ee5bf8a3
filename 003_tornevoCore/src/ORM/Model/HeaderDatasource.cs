/*
 * Holds customer records in a list used as a report data source, adding a paper kind setting and a
 * call that sets the language of every held record.
 */
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Resources;


namespace tornevo.Core.ORM.Model
{
    [HighlightedClass]
    public class HeaderDatasource : List<CustomerForHeaderReport>, IObjectDataSourceForReport
    {
        [HighlightedMember]
        public HeaderDatasource()
        {
        }

        public HeaderDatasource(params CustomerForHeaderReport[] owner_for_report)
            :
            this()
        {
            this.AddRange(owner_for_report);
        }

        public ReportPaperKindEnum PaperKind { get; set; }
        public void SetLanguage(CultureNamesEnum lang)
        {
            // Only records already in the list are changed; records added later keep their own
            // language.
            this.ForEach(p => p.Language = lang);
        }
    }
}
