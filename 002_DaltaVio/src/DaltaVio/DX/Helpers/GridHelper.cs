using DevExpress.XtraGrid;
using DevExpress.XtraLayout.Custom;
using System;
using DevExpress.XtraGrid.Controls;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DaltaVio.DX.Helpers
{
    public class GridHelper
    {
        /// <summary>
        /// The find panel is looked up among the grid's child controls. If it is not present,
        /// nothing changes.
        /// </summary>
        public static void SetFindControlImages(GridControl grid)
        {
            FindControl findcontrol = null;
            foreach (Control ctrl in grid.Controls)
            {
                findcontrol = ctrl as FindControl;
                if (findcontrol != null)
                {
                    break;
                }
            }
            if (findcontrol != null)
            {
                findcontrol.FindButton.ImageUri.Uri = "Search;Office2013";
                findcontrol.ClearButton.ImageUri.Uri = "Delete;Office2013";
                // This refits the buttons to the new images.
                findcontrol.CalcButtonsBestFit();
            }
        }


        /// <summary>
        /// Implements a solution of the task of focus stability in a grid after it was refreshed. Works in tight with the nature of mutable objects passed to grids.
        /// </summary>
        /// <param name="cView">Grid's column view</param>
        /// <param name="obj">An object passed to the grid</param>
        public static void GridViewFocusObject(ColumnView cView, object obj)
        {
            // Focus also stays unchanged when no row holds this exact instance.
            if (obj == null)
                return;
            int focused = cView.FocusedRowHandle;
            for (int i = 0; i < cView.DataRowCount; i++)
            {
                var o = cView.GetRow(i);
                if (o == null)
                {

                    continue;
                }
                // This is a reference comparison, so an equal but different object never matches.
                if (obj == o)
                {
                    // Focus is moved away first so that setting it again still counts as a change
                    // when the row was already focused.
                    if (i == focused)
                        cView.FocusedRowHandle = -2147483648;
                    cView.FocusedRowHandle = i;
                    return;
                }
            }
        }

    }
}
