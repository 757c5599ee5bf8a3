// Stand-in for DevExpress (v24.2 API): DevExpress.Data (sort orders, summaries, unbound columns, selection events).
using System.ComponentModel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum CustomSummaryProcess { Start, Calculate, Finalize }
    public enum SummaryMode { AllRows, Selection, Mixed }

    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs() { }
        public CustomSummaryEventArgs(int rowHandle, bool isTotalSummary, bool isGroupSummary, int groupLevel, int groupRowHandle, object fieldValue, object item, CustomSummaryProcess process)
        { RowHandle = rowHandle; IsTotalSummary = isTotalSummary; IsGroupSummary = isGroupSummary; GroupLevel = groupLevel; GroupRowHandle = groupRowHandle; FieldValue = fieldValue; Item = item; SummaryProcess = process; }
        public int RowHandle { get; set; }
        public int GroupRowHandle { get; set; }
        public int GroupLevel { get; set; }
        public bool IsTotalSummary { get; set; }
        public bool IsGroupSummary { get; set; }
        public object FieldValue { get; set; }
        public object Item { get; set; }
        public object TotalValue { get; set; }
        public bool TotalValueReady { get; set; }
        public CustomSummaryProcess SummaryProcess { get; set; }
        public object Row { get; set; }
        public object GetValue(string fieldName) => DevExpress.XtraEditors.Repository.LookUpRows.Value(Row, fieldName);
        /// <summary>
        /// This always gives null here, whatever group row is asked for; in DevExpress it returns
        /// that group's computed summary value.
        /// </summary>
        public object GetGroupSummary(int groupRowHandle, object summaryItem) => null;
    }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
    public class CustomSummaryExistEventArgs : EventArgs { public bool Exists { get; set; } = true; public object Item { get; set; } public bool IsGroupSummary { get; set; } public bool IsTotalSummary { get; set; } }
    public delegate void CustomSummaryExistEventHandler(object sender, CustomSummaryExistEventArgs e);

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs() { }
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class UnboundColumnDataEventArgs : EventArgs
    {
        public bool IsGetData { get; set; }
        public bool IsSetData { get; set; }
        public object Value { get; set; }
        public int ListSourceRowIndex { get; set; }
        public object Row { get; set; }
    }

    /// <summary>A data source wrapper that hands on the list it was given.</summary>
    public class RealTimeSource : Component, IListSource
    {
        public object DataSource { get; set; }
        public bool UseWeakEventHandler { get; set; }
        public bool IgnoreItemEvents { get; set; }
        public string DisplayableProperties { get; set; }
        /// <summary>
        /// Suspend and Resume do nothing in this stub, while the DevExpress RealTimeSource stops
        /// passing data-source changes on to bound controls until it is resumed.
        /// </summary>
        public void Suspend() { }
        public void Resume() { }
        bool IListSource.ContainsListCollection => false;
        System.Collections.IList IListSource.GetList() => DataSource as System.Collections.IList ?? new List<object>();
    }
}

namespace DevExpress.Data.Helpers
{
    public static class QueryResultDefaultValues { }
}

namespace DevExpress.Data.Mask
{
    public class MaskManager { }
    public class DateTimeMaskManager : MaskManager { }
    public class NumericMaskManager : MaskManager { }
    public class RegExpMaskManager : MaskManager { }
}
