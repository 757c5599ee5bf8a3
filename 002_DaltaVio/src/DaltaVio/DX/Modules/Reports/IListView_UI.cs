/*
 * Hooks for a list view that drives a grid and a pivot grid together. Init receives the metadata
 * and both controls, and LoadCustomEvents wires events onto the same pair. InvokeOnReload raises
 * OnReload for its subscribers, and AllowEvent<T> answers per event type whether that event may
 * run.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPivotGrid;

namespace DaltaVio.DX.Modules.Reports {
    public interface IListView_UI
    {
        void Init(MetaData metadata, GridControl gc, PivotGridControl pc);
        void LoadCustomEvents(GridControl gc, PivotGridControl pc);
        event Action OnReload;
        void InvokeOnReload();
        bool AllowEvent<T>();
    }
}
