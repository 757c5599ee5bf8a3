/*
 * Tooltip source for single grid cells: GetToolTip gets the view, row handle, column and a
 * ToolTipControlInfo, and returns a bool.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

using tornevo.Core;

namespace DaltaVio.DX.Modules.Reports
{
    public interface IListView_UITooltips
    {
        bool GetToolTip(GridView view, int rowHandle, GridColumn column, ToolTipControlInfo info);
    }
}
