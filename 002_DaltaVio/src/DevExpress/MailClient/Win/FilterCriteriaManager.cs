namespace DevExpress.MailClient.Win {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using DaltaVio.DX.Controls;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraBars;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using tornevo.Core;

    /// <summary>
    /// The filter of a list built from its parts: check buttons of the ribbon (each adds its
    /// condition while pressed) and a date range on a date column. The parts are joined with AND
    /// into the view's filter, unless DontApplyFiltersOnView (the caller filters itself).
    /// </summary>
    public class FilterCriteriaManager {
        readonly GridView view;
        readonly List<(BarItem item, GridColumn column, string criteria)> baritems = new List<(BarItem, GridColumn, string)>();
        ucDateRange daterange;
        GridColumn datecolumn;
        CriteriaOperator dateextra;

        public FilterCriteriaManager(GridView view) {
            this.view = view;
        }

        public bool DontApplyFiltersOnView { get; set; }

        /// <summary>The joined condition of the parts now active (null when none is).</summary>
        public CriteriaOperator Criteria {
            get {
                var parts = new List<CriteriaOperator>();
                foreach (var (item, column, criteria) in baritems)
                    if (item is BarButtonItem b && b.Down)
                        parts.Add(CriteriaOperator.Parse(criteria));
                if (daterange != null && datecolumn != null) {
                    if (daterange.Start is DateTime start)
                        parts.Add(new BinaryOperator(datecolumn.FieldName, start, BinaryOperatorType.GreaterOrEqual));
                    if (daterange.End is DateTime end)
                        parts.Add(new BinaryOperator(datecolumn.FieldName, end, BinaryOperatorType.LessOrEqual));
                    if (!ReferenceEquals(dateextra, null))
                        parts.Add(dateextra);
                }
                return parts.Count == 0 ? null : GroupOperator.And(parts);
            }
        }

        /// <summary>A check button whose condition (on the column) holds while it is pressed.</summary>
        public void AddBarItem(BarItem item, GridColumn column, string criteria) {
            if (item == null) return;
            baritems.Add((item, column, criteria));
            item.ItemClick += (o, e) => ApplyFilter();
        }

        /// <summary>The date range limits the date column (extra: a further condition with it).</summary>
        public void AdducDateRange(ucDateRange range, GridColumn column, CriteriaOperator extra) {
            daterange = range;
            datecolumn = column;
            dateextra = extra;
            if (range != null) range.DatesChanged += (o, e) => ApplyFilter();
        }

        /// <summary>The button that releases every check button and clears the filter of the view.</summary>
        public void AddClearFilterButton(BarItem item) {
            if (item == null) return;
            item.ItemClick += (o, e) => {
                foreach (var (bar, column, criteria) in baritems)
                    if (bar is BarButtonItem b) b.Down = false;
                view.ActiveFilter.Clear();
                ApplyFilter();
            };
        }

        /// <summary>Sets a date range (null ends are open) as the date filter menu picks it.</summary>
        public void SetDates(DateTime? start, DateTime? end) {
            if (daterange == null) return;
            daterange.Start = start;
            daterange.End = end;
            daterange.SyncBarItems();
            ApplyFilter();
        }

        public void ApplyFilter() {
            if (DontApplyFiltersOnView) return;
            view.ActiveFilterCriteria = Criteria;
        }
    }

    /// <summary>
    /// The periods of the ribbon's date filter button: they set the date range of the list.
    /// </summary>
    public class DateFilterMenu : PopupMenu {
        public DateFilterMenu(BarManager manager, GridView view, FilterCriteriaManager filter, ucDateRange daterange) : base(manager) {
            var now = Configuration.Now.Date;
            void Add(string caption, DateTime? start, DateTime? end) {
                var item = new BarButtonItem(manager, caption);
                item.ItemClick += (o, e) => filter?.SetDates(start, end);
                AddItem(item);
            }
            Add(DaltaVio.Resource1.DateRangeNow, now, now.AddDays(1).AddSeconds(-1));
            Add(DaltaVio.Resource1.This_Month, new DateTime(now.Year, now.Month, 1), new DateTime(now.Year, now.Month, 1).AddMonths(1).AddSeconds(-1));
            Add(DaltaVio.Resource1.This_Year, new DateTime(now.Year, 1, 1), new DateTime(now.Year + 1, 1, 1).AddSeconds(-1));
            Add(DaltaVio.Resource1.DateRangeAlways, null, null);
        }
    }

    /// <summary>
    /// The priority button's menu: sets the priority column of the selected rows (when the list
    /// has one).
    /// </summary>
    public class PriorityMenu : PopupMenu {
        public PriorityMenu(BarManager manager, GridView view, Image low, Image high) : base(manager) {
            void Add(string caption, Image image, int priority) {
                var item = new BarButtonItem(manager, caption);
                item.ImageOptions.Image = image;
                item.ItemClick += (o, e) => {
                    var column = view.Columns.ColumnByFieldName("Priority");
                    if (column == null) return;
                    foreach (var row in view.GetSelectedRows())
                        view.SetRowCellValue(row, column, priority);
                };
                AddItem(item);
            }
            Add("Low", low, 0);
            Add("High", high, 2);
        }
    }

    /// <summary>
    /// The ribbon's search tools page goes with the list's find panel: shown with it, hidden
    /// (and the panel closed) by "CloseSearch".
    /// </summary>
    public class FindControlManager {
        readonly DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        readonly DevExpress.XtraGrid.Controls.FindControl findControl;

        public FindControlManager(DevExpress.XtraBars.Ribbon.RibbonControl ribbon, DevExpress.XtraGrid.Controls.FindControl findControl) {
            this.ribbon = ribbon;
            this.findControl = findControl;
        }

        DevExpress.XtraBars.Ribbon.RibbonPage SearchPage =>
            ribbon?.Pages.Cast<DevExpress.XtraBars.Ribbon.RibbonPage>().FirstOrDefault(p => p.Name == "rpSearchTools" || p.Text == "Search Tools");

        public void ShowSearchToolsRibbonPage() {
            findControl.Visible = true;
            if (SearchPage is DevExpress.XtraBars.Ribbon.RibbonPage page) page.Visible = true;
        }

        public void CloseSearchToolsRibbonPage() {
            findControl.Visible = false;
            if (SearchPage is DevExpress.XtraBars.Ribbon.RibbonPage page) page.Visible = false;
        }
    }

    /// <summary>
    /// Keeps the column layout a list starts with, so "ResetColumns" can bring it back.
    /// </summary>
    public class FilterColumnManager {
        readonly Dictionary<GridView, List<(GridColumn column, bool visible, int index, int width)>> defaults = new Dictionary<GridView, List<(GridColumn, bool, int, int)>>();
        GridView current;

        public void InitGridView(GridView view) {
            current = view;
            if (!defaults.ContainsKey(view))
                defaults[view] = view.Columns.Cast<GridColumn>().Select(c => (c, c.Visible, c.VisibleIndex, c.Width)).ToList();
        }

        public void SetDefault() {
            if (current == null || !defaults.TryGetValue(current, out var layout)) return;
            current.BeginUpdate();
            foreach (var (column, visible, index, width) in layout) {
                column.Visible = visible;
                column.VisibleIndex = index;
                column.Width = width;
            }
            current.EndUpdate();
        }
    }
}
