/*
 * Read-only grid of voucher types, grouped and ordered by category. Init wires row selection, then
 * loads the data and then sets which groups start expanded. Sorting puts the higher
 * CommonCategoryOrder first, then the lower vtyp_order. Groups whose order is below 100 start
 * collapsed. Tooltips show why the list view refuses a row, and MaxRecords caps the rows returned.
 */
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using tornevo.Core;
using static tornevo.Core.Configuration;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DaltaVio.DX.Modules.Reports;

namespace DaltaVio.DX.Modules
{
    public class VoucherTypes_UI: CollectionView_UI<VoucherType>, IListView_UITooltips
    {
        public VoucherTypes_UI() : base() { }

        internal override void SetupPostTableGrid_Custom(ListPresenter<VoucherType> lp)
        {
            GridView.OptionsFind.FindNullPrompt = Resource1.PleaseTypeVoucherType;
            GridView.OptionsBehavior.AutoExpandAllGroups = false;
            GridView.OptionsSelection.EnableAppearanceFocusedRow = true;
            // In DevExpress group formats, {1} is the group value and {2} is the summary text.
            GridView.GroupFormat = "<p align=center><b><size=+2>{1}</size></b>   <size=-1><color=@DisabledText>[{2}]</color></size></p>";
        }

        internal override void DeleteRecord()
        {
        }
        /// <summary>
        /// Resets the cached voucher types so other screens pick up the saved record.
        /// </summary>
        protected override void SaveRecordChanges(VoucherType record)
        {
            base.SaveRecordChanges(record);
            ObjectLists.ResetVoucherTypes();
        }

        /// <summary>
        /// Example: categories 200 and 100 give -1, so the 200 row comes first. With equal
        /// categories, vtyp_order 1 comes before 2. Handled is set in every case, so the grid never
        /// falls back to its own compare once the base leaves the pair unhandled.
        /// </summary>
        protected override void View_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            base.View_CustomColumnSort(sender, e);
            if (e.Handled) return;
            var a = e.RowObject1 as VoucherType;
            var b = e.RowObject2 as VoucherType;
            if (a.CommonCategoryOrder > b.CommonCategoryOrder) e.Result = -1;
            else if (b.CommonCategoryOrder > a.CommonCategoryOrder) e.Result = 1;
            else if (a.vtyp_order < b.vtyp_order) e.Result = -1;
            else if (b.vtyp_order < a.vtyp_order) e.Result = 1;
            e.Handled = true;
        }

        /// <summary>
        /// Left empty so this view applies no editable or disabled cell colouring.
        /// </summary>
        protected override void SetEditableCellColors(AppearanceObject appearance)
        {
        }

        protected override void SetDisabledCellColors(AppearanceObject appearance)
        {
        }

        public override void Reload(bool preservestate = false)
        {
            Out.LoadingApp();
            base.Reload(preservestate);
        }
        internal void Init(int max_records)
        {
            var lv = new VoucherTypesView();
            RowSelected += VoucherTypes_UI_RowSelected;
            // Passing no metadata here means the base Init defaults apply.
            base.Init(lv, ActivityEnum.Read, max_records);

            // Groups exist only after the data is loaded, so SetGroupStates must follow Reload.
            Reload();
            SetGroupStates();
        }

        private void VoucherTypes_UI_RowSelected(VoucherType e, bool? isDoubleClick = null)
        {
        }

        protected override void SetGroupStates()
        {
            if (GridView.GroupedColumns.Count == 0) return;
            // Group rows have negative handles starting at -1. The loop stops at the first handle
            // that is invalid or yields no VoucherType. Example: a group with order 50 collapses
            // and one with 150 expands.
            for (int i = -1; i > int.MinValue; i--)
            {
                if (!GridView.IsValidRowHandle(i)) return;
                int? group = (GridView.GetRow(i) as VoucherType)?.CommonCategoryOrder;
                if (!group.HasValue) return;
                if (group < 100) GridView.CollapseGroupRow(i);
                else GridView.ExpandGroupRow(i);
            }
        }

        internal override IEnumerable<ITimeValue> GetData(DateTime? from, DateTime? to, DataEntityEnum? datatype = null)
        {
        
            // A MaxRecords of 0 or less means no cap; otherwise only the first MaxRecords items
            // are kept.
            var list = Listview.GetData(from, to, null);
            if (MaxRecords > 0)
                list = list.Take(MaxRecords);
            return list;
        }

        public bool GetToolTip(GridView view, int rowHandle, GridColumn column, DevExpress.Utils.ToolTipControlInfo info)
        {
            // Only data rows get a tooltip. It is the first error that AllowEnabledRowSelection
            // returns for the row, and false means no tooltip.
            if (view.IsDataRow(rowHandle))
            {
                VoucherType row = GetCurrentRecord(rowHandle);

                var res = Listview.AllowEnabledRowSelection(row);
                if (!res.Finished)
                {
                    info.Text = res.GetFirstError.Message;
                    return true;
                }
            }
            return false;
        }
    }
}
