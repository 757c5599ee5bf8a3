/*
 * A report of ERP task entries read from JSON files in the application data directory, shown in
 * both grid and pivot views. GetData loads every file matching atlantis-tasks*.json and keeps the
 * rows whose FTRDATE text falls within the requested day range. CreateDataObject wraps each row
 * dictionary in an ERPTasks through the JsonMapper built in the constructor, and CreateBindingList
 * hands those objects to the grid as a list. The constructor fixes the column set, sums Hours in
 * group footers, and turns on both views.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using tornevo.Core;
using tornevo.Core.ORM;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using Model = tornevo.Core.ORM.Model;

namespace DaltaVio.DX.Modules.Reports
{
    internal class UserTasksReport : ListView_UI<Model.Usertask>
    {
        public override void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
            base.Init(metadata, gc, pc);
            // Keeps the metadata for this report, then prepares its bar items after the base
            // setup.
            this.metadata = metadata;
            metadata.PrepareBarItems();
        }

        public override ITimeValue CreateDataObject(DataRow d, Dict[] custom, Dict dict)
        {
            // Only the row dictionary is used; the DataRow and custom arguments are ignored.
            return new Model.ERPTasks(dict, ormmapper);
        }

        public override object CreateBindingList(IEnumerable<ITimeValue> data)
        {
            return data.Cast<Model.ERPTasks>().ToList();
        }

        protected virtual bool CreateReport()
        {
            return true;
        }

        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity)
        {
            // A missing bound widens to the extreme value, so an open-ended range keeps all rows
            // on that side.
            from ??= DateTime.MinValue;
            to ??= DateTime.MaxValue;

            // The filter compares strings, not dates, so it follows date order only when FTRDATE
            // uses the same "yyyy-MM-dd HH:mm:ss" layout. The start bound is padded with 00:00:00
            // and the end bound with 23:59:59, so both end days are included whole.
            var data = JsonMapper.JSONToArrDict(Path.Combine(Configuration.app_data_dir, "atlantis-tasks*.json")).Where(x => (x["FTRDATE"].ToString().CompareTo(from.Value.ToString("yyyy-MM-dd 00:00:00")) >= 0 && (x["FTRDATE"].ToString().CompareTo(to.Value.ToString("yyyy-MM-dd 23:59:59")) <= 0)));
            return data.ToArray();
        }

        internal UserTasksReport()
        {
            ormmapper = new JsonMapper();
            DefaultGridType = GridTypeEnum.ListView;
            DataEntity = DataEntityEnum.UserTasks;
            GridEnabled = true;
            PivotEnabled = true;
            Name = nameof(UserTasksReport);
            IsGlobal = true;
            Columns = [ nameof(Model.ERPTasks.FlatOrder),
                                           	 nameof(Model.ERPTasks.Customer),
                                             nameof(Model.ERPTasks.Category),
                                             nameof(Model.ERPTasks.Justification),
                                           	 nameof(Model.ERPTasks.Description1),
                                             nameof(Model.ERPTasks.Description2),
                                           	 nameof(Model.ERPTasks.Associate),
                                             nameof(Model.ERPTasks.DateTime),
                                           	 nameof(Model.ERPTasks.Hours),
                                             nameof(Model.ERPTasks.IssueNumber),
                                             nameof(Model.ERPTasks.Version),
                                           	 nameof(Model.ERPTasks.Communicate)];
            // Grid filtering and sorting both stay enabled.
            DisableGridFiltering = DisableGridSorting = false;
            Fields = new Dictionary<string, FieldView>
                    {
                        { nameof(Model.ERPTasks.Hours), new FieldView { GroupFooter = (SummaryItemType.Sum, string.Empty) } }
                    };
            // There are no default properties and no extra ribbon groups, and the totals ribbon
            // group is hidden.
            DefaultProperties = [];
            RibbonGroups = [];
            HideTotalsRibbonGroups = true;
            UserConfirm = UserConfirmEnum.Yes;
            ShowGroupedColumns = true;
        }

        private JsonMapper ormmapper;
        private MetaData metadata { get; set; }
    }
}
