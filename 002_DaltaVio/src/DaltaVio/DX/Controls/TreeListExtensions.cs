/*
 * Applies header and cell alignment to every column of a tree list, as chosen by GridOptions flag
 * bits; a null tree list is ignored.
 */
using DevExpress.Utils;
using DevExpress.XtraTreeList;

namespace DaltaVio.DX.Controls
{
    /// <summary>
    /// The tree-list counterpart of MetaData.PrepareGridView: the shared header and cell alignment.
    /// </summary>
    public static class TreeListExtensions
    {
        public static void PrepareTreeList(this TreeList treelist, GridOptions options)
        {
            if (treelist == null) return;
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn col in treelist.Columns)
            {
                // Any bit shared with All or HeaderAlign centres the header; cells are
                // right-aligned by the same test using CellAlign.
                if ((options & (GridOptions.All | GridOptions.HeaderAlign)) != 0)
                {
                    col.AppearanceHeader.Options.UseTextOptions = true;
                    col.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                }
                if ((options & (GridOptions.All | GridOptions.CellAlign)) != 0)
                {
                    col.AppearanceCell.Options.UseTextOptions = true;
                    col.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
                }
            }
        }
    }
}
