/*
 * A GridView subclass that always enables pixel scrolling and reports whether its grid control is
 * printing.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace DaltaVio.DX.Helpers
{
    public class MyGridView : GridView
    {
        protected override bool IsAllowPixelScrollingPreview
        {
            get
            {
                return true;
            }
        }
        public bool IsPrinting => GridControl != null && GridControl.IsPrinting;
    }
}
