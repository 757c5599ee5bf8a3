/*
 * Adapts the appointments view to the grid interface without adding behaviour: custom-event
 * loading and Init are empty, every event type is allowed, and a reload is only signalled to
 * OnReload subscribers.
 */
using System;
using System.Dynamic;

using DevExpress.XtraGrid;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraCharts;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using static tornevo.Core.Configuration;
using tornevo.Core.Registration;
using tornevo.Core.API.Utils;
using tornevo.Core.ORM.Model;
using tornevo.Core.ORM.ListViews;

namespace DaltaVio.DX.Modules.Reports
{
    class AppointmentsReport_UI : AppointmentsView, IListView_UI
    {
        internal AppointmentsReport_UI() : base()
        {
        }
        public void LoadCustomEvents(GridControl gc, PivotGridControl pc)
        {

        }
        /// <summary>
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        public void InvokeOnReload() => OnReload?.Invoke();
        public void Init(MetaData metadata, GridControl gc, PivotGridControl pc) { }
        bool IListView_UI.AllowEvent<T>() => true;
        public event Action OnReload;
    }
}
