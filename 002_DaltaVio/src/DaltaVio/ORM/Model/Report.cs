/*
 * Represents one row of the Reports table, holding its type, name and RTF header and footer, with
 * Visible kept out of the API.
 */
using DaltaVio.Model;
using System.Data;
using DaltaVio.ORM.Model;

namespace DaltaVio.ORM.Model
{
    [ClassAttributes(TableName = "Reports")]
    public class Report : ORMObject
    {
        public Report()
        {
            // Uses -1, as the other models do for a record not yet saved.
            Code = -1;
        }

        public Report(Dict row)
            : base(row)
        {
        }

        public Report(DataRow row)
            : base(row)
        {
        }

        public override void LoadChildren(bool ondemand)
        {
        }

        /// <summary>
        /// Auto-property, with no separate backing field as the other models use.
        /// </summary>
        [ModelAttributes(Field = "repo_code")]
        public override int Code { get; set; }

        [ModelAttributes(Field = "repo_visible", ApiProvider = APIProviderEnum.No, PreviewOrder = -1)]
        public override bool Visible { get; set; }

        [ModelAttributes(Field = "repo_type", ApiProvider = APIProviderEnum.Yes)]
        public ReportTypeEnum repo_type { get; protected set; }

        [ModelAttributes(Field = "repo_name", ApiProvider = APIProviderEnum.Yes)]
        public string repo_name { get; protected set; }

        /// <summary>
        /// Unlike the footer, the header setter is internal, so any code in the same assembly can
        /// replace it.
        /// </summary>
        [ModelAttributes(Field = "repo_rtf_header", ApiProvider = APIProviderEnum.Optional)]
        public string repo_rtf_header { get; internal set; }

        [ModelAttributes(Field = "repo_rtf_footer", ApiProvider = APIProviderEnum.Optional)]
        public string repo_rtf_footer { get; protected set; }
    }
}
