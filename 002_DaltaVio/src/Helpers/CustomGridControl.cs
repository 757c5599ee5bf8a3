/*
 * Plugs a grid view named "CustomGridView" into a GridControl. The control adds a registrator when
 * views are registered, the registrator creates the view and its painter, and the painter
 * highlights each cell's text against the view's extra filter text.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace Helpers
{
    
    public class CustomGridControl : GridControl
    {
        public CustomGridControl() : base() { }

        protected override void RegisterAvailableViewsCore(InfoCollection collection)
        {
            base.RegisterAvailableViewsCore(collection);
            // The registrator must be added here so that the name "CustomGridView" is known when
            // CreateDefaultView asks for it.
            collection.Add(new CustomGridInfoRegistrator());

        }
        protected override BaseView CreateDefaultView()
        {
            return CreateView("CustomGridView");
        }
    }

    public class CustomGridPainter : GridPainter
    {
        public CustomGridPainter(GridView view) : base(view) { }
        public new virtual CustomGridView View {
            // Explicit cast, so an InvalidCastException is thrown if this painter is attached to
            // any view other than a CustomGridView.
            get { return (CustomGridView)base.View; }
        }
        protected override void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell)
        {
            // With contains-matching, the filter text is highlighted anywhere inside the cell, not
            // only as a prefix. Forcing the state to Normal before recomputing the appearance
            // draws every cell with its normal appearance.
            cell.ViewInfo.MatchedStringUseContains = true;
            cell.ViewInfo.MatchedString = View.GetExtraFilterText;
            cell.State = DevExpress.XtraGrid.Views.Base.GridRowCellState.Normal;
            e.ViewInfo.UpdateCellAppearance(cell);
            base.DrawRowCell(e, cell);
        }
    }

    public class CustomGridInfoRegistrator : GridInfoRegistrator
    {
        public CustomGridInfoRegistrator() : base() { }
        public override BaseViewPainter CreatePainter(BaseView view)
        {
            return new CustomGridPainter(view as GridView);
        }
        public override string ViewName
        {
            get { return "CustomGridView"; }
        }
        public override BaseView CreateView(GridControl grid)
        {
            var view = new CustomGridView();
            // Links the new view to the grid that requested it.
            view.SetGridControlAccessMetod(grid);
            return view;
        }
    }
}
