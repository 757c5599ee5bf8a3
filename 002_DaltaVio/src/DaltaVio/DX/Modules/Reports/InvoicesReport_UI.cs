/*
 * Wraps the invoices view for the grid and pivot list-view interface. Its setup hooks do nothing,
 * it raises a reload event on demand, and it allows every event type.
 */
namespace DaltaVio.DX.Modules.Reports
{
    using DevExpress.XtraGrid;
    using DevExpress.XtraPivotGrid;
    using tornevo.Core.ORM.ListViews;
    using System;

    public class InvoicesReport_UI : InvoicesView, IListView_UI
    {
        public InvoicesReport_UI() { }

        public event Action OnReload;

        public new void Init(MetaData metadata, GridControl gc, PivotGridControl pc)
        {
        }

        public void InvokeOnReload()
        {
            this.OnReload();
        }

        public void LoadCustomEvents(GridControl gc, PivotGridControl pc)
        {
        }

        /// <summary>
        /// Explicit interface member, so it is reachable only through an IListView_UI reference; it
        /// allows every handler type.
        /// </summary>
        bool IListView_UI.AllowEvent<T>() => true;
    }
}
