/*
 * Passes a voucher type through to VoucherTypeSeriesView and makes it usable where an IListView_UI
 * is expected. AllowEvent answers true for every event type.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using tornevo.Core.ORM.ListViews;
using tornevo.Core.ORM.Model;
using System;
using DaltaVio.DX.Modules.Reports;

namespace DaltaVio.DX.Modules
{
    public class VoucherTypeSeriesListView_UI : VoucherTypeSeriesView, IListView_UI
    {
        public event Action OnReload;
        public VoucherTypeSeriesListView_UI(VoucherType vt) : base(vt) { }

        public void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
        }

        bool IListView_UI.AllowEvent<T>() => true;

        public void InvokeOnReload()
        {
        }
        public void LoadCustomEvents(GridControl gc, PivotGridControl pc)
        {
        }
    }
}
