/*
 * Defines an in-place editable grid of voucher type series, with UserConfirm set to Always. It
 * shows every series, or only those of one voucher type when a type is passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using tornevo.Core.ORM;
using tornevo.Core.ORM.Model;
using tornevo.Core.PersistentData;
using VoucherTypeSeries = tornevo.Core.ORM.Model.VoucherTypeSeries;

namespace tornevo.Core.ORM.ListViews {
    public class VoucherTypeSeriesView : ListView {
        /// <summary>
        /// When null there is no restriction, and GetData returns every series.
        /// </summary>
        private VoucherType VoucherType { get; set; }

        public VoucherTypeSeriesView(VoucherType vouchertype = null) :base(){

            this.VoucherType = vouchertype;

            this.Name = "VoucherTypeSeries";

            this.UseFullNameForColumnCaptions = true;
            this.DataEntity = DataEntityEnum.Non_Report;
            this.DefaultGridType = GridTypeEnum.Grid;
            this.GridEnabled = true;
            this.PivotEnabled = false;
            this.IsGlobal = true;

            // VoucherTypeName is shown but has no entry in Fields, so, unlike the other five
            // columns, it is not marked Editable.
            this.Columns = new string[] {
                nameof(VoucherTypeSeries.VoucherTypeName),
                nameof(VoucherTypeSeries.Name),
                nameof(VoucherTypeSeries.StartNumber),
                nameof(VoucherTypeSeries.StartNumberCancel),
                nameof(VoucherTypeSeries.StartNumberCredit),
                nameof(VoucherTypeSeries.IsDefault)
            };
            // Both flags are false, so the grid can be filtered and sorted.
            this.DisableGridFiltering = this.DisableGridSorting = false;
            this.Fields = new System.Collections.Generic.Dictionary<System.String, FieldView>() {
                {nameof(VoucherTypeSeries.Name), new FieldView(){Editable = true}},
                {nameof(VoucherTypeSeries.StartNumber), new FieldView(){Editable = true}},
                {nameof(VoucherTypeSeries.StartNumberCancel), new FieldView(){Editable = true}},
                {nameof(VoucherTypeSeries.StartNumberCredit), new FieldView(){Editable = true}},
                {nameof(VoucherTypeSeries.IsDefault), new FieldView(){Editable = true}}
            };
            this.DefaultProperties = new System.Tuple<string, bool>[] {
            };
            this.HideTotalsRibbonGroups = true;

            this.UserConfirm = UserConfirmEnum.Always;

            this.ShowGroupedColumns = false;
            this.HideGroupPanel = true;
            this.HideColumnHeaders = false;
            this.DisableCellHightlight = false;
            this.EditabilityState = EditabilityState.EditableInplace;
        }

        public override object CreateBindingList(System.Collections.Generic.IEnumerable<ITimeValue> data) {
            // Every item must be a VoucherTypeSeries, or Cast throws InvalidCastException while
            // the list is built.
            BindingList<VoucherTypeSeries> voucherTypeSeries = new BindingList<VoucherTypeSeries>(data.Cast<VoucherTypeSeries>().ToList<VoucherTypeSeries>());
            return voucherTypeSeries;
        }

        public override object GetData(DateTime? from, DateTime? to, ActivityEnum? activity) {

            // The date range and activity are ignored. With a voucher type set, only series whose
            // VoucherTypeCode equals its Code pass. Where is deferred, so VoucherType is read when
            // the result is enumerated.
            return PersistentData.ObjectLists.VoucherTypeSeries.Where(x => VoucherType != null ? x.VoucherTypeCode == this.VoucherType.Code : true);
        }
    }
}
